/*
 * Tests the main client's recycle bin commands and the RSS history clean-up waiting form against a
 * fresh copy of the bundled database for each test. The constructor signs in a user only if none
 * is signed in, then copies Data/Database.nfdb into that user's data folder; Dispose deletes the
 * whole folder. The recycle-bin test reaches the list control's private members by reflection to
 * load the recycle node, then calls the tree's static restore and empty handlers. The RSS tests
 * show the waiting form modally and use ShowWaiting's timer to record and close each dialog or
 * message box it opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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
using RSSSource = EvleVo.KMS.Clients.Business.RSSSource;
using RSSSourceType = EvleVo.KMS.Clients.Business.RSSSourceType;
using Application = System.Windows.Forms.Application;

namespace EvleVo.Tests
{
    /// <summary>The recycle bin commands of the main window's folder tree on the references the list shows.</summary>
    [Collection("Database")]
    public class RecycleBinTests : IDisposable
    {
        /// <summary>
        /// Full path of the database file this instance copies in; Dispose removes the folder that
        /// holds it.
        /// </summary>
        readonly string database;

        public RecycleBinTests()
        {
            // A user is created only when none is set, so a user left by an earlier test is reused
            // and the copy below lands in that user's folder.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "sweep" };
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            // The overwrite flag lets the copy replace a database left in the same folder by an
            // earlier test.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RecycleBinTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
        }

        public void Dispose()
        {
            // Deletes the entire user data folder, not just the database, so nothing the client
            // wrote there survives into the next test.
            Directory.Delete(Path.GetDirectoryName(database), true);
        }

        [Fact]
        public void RecycleBinMenuRestoresTheSelectedAndEmptiesTheRest()
        {
            BibliographyBLL references = new BibliographyBLL();
            Bibliography back = new Bibliography(Guid.NewGuid()) { Title = "Back again", UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, Version = 1 };
            Bibliography gone = new Bibliography(Guid.NewGuid()) { Title = "Gone for good", UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, Version = 1 };
            // This reference is created but never deleted, so it must stay out of the recycle
            // node's list.
            references.Create(new Bibliography(Guid.NewGuid()) { Title = "Kept", UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, Version = 1 }, new Folder());
            foreach (Bibliography b in new[] { back, gone })
            {
                references.Create(b, new Folder());
                // The reference is deleted as re-read from the store; it stays findable
                // afterwards, since the restore below checks its Deleted flag rather than whether
                // it exists.
                references.Delete(references.GetBibliographyByBibliograpyId(b.BibliographyId));
            }
            ListBibliographies list = new ListBibliographies();
            // Both members are private, so reflection is used; RegisterRecycle runs before the
            // node change, and the change takes the recycle index and an empty argument array.
            typeof(ListBibliographies).GetMethod("RegisterRecycle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, null);
            typeof(ListBibliographies).GetMethod("Application_MarkNodeChange", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(list, new object[] { TreeViewIndex.Recycle, new object[0] });
            // BibliographiesSouce is the list the control filled for the selected node, read back
            // to see what the recycle bin shows.
            List<Bibliography> shown = (List<Bibliography>)typeof(ListBibliographies).GetField("BibliographiesSouce", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            // The recycle bin node lists the deleted references only.
            Assert.Equal(2, shown.Count);
            Assert.DoesNotContain(shown, b => b.Title == "Kept");

            // The static tree handlers get no list of their own (null sender, empty args), so the
            // selection is placed on the shared application object first; only "Back again" is
            // chosen.
            EvleVoApplication.Application.SelectedBibliographies = shown.FindAll(b => b.Title == "Back again");
            Tree.RevertSelect(null, EventArgs.Empty);
            Assert.Equal(ItemDeleted.None, references.GetBibliographyByBibliograpyId(back.BibliographyId).Deleted);
            // After the restore only "Gone for good" is still marked deleted, so emptying the bin
            // must remove it for good and leave the restored reference in place.
            Tree.DeleteAll(null, EventArgs.Empty);
            Assert.Null(references.GetBibliographyByBibliograpyId(gone.BibliographyId));
            Assert.NotNull(references.GetBibliographyByBibliograpyId(back.BibliographyId));
        }

        [Fact]
        public void RssHistoryCleanUpThatFailsToReadAFeedSaysSoAndCloses()
        {
            // A feed subscribed from a file, whose stored copy then no longer reads as XML.
            string feed = Path.Combine(Path.GetTempPath(), "feed-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(feed, "<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>Tests</title><link>http://127.0.0.1/</link><description>d</description><item><title>Only item</title><link>http://127.0.0.1/1</link></item></channel></rss>");
            // The subscription uses a file URI under the ungrouped root type (Guid.Empty).
            RSSSource source = new RSSSourceType(Guid.Empty, "未分组订阅").CreateSouces(new Uri(feed).AbsoluteUri, "Feed");
            source.InsertSource(source);
            // Polls up to 300 × 100 ms, about 30 s, until the first fetch has stored at least one
            // item.
            for (int i = 0; i < 300 && source.GetItems().Count == 0; i++)
                Thread.Sleep(100);
            // The stored copy of that item under BaseRssDataPath/<source id>/ is replaced by
            // truncated XML, so reading it back fails during the clean-up.
            File.WriteAllText(Path.Combine(RSSSource.BaseRssDataPath, source.ID.ToString(), source.GetItems()[0].FileName), "<rss><channel>");
            // The source file is deleted as well, so the feed cannot be fetched again as valid
            // XML.
            File.Delete(feed);

            List<string> shown;
            using (WaittingForm waiting = new WaittingForm())
                shown = ShowWaiting(waiting);
            // The subscription is removed after the form has closed but before the assertion, so
            // it is removed even when the assertion fails.
            source.Remove();
            // The waiting form reports the failure and closes.
            Assert.Single(shown);
        }

        [Fact]
        public void RssHistoryCleanUpOpensItsDialogEachTime()
        {
            // With no feeds the counts come at once, before the waiting form is fully shown; each run opens the clean-up dialog.
            for (int i = 0; i < 3; i++)
                using (WaittingForm waiting = new WaittingForm())
                    Assert.Equal(new[] { "RSS历史数据清理" }, ShowWaiting(waiting));
        }

        [Fact]
        public void RssHistoryCleanUpThatRanIsNotCancelled()
        {
            using (WaittingForm waiting = new WaittingForm())
            {
                ShowWaiting(waiting);
                // The form closes through ShowWaiting's deadline or by itself; either way IsCanle
                // must remain false.
                Assert.False(waiting.IsCanle);
            }
        }

        /// <summary>
        /// Shows the waiting form of 历史数据清理 (the RSS tree's clean-up) and gives the texts of the message boxes
        /// and the titles of the clean-up dialogs shown while it is up, closing each; the waiting form is closed after 10 s.
        /// </summary>
        static List<string> ShowWaiting(WaittingForm waiting)
        {
            // Each call puts a new fetch tab bar on the application object before the form is
            // shown.
            EvleVoApplication.Application.LiteratureGainTabBar = new LiteratureFetchTabBar();
            List<string> shown = new List<string>();
            // The deadline is fixed before the form opens; the form is closed on the first tick
            // after it, so 10 s plus up to one 100 ms interval.
            DateTime end = DateTime.Now.AddSeconds(10);
            // A Windows Forms timer ticks on the UI thread inside ShowDialog's modal loop, so it
            // can see and close the forms the waiting form opens.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // ToList takes a snapshot, because closing a form changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is DelRssInfoFrm || f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // A clean-up dialog adds its title; a MessageBoxForm adds its private
                        // msgbox_text. Entries come in the order the ticks find the forms.
                        shown.Add(form is DelRssInfoFrm ? form.Text : (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        form.Close();
                    }
                    if (DateTime.Now > end)
                        waiting.Close();
                };
                timer.Start();
                // Blocks until the timer closes the form or the form closes itself; the timer is
                // disposed with its using block afterwards.
                waiting.ShowDialog();
            }
            return shown;
        }
    }
}
