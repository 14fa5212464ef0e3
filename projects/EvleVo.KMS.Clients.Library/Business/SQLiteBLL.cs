/*
 * Brings the user's SQLite databases up to the schema of the copies shipped in the install folder.
 * The static constructor builds connection strings for the user's database, the install's template
 * database and the user's system database. DBOperate replaces the system database file when its
 * marker table is missing. If the user's Author table lacks the marker column, it reads
 * sqlite_master from both main databases and compares them. CompareTable and BuildScript append
 * CREATE or rebuild scripts to the shared static sbSQLScript, with BuildScript reading column
 * lists through GetColumnInfoByTableName and SplitString. DBOperate then runs the whole script
 * against the user's database as one batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 数据库扫描
    /// </summary>
    public class SQLiteBLL
    {
        /// <summary>
        /// 旧数据库路径
        /// </summary>
        private static string oldConnectionString = string.Empty;
        /// <summary>
        /// 新数据库路径
        /// </summary>
        private static string newConnectionString = string.Empty;
        /// <summary>
        /// 旧系统数据库路径
        /// </summary>
        private static string systemOldConnectionString = string.Empty;

        /// <summary>
        /// 新系统数据库路径
        /// </summary>
        private static string systemNewConnectionString = string.Empty;

        /// <summary>
        /// 脚本
        /// </summary>
        /// <remarks>对数据库的更改的相关脚本</remarks>
        static StringBuilder sbSQLScript = new StringBuilder();

        /// <summary>
        /// 笔记表名
        /// </summary>
        static string testTable = "Author";
        /// <summary>
        /// 作者字段名（英文）
        /// </summary>
        static string testField = "[FullNameEn]";
        /// <summary>
        /// 系统表名
        /// </summary>
        static string systemNewTable = "City";


        /// <summary>
        /// Runs once before the class is first used, so Configuration.Configuration.InstallPath,
        /// UserContext.Current and ConfigurationTools.GetSystemData() must already be usable by
        /// then; each file path is wrapped in a plain "Data Source=" connection string.
        /// </summary>
        static SQLiteBLL()
        {
            //获取数据库路径
            string newDatabase = string.Format(@"{0}\Data\Database.nfdb", Configuration.Configuration.InstallPath);
            // The user's working database; the upgrade script and both IsNewDB checks of the main
            // schema run against this one.
            string oldDatabase = string.Format(@"{0}\Database.nfdb", UserContext.Current.Directory);

            oldConnectionString = string.Format(@"Data Source={0}", oldDatabase);
            // The template database from the install folder; it is only read for its table
            // definitions and column lists.
            newConnectionString = string.Format(@"Data Source={0}", newDatabase);

            systemOldConnectionString = string.Format(@"Data Source={0}", string.Format(@"{0}\SystemData.nfdb", ConfigurationTools.GetSystemData()));
        }

        /// <summary>
        /// 数据库扫描
        /// </summary>
        /// <returns></returns>
        public static bool DBOperate()
        {
            // Stays false only when the script runs and reports a negative count; a failing SQL
            // statement throws instead of returning false.
            bool isSuccess = false;

            #region 系统数据库操作

            //判断系统数据库是否是最新
            if (!IsNewDB(systemNewTable))
            {
                // The user's system database is replaced whole by the install's copy when it lacks
                // the City table.
                string newSystemData = string.Format(@"{0}\Data\SystemData.nfdb", Configuration.Configuration.InstallPath);
                string ocSystemData = string.Format(@"{0}\SystemData.nfdb", ConfigurationTools.GetSystemData());

                // File.Copy without overwrite needs the target gone first, and File.Delete does
                // nothing when the file is already absent.
                File.Delete(ocSystemData);
                File.Copy(newSystemData, ocSystemData);

                //导出数据
                InitialData.ExportDatabase();
            }

            #endregion

            //判断本地数据库是否是最新数据库
            if (!IsNewDB(testTable, testField))
            {
                //获取数据库文件
                string localDatabase = string.Format(@"{0}\Data\Database.nfdb", Configuration.Configuration.InstallPath);
                // Reads the install's template database into memory, deletes it and writes the
                // same bytes back to the same path, so its content is unchanged when the
                // comparison below reads it.
                byte[] sourceDatabase = File.ReadAllBytes(localDatabase);
                File.Delete(localDatabase);
                File.WriteAllBytes(localDatabase, sourceDatabase);

                #region 获取新旧数据库信息

                // Locks on an interned string literal, so the lock is shared with any code in the
                // process that locks on the same text.
                lock ("getDatabaseInfo")
                {
                    //获取旧数据库信息
                    IList<View_SQLite_Master> oldSQLite_Master = GetOldTableInfo(oldConnectionString);
                    //获取新数据库信息
                    IList<View_SQLite_Master> newSQLite_Master = GetOldTableInfo(newConnectionString);

                    //对比新旧数据库信息
                    CompareTable(oldSQLite_Master, newSQLite_Master);
                }

                #endregion

                lock ("Execute")
                {
                    //执行脚本
                    string sql = sbSQLScript.ToString();

                    // Runs the whole accumulated script as a single multi-statement batch against
                    // the user's database. The script holds header comment lines and one
                    // BEGIN/COMMIT block per table.
                    int result = SQLiteHelper.ExecuteNonQuery(oldConnectionString, sql);

                    // Success needs the batch to run; DDL reports zero affected rows.
                    if (result >= 0)
                    {
                        isSuccess = true;
                    }
                }
            }
            else
            {
                // The user's Author table already contains [FullNameEn], so the main database
                // counts as current and no script is built.
                isSuccess = true;
            }

            return isSuccess;
        }

        #region 系统数据比较

        /// <summary>
        /// 旧的数据库更表信息
        /// </summary>
        /// <param name="oldDatabase">旧的数据库</param>
        /// <param name="newDatabase">最新数据库</param>
        /// <remarks>表比较会出3种状态 【无】【不一致】【一致】</remarks>
        static void CompareTable(IList<View_SQLite_Master> oldDatabase, IList<View_SQLite_Master> newDatabase)
        {
            try
            {
                // 0 means the new table has no namesake in the old database, 1 means same name and
                // identical CREATE text, 2 means the text differs and a rebuild script was
                // appended.
                int compareResult = 0;

                foreach (View_SQLite_Master newTable in newDatabase)
                {
                    // Reset for each new table so a match found for the previous table does not
                    // carry over.
                    compareResult = 0;
                    // Names are compared with ordinal, case-sensitive equality and the SQL as
                    // exact text, so even a whitespace difference in the CREATE statement counts
                    // as a change.
                    foreach (View_SQLite_Master oldTable in oldDatabase)
                    {
                        //比较两个库中是否有相同表名
                        if (newTable.Tbl_Name == oldTable.Tbl_Name)
                        {
                            compareResult = 1;
                            //比较数据库表SQL
                            if (newTable.Sql != oldTable.Sql)
                            {
                                compareResult = 2;
                                BuildScript(newTable,oldTable);
                            }
                            // The first name match ends the inner scan.
                            break;
                        }
                    }

                    // Only tables missing from the user's database are created; tables present
                    // only in the old database get no script and stay as they are.
                    if (compareResult == 0)
                    {
                        sbSQLScript.Append("--========================================\r\n");
                        sbSQLScript.Append("--操作详情：新建 [" + newTable.Tbl_Name + "] 表\r\n");
                        sbSQLScript.Append("--操作时间：" + DateTime.Now + "\r\n");
                        sbSQLScript.Append("--========================================\r\n");
                        sbSQLScript.Append("BEGIN TRANSACTION;\r\n");
                        sbSQLScript.Append(newTable.Sql + ";\r\n");
                        sbSQLScript.Append("COMMIT;\r\n");
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }

        }

        /// <summary>
        /// 生成SQL脚本
        /// </summary>
        /// <param name="newTable">添加表</param>
        /// <param name="oldTable">添加表</param>
        static void BuildScript(View_SQLite_Master newTable, View_SQLite_Master oldTable)
        {
            // Rebuilds one table through a temporary copy: create <Name>Temp, copy the user's rows
            // in, drop the old table, recreate it from the new definition, copy the rows back,
            // drop the temp table. E.g. old Author(Id, Name) and new Author(Id, Name, FullNameEn)
            // give INSERT INTO AuthorTemp ([Id],[Name]) SELECT [Id],[Name] FROM [Author], and the
            // same two-column copy back.
            StringBuilder sb = new StringBuilder();
            sb.Append("--========================================\r\n");
            sb.Append("--操作详情：更新 [" + newTable.Tbl_Name + "] 表\r\n");
            sb.Append("--操作时间：" + DateTime.Now + "\r\n");
            sb.Append("--========================================\r\n");
            sb.Append("BEGIN TRANSACTION;\r\n");
            string newTableName = string.Empty;
            // Removing " NOT NULL" (case-sensitive, with its leading space) lets the temp table
            // accept rows that carry no value for columns added in the new definition.
            string sqlStr = Regex.Replace(newTable.Sql, " NOT NULL", "");
            newTableName = newTable.Tbl_Name + "Temp";
            // The rename only matches when the table name follows TABLE inside square brackets.
            sqlStr = Regex.Replace(sqlStr, "TABLE\\s*\\[" + newTable.Tbl_Name + "\\]", "TABLE [" + newTableName + "]");
            sb.Append(sqlStr + ";\r\n");
            StringBuilder fieldStringBuilder = new StringBuilder();
            // Column names come from the user's old table, so each of them must also exist in the
            // new definition, because the same list names the target columns of both INSERTs.
            IList<SQLite_Table_Columns> newFieldList = GetColumnInfoByTableName(oldConnectionString, oldTable.Tbl_Name);
            foreach (SQLite_Table_Columns field in newFieldList)
            {
                fieldStringBuilder.Append("[" + field.Tbl_Field + "],");
            }
            // Drops the trailing comma; the table needs at least one parsed column, since Remove
            // on an empty builder throws.
            fieldStringBuilder.Remove(fieldStringBuilder.Length - 1, 1);
            sb.Append("INSERT INTO " + newTableName + " (" + fieldStringBuilder.ToString() + ")\r\n");
            sb.Append("SELECT " + fieldStringBuilder.ToString() + " FROM [" + oldTable.Tbl_Name + "];\r\n");
            sb.Append("DROP TABLE [" + oldTable.Tbl_Name + "];\r\n");
            // The final table is recreated from the unmodified new definition, so its NOT NULL
            // constraints apply again to the rows copied back.
            sb.Append(newTable.Sql + ";\r\n");

            StringBuilder oldfileStringBuilder = new StringBuilder();

            // The template's column list is read here as well. The copy below uses the user's
            // existing column list, so columns the old table lacks take their defaults.
            IList<SQLite_Table_Columns> oldFileList = GetColumnInfoByTableName(newConnectionString, newTable.Tbl_Name);
            foreach (SQLite_Table_Columns field in oldFileList)
            {
                oldfileStringBuilder.Append("[" + field.Tbl_Field + "],");
            }
            oldfileStringBuilder.Remove(oldfileStringBuilder.Length - 1, 1);
            sb.Append("INSERT INTO " + newTable.Tbl_Name + " (" + fieldStringBuilder.ToString() + ")\r\n");
            sb.Append("SELECT " + fieldStringBuilder.ToString() + " FROM [" + newTableName + "];\r\n");
            sb.Append("DROP TABLE [" + newTableName + "];\r\n");

            sb.Append("COMMIT;\r\n");
            // Appends to the shared script; nothing is executed until DBOperate runs it.
            sbSQLScript.Append(sb);
        }

        /// <summary>
        /// 获取数据中表信息
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static IList<View_SQLite_Master> GetOldTableInfo(string connectionString)
        {
            List<View_SQLite_Master> vTable_List = new List<View_SQLite_Master>();

            #region string xxx
            // Lists each table row in sqlite_master with its CREATE statement; the same query
            // serves both the user's and the template database.
            string sql = "SELECT tbl_name,sql FROM SQLite_Master WHERE type = 'table'";
            // Rows are read inside the callback because ExcuteReader disposes the connection as
            // soon as the callback returns.
            SQLiteHelper.ExcuteReader(connectionString, sql, reader =>
            {
                while (reader.Read())
                {
                    vTable_List.Add(View_SQLite_MasterIDataReader(reader));
                }
            }); 
            #endregion

            return vTable_List;
        }

        /// <summary>
        /// 视图数据转换
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        static View_SQLite_Master View_SQLite_MasterIDataReader(IDataReader reader)
        {
            // Reads by ordinal, so it depends on the SELECT listing tbl_name first and sql second.
            return new View_SQLite_Master()
            {

                Tbl_Name = Convert.ToString(reader[0]),
                Sql = Convert.ToString(reader[1])
            };
        }

        /// <summary>
        /// 通过数据库路径和表名获取字段信息
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="table_Name"></param>
        /// <returns></returns>
        static IList<SQLite_Table_Columns> GetColumnInfoByTableName(string connectionString, string table_Name)
        {
            string create_Sql = string.Empty;
            int x = 0;
            int y = 0;

            #region string xx
            // Single quotes are doubled so the name stays inside the SQL string literal.
            string sql = string.Format("SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = '{0}'", (table_Name ?? string.Empty).Replace("'", "''"));
            // ExecuteScalar gives null when no row matches, so the table must exist in that
            // database for ToString to succeed.
            create_Sql = SQLiteHelper.ExecuteScalar(connectionString, sql).ToString();
            create_Sql = create_Sql.Replace("\r\n", "");
            // Keeps only the text between the first '(' and the last ')', e.g. CREATE TABLE [T]
            // ([Id] INTEGER PRIMARY KEY, [Price] DECIMAL(10,2)) becomes [Id] INTEGER PRIMARY KEY,
            // [Price] DECIMAL(10,2).
            x = create_Sql.IndexOf('(');
            y = create_Sql.LastIndexOf(')');
            create_Sql = create_Sql.Substring(x + 1, y - x - 1);

            // Everything from the first table-level PRIMARY KEY or CONSTRAINT onward is cut off,
            // whichever appears first, so only column definitions remain for splitting.
            if (Regex.IsMatch(create_Sql, ",\\s*PRIMARY KEY"))
            {
                // The pattern needs a comma before PRIMARY KEY, so a column-level [Id] INTEGER
                // PRIMARY KEY is kept and only a table-level clause is cut.
                create_Sql = create_Sql.Substring(0, Regex.Match(create_Sql, ",\\s*PRIMARY KEY").Index);
                if (create_Sql.Contains("CONSTRAINT"))
                {
                    create_Sql = create_Sql.Substring(0, create_Sql.IndexOf("CONSTRAINT"));
                }
            }
            else if (create_Sql.Contains("CONSTRAINT"))
            {
                // Cutting at CONSTRAINT leaves the comma before it, e.g. "[Id] INTEGER, [Name]
                // TEXT, "; SplitString skips the empty piece that comma produces.
                create_Sql = create_Sql.Substring(0, create_Sql.IndexOf("CONSTRAINT"));
                if (Regex.IsMatch(create_Sql, ",\\s*PRIMARY KEY"))
                {
                    create_Sql = create_Sql.Substring(0, Regex.Match(create_Sql, ",\\s*PRIMARY KEY").Index);
                } 
            }

            #endregion

            return SplitString(create_Sql);
        }

        /// <summary>
        /// 分离字符串
        /// </summary>
        /// <param name="create_Sql"></param>
        /// <returns></returns>
        static IList<SQLite_Table_Columns> SplitString(string create_Sql)
        {
            List<SQLite_Table_Columns> fieldList = new List<SQLite_Table_Columns>();

            // Splits on commas not followed by a ')' before any '(', so the comma inside
            // DECIMAL(10,2) stays within its column while the comma after the ')' still splits.
            string[] strArray = Regex.Split(create_Sql, ",(?![^(]*\\))");
            for (int i = 0; i < strArray.Length; i++)
            {
                strArray[i] = strArray[i].Trim();
            }
            for (int j = 0; j < strArray.Length; j++)
            {
                if (strArray[j].Trim().Length != 0)
                {
                    SQLite_Table_Columns field = new SQLite_Table_Columns();
                    // The name is the text before the first space, so each definition needs a
                    // space after its name; with none, IndexOf returns -1 and Substring throws.
                    int index = strArray[j].IndexOf(" ");
                    field.Tbl_Field = strArray[j].Substring(0, index);
                    field.Tbl_Field = field.Tbl_Field.Replace("[", "");
                    field.Tbl_Field = field.Tbl_Field.Replace("]", "");
                    // Tbl_Type keeps everything after the name, including constraints such as
                    // PRIMARY KEY or DEFAULT.
                    field.Tbl_Type = strArray[j].Substring(index + 1);
                    fieldList.Add(field);
                }
            }
            return fieldList;
        }

        /// <summary>
        /// 判断是否是最新的数据库
        /// </summary>
        /// <param name="tableName">校验表名</param>
        /// <returns></returns>
        private static bool IsNewDB(string tableName, string fieldName)
        {
            //校验SQL
            string sql = "SELECT sql FROM SQLite_Master WHERE type = 'table' and tbl_name='" + (tableName ?? string.Empty).Replace("'", "''") + "'";

            // Convert.ToString turns the null from a missing row into an empty string, so a
            // missing table gives false instead of throwing.
            string tableInfo = Convert.ToString(SQLiteHelper.ExecuteScalar(oldConnectionString, sql));

            // A plain substring test on the CREATE text, so the field must appear exactly as
            // given, brackets included, e.g. [FullNameEn].
            if (tableInfo.Contains(fieldName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 判断是否是最新的数据库
        /// </summary>
        /// <param name="tableName">校验表名</param>
        /// <returns></returns>
        private static bool IsNewDB(string tableName)
        {
            //校验SQL
            string sql = "SELECT sql FROM SQLite_Master WHERE type = 'table' and tbl_name='" + (tableName ?? string.Empty).Replace("'", "''") + "'";
            // Only checks that the table exists in the user's system database; its columns are not
            // examined.
            object table = SQLiteHelper.ExecuteScalar(systemOldConnectionString, sql);
            if (table == null || string.IsNullOrEmpty(table.ToString()))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

    }
}
