/*
 * Runs the client's sync jobs against a fresh copy of the seeded user database. The jobs covered
 * are conflict answers during folder download, full-text download and resolver results, local
 * groups and received invites, the sync-service requests some calls send, and restarting the sync
 * thread. The constructor copies Data/Database.nfdb into the current user's data folder, and
 * Dispose deletes that folder, so each test starts from the same seed. Private members of
 * Synchronization are reached by reflection. Service calls go to HttpListener instances on free
 * loopback ports, and SyncServiceRequest swaps the service address and session id for one call and
 * restores them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.HttpClient;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Xunit;
using File = System.IO.File;
using Folder = Ixririo.EvleVo.Model.Folder;
using Synchronization = EvleVo.KMS.Clients.Business.Synchronization;

namespace EvleVo.Tests
{
    /// <summary>
    /// Sync conflicts as the window answers them (Synchronization_ItemConflicted: Yes sets DownloadData, No leaves the
    /// local copy). The up and down of references between two clients is ServerTests.ReferenceSyncedUpByOneClientComesDownIntoAFreshOne.
    /// Also the full text a sync or a resolver brings down, and the local groups a data recovery sends up again.
    /// </summary>
    [Collection("Database")]
    public class SyncJobsTests : IDisposable
    {
        /// <summary>
        /// Path of this test's database copy; its directory is the folder Dispose removes, and the
        /// tests also write their own files beside it.
        /// </summary>
        readonly string database;

        public SyncJobsTests()
        {
            // UserContext.Current is static, so a user is made only when none exists; later tests
            // in the process reuse that user id and with it the same data folder.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "sync" };
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            // The overwrite flag replaces any database left in the folder with the seed copy
            // shipped beside the test assembly.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(SyncJobsTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
        }

        public void Dispose()
        {
            // Recursive delete, so the full-text files and resolver scripts the tests wrote beside
            // the database go with it.
            Directory.Delete(Path.GetDirectoryName(database), true);
        }

        [Fact]
        public void FoldersChangedHereAndNewerOnTheServerConflictAndTakeTheServerCopyOnlyWhenAnsweredYes()
        {
            FolderBLL folders = new FolderBLL();
            Folder taken = new Folder { FolderId = Guid.NewGuid(), Name = "Methods" }, kept = new Folder { FolderId = Guid.NewGuid(), Name = "Results" };
            foreach (Folder folder in new[] { taken, kept })
            {
                // Each folder is created and then renamed here, which leaves a local change
                // pending; that pending change is what makes the newer server copy a conflict.
                folders.CreatFolder(folder, 0, null);
                folder.Name += " (here)";
                folders.UpdateFolder(folder); // queued for upload
            }
            // One conflict is expected per folder, so two in all.
            int conflicts = 0;
            // Only the folder "taken" is answered with DownloadData; for "kept", Process is left
            // as the handler found it, which must keep the local copy.
            ItemConflictedEventHandler answer = e =>
            {
                conflicts++;
                Assert.Equal(SynchronizeDirection.Download, e.Direction);
                Assert.Equal(OperationType.Update, e.Operation);
                Assert.Equal(((Folder)e.ServerItem).FolderId, ((Folder)e.LocalItem).FolderId);
                if (((Folder)e.ServerItem).FolderId == taken.FolderId)
                    e.Process = ConflictProcessing.DownloadData;
            };
            // ItemConflicted is a static event, so it is removed in the finally block to keep the
            // handler from answering conflicts in later tests.
            Synchronization.ItemConflicted += answer;
            try
            {
                // The folder download of the sync thread, with the server's copies changed after the local changes.
                MethodInfo download = typeof(Synchronization).GetMethod("DownloadFolderWithParent", BindingFlags.Static | BindingFlags.NonPublic);
                // Each server copy keeps the folder's id and DateCreated, turns the name "Methods
                // (here)" into "Methods (server)", and sets LastUpdate one minute ahead so it is
                // newer than the local change; the null target works because the method is static.
                foreach (Folder folder in new[] { taken, kept })
                    download.Invoke(null, new object[] { new Folder { FolderId = folder.FolderId, Name = folder.Name.Replace("here", "server"), DateCreated = folder.DateCreated, LastUpdate = DateTime.Now.AddMinutes(1) } });
            }
            finally
            {
                Synchronization.ItemConflicted -= answer;
            }
            // Both downloads must have raised a conflict.
            Assert.Equal(2, conflicts);
            // The server's name replaced the local one only where the answer was DownloadData.
            Assert.Equal("Methods (server)", folders.GetFolder(taken.FolderId).Name);
            Assert.Equal("Results (here)", folders.GetFolder(kept.FolderId).Name);
        }

        [Fact]
        public void FullTextSyncKeepsTheEarlierFullTextFileWithoutAnExtensionAsAnAttachment()
        {
            // The earlier full text is a file named "notes", with no extension, placed in the user
            // folder.
            string earlier = Path.Combine(Path.GetDirectoryName(database), "notes");
            File.WriteAllText(earlier, "earlier full text");
            EvleVo.KMS.Clients.Model.Bibliography bib = new EvleVo.KMS.Clients.Model.Bibliography(Guid.NewGuid()) { Title = "Methods", LocalFulltext = earlier };
            // The reference records that file as its local full text before the download.
            new BibliographyBLL().Create(bib, new Folder());
            // The file service: answers the request with the new full text.
            int port = TestServer.FreePort();
            // Stands in for the file service; the thread below blocks in GetContext until the one
            // request comes in, and answers it.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                // The Content-Disposition header gives the downloaded file the name methods.pdf.
                context.Response.Headers["Content-Disposition"] = "attachment; filename=methods.pdf";
                byte[] file = Encoding.UTF8.GetBytes("%PDF-1.4");
                context.Response.OutputStream.Write(file, 0, file.Length);
                context.Response.Close();
            }) { IsBackground = true }.Start();
            try
            {
                // DownLoadFrom points the download address at this listener for the call, and
                // DownLoadFile must report success.
                TestServer.DownLoadFrom(port, () => Assert.True(DownLoad.DownLoadFile(new AutoDownloadFile { BibliographyId = bib.BibliographyId, FileId = Guid.NewGuid() }, 0)));
            }
            finally
            {
                // The listener is stopped even when the download fails, which frees the port.
                listener.Stop();
            }
            // The earlier file survives as an attachment whose Address is its path and whose Title
            // is "notes", its name with no extension to strip.
            Assert.Contains(new AttachmentBLL().GetAttachmentsByBibliographyId(bib.BibliographyId), a => a.Address == earlier && a.Title == "notes");
        }

        [Fact]
        public void LocalGroupsAreTheGroupsNotDeleted()
        {
            Group group = new Group { GroupId = Guid.NewGuid(), Name = "Readers", Timestamp = DateTime.Now };
            // AddInOrUpdateGroup is static and stores the group with no deletion mark.
            GroupBLL.AddInOrUpdateGroup(group);
            // The group is expected among the local groups.
            Assert.Contains(new GroupBLL().GetLocalGroups(), g => g.GroupId == group.GroupId);
        }

        [Fact]
        public void ReceivedInviteIsListedWhenItsInviterIsNotKeptHere()
        {
            // An invite and its message kept here, its inviter's record not (its look-up at the message's arrival failed).
            InviteInfos invite = new InviteInfos { InviteID = Guid.NewGuid(), InviteUserId = Guid.NewGuid(), InviteeUserId = UserContext.Current.UserId, GroupId = Guid.NewGuid(), Email = "", Title = "Readers", Content = "", InviteTime = DateTime.Now, Timestamp = DateTime.Now, State = AcceptState.NoDispose };
            // The rows go straight into the physical store, and no inviter record is written for
            // InviteUserId.
            PhysicalData<InviteInfos>.GetInstance(UserContext.Current.UserId).Insert(invite);
            // The message points at the invite through RelateData, which holds InviteID as a
            // string.
            PhysicalData<Ixririo.EvleVo.Model.SystemMessage>.GetInstance(UserContext.Current.UserId).Insert(new Ixririo.EvleVo.Model.SystemMessage { SystemMessageID = Guid.NewGuid(), MessageType = MessageType.Invite, Sender = invite.InviteUserId, Owner = invite.InviteeUserId, MessageContent = "", RelateData = invite.InviteID.ToString() });
            // Single fails the test unless exactly one invite is listed, and it must be this one.
            Assert.Equal(invite.InviteID, new InviteSystemInformationBLL().GetInviteInfos("invited").Single().InviteID);
        }

        [Fact]
        public void FullTextFromTheFirstResolverThatGivesItStandsWhenALaterOneFindsNothing()
        {
            string paper = Path.Combine(Path.GetDirectoryName(database), "paper.pdf");
            // The file the first resolver will name in its answer.
            File.WriteAllText(paper, "%PDF-1.4");
            List<Resolvers> resolvers = new List<Resolvers>();
            // The first answer reports success with that file, and the second reports failure.
            foreach (string answer in new[] { "{\"IsSuccess\":true,\"Filename\":\"" + paper + "\"}", "{\"IsSuccess\":false}" })
            {
                // A resolver is a program in the user's folder, named by its id, that prints its answer.
                Resolvers resolver = new Resolvers { ResolverID = Guid.NewGuid(), ResolverName = "Local", DatabaseName = "Local", DatabaseAddress = "http://127.0.0.1/" };
                // Each script is named by its resolver's id and prints its JSON answer; chmod
                // makes it executable.
                string program = Path.Combine(Path.GetDirectoryName(database), resolver.ResolverID.ToString());
                File.WriteAllText(program, "#!/bin/sh\necho '" + answer + "'\n");
                Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
                resolvers.Add(resolver);
            }
            string fullFilePath, url, fileName;
            List<OfficalMetaProcessData> visited;
            DownLoadFullFileState state;
            // The search runs the resolvers and must report that a full text was found.
            Assert.True(PythonSearcher.GetExtractorFullFile("Methods", "en", out fullFilePath, BibliographyType.Journal, resolvers, Guid.NewGuid(), out visited, out url, null, out fileName, out state));
            // The state and file name are compared as one array, so a failure shows both; the file
            // name is the first resolver's path even though the second resolver found nothing.
            Assert.Equal(new object[] { DownLoadFullFileState.F_Download, paper }, new object[] { state, fileName });
        }

        [Fact]
        public void SharedEntryDeletedWithoutErasingIsUnsharedOnTheServerInItsGroup()
        {
            EvleVo.KMS.Clients.Model.Bibliography bib = new EvleVo.KMS.Clients.Model.Bibliography(Guid.NewGuid()) { Title = "Shared methods" };
            new BibliographyBLL().Create(bib, new Folder());
            // The Creator is set after Create and only on the object in memory, which makes
            // another member the sharer for the call.
            bib.Creator = Guid.NewGuid();   // shared by a member
            Guid group = Guid.NewGuid();
            // This relation places the entry in the group whose id the request must carry.
            RelationshipData<ShareFolderXBibliography>.GetInstance(UserContext.Current.UserId).Add(new ShareFolderXBibliography { ShareFolderId = Guid.NewGuid(), BibliographyId = bib.BibliographyId, GroupId = group });
            // The expected request is the DeleteShareBibliography operation with that group id;
            // false is the no-erasing flag that the test name refers to.
            Assert.Equal("DeleteShareBibliography " + group, SyncServiceRequest(() => new ShareBibliographyBLL().DownDeleteShareBibliography(bib, false)));
        }

        [Fact]
        public void OneMembersRoleInAGroupIsAskedForAsTheMemberRoleRelation()
        {
            Guid group = Guid.NewGuid();
            // The request must carry the GetGroupXUserRole operation and the group id; the user id
            // is random because only the group is checked.
            Assert.Equal("GetGroupXUserRole " + group, SyncServiceRequest(() => new SynchronizeProcess().GetGroupXUserRole(UserContext.SessionId, group, Guid.NewGuid())));
        }

        [Fact]
        public void SyncStartedAgainAfterStopWhileItsPassRunsGoesOnInTheSameThread()
        {
            // Sync is only started when the client is online.
            Setting.IsOffline = false;
            int passes = 0;
            ManualResetEvent entered = new ManualResetEvent(false), release = new ManualResetEvent(false);
            // Holds each sync thread at the start of its pass, and ends it there once released.
            ItemSynchronizingNumEventHandler pass = e => { Interlocked.Increment(ref passes); entered.Set(); release.WaitOne(); Thread.CurrentThread.Abort(); };
            // Static event, removed in the finally block.
            Synchronization.ItemSynchronizingNum += pass;
            try
            {
                Synchronization.Start();
                // Waits up to ten seconds for the first pass to reach the handler.
                Assert.True(entered.WaitOne(10000));
                // The reset is needed so the next wait sees only a new pass and not the one
                // already signalled.
                entered.Reset();
                Synchronization.Stop();
                // Stop and Start happen while the first pass is still held in the handler.
                Synchronization.Start();
                // With no new pass within two seconds, Start started no second thread.
                Assert.False(entered.WaitOne(2000));
                // The status stays Running after the restart.
                Assert.Equal(SynchronizeStatus.Running, Synchronization.Status);
            }
            finally
            {
                // Releasing first lets the held thread go on, and it then aborts inside the
                // handler.
                release.Set();
                Synchronization.ItemSynchronizingNum -= pass;
                // Status is put back to Stopped by reflection because the aborted pass does not
                // reset it, and later tests depend on it.
                typeof(Synchronization).GetProperty("Status").SetValue(null, SynchronizeStatus.Stopped, null);
            }
            // The handler ran exactly once over the whole test.
            Assert.Equal(1, passes);
        }

        /// <summary>Runs call signed in, with the sync service (appSettings Synchronization) on a listener that answers one request
        /// with CodeState 0; gives back that request's operation and groupId, or null when none came.</summary>
        static string SyncServiceRequest(Action call)
        {
            // The listener answers one request; asked stays null until the continuation below has
            // run.
            int port = TestServer.FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string asked = null;
            listener.GetContextAsync().ContinueWith(t =>
            {
                // The body buffer is sized from ContentLength64 and filled with a single Read.
                byte[] body = new byte[t.Result.Request.ContentLength64];
                new BinaryReader(t.Result.Request.InputStream).Read(body, 0, body.Length);
                // The result has the form "OPTYPE groupId", for example "GetGroupXUserRole 3f…",
                // taken from the header and the decoded parameters.
                asked = t.Result.Request.Headers["OPTYPE"] + " " + NFHTTPClientResponse.ConvertBytesToParameters(body)["groupId"].ParameterValueString;
                // RECODE Success and CodeState 0 form the reply that the client reads as a
                // successful call.
                t.Result.Response.Headers["RECODE"] = Ixririo.EvleVo.Model.Synchronization.ServerStatus.Success.ToString();
                byte[] reply = NFHTTPClientRequest.ConvertParametersToBytes(new Ixririo.EvleVo.Model.Synchronization.NFParameters { new Ixririo.EvleVo.Model.Synchronization.NFParameter("CodeState", "0", false) });
                t.Result.Response.OutputStream.Write(reply, 0, reply.Length);
                t.Result.Response.Close();
            });
            // The current service address and session id are saved so the finally block can
            // restore them.
            string given = EvleVo.KMS.Clients.Configuration.Application.ServiceUris.Synchronization, session = UserContext.SessionId;
            TestServer.Setting("Synchronization", "http://127.0.0.1:" + port + "/");
            UserContext.SessionId = "sync";
            try
            {
                call();
            }
            finally
            {
                TestServer.Setting("Synchronization", given);
                UserContext.SessionId = session;
                listener.Stop();
            }
            return asked;
        }
    }
}
