/*
 * Reads and writes RSS feed articles in the RssSourceItem table of each user's SQLite database.
 * Every public method opens the database for this.UserId and calls EnsureTable first, so the table
 * and its SourceID index exist before any SQL runs against them. The static constructor does the
 * same check once, for the database of UserContext.Current. Rows come back through one of two
 * mappers: CreateRSSSourceForDataReader for streamed readers, and
 * CreateResolverConfiguresByIDataReader for the DataSet rows used by the query-terms search.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.IDataAccess;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Configuration;

using EvleVo.Client.RSS.DbTool;
namespace EvleVo.Client.RSS.DataAccess
{
    using RSSSourceItem = EvleVo.KMS.Clients.Model.RSSSourceItem;
    /// <summary>
    /// RSS源文章数据操作类
    /// </summary>
    public class RSSSourceItemDAL:PhysicalData<RSSSourceItem>, IRSSSourceItemDAL
    {
        #region "的SQL语句
        /// <summary>
        /// Takes two status parameters, so a row matches the caller's status or the second value.
        /// getAllCollectItem always binds the second one to Favorite.
        /// </summary>
        private const string SQL_GetAllCollect = "select * from RssSourceItem where Status=@Status  or Status=@Status1";

        /// <summary>
        /// This is a field, not a const. Callers append a where or order clause to it, and the
        /// trailing space keeps the appended text apart from the table name.
        /// </summary>
        private string SQL_GetAllByWhere = "select * from RssSourceItem ";

        private const string SQL_DeleteSouceItemBySource = "DELETE FROM  RssSourceItem WHERE sourceID=@sourceID";

        private const string SQL_GetAll = "SELECT  * FROM  RssSourceItem where sourceID=@sourceID order by DateCreate desc";

        private const string SQL_Delete = "DELETE FROM  RssSourceItem WHERE SeqID=@SeqID";

        /// <summary>
        /// Every column except SeqID is overwritten, and SeqID selects the single row to change.
        /// </summary>
        private const string SQl_Update = @"UPDATE  RssSourceItem set
SourceID=@SourceID,
FileName=@FileName,
IndexOfFile=@IndexOfFile,
Title=@Title,
Author=@Author,
Link=@Link,
DateCreate=@DateCreate,
Status=@Status,
Summary=@Summary,
ExtInt=@ExtInt,
ExtString=@ExtString
where SeqID=@SeqID  
";

        //根据只添加表
        private const string SQl_Create = @"INSERT INTO RssSourceItem(SeqID,SourceID,FileName,IndexOfFile,Title,Author,Link,DateCreate,Status,Summary,ExtInt,ExtString)
VALUES(null,@SourceID,@FileName,@IndexOfFile,@Title,@Author,@Link,@DateCreate,@Status,@Summary,@ExtInt,@ExtString);
select last_insert_rowid();
";

        //检查表有么有已经存在
        private const string SQL_CheckTable = "SELECT 1 FROM [sqlite_master] WHERE [sqlite_master].[type] = 'table' AND [sqlite_master].[tbl_name] = 'RssSourceItem' ;";

        /// <summary>
        /// The script creates the table and the NOCASE index on SourceID together, inside one
        /// transaction. The index serves the per-feed queries that filter on SourceID.
        /// </summary>
        private const string SQL_CreateTable = @"Begin Transaction;
Create TABLE MAIN.[RssSourceItem](
[SeqID] integer PRIMARY KEY ASC AUTOINCREMENT
,[SourceID] Guid(16) NOT NULL
,[FileName] nvarchar(255)  NOT NULL
,[IndexOfFile] int  NOT NULL
,[Title] nvarchar(1024)
,[Author] nvarchar(1024)
,[Link] nvarchar(1024)
,[DateCreate] datetime  NOT NULL
,[Status] int  NOT NULL
,[Summary] text DEFAULT 0
,[ExtInt] int DEFAULT 0
,[ExtString] text
);

CREATE INDEX [SourceItem_SourceID] On [RssSourceItem] (
[SourceID] Collate NOCASE ASC);

Commit Transaction;
";
        #endregion "

        #region "构造函数

        /// <summary>
        /// Runs once per AppDomain, before the class is first used. The table check and creation
        /// use the database of UserContext.Current at that moment; other users' databases are
        /// checked on their first access through EnsureTable.
        /// </summary>
        static RSSSourceItemDAL()
        {
            //第一次读请查看SQLite是否存在此表
            if (!RSSSourceItemDAL.CheckTable())
            {
                //创建表
                RSSSourceItemDAL.CreateTable();
            }
        }

        #endregion "

        /// <summary>
        /// Holds the user ids whose database has already been checked, so the sqlite_master lookup
        /// runs at most once per user for each AppDomain. The static constructor does not add its
        /// user here, so that user is checked once more on first access.
        /// </summary>
        private static readonly HashSet<object> CheckedUsers = new HashSet<object>();

        //确保当前用户的数据库中存在此表
        private static void EnsureTable(Database db, object userId)
        {
            // The lock serialises the check and the create, so two threads for the same user
            // cannot both try to create the table. It also guards the HashSet, which is not
            // thread-safe.
            lock (CheckedUsers)
            {
                if (CheckedUsers.Contains(userId))
                {
                    return;
                }
                bool exists;
                using (DbCommand cmd = db.GetSqlStringCommand(SQL_CheckTable))
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // Any row returned by the sqlite_master query means the table exists.
                    exists = reader.Read();
                }
                if (!exists)
                {
                    using (DbCommand cmd = db.GetSqlStringCommand(SQL_CreateTable))
                    {
                        db.ExecuteNonQuery(cmd);
                    }
                }
                // The id is added only after the check or create succeeds. If creation throws, the
                // user stays unmarked and is tried again on the next call.
                CheckedUsers.Add(userId);
            }
        }

        //检查表是否已经存在
        private static Boolean CheckTable()
        {
            // Uses the ambient user from UserContext, not an instance UserId, because this method
            // runs from the static constructor.
            Database db = DatabaseFactory.CreateDatabase(UserContext.Current.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_CheckTable))
            {
                try
                {
                    using (IDataReader reader = db.ExecuteReader(cmd))
                    {
                        if (reader.Read())
                        {
                            return true;
                        }
                        return false;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        //创建表
        private static void CreateTable()
        {
            // Runs on the same ambient user's database that CheckTable just inspected.
            Database db = DatabaseFactory.CreateDatabase(UserContext.Current.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_CreateTable))
            {
                db.ExecuteNonQuery(cmd);
            }
        }

        //根据IDataReader创建RSSSourceItem对象
        private RSSSourceItem CreateRSSSourceForDataReader(IDataReader dr)
        {
            RSSSourceItem m = new RSSSourceItem();
            // SQLite returns the integer key as a 64-bit value, which is read as long and narrowed
            // to int.
            m.SeqID = (int)DbTools.GetColumnValue<long>(dr, "SeqID");
            m.SourceID = DbTools.GetColumnValue<Guid>(dr, "SourceID");
            m.FileName = DbTools.GetColumnValue<String>(dr, "FileName");
            m.IndexOfFile = DbTools.GetColumnValue<Int32>(dr, "IndexOfFile");
            m.Title = DbTools.GetColumnValue<String>(dr, "Title");
            m.Author = DbTools.GetColumnValue<String>(dr, "Author");
            m.Link = DbTools.GetColumnValue<String>(dr, "Link");
            m.Summary = DbTools.GetColumnValue<String>(dr, "Summary");
            // The stored integer status is converted to EnumItemStatus by the DbTools helper.
            m.Status = DbTools.GetColumnValue<EnumItemStatus>(dr, "Status");
            m.DateCreate = DbTools.GetColumnValue<DateTime>(dr, "DateCreate");
            m.ExtInt = DbTools.GetColumnValue<Int32>(dr, "ExtInt");
            m.ExtString = DbTools.GetColumnValue<String>(dr, "ExtString");
            return m;
        }



        #region "实现IRSSSourceDAL的接口
        #region "C
        /// <summary>
        /// 添加RSS源文章
        /// </summary>
        /// <param name="souceItem">RSS源文章</param>
        /// <returns>大于0插入完成</returns>
        public int CreateSouceItem(RSSSourceItem souceItem)
        {
            // The database is resolved per call from this instance's UserId, then the table is
            // ensured before the insert.
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQl_Create))
            {

                if (souceItem.DateCreate.ToString().Trim() == "")
                {
                    souceItem.DateCreate = DateTime.Now;
                }

                DbTools.AddParameter(cmd, "SourceID", souceItem.SourceID);
                DbTools.AddParameter(cmd, "FileName", souceItem.FileName);
                DbTools.AddParameter(cmd, "IndexOfFile", souceItem.IndexOfFile);
                DbTools.AddParameter(cmd, "Title", souceItem.Title);
                DbTools.AddParameter(cmd, "Author", souceItem.Author);
                DbTools.AddParameter(cmd, "Link", souceItem.Link);
                DbTools.AddParameter(cmd, "Summary", souceItem.Summary);
                DbTools.AddParameter(cmd, "Status", souceItem.Status);
                DbTools.AddParameter(cmd, "DateCreate", souceItem.DateCreate);
                DbTools.AddParameter(cmd, "ExtInt", souceItem.ExtInt);
                DbTools.AddParameter(cmd, "ExtString", souceItem.ExtString);
                // The INSERT passes null for SeqID, so SQLite assigns the next AUTOINCREMENT key.
                // The trailing select then returns that key as a long, for example 42L, which
                // becomes 42.
                object obj = db.ExecuteScalar(cmd);
                return (int)(long)obj;
            }
        }
        #endregion
        #region "D

        /// <summary>
        /// 删除RSS源文章
        /// </summary>
        /// <param name="souceItem">RSS源文章</param>
        /// <returns>true删除成功</returns>
        public bool DeleteSouceItem(RSSSourceItem souceItem)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_Delete))
            {
                // Only SeqID is used. The other fields of the passed item are ignored.
                db.AddInParameter(cmd, "SeqID", DbType.Int32, souceItem.SeqID);
                // True only when exactly one row had that SeqID; a missing row gives 0 affected
                // rows and false.
                return (db.ExecuteNonQuery(cmd) == 1);
            }
        }

        #endregion
        #region "U

        /// <summary>
        /// 更新RSS源文章
        /// </summary>
        /// <param name="souceItem">RSS源文章</param>
        /// <returns>true表示更新成功</returns>
        public bool UpdateSouceItem(RSSSourceItem souceItem)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQl_Update))
            {
                // Fields left unset on the passed item overwrite the stored values, because every
                // column is rewritten.
                DbTools.AddParameter(cmd, "SeqID", souceItem.SeqID);
                DbTools.AddParameter(cmd, "SourceID", souceItem.SourceID);
                DbTools.AddParameter(cmd, "FileName", souceItem.FileName);
                DbTools.AddParameter(cmd, "IndexOfFile", souceItem.IndexOfFile);
                DbTools.AddParameter(cmd, "Title", souceItem.Title);
                DbTools.AddParameter(cmd, "Author", souceItem.Author);
                DbTools.AddParameter(cmd, "Link", souceItem.Link);
                DbTools.AddParameter(cmd, "Summary", souceItem.Summary);
                DbTools.AddParameter(cmd, "Status", souceItem.Status);
                DbTools.AddParameter(cmd, "DateCreate", souceItem.DateCreate);
                DbTools.AddParameter(cmd, "ExtInt", souceItem.ExtInt);
                DbTools.AddParameter(cmd, "ExtString", souceItem.ExtString);

                // False when no row has the given SeqID.
                return (db.ExecuteNonQuery(cmd) == 1);
            }
        }
        #endregion
        #region "R

        #region "   IRSSSourceDAL 成员

        /// <summary>
        /// 获取所有RSS源文章
        /// </summary>
        /// <returns>RSS源文章表</returns>
        public List<RSSSourceItem> GetAllSouceItem(Guid sourceID)
        {
            List<RSSSourceItem> source = new List<RSSSourceItem>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            // Articles of one feed come back newest first by DateCreate. An unknown feed gives an
            // empty list.
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_GetAll))
            {
                DbTools.AddParameter(cmd, "sourceID", sourceID);
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    while (dr.Read())
                    {
                        source.Add(this.CreateRSSSourceForDataReader(dr));
                    }
                }
            }
            return source;
        }
        #endregion
        #endregion
        /// <summary>
        /// 根据项目id删除该rss源下的所有记录
        /// </summary>
        public bool DeleteSouceItemBySource(Guid sourceID)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_DeleteSouceItemBySource))
            {
                DbTools.AddParameter(cmd, "sourceID", sourceID);
                // The affected row count is discarded, so the method returns true whether zero or
                // many rows were removed. Database errors still propagate as exceptions.
                db.ExecuteNonQuery(cmd);
                return true;
            }
        }
        #endregion
        #region 实现父类

        public override List<RSSSourceItem> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<RSSSourceItem> ResolverList = new List<RSSSourceItem>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            // The ToString text of queryTerms and sortOrder is placed after the base select. Each
            // must therefore render as a SQL clause or as empty text.
            String SelectCmdText = String.Format(SQL_GetAllByWhere + "{0} {1}", queryTerms, sortOrder);
            // The whole result is loaded into a DataSet, and Tables[0] holds the single select's
            // rows.
            DataSet ResolverDataSet = db.ExecuteDataSet(CommandType.Text, SelectCmdText);
            foreach (DataRow row in ResolverDataSet.Tables[0].Rows)
            {
                ResolverList.Add(CreateResolverConfiguresByIDataReader(row));
            }
            return ResolverList;
        }

        /// <summary>
        /// Converts each column through its string form. A DBNull column therefore yields "" for
        /// text fields, while for the numeric and Guid columns the conversion throws.
        /// </summary>
        private RSSSourceItem CreateResolverConfiguresByIDataReader(DataRow row)
        {
            RSSSourceItem resolverConfigures = new RSSSourceItem();
            resolverConfigures.SeqID = System.Convert.ToInt32(row["SeqID"].ToString());
            resolverConfigures.SourceID = new Guid(row["SourceID"].ToString());
            resolverConfigures.FileName = row["FileName"].ToString();
            resolverConfigures.IndexOfFile = System.Convert.ToInt32(row["IndexOfFile"].ToString());
            resolverConfigures.Title = row["Title"].ToString();
            resolverConfigures.Author = row["Author"].ToString();
            resolverConfigures.Link = row["Link"].ToString();
            resolverConfigures.Summary = row["Summary"].ToString();
            // Enum.Parse also accepts numeric text, so a stored 2 reads as "2" and becomes the
            // member whose value is 2.
            resolverConfigures.Status = (EnumItemStatus)Enum.Parse(typeof(EnumItemStatus), row["Status"].ToString(), true);
            // DateCreate is converted directly, without a string round-trip.
            resolverConfigures.DateCreate = Convert.ToDateTime(row["DateCreate"]);
            resolverConfigures.ExtInt = System.Convert.ToInt32(row["ExtInt"].ToString());
            resolverConfigures.ExtString = row["ExtString"].ToString();
            return resolverConfigures;
        }
        #endregion "

        #region IRSSSourceItemDAL 成员

        /// <summary>
        /// Returns articles whose Status equals the given value or Favorite. Passing Favorite
        /// itself returns only the favourites.
        /// </summary>
        public List<RSSSourceItem> getAllCollectItem(int Status)
        {
            List<RSSSourceItem> item = new List<RSSSourceItem>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_GetAllCollect))
            {
                DbTools.AddParameter(cmd, "Status", Status);
                // Status is bound as the enum's int value so that it compares with the integer
                // column.
                DbTools.AddParameter(cmd, "Status1", (int)EnumItemStatus.Favorite);
                using (IDataReader dr = db.ExecuteReader(cmd))
                {
                    while (dr.Read())
                    {
                        item.Add(this.CreateRSSSourceForDataReader(dr));
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// 可以根据传入的字符串获得相关数据
        /// </summary>
        public List<RSSSourceItem> getAllItemByString(params object[] objs)
        {
            // With no arguments, or a null first argument, the query filters on Guid.Empty.
            // Arguments after the first are ignored.
            Guid id = Guid.Empty;
            if (objs.Length > 0)
            {
                // The first argument's text must parse as a Guid, otherwise the Guid constructor
                // throws FormatException.
                id = objs[0] != null ? new Guid(objs[0].ToString()) : Guid.Empty;
            }
            // Only status 0 articles of that feed are returned. SourceID is stored as a Guid, so
            // it is compared with a Guid parameter.
            String strWhere = "  where SourceID=@SourceID and Status=0 ";
            List<RSSSourceItem> resolverConfigureGroupList = new List<RSSSourceItem>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            EnsureTable(db, this.UserId);
            // The concatenation yields the base select followed by the where clause, with both
            // parameters bound below.
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_GetAllByWhere + strWhere))
            {
                DbTools.AddParameter(cmd, "SourceID", id);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        resolverConfigureGroupList.Add(CreateRSSSourceForDataReader(reader));
                    }
                }
            }
            return resolverConfigureGroupList;
        }
        #endregion
    }
}
