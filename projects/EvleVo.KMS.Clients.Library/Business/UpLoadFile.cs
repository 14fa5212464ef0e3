/*
 * Runs a background loop that pushes queued local full-text files to a file-transfer service over
 * HTTP POST, then records the server file id on the matching bibliography. UploadFileStrat starts
 * a background thread on UploadFileFull, which reloads the FileXBib queue every minute and hands
 * each item not yet marked as failed to UploadFullText. That method first asks the server, by file
 * hashes, whether it already holds the file. If not, UploadFullFile asks how many bytes the server
 * has and sends the rest in 1 MiB multipart chunks through PostData. The queue, the failed-item
 * list, the service address and the events are static and shared, and failures are appended to
 * FileTransferException.txt in the user's data folder instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

using EvleVo.KMS.Clients.Model;

using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using File = System.IO.File;
namespace EvleVo.KMS.Clients.Business
{
    public class UpLoadFile
    {
        /// <summary>
        /// Each of these three events starts with an empty lambda as its handler, so it can be
        /// raised directly with no null check even when nothing has subscribed.
        /// </summary>
        public static event StartBackMissionItemHandler StartBackMission
            = (c, e) => { };
        public static event CompleteBackMissionItemHandler CompleteBackMission
            = (c, e) => { };
        public static event UpdateBackMissinItemHandler UpdateBackMission
            = (c, e) => { };
        /// <summary>
        /// Unlike the events above, these two start null, so they are raised only through
        /// OnItemSynchronizing and OnItemSynchronized, which check for subscribers first.
        /// </summary>
        public static event ItemSynchronizingEventHandler ItemSynchronizing;
        public static event ItemSynchronizedEventHandler ItemSynchronized;
        /// <summary>
        /// Invoked with the updated bibliography and 1, both after a finished upload and when the
        /// server already held the file.
        /// </summary>
        public static UpdateBibliography UpdateBib = (c, e) => { };
        /// <summary>
        /// Replaced with a fresh list from FileXBibBll.GetFileXBibs on each pass of the worker loop
        /// and cleared when the pass ends.
        /// </summary>
        public static List<FileXBib> UpLoadFullFileList = new List<FileXBib>();
        private static int errotCount = 0;
        private static BibliographyBLL BibliographyBll = new BibliographyBLL();
        /// <summary>
        /// Items that failed to upload. The loop skips any queued item whose BibliographyId matches
        /// an entry here, and nothing in this class removes entries, so a failed item is not tried
        /// again while the thread runs.
        /// </summary>
        private static List<FileXBib> errorUpLoad = new List<FileXBib>();
        /// <summary>
        /// Read once, when the class is first used. The hash check, the resume-length query and the
        /// chunk posts all go to this one address and differ only in their form fields.
        /// </summary>
        private static string requestAddress = Configuration.Application.ServiceUris.FileTransfer;
        #region 私有方法
        /// <summary>
        /// Asks the server how many bytes of the file with this id it already holds, so the upload
        /// can resume from that point. The reply body must be a decimal integer. Any network error
        /// or unparsable reply is logged and yields 0, which makes the caller start from the first
        /// byte.
        /// </summary>
        private static long GetUploadFileLength(Guid fileId, string fileName)
        {
            string msg = " ";
            try {
                HttpWebRequest request = WebRequest.Create(requestAddress) as HttpWebRequest;
                byte[] data = Encoding.UTF8.GetBytes("LengthUploadFileId=" + fileId.ToString() +
                    "&fileName=" + Uri.EscapeDataString(fileName) + "&" +
                    "Account=" + Uri.EscapeDataString(UserContext.Current.Account) + "&" +
                    "Password=" + Uri.EscapeDataString(UserContext.Current.Password));
                request.Method = "POST";
                request.ContentLength = data.Length;
                request.ContentType = "application/x-www-form-urlencoded";
                // 准备发送请求内容
                using (Stream myRequestStream = request.GetRequestStream())
                {
                    myRequestStream.Write(data, 0, data.Length);
                }
                // 发送请求并获取相应回应数据
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream());
                    msg = sr.ReadToEnd();
                    sr.Close();
                    return Convert.ToInt64(msg);
                }
            }
            catch (Exception ex)
            {
                try
                {

                    // The inner catch swallows any failure to write the log, so logging never
                    // turns into an exception for the caller.
                    string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                      "FileTransferException.txt");

                    string messageEx = string.Format("上传全文《获取已上传的文件大小》\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}\r\n服务器返回信息={4}",
                        DateTime.Now, ex.Message, ex.Source, ex.StackTrace, msg);
                    File.AppendAllText(ExceptionLogPath, messageEx);
                }
                catch { }
            }
            return 0;
        }

        /// <summary>
        /// Sends the file's MD5 and SHA1 hex digests, its name and its MIME type, so the server can
        /// say whether it already stores the same content. A reply that parses as a Guid is the id
        /// of that stored file. Any failure, including a reply that is not a Guid, is logged and
        /// yields Guid.Empty, which the caller reads as "upload needed".
        /// </summary>
        private static Guid CheckMD5AndSAH1(String filePath)
        {

            string contentType = UpLoad.GetFileMIME(filePath);
            string msg = " ";
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    string fileMD5 = Hash.ByteArrayToHexString(Hash.Compute(fs, HashType.MD5));
                    string fileSAH1 = Hash.ByteArrayToHexString(Hash.Compute(fs, HashType.SHA1));
                    fs.Close();

                    HttpWebRequest request = WebRequest.Create(requestAddress) as HttpWebRequest;
                    // fs.Name is the full path the stream was opened with. It is sent
                    // percent-encoded as fileName.
                    byte[] data = Encoding.UTF8.GetBytes("MD5=" + fileMD5 + "&SHA1=" + fileSAH1 + "&fileName=" +
                        Uri.EscapeDataString(fs.Name) + "&ContentType=" + contentType + "&" +
                        "Account=" + Uri.EscapeDataString(UserContext.Current.Account) + "&" +
                        "Password=" + Uri.EscapeDataString(UserContext.Current.Password));
                    request.Method = "POST";
                    request.ContentLength = data.Length;
                    request.ContentType = "application/x-www-form-urlencoded";
                    // 准备发送请求内容
                    using (Stream myRequestStream = request.GetRequestStream())
                    {
                        myRequestStream.Write(data, 0, data.Length);
                    }
                    // 发送请求并获取相应回应数据
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        StreamReader sr = new StreamReader(response.GetResponseStream());
                        msg = sr.ReadToEnd();
                        sr.Close();
                        return new Guid(msg);
                    }
                }
                catch (Exception ex) {
                    try
                    {
                        string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                          "FileTransferException.txt");

                        string messageEx = string.Format("上传全文《获取已上传的文件大小》\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}\r\n服务器返回信息为={4}",
                            DateTime.Now, ex.Message, ex.Source, ex.StackTrace, msg);
                        File.AppendAllText(ExceptionLogPath, messageEx);
                    }
                    catch { }
                }
                finally
                {
                    fs.Close();
                }

            }
            return Guid.Empty;
        }

        /// <summary>
        /// 上传全文方法
        /// </summary>
        /// <param name="fileXBib">待上传的全文记录</param>
        /// <param name="byteCount">每次上传的字节数</param>
        private static Boolean UploadFullFile(FileXBib fileXBib, int byteCount)
        {
            // The method returns true only when every chunk from the resume offset to the end has
            // been posted and each reply was at most one character long. Any failure returns false
            // rather than throwing.
            Boolean isSuccess = false;
            Boolean isEnd = false;
            try
            {
                string contentType = UpLoad.GetFileMIME(fileXBib.LocalPath);

                using (FileStream fs = new FileStream(fileXBib.LocalPath, FileMode.Open, FileAccess.Read))
                {
                    // Resume offset: the number of bytes the server already has, or 0 when the
                    // query failed.
                    long npos = GetUploadFileLength(fileXBib.FileId, fs.Name);//已经上传的文件长 度
                    BinaryReader binReader = new BinaryReader(fs);
                    long length = fs.Length;//总长

                    String str = String.Empty;

                    // The stream is still at position 0 here, so seeking from Current lands on the
                    // absolute offset npos.
                    if (npos > 0)
                        fs.Seek(npos, SeekOrigin.Current);

                    // Example with byteCount 1,048,576 and length 2,621,440 from npos 0: the first
                    // two chunks are full and npos moves to 2,097,152. Then 2,097,152 + 1,048,576
                    // is at least length, so the last chunk holds 524,288 bytes and is sent with
                    // isEnd true.
                    while (npos < length)
                    {
                        byte[] buffer;

                        // The final chunk is sized to the remaining bytes and flagged with isEnd.
                        // For a file of exactly byteCount bytes, this branch is taken on the first
                        // pass.
                        if (npos + byteCount >= length)
                        {

                            buffer = new byte[Convert.ToInt64(length - npos)];
                            binReader.Read(buffer, 0, Convert.ToInt32(length - npos));
                            isEnd = true;
                        }
                        else
                        {
                            buffer = new byte[byteCount];
                            binReader.Read(buffer, 0, byteCount);

                        }
                        try
                        {
                            str = PostData(requestAddress, buffer, npos, fs.Name, contentType, fileXBib.FileId, isEnd);

                            // An empty or one-character reply means the chunk was accepted.
                            // Anything longer is taken as error text, logged, and ends the upload
                            // with false. The error messages PostData builds itself are longer
                            // than one character, so they land here too.
                            if (str.Length > 1)
                            {
                                try
                                {
                                    string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                                        "FileTransferException.txt");
                                    string messageEx = string.Format("上传全文《全文内容的上传中--服务器错误》\r\nDateTime=={0}\r\n错误信息为：{1}", DateTime.Now, str);
                                    File.AppendAllText(ExceptionLogPath, messageEx);
                                }
                                catch { }
                                return false;
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                                "FileTransferException.txt");
                                string messageEx = string.Format("上传全文《全文内容的上传中》\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}\r\n 服务器端的异常信息为：{4}",
                                    DateTime.Now, ex.Message, ex.Source, ex.StackTrace, str);
                                File.AppendAllText(ExceptionLogPath, messageEx);
                            }
                            catch { }
                            return false;
                        }

                        // npos advances by a full chunk even after the shorter last one, so it
                        // passes length and the loop ends.
                        npos = npos + byteCount;

                    }

                    isSuccess = true;
                    binReader.Close();

                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                try
                {
                    string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                      "FileTransferException.txt");

                    string messageEx = string.Format("上传全文-->断点续传\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}",
                        DateTime.Now, ex.Message, ex.Source, ex.StackTrace);
                    File.AppendAllText(ExceptionLogPath, messageEx);
                }
                catch { }
            }
            GC.Collect();
            return isSuccess;
        }

        /// <summary>
        /// Builds one multipart/form-data body in memory with the credentials, file id, offset, end
        /// flag and the chunk bytes, posts it, and returns the server's reply text. Errors met here
        /// come back as message strings, not exceptions, so the caller must judge the text.
        /// </summary>
        private static string PostData(string Url, byte[] data, long npos, string fileName, string contentType, Guid fileId, Boolean isEnd)
        {

            // UpLoad.RandomString makes the boundary differ on each request, which makes it
            // unlikely that the chunk bytes contain it.
            string boundaryText = "7d" + UpLoad.RandomString();


            // The marker written into the body has two more leading hyphens than the boundary
            // declared in the Content-Type header. This follows the multipart rule that each
            // delimiter is "--" followed by the declared boundary.
            string boundary = "-----------------------------" + boundaryText;
            byte[] boundarybytes = Encoding.UTF8.GetBytes(boundary);
            // With no address there is nothing to post. UploadFullFile treats the empty string
            // returned here as success.
            if (!(Url != null && Url.Length > 0))
            {
                return string.Empty;
            }
            //1.HttpWebRequest
            HttpWebRequest request = WebRequest.Create(Url) as HttpWebRequest;


            //2.RequestStream

            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    //#内容
                    UpLoad.WriteItem(ms, "form-data; name=\"Account\"", Encoding.UTF8.GetBytes(Uri.EscapeDataString(UserContext.Current.Account)), boundarybytes);
                    UpLoad.WriteItem(ms, "form-data; name=\"Password\"", Encoding.UTF8.GetBytes(Uri.EscapeDataString(UserContext.Current.Password)), boundarybytes);
                    UpLoad.WriteItem(ms, "form-data; name=\"Source\"", Encoding.UTF8.GetBytes(Source.Direct.ToString()), boundarybytes);
                    UpLoad.WriteItem(ms, "form-data; name=\"UploadFileId\"", Encoding.UTF8.GetBytes(fileId.ToString()), boundarybytes);
                    UpLoad.WriteItem(ms, "form-data; name=\"npos\"", Encoding.UTF8.GetBytes(npos.ToString()), boundarybytes);
                    UpLoad.WriteItem(ms, "form-data; name=\"isEnd\"", Encoding.UTF8.GetBytes(isEnd.ToString()), boundarybytes);
                    UpLoad.WriteItem(ms, "form-data; name=\"New\"", Encoding.UTF8.GetBytes("1"), boundarybytes);
                    // The file part's header is extended with its own Content-Type line, so the
                    // chunk travels as a file field named File.
                    UpLoad.WriteItem(ms, "form-data; name=\"File\"; filename=\"" + fileName + "\"\r\n" + "Content-Type: " + contentType, data, boundarybytes);

                    //#结束标记
                    UpLoad.WriteEnd(ms, boundarybytes);
                }
                catch (Exception)
                {
                    return "提交全文上传任务时出错";
                }
                //#向服务端发送流

                byte[] Requestbuffer;
                try
                {
                    // ToArray copies the whole stream whatever Position is. ContentLength has to
                    // be set before GetRequestStream is called.
                    ms.Position = 0;
                    Requestbuffer = ms.ToArray();
                    request.ContentLength = Requestbuffer.Length;
                    request.Referer = Url;
                    request.Accept = "image/gif, image/jpeg, image/pjpeg, image/pjpeg, */*";
                    request.KeepAlive = true;
                    request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    request.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
                    request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.2; Trident/4.0; .NET CLR 1.1.4322)";
                    request.ContentType = " multipart/form-data; boundary=---------------------------" + boundaryText;
                    request.Method = "POST";
                    // Sends the body straight away instead of waiting for a 100-Continue reply
                    // first.
                    request.ServicePoint.Expect100Continue = false;
                    // 20 × 60 × 1000 = 1,200,000 ms, so one chunk request may take up to 20
                    // minutes.
                    request.Timeout = 20 * 60 * 1000;

                                //客户端校验模式，采用阻塞/同步模式
                    using (Stream myRequestStream = request.GetRequestStream())
                    {
                        //阻塞
                        myRequestStream.Write(Requestbuffer, 0, Requestbuffer.Length);
                        errotCount++;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while writing the body is only logged. Execution still goes on to
                    // GetResponse below, and if that fails, its message becomes the return value.
                    try
                    {

                        string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                          "FileTransferException.txt");

                        string messageEx = string.Format("上传全文《与服务器交互》\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}",
                            DateTime.Now, ex.Message, ex.Source, ex.StackTrace);
                        File.AppendAllText(ExceptionLogPath, messageEx);
                    }
                    catch { }
                }

            }
            try
            {
                WebResponse res = request.GetResponse();
                return new System.IO.StreamReader(res.GetResponseStream()).ReadToEnd();

            }
            catch (Exception ex)
            {
                string msg = string.Format("上传全文\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}",
                      DateTime.Now, ex.Message, ex.Source, ex.StackTrace);
                try {

                    string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                      "FileTransferException.txt");

                    File.AppendAllText(ExceptionLogPath, msg);
                }
                catch { }
                // The formatted error text is returned as the result. Because it is longer than
                // one character, UploadFullFile treats the chunk as failed.
                return msg;
            }

        }

        /// <summary>
        /// Raises ItemSynchronizing only when a handler is attached; OnItemSynchronized below does
        /// the same for ItemSynchronized.
        /// </summary>
        private static void OnItemSynchronizing(ItemSynchronizingEventArgs e)
        {
            if (ItemSynchronizing != null)
                ItemSynchronizing(e);
        }
        private static void OnItemSynchronized(ItemSynchronizedEventArgs e)
        {
            if (ItemSynchronized != null)
                ItemSynchronized(e);
        }


        /// <summary>
        /// Handles one queue record: it drops records that cannot be uploaded, links content the
        /// server already has, or uploads the file and updates the bibliography. On failure the
        /// item is added to errorUpLoad.
        /// </summary>
        private void UploadFullText(FileXBib item)
        {
            if (item == null)
                return;
            EvleVo.KMS.Clients.Model.Bibliography bibliography = BibliographyBll.GetBibliographyByBibliograpyId(item.BibliographyId);
            // A record is removed from the queue with no upload when its bibliography is gone, is
            // a sample, has Reserve 1, or lacks its local full-text file.
            if (bibliography == null || bibliography.IsSample || bibliography.Reserve == 1 || !File.Exists(bibliography.LocalFulltext))
            {
                FileXBibBll.DelFileXBibById(item.Id);
                return;
            }
            if (!File.Exists(item.LocalPath))
            {
                FileXBibBll.DelFileXBibById(item.Id);
                return;
            }
            BackMissionEventArgs args = new BackMissionEventArgs()
            {
                Type = BackMissionType.UploadFullText,
                Status = BackMissionStatus.Running,

            };
            args.Message = string.Format("题录名称:{0}\n\r全文地址:{1}", bibliography.Title, bibliography.LocalFulltext);
            StartBackMission(null, args);
            // A non-empty id means the server already has identical content, so the else branch
            // links that id without sending any bytes.
            Guid serverFileGuid = CheckMD5AndSAH1(item.LocalPath);
            if (serverFileGuid == Guid.Empty)
            {
                // A new id is saved before the upload, so a later attempt asks GetUploadFileLength
                // about the same server-side file and resumes from there.
                if (item.FileId == Guid.Empty)
                {
                    item.FileId = Guid.NewGuid();
                    FileXBibBll.UpdateFileXBib(item);
                }
                // Chunks of 1024 × 1024 = 1,048,576 bytes.
                Boolean isSuccess = UploadFullFile(item, 1024 * 1024);

                if (isSuccess)
                {
                    // The bibliography is saved with its new FileId before the queue record is
                    // deleted. UpdateBib then receives the updated bibliography.
                    bibliography.FileId = item.FileId;
                    bibliography.LastUpdate = DateTime.Now;
                    CompleteBackMission(null, args);
                    BibliographyBll.UpdateBibliography(bibliography);
                    Thread.Sleep(1000);
                    FileXBibBll.DelFileXBibById(item.Id);
                    if (UpdateBib != null)
                        UpdateBib(bibliography, 1);
                }
                else
                {
                    //@ 错误的单个文件的上传次数，超过2次则废除
                    if (item.ExtInt < 3)
                    {
                        // ExtInt counts failures and stops rising at 3. The item goes into
                        // errorUpLoad on every failure regardless of the count, so this thread
                        // skips it from then on.
                        item.ExtInt += 1;
                        FileXBibBll.UpdateFileXBib(item);
                    }
                    errorUpLoad.Add(item);
                    UpdateBackMission(null, args);
                    return;
                }

            }
            else
            {
                bibliography.FileId = serverFileGuid;
                bibliography.LastUpdate = DateTime.Now;
                CompleteBackMission(null, args);
                BibliographyBll.UpdateBibliography(bibliography);
                FileXBibBll.DelFileXBibById(item.Id);
                Thread.Sleep(1000);
                if (UpdateBib != null)
                    UpdateBib(bibliography, 1);
            }
        }

        /// <summary>
        /// Endless worker loop run on the background thread. Each pass reloads the queue, uploads
        /// each item not marked as failed, and raises the sync events. It sleeps a minute after
        /// every pass.
        /// </summary>
        private void UploadFileFull()
        {
            while (true)
            {
                try
                {
                    UpLoadFullFileList = FileXBibBll.GetFileXBibs();
                    // The pass is skipped when the queue is empty or when the number of queued
                    // records equals the number of failed ones, for example 3 queued and 3 failed.
                    // Only the counts are compared.
                    if (UpLoadFullFileList == null || UpLoadFullFileList.Count <= 0 || UpLoadFullFileList.Count == errorUpLoad.Count)
                    {
                        Thread.Sleep(60000);
                        continue;
                    }
                    // Download is cleared for the duration of the pass and set back afterwards. If
                    // an exception escapes to the outer catch, it stays false until a later pass
                    // completes.
                    Synchronization.Download = false;
                    //上传
                    foreach (FileXBib item in UpLoadFullFileList)
                    {
                        Boolean isErrorUpLoad = false;
                        // Items are matched on BibliographyId, so a new queue record for the same
                        // bibliography as a failed one is skipped too.
                        foreach (FileXBib error in errorUpLoad)
                        {
                            if (error.BibliographyId == item.BibliographyId)
                            {
                                isErrorUpLoad = true;
                                break;
                            }
                        }
                        if (!isErrorUpLoad)
                        {


                            OnItemSynchronizing(new ItemSynchronizingEventArgs(SynchronizeDirection.Upload));
                            try
                            {
                                UploadFullText(item);

                            }
                            catch (Exception ex)
                            {
                                string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId),
                                  "FileTransferException.txt");

                                string messageEx = string.Format("上传全文==外层循环中报异常\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}\r\n文件名称==={4}",
                                    DateTime.Now, ex.Message, ex.Source, ex.StackTrace, item.LocalPath);
                                File.AppendAllText(ExceptionLogPath, messageEx);
                                // An exception from one item is logged and marks that item as
                                // failed, so the rest of the batch still runs.
                                errorUpLoad.Add(item);
                            }
                            OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Upload));
                        }
                    }
                    UpLoadFullFileList.Clear();
                    Synchronization.Download = true;

                    // One more ItemSynchronized is raised for the whole batch, in addition to the
                    // one raised for each item.
                    OnItemSynchronized(new ItemSynchronizedEventArgs(SynchronizeDirection.Upload));
                }
                catch (Exception ex)
                {
                    string ExceptionLogPath = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), 
                        "FileTransferException.txt");
                    string messageEx = string.Format("上传全文==外层循环中报异常\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}",
                        DateTime.Now, ex.Message, ex.Source, ex.StackTrace);
                    try
                    {
                        File.AppendAllText(ExceptionLogPath, messageEx);
                    }
                    catch(Exception enn) {
                        // When the log file cannot be written, the failure is reported through
                        // EventLogProcess instead.
                        EventLogProcess.Write("创建FileTransferException.txt文件失败:" + enn.Message);
                    }
                }


                Thread.Sleep(60000);
            }

        }

        #endregion 私有方法
        #region 公有方法

        /// <summary>
        /// Starts the worker on a background thread, so it does not keep the process alive. Each
        /// call starts another loop, and all loops share the same static lists.
        /// </summary>
        public static void UploadFileStrat()
        {
            UpLoadFile up = new UpLoadFile();
            Thread newThread = new Thread(up.UploadFileFull);
            newThread.Name = "UploadFile";
            newThread.IsBackground = true;
            newThread.Start();
        }

        #endregion 公有方法
        #region  记录异常日志

        /// <summary>
        /// Appends a message to the per-user exception log inside a lock on a fixed string, so
        /// concurrent callers of this method write one at a time.
        /// </summary>
        void WriteLog(string message)
        {
            lock ("WriteLogUploadFile")
            {
                string path = System.IO.Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), 
                    "FileTransferException.txt");
                File.AppendAllText(path, message);
            }
        }
        #endregion
    }
}
