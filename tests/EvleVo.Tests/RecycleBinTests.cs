using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI;
using EvleVo.KMS.Clients.UI.Controls;
using Ixririo.EvleVo.Model;
using Xunit;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;
using Folder = Ixririo.EvleVo.Model.Folder;

namespace EvleVo.Tests
{
    /// <summary>The recycle bin commands of the main window's folder tree on the references the list shows.</summary>
    [Collection("Database")]
    public class RecycleBinTests : IDisposable
    {
        readonly string database;

        public RecycleBinTests()
        {
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "sweep" };
            // The file is overwritten from the test copy, so each test starts on the same data
            // whatever an earlier test left behind.
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RecycleBinTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
        }

        public void Dispose()
        {
            // The whole user data folder goes, not just the database, so nothing a test writes
            // beside it carries over.
            Directory.Delete(Path.GetDirectoryName(database), true);
        }

        [Fact]
        public void RecycleBinMenuRestoresTheSelectedAndEmptiesTheRest()
        {
            BibliographyBLL references = new BibliographyBLL();
            Bibliography back = new Bibliography(Guid.NewGuid()) { Title = "Back again", UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, Version = 1 };
            Bibliography gone = new Bibliography(Guid.NewGuid()) { Title = "Gone for good", UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, Version = 1 };
            // This one is never deleted, so it can show that the recycle bin node leaves live
            // references out.
            references.Create(new Bibliography(Guid.NewGuid()) { Title = "Kept", UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, Version = 1 }, new Folder());
            foreach (Bibliography b in new[] { back, gone })
            {
                references.Create(b, new Folder());
                references.Delete(references.GetBibliographyByBibliograpyId(b.BibliographyId));
            }
            ListBibliographies list = new ListBibliographies();
            // These private members are found by name, so renaming them breaks this test only when
            // it runs, not when it compiles.
            typeof(ListBibliographies).GetMethod("RegisterRecycle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, null);
            typeof(ListBibliographies).GetMethod("Application_MarkNodeChange", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(list, new object[] { TreeViewIndex.Recycle, new object[0] });
            List<Bibliography> shown = (List<Bibliography>)typeof(ListBibliographies).GetField("BibliographiesSouce", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            // The recycle bin node lists the deleted references only.
            Assert.Equal(2, shown.Count);
            Assert.DoesNotContain(shown, b => b.Title == "Kept");

            // The restore command takes no list and reads the application's selection, so the
            // selection is set first.
            EvleVoApplication.Application.SelectedBibliographies = shown.FindAll(b => b.Title == "Back again");
            Tree.RevertSelect(null, EventArgs.Empty);
            Assert.Equal(ItemDeleted.None, references.GetBibliographyByBibliograpyId(back.BibliographyId).Deleted);
            // The restore runs before the bin is emptied, so only the second reference is left in
            // it and removed for good.
            Tree.DeleteAll(null, EventArgs.Empty);
            Assert.Null(references.GetBibliographyByBibliograpyId(gone.BibliographyId));
            Assert.NotNull(references.GetBibliographyByBibliograpyId(back.BibliographyId));
        }
    }
}
