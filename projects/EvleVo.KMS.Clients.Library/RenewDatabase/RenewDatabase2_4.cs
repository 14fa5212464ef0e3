/*
 * Applies one further schema step to SQLite system and user databases. The system database gains
 * the OnlineDatabaseUrlProfix table. The user database gains FileXBib, a card-to-tag relationship
 * table, SystemTag and Template, plus a Frequency column on BibTag. SQL for each step is held in a
 * string field and sent through SQLiteHelper.ExecuteNonQuery on a connection string built from the
 * file path. Every step has its own try block that logs failures through PrintError, so one failed
 * step does not stop the others and none of them is undone.
 */
namespace EvleVo.KMS.Clients.RenewDatabase
{
    using EvleVo.KMS.Clients.Business;
    using System;

    internal class RenewDatabase2_4 : IRenewDatabase
    {
        /// <summary>
        /// ByExport is declared BOOL, but SQLite has no boolean storage class, so the DEFAULT 0 is
        /// stored as an integer.
        /// </summary>
        private string SYS_OnlineDatabaseUrlProfix_Create = "BEGIN TRANSACTION;\r\n                                                  CREATE TABLE [OnlineDatabaseUrlProfix] (\r\n                                                  [OnlineDatabaseId] CHAR(36) NOT NULL, \r\n                                                  [UrlMainProfix] NVARCHAR(200) NOT NULL DEFAULT 0, \r\n                                                  [ByExport] BOOL NOT NULL DEFAULT 0, \r\n                                                  [ResolverID] CHAR(36) NOT NULL, \r\n                                                  [LastUpdate] DATETIME);\r\n                                                  COMMIT;";
        /// <summary>
        /// A single statement in autocommit mode; BibTag rows that already exist read Frequency as
        /// 0.
        /// </summary>
        private string User_BibTag_Update = "ALTER TABLE BibTag ADD COLUMN Frequency INT DEFAULT 0";
        /// <summary>
        /// Id is CHAR(36) under a named primary key, so the inserting code supplies it. FileId may
        /// be NULL, while BibliographyId and LocalPath may not.
        /// </summary>
        private string User_FileXBib_Create = "BEGIN TRANSACTION;\r\n                                                  CREATE TABLE [FileXBib] (\r\n                                                  [Id] CHAR(36) NOT NULL, \r\n                                                  [FileId] CHAR(36), \r\n                                                  [BibliographyId] CHAR(36) NOT NULL, \r\n                                                  [LocalPath] NVARCHAR(100) NOT NULL, \r\n                                                  [DateCreated] DATETIME NOT NULL, \r\n                                                  [ExtInt] INT, \r\n                                                  [ExtString] NVARCHAR, \r\n                                                  CONSTRAINT [sqlite_autoindex_FileXBib_1] PRIMARY KEY ([Id]));\r\n                                                  COMMIT;";
        /// <summary>
        /// The table name contains '-' and '^', so it must stay bracketed in every query. With no
        /// key, the same CardId and BibTagId pair can be stored more than once.
        /// </summary>
        private string User_Relationship_KnowledgeCardXTag_Create = "BEGIN TRANSACTION;\r\n                                                  CREATE TABLE [Relationship-KnowledgeCard^Tag] (\r\n                                                  [CardId] CHAR(36) NOT NULL, \r\n                                                  [BibTagId] CHAR(36) NOT NULL);\r\n                                                  COMMIT;";
        private string User_SystemTag_Create = "BEGIN TRANSACTION;\r\n                                                CREATE TABLE [SystemTag] (\r\n                                                [TagId] CHAR(36) NOT NULL, \r\n                                                [GroupId] CHAR(36), \r\n                                                CONSTRAINT [sqlite_autoindex_SystemTag_1] PRIMARY KEY ([TagId]));\r\n                                                  COMMIT;";
        /// <summary>
        /// TemplateID, not ServerTemplateID, is the primary key, so a row can be stored with
        /// ServerTemplateID and TeamID left NULL. The NOT NULL columns must all be given.
        /// </summary>
        private string User_Template_Create = "BEGIN TRANSACTION;\r\n                                                CREATE TABLE [Template] (\r\n                                                [ServerTemplateID] int, \r\n                                                [TimeCreate] DATETIME NOT NULL, \r\n                                                [TeamID] int, \r\n                                                [SourceID] int NOT NULL, \r\n                                                [Path] nvaRCHAR(255) NOT NULL, \r\n                                                [ApplicationType] int NOT NULL, \r\n                                                [SoftWareType] int NOT NULL, \r\n                                                [TemplateName] nvaRCHAR(100) NOT NULL, \r\n                                                [TemplateID] CHAR(36) NOT NULL, \r\n                                                [Suffix] VARCHAR(10), \r\n                                                CONSTRAINT [sqlite_autoindex_Template_1] PRIMARY KEY ([TemplateID]));\r\n                                                COMMIT;";

        /// <summary>
        /// This step has only one statement. A file that already has the table gets a logged error
        /// and is otherwise left as it is.
        /// </summary>
        public void SystemDBRenew(string systemFilePath, params object[] parameters)
        {
            string connectionString = string.Format("Data Source={0}", systemFilePath);
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.SYS_OnlineDatabaseUrlProfix_Create);
            }
            catch (Exception exception)
            {
                PrintError.OutError(exception.Message.ToString(), exception.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Creates the four tables first and alters BibTag last. If BibTag is absent, only that
        /// final step fails, and the failure is logged.
        /// </summary>
        public void UserDBRenew(string userFilePath, params object[] parameters)
        {
            string connectionString = string.Format("Data Source={0}", userFilePath);
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.User_FileXBib_Create);
            }
            catch (Exception exception)
            {
                PrintError.OutError(exception.Message.ToString(), exception.StackTrace.ToString());
            }
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.User_Relationship_KnowledgeCardXTag_Create);
            }
            catch (Exception exception2)
            {
                PrintError.OutError(exception2.Message.ToString(), exception2.StackTrace.ToString());
            }
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.User_SystemTag_Create);
            }
            catch (Exception exception3)
            {
                PrintError.OutError(exception3.Message.ToString(), exception3.StackTrace.ToString());
            }
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.User_Template_Create);
            }
            catch (Exception exception4)
            {
                PrintError.OutError(exception4.Message.ToString(), exception4.StackTrace.ToString());
            }
            try
            {
                SQLiteHelper.ExecuteNonQuery(connectionString, this.User_BibTag_Update);
            }
            catch (Exception exception5)
            {
                PrintError.OutError(exception5.Message.ToString(), exception5.StackTrace.ToString());
            }
        }
    }
}
