/*
 * Applies one schema step that adds columns to existing OnlineDatabase and Resolvers tables and
 * creates a set of new tables in SQLite system and user databases. Each step's SQL is held in a
 * string field and sent as one command text through SQLiteHelper.ExecuteNonQuery, on a connection
 * string built from the file path. Every call has its own try block that reports failures through
 * PrintError and continues, so no step depends on an earlier one succeeding. Running a file
 * through again makes the already-applied steps fail and be logged, because neither ALTER ADD
 * COLUMN nor these CREATE TABLE statements tolerate existing objects.
 */
namespace EvleVo.KMS.Clients.RenewDatabase
{
    using EvleVo.KMS.Clients.Business;
    using System;

    internal class RenewDatabase2_3 : IRenewDatabase
    {
        private ProperNounBLL properNounBLL = new ProperNounBLL();
        /// <summary>
        /// Seven ALTER statements go through a single ExecuteNonQuery call, so one catch in
        /// SystemDBRenew covers all of them. Existing rows read DEFAULT 0 for the INT columns.
        /// ResolversId has no default, so those rows read NULL.
        /// </summary>
        private string SysDB_10OnLineDataBase = "ALTER TABLE OnlineDatabase ADD COLUMN SearchTimes INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN IsAlert INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN IsSearchLogin INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN IsFullTextLogin INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN MoreSearch INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN ResolversId CHAR;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN SimpleSearch INT  DEFAULT 0;";
        /// <summary>
        /// MoreSearch has no default, so rows that exist before this step hold NULL in it, whereas
        /// they read 0 for SimpleSearch.
        /// </summary>
        private string SysDB_9Resolvers = "ALTER TABLE Resolvers ADD COLUMN MoreSearch INT;\r\n                                    ALTER TABLE Resolvers ADD COLUMN SimpleSearch INT  DEFAULT 0;";
        /// <summary>
        /// Adds the same seven columns as the system-side string, applied to the user database's
        /// own OnlineDatabase table.
        /// </summary>
        private string UserDB_1OnLineDataBase = "ALTER TABLE OnlineDatabase ADD COLUMN SearchTimes INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN IsAlert INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN IsSearchLogin INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN IsFullTextLogin INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN MoreSearch INT DEFAULT 0;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN ResolversId CHAR;\r\n                                        ALTER TABLE OnlineDatabase ADD COLUMN SimpleSearch INT  DEFAULT 0;";
        /// <summary>
        /// BEGIN and COMMIT wrap the creation in an explicit transaction. Alert has no primary key;
        /// AlertId is only NOT NULL, so the schema does not stop two rows sharing an id.
        /// </summary>
        private string UserDB_2Alert = "BEGIN TRANSACTION;\r\n                                      CREATE TABLE [Alert] (\r\n                                      [AlertId] GUID NOT NULL, \r\n                                      [GroupId] GUID NOT NULL, \r\n                                      [AlertName] NVARCHAR, \r\n                                      [AlertType] INT DEFAULT 0, \r\n                                      [OnlinedataBaseId] GUID NOT NULL, \r\n                                      [DateCreate] DATETIME, \r\n                                      [LastUpdate] DATETIME, \r\n                                      [VisitTimes] INT DEFAULT 0, \r\n                                      [SearchArea] NVARCHAR, \r\n                                      [SearchKeywords] NVARCHAR);\r\n                                          COMMIT;";
        /// <summary>
        /// AlertGroup declares no key, and ParentGroupId is a plain nullable column with no foreign
        /// key, so the schema never checks it against GroupId.
        /// </summary>
        private string UserDB_3AlertGroup = "BEGIN TRANSACTION;\r\n                                     CREATE TABLE [AlertGroup] (\r\n                                      [GroupId] CHAR NOT NULL, \r\n                                      [ParentGroupId] CHAR, \r\n                                      [GroupName] NVARCHAR, \r\n                                      [Order] INT, \r\n                                      [DateCreate] DATETIME, \r\n                                      [LastUpdate] DATETIME);\r\n                                      COMMIT;";
        /// <summary>
        /// IndexId is declared INT, not INTEGER. Under SQLite's rules it is therefore not an alias
        /// for the rowid and is not filled in automatically; the named constraint only makes it
        /// unique.
        /// </summary>
        private string UserDB_4BibliographyXHashCodeIndex = "BEGIN TRANSACTION;\r\n                                                    CREATE TABLE [BibliographyXHashCodeIndex] (\r\n                                                      [IndexId] INT, \r\n                                                      [TitleHashCode] INT, \r\n                                                      [BibliographyId] CHAR(36), \r\n                                                      [BibliographyTitle] NVARCHAR(500), \r\n                                                      [Status] INT, \r\n                                                      CONSTRAINT [sqlite_autoindex_BibliographyXHashCodeIndex_1] PRIMARY KEY ([IndexId]));    \r\n                                                      COMMIT;";
        /// <summary>
        /// GroupInfo holds both an integer GroupIdInt and a 36-character GroupId, and neither is
        /// declared as a key.
        /// </summary>
        private string UserDB_5GroupINfo = "BEGIN TRANSACTION;\r\n                                  CREATE TABLE [GroupInfo] (\r\n                                  [GroupIdInt] INT NOT NULL, \r\n                                  [GroupId] CHAR(36) NOT NULL, \r\n                                  [Name] NVARCHAR(500) NOT NULL, \r\n                                  [Description] NVARCHAR(500), \r\n                                  [Affiche] NVARCHAR(50), \r\n                                  [Type] INT NOT NULL, \r\n                                  [UserId] INT NOT NULL, \r\n                                  [DateCreate] DATETIME, \r\n                                  [LastUpdate] DATETIME, \r\n                                  [OwnerType] INT, \r\n                                  [GroupState] INT NOT NULL, \r\n                                  [Language] NVARCHAR, \r\n                                  [IdentityAuthentication] INT, \r\n                                  [GroupSeeGrade] INT, \r\n                                  [Proprietor] INT NOT NULL, \r\n                                  [ShareBibFolderId] INT NOT NULL, \r\n                                  [ShareFolderId] INT, \r\n                                  [BibliographySize] INT64, \r\n                                  [FileSize] INT64, \r\n                                  [KnowledgeCardSize] INT64, \r\n                                  [ShareCardFolderId] INT64, \r\n                                  [ManagerIds] NVARCHAR(500));\r\n                                  COMMIT;";
        /// <summary>
        /// Rows point at a group only through the GroupIdInt value. No foreign key is declared, so
        /// removing a GroupInfo row leaves these rows in place.
        /// </summary>
        private string UserDB_6ShareBibFolder = "BEGIN TRANSACTION;\r\n                                          CREATE TABLE [ShareBibFolder] (\r\n                                          [ShareFolderId] INT NOT NULL, \r\n                                          [ShareFolderName] NVARCHAR(500) NOT NULL, \r\n                                          [ShareFolderSet] INT NOT NULL, \r\n                                          [Description] NVARCHAR(255), \r\n                                          [GroupIdInt] INT NOT NULL, \r\n                                          [UserId] INT NOT NULL, \r\n                                          [ParentId] INT NOT NULL, \r\n                                          [CustomString] INT, \r\n                                          [DateCreated] DATETIME, \r\n                                          [LastUpdate] DATETIME);\r\n                                          COMMIT;";
        /// <summary>
        /// GroupIDInt and ShareCardParentFolderID are plain NOT NULL integers with no key or
        /// reference, like the other share-folder tables.
        /// </summary>
        private string UserDB_7ShareCardFolder = "BEGIN TRANSACTION;\r\n                                          CREATE TABLE [ShareCardFolder] (\r\n                                          [ShareCardFolderID] INT NOT NULL, \r\n                                          [GroupIDInt] INT NOT NULL, \r\n                                          [ShareCardParentFolderID] INT NOT NULL, \r\n                                          [ShareCardFolderName] NVARCHAR(500) NOT NULL, \r\n                                          [CreatedDate] DATETIME, \r\n                                          [UpdatedDate] DATETIME, \r\n                                          [ShareUserIdInt] INT NOT NULL, \r\n                                          [ShareFolderSet] INT NOT NULL);\r\n                                          COMMIT;";
        /// <summary>
        /// ParentId is NOT NULL, so every inserted row needs a value for it.
        /// </summary>
        private string UserDB_8hareFileFolder = "BEGIN TRANSACTION;\r\n                                          CREATE TABLE [ShareFileFolder] (\r\n                                          [FolderId] INT NOT NULL, \r\n                                          [GroupIdInt] INT NOT NULL, \r\n                                          [ShareFolderSet] INT NOT NULL, \r\n                                          [FolderName] NVARCHAR(225) NOT NULL, \r\n                                          [ParentId] INT NOT NULL, \r\n                                          [Depict] NVARCHAR(500), \r\n                                          [DateCreate] DATETIME, \r\n                                          [CreatePeople] INT, \r\n                                          [LastUpdate] DATETIME);\r\n                                          COMMIT;";
        /// <summary>
        /// Unlike the other CREATE strings, this one has no BEGIN/COMMIT and runs in SQLite's
        /// autocommit mode. RecodeID is INTEGER PRIMARY KEY AUTOINCREMENT, so ids are generated and
        /// not reused after deletes.
        /// </summary>
        private string UserDB_9ReadedSubscribe = "CREATE TABLE [ReadedSubscribe] (\r\n                                          [RecodeID] integer primary key autoincrement, \r\n                                          [DBID] CHAR, \r\n                                          [PrimaryKey] CHAR, \r\n                                          [PrimaryKeyHashCode] INT);";

        /// <summary>
        /// Resolvers is altered before OnlineDatabase, each in its own try. A failure on the first,
        /// such as a column already present, is logged and the second still runs.
        /// </summary>
        public void SystemDBRenew(string systemFilePath, params object[] parameters)
        {
            string connectionString = string.Format("Data Source={0}", systemFilePath);
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.SysDB_9Resolvers);
            }
            catch (Exception exception)
            {
                PrintError.OutError(exception.Message.ToString(), exception.StackTrace.ToString());
            }
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.SysDB_10OnLineDataBase);
            }
            catch (Exception exception2)
            {
                PrintError.OutError(exception2.Message.ToString(), exception2.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Runs nine user-database steps in field order, each caught and logged on its own. Only an
        /// exception that escapes those handlers, such as one thrown by PrintError itself, reaches
        /// the outer catch and is rethrown to the caller.
        /// </summary>
        public void UserDBRenew(string userFilePath, params object[] parameters)
        {
            string connectionString = string.Format("Data Source={0}", userFilePath);
            try
            {
                try
                {
                    // If OnlineDatabase is absent in this file, the error is logged and the
                    // table-creation steps below still run.
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_1OnLineDataBase);
                }
                catch (Exception exception)
                {
                    PrintError.OutError(exception.Message.ToString(), exception.StackTrace.ToString());
                }
                try
                {
                    // These CREATE TABLE statements have no IF NOT EXISTS. On a file that already
                    // has the table, SQLite rejects the statement and the step is only logged.
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_2Alert);
                }
                catch (Exception exception2)
                {
                    PrintError.OutError(exception2.Message.ToString(), exception2.StackTrace.ToString());
                }
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_3AlertGroup);
                }
                catch (Exception exception3)
                {
                    PrintError.OutError(exception3.Message.ToString(), exception3.StackTrace.ToString());
                }
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_4BibliographyXHashCodeIndex);
                }
                catch (Exception exception4)
                {
                    PrintError.OutError(exception4.Message.ToString(), exception4.StackTrace.ToString());
                }
                try
                {
                    // GroupInfo is created before the three share-folder tables that carry its
                    // GroupIdInt. Since no foreign keys are declared, SQLite itself does not
                    // enforce this order.
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_5GroupINfo);
                }
                catch (Exception exception5)
                {
                    PrintError.OutError(exception5.Message.ToString(), exception5.StackTrace.ToString());
                }
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_6ShareBibFolder);
                }
                catch (Exception exception6)
                {
                    PrintError.OutError(exception6.Message.ToString(), exception6.StackTrace.ToString());
                }
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_7ShareCardFolder);
                }
                catch (Exception exception7)
                {
                    PrintError.OutError(exception7.Message.ToString(), exception7.StackTrace.ToString());
                }
                try
                {
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_8hareFileFolder);
                }
                catch (Exception exception8)
                {
                    PrintError.OutError(exception8.Message.ToString(), exception8.StackTrace.ToString());
                }
                try
                {
                    // Nothing is rolled back across steps, so a failure here leaves every earlier
                    // step applied.
                    SQLiteHelper.ExecuteNonQuery(connectionString, this.UserDB_9ReadedSubscribe);
                }
                catch (Exception exception9)
                {
                    PrintError.OutError(exception9.Message.ToString(), exception9.StackTrace.ToString());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
