-- Schema of the shared SystemData.nfdb (install copy Data\SystemData.nfdb, made from this file by
-- make_databases.py): the tables the data-access layer reaches through DatabaseFactory.CreateDatabase().
-- Version row as Program.IsExistsSystemData expects; LoadInformation row that InitialData looks up.

CREATE TABLE [Version]([Version] VARCHAR(20) NOT NULL, [CreateDate] DATETIME );
INSERT INTO [Version] ([Version], [CreateDate]) VALUES ('4.1.2015.0929', '2015-09-29 00:00:00');

CREATE TABLE [LoadInformation] (
  [Id] CHAR(36) NOT NULL, 
  [IsLoad] BOOL NOT NULL DEFAULT 0, 
  [Hold] INT NOT NULL DEFAULT 0, 
  CONSTRAINT [sqlite_autoindex_LoadInformation_1] PRIMARY KEY ([Id]));
-- Ids are bound as Guid.ToString(), so the key is stored in lower case.
INSERT INTO [LoadInformation] ([Id], [IsLoad], [Hold]) VALUES ('eecfaf91-5d29-45d7-abec-578e252b781c', 0, 0);

CREATE TABLE [JournalName] (
  [JournalId] CHAR(36) NOT NULL, 
  [NFJournalId] CHAR(36), 
  [FullName] VARCHAR(200) NOT NULL, 
  [ForeignName] VARCHAR(200), 
  [APAName] VARCHAR(200), 
  [ISO4Name] VARCHAR(200), 
  [SCIName] VARCHAR(200), 
  [IsSelf] BOOL NOT NULL DEFAULT 0, 
  [DateCreated] DATETIME NOT NULL DEFAULT 'DATETIME()', 
  [LastUpdate] DATETIME, 
  [PubMedName] VARCHAR(200), 
  CONSTRAINT [sqlite_autoindex_JournalName_1] PRIMARY KEY ([JournalId]));

CREATE TABLE [OnlineDatabase] (
  [OnlineDatabaseId] CHAR(36) NOT NULL, 
  [NFOnlineDatabaseId] CHAR(36), 
  [Name] VARCHAR(100) NOT NULL, 
  [Description] VARCHAR, 
  [Website] VARCHAR(255), 
  [DateCreated] DATETIME, 
  [LastUpdate] DATETIME, 
  [IsFavorite] BOOL NOT NULL DEFAULT 0, 
  [Rating] INT NOT NULL DEFAULT 0, 
  [IsSelf] BOOL NOT NULL DEFAULT 0, 
  [SearchUrlTemplate] VARCHAR(1024), 
  [Language] VARCHAR(20), 
  [Encoding] VARCHAR(20), 
  [DepthOfDiscovery] INT DEFAULT 0, 
  [EnabledInSearch] BOOL NOT NULL DEFAULT 0, 
  [Extractor] VARCHAR, 
  [SearchTimes] INT DEFAULT 0, 
  [IsAlert] INT DEFAULT 0, 
  [IsSearchLogin] INT DEFAULT 0, 
  [IsFullTextLogin] INT DEFAULT 0, 
  [MoreSearch] INT DEFAULT 0, 
  [ResolversId] CHAR, 
  [SimpleSearch] INT  DEFAULT 0, 
  CONSTRAINT [sqlite_autoindex_OnlineDatabase_1] PRIMARY KEY ([OnlineDatabaseId]));

CREATE TABLE [OnlineDatabaseUrlProfix] (
  [OnlineDatabaseId] CHAR(36) NOT NULL, 
  [UrlMainProfix] NVARCHAR(200) NOT NULL DEFAULT 0, 
  [ByExport] BOOL NOT NULL DEFAULT 0, 
  [ResolverID] CHAR(36) NOT NULL, 
  [LastUpdate] DATETIME);

CREATE TABLE [City] (
  [CityId] CHAR(36) NOT NULL, 
  [CityName] VARCHAR(50), 
  [CityEnName] VARCHAR(200), 
  [CountryId] CHAR(36), 
  [ProvinceName] VARCHAR(50), 
  [ProvinceEnName] VARCHAR(50), 
  [ProvinceShortName] VARCHAR(50), 
  CONSTRAINT [sqlite_autoindex_City_1] PRIMARY KEY ([CityId]));

CREATE TABLE [Country] (
  [CountryId] CHAR(36), 
  [CountryName] VARCHAR(50), 
  [CountryEnName] VARCHAR(200), 
  [CountryShortName] VARCHAR(200), 
  [ISOName] VARCHAR(200), 
  CONSTRAINT [sqlite_autoindex_Country_1] PRIMARY KEY ([CountryId]));

CREATE TABLE [GrantDrgreeUnit] (
  [GrantDrgreeUnitId] CHAR(36) NOT NULL, 
  [GrantDrgreeUnitName] VARCHAR(100) NOT NULL, 
  [GrantDrgreeUnitEnName] VARCHAR(200), 
  [CityId] CHAR(36) NOT NULL, 
  CONSTRAINT [sqlite_autoindex_GrantDrgreeUnit_1] PRIMARY KEY ([GrantDrgreeUnitId]));

CREATE TABLE [Publisher] (
  [PublisherId] CHAR(36) NOT NULL, 
  [PublisherName] VARCHAR(50), 
  [PublisherEnName] VARCHAR(200), 
  [PublisherOldName] VARCHAR(50), 
  [PublisherOldEnName] VARCHAR(200), 
  [CityId] CHAR(36) NOT NULL, 
  CONSTRAINT [sqlite_autoindex_Publisher_1] PRIMARY KEY ([PublisherId]));

CREATE TABLE [ProperNoun] (
  [ProperNounId] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, 
  [IsConfirmation] BOOL NOT NULL, 
  [ProperNounName] VARCHAR(100) NOT NULL);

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
  [IsAvailable] BOOL, 
  [IsAutoBibLogin] INT, 
  [MoreSearch] INT, 
  [SimpleSearch] INT  DEFAULT 0, 
  CONSTRAINT [sqlite_autoindex_Resolvers_1] PRIMARY KEY ([ResolverID]));

CREATE TABLE [ResolverConfigures] (
  [ResolverID] CHAR(36) NOT NULL, 
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR NOT NULL, 
  CONSTRAINT [sqlite_autoindex_ResolverConfigures_1] PRIMARY KEY ([ResolverID], [Key]));

CREATE TABLE [SystemConfigures] (
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR, 
  CONSTRAINT [sqlite_autoindex_SystemConfigures_1] PRIMARY KEY ([Key]));

CREATE TABLE [LoginInfo] (
  [ResolverID] CHAR(36) NOT NULL, 
  [UserName] VARCHAR(255) NOT NULL, 
  [Password] VARCHAR(255) NOT NULL, 
  [HoldDataInt] INT, 
  [HoldDataString] VARCHAR(255));
