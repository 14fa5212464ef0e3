/*
 * Downloads bibliography full-text files from the file-transfer service and registers them as
 * local attachments. Four entry points feed the private DownLoadFile(string, Guid, out string),
 * which POSTs a form request and writes the response body into the attachment folder: a perpetual
 * queue loop, a single-item thread, a batch over bibliographies lacking full text, and a
 * two-minute loop around that batch. After a successful download, the earlier local full text and
 * the new file are each recorded as attachments, the bibliography is updated in the store and the
 * cache, and UpdateBib is raised. Progress goes out through three static delegates whose events
 * combine handlers without locks. The static data-access fields take UserContext.Current.UserId
 * when the type initializes, so the user context must be set before first use.
 */
namespace EvleVo.KMS.Clients.Business
{
    using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
    using File = System.IO.File;
    using Application = EvleVo.KMS.Clients.Configuration.Application;
    using EvleVo.KMS.Clients;
    using EvleVo.KMS.Clients.Configuration;
    using EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Web;

    /// <summary>
    /// The DownLoad Class
    /// </summary>
    public class DownLoad
    {
        #region event
        /// <summary>
        /// Starts as an empty lambda, so invoking it needs no null check; handlers added through
        /// StartBackMission are combined onto this no-op.
        /// </summary>
        static StartBackMissionItemHandler StartBackMissionItem = (c, e) =>
        {

        };

        /// <summary>
        /// Raised after a download returns true, with the same args instance the start notification
        /// received.
        /// </summary>
        static CompleteBackMissionItemHandler complete = (c, e) =>
        {

        };

        /// <summary>
        /// Raised when a download returns false; also preset to a no-op so the code can invoke it
        /// directly.
        /// </summary>
        static UpdateBackMissinItemHandler update = (c, e) =>
        {

        };

        /// <summary>
        /// Unlike the three private delegates, this is a public field, so callers can overwrite or
        /// null it; that is why each call site checks it for null before invoking.
        /// </summary>
        public static UpdateBibliography UpdateBib = (c, e) =>
        {

        };

        /// <summary>
        /// Custom accessors update the private delegate without a lock, using a compare-and-swap
        /// retry loop.
        /// </summary>
        public static event StartBackMissionItemHandler StartBackMission
        {
            add
            {
                // Snapshot of the current delegate; every pass of the loop builds the combined
                // delegate from this snapshot.
                StartBackMissionItemHandler sendMessage = StartBackMissionItem;
                StartBackMissionItemHandler dispose;

                do
                {
                    dispose = sendMessage;
                    // The swap succeeds only if the field still holds the snapshot; if another
                    // thread changed it, the newer value is returned, the comparison below fails
                    // and the loop retries from it.
                    sendMessage = Interlocked.CompareExchange(ref StartBackMissionItem, dispose + value, dispose);

                } while (sendMessage != dispose);
            }

            // Same loop with delegate subtraction, which removes the last occurrence of value;
            // removing a handler that is not present leaves the list unchanged.
            remove
            {
                StartBackMissionItemHandler sendMessage = StartBackMissionItem;
                StartBackMissionItemHandler dispose;

                do
                {
                    dispose = sendMessage;
                    sendMessage = Interlocked.CompareExchange(ref StartBackMissionItem, dispose - value, dispose);

                } while (sendMessage != dispose);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as StartBackMission, applied to the completion
        /// delegate.
        /// </summary>
        public static event CompleteBackMissionItemHandler CompleteBackMission
        {
            add
            {
                CompleteBackMissionItemHandler sendMessage = complete;
                CompleteBackMissionItemHandler dispose;
                do
                {
                    dispose = sendMessage;
                    sendMessage = Interlocked.CompareExchange(ref complete, dispose + value, dispose);
                }
                while (sendMessage != dispose);
            }

            remove
            {
                CompleteBackMissionItemHandler sendMessage = complete;
                CompleteBackMissionItemHandler dispose;
                do
                {
                    dispose = sendMessage;
                    sendMessage = Interlocked.CompareExchange(ref complete, dispose - value, dispose);
                }
                while (sendMessage != dispose);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern, applied to the failure delegate.
        /// </summary>
        public static event UpdateBackMissinItemHandler UpdateBackMission
        {
            add
            {
                UpdateBackMissinItemHandler sendMessage = update;
                UpdateBackMissinItemHandler dispose;
                do
                {
                    dispose = sendMessage;
                    sendMessage = Interlocked.CompareExchange(ref update, dispose + value, dispose);
                }
                while (sendMessage != dispose);
            }

            remove
            {
                UpdateBackMissinItemHandler sendMessage = update;
                UpdateBackMissinItemHandler dispose;
                do
                {
                    dispose = sendMessage;
                    sendMessage = Interlocked.CompareExchange(ref update, dispose - value, dispose);
                }
                while (sendMessage != dispose);
            }
        }
        #endregion


        /// <summary>
        /// Read once at type initialization; later configuration changes are not picked up.
        /// </summary>
        private static string requestAddress = Application.ServiceUris.FileTransfer;
        private static AutoDownloadFileBLL autoDownloadFileBll = new AutoDownloadFileBLL();
        private static AttachmentBLL attachmentBll = new AttachmentBLL();
        private static BibliographyBLL bibliographyBll = new BibliographyBLL();
        /// <summary>
        /// Invoked with message, caption and an optional bibliography; when it is null, every tip
        /// is silently skipped.
        /// </summary>
        public static ShowTip ShowDownloadFile;
        /// <summary>
        /// Both DAL instances are bound to the user id current at type initialization, not at each
        /// call.
        /// </summary>
        private static PhysicalData<Bibliography> bibliographyDAL = PhysicalData<Bibliography>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<Ixririo.EvleVo.Model.Attachment> attachmentDAL = PhysicalData<Ixririo.EvleVo.Model.Attachment>.GetInstance(UserContext.Current.UserId);




        #region 下载方法

        /// <summary>
        /// 自动下行
        /// </summary>
        public static void DownLoadFile()
        {
            // Persists for the whole life of the loop thread, so a queue entry that failed once is
            // skipped on every later pass of this loop.
            List<AutoDownloadFile> errorFileList = new List<AutoDownloadFile>();
            // Never returns; the thread runs until the process ends.
            while (true)
            {
                try
                {
                    List<AutoDownloadFile> files = autoDownloadFileBll.GetDisportAutoDownFiles();
                    // Waits one minute when the queue is empty or every entry has already failed,
                    // e.g. 3 pending and 3 in errorFileList; the loop body then still runs.
                    if (files == null || files.Count <= 0 || files.Count == errorFileList.Count)
                        Thread.Sleep(60000);

                    string filePath;
                    foreach (var autoFile in files)
                    {
                        if (autoFile == null)
                            continue;

                        #region 避免下载文件重复问题
                        // Linear scan matching on AutoDownLoadFileId, which skips entries that
                        // failed earlier.
                        bool isDouble = false;
                        foreach (var errFile in errorFileList)
                        {
                            if (autoFile.AutoDownLoadFileId == errFile.AutoDownLoadFileId)
                            {
                                isDouble = true;
                                break;
                            }
                        }
                        if (isDouble)
                            continue;
                        #endregion

                        Bibliography bib = bibliographyBll.GetBibliographyByBibliograpyId(autoFile.BibliographyId, true);
                        // The bibliography no longer exists, so its queue entry is deleted and is
                        // not fetched again.
                        if (bib == null)
                        {
                            autoDownloadFileBll.DeleteAutoDownloadFile(autoFile.AutoDownLoadFileId);
                            continue;
                        }

                        // The same args object goes to the start notification and later to
                        // complete or update.
                        BackMissionEventArgs e = new BackMissionEventArgs() { Type = BackMissionType.DownloadFullText, Status = BackMissionStatus.Running };
                        e.Message = string.Format("题录名称:{0}", bib.Title);
                        StartBackMissionItem(null, e);

                        // Here bib.UserId is passed as is; the other two overloads fall back to
                        // the current user when it is empty.
                        if (DownLoadFile(autoFile.FileId.ToString(), bib.UserId, out filePath))
                        {
                            // Before the local full text is replaced, the previous file is
                            // registered as an attachment if it still exists on disk and no
                            // attachment with that address exists for this bibliography, so it
                            // stays listed.
                            if (!string.IsNullOrEmpty(bib.LocalFulltext) && attachmentBll.GetAttachmentsByAddressandType(AttachmentType.File, bib.LocalFulltext, autoFile.BibliographyId).Count <= 0 && File.Exists(bib.LocalFulltext))
                            {
                                FileInfo oldFile = new FileInfo(bib.LocalFulltext);

                                // Size is in whole kilobytes by integer division, e.g. 5000 bytes
                                // gives 4; Title is the file name with its extension text removed,
                                // e.g. "paper.pdf" gives "paper".
                                Ixririo.EvleVo.Model.Attachment attach = new Ixririo.EvleVo.Model.Attachment
                                {
                                    AttachmentId = Guid.NewGuid(),
                                    Address = bib.LocalFulltext,
                                    BibliographyId = autoFile.BibliographyId,
                                    DateCreated = DateTime.Now,
                                    LastUpdate = DateTime.Now,
                                    Size = (Int32)oldFile.Length / 1024,
                                    Title = string.IsNullOrEmpty(oldFile.Extension) ? oldFile.Name : oldFile.Name.Replace(oldFile.Extension, ""),
                                    Type = AttachmentType.File,
                                    Deleted = ItemDeleted.None
                                };
                                attachmentDAL.Insert(attach);
                            }

                            // filePath is the path the helper wrote to; the attachment lookup
                            // keeps a second run from adding a duplicate row for the same path.
                            if (File.Exists(filePath))
                            {
                                FileInfo newFile = new FileInfo(filePath);

                                if (attachmentBll.GetAttachmentsByAddressandType(AttachmentType.File, filePath, autoFile.BibliographyId).Count <= 0)
                                {
                                    Ixririo.EvleVo.Model.Attachment attach = new Ixririo.EvleVo.Model.Attachment
                                    {
                                        AttachmentId = Guid.NewGuid(),
                                        Address = filePath,
                                        BibliographyId = autoFile.BibliographyId,
                                        DateCreated = DateTime.Now,
                                        LastUpdate = DateTime.Now,
                                        Size = (Int32)newFile.Length / 1024,
                                        Title = string.IsNullOrEmpty(newFile.Extension) ? newFile.Name : newFile.Name.Replace(newFile.Extension, ""),
                                        Type = AttachmentType.File,
                                        Deleted = ItemDeleted.None
                                    };
                                    attachmentDAL.Insert(attach);
                                }

                                // Store, cache and listeners are updated in that order, and only
                                // then is the queue entry deleted; if the file is missing the
                                // entry stays and a later pass retries it.
                                bib.LocalFulltext = filePath;
                                bibliographyDAL.Update(bib);
                                CacheData.GetInstance().UpdateBibliography(bib);

                                if (UpdateBib != null)
                                    UpdateBib(bib, 251658241);

                                autoDownloadFileBll.DeleteAutoDownloadFile(autoFile.AutoDownLoadFileId);
                            }

                            // Raised whenever the download returned true, even if the file check
                            // above failed.
                            complete(null, e);
                        }
                        else
                        {
                            // Recorded so this loop never retries the entry; update carries the
                            // same args as the start notification.
                            errorFileList.Add(autoFile);
                            update(null, e);
                        }
                    }
                }
                catch
                {
                    // Any exception aborts the current pass and waits one minute; errorFileList
                    // survives into the next pass.
                    Thread.Sleep(60000);
                }
            }
        }

        /// <summary>
        /// 自动下行启动方法
        /// </summary>
        public static void DownloadFileStrat()
        {
            // A background thread, so it does not keep the process alive.
            Thread thd = new Thread(new ThreadStart(DownLoadFile)) { Name = "downloadFile", IsBackground = true };
            thd.Start();
        }

        /// <summary>
        /// Downs the load file.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static void DownLoadFile(object obj)
        {
            // Accepts either an object[] of { AutoDownloadFile, bool } or a bare AutoDownloadFile;
            // tips default to on. An array with one element falls to the else branch, where the
            // cast yields null and the method returns.
            object[] theObjs = obj as object[];
            AutoDownloadFile autoFile = null;
            bool isTip = true;
            if (theObjs != null && theObjs.Length > 1)
            {
                autoFile = theObjs[0] as AutoDownloadFile;
                isTip = (bool)theObjs[1];
            }
            else
            {
                autoFile = obj as AutoDownloadFile;
            }

            if (autoFile == null)
                return;

            Bibliography bib = bibliographyBll.GetBibliographyByBibliograpyId(autoFile.BibliographyId, true);

            if (bib == null)
            {
                // The bibliography was deleted, so the user may be told and nothing is downloaded;
                // the queue entry is not removed here.
                if (isTip && ShowDownloadFile != null)
                    ShowDownloadFile("由于题录已被删除，所以对应的全文无法同步。", "全文同步", null);
                return;
            }

            string filePath = string.Empty;
            BackMissionEventArgs e = new BackMissionEventArgs() { Type = BackMissionType.DownloadFullText, Status = BackMissionStatus.Running };
            e.Message = string.Format("题录名称:{0}", bib.Title);
            // Tag carries the bibliography so event handlers can identify which record the task
            // belongs to.
            e.Tag = bib;
            StartBackMissionItem(null, e);

            // An empty user id on the record falls back to the signed-in user.
            Guid userId = bib.UserId == Guid.Empty ? UserContext.Current.UserId : bib.UserId;

            if (DownLoadFile(autoFile.FileId.ToString(), userId, out filePath))
            {
                // Same preservation of the previous local full text as in the queue loop; here
                // BibliographyId comes from the record rather than the queue entry.
                if (!string.IsNullOrEmpty(bib.LocalFulltext) && attachmentBll.GetAttachmentsByAddressandType(AttachmentType.File, bib.LocalFulltext, autoFile.BibliographyId).Count <= 0 && File.Exists(bib.LocalFulltext))
                {
                    FileInfo oldFile = new FileInfo(bib.LocalFulltext);

                    Ixririo.EvleVo.Model.Attachment attach = new Ixririo.EvleVo.Model.Attachment
                    {
                        AttachmentId = Guid.NewGuid(),
                        Address = bib.LocalFulltext,
                        BibliographyId = bib.BibliographyId,
                        DateCreated = DateTime.Now,
                        LastUpdate = DateTime.Now,
                        Size = (Int32)oldFile.Length / 1024,
                        Title = string.IsNullOrEmpty(oldFile.Extension) ? oldFile.Name : oldFile.Name.Replace(oldFile.Extension, ""),
                        Type = AttachmentType.File,
                        Deleted = ItemDeleted.None
                    };
                    attachmentDAL.Insert(attach);
                }

                // Same attachment, store, cache and UpdateBib sequence as the queue loop, but with
                // no queue entry to delete.
                if (File.Exists(filePath))
                {
                    FileInfo newFile = new FileInfo(filePath);

                    if (attachmentBll.GetAttachmentsByAddressandType(AttachmentType.File, filePath, autoFile.BibliographyId).Count <= 0)
                    {
                        Ixririo.EvleVo.Model.Attachment attach = new Ixririo.EvleVo.Model.Attachment
                        {
                            AttachmentId = Guid.NewGuid(),
                            Address = filePath,
                            BibliographyId = autoFile.BibliographyId,
                            DateCreated = DateTime.Now,
                            LastUpdate = DateTime.Now,
                            Size = (Int32)newFile.Length / 1024,
                            Title = string.IsNullOrEmpty(newFile.Extension) ? newFile.Name : newFile.Name.Replace(newFile.Extension, ""),
                            Type = AttachmentType.File,
                            Deleted = ItemDeleted.None
                        };
                        attachmentDAL.Insert(attach);
                    }

                    bib.LocalFulltext = filePath;
                    bibliographyDAL.Update(bib);
                    CacheData.GetInstance().UpdateBibliography(bib);

                    if (UpdateBib != null)
                        UpdateBib(bib, 251658241);
                }
                complete(null, e);

                // The success tip passes the bibliography so the UI can refer to it; the failure
                // tip passes null.
                if (isTip && ShowDownloadFile != null)
                    ShowDownloadFile(string.Format("全文已同步完成", bib.Title), "全文同步", bib);
            }
            else
            {
                update(null, e);
                if (isTip && ShowDownloadFile != null)
                    ShowDownloadFile(string.Format("全文同步失败，请稍后重试", bib.Title), "全文同步", null);
            }
        }

        /// <summary>
        /// downLoad file
        /// </summary>
        /// <param name="fileId">file ID</param>
        /// <param name="userId">user ID</param>
        /// <param name="filePath">file path out</param>
        /// <returns>true or false</returns>
        private static bool DownLoadFile(string fileId, Guid userId, out string filePath)
        {
            // Empty until a name is resolved; on failure the catch block leaves the log file path
            // here, so callers use filePath only when the result is true.
            filePath = "";
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestAddress);

                // The attachment folder is created on demand, so the write below does not fail for
                // a missing directory.
                string folderPath = Setting.AttachmentPath;
                DirectoryInfo foldDir = new DirectoryInfo(folderPath);
                if (!foldDir.Exists)
                {
                    foldDir.Create();
                }

                ////封装数据
                string data = "FileId=" + Uri.EscapeDataString(fileId) +
                              "&Account=" + Uri.EscapeDataString(UserContext.Current.Account) +
                              "&Password=" + Uri.EscapeDataString(UserContext.Current.Password) +
                              "&UserId=" + Uri.EscapeDataString(userId.ToString());
                // ContentLength must be the UTF-8 byte count, not the string length; non-ASCII
                // characters in the account or password take several bytes.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);

                ////封装请求Request
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentLength = bytes.Length;
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                using (Stream newStream = httpWebRequest.GetRequestStream())
                {
                    newStream.Write(bytes, 0, bytes.Length);
                }

                ////发送请求并获取相应回应数据
                using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    // The file name comes from Content-Disposition: the header is URL-decoded,
                    // everything after the first '=' is taken, and Path.GetFileName drops any
                    // directory part, e.g. "attachment; filename=dir/a.pdf" gives "a.pdf".
                    string disposition = response.Headers["Content-Disposition"];

                    disposition = HttpUtility.UrlDecode(disposition, System.Text.Encoding.UTF8);
                    if (!string.IsNullOrEmpty(disposition) && disposition.Contains("="))
                    {
                        string fileName = Path.GetFileName(disposition.Substring(disposition.IndexOf('=') + 1));
                        // Empty, "." and ".." cannot serve as file names, so a fixed default name
                        // is used instead.
                        if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
                        {
                            fileName = "未命名";
                        }
                        // Joined with a backslash; a file of the same name already in the folder
                        // is overwritten by WriteAllBytes.
                        folderPath = folderPath + @"\" + fileName;
                    }
                    else
                    {
                        folderPath += @"\未命名";
                    }
                    filePath = folderPath;

                    long totalLength = response.ContentLength;

                    int progress = 0;

                    using (Stream stream = response.GetResponseStream())
                    {
                        // The body is read in 512-byte chunks until Read returns 0, held entirely
                        // in memory, then written in one call.
                        List<byte> list = new List<byte>();
                        byte[] b = new byte[512];
                        int count;
                        do
                        {
                            count = stream.Read(b, 0, 512);
                            progress += count;
                            for (int i = 0; i < count; i++)
                                list.Add(b[i]);
                        } while (count > 0);

                        File.WriteAllBytes(folderPath, list.ToArray());
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure of the request, the read or the write lands here; the error is
                // appended to a per-user log, and a failure while logging is swallowed so the
                // method still returns false.
                try
                {
                    filePath = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "FileTransferException_Download.txt");
                    string error = string.Format("下载文件\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}", DateTime.Now, ex.Message, ex.Source, ex.StackTrace);
                    File.AppendAllText(filePath, error);
                }
                catch { }
                return false;
            }
        }
        #endregion


        /// <summary>
        /// Downs the load file.
        /// </summary>
        /// <param name="autoFile">The automatic file.</param>
        /// <param name="isTip">The is tip.</param>
        /// <returns></returns>
        public static bool DownLoadFile(AutoDownloadFile autoFile, int isTip)
        {
            // Synchronous variant used by the batch; tips appear only when isTip is 1, and the
            // bool result lets the caller count successes.
            if (autoFile == null)
                return false;

            Bibliography bib = bibliographyBll.GetBibliographyByBibliograpyId(autoFile.BibliographyId, true);

            if (bib == null)
            {
                if (isTip == 1 && ShowDownloadFile != null)
                    ShowDownloadFile("由于题录已被删除，所以对应的全文无法同步。", "全文同步", null);
                return false;
            }

            string filePath = string.Empty;
            BackMissionEventArgs e = new BackMissionEventArgs() { Type = BackMissionType.DownloadFullText, Status = BackMissionStatus.Running };
            e.Message = string.Format("题录名称:{0}", bib.Title);
            e.Tag = bib;
            StartBackMissionItem(null, e);

            Guid userId = bib.UserId == Guid.Empty ? UserContext.Current.UserId : bib.UserId;

            if (DownLoadFile(autoFile.FileId.ToString(), userId, out filePath))
            {
                if (!string.IsNullOrEmpty(bib.LocalFulltext) && attachmentBll.GetAttachmentsByAddressandType(AttachmentType.File, bib.LocalFulltext, autoFile.BibliographyId).Count <= 0 && File.Exists(bib.LocalFulltext))
                {
                    FileInfo oldFile = new FileInfo(bib.LocalFulltext);

                    Ixririo.EvleVo.Model.Attachment attach = new Ixririo.EvleVo.Model.Attachment
                    {
                        AttachmentId = Guid.NewGuid(),
                        Address = bib.LocalFulltext,
                        BibliographyId = bib.BibliographyId,
                        DateCreated = DateTime.Now,
                        LastUpdate = DateTime.Now,
                        Size = (Int32)oldFile.Length / 1024,
                        Title = string.IsNullOrEmpty(oldFile.Extension) ? oldFile.Name : oldFile.Name.Replace(oldFile.Extension, ""),
                        Type = AttachmentType.File,
                        Deleted = ItemDeleted.None
                    };
                    attachmentDAL.Insert(attach);
                }

                if (File.Exists(filePath))
                {
                    FileInfo newFile = new FileInfo(filePath);

                    if (attachmentBll.GetAttachmentsByAddressandType(AttachmentType.File, filePath, autoFile.BibliographyId).Count <= 0)
                    {
                        Ixririo.EvleVo.Model.Attachment attach = new Ixririo.EvleVo.Model.Attachment
                        {
                            AttachmentId = Guid.NewGuid(),
                            Address = filePath,
                            BibliographyId = autoFile.BibliographyId,
                            DateCreated = DateTime.Now,
                            LastUpdate = DateTime.Now,
                            Size = (Int32)newFile.Length / 1024,
                            Title = string.IsNullOrEmpty(newFile.Extension) ? newFile.Name : newFile.Name.Replace(newFile.Extension, ""),
                            Type = AttachmentType.File,
                            Deleted = ItemDeleted.None
                        };
                        attachmentDAL.Insert(attach);
                    }

                    bib.LocalFulltext = filePath;
                    bibliographyDAL.Update(bib);
                    CacheData.GetInstance().UpdateBibliography(bib);

                    if (UpdateBib != null)
                        UpdateBib(bib, 251658241);

                }
                complete(null, e);
                if (isTip == 1 && ShowDownloadFile != null)
                    ShowDownloadFile(string.Format("全文已同步完成", bib.Title), "全文同步", bib);
                // True means the download succeeded, even if the file was missing afterwards and
                // no record was updated.
                return true;
            }
            else
            {
                update(null, e);
                if (isTip == 1 && ShowDownloadFile != null)
                    ShowDownloadFile(string.Format("全文同步失败，请稍后重试", bib.Title), "全文同步", null);
                return false;
            }
        }

        /// <summary>
        /// 自动单个下载文档，由下载文档进度条使用
        /// </summary>
        public static void AutoDownLoadFile(Guid bibliographyId, Guid fileId)
        {
            // A transient queue item holding only the two ids; the thread runs
            // DownLoadFile(object), where tips stay on by default.
            AutoDownloadFile autoFile = new AutoDownloadFile() { BibliographyId = bibliographyId, FileId = fileId };
            Thread thd = new Thread(new ParameterizedThreadStart(DownLoadFile)) { Name = "downloadFile", IsBackground = true };
            thd.Start(autoFile);
        }

        /// <summary>
        /// The bool becomes 1 or 0 for the int-based overload; the failure dictionary is cleared
        /// first, so a manual run retries everything that failed before.
        /// </summary>
        public static void ManualDownLoadFile(bool IsTip)
        {
            Thread thd = new Thread(ManualDownLoadFile) { Name = "ManualDownLoadFile", IsBackground = true };
            int isTip = 0;
            if (IsTip)
                isTip = 1;
            downloadFileError.Clear();
            thd.Start(isTip);
        }

        /// <summary>
        /// Failed bibliography ids, kept across batch runs until ManualDownLoadFile(bool) clears
        /// it; the two-minute loop never clears it, so its failures stay skipped.
        /// </summary>
        static Dictionary<Guid, AutoDownloadFile> downloadFileError = new Dictionary<Guid, AutoDownloadFile>();
        private static void ManualDownLoadFile(object obj)
        {
            // Maps bibliography id to file id for bibliographies whose full text has not been
            // downloaded.
            Dictionary<Guid, Guid> dic = bibliographyBll.GetNotFullFileDownload();
            List<AutoDownloadFile> files = new List<AutoDownloadFile>();
            int isTip = (int)obj;
            foreach (var item in dic)
            {
                files.Add(new AutoDownloadFile() { BibliographyId = item.Key, FileId = item.Value });
            }
            if (files != null && files.Count > 0)
            {
                int count = 0;
                foreach (var autoFile in files)
                {
                    // Skips bibliographies that already failed since the last clear.
                    if (downloadFileError.ContainsKey(autoFile.BibliographyId))
                        continue;
                    if (DownLoadFile(autoFile, isTip))
                    {
                        count++;
                    }
                    else
                    {
                        if (!downloadFileError.ContainsKey(autoFile.BibliographyId))
                            downloadFileError.Add(autoFile.BibliographyId, autoFile);
                    }
                }
                // The summary appears only for isTip 0; with 1 each item shows its own tip, and
                // with 2, the value the auto loop passes, neither appears. files.Count includes
                // skipped items, so with 5 files and 3 successes the message reports 3 succeeded
                // and 2 failed.
                if (isTip == 0 && ShowDownloadFile != null)
                {
                    string mesage = string.Empty;
                    if (count == 0)
                        mesage = string.Format("全文下行同步任务已完成，共下载全文失败{0}个。", files.Count);
                    else if (count == files.Count)
                        mesage = string.Format("全文下行同步任务已完成，共下载全文成功{0}个。", files.Count);
                    else
                        mesage = string.Format("全文下行同步任务已完成，共下载全文成功{0}个，失败{1}个。", count, files.Count - count);
                    ShowDownloadFile(mesage, "全文下行同步", null);
                }
            }
        }

        /// <summary>
        /// 自动下行方法
        /// </summary>
        public static void AutoDownLoadFile_New()
        {

            Thread thd = new Thread(AutoDowLoadFile_New) { Name = "AutoDownLoadFile_New", IsBackground = true };
            // Passes 2, which turns off both per-item tips and the batch summary.
            thd.Start(2);

        }

        /// <summary>
        /// 自动下行方法
        /// </summary>
        private static void AutoDowLoadFile_New(object obj)
        {
            // Each pass runs one batch and then waits two minutes; after an exception it logs,
            // waits one minute, then also the two minutes, for three in total.
            while (true)
            {
                try
                {
                    ManualDownLoadFile(obj);
                }
                catch (Exception e)
                {
                    try
                    {
                        string path = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "FileTransferException_Download.txt");
                        string error = string.Format("同步下行全文\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}", DateTime.Now, e.Message, e.Source, e.StackTrace);
                        File.AppendAllText(path, error);
                    }
                    catch { }
                    Thread.Sleep(60000);
                }


                Thread.Sleep(120000);
            }
        }

    }
}
