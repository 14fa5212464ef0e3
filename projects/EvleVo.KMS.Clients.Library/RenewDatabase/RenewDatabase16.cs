/*
 * Upgrades an existing SQLite user database and system database in place to the schema this
 * version expects. Each method builds a "Data Source=" connection string from the file path and
 * then walks the 1.5, 2.0 and 2.1 stages in that order. A stage's SQL runs only when the matching
 * DetermineVersion check returns false, and the stages are checked independently of each other.
 * Most statements sit in their own try block, so a failure is written to the error log by
 * PrintError and the next statement still runs. The attach-and-copy of the system 1.5 stage and
 * the table creates in the user 2.1 fallbacks are not guarded, so their exceptions reach the
 * caller. The SQL text lives in private string fields.
 */
using System;
using EvleVo.KMS.Clients.Business;
namespace EvleVo.KMS.Clients.RenewDatabase
{
    /// <summary>
    /// Neither method reads its parameters array. Calling a method again skips every stage whose
    /// check now returns true. Within a stage that does run, a repeated ADD COLUMN fails with a
    /// duplicate column error that is only logged.
    /// </summary>
    public class RenewDatabase16 : IRenewDatabase
    {
        /// <summary>
        /// Used only for the Bibliography column existence checks in the user 2.0 stage. Those
        /// checks receive a table and column name but no connection string, so which database they
        /// inspect is decided inside VersionBLL, not by userFilePath.
        /// </summary>
        EvleVo.KMS.Clients.Business.VersionBLL bll= new Business.VersionBLL();
        #region  版本1.6
        /// <summary>
        /// Runs in the user 1.5 stage. SQLite's ALTER TABLE adds one column per statement, so the
        /// four English-name columns take four statements in one batch.
        /// </summary>
        private string Asql15_Bibliography = @"ALTER TABLE Bibliography ADD COLUMN MediaEn VARCHAR(200);
                                       ALTER TABLE Bibliography ADD COLUMN MediaAddressEn VARCHAR(200);
                                       ALTER TABLE Bibliography ADD COLUMN PublisherEn VARCHAR(200);
                                       ALTER TABLE Bibliography ADD COLUMN PublisherAddressEn VARCHAR(200);";

        /// <summary>
        /// Each of the six bib_ fields adds a single Bibliography column. Each runs only after
        /// IsExistsColumnsInUserData reports that column missing, unlike the other ALTER batches,
        /// which are issued without a check.
        /// </summary>
        private string bib_ShareDate = "ALTER TABLE Bibliography ADD COLUMN ShareDate DATETIME;";
        private string bib_UserID = @"ALTER TABLE Bibliography ADD COLUMN UserId CHAR(36);";
        private string bib_Creator = @"ALTER TABLE Bibliography ADD COLUMN Creator CHAR(36);";
        private string bib_ShareCreator = @"ALTER TABLE Bibliography ADD COLUMN ShareCreator VARCHAR(50);";
        private string bib_Timestamp = @"ALTER TABLE Bibliography ADD COLUMN Timestamp DATETIME;";
        /// <summary>
        /// SQLite only lets ALTER TABLE add a NOT NULL column when it has a non-null default.
        /// DEFAULT 0 fills every existing row with 0.
        /// </summary>
        private string bib_Reserve = @"ALTER TABLE Bibliography ADD COLUMN Reserve INT NOT NULL DEFAULT 0;";

        /// <summary>
        /// Holds the same statement as AsqlSystem15_JournalName, but this one is run against the
        /// user database's JournalName table.
        /// </summary>
        private string Asql15_JournamName = "ALTER TABLE JournalName ADD COLUMN PubMedName VARCHAR(200);";
        /// <summary>
        /// Added in the user 1.5 stage before the Bibliography and JournalName batches; each of the
        /// three runs in its own try block.
        /// </summary>
        private string Asql15_Author = "ALTER TABLE Author ADD COLUMN FullNameEn VARCHAR(50);";

        //新建Relationship-Bibliography^Tag表
        string sql20_Relationship =
@"--========================================
--操作详情：新建 [Relationship-Bibliography^Tag] 表
--操作时间：2011-9-24 12:22:22
--========================================
BEGIN TRANSACTION;
CREATE TABLE [Relationship-Bibliography^Tag] (
  [BibliographyId] CHAR(36) NOT NULL, 
  [BibTagId] CHAR(36) NOT NULL, 
  CONSTRAINT [sqlite_autoindex_Relationship-Bibliography^Tag_1] PRIMARY KEY ([BibliographyId], [BibTagId]));
COMMIT;";
        //新建 BibTag 表
        string sql20_BibTag =
@"
--========================================
--操作详情：新建 [BibTag] 表
--操作时间：2011-9-24 12:22:22
--========================================
BEGIN TRANSACTION;
CREATE TABLE [BibTag] (
  [TagId] CHAR(36) NOT NULL, 
  [Name] VARCHAR(50) NOT NULL, 
  [UserId] CHAR(36) NOT NULL, 
  CONSTRAINT [sqlite_autoindex_BibTag_1] PRIMARY KEY ([TagId], [UserId]));
COMMIT;";

        /// <summary>
        /// Shares one try block with the six Bibliography column checks in the user 2.0 stage. If
        /// this batch throws, for example because a Note column already exists, those checks and
        /// their ALTERs are skipped in that run.
        /// </summary>
        private string Asql20_Note = "ALTER TABLE Note ADD COLUMN IsPDFNote BOOL;" +
                                     "ALTER TABLE Note ADD COLUMN DocumentMD5 CHAR(32);" +
                                     "ALTER TABLE Note ADD COLUMN DocumentSHA1 CHAR(32);" +
                                     "ALTER TABLE Note ADD COLUMN AttachInfo BINARY;";

        /// <summary>
        /// An insert can omit only the columns with defaults (the two reserved fields, IsDeleted
        /// and IsShared); every other column is NOT NULL and must be supplied.
        /// </summary>
        string sql20_KnowledgeCard =
@"
--========================================
--操作详情：新建 [KnowledgeCard] 表
--操作时间：2011-9-24 12:22:22
--========================================
BEGIN TRANSACTION;
CREATE TABLE [KnowledgeCard] (
  [CardID] CHAR(36) NOT NULL, 
  [FolderId] CHAR(36) NOT NULL, 
  [CardName] NVARCHAR(100) NOT NULL, 
  [Tags] NVARCHAR(300) NOT NULL, 
  [SourceAddress] NVARCHAR(200) NOT NULL, 
  [Remarks] NVARCHAR(500) NOT NULL, 
  [CreatedDate] DATETIME NOT NULL, 
  [LastUpdateDate] DATETIME NOT NULL, 
  [LastAccessDate] DATETIME NOT NULL, 
  [CardType] INT(4) NOT NULL, 
  [FileType] NVARCHAR(50) NOT NULL, 
  [ReservedFieldInt] INT NOT NULL DEFAULT 0, 
  [ReservedFieldString] NVARCHAR(50) NOT NULL DEFAULT '', 
  [IsDeleted] INT NOT NULL DEFAULT 0, 
  [IsShared] INT NOT NULL DEFAULT 0, 
  CONSTRAINT [sqlite_autoindex_KnowledgeCard_1] PRIMARY KEY ([CardID]));
COMMIT;";

        /// <summary>
        /// Run first in the user 2.0 stage. If IsRead already exists, the batch throws and the
        /// error is only logged.
        /// </summary>
        private string Asql20_Bibliography = @"ALTER TABLE Bibliography ADD COLUMN IsRead BOOL;ALTER TABLE Bibliography ADD COLUMN SourceType INT;";

        //新建 KnowledgeCardFolder 表
        string sql20_KnowledgeCardFolder =
@"

--========================================
--操作详情：新建 [KnowledgeCardFolder] 表
--操作时间：2011-9-24 12:22:22
--========================================
BEGIN TRANSACTION;
CREATE TABLE [KnowledgeCardFolder] (
  [FolderId] CHAR(36) NOT NULL, 
  [ParentId] CHAR(36) NOT NULL, 
  [FolderName] NVARCHAR(50) NOT NULL, 
  [CreatedDate] DATETIME NOT NULL, 
  [LastUpdateDate] DATETIME NOT NULL, 
  [ReservedFieldInt] INT NOT NULL DEFAULT 0, 
  [ReservedFieldString] NVARCHAR(50) NOT NULL DEFAULT '', 
  [IsShared] INT NOT NULL, 
  [IsDeleted] INT NOT NULL, 
  CONSTRAINT [sqlite_autoindex_KnowledgeCardFolder_1] PRIMARY KEY ([FolderId]));
COMMIT; ";


        //新建存放用户配置的 UserConfigures 表
        string sql21_UserConfigures =
@"--========================================
--操作详情：新建 [UserConfigures] 表
--操作时间：2011-9-24 12:22:22
--========================================
BEGIN TRANSACTION;
CREATE TABLE [UserConfigures] (
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR, 
  CONSTRAINT [sqlite_autoindex_UserConfigures_1] PRIMARY KEY ([Key]));
COMMIT;";

        /// <summary>
        /// Tried first in the user 2.1 stage. When the table does not exist, the exception message
        /// contains "no such table", and sql2121_DownLoadFullFile is run instead.
        /// </summary>
        private string Asql2121_DownLoadFullFile = "ALTER TABLE DownLoadFullFile ADD COLUMN AccessDatabase VARCHAR;";
        /// <summary>
        /// Already includes AccessDatabase, so a table created by this fallback ends with the same
        /// columns that an existing table gains from the ALTER above.
        /// </summary>
        private string sql2121_DownLoadFullFile =
@"--========================================
        --操作详情：更新 [DownLoadFullFile] 表
        --操作时间：2011-9-24 12:26:12
        --========================================
        BEGIN TRANSACTION;
        CREATE TABLE [DownLoadFullFile] (
          [DownLoadFullFileID] CHAR(36) NOT NULL, 
          [BibliographyID] CHAR(36), 
          [OfficialBibliographyId] CHAR(36), 
          [OfficialFullFile] VARCHAR(50), 
          [ReferDate] DATETIME NOT NULL, 
          [StartDate] DATETIME, 
          [CompleteDate] DATETIME, 
          [UserDate] VARCHAR(50), 
          [State] INT, 
          [JobNumber] INT, 
          [Souce] VARCHAR(100), 
          [LocalFullFile] VARCHAR(30), 
          [AccessDatabase] VARCHAR, 
          CONSTRAINT [sqlite_autoindex_DownLoadFullFile_1] PRIMARY KEY ([DownLoadFullFileID]));
        COMMIT;";

        /// <summary>
        /// Uses the same pattern as the DownLoadFullFile pair: the ALTER runs first, and the full
        /// create below runs only when the message says "no such table".
        /// </summary>
        private string Asql2121_BibliographyAutoUpdate = "ALTER TABLE BibliographyAutoUpdate ADD COLUMN AccessDatabase VARCHAR;";
        /// <summary>
        /// Like the DownLoadFullFile script, it already includes AccessDatabase. Only
        /// BibliographyAutoUpdateID, BibliographyID and ReferDate are NOT NULL.
        /// </summary>
        private string sql2121_BibliographyAutoUpdate =
@"
        --========================================
        --操作详情：更新 [BibliographyAutoUpdate] 表
        --操作时间：2011-9-24 12:26:12
        --========================================
        BEGIN TRANSACTION;
        CREATE TABLE [BibliographyAutoUpdate] (
          [BibliographyAutoUpdateID] CHAR(36) NOT NULL, 
          [BibliographyID] CHAR(36) NOT NULL, 
          [PrimaryBibliographyId] CHAR(36), 
          [OfficialBibliographyId] CHAR(36), 
          [ReferDate] DATETIME NOT NULL DEFAULT 'DATETIME()', 
          [StartDate] DATETIME, 
          [CompleteDate] DATETIME, 
          [UserDate] VARCHAR(50), 
          [JobNumber] INT, 
          [State] INT, 
          [Rule] INT, 
          [Souce] VARCHAR(255), 
          [AccessDatabase] VARCHAR, 
          CONSTRAINT [sqlite_autoindex_BibliographyAutoUpdate_1] PRIMARY KEY ([BibliographyAutoUpdateID]));
        COMMIT;
        ";

        //以下是系统数据库更改
        string AsqlSystem15_JournalName = "ALTER TABLE JournalName ADD COLUMN PubMedName VARCHAR(200);";

        /// <summary>
        /// City, Country, GrantDrgreeUnit and Publisher are created empty in the system 1.5 stage
        /// and then filled by the ATTACH copy in SystemDBRenew. That copy uses SELECT *, so each
        /// table's column count and order must match the same table in the installed
        /// SystemData.nfdb.
        /// </summary>
        string sqlSystem15_Country =
@"
--========================================
--操作详情：新建 [Country] 表
--操作时间：2011-9-23 10:21:54
--========================================
BEGIN TRANSACTION;
CREATE TABLE [Country] (
  [CountryId] CHAR(36), 
  [CountryName] VARCHAR(50), 
  [CountryEnName] VARCHAR(200), 
  [CountryShortName] VARCHAR(200), 
  [ISOName] VARCHAR(200), 
  CONSTRAINT [sqlite_autoindex_Country_1] PRIMARY KEY ([CountryId]));
COMMIT;";
        /// <summary>
        /// The table name here must match the one in the copy statement in SystemDBRenew character
        /// for character, or the insert fails.
        /// </summary>
        string sqlSystem15_GrantDragreeUnit =
@"
--========================================
--操作详情：新建 [GrantDrgreeUnit] 表
--操作时间：2011-9-23 10:21:54
--========================================
BEGIN TRANSACTION;
CREATE TABLE [GrantDrgreeUnit] (
  [GrantDrgreeUnitId] CHAR(36) NOT NULL, 
  [GrantDrgreeUnitName] VARCHAR(100) NOT NULL, 
  [GrantDrgreeUnitEnName] VARCHAR(200), 
  [CityId] CHAR(36) NOT NULL, 
  CONSTRAINT [sqlite_autoindex_GrantDrgreeUnit_1] PRIMARY KEY ([GrantDrgreeUnitId]));
COMMIT;";
        /// <summary>
        /// CityId is NOT NULL here but no foreign key is declared, so nothing checks that the City
        /// row exists.
        /// </summary>
        string sqlSystem15_Publisher =
@"
--========================================
--操作详情：新建 [Publisher] 表
--操作时间：2011-9-23 10:21:54
--========================================
BEGIN TRANSACTION;
CREATE TABLE [Publisher] (
  [PublisherId] CHAR(36) NOT NULL, 
  [PublisherName] VARCHAR(50), 
  [PublisherEnName] VARCHAR(200), 
  [PublisherOldName] VARCHAR(50), 
  [PublisherOldEnName] VARCHAR(200), 
  [CityId] CHAR(36) NOT NULL, 
  CONSTRAINT [sqlite_autoindex_Publisher_1] PRIMARY KEY ([PublisherId]));
COMMIT;";

        /// <summary>
        /// City refers to Country through CountryId, but no constraint is declared. Because SQL
        /// runs create statements independently, creation order does not matter for these four
        /// tables.
        /// </summary>
        string sqlSystem15_City =
@"
--========================================
--操作详情：新建 [City] 表
--操作时间：2011-9-23 10:22:11
--========================================
BEGIN TRANSACTION;
CREATE TABLE [City] (
  [CityId] CHAR(36) NOT NULL, 
  [CityName] VARCHAR(50), 
  [CityEnName] VARCHAR(200), 
  [CountryId] CHAR(36), 
  [ProvinceName] VARCHAR(50), 
  [ProvinceEnName] VARCHAR(50), 
  [ProvinceShortName] VARCHAR(50), 
  CONSTRAINT [sqlite_autoindex_City_1] PRIMARY KEY ([CityId]));
COMMIT;";



        /// <summary>
        /// Created in the system 2.0 stage with ResolverID typed GUID. The 2.1 stage rebuilds this
        /// table so that ResolverID becomes CHAR(36).
        /// </summary>
        string sqlSystem20_ResolverConfiguress =
@"--========================================
--操作详情：新建 [ResolverConfigures] 表
--操作时间：2011-9-24 12:20:10
--========================================
BEGIN TRANSACTION;
CREATE TABLE [ResolverConfigures] (
  [ResolverID] GUID NOT NULL, 
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR NOT NULL, 
  CONSTRAINT [sqlite_autoindex_ResolverConfigures_1] PRIMARY KEY ([ResolverID], [Key]));
COMMIT;";

        /// <summary>
        /// A key/value store: Key is the primary key, so each key can appear only once, and Value
        /// may be null.
        /// </summary>
        string sqlSystem20_SystemConfigures =
@"
--========================================
--操作详情：新建 [SystemConfigures] 表
--操作时间：2011-9-24 12:20:10
--========================================
BEGIN TRANSACTION;
CREATE TABLE [SystemConfigures] (
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR, 
  CONSTRAINT [sqlite_autoindex_SystemConfigures_1] PRIMARY KEY ([Key]));
COMMIT;";

        /// <summary>
        /// Holds one row per ResolverID, including the resolver assembly bytes in AssemblyData.
        /// Every column except Icon is NOT NULL, so an insert must supply all of them.
        /// </summary>
        string sqlSystem20_Resolvers =
@"
--========================================
--操作详情：新建 [Resolvers] 表
--操作时间：2011-9-24 12:20:10
--========================================
BEGIN TRANSACTION;
CREATE TABLE [Resolvers] (
  [ResolverID] GUID NOT NULL, 
  [ResolverName] NVARCHAR(50) NOT NULL, 
  [AssemblyName] NVARCHAR(50) NOT NULL, 
  [ClassType] NVARCHAR(50) NOT NULL, 
  [AssemblyData] BLOB NOT NULL, 
  [UpdateTime] DATETIME NOT NULL, 
  [DatabaseAddress] NVARCHAR(50) NOT NULL, 
  [DatabaseName] NVARCHAR(50) NOT NULL, 
  [DatabaseRemark] NVARCHAR(50) NOT NULL, 
  [IsLogin] BOOL NOT NULL, 
  [IsSupportUserApprove] BOOL NOT NULL, 
  [IsSupportIPApprove] BOOL NOT NULL, 
  [IsSupportIEPlugins] BOOL NOT NULL, 
  [IsSupportBibRenew] BOOL NOT NULL, 
  [IsSupportFullFileDownload] BOOL NOT NULL, 
  [HoldIntData] INT NOT NULL, 
  [HoldStringData] NVARCHAR NOT NULL, 
  [Icon] BINARY, 
  CONSTRAINT [sqlite_autoindex_Resolvers_1] PRIMARY KEY ([ResolverID]));
COMMIT;
";

        /// <summary>
        /// No primary key is declared, so several rows with the same ResolverID and UserName can
        /// coexist.
        /// </summary>
        string sqlSystem21_LoginInfo =
@"--========================================
--操作详情：新建 [LoginInfo] 表
--操作时间：2011-9-24 12:28:15
--========================================
BEGIN TRANSACTION;
CREATE TABLE [LoginInfo] (
  [ResolverID] CHAR(36) NOT NULL, 
  [UserName] VARCHAR(255) NOT NULL, 
  [Password] VARCHAR(255) NOT NULL, 
  [HoldDataInt] INT, 
  [HoldDataString] VARCHAR(255));
COMMIT;";

        /// <summary>
        /// SQLite's ALTER TABLE cannot change a column type, so the table is rebuilt inside one
        /// transaction. Rows are first copied into ResolverConfiguresTemp, then the old table is
        /// dropped and recreated with ResolverID as CHAR(36). The rows are copied back, and the
        /// temp table is dropped. The copy out has to come before the drop, or the rows would be
        /// lost.
        /// </summary>
        string sqlSystem21_ResolverConfigures =
@"
--========================================
--操作详情：更新 [ResolverConfigures] 表
--操作时间：2011-9-24 12:28:15
--========================================
BEGIN TRANSACTION;
CREATE TABLE [ResolverConfiguresTemp] (
  [ResolverID] CHAR(36), 
  [Key] NVARCHAR(200), 
  [Value] NVARCHAR, 
  CONSTRAINT [sqlite_autoindex_ResolverConfigures_1] PRIMARY KEY ([ResolverID], [Key]));
INSERT INTO ResolverConfiguresTemp ([ResolverID],[Key],[Value])
SELECT [ResolverID],[Key],[Value] FROM [ResolverConfigures];
DROP TABLE [ResolverConfigures];
CREATE TABLE [ResolverConfigures] (
  [ResolverID] CHAR(36) NOT NULL, 
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR NOT NULL, 
  CONSTRAINT [sqlite_autoindex_ResolverConfigures_1] PRIMARY KEY ([ResolverID], [Key]));
INSERT INTO ResolverConfigures ([ResolverID],[Key],[Value])
SELECT [ResolverID],[Key],[Value] FROM [ResolverConfiguresTemp];
DROP TABLE [ResolverConfiguresTemp];
COMMIT;";

        /// <summary>
        /// Runs last in the system 2.1 stage. It needs the Resolvers table created in the 2.0
        /// stage; without it the batch fails and the error is logged.
        /// </summary>
        string AsqlSystem21_Resolvers = "ALTER TABLE Resolvers ADD COLUMN IsAvailable BOOL;ALTER TABLE Resolvers ADD COLUMN IsAutoBibLogin INT;";


        #endregion

        /// <summary>
        /// 用户库更新16
        /// </summary>
        /// <param name="userFilePath">drag file path</param>
        public void UserDBRenew(string userFilePath, params object[] parameters)
        {
            string connectionString = string.Format("Data Source={0}", userFilePath);
            // The second argument is true here and false in SystemDBRenew, selecting the
            // user-database check. When the check returns false, the Author, Bibliography and
            // JournalName columns are added.
            if (!EvleVo.KMS.Clients.RenewDatabase.DetermineVersion.Determine15(connectionString, true))
            {
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, Asql15_Author);
                }
                catch (Exception ex)
                {
                    // The error is only logged; execution continues with the next statement and
                    // with the later stages.
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, Asql15_Bibliography);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, Asql15_JournamName);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
            }

            // Checked whether or not the 1.5 stage ran. The order inside is: Bibliography columns,
            // BibTag, KnowledgeCard, KnowledgeCardFolder, the relationship table, and finally the
            // Note columns.
            if (!EvleVo.KMS.Clients.RenewDatabase.DetermineVersion.Determine20(connectionString, true))
            {
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, Asql20_Bibliography);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    // Each table create has its own try block, so a table that already exists only
                    // logs an error and the other creates still run.
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sql20_BibTag);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sql20_KnowledgeCard);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sql20_KnowledgeCardFolder);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sql20_Relationship);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }

                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, Asql20_Note);

                    // Each Bibliography column is added only when the check reports it missing, so
                    // these statements can run against a table that already has some of the
                    // columns.
                    if(!bll.IsExistsColumnsInUserData("Bibliography","UserId"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, bib_UserID);
                    }
                    if (!bll.IsExistsColumnsInUserData("Bibliography", "ShareDate"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, bib_ShareDate);
                    }
                    if (!bll.IsExistsColumnsInUserData("Bibliography", "Creator"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, bib_Creator);
                    }
                    if (!bll.IsExistsColumnsInUserData("Bibliography", "ShareCreator"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, bib_ShareCreator);
                    }
                    if (!bll.IsExistsColumnsInUserData("Bibliography", "Timestamp"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, bib_Timestamp);
                    }
                    if (!bll.IsExistsColumnsInUserData("Bibliography", "Reserve"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, bib_Reserve);
                    }

                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
            }

            // User 2.1 stage: for each of the two tables, the ALTER is tried first, and the table
            // is created from scratch if it is missing.
            if (!EvleVo.KMS.Clients.RenewDatabase.DetermineVersion.Determine21(connectionString, true))
            {
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, Asql2121_BibliographyAutoUpdate);
                }
                catch (Exception ex)
                {
                    // The fallback depends on the text "no such table" in the exception message;
                    // any other error, such as an existing column, is only logged. The create
                    // inside the catch has no try of its own, so a failure there leaves this
                    // method. The log call runs after a successful fallback too.
                    if (ex.Message.ToString().Contains("no such table"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sql2121_BibliographyAutoUpdate);
                    }
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, Asql2121_DownLoadFullFile);
                }
                catch (Exception ex)
                {
                    // Handled the same way as BibliographyAutoUpdate above. The same rules apply
                    // to the message match and to the unguarded create.
                    if (ex.Message.ToString().Contains("no such table"))
                    {
                        EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sql2121_DownLoadFullFile);
                    }
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
            }

            //用户配置库表
            if (!EvleVo.KMS.Clients.RenewDatabase.DetermineVersion.Determine21_UserConfig(connectionString, "UserConfigures"))
            {
                // This block runs whenever Determine21_UserConfig returns false for the
                // UserConfigures name, whatever the result of the 2.1 stage check above.
                Console.WriteLine("创建用户配置表");
                try
                {
                    // The table is created in its own transaction, and a failure is logged between
                    // the two console messages.
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sql21_UserConfigures);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                Console.WriteLine("创建用户配置表完成");
            }
        }

        /// <summary>
        /// 系统库更新16
        /// </summary>
        /// <param name="systemFilePath">drag file path</param>
        public void SystemDBRenew(string systemFilePath, params object[] parameters)
        {
            // The connection string is built the same way as in UserDBRenew. Passing false to each
            // DetermineVersion check selects the system-database checks.
            string connectionString = string.Format("Data Source={0}", systemFilePath);
            if (!EvleVo.KMS.Clients.RenewDatabase.DetermineVersion.Determine15(connectionString, false))
            {
                try
                {
                    // Each of the five statements in this stage has its own try block, so a table
                    // that already exists only logs an error and the rest still run.
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sqlSystem15_City);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sqlSystem15_Country);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sqlSystem15_GrantDragreeUnit);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }

                try
                {
                    // Adds the same column as the user 1.5 stage, here to the system JournalName
                    // table.
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, AsqlSystem15_JournalName);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }

                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sqlSystem15_Publisher);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }

                // Builds the path of the installed SystemData.nfdb. A backslash is added when the
                // install path lacks one, before the data part is appended.
                string sysPath = Configuration.Configuration.InstallPath;
                if (!sysPath.EndsWith("\\"))
                {
                    sysPath += "\\";
                }
                string fn=sysPath+"\\\\Data\\SystemData.nfdb";
                // The path is placed inside a quoted SQL literal, so each single quote is doubled;
                // for example, C:\it's becomes C:\it''s. ATTACH opens that file as schema new_DB
                // on this connection, so INSERT ... SELECT can copy its four tables across.
                string sqlCopy = "attach '"+fn.Replace("'", "''")
                                    +@"' as [new_DB];
                                insert into City select * from [new_DB].City;
                                insert into Country select * from [new_DB].Country;
                                insert into GrantDrgreeUnit select * from [new_DB].GrantDrgreeUnit;
                                insert into Publisher select * from [new_DB].Publisher;";
                // Not in a try block. If the attach or any insert throws, the exception goes to
                // the caller and the system 2.0 and 2.1 stages do not run in this call.
                EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(connectionString, sqlCopy);
            }

            // Each statement in this stage rebuilds the connection string from systemFilePath; the
            // result is identical to connectionString.
            if (!EvleVo.KMS.Clients.RenewDatabase.DetermineVersion.Determine20(connectionString, false))
            {
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sqlSystem20_ResolverConfiguress);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    // Resolvers is created after ResolverConfigures; no declared constraint links
                    // the two, so their order does not matter.
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sqlSystem20_Resolvers);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sqlSystem20_SystemConfigures);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
            }

            // System 2.1 stage: LoginInfo first, then the ResolverConfigures rebuild, then the new
            // Resolvers columns. The rebuild and the ALTER need the tables from the 2.0 stage;
            // without them they fail and the error is only logged.
            if (!EvleVo.KMS.Clients.RenewDatabase.DetermineVersion.Determine21(connectionString, false))
            {
                try
                {
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sqlSystem21_LoginInfo);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    // The rebuild reads the existing ResolverConfigures rows. If that table is
                    // missing, the script fails at the copy and the error is logged.
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sqlSystem21_ResolverConfigures);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
                try
                {
                    // Both columns are nullable with no default, so existing Resolvers rows get
                    // null in each.
                    EvleVo.KMS.Clients.Business.SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), AsqlSystem21_Resolvers);
                }
                catch (Exception ex)
                {
                    PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                }
            }
        }

    }
}
