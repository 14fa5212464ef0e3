/*
 * Reads and writes RSS source type rows in the RssSourceType table of the current user's
 * Database.nfdb SQLite file. The working data methods get their connection from GetConnection,
 * which builds the file path from the current user. The first time GetConnection sees a path in
 * the process, it checks for the table and creates it with its Order index if it is absent. Each
 * call opens its own connection, runs one parameterized statement and maps rows through
 * CreateRSSSourceForDataReader. Create and update stamp times onto the caller's object before
 * writing, and they report success only when exactly one row changed.
 */
using System;
using System.Collections.Generic;
using System.IO;

using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

using EvleVo.Client.RSS.DbTool;

using System.Data.SQLite;
using System.Data.Common;

using EvleVo.KMS.Clients;

namespace EvleVo.Client.RSS.DataAccess
{
    public class RSSSourceTypeDAL : EvleVo.KMS.Clients.Business.PhysicalData<EvleVo.KMS.Clients.Model.RSSSourceType>, EvleVo.KMS.Clients.IDataAccess.IRSSSourceTypeDAL
    {
        private const string SQL_GetAllByParentID = "select * from RssSourceType where ParentID=@ParentID order by [Order]";
        private const string SQL_GetAllByID = "select * from RssSourceType where ID=@id";
        private const string SQL_GetAll = @"SELECT  * FROM  RssSourceType  order by [Order]";
        private const string SQL_Delete = @"DELETE FROM  RssSourceType WHERE ID=@id";
        private const string SQl_Update = @"UPDATE  RssSourceType set 
ParentID=@ParentID,
Name=@Name,
LastUpdate=@LastUpdate,
DateCreate=@DateCreate,
Deleted=@Deleted,
[Order]=@Order,
ExtInt=@ExtInt,
ExtString=@ExtString
where RssSourceType.ID=@ID  
";
        private const string SQl_Create = @"INSERT INTO RssSourceType(ID, ParentID,Name,DateCreate,LastUpdate,[Order],ExtInt,ExtString,Deleted)
VALUES(@ID,@ParentID,@Name,@DateCreate,@LastUpdate,@Order,@ExtInt,@ExtString,@Deleted)
";

        #region Init
        /// <summary>
        /// Returns a row only when a table named RssSourceType exists, so CheckTable can treat any
        /// row as true.
        /// </summary>
        private const string SQL_CheckTable = "SELECT 1 FROM [sqlite_master] WHERE [sqlite_master].[type] = 'table' AND [sqlite_master].[tbl_name] = 'RssSourceType' ;";

        /// <summary>
        /// Creates the table and an ascending, case-insensitive index on [Order] inside one
        /// transaction. Ordered reads later sort by that column.
        /// </summary>
        private const string SQL_CreateTable = @"Begin Transaction;
Create TABLE MAIN.[RssSourceType](
[ID] Guid(16) Primary Key UNIQUE NOT NULL
,[ParentID] Guid(16)
,[Name] nvarchar(255)
,[LastUpdate] datetime
,[DateCreate] datetime
,[Deleted] bit DEFAULT 0
,[Order] int DEFAULT 0
,[ExtInt] int DEFAULT 0
,[ExtString] text
);

CREATE INDEX [RssSourceType_Order] ON [RssSourceType]
([Order] Collate NOCASE ASC);

Commit Transaction;
";
        #endregion


        #region 检查 初始化

        /// <summary>
        /// The static constructor runs once per process, against whichever user is current at that
        /// moment; users switched to later are checked on their first connection.
        /// </summary>
        static RSSSourceTypeDAL()
        {
            // By the time this CheckTable gets its connection, GetConnection has already run its
            // own check for this path. The table therefore normally exists here and CreateTable is
            // skipped.
            if (!CheckTable())
            {
                CreateTable();
            }
        }

        /// <summary>
        /// Both CheckTable and CreateTable get their connection from GetConnection, which may
        /// itself call them. The nesting stops because GetConnection has already recorded the path.
        /// </summary>
        private static bool CheckTable()
        {
            using (DbConnection connection = GetConnection())
            {
                //打开连接
                connection.Open();

                //获取创建命令
                DbCommand cmd = connection.CreateCommand();

                cmd.CommandText = SQL_CheckTable;
                using (DbDataReader dataReader = cmd.ExecuteReader())
                {
                    // Only whether a row comes back matters; its value is never read.
                    return dataReader.Read();
                }
            }
        }

        private static void CreateTable()
        {
            using (DbConnection connection = GetConnection())
            {
                //打开连接
                connection.Open();

                //获取创建命令
                DbCommand cmd = connection.CreateCommand();

                cmd.CommandText = SQL_CreateTable;

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Database file paths already checked for the table in this process, guarded by locking on
        /// the set itself. Static field initializers run before the static constructor body, so the
        /// set exists when the constructor calls CheckTable.
        /// </summary>
        private static readonly HashSet<string> checkedDatabases = new HashSet<string>();

        private static DbConnection GetConnection()
        {
            // The path follows whichever user is current at call time, so after a user switch
            // every later call reaches that user's file.
            string dbPath = Path.Combine(UserContext.GetUser(UserContext.Current.UserId).Directory, "Database.nfdb");
            string connStr = String.Format("data source=\"{0}\"",
                                               dbPath);//数据库文件

            lock (checkedDatabases)
            {
                // The path is added before checking. The nested CheckTable or CreateTable call
                // comes back here on the same thread and re-enters the lock, finds Add returning
                // false, and just returns a connection. For example, the first call for a path
                // adds it and calls CheckTable, whose inner GetConnection skips the check, so the
                // recursion ends after one level.
                if (checkedDatabases.Add(dbPath))
                {
                    try
                    {
                        if (!CheckTable())
                        {
                            CreateTable();
                        }
                    }
                    catch
                    {
                        // Forgets the path on failure so the next connection for it retries the
                        // check, then rethrows the original exception.
                        checkedDatabases.Remove(dbPath);
                        throw;
                    }
                }
            }

            // Returned unopened; each caller opens it and disposes it through its using block.
            return new SQLiteConnection(connStr);
        }

        #endregion

        #region CreateModel
        /// <summary>
        /// 从数据流创建一个对象
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private RSSSourceType CreateRSSSourceForDataReader(DbDataReader dr)
        {
            var item = new RSSSourceType();


            // Maps one row by column name. Converting each value, database nulls included, is left
            // to DbTools.GetColumnValue.
            item.ID = DbTools.GetColumnValue<Guid>(dr, "ID");
            item.ParentID = DbTools.GetColumnValue<Guid>(dr, "ParentID");
            item.Name = DbTools.GetColumnValue<string>(dr, "Name");
            item.Order = DbTools.GetColumnValue<int>(dr, "Order");
            item.DateCreate = DbTools.GetColumnValue<DateTime>(dr, "DateCreate");
            item.LastUpdate = DbTools.GetColumnValue<DateTime>(dr, "LastUpdate");
            item.Deleted = DbTools.GetColumnValue<bool>(dr, "Deleted");
            item.ExtInt = DbTools.GetColumnValue<int>(dr, "ExtInt");
            item.ExtString = DbTools.GetColumnValue<string>(dr, "ExtString");

            return item;
        }

        #endregion

        //IRSSSourceTypeDAL 成员
        #region IRSSSourceTypeDAL 成员

        public List<RSSSourceType> GetAllSouceType()
        {
            var list = new List<RSSSourceType>();

            using (DbConnection connection = GetConnection())
            {
                connection.Open();//打开连接

                DbCommand cmd = connection.CreateCommand();

                // Rows come back sorted by [Order]. An empty table yields an empty list, not null.
                cmd.CommandText = SQL_GetAll;

                using (DbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        list.Add(CreateRSSSourceForDataReader(dr));
                    }
                }
            }

            return list;
        }

        public List<RSSSourceType> GetAllSouceTypeByParentID(Guid parentID)
        {
            var list = new List<RSSSourceType>();

            using (DbConnection connection = GetConnection())
            {
                connection.Open();//打开连接

                DbCommand cmd = connection.CreateCommand();

                cmd.CommandText = SQL_GetAllByParentID;

                // Only rows whose ParentID equals the argument are returned, in [Order] sequence;
                // rows further down the hierarchy are not included.
                cmd.AddParameter("ParentID", parentID);

                using (DbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        list.Add(CreateRSSSourceForDataReader(dr));
                    }
                }
            }

            return list;
        }

        public bool CreateSouceType(RSSSourceType souces)
        {
            using (DbConnection connection = GetConnection())
            {
                //打开连接
                connection.Open();

                // Both stamps are written onto the caller's object before the insert runs, so the
                // object keeps them even if the insert then throws.
                souces.LastUpdate = DateTime.Now;
                souces.DateCreate = DateTime.Now;

                DbCommand cmd = connection.CreateCommand();

                cmd.CommandText = SQl_Create;
                cmd.AddParameter("ID", souces.ID);
                cmd.AddParameter("ParentID", souces.ParentID);
                cmd.AddParameter("Name", souces.Name);
                cmd.AddParameter("LastUpdate", souces.LastUpdate);
                cmd.AddParameter("DateCreate", souces.DateCreate);

                cmd.AddParameter("@Order", souces.Order);
                cmd.AddParameter("ExtInt", souces.ExtInt);
                cmd.AddParameter("ExtString", souces.ExtString);
                cmd.AddParameter("Deleted", souces.Deleted);

                // True only when exactly one row was inserted. With the table as created above, a
                // duplicate ID breaks the primary key and raises an exception rather than
                // returning false.
                return cmd.ExecuteNonQuery() == 1;
            }
        }

        public bool DeleteSouceType(RSSSourceType souces)
        {
            using (DbConnection connection = GetConnection())
            {
                //打开连接
                connection.Open();

                // Only the caller's object is flagged. The statement removes the row outright
                // rather than setting the Deleted column.
                souces.Deleted = true;

                DbCommand cmd = connection.CreateCommand();

                cmd.CommandText = SQL_Delete;
                cmd.AddParameter("ID", souces.ID);

                // False when no row has that ID.
                return cmd.ExecuteNonQuery() == 1;
            }
        }

        public bool UpdateSouceType(RSSSourceType souces)
        {
            using (DbConnection connection = GetConnection())
            {
                //打开连接
                connection.Open();

                // Only LastUpdate is refreshed; DateCreate and the other columns are written back
                // from the object as it stands.
                souces.LastUpdate = DateTime.Now;

                DbCommand cmd = connection.CreateCommand();

                cmd.CommandText = SQl_Update;

                cmd.AddParameter("ID", souces.ID);
                cmd.AddParameter("ParentID", souces.ParentID);
                cmd.AddParameter("Name", souces.Name);
                cmd.AddParameter("Order", souces.Order);
                cmd.AddParameter("LastUpdate", souces.LastUpdate);

                cmd.AddParameter("DateCreate", souces.DateCreate);

                cmd.AddParameter("ExtInt", souces.ExtInt);
                cmd.AddParameter("ExtString", souces.ExtString);
                cmd.AddParameter("Deleted", souces.Deleted);

                // False when no row has that ID, because the WHERE clause then matches nothing.
                return cmd.ExecuteNonQuery() == 1;
            }
        }

        #endregion

        #region PhysicalData 成员

        public override RSSSourceType SelectItemByItemId(Guid itemId)
        {
            throw new NotImplementedException();
        }

        public override RSSSourceType SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Insert(RSSSourceType item)
        {
            throw new NotImplementedException();
        }

        public override void Update(RSSSourceType item)
        {
            throw new NotImplementedException();
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(RSSSourceType item)
        {
            throw new NotImplementedException();
        }

        public override void Delete(Guid itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }

        public override List<RSSSourceType> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            throw new NotImplementedException();
        }

        public override List<RSSSourceType> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IRSSSourceTypeDAL 成员


        public List<RSSSourceType> GetAllSouceTypeByParentID()
        {
            throw new NotImplementedException();
        }

        public RSSSourceType GetSourceTypeByTypeID(Guid typeId)
        {
            using (DbConnection connection = GetConnection())
            {
                //打开连接
                connection.Open();

                DbCommand cmd = connection.CreateCommand();

                cmd.CommandText = SQL_GetAllByID;

                cmd.AddParameter("ID", typeId);

                using (DbDataReader dr = cmd.ExecuteReader())
                {
                    // Only the first matching row is mapped; with no match the method falls
                    // through to return null.
                    if (dr.Read())
                    {
                        return CreateRSSSourceForDataReader(dr);
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
