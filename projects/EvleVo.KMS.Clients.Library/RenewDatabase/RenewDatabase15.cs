/*
 * Upgrades the schemas of a user SQLite database and a system SQLite database, and checks how far
 * a database file has already been upgraded. RenewDatabase15 holds SQL scripts as string fields.
 * Its two renew methods build a "Data Source=" connection string from the file path and run the
 * scripts one after another through SQLiteHelper, logging failures through PrintError. Most
 * scripts rebuild a table in four steps: copy its rows into a temporary table, drop the original,
 * recreate it with added columns and NOT NULL rules, then copy the rows back. DetermineVersion
 * reads a table's stored CREATE statement from SQLite_Master and returns true when a marker column
 * name appears in it. Its methods take a full connection string rather than a file path.
 */
using System;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.RenewDatabase
{
    /// <summary>
    /// Each script is sent in a separate SQLiteHelper call, so its BEGIN TRANSACTION/COMMIT pair
    /// covers one table only. A script that has already committed stays in effect when a later
    /// script in the same method fails.
    /// </summary>
    public class RenewDatabase15 : IRenewDatabase
    {
        #region IRenewDatabase 成员

        /// <summary>
        /// Each script runs in its own try block. A failure in the JournalName rebuild is logged and
        /// rethrown, so the Author rebuild does not run and the caller sees the error. A failure in
        /// the Author rebuild is only logged.
        /// </summary>
        public void UserDBRenew(string userFilePath, params object[] parameters)
        {
            try
            {
                SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", userFilePath), sql_JournalName);
            }
            catch (Exception ex)
            {
                PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                // A bare throw rethrows the same exception with its original stack trace, after
                // the message and trace have been logged.
                throw;
            }

            try
            {
                SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", userFilePath), sql_Author);
            }
            catch (Exception ex)
            {
                // There is no rethrow, so the method returns normally even when Author was not
                // rebuilt. JournalName has already been committed by then. Determine15 for the
                // user database still returns false in this case, because Author has no FullNameEn
                // column.
                PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same pattern as the user database: a JournalName failure is logged and rethrown, so the
        /// later scripts do not run. The other four scripts are independent, and each failure is
        /// logged and skipped. The Country, GrantDrgreeUnit, Publisher and City scripts use plain
        /// CREATE TABLE, so running this again on an upgraded file logs a "table already exists"
        /// error for each one.
        /// </summary>
        public void SystemDBRenew(string systemFilePath, params object[] parameters)
        {
            try
            {
                // When this throws, none of the four new tables are created. Determine15 for the
                // system database checks City, so it keeps returning false.
                SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sql2_JournalName);
            }
            catch (Exception ex)
            {
                PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
                throw;
            }

            try
            {
                // None of these four scripts declares a foreign key. City.CountryId and the CityId
                // columns of GrantDrgreeUnit and Publisher are plain columns, so the order in
                // which the tables are created does not affect whether they succeed.
                SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sql2_Country);
            }
            catch (Exception ex)
            {
                PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
            }

            try
            {
                SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sql2_GrantDrgreeUnit);
            }
            catch (Exception ex)
            {
                PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
            }

            try
            {
                SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sql2_Publisher);
            }
            catch (Exception ex)
            {
                PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
            }

            try
            {
                // City is the table Determine15 checks for the system database. A failure here
                // alone leaves Determine15 false, even when Country, GrantDrgreeUnit and Publisher
                // were all created.
                SQLiteHelper.ExecuteNonQuery(string.Format("Data Source={0}", systemFilePath), sql2_City);
            }
            catch (Exception ex)
            {
                PrintError.OutError(ex.Message.ToString(), ex.StackTrace.ToString());
            }
        }
        #endregion

        string Asql_Bibliography = @"ALTER TABLE Bibliography ADD COLUMN MediaEn VARCHAR(200); 
                                     ALTER TABLE Bibliography ADD COLUMN MediaAddressEn VARCHAR(200); 
                                     ALTER TABLE Bibliography ADD COLUMN PublisherEn VARCHAR(200); 
                                     ALTER TABLE Bibliography ADD COLUMN PublisherAddressEn VARCHAR(200); 
                                    ";
        string sql_Bibliography = @"--========================================
		--操作详情：更新 [Bibliography] 表
--操作时间：2011-9-23 9:37:28
--========================================
BEGIN TRANSACTION;
CREATE TABLE [BibliographyTemp] (
  [BibliographyId] CHAR(36), 
  [BibliographyOldId] CHAR(36), 
  [Type] VARCHAR(50), 
  [MediaType] VARCHAR(20), 
  [Language] VARCHAR(10), 
  [Title] VARCHAR(255), 
  [ForeignTitle] VARCHAR(255), 
  [IsAuthor] BOOL DEFAULT 0, 
  [Comments] VARCHAR, 
  [Star] INT DEFAULT 0, 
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
  [LocalReferenceCount] INT DEFAULT 0, 
  [NFID] CHAR(36), 
  [FileID] CHAR(36), 
  [Shared] BOOL DEFAULT 0, 
  [AutoUpdate] BOOL DEFAULT 0, 
  [AutoDownload] BOOL DEFAULT 0, 
  [Source] VARCHAR(20), 
  [Integerity] INT DEFAULT 0, 
  [Deleted] VARCHAR(20) DEFAULT 'None', 
  [DateCreated] DATETIME DEFAULT 'DATETIME()', 
  [LastUpdate] DATETIME DEFAULT 'DATETIME()', 
  [IsSample] BOOL DEFAULT 0, 
  [Timestamp] DATETIME, 
  [ShareCreator] VARCHAR(50), 
  [UserId] CHAR(36), 
  [ShareDate] DATETIME, 
  [Creator] CHAR(36), 
  [Reserve] INT DEFAULT 0, 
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
  CONSTRAINT [sqlite_autoindex_Bibliography_1] PRIMARY KEY ([BibliographyId]));
INSERT INTO BibliographyTemp ([BibliographyId],[BibliographyOldId],[Type],[MediaType],[Language],[Title],[ForeignTitle],[IsAuthor],[Comments],[Star],[Media],[ISSN],[Year],[Volume],[Issue],[PageScope],[DOI],[DutyPerson],[Abstract],[ForeignAbstract],[Country],[CLC],[Version],[Press],[Place],[Prints],[PrintDate],[PublishDate],[ModifiedDate],[AccessedDate],[ReferenceCount],[References],[Url],[LocalFulltext],[PageCount],[Words],[Pictures],[Tables],[Citations],[LocalReferenceCount],[NFID],[FileID],[Shared],[AutoUpdate],[AutoDownload],[Source],[Integerity],[Deleted],[DateCreated],[LastUpdate],[IsSample],[Timestamp],[ShareCreator],[UserId],[ShareDate],[Creator],[Reserve],[Custom1],[Custom2],[Custom3],[Custom4],[Custom5],[CustomString1],[CustomString2],[CustomString3],[CustomString4],[CustomString5])
SELECT [BibliographyId],[BibliographyOldId],[Type],[MediaType],[Language],[Title],[ForeignTitle],[IsAuthor],[Comments],[Star],[Media],[ISSN],[Year],[Volume],[Issue],[PageScope],[DOI],[DutyPerson],[Abstract],[ForeignAbstract],[Country],[CLC],[Version],[Press],[Place],[Prints],[PrintDate],[PublishDate],[ModifiedDate],[AccessedDate],[ReferenceCount],[References],[Url],[LocalFulltext],[PageCount],[Words],[Pictures],[Tables],[Citations],[LocalReferenceCount],[NFID],[FileID],[Shared],[AutoUpdate],[AutoDownload],[Source],[Integerity],[Deleted],[DateCreated],[LastUpdate],[IsSample],[Timestamp],[ShareCreator],[UserId],[ShareDate],[Creator],[Reserve],[Custom1],[Custom2],[Custom3],[Custom4],[Custom5],[CustomString1],[CustomString2],[CustomString3],[CustomString4],[CustomString5] FROM [Bibliography];
DROP TABLE [Bibliography];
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
  CONSTRAINT [sqlite_autoindex_Bibliography_1] PRIMARY KEY ([BibliographyId]));
INSERT INTO Bibliography ([BibliographyId],[BibliographyOldId],[Type],[MediaType],[Language],[Title],[ForeignTitle],[IsAuthor],[Comments],[Star],[Media],[ISSN],[Year],[Volume],[Issue],[PageScope],[DOI],[DutyPerson],[Abstract],[ForeignAbstract],[Country],[CLC],[Version],[Press],[Place],[Prints],[PrintDate],[PublishDate],[ModifiedDate],[AccessedDate],[ReferenceCount],[References],[Url],[LocalFulltext],[PageCount],[Words],[Pictures],[Tables],[Citations],[LocalReferenceCount],[NFID],[FileID],[Shared],[AutoUpdate],[AutoDownload],[Source],[Integerity],[Deleted],[DateCreated],[LastUpdate],[IsSample],[Timestamp],[ShareCreator],[UserId],[ShareDate],[Creator],[Reserve],[MediaEn],[MediaAddressEn],[PublisherEn],[PublisherAddressEn],[Custom1],[Custom2],[Custom3],[Custom4],[Custom5],[CustomString1],[CustomString2],[CustomString3],[CustomString4],[CustomString5])
SELECT [BibliographyId],[BibliographyOldId],[Type],[MediaType],[Language],[Title],[ForeignTitle],[IsAuthor],[Comments],[Star],[Media],[ISSN],[Year],[Volume],[Issue],[PageScope],[DOI],[DutyPerson],[Abstract],[ForeignAbstract],[Country],[CLC],[Version],[Press],[Place],[Prints],[PrintDate],[PublishDate],[ModifiedDate],[AccessedDate],[ReferenceCount],[References],[Url],[LocalFulltext],[PageCount],[Words],[Pictures],[Tables],[Citations],[LocalReferenceCount],[NFID],[FileID],[Shared],[AutoUpdate],[AutoDownload],[Source],[Integerity],[Deleted],[DateCreated],[LastUpdate],[IsSample],[Timestamp],[ShareCreator],[UserId],[ShareDate],[Creator],[Reserve],[MediaEn],[MediaAddressEn],[PublisherEn],[PublisherAddressEn],[Custom1],[Custom2],[Custom3],[Custom4],[Custom5],[CustomString1],[CustomString2],[CustomString3],[CustomString4],[CustomString5] FROM [BibliographyTemp];
DROP TABLE [BibliographyTemp];
COMMIT;";

        string Asql_JournamName = @"ALTER TABLE JournalName ADD COLUMN PubMedName VARCHAR(200);";
        /// <summary>
        /// Rebuilds JournalName in one transaction: copy to JournalNameTemp, drop, recreate with
        /// PubMedName and with NOT NULL on JournalId, FullName, IsSelf, DateCreated and LastUpdate,
        /// then copy back. The first copy lists only the ten older columns, so PubMedName ends up
        /// NULL in every row, even if the table already had that column. A row with NULL in any of
        /// those five columns makes the copy back fail. The INSERT names each column, so an
        /// explicit NULL is not replaced by the DEFAULT.
        /// </summary>
        string sql_JournalName = @"
--========================================
--操作详情：更新 [JournalName] 表
--操作时间：2011-9-23 9:37:28
--========================================
BEGIN TRANSACTION;
CREATE TABLE [JournalNameTemp] (
  [JournalId] CHAR(36), 
  [NFJournalId] CHAR(36), 
  [FullName] VARCHAR(200), 
  [ForeignName] VARCHAR(200), 
  [APAName] VARCHAR(200), 
  [ISO4Name] VARCHAR(200), 
  [SCIName] VARCHAR(200), 
  [IsSelf] BOOL DEFAULT 0, 
  [DateCreated] DATETIME DEFAULT 'DATETIME()', 
  [LastUpdate] DATETIME DEFAULT 'DATETIME()', 
  [PubMedName] VARCHAR(200), 
  CONSTRAINT [sqlite_autoindex_JournalName_1] PRIMARY KEY ([JournalId]));
INSERT INTO JournalNameTemp ([JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate])
SELECT [JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate] FROM [JournalName];
DROP TABLE [JournalName];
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
INSERT INTO JournalName ([JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate],[PubMedName])
SELECT [JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate],[PubMedName] FROM [JournalNameTemp];
DROP TABLE [JournalNameTemp];
COMMIT;";

        string Asql_Author = @"ALTER TABLE Author ADD COLUMN FullNameEn VARCHAR(50);";
        /// <summary>
        /// Same copy-out, drop, recreate and copy-back sequence for Author, adding FullNameEn. That
        /// column is NULL in every row afterward, because the first copy leaves it out. The new
        /// table makes Order and BibliographyId NOT NULL. For example, a row whose Order is NULL
        /// fails the copy back despite DEFAULT 0, since the INSERT passes that NULL explicitly. The
        /// [FullNameEn] text in this CREATE statement is what Determine15 finds on a user database.
        /// </summary>
        string sql_Author = @"
--========================================
--操作详情：更新 [Author] 表
--操作时间：2011-9-23 9:39:24
--========================================
BEGIN TRANSACTION;
CREATE TABLE [AuthorTemp] (
  [AuthorId] CHAR(36), 
  [LastName] VARCHAR(50), 
  [FirstName] VARCHAR(50), 
  [MiddleName] VARCHAR(50), 
  [FullName] VARCHAR(150), 
  [IsOrganization] BOOL, 
  [Organization] VARCHAR(200), 
  [Email] VARCHAR(200), 
  [Order] INT DEFAULT 0, 
  [BibliographyId] CHAR(36), 
  [SpellLastName] VARCHAR(50), 
  [SpellFirstName] VARCHAR(50), 
  [SpellMiddleName] VARCHAR(50), 
  [IsSpell] BOOL, 
  [FullNameEn] VARCHAR(50), 
  CONSTRAINT [sqlite_autoindex_Author_1] PRIMARY KEY ([AuthorId]));
INSERT INTO AuthorTemp ([AuthorId],[LastName],[FirstName],[MiddleName],[FullName],[IsOrganization],[Organization],[Email],[Order],[BibliographyId],[SpellLastName],[SpellFirstName],[SpellMiddleName],[IsSpell])
SELECT [AuthorId],[LastName],[FirstName],[MiddleName],[FullName],[IsOrganization],[Organization],[Email],[Order],[BibliographyId],[SpellLastName],[SpellFirstName],[SpellMiddleName],[IsSpell] FROM [Author];
DROP TABLE [Author];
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
INSERT INTO Author ([AuthorId],[LastName],[FirstName],[MiddleName],[FullName],[IsOrganization],[Organization],[Email],[Order],[BibliographyId],[SpellLastName],[SpellFirstName],[SpellMiddleName],[IsSpell],[FullNameEn])
SELECT [AuthorId],[LastName],[FirstName],[MiddleName],[FullName],[IsOrganization],[Organization],[Email],[Order],[BibliographyId],[SpellLastName],[SpellFirstName],[SpellMiddleName],[IsSpell],[FullNameEn] FROM [AuthorTemp];
DROP TABLE [AuthorTemp];
COMMIT;";

        string Asql2_JournalName = @"ALTER TABLE JournalName ADD COLUMN  PubMedName VARCHAR(200), ;";
        /// <summary>
        /// System-database JournalName rebuild. It matches the user script except that LastUpdate
        /// has no NOT NULL and no default in both tables, so rows with a NULL LastUpdate still copy
        /// back. PubMedName again starts out NULL for every row.
        /// </summary>
        string sql2_JournalName = @"--========================================
--操作详情：更新 [JournalName] 表
--操作时间：2011-9-23 10:21:50
--========================================
BEGIN TRANSACTION;
CREATE TABLE [JournalNameTemp] (
  [JournalId] CHAR(36), 
  [NFJournalId] CHAR(36), 
  [FullName] VARCHAR(200), 
  [ForeignName] VARCHAR(200), 
  [APAName] VARCHAR(200), 
  [ISO4Name] VARCHAR(200), 
  [SCIName] VARCHAR(200), 
  [IsSelf] BOOL DEFAULT 0, 
  [DateCreated] DATETIME DEFAULT 'DATETIME()', 
  [LastUpdate] DATETIME, 
  [PubMedName] VARCHAR(200), 
  CONSTRAINT [sqlite_autoindex_JournalName_1] PRIMARY KEY ([JournalId]));
INSERT INTO JournalNameTemp ([JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate])
SELECT [JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate] FROM [JournalName];
DROP TABLE [JournalName];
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
INSERT INTO JournalName ([JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate],[PubMedName])
SELECT [JournalId],[NFJournalId],[FullName],[ForeignName],[APAName],[ISO4Name],[SCIName],[IsSelf],[DateCreated],[LastUpdate],[PubMedName] FROM [JournalNameTemp];
DROP TABLE [JournalNameTemp];
COMMIT;";

        /// <summary>
        /// Plain CREATE TABLE with no NOT NULL columns. Because CountryId is a CHAR(36) primary key
        /// not declared NOT NULL, SQLite accepts a NULL CountryId in this table.
        /// </summary>
        string sql2_Country = @"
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
        /// CityId is NOT NULL but is not declared as a reference to City, so SQLite does not check
        /// that a matching City row exists.
        /// </summary>
        string sql2_GrantDrgreeUnit = @"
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
        /// Only PublisherId and CityId are required. As with GrantDrgreeUnit, CityId is not checked
        /// against City.
        /// </summary>
        string sql2_Publisher = @"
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
        /// Determine15 treats the CityId text in this CREATE statement as proof that the system
        /// database is upgraded. CountryId may be NULL and is not checked against Country.
        /// </summary>
        string sql2_City = @"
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

    }


    /// <summary>
    /// Each check runs one scalar query for a table's CREATE text in SQLite_Master. It returns true
    /// only when that text comes back and contains the marker. A missing table and a table without
    /// the marker both give false. The match is a case-sensitive substring test, so a marker that
    /// is part of a longer column name also counts.
    /// </summary>
    public class DetermineVersion
    {
        /// <summary>
        /// 判断是否是1.5版本
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="isUserData"></param>
        /// <returns></returns>
        public static bool Determine15(string connectionString, bool isUserData)
        {
            // A user database is checked on Author for FullNameEn, the column added by sql_Author.
            // A system database is checked on City for CityId, which exists only after sql2_City
            // has run. Both markers come from the last script each renew method runs.
            if (isUserData == true)
            {
                ///判断该sql语句是否已经升级成功
                string selectSQL = "SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = 'Author'";
                string verSQL = string.Empty;
                // SQLite_Master keeps the CREATE statement as written, brackets included. For
                // example, the text "[FullNameEn] VARCHAR(50)" contains FullNameEn, so the check
                // below passes.
                object obj = SQLiteHelper.ExecuteScalar(connectionString, selectSQL);
                if (obj != null)
                {
                    verSQL = obj.ToString();
                    // Only CRLF pairs are removed, and lone line feeds stay. The markers contain
                    // no line breaks, so the search result is the same either way.
                    verSQL = verSQL.Replace("\r\n", "");
                    if (verSQL.Contains("FullNameEn"))
                    {
                        return true;
                    }
                }
            }
            else
            {
                ///判断该sql语句是否已经升级成功
                string selectSQL = "SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = 'City'";
                string verSQL = string.Empty;
                object obj = SQLiteHelper.ExecuteScalar(connectionString, selectSQL);
                if (obj != null)
                {
                    verSQL = obj.ToString();
                    verSQL = verSQL.Replace("\r\n", "");
                    if (verSQL.Contains("CityId"))
                    {
                        return true;
                    }
                }
            }
            // Reached when the query returns null or the stored text lacks the marker.
            return false;
        }

        /// <summary>
        /// 判断是否是2.0版本
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="isUserData"></param>
        /// <returns></returns>
        public static bool Determine20(string connectionString, bool isUserData)
        {
            // The markers are KnowledgeCard containing CardID for a user database and
            // ResolverConfigures containing ResolverID for a system database. Nothing in
            // RenewDatabase15 creates these tables, so its scripts never make this return true.
            if (isUserData == true)
            {
                ///判断该sql语句是否已经升级成功
                string selectSQL = "SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = 'KnowledgeCard'";
                string verSQL = string.Empty;
                object obj = SQLiteHelper.ExecuteScalar(connectionString, selectSQL);
                if (obj != null)
                {
                    verSQL = obj.ToString();
                    verSQL = verSQL.Replace("\r\n", "");
                    // The string is matched as a substring, so a column such as CardIDs would
                    // satisfy it too.
                    if (verSQL.Contains("CardID"))
                    {
                        return true;
                    }
                }
            }
            else
            {
                ///判断该sql语句是否已经升级成功
                string selectSQL = "SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = 'ResolverConfigures'";
                string verSQL = string.Empty;
                object obj = SQLiteHelper.ExecuteScalar(connectionString, selectSQL);
                if (obj != null)
                {
                    verSQL = obj.ToString();
                    verSQL = verSQL.Replace("\r\n", "");
                    if (verSQL.Contains("ResolverID"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否是2.1版本（用户数据库）
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="isUserData"></param>
        /// <returns></returns>
        public static bool Determine21(string connectionString, bool isUserData)
        {
            // The markers are DownLoadFullFile containing AccessDatabase for user data, and
            // LoginInfo containing ResolverID for system data. The system side uses the same
            // marker as Determine20 but looks it up in a different table.
            if (isUserData == true)
            {
                ///判断该sql语句是否已经升级成功
                string selectSQL = "SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = 'DownLoadFullFile'";
                string verSQL = string.Empty;
                object obj = SQLiteHelper.ExecuteScalar(connectionString, selectSQL);
                if (obj != null)
                {
                    verSQL = obj.ToString();
                    verSQL = verSQL.Replace("\r\n", "");
                    // The search is case-sensitive, so a column written as accessdatabase would
                    // not match.
                    if (verSQL.Contains("AccessDatabase"))
                    {
                        return true;
                    }
                }
            }
            else
            {
                ///判断该sql语句是否已经升级成功
                string selectSQL = "SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = 'LoginInfo'";
                string verSQL = string.Empty;
                object obj = SQLiteHelper.ExecuteScalar(connectionString, selectSQL);
                if (obj != null)
                {
                    verSQL = obj.ToString();
                    verSQL = verSQL.Replace("\r\n", "");
                    if (verSQL.Contains("ResolverID"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否是2.1版本（用户配置文件）
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static bool Determine21_UserConfig(string connectionString, string tableName)
        {
            ///判断该sql语句是否已经升级成功
            string selectSQL = string.Format("SELECT SQL FROM SQLite_Master WHERE type = 'table' AND tbl_name = '{0}'", tableName == null ? null : tableName.Replace("'", "''"));
            string verSQL = string.Empty;
            // Before the query was built, each single quote in tableName was doubled so the name
            // stays one SQL string literal. For example, O'Brien becomes 'O''Brien'. A null
            // tableName is formatted as an empty name.
            object obj = SQLiteHelper.ExecuteScalar(connectionString, selectSQL);
            if (obj != null)
            {
                verSQL = obj.ToString();
                verSQL = verSQL.Replace("\r\n", "");
                // The table name itself is the marker. tbl_name had to match it exactly, and the
                // stored CREATE text contains that name whenever it is written plainly there. So
                // for ordinary names this returns true whenever the table exists, acting as an
                // existence test.
                if (verSQL.Contains(tableName))
                {
                    return true;
                }
            }
            // Also reached when the table is missing, because ExecuteScalar then has no row to
            // return.
            return false;
        }
    }
}
