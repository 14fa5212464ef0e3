/*
 * Runs one background loop per process that keeps this client's local store and the server in
 * step. Local edits are queued through Synchronize(ItemType, Guid, OperationType). Each pass of
 * the loop first uploads or deletes the queued entries, then applies team-group change logs and
 * then user-data change logs from the server in version order. After each applied log it saves
 * that version in Setting, so the next pass resumes there. Start and Stop drive the loop through
 * the shared Status value, and the loop reports progress, conflicts and errors through static
 * events. Failures are retried with growing pauses and a fresh sign-in before subscribers are
 * asked how to go on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using System.IO;
using System.Text.RegularExpressions;
using Group = Ixririo.EvleVo.Model.Group;
using File = System.IO.File;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using KnowledgeCard = EvleVo.KMS.Clients.Model.KnowledgeCard;
using KnowledgeCardFolder = EvleVo.KMS.Clients.Model.KnowledgeCardFolder;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// All state is static, so a process has a single queue reader and at most one loop thread at a
    /// time. The static field initializers read UserContext.Current.UserId and
    /// UserContext.SessionId when the type is first touched. The user context must therefore be set
    /// before any member is used. The data access fields are never reassigned in this class, so
    /// they keep the instances obtained for that first user.
    /// </summary>
    public static class Synchronization
    {
        #region fields

        /// <summary>
        /// Raised before each queued entry is uploaded and before each downloaded log is applied.
        /// Every raise happens on the loop thread, not on the thread that called Start, so handlers
        /// run there.
        /// </summary>
        public static event ItemSynchronizingEventHandler ItemSynchronizing;
        /// <summary>
        /// Raised after an uploaded entry is removed from the queue, after a downloaded log yields
        /// an object (carried in Item), and once more with no Item after each page of user-data
        /// logs.
        /// </summary>
        public static event ItemSynchronizedEventHandler ItemSynchronized;
        /// <summary>
        /// Raised only from DownloadFolderWithParent when a pending local change is older than the
        /// server copy; the handler answers through the Process property of the arguments.
        /// </summary>
        public static event ItemConflictedEventHandler ItemConflicted;
        /// <summary>
        /// Carries the progress text built by GetPercentStr during the user-data phase; the first
        /// raise of each pass sends an empty text.
        /// </summary>
        public static event ItemSynchronizingNumEventHandler ItemSynchronizingNum;
        /// <summary>
        /// Raised only after three automatic retries have failed in a phase; the handler answers
        /// through Next with Retry, Skip or Cancel, and each phase acts on that answer in its own
        /// way.
        /// </summary>
        public static event SynchronizeErrorEventHandler SynchronizeError;
        /// <summary>
        /// Starts as a no-op so the loop can call it without a null check; it receives a title and
        /// a message and is called at most once per pass, after the download phases.
        /// </summary>
        public static ShowNotifyIcon ShowNotify = (x, y) => { };

        /// <summary>
        /// The queue of pending local changes. Each entry holds an item type, an item id, an
        /// operation and a creation time, and Remove deletes it once the change has been handled.
        /// </summary>
        private static PhysicalData<Model.Synchronization> SynchronizationDAL = PhysicalData<Model.Synchronization>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);

        private static PhysicalData<Group> GroupDAL = PhysicalData<Group>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);

        /// <summary>
        /// Matches one or two digits, a point and exactly one digit, as in "12.5"; GetPercentStr
        /// uses it to add a second decimal digit.
        /// </summary>
        private static Regex regexData = new Regex(@"^\d{1,2}\.\d{1}$");

        private static BibliographyBLL BibliographyBLL = new BibliographyBLL();

        private static FolderBLL FolderBLL = new FolderBLL();

        private static NoteBLL NoteBLL = new NoteBLL();

        private static AttachmentBLL AttachmentBLL = new AttachmentBLL();

        private static InviteUserInfosBLL InviteUserInfosBLL = new InviteUserInfosBLL();

        private static ShareBibliographyBLL ShareBibliographyBLL = new ShareBibliographyBLL();

        private static ShareFolderBLL ShareFolderBLL = new ShareFolderBLL();

        private static GroupBLL GroupBLL = new GroupBLL();

        private static GroupXUserRoleBLL GroupXUserRoleBLL = new GroupXUserRoleBLL();

        private static KnowledgeCardBLL knowledgeCardBLL = new KnowledgeCardBLL();

        private static KnowledgeCardFolderBLL knowledgeCardFolderBLL = new KnowledgeCardFolderBLL();

        private static ShareBibFolderBLL shareBibFolderBLL = new ShareBibFolderBLL();
        private static ShareCardFolderBLL shareCardFolderBLL = new ShareCardFolderBLL();
        private static ShareFileFolderBLL shareFileFolderBLL = new ShareFileFolderBLL();

        private static GroupInfoBLL groupInfoBll = new GroupInfoBLL();
        #region 任务订阅
        private static AlertBLL alertBll = new AlertBLL();
        private static AlertGroupBLL alertGroupBll = new AlertGroupBLL();
        #endregion
        #region RSS订阅

        private static RSSSourceSynBLL rssSourceSynBll = new RSSSourceSynBLL();

        #endregion
        /// <summary>
        /// Backs Download. It starts true, is set false at the beginning of every pass and becomes
        /// true again once both download phases have finished.
        /// </summary>
        private static bool downLoad = true;
        /// <summary>
        /// Public flag for other code. When it is set, the next pass shows one notice through
        /// ShowNotify after its download phases, and then clears the flag whether or not the notice
        /// was shown.
        /// </summary>
        public static bool IsShowInformation = false;

        private static Regex regex = new Regex(@"\d+\.\d{0,2}");

        /// <summary>
        /// Version stamps kept in Setting rather than in this class, so they outlast the process;
        /// the private setters let only this class change them.
        /// </summary>
        public static DateTime BibliographyVersion
        {
            get { return Setting.BibliographyVersion; }
            private set { Setting.BibliographyVersion = value; }
        }

        public static DateTime FolderVersion
        {
            get { return Setting.FolderVersion; }
            private set { Setting.FolderVersion = value; }
        }

        public static DateTime GroupVersion
        {
            get { return Setting.GroupVersion; }
            private set { Setting.GroupVersion = value; }
        }

        public static DateTime ShareBibliographyVersion
        {
            get { return Setting.ShareBibliographyVersion; }
            private set { Setting.ShareBibliographyVersion = value; }
        }

        public static DateTime ShareFolderVersion
        {
            get { return Setting.ShareFolderVersion; }
            private set { Setting.ShareFolderVersion = value; }
        }

        public static DateTime GroupXUserRoleVersion
        {
            get { return Setting.GroupXUserRoleVersion; }
            private set { Setting.GroupXUserRoleVersion = value; }
        }

        /// <summary>
        /// Read by other code to tell whether a pass is in progress: false from the start of a pass
        /// until both download phases are done.
        /// </summary>
        public static bool Download
        {
            get
            {
                return downLoad;
            }

            set
            {
                downLoad = value;
            }
        }

        #endregion //fields

        #region Properties

        /// <summary>
        /// Shared by the loop thread and the callers of Start and Stop. Start and Stop write it,
        /// and the loop sets Running when it starts. The loop reads StopRequested after each pass,
        /// sets Error when a handler cancels, and sets Stopped when it ends.
        /// </summary>
        public static SynchronizeStatus Status { get; private set; }

        #endregion //Properties

        #region constructors

        /// <summary>
        /// Runs after the static field initializers and before the first use of the class, so
        /// Status reads Unstarted until Start launches the loop.
        /// </summary>
        static Synchronization()
        {
            Status = SynchronizeStatus.Unstarted;
        }

        #endregion //constructors
        /// <summary>
        /// 查寻同步状态是否同步完成
        /// </summary>
        /// <param name="bibID"></param>
        /// <returns></returns>
        public static bool IsTongBuWanCheng(Guid bibID)
        {
            // Returns true only when the bibliography exists locally and the queue holds no entry
            // for it under either the BibliographyJson or the Bibliography type. A bibliography
            // that cannot be found counts as not finished.
            Bibliography bb = BibliographyBLL.GetBibliographyByBibliograpyId(bibID);
            if (bb == null)
            {
                return false;
            }
            if (GetSynchronization(ItemType.BibliographyJson, bibID) == null && GetSynchronization(ItemType.Bibliography, bibID) == null)
            {
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// 根据题录ID获得该题录关联的笔记的ID
        /// </summary>
        /// <param name="bibID"></param>
        /// <returns></returns>
        public static Guid getNoteIDByBibID(Guid bibID)
        {

            Note itemNote = null;
            // Only the first note in the returned list is used; when the list is empty the result
            // is Guid.Empty.
            var lstNote = NoteBLL.GetNotesByBibliographyId(bibID);
            if (lstNote.Count > 0)
            {
                itemNote = lstNote[0];
            }
            return itemNote != null ? itemNote.NoteId : Guid.Empty;
        }
        /// <summary>
        /// 根据题录ID获得该题录关联的附件的ID
        /// </summary>
        /// <param name="bibID"></param>
        /// <returns></returns>
        public static Guid getAttachMentByBibID(Guid bibID)
        {

            Ixririo.EvleVo.Model.Attachment itemAttachMent = null;
            // Only the first attachment in the returned list is used; when the list is empty the
            // result is Guid.Empty.
            var lstAttachMent = AttachmentBLL.GetAttachmentsByBibliographyId(bibID);
            if (lstAttachMent.Count > 0)
            {
                itemAttachMent = lstAttachMent[0];
            }
            return itemAttachMent != null ? itemAttachMent.AttachmentId : Guid.Empty;
        }
        #region Interface Functions

        private static Thread syncThread;

        public static void Start()
        {
            // Start does nothing while Status is Running or Error. While the thread of an earlier
            // Start is alive (not yet running, or still in its pass or sleep after Stop), no second
            // thread starts beside it: a pending Stop is withdrawn and that thread carries on.
            if (Status != SynchronizeStatus.Stopped && syncThread != null && syncThread.IsAlive)
            {
                if (Status == SynchronizeStatus.StopRequested)
                    Status = SynchronizeStatus.Running;
            }
            else if (Status == SynchronizeStatus.Unstarted || Status == SynchronizeStatus.StopRequested || Status == SynchronizeStatus.Stopped)
            {
                // Each new thread runs the parameterless Synchronize overload. IsBackground means
                // this thread does not keep the process alive, whether it is pausing between
                // passes or parked after Cancel.
                syncThread = new Thread(Synchronize);
                syncThread.Name = "Synchronize";
                syncThread.IsBackground = true;
                syncThread.Start();
            }
        }

        public static void Stop()
        {
            // Only records the request. The loop reads Status once per pass, after both download
            // phases, so a pass already under way runs to its end. A Stop that arrives during the
            // two-minute pause is seen only after one more full pass, because the pause is
            // followed by a new pass, not by a status check.
            Status = SynchronizeStatus.StopRequested;
        }

        #endregion //Interface Functions

        #region Event Functions

        /// <summary>
        /// Each On* helper raises its event only when a handler is attached. A handler that throws
        /// does so inside the loop, where the catch block of the current phase treats it like any
        /// other failure.
        /// </summary>
        private static void OnItemSynchronizing(ItemSynchronizingEventArgs e)
        {
            if (ItemSynchronizing != null)
                ItemSynchronizing.Invoke(e);
        }

        private static void OnItemSynchronized(ItemSynchronizedEventArgs e)
        {
            if (ItemSynchronized != null)
            {
                ItemSynchronized.Invoke(e);
            }
        }

        private static void OnItemConflicted(ItemConflictedEventArgs e)
        {
            if (ItemConflicted != null)
                ItemConflicted.Invoke(e);
        }

        private static void OnSynchronizeError(SynchronizeErrorEventArgs e)
        {
            if (SynchronizeError != null)
                SynchronizeError.Invoke(e);
        }

        private static void OnItemSynchronizingNum(SynchronizingNumEventArgs e)
        {
            if (ItemSynchronizingNum != null)
                ItemSynchronizingNum.Invoke(e);
        }


        #endregion //Event Functions

        #region Core Functions
        /// <summary>
        /// Client for the server calls. Every call passes UserContext.SessionId as it stands at the
        /// moment of the call, so a new session id stored by a catch block's sign-in is used from
        /// the next call on.
        /// </summary>
        private static EvleVo.KMS.Clients.SynchronizeProcess SynchronizeProcess = new SynchronizeProcess();
        /// <summary>
        /// Built once with the session id that is current when the class is first used; it serves
        /// the team-group phase and RecoverGroup.
        /// </summary>
        private static EvleVo.KMS.Clients.TeamWorkSynchronization teamworkSyn = new EvleVo.KMS.Clients.TeamWorkSynchronization(EvleVo.KMS.Clients.Configuration.UserContext.SessionId);
        private static ShareFolderBLL shareFolderBll = new ShareFolderBLL();
        /// <summary>
        /// Maps a local share folder Guid to the int id the server returned when ShareFolderRecover
        /// uploaded that folder. ShareFolderRecover looks up parents in it, and RecoverGroup uses
        /// it to send the folder-bibliography links.
        /// </summary>
        private static Dictionary<Guid, int> folderIdDic = new Dictionary<Guid, int>();
        /// <summary>
        /// Scratch value for ShareFolderRecover: first the parent's server id to send, then the id
        /// the server returned for the new folder.
        /// </summary>
        private static int parentId = 0;
        /// <summary>
        /// Body of the loop thread. Each pass runs three phases in a fixed order: the upload of the
        /// local queue, the team-group logs and the user-data logs, and then it pauses for two
        /// minutes. Local edits therefore reach the server before the same pass applies server
        /// changes locally. The loop ends when Configuration.Synchronize.Available is false at the
        /// top of a pass, or when a stop request is seen after a pass.
        /// </summary>
        private static void Synchronize()
        {
            Status = SynchronizeStatus.Running;
            // The list lives for the whole run of this thread and is never cleared. An entry that
            // failed once is not tried again until a new loop thread is started.
            List<Model.Synchronization> excludedItems = new List<Model.Synchronization>(); // Save the failed item which may be added to excludedItems
            while (Configuration.Synchronize.Available)
            {
                #region To Server

                // Per-pass retry counters: failedCount belongs to the upload phase,
                // groupFailedCount to the team-group phase and problemB to the user-data phase.
                // problemCount holds the largest number of waiting user-data logs seen in this
                // pass and is the base for the percentage.
                int failedCount = 0;
                int problemCount = 0;
                int problemB = 0;
                int groupFailedCount = 0;
                Download = false;
                // Starts each pass with an empty progress text for the user-data direction.
                OnItemSynchronizingNum(new SynchronizingNumEventArgs(SynchronizeDirection.Download, "", SynchronizeType.UserData));

                // Upload phase. Each round reads the whole queue again and works through it,
                // removing each entry once it has been handled. The phase ends when the queue is
                // empty or when the number of excluded entries equals the queue length. For
                // example, three entries of which two are excluded give 2 against 3, so the round
                // runs, skips the two excluded entries and handles the third.
                while (true)
                {
                    Model.Synchronization item = null;
                    try
                    {
                        List<Model.Synchronization> sis = GetFirstUnSynchronized();
                        if (sis == null || sis.Count <= 0 || excludedItems.Count == sis.Count)
                            break;
                        foreach (Model.Synchronization si in sis)
                        {
                            item = si;
                            if (si == null)
                            {
                                break;
                            }
                            // Entries already in excludedItems are passed over without any call;
                            // they stay in the queue and are not removed.
                            bool isfind = true;
                            foreach (var i in excludedItems)
                            {
                                if (i.SynchronizationId == si.SynchronizationId)
                                {
                                    isfind = false;
                                    break;
                                }
                            }
                            if (isfind)
                            {
                                OnItemSynchronizing(new ItemSynchronizingEventArgs(SynchronizeDirection.Upload));
                                // Most types follow one pattern. A non-Delete entry loads the
                                // local item and sends it only if it still exists, while a Delete
                                // entry sends only the id. If the local item is gone, nothing is
                                // sent, but the entry is still removed after the switch.
                                switch (si.ItemType)
                                {
                                    case ItemType.Folder:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                Ixririo.EvleVo.Model.Folder folderSync = FolderBLL.GetFolder(si.ItemId);
                                                if (folderSync != null)
                                                {
                                                    folderSync.UserId = UserContext.Current.UserId; //重新设定USERID;
                                                    // UploadFolderWithParent sends every ancestor before
                                                    // the folder itself, so the server already knows a
                                                    // folder's parent when the folder arrives.
                                                    UploadFolderWithParent(folderSync);
                                                }
                                            }
                                            else // Sync Remove
                                            {
                                                // A queued delete sends only the id, because the
                                                // local folder may no longer exist.
                                                SynchronizeProcess.DeleteFolder(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    case ItemType.KnowledgeCard:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                EvleVo.KMS.Clients.Model.KnowledgeCard cardSync = knowledgeCardBLL.GetKnowledgeCardModel(si.ItemId);
                                                if (cardSync != null)
                                                {
                                                    SynchronizeProcess.UpdateKnowledgeCard(UserContext.SessionId, cardSync);
                                                }
                                            }
                                            else // Sync Remove
                                            {
                                                SynchronizeProcess.DeleteKnowledgeCard(UserContext.SessionId, si.ItemId, false);
                                            }
                                        }
                                        break;
                                    case ItemType.KnowledgeCardFolder:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                KnowledgeCardFolder folderSync = knowledgeCardFolderBLL.GetKnowledgeCardFolderModel(si.ItemId);
                                                if (folderSync != null)
                                                {
                                                    SynchronizeProcess.UpdateKnowledgeCardFolder(UserContext.SessionId, folderSync);
                                                }
                                            }
                                            else // Sync Remove
                                            {
                                                SynchronizeProcess.DeleteKnowledgeCardFolder(UserContext.SessionId, si.ItemId, true);
                                            }
                                        }
                                        break;
                                    case ItemType.Bibliography:
                                        {
                                            // The loaded bibliography is also used to spot sample
                                            // data. A sample entry is removed and announced
                                            // without any server call, and its continue skips the
                                            // shared Remove below, so the entry is removed only
                                            // once.
                                            Bibliography bibliographySync = BibliographyBLL.GetBibliographyByBibliograpyId(si.ItemId, true);
                                            if (bibliographySync != null && bibliographySync.IsSample == true)
                                            {
                                                Remove(si.SynchronizationId);
                                                OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Upload));
                                                continue;//如果是样本数据就跳过处理，将SI从队列中移除。
                                            }
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                if (bibliographySync != null)
                                                {
                                                    // Every folder that holds the bibliography is
                                                    // uploaded with its ancestors first, and the same
                                                    // folder list is then sent along with the
                                                    // bibliography.
                                                    List<Ixririo.EvleVo.Model.Folder> foldersOfBibliography = FolderBLL.GetFoldersByBibliographyId(si.ItemId);
                                                    foreach (Ixririo.EvleVo.Model.Folder folderSync in foldersOfBibliography)
                                                    {
                                                        UploadFolderWithParent(folderSync);
                                                    }
                                                    SynchronizeProcess.UpdateBibliography(UserContext.SessionId, ModelConvertor.ConvertClientsBibliography(bibliographySync), foldersOfBibliography.ToArray());
                                                }
                                            }
                                            else // Sync Remove
                                            {
                                                SynchronizeProcess.DeleteBibliography(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    case ItemType.BibliographyJson:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                // SynchronizeUploadNote reads the note body from
                                                // disk through GetNoteContent and sends it only if
                                                // the note still exists locally.
                                                SynchronizeUploadNote(si);
                                                System.GC.Collect();
                                            }
                                            else // Sync Remove
                                            {
                                                SynchronizeProcess.DeleteNote(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    case ItemType.Attachment:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                Ixririo.EvleVo.Model.Attachment attachmentSync = AttachmentBLL.GetAttachment(si.ItemId);
                                                if (attachmentSync != null)
                                                {
                                                    // The attachment record is sent as loaded locally; a
                                                    // missing attachment sends nothing, and the entry is
                                                    // still removed below.
                                                    SynchronizeProcess.UpdateAttachment(UserContext.SessionId, attachmentSync);
                                                }
                                            }
                                            else // Sync Remove
                                            {
                                                SynchronizeProcess.DeleteAttachment(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    case ItemType.Alert:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                Alert alerConfig = alertBll.getAlertByAlertID(si.ItemId);
                                                if (alerConfig != null)
                                                {
                                                    SynchronizeProcess.InsertOrUpdateAlert(UserContext.SessionId, alerConfig);
                                                }
                                            }
                                            else
                                            {
                                                alertBll.getAlertByAlertID(si.ItemId);
                                                SynchronizeProcess.DeleteAlert(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    case ItemType.AlertGroup:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                AlertGroup GroupModel = alertGroupBll.GetGroupByGroupID(si.ItemId);
                                                if (GroupModel != null)
                                                {
                                                    SynchronizeProcess.InsertOrUpdateAlertGroup(UserContext.SessionId, GroupModel);
                                                }
                                            }
                                            else
                                            {
                                                alertGroupBll.GetGroupByGroupID(si.ItemId);
                                                SynchronizeProcess.DeleteAlertGroup(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    #region RSS定阅 导出
                                    case ItemType.RssSourceType:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                Model.RSSSourceType rssSourceTypeSync = RSSSourceSynBLL.GetRssSourceTypeById(si.ItemId);
                                                if (rssSourceTypeSync != null)
                                                {
                                                    SynchronizeProcess.InsertOrUpdateRSSSourceType(UserContext.SessionId, rssSourceTypeSync);
                                                }
                                            }
                                            else// Sync Remove
                                            {
                                                SynchronizeProcess.DeleteRSSSourceType(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    case ItemType.RssSource:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                Model.RSSSource rssSourceSync = RSSSourceSynBLL.GetRssSourceById(si.ItemId);
                                                if (rssSourceSync != null)
                                                {
                                                    // A newly inserted source is sent with Unread set to
                                                    // 0; an update sends the local unread count
                                                    // unchanged.
                                                    if (si.OperationType == OperationType.Insert)
                                                    {
                                                        rssSourceSync.Unread = 0;
                                                    }
                                                    SynchronizeProcess.InsertOrUpdateRSSSource(UserContext.SessionId, rssSourceSync);
                                                }
                                            }
                                            else// Sync Remove
                                            {
                                                SynchronizeProcess.DeleteRSSSource(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    #endregion
                                    case ItemType.Template:
                                        {
                                            if (si.OperationType != OperationType.Delete) // Sync Update or Add
                                            {
                                                Template itemTemplate = TemplateBLL.GetTemplateByTemplateId(si.ItemId);
                                                if (itemTemplate != null)
                                                {
                                                    SynchronizeProcess.UpdateTempalte(UserContext.SessionId, itemTemplate);
                                                }
                                            }
                                            else // Sync Remove
                                            {
                                                SynchronizeProcess.DelTemplate(UserContext.SessionId, si.ItemId);
                                            }
                                        }
                                        break;
                                    case ItemType.Group:
                                        {
                                            // Group entries are not split by operation. Any entry
                                            // whose group still exists locally rebuilds the whole
                                            // group on the server through RecoverGroup, and an
                                            // entry whose group is missing is only removed.
                                            Group itemGroup = Business.GroupBLL.SelectGroupByGroupID(si.ItemId);
                                            if (itemGroup != null)
                                            {
                                                RecoverGroup(itemGroup);
                                            }
                                        }
                                        break;


                                    // An entry of any type not listed above is removed without a
                                    // server call.
                                    default:
                                        break;
                                }
                                // The entry is removed only after its case has returned. An
                                // exception inside the case skips this line, and the catch block
                                // then excludes the entry instead.
                                Remove(si.SynchronizationId);
                                OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Upload));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while an entry was being handled excludes that entry and
                        // starts a new round at once, with no sign-in and no pause. Only failures
                        // that happen outside any entry, such as while reading the queue, reach
                        // the sign-in and retry logic below.
                        if (item != null)
                        {
                            excludedItems.Add(item);
                            continue;
                        }
                        try
                        {
                            // Signs in again with the stored credentials and keeps the first 36
                            // characters of the returned value as the session id. A WebException
                            // from this sign-in adds a 30-second wait before the pause below.
                            string sessionId = SynchronizeProcess.SignIn(UserContext.Current.Username, UserContext.Current.Password);
                            if (!string.IsNullOrEmpty(sessionId))
                                UserContext.SessionId = sessionId.Substring(0, 36);
                        }
                        catch (System.Net.WebException ew)
                        {
                            System.Threading.Thread.Sleep(30000);
                        }
                        // The first three failures in a row wait 5, 10 and 30 seconds and then try
                        // again. The fourth resets the counter and asks the SynchronizeError
                        // subscribers, so under steady failure a handler is asked once every four
                        // failures.
                        if (failedCount < 3)
                        {
                            switch (failedCount)
                            {
                                case 0:
                                    Thread.Sleep(5000);
                                    break;
                                case 1:
                                    Thread.Sleep(10000);
                                    break;
                                case 2:
                                    Thread.Sleep(30000);
                                    break;
                            }
                            failedCount++;
                            continue;
                        }
                        failedCount = 0;
                        SynchronizeErrorEventArgs args = new SynchronizeErrorEventArgs(SynchronizeDirection.Upload, ex);
                        OnSynchronizeError(args);
                        // In this phase, Retry and Skip both start a new round over the same
                        // queue. A Next value that is none of the three also ends the catch block,
                        // and the loop starts a new round.
                        if (args.Next == SynchronizeErrorNext.Retry) // Retry
                        {
                            continue;
                        }
                        else if (args.Next == SynchronizeErrorNext.Skip) // Skip this but continue for next
                        {
                            continue;
                        }
                        else if (args.Next == SynchronizeErrorNext.Cancel) // Cancel all
                        {
                            // Cancel parks the thread forever with Status left at Error. The
                            // thread stays alive but never returns, so no later phase or pass
                            // runs.
                            Status = SynchronizeStatus.Error;
                            Thread.Sleep(System.Threading.Timeout.Infinite);
                        }
                    }
                }
                #endregion //To Server

                #region To Client
                // Team-group phase. It fetches the change logs newer than
                // Setting.TeamWorkGroupChangeLogVersion and applies them in version order. It
                // fetches again after each batch and leaves only when the server returns an empty
                // list.
                while (true)
                {
                    try
                    {
                        List<EvleVo.KMS.Clients.Model.GroupChangeLogModel> GroupChangeLogModelList = null;
                        GroupChangeLogModelList = teamworkSyn.GetChangeLogByVersion(Setting.TeamWorkGroupChangeLogVersion);
                        if (GroupChangeLogModelList.Count > 0)
                        {
                            try
                            {
                                // If sorting throws, the exception is swallowed and the list is
                                // processed in whatever order it is left in.
                                GroupChangeLogModelList.Sort(delegate(EvleVo.KMS.Clients.Model.GroupChangeLogModel x, EvleVo.KMS.Clients.Model.GroupChangeLogModel y)
                                { return x.Version.CompareTo(y.Version); });
                            }
                            catch (Exception) { }
                            foreach (var GroupChangeLogItem in GroupChangeLogModelList)
                            {
                                OnItemSynchronizing(new ItemSynchronizingEventArgs(SynchronizeDirection.Download));
                                // ObjectType chooses the local store. ChangeType 3 takes the
                                // delete path: it uses the local copy, or a stub holding only the
                                // group and object ids, marked with Deleted set to "Del". Other
                                // change types read the object from KeepData as XML when it is
                                // present and fetch it from the team-work service otherwise.
                                switch (GroupChangeLogItem.ObjectType)
                                {
                                    case 2:
                                        /// 共享题录文件夹
                                        ShareBibFolder shareBibFolder = null;
                                        if (GroupChangeLogItem.ChangeType == 3) //删除
                                        {
                                            shareBibFolder = shareBibFolderBLL.GetFolderByGroupIDAndFolderId(GroupChangeLogItem.GroupID, GroupChangeLogItem.ObjectID);
                                            /*当本地不存在该数据时，任然需要构造删除标示，用于保存删除信息，用于同步处理时判断
                                             * 如果本地不存在则跳过同步流程，如果需要同步则仍然需要用到该删除标志
                                             * */
                                            if (shareBibFolder == null)
                                            {
                                                shareBibFolder = new ShareBibFolder();
                                                shareBibFolder.GroupIdInt = GroupChangeLogItem.GroupID;
                                                shareBibFolder.ShareFolderId = GroupChangeLogItem.ObjectID;
                                            }
                                            shareBibFolder.Deleted = "Del";
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(GroupChangeLogItem.KeepData))
                                            {
                                                shareBibFolder = teamworkSyn.GetShareBibFolder(GroupChangeLogItem.ObjectID, GroupChangeLogItem.GroupID);
                                            }
                                            else
                                            {
                                                shareBibFolder = Serializable.XmlDeserialize<ShareBibFolder>(GroupChangeLogItem.KeepData);
                                            }
                                        }
                                        // The BLL receives the object even when the fetch returned
                                        // null; the event is raised only for a non-null object.
                                        shareBibFolderBLL.Synchronize(shareBibFolder, GroupChangeLogItem.ChangeType);
                                        if (shareBibFolder != null)
                                        {
                                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = shareBibFolder });
                                        }
                                        break;
                                    case 10:
                                        ////共享知识卡片文件夹
                                        ShareCardFolder shareCardFolder = null;
                                        if (GroupChangeLogItem.ChangeType == 3) //删除
                                        {
                                            shareCardFolder = shareCardFolderBLL.GetFolderByGroupIDAndFolderId(GroupChangeLogItem.GroupID, GroupChangeLogItem.ObjectID);
                                            if (shareCardFolder == null)
                                            {
                                                shareCardFolder = new ShareCardFolder();
                                                shareCardFolder.GroupIDInt = GroupChangeLogItem.GroupID;
                                                shareCardFolder.ShareCardFolderID = GroupChangeLogItem.ObjectID;
                                            }
                                            shareCardFolder.Deleted = "Del";
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(GroupChangeLogItem.KeepData))
                                            {
                                                shareCardFolder = teamworkSyn.GetShareCardFolder(GroupChangeLogItem.ObjectID, GroupChangeLogItem.GroupID);
                                            }
                                            else
                                            {
                                                shareCardFolder = Serializable.XmlDeserialize<ShareCardFolder>(GroupChangeLogItem.KeepData);
                                            }
                                        }
                                        shareCardFolderBLL.Synchronize(shareCardFolder, GroupChangeLogItem.ChangeType);
                                        if (shareCardFolder != null)
                                        {
                                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = shareCardFolder });
                                        }
                                        break;
                                    case 7:
                                        /// 共享文件文件夹
                                        ShareFileFolder shareFileFolder = null;
                                        if (GroupChangeLogItem.ChangeType == 3) //删除
                                        {
                                            shareFileFolder = shareFileFolderBLL.GetFolderByGroupIDAndFolderId(GroupChangeLogItem.GroupID, GroupChangeLogItem.ObjectID);
                                            if (shareFileFolder == null)
                                            {
                                                shareFileFolder = new ShareFileFolder();
                                                shareFileFolder.GroupIdInt = GroupChangeLogItem.GroupID;
                                                shareFileFolder.FolderId = GroupChangeLogItem.ObjectID;
                                            }
                                            shareFileFolder.Deleted = "Del";
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(GroupChangeLogItem.KeepData))
                                            {
                                                List<ShareFileFolder> dataList = teamworkSyn.GetShareFileFolder(GroupChangeLogItem.ObjectID, GroupChangeLogItem.GroupID);
                                                // Only the first folder in the returned list is
                                                // used; an empty list gives null, which still goes
                                                // to the BLL.
                                                shareFileFolder = dataList.Count > 0 ? dataList[0] : null;
                                            }
                                            else
                                            {
                                                shareFileFolder = Serializable.XmlDeserialize<ShareFileFolder>(GroupChangeLogItem.KeepData);
                                            }
                                        }
                                        shareFileFolderBLL.Synchronize(shareFileFolder, GroupChangeLogItem.ChangeType);
                                        if (shareFileFolder != null)
                                        {
                                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = shareFileFolder });
                                        }
                                        break;
                                    case 5:
                                        /// 群组信息
                                        GroupInfo groupInfo = null;
                                        if (GroupChangeLogItem.ChangeType == 3) //删除
                                        {
                                            // The group is looked up by its int id; the first
                                            // match is marked deleted, or a stub is built when the
                                            // group is not stored locally.
                                            List<GroupInfo> groupInfoList = groupInfoBll.getGroupListByGroupID(GroupChangeLogItem.GroupID);
                                            if (groupInfoList.Count > 0) { groupInfo = groupInfoList[0]; }
                                            if (groupInfo == null)
                                            {
                                                groupInfo = new GroupInfo();
                                                groupInfo.GroupIdInt = GroupChangeLogItem.GroupID;
                                            }
                                            groupInfo.Deleted = "Del";
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(GroupChangeLogItem.KeepData))
                                            {
                                                groupInfo = teamworkSyn.GetGroupInfo(GroupChangeLogItem.GroupID);
                                            }
                                            else
                                            {
                                                groupInfo = Serializable.XmlDeserialize<GroupInfo>(GroupChangeLogItem.KeepData);
                                            }


                                            // Manager ids already stored locally replace those in
                                            // the downloaded info, so a local list takes
                                            // precedence over the server's.
                                            List<GroupInfo> groupInfoForupdateList = groupInfoBll.getGroupListByGroupID(GroupChangeLogItem.GroupID);
                                            GroupInfo groupInfoForupdate = null;
                                            if (groupInfoForupdateList.Count > 0)
                                            {
                                                groupInfoForupdate = groupInfoForupdateList[0];
                                            }
                                            if (groupInfoForupdate != null && groupInfo != null)
                                            {
                                                groupInfo.ManagerIds = groupInfoForupdate.ManagerIds;
                                            }

                                            if (groupInfo != null)
                                            {
                                                // Only when no manager ids are known are they
                                                // fetched as a comma-separated list. Empty parts,
                                                // parts that do not parse and zeros are dropped. For
                                                // example, "12,,x,7,0" gives [12, 7], because
                                                // TryParse leaves value at 0 for "x".
                                                if (groupInfo.ManagerIds == null || groupInfo.ManagerIds.Length == 0)
                                                {
                                                    string managerIds = teamworkSyn.GetGroupManagersId(groupInfo.GroupIdInt);
                                                    if (!string.IsNullOrEmpty(managerIds))
                                                    {
                                                        string[] strL = managerIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                                        int value = 0;
                                                        List<int> li = new List<int>();
                                                        foreach (string l in strL)
                                                        {
                                                            int.TryParse(l, out value);
                                                            if (value != 0)
                                                                li.Add(value);
                                                        }
                                                        groupInfo.ManagerIds = li.ToArray();
                                                    }
                                                }
                                            }

                                        }
                                        groupInfoBll.Synchronize(groupInfo, GroupChangeLogItem.ChangeType);
                                        if (groupInfo != null)
                                        {
                                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = groupInfo });
                                        }
                                        break;
                                    // Type 6, and any type not listed, changes nothing locally,
                                    // but the saved version still moves past that log.
                                    case 6:
                                        break;
                                }
                                // The version is saved after each entry, so a failure in the
                                // middle of a batch resumes after the last applied log instead of
                                // at the start of the batch.
                                Setting.TeamWorkGroupChangeLogVersion = GroupChangeLogItem.Version;
                            }
                            // A successful batch resets the retry counter and fetches the next
                            // batch.
                            groupFailedCount = 0;
                            continue;
                        }

                        break;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            string sessionId = SynchronizeProcess.SignIn(UserContext.Current.Username, UserContext.Current.Password);
                            if (!string.IsNullOrEmpty(sessionId))
                                UserContext.SessionId = sessionId.Substring(0, 36);
                        }
                        catch (System.Net.WebException ew)
                        {
                            System.Threading.Thread.Sleep(30000);
                        }
                        if (groupFailedCount < 3)
                        {
                            switch (groupFailedCount)
                            {
                                case 0:
                                    System.Threading.Thread.Sleep(5000);
                                    break;
                                case 1:
                                    System.Threading.Thread.Sleep(10000);
                                    break;
                                case 2:
                                    System.Threading.Thread.Sleep(30000);
                                    break;
                            }
                            groupFailedCount++;
                            continue;
                        }
                        // The retry ladder matches the upload phase. Here Retry fetches again from
                        // the saved version, while Skip leaves the team-group phase for this pass
                        // and moves on to the user-data logs.
                        groupFailedCount = 0;
                        SynchronizeErrorEventArgs args = new SynchronizeErrorEventArgs(SynchronizeDirection.Download, ex);
                        OnSynchronizeError(args);
                        if (args.Next == SynchronizeErrorNext.Retry) // Retry
                        {
                            continue;
                        }
                        else if (args.Next == SynchronizeErrorNext.Skip) // Skip this but continue for next
                        {
                            break;
                        }
                        else if (args.Next == SynchronizeErrorNext.Cancel) // Cancel all
                        {
                            Status = SynchronizeStatus.Error;
                            Thread.Sleep(System.Threading.Timeout.Infinite);
                        }
                    }
                }
                // User-data phase. It fetches the logs after Setting.UserDataChangeLogVersion and
                // applies them in version order. It repeats page by page until the server returns
                // no logs.
                while (true)
                {
                    try
                    {
                        #region 获取数据
                        UserDataChangeLog[] userDataChangeLogs = new UserDataChangeLog[] { };
                        int count = 0;
                        // problemB is above 0 only right after a failed attempt, so a retry asks
                        // for a page of 20 logs instead of 1000. A successful fetch resets
                        // problemB, and the next page goes back to 1000.
                        if (problemB > 0)
                        {
                            userDataChangeLogs = SynchronizeProcess.GetUserDataChangeLogs(UserContext.SessionId, Setting.UserDataChangeLogVersion, 20, out count);
                        }
                        else
                        {
                            userDataChangeLogs = SynchronizeProcess.GetUserDataChangeLogs(UserContext.SessionId, Setting.UserDataChangeLogVersion, 1000, out count);
                        }

                        // count is the number of logs still waiting on the server, returned
                        // through the out parameter. problemCount keeps the largest count seen in
                        // this pass, so the percentage grows as later pages report fewer. For
                        // example, with 2500 waiting at first and 1500 later, the text reads
                        // 40.00%.
                        if (problemCount <= 0 || problemCount < count)
                        {
                            problemCount = count;
                        }
                        OnItemSynchronizingNum(new SynchronizingNumEventArgs(SynchronizeDirection.Download, GetPercentStr(problemCount, count), SynchronizeType.UserData));
                        problemB = 0;
                        #endregion

                        #region 同步数据
                        if (userDataChangeLogs.Length > 0)
                        {
                            List<UserDataChangeLog> userDataChangeLogList = new List<UserDataChangeLog>();
                            userDataChangeLogList.AddRange(userDataChangeLogs);
                            try
                            {
                                userDataChangeLogList.Sort(delegate(UserDataChangeLog x, UserDataChangeLog y)
                                { return x.Version.CompareTo(y.Version); });
                            }
                            catch (Exception) { }
                            foreach (UserDataChangeLog userDataChangeLog in userDataChangeLogList)
                            {
                                // count-- passes the value before it is decremented, so each log
                                // shows the progress before that log. With problemCount 200 and
                                // count 50, the first log shows 75.00% and the next shows 75.50%.
                                OnItemSynchronizingNum(new SynchronizingNumEventArgs(SynchronizeDirection.Download, GetPercentStr(problemCount, count--), SynchronizeType.UserData));
                                OnItemSynchronizing(new ItemSynchronizingEventArgs(SynchronizeDirection.Download));
                                switch (userDataChangeLog.DataType)
                                {
                                    case DataType.Bibliography:
                                        BibliographyBLL.SynchronizeBibliography_New(userDataChangeLog);
                                        break;
                                    case DataType.Note:
                                        Ixririo.EvleVo.Model.Note noteItem = null;
                                        // For a Delete, noteItem stays null and
                                        // NoteBLL.Synchronize receives only the id and the
                                        // operation.
                                        if (userDataChangeLog.Operation != ChangeOperationType.Delete)
                                        {
                                            if (!string.IsNullOrEmpty(userDataChangeLog.AdditionalData))
                                            {
                                                // When the log carries the note as XML, the note is
                                                // read from that XML; otherwise GetNote fetches it
                                                // from the server. The reader refuses DTDs and has
                                                // no resolver, so no external resources are loaded
                                                // while parsing.
                                                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Ixririo.EvleVo.Model.Note));
                                                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(userDataChangeLog.AdditionalData)))
                                                {
                                                    ms.Position = 0;
                                                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(ms, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
                                                    {
                                                        noteItem = serializer.Deserialize(reader) as Ixririo.EvleVo.Model.Note;
                                                    }
                                                }
                                                // For PDF notes, AttachInfo arrives as base64 text
                                                // stored as bytes and is turned back into binary
                                                // data here. Content that is not empty then goes
                                                // through NoteContentProcess before the note is
                                                // stored.
                                                if (noteItem.IsPDFNote && noteItem.AttachInfo != null && noteItem.AttachInfo.Length > 0)
                                                {
                                                    noteItem.AttachInfo = Convert.FromBase64String(Encoding.ASCII.GetString(noteItem.AttachInfo));
                                                }
                                                if (!string.IsNullOrEmpty(noteItem.Content))
                                                {
                                                    SynchronizeProcess.NoteContentProcess(noteItem);
                                                }

                                            }
                                            else
                                            {
                                                noteItem = SynchronizeProcess.GetNote(UserContext.SessionId, userDataChangeLog.DataId1);
                                            }
                                        }

                                        NoteBLL.Synchronize(userDataChangeLog.DataId1, noteItem, userDataChangeLog.Operation);
                                        break;
                                    case DataType.Attachment:
                                        Ixririo.EvleVo.Model.Attachment attachmentItem = null;
                                        if (userDataChangeLog.Operation != ChangeOperationType.Delete)
                                        {
                                            // Same choice as for notes: the attachment is read
                                            // from inline XML when present and fetched by id
                                            // otherwise; a Delete leaves it null.
                                            if (!string.IsNullOrEmpty(userDataChangeLog.AdditionalData))
                                            {
                                                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Ixririo.EvleVo.Model.Attachment));
                                                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(userDataChangeLog.AdditionalData)))
                                                {
                                                    ms.Position = 0;
                                                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(ms, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
                                                    {
                                                        attachmentItem = serializer.Deserialize(reader) as Ixririo.EvleVo.Model.Attachment;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                attachmentItem = SynchronizeProcess.GetAttachment(UserContext.SessionId, userDataChangeLog.DataId1);
                                            }
                                        }
                                        AttachmentBLL.Synchronize(userDataChangeLog.DataId1, attachmentItem, userDataChangeLog.Operation);
                                        break;
                                    case DataType.Folder:
                                        // FolderBLL.Synchronize applies the log and returns the
                                        // changed folder or null. Each non-null result appends a
                                        // line with the folder's name, id and operation to
                                        // FolderLog.txt in the user's personal folder before the
                                        // event is raised.
                                        Ixririo.EvleVo.Model.Folder folderItem = FolderBLL.Synchronize(userDataChangeLog);
                                        if (folderItem != null)
                                        {
                                            File.AppendAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "FolderLog.txt"), string.Format
                                                ("文件夹同步流程，及时刷新文件夹树形结果   {0},{1}      操作类型是{2}\r\n", folderItem.Name, folderItem.FolderId, userDataChangeLog.Operation.ToString()));
                                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = folderItem });
                                        }
                                        break;
                                    case DataType.BibXFolder:
                                        BibliographyBLL.SynchronizeFolderXBib_New(userDataChangeLog);
                                        break;
                                    case DataType.KnowledgeCardFolder:
                                        KnowledgeCardFolder kcFolder = knowledgeCardFolderBLL.SynchronizeKnowledgeCardFolder(userDataChangeLog);
                                        if (kcFolder != null)
                                        {
                                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = kcFolder });
                                        }
                                        break;
                                    case DataType.KnowledgeCard:
                                        // A null card result deletes the local card file stored
                                        // under DataId1.
                                        KnowledgeCard kcCard = knowledgeCardBLL.SynchronizeKnowledgeCard(userDataChangeLog);
                                        if (kcCard != null)
                                        {
                                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = kcCard });
                                        }
                                        else
                                        {
                                            knowledgeCardBLL.DeleteCardFile(userDataChangeLog.DataId1);
                                        }
                                        break;
                                    #region 任务订阅
                                    case DataType.Alert:
                                        // The event rule depends on the operation. On Delete, an
                                        // event is raised only when the BLL returns null: it
                                        // carries a stub with the id from DataId1, the group from
                                        // DataId2 and the "Del" mark, and a non-null result raises
                                        // nothing. Other operations raise the event for a non-null
                                        // result with the mark cleared.
                                        Alert alert = alertBll.SynchronizeAlter(userDataChangeLog);
                                        if (userDataChangeLog.Operation == ChangeOperationType.Delete)
                                        {
                                            if (alert == null)
                                            {
                                                alert = new Alert();
                                                alert.AlertId = userDataChangeLog.DataId1;
                                                ItemSynchronizedEventArgs ASDE = new ItemSynchronizedEventArgs(SynchronizeDirection.Download);
                                                alert.IsDeleted = "Del";
                                                alert.GroupId = userDataChangeLog.DataId2;
                                                ASDE.Item = alert;
                                                OnItemSynchronized(ASDE);
                                            }
                                        }
                                        else
                                        {
                                            if (alert != null)
                                            {
                                                ItemSynchronizedEventArgs ASD = new ItemSynchronizedEventArgs(SynchronizeDirection.Download);
                                                alert.IsDeleted = "";
                                                ASD.Item = alert;
                                                OnItemSynchronized(ASD);
                                            }
                                        }
                                        break;
                                    case DataType.AlertGroup:
                                        // Same rule as for alerts: on Delete a stub carries
                                        // DataId1 as its id and DataId2 as its parent group.
                                        AlertGroup alterGroup = alertGroupBll.SynchronizeAlterGroup(userDataChangeLog);
                                        if (userDataChangeLog.Operation == ChangeOperationType.Delete)
                                        {
                                            if (alterGroup == null)
                                            {
                                                alterGroup = new AlertGroup();
                                                alterGroup.GroupId = userDataChangeLog.DataId1;
                                                alterGroup.IsDelete = "Del";
                                                alterGroup.ParentGroupId = userDataChangeLog.DataId2;
                                                OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = alterGroup });
                                            }
                                        }
                                        else
                                        {
                                            if (alterGroup != null)
                                            {
                                                ItemSynchronizedEventArgs ASDE = new ItemSynchronizedEventArgs(SynchronizeDirection.Download);
                                                alterGroup.IsDelete = "";
                                                ASDE.Item = alterGroup;
                                                OnItemSynchronized(ASDE);
                                            }
                                        }
                                        break;
                                    #endregion
                                    #region RSS定阅 导出
                                    case DataType.RssSource:
                                        // RSS logs follow the opposite rule on Delete: the event
                                        // is raised only for a non-null result, flagged as
                                        // Deleted.
                                        Model.RSSSource rssSource = RSSSourceSynBLL.SynchronizeRSSSource(userDataChangeLog);
                                        if (userDataChangeLog.Operation == ChangeOperationType.Delete)
                                        {

                                            if (rssSource != null)
                                            {
                                                ItemSynchronizedEventArgs ASDE = new ItemSynchronizedEventArgs(SynchronizeDirection.Download);
                                                rssSource.Deleted = true;
                                                ASDE.Item = rssSource;
                                                OnItemSynchronized(ASDE);
                                            }

                                        }
                                        else
                                        {
                                            if (rssSource != null)
                                            {
                                                OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = rssSource });
                                            }
                                        }
                                        break;
                                    case DataType.RssSourceType:
                                        Model.RSSSourceType rssSourceType = RSSSourceSynBLL.SynchronizeRSSSourceType(userDataChangeLog);
                                        if (userDataChangeLog.Operation == ChangeOperationType.Delete)
                                        {

                                            if (rssSourceType != null)
                                            {
                                                ItemSynchronizedEventArgs ASD = new ItemSynchronizedEventArgs(SynchronizeDirection.Download);
                                                rssSourceType.Deleted = true;
                                                ASD.Item = rssSourceType;
                                                OnItemSynchronized(ASD);
                                            }

                                        }
                                        else
                                        {
                                            if (rssSourceType != null)
                                            {
                                                OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = rssSourceType });
                                            }
                                        }
                                        break;
                                    #endregion
                                    case DataType.Template:
                                        // Template logs are applied without raising an event.
                                        TemplateBLL.SynchronizeTemplate(userDataChangeLog);
                                        break;
                                }
                                // The version is saved after each log, as in the team-group phase.
                                Setting.UserDataChangeLogVersion = userDataChangeLog.Version;
                            }
                            // One extra event with no Item follows each page, and then the next
                            // page is fetched.
                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download));
                            continue;
                        }
                        #endregion
                        break;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            string sessionId = SynchronizeProcess.SignIn(UserContext.Current.Username, UserContext.Current.Password);
                            if (!string.IsNullOrEmpty(sessionId))
                                UserContext.SessionId = sessionId.Substring(0, 36);
                        }
                        catch (System.Net.WebException ew)
                        {
                            System.Threading.Thread.Sleep(30000);
                        }
                        if (problemB < 3)
                        {
                            switch (problemB)
                            {
                                case 0:
                                    System.Threading.Thread.Sleep(5000);
                                    break;
                                case 1:
                                    System.Threading.Thread.Sleep(10000);
                                    break;
                                case 2:
                                    System.Threading.Thread.Sleep(30000);
                                    break;
                            }
                            problemB++;
                            continue;
                        }
                        // The fourth failure in a row resets problemB, so a Retry chosen by the
                        // handler asks for 1000 logs again. Skip ends the user-data phase for this
                        // pass.
                        problemB = 0;
                        SynchronizeErrorEventArgs args = new SynchronizeErrorEventArgs(SynchronizeDirection.Download, ex);
                        OnSynchronizeError(args);
                        if (args.Next == SynchronizeErrorNext.Retry) // Retry
                        {
                            continue;
                        }
                        else if (args.Next == SynchronizeErrorNext.Skip) // Skip this but continue for next
                        {
                            break;
                        }
                        else if (args.Next == SynchronizeErrorNext.Cancel) // Cancel all
                        {
                            Status = SynchronizeStatus.Error;
                            Thread.Sleep(System.Threading.Timeout.Infinite);
                        }
                    }
                }
                // Set only after both download phases have finished or been skipped.
                Download = true;
                #region 弹出升级成功提示框
                if (IsShowInformation)
                {
                    ShowNotify("数据更新", "题录更新完毕，可以进行校对工作。");
                }
                IsShowInformation = false;
                #endregion
                // The only point where a stop request is honoured, after both directions have run
                // for this pass.
                if (Status == SynchronizeStatus.StopRequested)
                    break;
                // Two-minute pause between passes; Configuration.Synchronize.Available is checked
                // again after it.
                Thread.Sleep(120 * 1000);
                #endregion //To Client
            }
            // Reached when Available turns false or a stop request is honoured; it is not reached
            // after Cancel, because that parks the thread.
            Status = SynchronizeStatus.Stopped;
        }

        #region 组找回
        /// <summary>
        /// 组找回流程
        /// </summary>
        /// <param name="group">待找回的组</param>
        private static void RecoverGroup(Group group)
        {
            // Rebuilds a locally stored group on the team-work server. The group info goes first,
            // because its returned int id is needed by every later step. The members follow, then
            // the share folders, which fill folderIdDic, and last the folder-bibliography links,
            // which depend on folderIdDic. Type, state and authentication are always sent as 1.
            int groupId = -1;
            #region 找回组信息
            GroupInfo groupInfo = new GroupInfo();
            groupInfo.GroupId = group.GroupId;
            groupInfo.Name = group.Name;
            groupInfo.Description = group.Description;
            groupInfo.Affiche = group.Affiche;
            groupInfo.Type = 1; //企业类型
            groupInfo.GroupState = 1;
            groupInfo.IdentityAuthentication = 1;
            // 创建者Id
            User groupOwner;
            // When the current user owns the group, the owner's int id comes from the user
            // context. Otherwise it is looked up on the server, and UserId stays unset if that
            // lookup returns null.
            if (EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId == group.UserId)
            {
                groupInfo.UserId = EvleVo.KMS.Clients.Configuration.UserContext.Current.UserIdInt;
            }
            else
            {
                groupOwner = SynchronizeProcess.GetUserBaseMessage(EvleVo.KMS.Clients.Configuration.UserContext.SessionId, group.UserId);
                if (groupOwner != null)
                {
                    groupInfo.UserId = groupOwner.UserIdInt;
                }
            }
            groupInfo.DateCreate = Convert.ToDateTime(group.DateCreated.ToString());
            groupInfo.LastUpdate = Convert.ToDateTime(group.LastUpdate.ToString());
            groupInfo.Language = "zh-cn";
            // The returned value is used as the server's int id for the group in every later call.
            groupId = teamworkSyn.UpdateGroupInfo(groupInfo);
            #endregion

            #region 找回组成员
            string memberRole = "GroupMember";
            GroupXUserRoleBLL groupXUserRoleBLL = new GroupXUserRoleBLL();
            List<GroupXUserRole> groupXUserRole = groupXUserRoleBLL.GetItemByGroupIdAndUserId(group.GroupId);
            // 如果服务器上没有任何团队成员记录，则将当前组创建者添加为团队成员
            if (groupXUserRole == null || groupXUserRole.Count == 0)
            {
                groupXUserRole = new List<GroupXUserRole>();
                if (EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId == group.UserId)
                {
                    GroupXUserRole temp = new GroupXUserRole
                    {
                        UserId = EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId,
                        GroupId = group.GroupId,
                        UserRole = UserRole.Creator
                    };
                    groupXUserRole.Add(temp);
                }
            }

            // Local roles map to the server's role names: Creator becomes "GroupOwer", Manager
            // becomes "Administrator" and any other role becomes "GroupMember". Each member is
            // added under the server group id.
            foreach (GroupXUserRole gxuRole in groupXUserRole)
            {
                switch (gxuRole.UserRole)
                {
                    case UserRole.Creator:
                        memberRole = "GroupOwer";
                        break;
                    case UserRole.Manager:
                        memberRole = "Administrator";
                        break;
                    default:
                        memberRole = "GroupMember";
                        break;
                }
                teamworkSyn.AddGroupMember(gxuRole.UserId, groupId, memberRole);
            }
            #endregion

            #region 找回共享资料
            ShareFolderRecover(group.ShareFolderId, groupId);
            #endregion

            #region 找回共享基础资料
            // This group's share folder to bibliography links are read locally and grouped by
            // share folder. For example, the links (F1,B1), (F1,B2) and (F2,B3) give F1 → [B1, B2]
            // and F2 → [B3].
            RelationshipData<ShareFolderXBibliography> dao = RelationshipData<ShareFolderXBibliography>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
            // 在服务器上重组共享文件夹与题录关系
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(ShareFolderXBibliography), "GroupId", group.GroupId, MatchMode.Equals));
            List<ShareFolderXBibliography> shareBibRelationShip = dao.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            Dictionary<Guid, List<Guid>> dicBibsTemp = new Dictionary<Guid, List<Guid>>();
            foreach (ShareFolderXBibliography so in shareBibRelationShip)
            {
                if (dicBibsTemp.ContainsKey(so.ShareFolderId))
                {
                    dicBibsTemp[so.ShareFolderId].Add(so.BibliographyId);
                }
                else
                {
                    dicBibsTemp.Add(so.ShareFolderId, new List<Guid>());
                    dicBibsTemp[so.ShareFolderId].Add(so.BibliographyId);
                }
            }
            string[] addCustField, addCustItemId, deleteId;
            Dictionary<string, string> updateCustField, updateCustItem;
            // Only share folders that ShareFolderRecover has mapped to a server id get their
            // bibliographies sent, one batch per folder.
            foreach (Guid id in dicBibsTemp.Keys)
            {
                // 批量找回当前共享文件夹下的题录
                if (folderIdDic.ContainsKey(id))
                    ShareBibliographySyn.ShareBibProcess(dicBibsTemp[id].ToArray(), groupId, folderIdDic[id], out addCustField, out updateCustField, out addCustItemId, out deleteId, out updateCustItem);
            }
            #endregion
        }

        /// <summary>
        /// 找回共享文件夹
        /// </summary>
        /// <param name="shareFolderId"></param>
        /// <param name="groupId"></param>
        private static void ShareFolderRecover(Guid shareFolderId, int groupId)
        {
            // Uploads a share folder and then its children depth-first, so each child's parent
            // already has a server id in folderIdDic. For example, a root whose parent is not
            // mapped is sent with ParentId 0; if the server returns 15, its children are sent with
            // ParentId 15. A folder missing locally ends that branch, and the owner id is set only
            // when the current user owns the folder.
            ShareFolder shareFolderData = shareFolderBll.GetItemByItemId(shareFolderId);
            if (shareFolderData != null)
            {
                ShareBibFolder shareBibFolder = new ShareBibFolder();
                shareBibFolder.ShareFolderName = shareFolderData.ShareFolderName;
                shareBibFolder.DateCreated = shareFolderData.DateCreated;
                if (EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId == shareFolderData.UserId)
                {
                    shareBibFolder.UserId = EvleVo.KMS.Clients.Configuration.UserContext.Current.UserIdInt;
                }
                shareBibFolder.LastUpdate = shareFolderData.LastUpdate;
                shareBibFolder.Description = shareFolderData.Description;
                // 获取父文件夹Id
                if (folderIdDic.ContainsKey(shareFolderData.ParentId))
                {
                    parentId = folderIdDic[shareFolderData.ParentId];
                }
                else
                {
                    parentId = 0;
                }
                shareBibFolder.ParentId = parentId;
                shareBibFolder.GroupIdInt = groupId;
                parentId = teamworkSyn.UpdateShareBibFolder(shareBibFolder);
                // folderIdDic is static and never cleared. Recovering the same share folder again
                // in one process replaces its entry with the server id just created.
                folderIdDic[shareFolderId] = parentId;
                List<ShareFolder> shareFolderList = shareFolderBll.GetChildren(shareFolderId);
                if (shareFolderList != null && shareFolderList.Count > 0)
                {
                    foreach (ShareFolder sFolder in shareFolderList)
                    {
                        ShareFolderRecover(sFolder.ShareFolderId, groupId);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Applies a server folder locally after its ancestors, fetching each parent from the
        /// server until it reaches a folder with an empty ParentId. With no pending local entry,
        /// the folder is applied and announced. A pending entry that is not newer-than-server
        /// Update or Delete, such as an Insert, leaves the folder untouched.
        /// </summary>
        private static void DownloadFolderWithParent(Ixririo.EvleVo.Model.Folder folder)
        {
            if (folder.ParentId != Guid.Empty)
            {
                DownloadFolderWithParent(SynchronizeProcess.GetFolder(UserContext.SessionId, folder.ParentId));
            }
            Model.Synchronization synchronization = GetLastSynchronization(ItemType.Folder, folder.FolderId);
            if (synchronization != null)
            {
                // A pending local update that is older than the server's change raises a conflict.
                // Only the DownloadData choice applies the server copy and drops the local entry. Any
                // other choice leaves both untouched.
                if (synchronization.OperationType == OperationType.Update && folder.LastUpdate > synchronization.DateCreated)
                {
                    ItemConflictedEventArgs conflictArgs = new ItemConflictedEventArgs(SynchronizeDirection.Download, FolderBLL.GetFolder(synchronization.ItemId), folder, OperationType.Update);
                    OnItemConflicted(conflictArgs);
                    if (conflictArgs.Process == ConflictProcessing.DownloadData) // Download first then remove local
                    {
                        FolderBLL.Synchronize(folder);
                        Remove(synchronization.SynchronizationId);
                        OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = folder });
                    }
                }
                else if (synchronization.OperationType == OperationType.Delete && folder.LastUpdate > synchronization.DateCreated)
                {
                    ItemConflictedEventArgs conflictArgs = new ItemConflictedEventArgs(SynchronizeDirection.Download, null, folder, OperationType.Delete);
                    OnItemConflicted(conflictArgs);
                    if (conflictArgs.Process == ConflictProcessing.DownloadData) // Download first then remove local
                    {
                        FolderBLL.Synchronize(folder);
                        Remove(synchronization.SynchronizationId);
                        OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = folder });
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                FolderBLL.Synchronize(folder);
                OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = folder });
            }
        }

        /// <summary>
        /// Walks up through parents in the same way for share folders, looking up each parent with
        /// the child's GroupId. A null folder ends the walk, and there is no conflict check, so the
        /// server copy is always applied.
        /// </summary>
        private static void DownloadShareFolderWithParent(Ixririo.EvleVo.Model.ShareFolder shareFolder)
        {
            if (shareFolder != null)
            {
                if (shareFolder.ParentId != Guid.Empty)
                {
                    DownloadShareFolderWithParent(SynchronizeProcess.GetShareFolder(UserContext.SessionId, shareFolder.ParentId, shareFolder.GroupId));
                }
                ShareFolderBLL.Synchronize(shareFolder);
                OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = shareFolder });
            }
        }

        /// <summary>
        /// Sends the chain from the root down: for A containing B containing C, uploading C sends
        /// A, then B, then C. Ancestors are sent every time, even if an earlier entry already sent
        /// them. A parent missing locally ends the walk at that level.
        /// </summary>
        private static void UploadFolderWithParent(Ixririo.EvleVo.Model.Folder folder)
        {
            if (folder == null)
            {
                return;
            }
            if (folder.ParentId != Guid.Empty)
            {
                UploadFolderWithParent(FolderBLL.GetFolder(folder.ParentId));
            }
            SynchronizeProcess.UpdateFolder(UserContext.SessionId, folder);
        }

        /// <summary>
        /// Loads the note, fills its Content and sends it. A note missing locally sends nothing,
        /// and the caller still removes the queue entry.
        /// </summary>
        private static void SynchronizeUploadNote(Model.Synchronization synchronization)
        {
            Ixririo.EvleVo.Model.Note note = NoteBLL.GetNote(synchronization.ItemId);
            GetNoteContent(ref note);
            if (note != null)
            {
                SynchronizeProcess.UpdateNote(UserContext.SessionId, note);
            }
        }

        /// <summary>
        /// PDF notes are sent with the literal Content "pdf" instead of file data. Other notes read
        /// NoteId plus ".nf" from the user's note folder. The first 4096 bytes are decoded as UTF-8
        /// and the rest is appended as base64, so a 5000-byte file gives 4096 bytes of text plus
        /// 1208 base64 characters. The file must hold at least 4096 bytes, since Array.Copy throws
        /// on a shorter one and the upload loop then excludes the entry. A missing file leaves
        /// Content as loaded.
        /// </summary>
        private static void GetNoteContent(ref Ixririo.EvleVo.Model.Note itemNote)
        {
            if (itemNote == null)
            {
                return;
            }
            if (itemNote.IsPDFNote)
            {
                itemNote.Content = "pdf";
                return;
            }
            string retVal = Path.Combine(ConfigurationTools.GetUserNoteData(UserContext.Current.UserId), itemNote.NoteId + ".nf");
            if (File.Exists(retVal))
            {
                byte[] noteContent = File.ReadAllBytes(retVal);
                byte[] atts = new byte[4096];
                Array.Copy(noteContent, atts, 4096);
                itemNote.Content = Encoding.UTF8.GetString(atts) + Convert.ToBase64String(noteContent, 4096, noteContent.Length - 4096);
            }
        }

        /// <summary>
        /// Share-folder version of UploadFolderWithParent: it sends parents from the root down,
        /// each with its own GroupId.
        /// </summary>
        private static void UploadShareFolderWithParent(Ixririo.EvleVo.Model.ShareFolder shareFolder)
        {
            if (shareFolder.ParentId != Guid.Empty)
            {
                UploadShareFolderWithParent(ShareFolderBLL.GetItemByItemId(shareFolder.ParentId));
            }
            SynchronizeProcess.UpdateShareFolder(UserContext.SessionId, shareFolder, shareFolder.GroupId);
        }

        /// <summary>
        /// Deletes one queue entry by its id; it is called after an entry has been handled and when
        /// a conflict is resolved in favour of the server.
        /// </summary>
        private static void Remove(Guid synchronizationId)
        {
            SynchronizationDAL.Delete(synchronizationId);
        }

        /// <summary>
        /// Turns the waiting count into a percentage done, with two decimals. count is the total
        /// and SurplusNum is what is left. A value left that is larger than the total is clamped,
        /// which gives 0, and a result of 0 or a total of 0 returns just "%". Examples: 200 total
        /// with 50 left gives "75.00"; 8 with 7 left gives "12.50"; 200 with 199 left gives "0.50";
        /// nothing left gives "100".
        /// </summary>
        private static string GetPercentStr(int count, int SurplusNum)
        {
            if (count == 0)
            {
                return "%";
            }
            if (count < SurplusNum)
            {
                count = SurplusNum;
            }
            float percentNum = (float)((count - SurplusNum) * 100) / count;
            if (percentNum == 0)
            {
                return "%";
            }
            // The "###.##" format drops a leading zero and trailing decimal zeros, so the steps
            // below restore them. A leading point gets a "0" in front, a whole number under 100
            // gets ".00", and a single decimal digit gets a second "0"; the result is then wrapped
            // in the fixed label with a trailing %.
            string percentStr = percentNum.ToString("###.##");
            if (percentStr.StartsWith("."))
            {
                percentStr = "0" + percentStr;
            }
            if (!percentStr.Contains(".") && percentStr.Length < 3)
            {
                percentStr = percentStr + ".00";
            }
            if (regexData.IsMatch(percentStr))
            {
                percentStr = percentStr + "0";
            }
            return string.Format("同步百分比：{0}%", percentStr);
        }

        /// <summary>
        /// Reads every queue entry with no filter, sorted by DateCreated; the upload phase calls
        /// this at the start of each round.
        /// </summary>
        private static List<Model.Synchronization> GetFirstUnSynchronized()
        {
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Model.Synchronization), "DateCreated"));
            return SynchronizationDAL.SelectItemSetByQueryTerms(new QueryTerms(), sortOrder);
        }

        /// <summary>
        /// Returns the first match in ascending DateCreated order, which is the oldest queued entry
        /// for that type and id, or null when nothing is queued for it.
        /// </summary>
        private static Model.Synchronization GetLastSynchronization(ItemType itemType, Guid itemId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Model.Synchronization), "ItemType", itemType, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Model.Synchronization), "ItemId", itemId, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Model.Synchronization), "DateCreated", SortDirection.Ascending));
            List<Model.Synchronization> sis = SynchronizationDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
            if (sis.Count > 0)
            {
                return sis[0];
            }
            return null;
        }

        /// <summary>
        /// Runs the same query as GetLastSynchronization but is public, so other code can ask
        /// whether an item still has a pending change, as IsTongBuWanCheng does.
        /// </summary>
        public static Model.Synchronization GetSynchronization(ItemType itemType, Guid itemId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Model.Synchronization), "ItemType", itemType, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Model.Synchronization), "ItemId", itemId, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Model.Synchronization), "DateCreated", SortDirection.Ascending));
            List<Model.Synchronization> sis = SynchronizationDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
            if (sis.Count > 0)
            {
                return sis[0];
            }
            return null;
        }
        #region 暂时没有用到的函数
        /// <summary>
        /// Replays one group's change logs from Setting.GroupChangeLogMinVersion up to the version
        /// of the given log, in version order. It fetches again after each batch, and when the
        /// server returns none it resets the minimum version to 0. The minimum moves forward after
        /// each applied log. A GroupXUser delete of the current user calls this method again for
        /// that log before the membership change is applied locally.
        /// </summary>
        private static void GroupXUserRoleProcess(GroupChangeLog changeLog)
        {
            int i = 0;
            while (true)
            {
                try
                {
                    GroupChangeLog[] groupChangeLogs = SynchronizeProcess.GetGroupChangeLogsByGroupId(UserContext.SessionId, changeLog.GroupId, Setting.GroupChangeLogMinVersion, changeLog.Version);
                    if (groupChangeLogs == null || groupChangeLogs.Length <= 0)
                    {
                        Setting.GroupChangeLogMinVersion = 0;
                        break;
                    }
                    List<GroupChangeLog> groupChangeLogList = new List<GroupChangeLog>();
                    groupChangeLogList.AddRange(groupChangeLogs);
                    try
                    {
                        groupChangeLogList.Sort(delegate(GroupChangeLog x, GroupChangeLog y)
                        { return x.Version.CompareTo(y.Version); });
                    }
                    catch { }
                    foreach (GroupChangeLog groupChangeLog in groupChangeLogList)
                    {
                        OnItemSynchronizing(new ItemSynchronizingEventArgs(SynchronizeDirection.Download));
                        switch (groupChangeLog.ObjectType)
                        {
                            case ObjectType.Bibliography:
                                BibliographyBLL.SynchronizeShareBib(groupChangeLog.ObjectId, groupChangeLog.GroupId, groupChangeLog.ChangeType);
                                break;
                            case ObjectType.ShareFolderXBibliography:
                                // KeepData holds the folder id as Guid text; text that does not
                                // parse leaves Guid.Empty, and the link is then not applied.
                                Guid folderId = Guid.Empty;
                                try
                                {
                                    if (!string.IsNullOrEmpty(groupChangeLog.KeepData))
                                    {
                                        folderId = new Guid(groupChangeLog.KeepData);
                                    }
                                }
                                catch { }
                                if (folderId != Guid.Empty)
                                    BibliographyBLL.SynchronizeShareFolderXBib(groupChangeLog.ObjectId, folderId, groupChangeLog.GroupId, groupChangeLog.ChangeType);
                                break;
                            case ObjectType.GroupXUser:
                                //删除用户，但是在装填服务器在线的情况下，对用户进行信息同步
                                if (groupChangeLog.ChangeType == ChangeType.Delete && groupChangeLog.ObjectId == UserContext.Current.UserId)
                                {
                                    GroupXUserRoleProcess(groupChangeLog);
                                }
                                GroupXUserRoleBLL.SynchronizeGroupXUserRole(groupChangeLog.GroupId, groupChangeLog.ObjectId, groupChangeLog.KeepData, groupChangeLog.ChangeType);
                                break;
                            case ObjectType.ShareFolder:
                                ShareFolder sf = null;
                                sf = ShareFolderBLL.Synchronize(groupChangeLog.ObjectId, groupChangeLog.GroupId, groupChangeLog.KeepData, groupChangeLog.ChangeType);
                                if (sf != null)
                                {
                                    OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Download) { Item = sf });
                                }
                                break;
                        }
                        Setting.GroupChangeLogMinVersion = groupChangeLog.Version;
                    }
                }
                catch (Exception ex)
                {
                    // Uses the same 5, 10 and 30 second retry ladder but without a sign-in. Retry
                    // fetches again from the saved minimum version, and Skip leaves the method.
                    if (i < 3)
                    {
                        switch (i)
                        {
                            case 0:
                                Thread.Sleep(5000);
                                break;
                            case 1:
                                Thread.Sleep(10000);
                                break;
                            case 2:
                                Thread.Sleep(30000);
                                break;
                        }
                        i++;
                        continue;
                    }
                    i = 0;
                    SynchronizeErrorEventArgs args = new SynchronizeErrorEventArgs(SynchronizeDirection.Download, ex);
                    OnSynchronizeError(args);
                    if (args.Next == SynchronizeErrorNext.Retry) // Retry
                    {
                        continue;
                    }
                    else if (args.Next == SynchronizeErrorNext.Skip) // Skip this but continue for next
                    {
                        break;
                    }
                    else if (args.Next == SynchronizeErrorNext.Cancel) // Cancel all
                    {
                        Status = SynchronizeStatus.Error;
                        Thread.Sleep(System.Threading.Timeout.Infinite);
                    }
                }
            }
        }
        #endregion

        #endregion //Core Functions
        /// <summary>
        /// Records a local change in the queue. When an entry for the item already exists, only the
        /// first one has its operation replaced, and its DateCreated is kept, so the item keeps its
        /// place in the queue. For example, Insert then Delete leaves one Delete entry, so only the
        /// server delete is sent. A call with the same operation as the queued one changes nothing.
        /// </summary>
        public static void Synchronize(ItemType itemType, Guid itemId, OperationType operationType)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Model.Synchronization), "ItemId", itemId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Model.Synchronization), "ItemType", itemType.ToString(), MatchMode.Equals));
            List<Model.Synchronization> sis = SynchronizationDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (sis == null || sis.Count <= 0)
            {
                Model.Synchronization itemsi = new Model.Synchronization() { SynchronizationId = Guid.NewGuid(), ItemType = itemType, ItemId = itemId, OperationType = operationType, DateCreated = DateTime.Now };
                SynchronizationDAL.Insert(itemsi);
            }
            else
            {
                if (sis[0].OperationType != operationType)
                {
                    sis[0].OperationType = operationType;
                    SynchronizationDAL.Update(sis[0]);
                }
            }
        }
        /// <summary>
        /// 根据检索条件获取所有符合要求的数据 
        /// </summary>
        /// <returns></returns>
        public static List<Model.Synchronization> SelectItemSetByQueryTerms()
        {
            // Returns every queue entry, with no filter and an empty sort order.
            QueryTerms queryTerms = new QueryTerms();
            SortOrder sortOrder = new SortOrder();
            return SynchronizationDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder, null);
        }
    }
}
