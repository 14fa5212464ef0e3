/*
 * Reads and writes a data-version record in the SQLite file whose path the caller passes. Each
 * static method opens that file through a "Data Source=" connection string. GetCurrntVersion
 * creates the Version table when it is missing, then returns the first row or an empty
 * VersionModel. CreateVersion inserts a row, and UpdateVersion rewrites every row, so it changes
 * nothing until a row exists. The instance methods hand table and column existence checks to the
 * per-user data object.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Data.SQLite;
using System.Data;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 更新数据版本
    /// </summary>
    public class VersionBLL
    {
        /// <summary>
        /// The explicit cast throws InvalidCastException if the per-user instance does not
        /// implement IExistsTabel.
        /// </summary>
        private IDataAccess.IExistsTabel versionDAL_Exists
            = (IDataAccess.IExistsTabel)PhysicalData<VersionModel>.GetInstance(UserContext.Current.UserId);

        private static PhysicalData<VersionModel> versionDAL
            = PhysicalData<VersionModel>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 创建版本
        /// </summary>
        /// <param name="version"></param>
        /// <param name="dbFilePath"></param>
        public static void CreateVersion(string version,string dbFilePath)
        {
            // A null or empty version inserts nothing.
            if (string.IsNullOrEmpty(version))
            {
                return;
            }
            string sql = "INSERT INTO Version (Version, CreateDate ) VALUES (@Version, @CreateDate)";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter() { DbType = DbType.String, Value = version, ParameterName = "Version" });
            parameters.Add(new SQLiteParameter() { DbType = DbType.DateTime, Value = DateTime.Now, ParameterName = "CreateDate" });
            SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", dbFilePath), sql, parameters);
        }
        /// <summary>
        /// 获取当前版本
        /// </summary>
        /// <returns></returns>
        public static VersionModel GetCurrntVersion(string dbFilePath)
        {
            if (!IsExistTable(dbFilePath))
            {
                // The table is created before the read so that a database without it returns an
                // empty model instead of failing.
                CreateVersionTable(dbFilePath);
            }
            string sql = string.Format("SELECT Version, CreateDate FROM Version");
            List<VersionModel> listVersion = new List<VersionModel>();
            SQLiteHelper.ExcuteReader(string.Format("Data Source={0}", dbFilePath), sql, (reader) =>
                {
                    while (reader.Read())
                    {
                        VersionModel versionModel = new VersionModel();

                        if (reader["Version"] != null)
                        {
                            versionModel.Version = reader["Version"].ToString();
                        }
                        DateTime createDate = DateTime.MinValue;
                        // A NULL or unparsable CreateDate makes TryParse fail, which leaves the
                        // model's CreateDate at its default.
                        if (DateTime.TryParse(reader["CreateDate"].ToString(), out createDate))
                        {
                            versionModel.CreateDate = createDate;
                        }
                        listVersion.Add(versionModel);
                    }
                });
            // The query has no ORDER BY, so with several rows the result is whichever row SQLite
            // returns first.
            if (listVersion.Count > 0)
            {
                return listVersion[0];
            }
            else
            {
                return new VersionModel();
            }

        }
        /// <summary>
        /// 更新数据版本
        /// </summary>
        /// <param name="dbFilePath"></param>
        /// <param name="versionModel"></param>
        public static void UpdateVersion(string dbFilePath, VersionModel versionModel)
        {
            if (versionModel == null)
            {
                return;
            }
            // There is no WHERE clause, so every row is overwritten, and an empty table stays
            // empty.
            string sql = "UPDATE Version SET Version = @Version, CreateDate =@CreateDate";

            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(new SQLiteParameter() { DbType = DbType.String, Value = versionModel.Version, ParameterName = "Version" });
            parameters.Add(new SQLiteParameter() { DbType = DbType.DateTime, Value = versionModel.CreateDate, ParameterName = "CreateDate" });
            SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", dbFilePath), sql, parameters);
        }

        /// <summary>
        /// 创建数据表
        /// </summary>
        public static void CreateVersionTable(string dbFilePath)
        {
            // There is no IF NOT EXISTS, so callers check IsExistTable first, as GetCurrntVersion
            // does.
            string sql = "CREATE TABLE [Version]([Version] VARCHAR(20) NOT NULL, [CreateDate] DATETIME )";
            SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", dbFilePath), sql);
        }

        /// <summary>
        /// 判断数据库中是否存在表
        /// </summary>
        /// <returns></returns>
        public static bool IsExistTable(string dbFilePath)
        {
            string sql = "SELECT tbl_name  FROM SQLite_Master WHERE type = 'table' AND tbl_name ='Version'";
            bool isExist = false;
            // Any returned row means the table exists; the loop stops after the first.
            SQLiteHelper.ExcuteReader(string.Format("Data Source={0}", dbFilePath), sql, (reader) =>
                {
                    while (reader.Read())
                    {
                        isExist = true;
                        break;
                    }
                });
            return isExist;
        }

        public bool IsExistsTableInUserData(string tableName)
        {
            return versionDAL_Exists.IsExistsTableInUserData(tableName);
        }

        public bool IsExistsColumnsInUserData(string tblName, string cluName)
        {
            return versionDAL_Exists.IsExistsColumnsInUserData(tblName, cluName);
        }

    }
}
