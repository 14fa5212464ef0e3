-- Schema of the per-user Database.nfdb (the install copy is Data\Database.nfdb, made from this file by
-- make_databases.py). Tables as the data-access SQL uses them; where the Library's RenewDatabase creates or alters
-- a table, its definition is taken from there. Version row = newest schema (no RenewDatabase step runs).

CREATE TABLE [Version]([Version] VARCHAR(20) NOT NULL, [CreateDate] DATETIME );
INSERT INTO [Version] ([Version], [CreateDate]) VALUES ('4.1.2015.0929', '2015-09-29 00:00:00');

CREATE TABLE [Bibliography] (
  [BibliographyId] CHAR(36) NOT NULL, 
  [BibliographyOldId] CHAR(36), 
  [Type] VARCHAR(50) NOT NULL, 
  [MediaType] VARCHAR(20) NOT NULL, 
  [Language] VARCHAR(10), 
  [Title] VARCHAR(255) NOT NULL, 
  [ForeignTitle] VARCHAR(255), 
  [IsAuthor] BOOL NOT NULL DEFAULT 0, 
  [Comments] VARCHAR, 
  [Star] INT NOT NULL DEFAULT 0, 
  [Media] VARCHAR(50), 
  [ISSN] VARCHAR(20), 
  [Year] INT, 
  [Volume] VARCHAR(32), 
  [Issue] VARCHAR(32), 
  [PageScope] VARCHAR(10), 
  [DOI] VARCHAR(128), 
  [DutyPerson] VARCHAR(50), 
  [Abstract] VARCHAR, 
  [ForeignAbstract] VARCHAR, 
  [Country] CHAR(2), 
  [CLC] VARCHAR(20), 
  [Version] INT, 
  [Press] VARCHAR(100), 
  [Place] VARCHAR(200), 
  [Prints] INT, 
  [PrintDate] DATETIME, 
  [PublishDate] DATETIME, 
  [ModifiedDate] DATETIME, 
  [AccessedDate] DATETIME, 
  [ReferenceCount] INT, 
  [References] VARCHAR, 
  [Url] VARCHAR(255), 
  [LocalFulltext] VARCHAR(255), 
  [PageCount] INT, 
  [Words] INT, 
  [Pictures] INT, 
  [Tables] INT, 
  [Citations] INT, 
  [LocalReferenceCount] INT NOT NULL DEFAULT 0, 
  [NFID] CHAR(36), 
  [FileID] CHAR(36), 
  [Shared] BOOL NOT NULL DEFAULT 0, 
  [AutoUpdate] BOOL NOT NULL DEFAULT 0, 
  [AutoDownload] BOOL NOT NULL DEFAULT 0, 
  [Source] VARCHAR(20) NOT NULL, 
  [Integerity] INT NOT NULL DEFAULT 0, 
  [Deleted] VARCHAR(20) NOT NULL DEFAULT 'None', 
  [DateCreated] DATETIME NOT NULL DEFAULT 'DATETIME()', 
  [LastUpdate] DATETIME NOT NULL DEFAULT 'DATETIME()', 
  [IsSample] BOOL DEFAULT 0, 
  [Timestamp] DATETIME, 
  [ShareCreator] VARCHAR(50), 
  [UserId] CHAR(36), 
  [ShareDate] DATETIME, 
  [Creator] CHAR(36), 
  [Reserve] INT NOT NULL DEFAULT 0, 
  [MediaEn] VARCHAR(200), 
  [MediaAddressEn] VARCHAR(200), 
  [PublisherEn] VARCHAR(200), 
  [PublisherAddressEn] VARCHAR(200), 
  [Custom1] INT, 
  [Custom2] INT, 
  [Custom3] INT, 
  [Custom4] INT, 
  [Custom5] INT, 
  [CustomString1] VARCHAR(255), 
  [CustomString2] VARCHAR(255), 
  [CustomString3] VARCHAR(255), 
  [CustomString4] VARCHAR(255), 
  [CustomString5] VARCHAR(255), 
  [IsRead] BOOL, 
  [SourceType] INT, 
  CONSTRAINT [sqlite_autoindex_Bibliography_1] PRIMARY KEY ([BibliographyId]));

CREATE TABLE [Author] (
  [AuthorId] CHAR(36) NOT NULL, 
  [LastName] VARCHAR(50), 
  [FirstName] VARCHAR(50), 
  [MiddleName] VARCHAR(50), 
  [FullName] VARCHAR(150), 
  [IsOrganization] BOOL, 
  [Organization] VARCHAR(200), 
  [Email] VARCHAR(200), 
  [Order] INT NOT NULL DEFAULT 0, 
  [BibliographyId] CHAR(36) NOT NULL, 
  [SpellLastName] VARCHAR(50), 
  [SpellFirstName] VARCHAR(50), 
  [SpellMiddleName] VARCHAR(50), 
  [IsSpell] BOOL, 
  [FullNameEn] VARCHAR(50), 
  CONSTRAINT [sqlite_autoindex_Author_1] PRIMARY KEY ([AuthorId]));

CREATE TABLE [Keyword] (
  [KeywordId] CHAR(36) NOT NULL, 
  [Name] VARCHAR(255), 
  CONSTRAINT [sqlite_autoindex_Keyword_1] PRIMARY KEY ([KeywordId]));

CREATE TABLE [Relationship-Bibliography^Keyword] (
  [BibliographyId] CHAR(36) NOT NULL, 
  [KeywordId] CHAR(36) NOT NULL, 
  [Order] INT NOT NULL DEFAULT 0, 
  [IsForeign] BOOL NOT NULL DEFAULT 0);

CREATE TABLE [Folder] (
  [FolderId] CHAR(36) NOT NULL, 
  [Name] VARCHAR(100) NOT NULL, 
  [Description] VARCHAR, 
  [ParentId] CHAR(36), 
  [Shared] BOOL NOT NULL DEFAULT 0, 
  [Order] INT NOT NULL DEFAULT 0, 
  [Deleted] VARCHAR(20) NOT NULL DEFAULT 'None', 
  [DateCreated] DATETIME NOT NULL, 
  [LastUpdate] DATETIME NOT NULL, 
  CONSTRAINT [sqlite_autoindex_Folder_1] PRIMARY KEY ([FolderId]));

CREATE TABLE [Relationship-Bibliography^Folder] (
  [BibliographyId] CHAR(36) NOT NULL, 
  [FolderId] CHAR(36) NOT NULL);

CREATE TABLE [Attachment] (
  [AttachmentId] CHAR(36) NOT NULL, 
  [Title] VARCHAR(255), 
  [Type] VARCHAR(20) NOT NULL, 
  [Address] VARCHAR(500), 
  [Size] INT, 
  [OpenCount] INT NOT NULL DEFAULT 0, 
  [BibliographyId] CHAR(36), 
  [Deleted] VARCHAR(20) NOT NULL DEFAULT 'None', 
  [DateCreated] DATETIME NOT NULL, 
  [LastUpdate] DATETIME NOT NULL, 
  [LastAccessTime] DATETIME, 
  CONSTRAINT [sqlite_autoindex_Attachment_1] PRIMARY KEY ([AttachmentId]));

CREATE TABLE [AutoDownloadFile] (
  [AutoDownLoadFileId] CHAR(36) NOT NULL, 
  [BibliographyId] CHAR(36) NOT NULL, 
  [FileId] CHAR(36) NOT NULL, 
  [OperationType] VARCHAR(20) NOT NULL, 
  [Priority] VARCHAR(20) NOT NULL, 
  [DateCreated] DATETIME NOT NULL, 
  CONSTRAINT [sqlite_autoindex_AutoDownloadFile_1] PRIMARY KEY ([AutoDownLoadFileId]));

CREATE TABLE [Note] (
  [NoteId] CHAR(36) NOT NULL, 
  [Title] VARCHAR(255), 
  [Content] VARCHAR, 
  [BibliographyId] CHAR(36) NOT NULL, 
  [Deleted] VARCHAR(20) NOT NULL DEFAULT 'None', 
  [DateCreated] DATETIME NOT NULL, 
  [LastUpdate] DATETIME NOT NULL, 
  [IsPDFNote] BOOL, 
  [DocumentMD5] CHAR(32), 
  [DocumentSHA1] CHAR(32), 
  [AttachInfo] BINARY, 
  [NoteTemplateId] INT, 
  CONSTRAINT [sqlite_autoindex_Note_1] PRIMARY KEY ([NoteId]));

CREATE TABLE [NoteTemplate] (
  [NID] integer primary key autoincrement NOT NULL, 
  [NTitle] NVARCHAR(100) NOT NULL, 
  [NCreateDate] DATETIME NOT NULL, 
  [NModifyDate] DATETIME NOT NULL, 
  [NContent] NVARCHAR(1000) NOT NULL, 
  [NDescription] NVARCHAR(255) NOT NULL, 
  [NIsUsed] INT NOT NULL, 
  [NInt] INT NOT NULL, 
  [NString] TEXT NOT NULL
  );
insert into NoteTemplate(NID,NTitle,NCreateDate,NModifyDate,NContent,NDescription,NIsUsed,Nint,NString)values(10000,'','2011-10-19 00:00:00','2011-10-19 00:00:00','','',0,0,'');
delete from NoteTemplate where NID = 10000;

CREATE TABLE [BibTag] (
  [TagId] CHAR(36) NOT NULL, 
  [Name] VARCHAR(50) NOT NULL, 
  [UserId] CHAR(36) NOT NULL, 
  [Frequency] INT DEFAULT 0, 
  CONSTRAINT [sqlite_autoindex_BibTag_1] PRIMARY KEY ([TagId], [UserId]));

CREATE TABLE [Relationship-Bibliography^Tag] (
  [BibliographyId] CHAR(36) NOT NULL, 
  [BibTagId] CHAR(36) NOT NULL, 
  CONSTRAINT [sqlite_autoindex_Relationship-Bibliography^Tag_1] PRIMARY KEY ([BibliographyId], [BibTagId]));

CREATE TABLE [SystemTag] (
  [TagId] CHAR(36) NOT NULL, 
  [GroupId] CHAR(36), 
  CONSTRAINT [sqlite_autoindex_SystemTag_1] PRIMARY KEY ([TagId]));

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

CREATE TABLE [Relationship-KnowledgeCard^Tag] (
  [CardId] CHAR(36) NOT NULL, 
  [BibTagId] CHAR(36) NOT NULL);

CREATE TABLE [Field] (
  [FieldId] CHAR(36) NOT NULL, 
  [Name] VARCHAR(100) NOT NULL, 
  [Description] VARCHAR, 
  [Order] INT NOT NULL DEFAULT 0, 
  [ParentId] CHAR(36), 
  CONSTRAINT [sqlite_autoindex_Field_1] PRIMARY KEY ([FieldId]));

CREATE TABLE [Relationship-Field^OnlineDatabase] (
  [FieldId] CHAR(36) NOT NULL, 
  [OnlineDatabaseId] CHAR(36) NOT NULL);

CREATE TABLE [Relationship-Field^Style] (
  [FieldId] CHAR(36) NOT NULL, 
  [StyleId] CHAR(36) NOT NULL);

CREATE TABLE [Style] (
  [StyleId] CHAR(36) NOT NULL, 
  [NFStyleId] CHAR(36), 
  [JournalId] CHAR(36), 
  [Type] VARCHAR(50), 
  [Name] VARCHAR(255), 
  [TemplateFilename] VARCHAR(255), 
  [IsSelf] BOOL NOT NULL DEFAULT 0, 
  [DateCreated] DATETIME NOT NULL, 
  [LastUpdate] DATETIME NOT NULL, 
  [Creator] VARCHAR(50), 
  [IsFavorite] BOOL NOT NULL DEFAULT 0, 
  [IsSystem] BOOL NOT NULL DEFAULT 0, 
  CONSTRAINT [sqlite_autoindex_Style_1] PRIMARY KEY ([StyleId]));

CREATE TABLE [CitationDatabase] (
  [CitationDatabaseId] CHAR(36) NOT NULL, 
  [NFCitationDatabaseId] CHAR(36), 
  [Name] VARCHAR(100) NOT NULL, 
  [Description] VARCHAR, 
  [Order] INT NOT NULL DEFAULT 0, 
  [IsSelf] BOOL NOT NULL DEFAULT 0, 
  [DateCreated] DATETIME NOT NULL, 
  [LastUpdate] DATETIME NOT NULL, 
  CONSTRAINT [sqlite_autoindex_CitationDatabase_1] PRIMARY KEY ([CitationDatabaseId]));

CREATE TABLE [Relationship-CitationDatabase^Style] (
  [CitationDatabaseId] CHAR(36) NOT NULL, 
  [StyleId] CHAR(36) NOT NULL);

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
  [LastUpdate] DATETIME NOT NULL DEFAULT 'DATETIME()', 
  [PubMedName] VARCHAR(200), 
  CONSTRAINT [sqlite_autoindex_JournalName_1] PRIMARY KEY ([JournalId]));

CREATE TABLE [JournalHash] (
  [JournalId] CHAR(36) NOT NULL, 
  [JournalName] VARCHAR(200));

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

CREATE TABLE [Alert] (
  [AlertId] GUID NOT NULL, 
  [GroupId] GUID NOT NULL, 
  [AlertName] NVARCHAR, 
  [AlertType] INT DEFAULT 0, 
  [OnlinedataBaseId] GUID NOT NULL, 
  [DateCreate] DATETIME, 
  [LastUpdate] DATETIME, 
  [VisitTimes] INT DEFAULT 0, 
  [SearchArea] NVARCHAR, 
  [SearchKeywords] NVARCHAR);

CREATE TABLE [AlertGroup] (
  [GroupId] CHAR NOT NULL, 
  [ParentGroupId] CHAR, 
  [GroupName] NVARCHAR, 
  [Order] INT, 
  [DateCreate] DATETIME, 
  [LastUpdate] DATETIME);

CREATE TABLE [BibliographyXHashCodeIndex] (
  [IndexId] INT, 
  [TitleHashCode] INT, 
  [BibliographyId] CHAR(36), 
  [BibliographyTitle] NVARCHAR(500), 
  [Status] INT, 
  CONSTRAINT [sqlite_autoindex_BibliographyXHashCodeIndex_1] PRIMARY KEY ([IndexId]));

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

CREATE TABLE [FileXBib] (
  [Id] CHAR(36) NOT NULL, 
  [FileId] CHAR(36), 
  [BibliographyId] CHAR(36) NOT NULL, 
  [LocalPath] NVARCHAR(100) NOT NULL, 
  [DateCreated] DATETIME NOT NULL, 
  [ExtInt] INT, 
  [ExtString] NVARCHAR, 
  CONSTRAINT [sqlite_autoindex_FileXBib_1] PRIMARY KEY ([Id]));

CREATE TABLE [ProofRead] (
  [ProofReadId] CHAR(36) NOT NULL, 
  [FileName] VARCHAR(255), 
  [SubmitDate] DATETIME, 
  [FinishDate] DATETIME, 
  [EmployDate] INT, 
  [ReadState] VARCHAR(20), 
  [ProofReadState] VARCHAR(20), 
  [OffhandReport] VARCHAR, 
  [Priority] INT, 
  [FilePath] VARCHAR(255), 
  [ReadDate] DATETIME, 
  CONSTRAINT [sqlite_autoindex_ProofRead_1] PRIMARY KEY ([ProofReadId]));

CREATE TABLE [ProofReadReport] (
  [ProofReadReportId] CHAR(36) NOT NULL, 
  [ProofReadId] CHAR(36), 
  [BibliographyId] CHAR(36), 
  [FieldName] VARCHAR(50), 
  [ProofReadReport] VARCHAR, 
  [ExceptionReport] VARCHAR, 
  CONSTRAINT [sqlite_autoindex_ProofReadReport_1] PRIMARY KEY ([ProofReadReportId]));

CREATE TABLE [Relationship-Bibliography^ProofRead] (
  [BiliographyId] CHAR(36) NOT NULL, 
  [ProofReadId] CHAR(36) NOT NULL, 
  [EditorGroups] VARCHAR);

CREATE TABLE [Synchronization] (
  [SynchronizationId] CHAR(36) NOT NULL, 
  [ItemType] VARCHAR(50) NOT NULL, 
  [ItemId] CHAR(36) NOT NULL, 
  [OperationType] VARCHAR(20) NOT NULL, 
  [DateCreated] DATETIME NOT NULL, 
  CONSTRAINT [sqlite_autoindex_Synchronization_1] PRIMARY KEY ([SynchronizationId]));

CREATE TABLE [UserUpdateRecord] (
  [UserUpdateRecordId] CHAR(36), 
  [TableName] VARCHAR(50), 
  [FieldName] VARCHAR(50), 
  [RecordId] CHAR(36), 
  [RecordId2] CHAR(36), 
  [NFRecordId] CHAR(36), 
  [OperationType] VARCHAR(20), 
  [OperationTime] DATETIME, 
  [IsReceived] BOOL NOT NULL DEFAULT 0, 
  [FieldType] VARCHAR(50), 
  [Content] VARCHAR);

CREATE TABLE [UserConfigures] (
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR, 
  CONSTRAINT [sqlite_autoindex_UserConfigures_1] PRIMARY KEY ([Key]));

CREATE TABLE [SystemConfigures] (
  [Key] NVARCHAR(200) NOT NULL, 
  [Value] NVARCHAR, 
  CONSTRAINT [sqlite_autoindex_SystemConfigures_1] PRIMARY KEY ([Key]));

CREATE TABLE [Template] (
  [ServerTemplateID] int, 
  [TimeCreate] DATETIME NOT NULL, 
  [TeamID] int, 
  [SourceID] int NOT NULL, 
  [Path] nvaRCHAR(255) NOT NULL, 
  [ApplicationType] int NOT NULL, 
  [SoftWareType] int NOT NULL, 
  [TemplateName] nvaRCHAR(100) NOT NULL, 
  [TemplateID] CHAR(36) NOT NULL, 
  [Suffix] VARCHAR(10), 
  CONSTRAINT [sqlite_autoindex_Template_1] PRIMARY KEY ([TemplateID]));

CREATE TABLE [ReadedSubscribe] (
  [RecodeID] integer primary key autoincrement, 
  [DBID] CHAR, 
  [PrimaryKey] CHAR, 
  [PrimaryKeyHashCode] INT);

CREATE TABLE [SystemMessage] (
  [SystemMessageID] CHAR(36) NOT NULL, 
  [Version] BIGINT, 
  [MessageType] INT, 
  [Owner] CHAR(36), 
  [Sender] CHAR(36), 
  [MessageContent] VARCHAR, 
  [RelateData] VARCHAR, 
  [ReadState] INT, 
  CONSTRAINT [sqlite_autoindex_SystemMessage_1] PRIMARY KEY ([SystemMessageID]));

CREATE TABLE [InviteInfos] (
  [InviteID] CHAR(36) NOT NULL, 
  [InviteUserId] CHAR(36), 
  [InviteeUserId] CHAR(36), 
  [GroupId] CHAR(36), 
  [InviteType] VARCHAR(20), 
  [Email] VARCHAR(200), 
  [InviteTime] DATETIME, 
  [Title] VARCHAR(255), 
  [Content] VARCHAR, 
  [State] VARCHAR(20), 
  [ReadState] BOOL DEFAULT 0, 
  [Timestamp] DATETIME, 
  CONSTRAINT [sqlite_autoindex_InviteInfos_1] PRIMARY KEY ([InviteID]));

CREATE TABLE [InviteUserInfos] (
  [UserId] CHAR(36) NOT NULL, 
  [UserName] VARCHAR(50), 
  [RealName] VARCHAR(50), 
  [Email] VARCHAR(200), 
  [Unit] VARCHAR(200), 
  CONSTRAINT [sqlite_autoindex_InviteUserInfos_1] PRIMARY KEY ([UserId]));

CREATE TABLE [Group] (
  [GroupId] CHAR(36) NOT NULL, 
  [Name] VARCHAR(100), 
  [Description] VARCHAR, 
  [Affiche] VARCHAR, 
  [Type] VARCHAR(20), 
  [UserId] CHAR(36), 
  [FieldId] CHAR(36), 
  [KeywordId] CHAR(36), 
  [OrganizationId] CHAR(36), 
  [AuthRequired] BOOL, 
  [DateCreated] DATETIME, 
  [LastUpdate] DATETIME, 
  [Deleted] VARCHAR(20), 
  [Accepted] BOOL, 
  [Checker] CHAR(36), 
  [CheckDate] DATETIME, 
  [ShareFolderId] CHAR(36), 
  [Timestamp] DATETIME, 
  CONSTRAINT [sqlite_autoindex_Group_1] PRIMARY KEY ([GroupId]));

CREATE TABLE [Relationship-Group^Bibliography] (
  [GroupId] CHAR(36) NOT NULL, 
  [BibliographyId] CHAR(36) NOT NULL);

CREATE TABLE [Relationship-Group^UserRole] (
  [UserId] CHAR(36) NOT NULL, 
  [UserRole] VARCHAR(20), 
  [CreatorID] CHAR(36), 
  [GroupId] CHAR(36) NOT NULL, 
  [CustomString] VARCHAR, 
  [Timestamp] DATETIME);

CREATE TABLE [GroupInfo] (
  [GroupIdInt] INT NOT NULL, 
  [GroupId] CHAR(36) NOT NULL, 
  [Name] NVARCHAR(500) NOT NULL, 
  [Description] NVARCHAR(500), 
  [Affiche] NVARCHAR(50), 
  [Type] INT NOT NULL, 
  [UserId] INT NOT NULL, 
  [DateCreate] DATETIME, 
  [LastUpdate] DATETIME, 
  [OwnerType] INT, 
  [GroupState] INT NOT NULL, 
  [Language] NVARCHAR, 
  [IdentityAuthentication] INT, 
  [GroupSeeGrade] INT, 
  [Proprietor] INT NOT NULL, 
  [ShareBibFolderId] INT NOT NULL, 
  [ShareFolderId] INT, 
  [BibliographySize] INT64, 
  [FileSize] INT64, 
  [KnowledgeCardSize] INT64, 
  [ShareCardFolderId] INT64, 
  [ManagerIds] NVARCHAR(500));

CREATE TABLE [ShareFolder] (
  [ShareFolderId] CHAR(36) NOT NULL, 
  [ShareFolderName] VARCHAR(255), 
  [DateCreated] DATETIME, 
  [UserId] CHAR(36), 
  [LastUpdate] DATETIME, 
  [Order] INT, 
  [ParentId] CHAR(36), 
  [GroupId] CHAR(36), 
  [Deleted] VARCHAR(20), 
  [CustomString] VARCHAR, 
  [Timestamp] DATETIME, 
  [Description] VARCHAR, 
  CONSTRAINT [sqlite_autoindex_ShareFolder_1] PRIMARY KEY ([ShareFolderId]));

CREATE TABLE [Relationship-ShareFolder^Bibliography] (
  [ShareFolderId] CHAR(36) NOT NULL, 
  [BibliographyId] CHAR(36) NOT NULL, 
  [GroupId] CHAR(36));

CREATE TABLE [ShareBibFolder] (
  [ShareFolderId] INT NOT NULL, 
  [ShareFolderName] NVARCHAR(500) NOT NULL, 
  [ShareFolderSet] INT NOT NULL, 
  [Description] NVARCHAR(255), 
  [GroupIdInt] INT NOT NULL, 
  [UserId] INT NOT NULL, 
  [ParentId] INT NOT NULL, 
  [CustomString] INT, 
  [DateCreated] DATETIME, 
  [LastUpdate] DATETIME);

CREATE TABLE [ShareCardFolder] (
  [ShareCardFolderID] INT NOT NULL, 
  [GroupIDInt] INT NOT NULL, 
  [ShareCardParentFolderID] INT NOT NULL, 
  [ShareCardFolderName] NVARCHAR(500) NOT NULL, 
  [CreatedDate] DATETIME, 
  [UpdatedDate] DATETIME, 
  [ShareUserIdInt] INT NOT NULL, 
  [ShareFolderSet] INT NOT NULL);

CREATE TABLE [ShareFileFolder] (
  [FolderId] INT NOT NULL, 
  [GroupIdInt] INT NOT NULL, 
  [ShareFolderSet] INT NOT NULL, 
  [FolderName] NVARCHAR(225) NOT NULL, 
  [ParentId] INT NOT NULL, 
  [Depict] NVARCHAR(500), 
  [DateCreate] DATETIME, 
  [CreatePeople] INT, 
  [LastUpdate] DATETIME);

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

CREATE TABLE RssSource(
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
