/*
 * Exercises the business and data layers against a real SQLite file. The constructor ensures a
 * current user and copies the empty installed database into that user's data folder. Dispose
 * deletes the whole folder, and the Database collection keeps these tests from running in parallel
 * because the layers share per-user state for the process. Tests create folders and records
 * through the BLLs and read them back, downgrade and upgrade the schema, push sync changes, and
 * use Execute for raw SQL checks. One test also copies the system database into the system data
 * folder and removes it itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.RenewDatabase;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Synchronization;
using Xunit;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;
using RSSSourceItem = EvleVo.KMS.Clients.Model.RSSSourceItem;

namespace EvleVo.Tests
{
    /// <summary>
    /// DisableParallelization makes this collection run on its own, never alongside other test
    /// collections.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection { }

    /// <summary>
    /// Each test starts from a copy of the installed empty database (bin/Data/Database.nfdb, made
    /// from the shipped schema) in the user's data folder. The business layer keeps its DALs per
    /// user for the whole process, so the tests run as the process's user, alone.
    /// </summary>
    [Collection("Database")]
    public class DataAccessTests : IDisposable
    {
        readonly string database;

        public DataAccessTests()
        {
            // Set only when absent, so every test in the process shares one user and one data
            // folder.
            if (UserContext.Current == null)
            {
                UserContext.Current = new User { UserId = Guid.NewGuid() };
            }
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            // Overwrite is on, so a file left by an earlier run is replaced.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DataAccessTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
        }

        public void Dispose()
        {
            // Removes the user data folder recursively, with anything a test wrote there.
            Directory.Delete(Path.GetDirectoryName(database), true);
        }

        [Fact]
        public void ReferenceSavedInFolderReadsBack()
        {
            Folder folder = new Folder { FolderId = Guid.NewGuid(), Name = "Reading" };
            // No parent is given here; FolderSearchFindsRecordsOfEachChildFolder passes one to
            // nest folders.
            new FolderBLL().CreatFolder(folder, 0, null);
            new BibliographyBLL().Create(new Bibliography { BibliographyId = Guid.NewGuid(), Title = "SQLite on Mono", Year = 2015, Source = "Test" }, folder);

            List<Bibliography> found = BibliographyBLL.SearchBibliographiesByFolderID(folder.FolderId);
            Assert.Single(found);
            Assert.Equal("SQLite on Mono", found[0].Title);
            Assert.Equal(2015, found[0].Year);
            Assert.Equal("Reading", new FolderBLL().GetFolder(folder.FolderId).Name);
        }

        [Fact]
        public void RenewDatabaseUpgradesA2013UserDatabase()
        {
            // Rolls the fresh schema back to a 2013 shape: four later tables are dropped, BibTag
            // is recreated without its Frequency column, and the version string is set back.
            Execute("DROP TABLE FileXBib; DROP TABLE Template; DROP TABLE SystemTag; DROP TABLE [Relationship-KnowledgeCard^Tag]; DROP TABLE BibTag;"
                + " CREATE TABLE [BibTag] ([TagId] CHAR(36) NOT NULL, [Name] VARCHAR(50) NOT NULL, [UserId] CHAR(36) NOT NULL, PRIMARY KEY ([TagId], [UserId]));"
                + " UPDATE Version SET Version = '3.1.3.2013.0110';");

            // Upgrades the file in place to the version the build expects.
            RenewDatabaseProcess.UserDBRenew(Configuration.DBVersion, database);

            Assert.Equal(Configuration.DBVersion, VersionBLL.GetCurrntVersion(database).Version);
            // All four dropped tables exist again; SQLite returns count(*) as a 64-bit integer,
            // hence 4L.
            Assert.Equal(4L, Execute("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name IN ('FileXBib', 'Template', 'SystemTag', 'Relationship-KnowledgeCard^Tag');"));
            // Selecting Frequency fails unless the column was added back; the table is empty, so
            // the count is 0.
            Assert.Equal(0L, Execute("SELECT count(Frequency) FROM BibTag;"));
            // No error log was written next to the database.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(database), "errorText.txt")));
        }

        [Fact]
        public void SystemTagsOfANewSyncReplaceTheOldOnes()
        {
            SystemTagBLL.AddSystagByTags(new[] { "old tag" }, 0);
            // The second call's tags replace the first's rather than adding to them.
            SystemTagBLL.AddSystagByTags(new[] { "new tag" }, 0);
            Assert.Single(new SystemTagBLL().GetSystemTag());
        }

        [Fact]
        public void RssItemsAreListedByTheTermsAndOrderGiven()
        {
            // One data object per user; the cast reaches CreateSouceItem through the DAL
            // interface.
            PhysicalData<RSSSourceItem> items = PhysicalData<RSSSourceItem>.GetInstance(UserContext.Current.UserId);
            foreach (string[] item in new[] { new[] { "feed.xml", "Beta" }, new[] { "feed.xml", "Alpha" }, new[] { "other.xml", "Gamma" } })
            {
                ((IRSSSourceItemDAL)items).CreateSouceItem(new RSSSourceItem { SourceID = Guid.NewGuid(), FileName = item[0], Title = item[1], DateCreate = DateTime.Now });
            }

            // Filters on FileName = feed.xml and sorts by Title, so Gamma is left out and Alpha
            // comes before Beta though added second.
            List<RSSSourceItem> found = items.SelectItemSetByQueryTerms(new QueryTerms(new Term(typeof(RSSSourceItem), "FileName", "feed.xml")), new SortOrder(new SortField(typeof(RSSSourceItem), "Title")));
            Assert.Equal(new[] { "Alpha", "Beta" }, found.Select(i => i.Title));
        }

        [Fact]
        public void LegacyNoteKeepsItsTextWhenItsNoteFileCannotBeWritten()
        {
            Guid noteId = Guid.NewGuid(), bibliographyId = Guid.NewGuid();
            // A legacy note row is written directly, with its text in the Content column.
            Execute(string.Format("INSERT INTO Note (NoteId, Title, Content, BibliographyId, Deleted, DateCreated, LastUpdate, IsPDFNote) VALUES ('{0}', 'Reading', 'Legacy text', '{1}', 'None', '2024-01-02 03:04:05', '2024-01-02 03:04:05', 0);", noteId, bibliographyId));
            // A folder stands where the note file would be written.
            Directory.CreateDirectory(Path.Combine(ConfigurationTools.GetUserNoteData(UserContext.Current.UserId), noteId + ".nf"));

            // Reading the note still returns its text, whether fetched alone or by record, and the
            // row keeps it as well.
            Assert.Equal("Legacy text", new NoteBLL().GetNote(noteId).Content);
            Assert.Equal("Legacy text", new NoteBLL().GetNotesByBibliographyId(bibliographyId).Single().Content);
            Assert.Equal("Legacy text", Execute(string.Format("SELECT Content FROM Note WHERE NoteId = '{0}';", noteId)));
        }

        [Fact]
        public void ProperNounIsFoundByItsId()
        {
            // The system database lives outside the user folder, so Dispose would not remove this
            // copy; the finally block deletes it.
            string systemData = Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DataAccessTests).Assembly.Location), "Data", "SystemData.nfdb"), systemData, true);
            try
            {
                new ProperNounBLL().AddProperNoun(new ProperNoun { ProperNounName = "Mono runtime", IsConfirmation = true });
                // The id is assigned on insert, so it is read back by name before the lookup.
                int id = new ProperNounBLL().GetAllProperNounItems().Single(n => n.ProperNounName == "Mono runtime").ProperNounId;

                Assert.Equal("Mono runtime", PhysicalData<ProperNoun>.GetInstance(UserContext.Current.UserId).SelectItemByItemId(id).ProperNounName);
            }
            finally
            {
                File.Delete(systemData);
            }
        }

        [Fact]
        public void AutoUpdateTaskIsFoundByItsRecord()
        {
            Guid record = Guid.NewGuid();
            // Keeps an auto-update entry for one record under the official-metadata rule.
            BibliographyAutoUpdateProcess.AutoUpdateBibliographyTemporaryKeep(new List<EvleVo.KMS.Clients.Model.BibliographyAutoUpdate> { new EvleVo.KMS.Clients.Model.BibliographyAutoUpdate { BibliographyID = record, ReferDate = DateTime.Now } }, EvleVo.KMS.Clients.Model.BibliographyAutoUpdateRule.OfficialMetadate);
            Assert.True(BibliographyAutoUpdateProcess.IsAutoUpdated(record));
            // An id that was never kept is not reported.
            Assert.False(BibliographyAutoUpdateProcess.IsAutoUpdated(Guid.NewGuid()));
        }

        [Fact]
        public void SyncedRecordMovedToTheRecycleBinLeavesTheFolderCache()
        {
            Folder folder = new Folder { FolderId = Guid.NewGuid(), Name = "Reading" };
            new FolderBLL().CreatFolder(folder, 0, null);
            Bibliography local = new Bibliography { BibliographyId = Guid.NewGuid(), Title = "Shared paper", LocalFulltext = "paper.pdf" };
            new BibliographyBLL().Create(local, folder);
            // After Create, the cache lists the record under its folder.
            Assert.Single(CacheData.GetInstance().GetBibliographiesByFolderId(folder.FolderId));

            // The server's copy of the record, now in the recycle bin.
            MemoryStream xml = new MemoryStream();
            // The server's record arrives as XML of the shared model type, with the same id and
            // Deleted set to RecycleBin.
            new XmlSerializer(typeof(Ixririo.EvleVo.Model.Bibliography)).Serialize(xml, new Ixririo.EvleVo.Model.Bibliography { BibliographyId = local.BibliographyId, Title = "Shared paper", Deleted = ItemDeleted.RecycleBin });
            // An Update change log carrying that XML in AdditionalData, as a sync delivers it.
            new BibliographyBLL().SynchronizeBibliography_New(new UserDataChangeLog { DataId1 = local.BibliographyId, Operation = ChangeOperationType.Update, AdditionalData = Encoding.UTF8.GetString(xml.ToArray()) });

            // Moving to the recycle bin drops the record from the folder's cached list.
            Assert.Empty(CacheData.GetInstance().GetBibliographiesByFolderId(folder.FolderId));
        }

        [Fact]
        public void FolderSearchFindsRecordsOfEachChildFolder()
        {
            Folder parent = new Folder { FolderId = Guid.NewGuid(), Name = "Topics" };
            new FolderBLL().CreatFolder(parent, 0, null);
            foreach (string name in new[] { "Mono", "SQLite" })
            {
                Folder child = new Folder { FolderId = Guid.NewGuid(), Name = name };
                new FolderBLL().CreatFolder(child, 0, parent);
                new BibliographyBLL().Create(new Bibliography { BibliographyId = Guid.NewGuid(), Title = "Notes on " + name }, child);
            }

            // The search is given the parent's id, but both records sit in child folders, so
            // children are searched too.
            List<Bibliography> found = new BibliographyBLL().Search(new Dictionary<string, string> { { "Title", "Notes on" } }, parent.FolderId);
            // Sorted before comparing, since the order of results is not part of the check.
            Assert.Equal(new[] { "Notes on Mono", "Notes on SQLite" }, found.ConvertAll(b => b.Title).OrderBy(t => t));
        }

        [Fact]
        public void NewRecordsAreThoseCreatedToday()
        {
            Folder folder = new Folder { FolderId = Guid.NewGuid(), Name = "Reading" };
            new FolderBLL().CreatFolder(folder, 0, null);
            // Yesterday at 15:00 and today at 09:00, so only the second falls on today's date.
            foreach (DateTime created in new[] { DateTime.Today.AddDays(-1).AddHours(15), DateTime.Today.AddHours(9) })
            {
                Bibliography bibliography = new Bibliography { BibliographyId = Guid.NewGuid(), Title = "Created " + created.ToString("yyyy-MM-dd HH:mm") };
                new BibliographyBLL().Create(bibliography, folder);
                // The creation time and creator are overwritten after Create and saved with a
                // direct Update.
                bibliography.DateCreated = created;
                bibliography.Creator = Guid.NewGuid();   // shared by a member
                PhysicalData<Bibliography>.GetInstance(UserContext.Current.UserId).Update(bibliography);
            }

            List<Bibliography> found = new BibliographyBLL().GetBibliographiesByNew();
            // Only today's record comes back; its title shows the 09:00 time.
            Assert.Equal(new[] { "Created " + DateTime.Today.ToString("yyyy-MM-dd") + " 09:00" }, found.ConvertAll(b => b.Title));
            // The team tree's node of newly shared records.
            Assert.Equal(found.ConvertAll(b => b.Title), new ShareBibliographyBLL().GetBibliographiesByQueryTerms("NodeShareByNew").ConvertAll(b => b.Title));
        }

        [Fact]
        public void EditedFieldsCountAsChangedOnlyWhenTheyDiffer()
        {
            Bibliography bibliography = new Bibliography(Guid.NewGuid()) { Title = "No authors yet" };
            bool changed;
            // The first write of this value counts as a change; the identical second write does
            // not.
            new BibliographyBLL().ValidatorAndDisplay(typeof(Bibliography).GetProperty("Authors"), "Marie Curie", bibliography, out changed);
            Assert.True(changed);
            new BibliographyBLL().ValidatorAndDisplay(typeof(Bibliography).GetProperty("Authors"), "Marie Curie", bibliography, out changed);
            Assert.False(changed);
            // The media type chosen from its list (纸张, 联机网络, 磁盘, 光盘).
            new BibliographyBLL().ValidatorAndDisplay(typeof(Bibliography).GetProperty("MediaType"), "光盘", bibliography, out changed);
            Assert.True(changed);
            new BibliographyBLL().ValidatorAndDisplay(typeof(Bibliography).GetProperty("MediaType"), "光盘", bibliography, out changed);
            Assert.False(changed);
        }

        [Fact]
        public void CheckedFieldsKeepTheValueEntered()
        {
            Bibliography paper = new Bibliography(Guid.NewGuid()) { Title = "A conference paper", Type = BibliographyType.Conference };
            // A conference record accepts this issue text and keeps it exactly as entered.
            Assert.True(new BibliographyBLL().ValidatorField(paper, typeof(Bibliography).GetProperty("Issue"), "第3期"));
            Assert.Equal("第3期", paper.Issue);
            // A comma-separated list of page ranges passes and is stored unchanged.
            Assert.True(new BibliographyBLL().ValidatorField(paper, typeof(Bibliography).GetProperty("PageScope"), "12-15,120-125"));
            Assert.Equal("12-15,120-125", paper.PageScope);
        }

        object Execute(string sql)
        {
            // Opens a new connection on each call and closes it with the using block;
            // ExecuteScalar yields the first column of the first row, or null when there is none.
            using (DbConnection connection = new SQLiteConnection("Data Source=" + database))
            {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }
    }
}
