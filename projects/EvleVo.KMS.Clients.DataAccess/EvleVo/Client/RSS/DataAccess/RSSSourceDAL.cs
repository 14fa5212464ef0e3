/*
 * Stores RSS feed sources in a per-user SQLite file and maps its rows to RSSSource objects. Every
 * read and write goes through GetConnection, which builds the file path from the current user's
 * directory. The first time it sees each path, GetConnection makes sure the RssSource table exists
 * and has the KeywordsScreen column, creating the table or adding the column as needed. Writers
 * fill named parameters through AddParameter, which picks a DbType from the runtime value and
 * turns anything else, including null, into text. Each public method opens its own connection and
 * disposes it before returning; GetAllSoucesCount instead goes through DatabaseFactory.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.DataAccess;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;
using EvleVo.Client.RSS.DbTool;

namespace EvleVo.Client.RSS.DataAccess
{
    using RSSSource = EvleVo.KMS.Clients.Model.RSSSource;
    public class RSSSourceDAL : PhysicalData<RSSSource>, IRSSSourceDAL
    {

        private const string SQL_GetByTypeID = "SELECT * FROM  rsssource WHERE TypeID=@TypeID";
        private const string SQL_GetByID = "SELECT * FROM  rsssource WHERE ID=@ID";
        private const string SQL_GetAll = "SELECT * FROM  rsssource";

        /// <summary>
        /// The Count alias is the name GetAllSoucesCount reads the result back by.
        /// </summary>
        private const string SQL_GetAllCOUNT = "SELECT COUNT(*) as Count FROM  rsssource";
        /// <summary>
        /// Removes the row outright; DeleteSouces only sets Deleted on the in-memory object.
        /// </summary>
        private const string SQL_Delete = "DELETE FROM  rsssource WHERE ID=@id";

        /// <summary>
        /// Writes every column except ID, which selects the row, so both timestamps and Unread take
        /// whatever the caller's object holds.
        /// </summary>
        private const string SQl_Update = @"UPDATE  RssSource set 
TypeID=@TypeID,
SourceName=@SourceName,
SourceUrl=@SourceUrl,
Defaultmedianame=@Defaultmedianame,
DefaultBibligraphyType=@DefaultBibligraphyType,
DateCreate=@DateCreate,
TTL=@TTL,
LastUpdate=@LastUpdate,
Unread=@Unread,
ExtInt=@ExtInt,
ExtString=@ExtString,
Deleted=@Deleted,
Remark=@Remark,
KeywordsScreen=@KeywordsScreen
where id=@id  
";

        /// <summary>
        /// Same as SQl_Update but leaves LastUpdate and Unread as stored, so editing a source's
        /// settings does not reset its unread counter.
        /// </summary>
        private const string SQl_UpdateNoRead = @"UPDATE  RssSource set 
TypeID=@TypeID,
SourceName=@SourceName,
SourceUrl=@SourceUrl,
Defaultmedianame=@Defaultmedianame,
DefaultBibligraphyType=@DefaultBibligraphyType,
DateCreate=@DateCreate,
TTL=@TTL,
ExtInt=@ExtInt,
ExtString=@ExtString,
Deleted=@Deleted,
Remark=@Remark,
KeywordsScreen=@KeywordsScreen
where id=@id  
";

        /// <summary>
        /// The column list and the VALUES list pair up by position, so a new column must go into
        /// both and into each method that fills these parameters.
        /// </summary>
        private const string SQl_Create = @"INSERT INTO  RssSource(ID, TypeID,SourceName,SourceUrl,Defaultmedianame,DefaultBibligraphyType,TTL,DateCreate,LastUpdate,Unread,ExtInt,ExtString,Deleted,Remark,KeywordsScreen)
VALUES(@ID,@TypeID,@SourceName,@SourceUrl,@Defaultmedianame,@DefaultBibligraphyType,@TTL,@DateCreate,@LastUpdate,@Unread,@ExtInt,@ExtString,@Deleted,@Remark,@KeywordsScreen)
";

        /// <summary>
        /// Returns a row only when a table named RssSource exists; callers treat any returned row
        /// as yes.
        /// </summary>
        private const string SQL_CheckTable = "SELECT 1 FROM [sqlite_master] WHERE [sqlite_master].[type] = 'table' AND [sqlite_master].[tbl_name] = 'RssSource' ;";

        /// <summary>
        /// Also requires the table's stored CREATE text to mention KeywordsScreen. SQLite rewrites
        /// that text on ALTER TABLE ADD COLUMN, so this matches both freshly created and upgraded
        /// tables.
        /// </summary>
        private const string SQL_CheckTable_New = "SELECT 1 FROM [sqlite_master] WHERE [sqlite_master].[type] = 'table' AND [sqlite_master].[tbl_name] = 'RssSource' AND Sql like '%KeywordsScreen%' ;";

        /// <summary>
        /// DEFAULT 0 gives existing rows a value, so KeywordsScreen reads as false on rows written
        /// before the upgrade.
        /// </summary>
        private const string Table_Update = "ALTER TABLE RssSource ADD COLUMN KeywordsScreen bit DEFAULT 0";


        /// <summary>
        /// The table and its two indexes are built inside one transaction. The column list must
        /// stay in step with CreateRSSSourceForDataReader and SQl_Create.
        /// </summary>
        private const string SQL_CreateTable = "Begin Transaction;\r\n"
         + "\r\nCREATE TABLE RssSource" + @"(
[ID] Guid(16) PRIMARY KEY UNIQUE NOT NULL
,[TypeID] Guid(16) NOT NULL
,[SourceName] nvarchar(255) NOT NULL
,[SourceUrl] nvarchar(1024) NOT NULL
,[DefaultMediaName] nvarchar(255) NOT NULL
,[DefaultBibligraphyType] nvarchar(50) NOT NULL
,[TTL] int NOT NULL  DEFAULT 0
,[DateCreate] datetime NOT NULL
,[LastUpdate] datetime NOT NULL
,[Unread] int NOT NULL DEFAULT 0
,[ExtInt] int NOT NULL DEFAULT 0
,[ExtString] text NOT NULL
,[Deleted] bit(1) NOT NULL
,[Remark] nvarchar(1000) NOT NULL
,KeywordsScreen bit(1) not null
);

CREATE INDEX [Source_TypeID] On [RssSource] (
[TypeID] Collate NOCASE ASC);

CREATE INDEX [Source_Unread] On [RssSource] (
[Unread] Collate NOCASE ASC);

Commit Transaction;
";


        /// <summary>
        /// Runs once per AppDomain, on first use of the type, against the database of the user who
        /// is current at that moment; users switched to later are checked on their first
        /// connection. A missing table is created whole. An existing table without
        /// KeywordsScreen only gets the column added. The order matters because the ALTER would
        /// fail on a missing table.
        /// </summary>
        static RSSSourceDAL()
        {
            // CheckTable calls GetConnection, which runs this same check the first time it sees
            // the path. By the time these branches run, the table has usually been handled already
            // and this is a second pass.
            if (!CheckTable())
            {
                CreateTable();
            }
            else
            {
                if (!CheckTable_New())
                {
                    UpdateTable();
                }
            }
        }

        /// <summary>
        /// Returns true when the query yields at least one row; the row's value is never read.
        /// </summary>
        static bool CheckTable()
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQL_CheckTable;

                using (DbDataReader reader = sqlComm.ExecuteReader())
                {
                    return reader.Read();
                }
            }
        }

        /// <summary>
        /// True only when the table exists and already has KeywordsScreen. It is also false when
        /// the table is missing, which is why callers test CheckTable first.
        /// </summary>
        static bool CheckTable_New()
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQL_CheckTable_New;

                using (DbDataReader reader = sqlComm.ExecuteReader())
                {
                    return reader.Read();
                }
            }
        }

        /// <summary>
        /// CREATE TABLE has no IF NOT EXISTS, so running this on an existing table throws; it is
        /// only called after CheckTable returned false.
        /// </summary>
        static void CreateTable()
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQL_CreateTable;
                sqlComm.ExecuteNonQuery();
                
            }

        }

        //KeywordsScreen
        static void UpdateTable()
        {

            // SQLite refuses to add a column that already exists, which is why every call is
            // guarded by CheckTable_New.
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = Table_Update;
                sqlComm.ExecuteNonQuery();

            }
        }


        /// <summary>
        /// Paths of databases whose schema has already been checked in this process. The set is
        /// shared by all instances and threads, so it is only touched under its own lock.
        /// </summary>
        private static readonly HashSet<string> checkedDatabases = new HashSet<string>();

        static DbConnection GetConnection()
        {

            // The file is always Database.nfdb inside the current user's directory, so switching
            // the current user switches the database.
            string dbPath = System.IO.Path.Combine(
                EvleVo.KMS.Clients.Configuration.UserContext.GetUser(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId).Directory, "Database.nfdb");
            // The quotes around the path keep spaces in directory names from breaking the
            // connection string.
            string connstring = string.Format("data source=\"{0}\"", dbPath);

            // The lock is held while the check runs, and CheckTable calls back into GetConnection
            // on the same thread. Monitor locks are reentrant and Add then returns false, so the
            // nested call just returns a connection without checking again.
            lock (checkedDatabases)
            {
                if (checkedDatabases.Add(dbPath))
                {
                    try
                    {
                        if (!CheckTable())
                            CreateTable();
                        else if (!CheckTable_New())
                            UpdateTable();
                    }
                    catch
                    {
                        // Forgets the path on failure so the next call retries the check instead
                        // of assuming the schema is in place.
                        checkedDatabases.Remove(dbPath);
                        throw;
                    }
                }
            }

            // Returned unopened; each caller opens it and disposes it.
            return new System.Data.SQLite.SQLiteConnection(connstring);

        }


        /// <summary>
        /// Reads columns by name, so the column order of SELECT * does not matter.
        /// DefaultBibligraphyType is stored as text and read back as the enum type through
        /// DbTools.GetColumnValue.
        /// </summary>
        private RSSSource CreateRSSSourceForDataReader(DbDataReader dr)
        {
            RSSSource source = new RSSSource();

            source.ID = RSS.DbTool.DbTools.GetColumnValue<Guid>(dr, "ID");
            source.TypeID = RSS.DbTool.DbTools.GetColumnValue<Guid>(dr, "TypeID");
            source.SourceName = RSS.DbTool.DbTools.GetColumnValue<string>(dr, "SourceName");
            source.SourceUrl = RSS.DbTool.DbTools.GetColumnValue<string>(dr, "SourceUrl");
            source.DefaultMediaName = RSS.DbTool.DbTools.GetColumnValue<string>(dr, "DefaultMediaName");

            source.DefaultBibligraphyType = RSS.DbTool.DbTools.GetColumnValue<Ixririo.EvleVo.Model.BibliographyType>(dr, "DefaultBibligraphyType");

            source.DateCreate = RSS.DbTool.DbTools.GetColumnValue<DateTime>(dr, "DateCreate");
            source.LastUpdate = RSS.DbTool.DbTools.GetColumnValue<DateTime>(dr, "LastUpdate");
            source.TTL = RSS.DbTool.DbTools.GetColumnValue<int>(dr, "TTL");
            source.Unread = RSS.DbTool.DbTools.GetColumnValue<int>(dr, "Unread");
            source.Deleted = RSS.DbTool.DbTools.GetColumnValue<bool>(dr, "Deleted");
            source.ExtInt = RSS.DbTool.DbTools.GetColumnValue<int>(dr, "ExtInt");
            source.ExtString = RSS.DbTool.DbTools.GetColumnValue<string>(dr, "ExtString");
            source.Remark = RSS.DbTool.DbTools.GetColumnValue<string>(dr, "Remark");
            source.KeywordsScreen = RSS.DbTool.DbTools.GetColumnValue<bool>(dr, "KeywordsScreen");
            return source;
        }

        /// <summary>
        /// Returns every row, including rows whose Deleted flag is set; an empty table yields an
        /// empty list, never null.
        /// </summary>
        public List<RSSSource> GetAllSouces()
        {
            List<RSSSource> sources = new List<RSSSource>();
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQL_GetAll;
                using (DbDataReader dr = sqlComm.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        sources.Add(CreateRSSSourceForDataReader(dr));
                    }
                }
            }

            return sources;
        }


        /// <summary>
        /// Uses DatabaseFactory with the base class's UserId rather than GetConnection, so this
        /// call does not trigger the schema check. Returns 0 when the reader yields no row.
        /// </summary>
        public int GetAllSoucesCount()
        {
            Database database = DatabaseFactory.CreateDatabase(base.UserId) ;
            int count = 0;
            using (DbCommand providerCmd = database.GetSqlStringCommand(SQL_GetAllCOUNT))
            {
                using (IDataReader reader = database.ExecuteReader(providerCmd))
                {
                    if (reader.Read())
                    {
                        // The value goes through text and is parsed, so this works whether the
                        // provider returns the count as a long or an int.
                        count = System.Convert.ToInt32(reader["Count"].ToString());
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Filters on the indexed TypeID column; a TypeID with no rows gives an empty list.
        /// </summary>
        public List<RSSSource> GetSoucesByTypeID(Guid typeID)
        {
            List<RSSSource> sources = new List<RSSSource>();
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQL_GetByTypeID;
                RSS.DbTool.DbTools.AddParameter(sqlComm, "TypeID", typeID);

                using (DbDataReader dr = sqlComm.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        sources.Add(CreateRSSSourceForDataReader(dr));
                    }
                }
            }

            return sources;
        }

        /// <summary>
        /// Picks the DbType from the value's runtime type. A null string fails the string test,
        /// because null has no runtime type, and ends in the last branch as empty text, which keeps
        /// the NOT NULL text columns satisfied. Enums such as DefaultBibligraphyType also end there
        /// and are stored as their ToString text, normally the member name, not the number.
        /// </summary>
        private void AddParameter(DbCommand cmd, string parameterName, object value)
        {
            DbParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = parameterName;

            if (value is Guid)
            {
                parameter.DbType = DbType.Guid;
            }
            else if (value is bool)
            {
                parameter.DbType = DbType.Boolean;
            }
            else if (value is Int32)
            {
                parameter.DbType = DbType.Int32;
            }
            else if (value is DateTime)
            {
                parameter.DbType = DbType.DateTime;
            }
            else if (value is float || value is double)
            {
                // Both float and double are sent as Double. long, decimal and other numeric types
                // fall through to the string branch.
                parameter.DbType = DbType.Double;
            }
            else if (value is byte[])
            {
                parameter.DbType = DbType.Binary;
            }
            else if (value is string)
            {
                parameter.DbType = DbType.String;
            }
            else
            {
                parameter.DbType = DbType.String;

                if (value == null)
                {
                    value = string.Empty;
                }
                else
                {
                    value = value.ToString();
                }
            }

            parameter.Value = value;
            cmd.Parameters.Add(parameter);
        }

        /// <summary>
        /// Stamps DateCreate and LastUpdate on the caller's object with the local time before
        /// inserting, so the caller sees the stored values. The caller must set ID; a duplicate ID
        /// breaks the primary key and throws. Returns true only when exactly one row was inserted.
        /// </summary>
        public bool  CreateSouces(RSSSource souces)
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                souces.LastUpdate = System.DateTime.Now;
                souces.DateCreate = System.DateTime.Now;
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQl_Create;
                AddParameter(sqlComm, "ID", souces.ID);
                AddParameter(sqlComm, "TypeID", souces.TypeID);
                AddParameter(sqlComm, "SourceName", souces.SourceName);
                AddParameter(sqlComm, "SourceUrl", souces.SourceUrl);
                AddParameter(sqlComm, "DefaultMediaName", souces.DefaultMediaName);
                AddParameter(sqlComm, "DefaultBibligraphyType", souces.DefaultBibligraphyType);
                AddParameter(sqlComm, "TTL", souces.TTL);
                AddParameter(sqlComm, "Unread", souces.Unread);
                AddParameter(sqlComm, "LastUpdate", souces.LastUpdate);
                AddParameter(sqlComm, "DateCreate", souces.DateCreate);
                AddParameter(sqlComm, "ExtInt", souces.ExtInt);
                AddParameter(sqlComm, "ExtString", souces.ExtString);
                AddParameter(sqlComm, "Deleted", souces.Deleted);
                AddParameter(sqlComm, "Remark", souces.Remark);
                AddParameter(sqlComm, "KeywordsScreen", souces.KeywordsScreen);

                return sqlComm.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// Sets Deleted on the passed object, but the row itself is removed rather than flagged.
        /// Returns false when no row had that ID.
        /// </summary>
        public bool  DeleteSouces(RSSSource souces)
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                souces.Deleted = true;
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQL_Delete;
                AddParameter(sqlComm, "ID", souces.ID);

                return sqlComm.ExecuteNonQuery() == 1;

            }
        }

        /// <summary>
        /// Sets LastUpdate to now on the object and writes it together with every other column,
        /// including Unread and DateCreate as the object holds them. Returns false when no row
        /// matched the ID.
        /// </summary>
        public bool  UpdateSouces(RSSSource souces)
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                souces.LastUpdate = System.DateTime.Now;

                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQl_Update;
                AddParameter(sqlComm, "ID", souces.ID);
                AddParameter(sqlComm, "TypeID", souces.TypeID);
                AddParameter(sqlComm, "SourceName", souces.SourceName);
                AddParameter(sqlComm, "SourceUrl", souces.SourceUrl);
                AddParameter(sqlComm, "DefaultMediaName", souces.DefaultMediaName);
                AddParameter(sqlComm, "DefaultBibligraphyType", souces.DefaultBibligraphyType);
                AddParameter(sqlComm, "TTL", souces.TTL);
                AddParameter(sqlComm, "Unread", souces.Unread);
                AddParameter(sqlComm, "LastUpdate", souces.LastUpdate);
                AddParameter(sqlComm, "DateCreate", souces.DateCreate);
                AddParameter(sqlComm, "ExtInt", souces.ExtInt);
                AddParameter(sqlComm, "ExtString", souces.ExtString);
                AddParameter(sqlComm, "Deleted", souces.Deleted);
                AddParameter(sqlComm, "Remark", souces.Remark);
                AddParameter(sqlComm, "KeywordsScreen", souces.KeywordsScreen);

                return sqlComm.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// Returns null when no row has that ID; only the first row is read.
        /// </summary>
        public EvleVo.KMS.Clients.Model.RSSSource GetSourceByID(Guid ID)
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQL_GetByID;
                RSS.DbTool.DbTools.AddParameter(sqlComm, "ID", ID);
                using (DbDataReader dr = sqlComm.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        return  CreateRSSSourceForDataReader(dr);
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// The object's LastUpdate is set to now, but SQl_UpdateNoRead has no LastUpdate or Unread
        /// parameter. The stored LastUpdate and Unread therefore stay as they were, while the
        /// object now holds a different LastUpdate.
        /// </summary>
        public bool UpdateSoucesByNoRead(EvleVo.KMS.Clients.Model.RSSSource souces)
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                souces.LastUpdate = System.DateTime.Now;

                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQl_UpdateNoRead;
                AddParameter(sqlComm, "ID", souces.ID);
                AddParameter(sqlComm, "TypeID", souces.TypeID);
                AddParameter(sqlComm, "SourceName", souces.SourceName);
                AddParameter(sqlComm, "SourceUrl", souces.SourceUrl);
                AddParameter(sqlComm, "DefaultMediaName", souces.DefaultMediaName);
                AddParameter(sqlComm, "DefaultBibligraphyType", souces.DefaultBibligraphyType);
                AddParameter(sqlComm, "TTL", souces.TTL);
                AddParameter(sqlComm, "DateCreate", souces.DateCreate);
                AddParameter(sqlComm, "ExtInt", souces.ExtInt);
                AddParameter(sqlComm, "ExtString", souces.ExtString);
                AddParameter(sqlComm, "Deleted", souces.Deleted);
                AddParameter(sqlComm, "Remark", souces.Remark);
                AddParameter(sqlComm, "KeywordsScreen", souces.KeywordsScreen);

                return sqlComm.ExecuteNonQuery() == 1;
            }
        }





        /// <summary>
        /// Inserts from a RssSourceInstall using the same SQl_Create and parameter set as
        /// CreateSouces. It stamps the timestamps the same way and returns true only for a one-row
        /// insert.
        /// </summary>
        public bool CreateSoucesInstall(EvleVo.KMS.Clients.Model.RssSourceInstall souces)
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                souces.LastUpdate = System.DateTime.Now;
                souces.DateCreate = System.DateTime.Now;
                DbCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = SQl_Create;
                AddParameter(sqlComm, "ID", souces.ID);
                AddParameter(sqlComm, "TypeID", souces.TypeID);
                AddParameter(sqlComm, "SourceName", souces.SourceName);
                AddParameter(sqlComm, "SourceUrl", souces.SourceUrl);
                AddParameter(sqlComm, "DefaultMediaName", souces.DefaultMediaName);
                AddParameter(sqlComm, "DefaultBibligraphyType", souces.DefaultBibligraphyType);
                AddParameter(sqlComm, "TTL", souces.TTL);
                AddParameter(sqlComm, "Unread", souces.Unread);
                AddParameter(sqlComm, "LastUpdate", souces.LastUpdate);
                AddParameter(sqlComm, "DateCreate", souces.DateCreate);
                AddParameter(sqlComm, "ExtInt", souces.ExtInt);
                AddParameter(sqlComm, "ExtString", souces.ExtString);
                AddParameter(sqlComm, "Deleted", souces.Deleted);
                AddParameter(sqlComm, "Remark", souces.Remark);
                AddParameter(sqlComm, "KeywordsScreen", souces.KeywordsScreen);

                return sqlComm.ExecuteNonQuery() == 1;
            }
        }
    }
}
