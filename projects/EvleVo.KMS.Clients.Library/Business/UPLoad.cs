/*
 * Runs a background loop that uploads local full-text files of bibliographies to a file-transfer
 * service and stores the returned file id on each record. UploadFileStrat starts a thread on
 * UploadFile. Once a minute that thread fetches candidate bibliographies and passes each new one
 * to UploadFullText. UploadFullText raises the start, complete or failure events around
 * UpLoadFile. UpLoadFile builds a multipart/form-data POST by hand with WriteItem and WriteEnd,
 * sends it, and reads a Guid from the response text. The error counter and the failed-upload list
 * are static, so they last for the process and are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Microsoft.Win32;
using System.Data;

using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 上传全文的内容
    /// </summary>
    public class UpLoad
    {

        #region FB
        // 后台服务开始
        public static event StartBackMissionItemHandler StartBackMission = delegate{};

        /// <summary>
        /// 后台服务完成
        /// </summary>
        public static event CompleteBackMissionItemHandler CompleteBackMission = delegate { };


        /// <summary>
        /// 后台服务失败
        /// </summary>
        public static event UpdateBackMissinItemHandler UpdateBackMission = delegate { };


        /// <summary>
        /// FileID有值时引发此事件
        /// </summary>
        public static UpdateBibliography UpdateBib = delegate { };
        #endregion

        /// <summary>
        /// 错误次数
        /// </summary>
        private static int errotCount = 0;

        /// <summary>
        /// 题录业务逻辑组件
        /// </summary>
        private static BibliographyBLL BibliographyBll = new BibliographyBLL();

        /// <summary>
        /// 全文错误上传队列
        /// </summary>
        private static List<Bibliography> errorUpLoad = new List<Bibliography>();

        /// <summary>
        /// 上传全文服务请求地址
        /// </summary>
        private static readonly string requestAddress = EvleVo.KMS.Clients.Configuration.Application.ServiceUris.FileTransfer;

        /// <summary>
        /// 全文上传随机数
        /// </summary>
        private static readonly char[] random = new char[] { '0', '1', '2', '3', '4', '5', 
                                                             '6', '7', '8', '9', 'a', 'b', 
                                                             'c', 'd', 'e', 'f' };


        /// <summary>
        /// 全文上传头部 ":"
        /// </summary>
        private static readonly byte[] cdHead = Encoding.ASCII.GetBytes("Content-Disposition: ");

        /// <summary>
        /// 上传全文入口
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns>FileID</returns>
        private Guid UpLoadFile(Guid bibliographyId,string Url, string Source, string FilePath)
        {          
            // A missing file or an empty URL yields Guid.Empty, which callers treat as a failed
            // upload.
            if (!File.Exists(FilePath))
            {
                return Guid.Empty;
            }
            // The boundary is "7d" plus 12 random characters. The longer hyphen prefix written
            // into the body makes each delimiter line read as "--" followed by the boundary
            // declared in ContentType.
            string boundaryValue = "7d" + RandomString();
            string boundary = "-----------------------------" + boundaryValue;
            byte[] boundaryBytes = Encoding.UTF8.GetBytes(boundary);

            if (string.IsNullOrEmpty(Url))
            {
                return Guid.Empty;
            }
            HttpWebRequest myHttpWebRequest = WebRequest.Create(Url) as HttpWebRequest;
            MemoryStream postStream = new MemoryStream();

            FileStream fileStream;
            byte[] fileBuffer;

            #region Params
            try
            {
                // The parts are written in order: Account, Password, Source, then the file, all
                // UTF-8 encoded.
                WriteItem(postStream, "form-data; name=\"Account\"", Encoding.UTF8.GetBytes(EvleVo.KMS.Clients.Configuration.UserContext.Current.Account), boundaryBytes);
                WriteItem(postStream, "form-data; name=\"Password\"", Encoding.UTF8.GetBytes(EvleVo.KMS.Clients.Configuration.UserContext.Current.Password), boundaryBytes);
                WriteItem(postStream, "form-data; name=\"Source\"", Encoding.UTF8.GetBytes(Source.ToString()), boundaryBytes);

                fileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                fileBuffer = new Byte[1024];

                fileStream.Read(fileBuffer, 0, fileBuffer.Length);

                // The whole file is read into memory, and the full local path is sent as the
                // filename. Any exception while building the body returns Guid.Empty without a
                // retry.
                WriteItem(postStream, string.Format("form-data; name=\"File\"; filename=\"{0}\"\r\nContent-Type: {1}", FilePath, GetFileMIME(FilePath)), File.ReadAllBytes(FilePath), boundaryBytes);
                // Closes the body with the final delimiter. Without it the server cannot find the
                // end of the last part.
                WriteEnd(postStream, boundaryBytes);
            }
            catch (System.Exception)
            {
                // 如果文件上传出错则直接返回为空
                return Guid.Empty;
            }
            #endregion
            byte[] paramsBuffer;
            Stream requestStream;
            #region 上传服务
            try
            {

                // ToArray copies the whole buffer whatever Position is, and ContentLength must
                // equal that byte count exactly.
                postStream.Position = 0;
                paramsBuffer = postStream.ToArray();
                myHttpWebRequest.ContentLength = paramsBuffer.Length;
                myHttpWebRequest.Referer = Url;
                myHttpWebRequest.Accept = "image/gif, image/jpeg, image/pjpeg, image/pjpeg, */*";
                myHttpWebRequest.KeepAlive = true;
                myHttpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                myHttpWebRequest.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
                myHttpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.2; Trident/4.0; .NET CLR 1.1.4322)";
                // Same random value as the body boundary, with two fewer hyphens, as the multipart
                // format requires.
                myHttpWebRequest.ContentType = " multipart/form-data; boundary=---------------------------" + boundaryValue;
                myHttpWebRequest.Method = "POST";
                myHttpWebRequest.ServicePoint.Expect100Continue = false;
                // 1,200,000 ms, so a stalled request can block the upload thread for up to 20
                // minutes.
                myHttpWebRequest.Timeout = 1200000;               
                 requestStream = myHttpWebRequest.GetRequestStream();

                try
                {
                    requestStream.Write(paramsBuffer, 0, paramsBuffer.Length);
                    // The counter is static and also grows after a write that succeeds, so it
                    // builds up across calls and files, not only within one file's retries.
                    errotCount++;
                }
                finally
                {
                    if (requestStream != null)
                    {
                        requestStream.Dispose();
                    }
                }
            }
            catch
            {
                // 错误5次则停止上传全文
                if (errotCount >= 5)
                {
                    // At 5 or more the counter is reset and the response is tried once more. A
                    // failure here returns Guid.Empty with no further retry.
                    errotCount = 0;
                    try
                    {
                        WebResponse targetServerResponse1 = myHttpWebRequest.GetResponse();
                        return new Guid(new StreamReader(targetServerResponse1.GetResponseStream()).ReadToEnd());
                    }
                    catch
                    {
                        return Guid.Empty;
                    }
                } 
               // Below the threshold, wait 3 seconds and start again from scratch. The retry
               // rebuilds the whole body with a new boundary, and the recursion depth is bounded
               // by the counter reaching 5.
               errotCount++; 
              
                Thread.Sleep(3000);
                return UpLoadFile(bibliographyId,Url, Source, FilePath);

            }
            #endregion

            #region 服务器响应
            try
            {
                WebResponse targetServerResponse = myHttpWebRequest.GetResponse();
                // The response text must parse as a Guid. A non-Guid body throws and falls into
                // the logging branch below.
                return new Guid(new StreamReader(targetServerResponse.GetResponseStream()).ReadToEnd());

            }
            catch (Exception e)
            {
                try
                {
                    // Failure details are appended to FileTransferException.txt in the user's data
                    // folder. Errors while logging are swallowed, so logging never stops the
                    // Guid.Empty return.
                    string fileName = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "FileTransferException.txt");
                    string context = string.Format("上传全文\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}", DateTime.Now, e.Message, e.Source, e.StackTrace);
                    File.AppendAllText(fileName, context);
                }
                catch
                {
                }


                return Guid.Empty;
            }
            #endregion
        }

        #region 上传全文具体实现
        /// <summary>
        /// 上传题录全文具体实现 
        /// </summary>
        /// <param name="bibliography">题录实体</param>
        private void UploadFullText(Bibliography bibliography)
        {
            // A null record is skipped silently, with no event raised.
            if (bibliography == null)
            {
                return;
            }
            BackMissionEventArgs e = new BackMissionEventArgs();
            e.Type = BackMissionType.UploadFullText;
            e.Status = BackMissionStatus.Running;
            e.Message = string.Format("题录名称:{0}\n\r全文地址:{1}", bibliography.Title, bibliography.LocalFulltext);
            // The same event args object goes to the start event and then to either the complete
            // or the failure event, so subscribers can match the calls.
            StartBackMission(null, e);
            Guid fileId = UpLoadFile(bibliography.BibliographyId, requestAddress, Source .Direct .ToString (), bibliography.LocalFulltext);
            
            // Only a non-empty id counts as success. The record then gets FileId and LastUpdate
            // and is saved, and the next pass skips it because its FileId is no longer empty.
            if (fileId != Guid.Empty)
            {
                bibliography.FileId = fileId;
                bibliography.LastUpdate = DateTime.Now;
                CompleteBackMission(null, e);
                BibliographyBll.UpdateBibliography(bibliography);

                Thread.Sleep(1000);

                // UpdateBib is a public delegate field, not an event, so outside code can set it
                // to null. This check guards against that.
                if (UpLoad.UpdateBib != null)
                {

                    UpLoad.UpdateBib(bibliography, 1);

                }

            }
            else
            {
                // 记录上传失败的题录
                errorUpLoad.Add(bibliography);
                // A failed record stays in errorUpLoad, and the loop skips it on every later pass.
                // The list is only added to, so the record is not retried while the process runs.
                UpdateBackMission(null, e);

            }
        }
        #endregion

        #region 上传全文
        /// <summary>
        /// 上传全文线程
        /// </summary>
        private void UploadFile()
        {
            // Runs until the process ends. Each pass swallows all exceptions and then sleeps 60
            // seconds, so one failing pass does not stop later ones.
            while (true)
            {
                try
                {

                    IList<Bibliography> bibs = BibliographyBll.GetUploadFileBibliographies();
                    Bibliography bib;
                    bool isContinue;
                    foreach (Bibliography item in bibs)
                    {
                        bib = item;
                        isContinue = false;

                        // Linear match by BibliographyId against earlier failures. Records with a
                        // FileId already set are also skipped, and only the rest have their extra
                        // data loaded and are uploaded.
                        foreach (Bibliography error in errorUpLoad)
                        {
                            if (item.BibliographyId == error.BibliographyId)
                            {
                                isContinue = true;
                                break;
                            }
                        }
                        // 跳过上传失败过的全文
                        if (!isContinue && item.FileId==Guid.Empty)
                        {
                            BibliographyBll.LoadExtraData(ref bib);
                            UploadFullText(bib);
                        }
                    }
                }
                catch
                {
                }
                // 线程睡眠一分钟
                Thread.Sleep(60000);
            }
        }
        #endregion

        #region 上传全文
        /// <summary>
        /// 后台线程启动 
        /// </summary>
        public static void UploadFileStrat()
        {
            UpLoad Upload = new UpLoad();
            // A background thread does not keep the application alive. Each call starts another
            // loop that uses the same static state.
            Thread UploadThread = new Thread(Upload.UploadFile) { Name = "UploadFile", IsBackground = true };
            UploadThread.Start();
        }
        #endregion

        #region private method
        #region HttpUpload
        /// <summary>
        /// 上传文件构建协议
        /// </summary>
        /// <param name="s">字符流</param>
        /// <param name="cd">用什么解析文件条目</param>
        /// <param name="data">文件二进制流</param>
        /// <param name="boundary">边际</param>
        public static void WriteItem(Stream s, string cd, byte[] data, byte[] boundary)
        {
            // Each part is written as: boundary, CRLF, "Content-Disposition: " plus cd, CRLF, a
            // blank CRLF line, then the data and CRLF. The blank line ends the part headers.
            s.Write(boundary, 0, boundary.Length); s.WriteByte(13); s.WriteByte(10);

            s.Write(cdHead, 0, cdHead.Length);//Content-Disposition: 
            // cd may itself hold "\r\nContent-Type: ..." as the file part does, which adds a
            // second header line before the blank line.
            byte[] b = Encoding.UTF8.GetBytes(cd);
            s.Write(b, 0, b.Length);
            s.WriteByte(13); s.WriteByte(10);

            s.WriteByte(13); s.WriteByte(10);

            s.Write(data, 0, data.Length); s.WriteByte(13); s.WriteByte(10);
        }

        public static void WriteEnd(Stream s, byte[] boundary)
        {
            // The closing delimiter is the boundary followed by "--" and CRLF, which marks the end
            // of the multipart body.
            s.Write(boundary, 0, boundary.Length);
            s.WriteByte((byte)'-'); s.WriteByte((byte)'-'); s.WriteByte(13); s.WriteByte(10);
        }

        /// <summary>
        /// 随机字符串，长度12
        /// </summary>
        /// <returns></returns>
        public static string RandomString()
        {
            Random ranlen = new Random();
            StringBuilder rand = new StringBuilder();
            for (int i = 0; i < 12; i++)
            {
                // A Random is created on each call, so its seed comes from the clock. Each of the
                // 12 characters comes from an index returned by Next(15).
                rand.Append(random[ranlen.Next(15)]);
            }
            return rand.ToString();
        }

        public static string GetFileMIME(string FilePath)
        {
            FileInfo file = new FileInfo(FilePath);
            string hz = file.Extension;
            // The file extension, such as ".pdf", is looked up as a key under HKEY_CLASSES_ROOT.
            RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(hz);
            if (regKey == null) return "application/x-msdownload";

            // Returns the key's "Content Type" value. A missing key, a missing value or a
            // non-string value all give "application/x-msdownload".
            return (regKey.GetValue("Content Type", "application/x-msdownload") as string) ?? "application/x-msdownload";
        }
        #endregion

        #endregion

    }
}
