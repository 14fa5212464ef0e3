using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.AutoUpdateBibliography;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

using Ixririo.EvleVo.Model;

using EvleVo.KMS.Clients.Delegates;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 数据库检索类
    /// </summary>
    public class FullTextSearch
    {
        /// <summary>
        /// 何种数据库的检索 
        /// </summary>
        private static PhysicalData<DownLoadFullFile> DownLoadFullFileDAL = PhysicalData<DownLoadFullFile>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// 题录更新对象
        /// </summary>
        private static AutoUpdateBib aotoUpdateBll = new AutoUpdateBib();

        /// <summary>
        /// 题录对象
        /// </summary>
        private static BibliographyBLL bibBll = new BibliographyBLL();

        /// <summary>
        /// 附件对象
        /// </summary>
        private static AttachmentBLL attachBll = new AttachmentBLL();

        /// <summary>
        /// 证件登录失败事件（修改）
        /// </summary>
        public static LoginFailureItemHandler LoginFailure;

        /// <summary>
        /// 验证码登录失败事件
        /// </summary>
        public static LoginValidateItemHandler LoginValidate;

        /// <summary>
        /// 通知栏事件
        /// </summary>
        public static ShowNotifyIcon ShowNotify = delegate { };

        /// <summary>
        /// 通知栏更新题录方法
        /// </summary>
        public static UpdateBibliography RefurbishBibliography = delegate { };

        /// <summary>
        /// 下载按钮锁定事件
        /// </summary>
        public static DownLoadFullTextOrAutoBibEvent IsShowEvent;

        /// <summary>
        /// 托盘单例
        /// </summary>
        static ShowNotifyIcon showNotifyIcon;

        /// <summary>
        /// 更新题录单例
        /// </summary>
        static UpdateBibliography updateBibliography;

        /// <summary>
        /// 证件登录验证失败事件
        /// </summary>
        public static LoginValidateItemHandler LoginValidateError;

        /// <summary>
        /// 查询所有全文下载的记录
        /// </summary>
        /// <returns></returns>
        public List<DownLoadFullFile> GetAllList()
        {
            List<DownLoadFullFile> downLoadFullFileItemSet = null;

            // An empty QueryTerms with an empty SortOrder selects every row in the table with no
            // particular order.
            QueryTerms query = new QueryTerms();
            downLoadFullFileItemSet = DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder());
            return downLoadFullFileItemSet;
        }

        /// <summary>
        /// 删除下载全文的题录
        /// 此记录未完成时，不能删除
        /// 当删除全文自动获取中的记录，需要还原全文下载按钮的可用
        /// </summary>
        /// <param name="recordId">全文获取表ID</param>
        /// <returns></returns>
        public static bool DeleteDownloadRecord(Guid recordId)
        {
            bool result = false;
            DownLoadFullFile downloadfull = DownLoadFullFileDAL.SelectItemByItemId(recordId);
            if (downloadfull != null)
            {
                // A row whose search or download is in progress is kept, so the caller gets false.
                // It also gets false when no row has that ID. Every other state, finished or
                // failed, is deleted and returns true.
                if (downloadfull.State != DownLoadFullFileState.F_Searching && downloadfull.State != DownLoadFullFileState.F_Downloading)
                {
                    DownLoadFullFileDAL.Delete(recordId);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 全文获取按状态自动查询 state:0-等待中，1-扫描中，2-下载中
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static List<DownLoadFullFile> GetDownLoadFullFileByState(DownLoadFullFileState state)
        {
            // State is stored as an integer, so the enum is converted before matching. Rows come
            // back newest ReferDate first.
            QueryTerms query = new QueryTerms(new Term(typeof(DownLoadFullFile), "State", Convert.ToInt32(state), MatchMode.Equals));

            return DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder(new SortField(typeof(DownLoadFullFile), "ReferDate", SortDirection.Descending)));
        }

        /// <summary>
        /// 全文获取我的收藏自动查询 state:0-等待中，1-扫描中，2-下载中
        /// </summary>
        /// <returns></returns>
        public static List<DownLoadFullFile> GetDownLoadFullFile()
        {
            // Queries on State values 2, 1 and 0, which the summary names downloading, scanning
            // and waiting, newest first. ProcessDownloadFullText runs this once when the thread
            // starts, before it settles into polling only unsubmitted rows.
            QueryTerms query = new QueryTerms(new Term(typeof(DownLoadFullFile), "State", 2, MatchMode.Equals));
            query.Add(new Term(typeof(DownLoadFullFile), "State", 1, MatchMode.Equals), true);
            query.Add(new Term(typeof(DownLoadFullFile), "State", 0, MatchMode.Equals), true);

            return DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder(new SortField(typeof(DownLoadFullFile), "ReferDate", SortDirection.Descending)));
        }

        /// <summary>
        /// 名录新增一条查询和下载全文的需求
        /// </summary>
        /// <param name="downLoadFullFile">查询实体</param>
        /// <returns>表示新增一条查询是否成功，true为成功，false为失败</returns>
        public static bool AddForSearch(DownLoadFullFile downLoadFullFile)
        {
            bool result = false;

            try
            {
                // The insert is skipped when SearchDownLoadFullFileByBibId reports an existing
                // request for the same bibliography. Any exception from the check or the insert is
                // swallowed, and the caller just sees false.
                if (!SearchDownLoadFullFileByBibId(downLoadFullFile.BibliographyID))
                {
                    DownLoadFullFileDAL.Insert(downLoadFullFile);
                    result = true;
                }
            }
            catch { }

            return result;

        }

        /// <summary>
        /// 新增一条查询和下载全文的需求
        /// </summary>
        /// <param name="bibliographyId">题录ID</param>
        /// <param name="url">通过该URL地址，推导出令牌号</param>
        /// <returns>表示新增一条查询是否成功，true为成功，false为失败</returns>
        public static bool AddForSearch(Guid bibliographyId, string url, string title)
        {
            bool result = false;

            try
            {
                DownLoadFullFile downLoadFullFile = new DownLoadFullFile()
                {
                    BibliographyID = bibliographyId,
                    DownLoadFullFileID = Guid.NewGuid(),
                    ReferDate = DateTime.Now,
                    State = DownLoadFullFileState.F_UnSubmit
                };
                // AccessDatabase stores the separator-joined resolver IDs built by
                // GetAccessDatabaseIdByBib. It is an empty string when no resolver matched, and
                // SearchFullText later hands it to GetConfigureResolvers.
                downLoadFullFile.AccessDatabase = GetAccessDatabaseIdByBib(url, title);
                result = AddForSearch(downLoadFullFile);
            }
            catch { }

            return result;

        }

        /// <summary>
        /// 根据题录url:得到资源的令牌号，如果找不配则默认添加
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetAccessDatabaseIdByBib(string url, string title)
        {
            string result = string.Empty;
            // Keyed by ResolverID so that a resolver listed more than once in ResolvesCache is
            // kept only once. Only resolvers flagged IsSupportFullFileDownload go in, and this set
            // is used only by the language fallback below.
            Dictionary<Guid, Resolvers> lstResolver = new Dictionary<Guid, Resolvers>();
            Dictionary<Resolvers, NameValueCollection> dicResolverValue = BibliographyAutoUpdateProcess.ResolvesCache;
            try
            {
                foreach (var resolver in dicResolverValue)
                {
                    if (resolver.Key.IsSupportFullFileDownload && !lstResolver.ContainsKey(resolver.Key.ResolverID))
                    {
                        lstResolver.Add(resolver.Key.ResolverID, resolver.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            Dictionary<Guid, List<OnlineDatabaseUrlProfix>> dicListUrl = IsIEByResolver.GetOnlineDatabaseUrlProfix();

            bool isUrl = false;
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(url))
            {
                // Every URL prefix contained in the URL appends its ResolverID plus the separator,
                // across all groups. Two prefixes of the same resolver therefore add its ID twice.
                // This pass does not check IsSupportFullFileDownload.
                foreach (var temp in dicListUrl)
                {
                    foreach (var temp1 in temp.Value)
                    {
                        if (url.Contains(temp1.UrlMainProfix))
                        {
                            builder.Append(temp1.ResolverID.ToString());
                            builder.Append('\uE666');
                            isUrl = true;
                        }
                    }
                }
            }
            //没有找到则表示还没有为每个定义，则给与默认的资源，此资源是系统中文和英文的资源
            if (!isUrl)
            {
                string default_zh = string.Empty;
                if (StringTool.GetLanguage(title) == LanguageSystemEnum.CTSystem)
                {
                    default_zh = "zh-CHS（中文）";
                }
                else
                {
                    default_zh = "en（英文）";
                }
                foreach (var temp in lstResolver)
                {
                    if (temp.Value.HoldStringData == default_zh)
                    {
                        builder.Append(temp.Value.ResolverID.ToString());
                        builder.Append('\uE666');
                    }
                }
            }
            string tem = builder.ToString();
            // Drops only the trailing separator. For example, IDs g1 and g2 give "g1<sep>g2<sep>",
            // which becomes "g1<sep>g2". A builder with nothing in it yields an empty string.
            int index = tem.LastIndexOf('\uE666');
            if (index != -1)
            {
                tem = tem.Remove(index, 1);
            }

            result = tem;

            return result;
        }

        /// <summary>
        /// 查询该题录是否已经添加了查询需求
        /// 1、需要下载全文的题录，需要查询数据库是否已经添加了该需求
        /// </summary>
        /// <param name="bibliographyId"></param>
        /// <returns></returns>
        public static bool SearchDownLoadFullFileByBibId(Guid bibliographyId)
        {
            // All rows for the bibliography are fetched, but only the first row returned decides
            // the result. A null or empty result reports that no request exists.
            QueryTerms query = new QueryTerms(new Term(typeof(DownLoadFullFile), "BibliographyID", bibliographyId, MatchMode.Equals));
            List<DownLoadFullFile> downLoadFullFileItemSet = DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder());
            bool result = false;
            if (downLoadFullFileItemSet != null)
            {
                if (downLoadFullFileItemSet.Count > 0)
                {
                    if (downLoadFullFileItemSet[0].State != DownLoadFullFileState.F_NotFound
                        && downLoadFullFileItemSet[0].State != DownLoadFullFileState.F_DownloadError
                        && downLoadFullFileItemSet[0].State == DownLoadFullFileState.F_IPError)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 添加下载全文的检索需求
        /// 需要在添加下载批量全文需求时调用
        /// 要求下载的题录的附件必须是链接
        /// </summary>
        /// <param name="bibliography">题录</param>
        /// <param name="accessDatabaseId">来源（通过此代表来自哪个库：维普以及知网等）</param>
        public static void AddFullFileSearch(Bibliography bibliography, Guid accessDatabaseId)
        {
            // A null record or an empty source ID adds nothing. Otherwise the new row goes through
            // AddForSearch, so the duplicate check applies and any failure is silent.
            if (bibliography == null || accessDatabaseId == Guid.Empty)
            {
                return;
            }
            DownLoadFullFile downLoadFullFile = new DownLoadFullFile()
            {
                BibliographyID = bibliography.BibliographyId,
                DownLoadFullFileID = Guid.NewGuid(),
                ReferDate = DateTime.Now,
                State = DownLoadFullFileState.F_UnSubmit,
                AccessDatabase = accessDatabaseId.ToString()
            };
            AddForSearch(downLoadFullFile);
        }


        /// <summary>
        /// 全文获取自动开始查询
        /// GetDownLoadFullFile() 获得全文获取自动表里的数据
        /// SearchFullText() 查询全文
        /// </summary>
        public static void StartSearch()
        {
            // As a background thread it does not keep the process alive at exit, which matters
            // because ProcessDownloadFullText never returns. Each call starts another loop polling
            // the same rows.
            Thread thread = new Thread(new ThreadStart(ProcessDownloadFullText))
              {
                  IsBackground = true,
                  Name = "全文自动搜索"
              };
            thread.Start();
        }

        /// <summary>
        /// 全文下载服务过程
        /// </summary>
        /// <param name="state">参数对象</param>
        private static void Process(object state)
        {
            try
            {
                //SubmitTask:添加任务操作
                QueryTerms query = new QueryTerms();
                // State 0 rows are read oldest ReferDate first and submitted in batches. A batch
                // goes out when i reaches a nonzero multiple of 30, so the first batch holds 31
                // rows (indices 0–30) and later ones hold 30. For example, 70 rows go as 31, 30
                // and a final 9.
                Term readyToDownTerm = new Term(typeof(DownLoadFullFile), "State", 0, MatchMode.Equals);
                query.Add(readyToDownTerm);
                List<DownLoadFullFile> lstReadyDownFullFileItemSet = DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder(new SortField(typeof(DownLoadFullFile), "ReferDate")));
                List<DownLoadFullFile> lstSubmitItemSet = new List<DownLoadFullFile>();
                for (int i = 0; i < lstReadyDownFullFileItemSet.Count; i++)
                {
                    lstSubmitItemSet.Add(lstReadyDownFullFileItemSet[i]);
                    if (i != 0 && i % 30 == 0)
                    {
                        SubmitTask(lstSubmitItemSet);
                        lstSubmitItemSet.Clear();
                    }
                }
                if (lstSubmitItemSet.Count > 0)
                {
                    SubmitTask(lstSubmitItemSet);
                }
                //DownloadTas:下载全文操作
                query = new QueryTerms();

                // State 1 rows are sorted by JobNumber so that rows of one job sit together.
                // tempJobNumber then lets GetResult run once per job rather than once per row.
                // Rows whose JobNumber is 0 match the starting value and are not fetched.
                readyToDownTerm = new Term(typeof(DownLoadFullFile), "State", 1, MatchMode.Equals);
                query.Add(readyToDownTerm);
                List<DownLoadFullFile> downLoadFullFileItemSet = DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder(new SortField(typeof(DownLoadFullFile), "JobNumber")));
                int tempJobNumber = 0;
                List<Ixririo.EvleVo.Model.Bibliography> lstBibliography = null;
                foreach (var item in downLoadFullFileItemSet)
                {
                    if (tempJobNumber != item.JobNumber)
                    {
                        tempJobNumber = item.JobNumber;
                        bool result = aotoUpdateBll.GetResult(UserContext.Current.Username, UserContext.Current.Password, tempJobNumber, out lstBibliography);
                        if (result)
                        {
                            foreach (var itemBiblio in lstBibliography)
                            {
                                query = new QueryTerms();
                                Term term = new Term(typeof(DownLoadFullFile), "BibliographyID", itemBiblio.BibliographyId, MatchMode.Equals);
                                Term term1 = new Term(typeof(DownLoadFullFile), "JobNumber", tempJobNumber, MatchMode.Equals);
                                query.Add(term);
                                query.Add(term1);
                                // Takes the first row for this bibliography and job. An empty
                                // result throws here, and the outer catch ends the whole pass.
                                var downLoadFullFileItem = DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder(new SortField(typeof(DownLoadFullFile), "JobNumber")))[0];

                                // Only rows still in F_Searching get a download queued. Each one
                                // runs DownloadTask on the thread pool with the converted record
                                // and its job number.
                                if (downLoadFullFileItem.State == DownLoadFullFileState.F_Searching)
                                {
                                    Bibliography bb = ModelConvertor.ConvertBibliography(itemBiblio);
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadTask), new ParameterObject(bb, tempJobNumber));
                                }
                            }
                        }
                    }
                }


            }
            catch
            {
                // Any failure abandons the rest of the pass and blocks the caller for 30 seconds
                // before returning.
                Thread.Sleep(30 * 1000);
            }

        }

        /// <summary>
        /// 提交任务
        /// </summary>
        /// <param name="submitList">提交列表</param>
        private static void SubmitTask(List<DownLoadFullFile> submitList)
        {
            // The whole batch shares the one job number returned by the remote submit. Each row is
            // stamped with it, timed from now and moved to F_Searching, which puts it in the set
            // that Process's second query picks up.
            int jobNumber = aotoUpdateBll.SubmitTask(UserContext.Current.Username, UserContext.Current.Password, GetUpdateTask(submitList));
            foreach (var item in submitList)
            {
                item.JobNumber = jobNumber;
                item.StartDate = DateTime.Now;
                item.State = DownLoadFullFileState.F_Searching;
                DownLoadFullFileDAL.Update(item);
            }
        }

        /// <summary>
        /// 下载任务
        /// </summary>
        /// <param name="parameterObject">参数对象</param>
        private static void DownloadTask(object parameterObject)
        {
            bool result = false;
            long fileSize = 0;
            ParameterObject pObj = parameterObject as ParameterObject;
            DownLoadFullFile downLoadFullFile = null;

            // DownloadTask runs on several pool threads at once, so each read and update of the
            // shared DAL is done under a lock on it. The first row matching bibliography and job
            // is used.
            lock (DownLoadFullFileDAL)
            {
                QueryTerms query = new QueryTerms();
                Term termBibliographyID = new Term(typeof(DownLoadFullFile), "BibliographyID", pObj.ParameterBibliography.BibliographyId, MatchMode.Equals);
                Term temJobNumber = new Term(typeof(DownLoadFullFile), "JobNumber", pObj.JobNumber, MatchMode.Equals);
                query.Add(termBibliographyID);
                query.Add(temJobNumber);
                downLoadFullFile = DownLoadFullFileDAL.SelectItemSetByQueryTerms(query, new SortOrder())[0];
            }
            //该题录在万方能查询到的全文地址
            string fullfileAddress = pObj.ParameterBibliography.CustomString2;
            //该题录名称
            string fullTitle = pObj.ParameterBibliography.Title;
            // The path has no extension yet. DownFile appends one taken from Content-Disposition
            // and may change the name to avoid a clash, which is why the path is passed by ref.
            string localPath = string.Format("{0}\\{1}", Setting.AttachmentPath, RemoveSpecialChar(fullTitle));
            // An empty download address means nothing was found. The row is closed as F_NotFound
            // and no request is made.
            if (string.IsNullOrEmpty(fullfileAddress))
            {
                downLoadFullFile.CompleteDate = DateTime.Now;
                downLoadFullFile.State = DownLoadFullFileState.F_NotFound;
                downLoadFullFile.UserDate = DataFormat.ConvertTime(downLoadFullFile.CompleteDate, downLoadFullFile.StartDate);
                lock (DownLoadFullFileDAL)
                {
                    DownLoadFullFileDAL.Update(downLoadFullFile);
                }
                return;
            }

            try
            {
                // An exception from DownFile is recorded as F_DownloadError together with whatever
                // local path had been reached. A false return with no exception is handled the
                // same way further down.
                result = DownFile(pObj.ParameterBibliography.CustomString2, ref localPath, out fileSize);
            }
            catch
            {
                downLoadFullFile.CompleteDate = DateTime.Now;
                downLoadFullFile.Souce = pObj.ParameterBibliography.CustomString1;
                downLoadFullFile.State = DownLoadFullFileState.F_DownloadError;
                downLoadFullFile.UserDate = DataFormat.ConvertTime(downLoadFullFile.CompleteDate, downLoadFullFile.StartDate);
                downLoadFullFile.LocalFullFile = localPath;
                lock (DownLoadFullFileDAL)
                {
                    DownLoadFullFileDAL.Update(downLoadFullFile);
                }
                return;
            }
            if (result == true)
            {
                downLoadFullFile.CompleteDate = DateTime.Now;
                downLoadFullFile.Souce = pObj.ParameterBibliography.CustomString1;
                downLoadFullFile.State = DownLoadFullFileState.F_Download;
                downLoadFullFile.UserDate = DataFormat.ConvertTime(downLoadFullFile.CompleteDate, downLoadFullFile.StartDate);
                downLoadFullFile.OfficialBibliographyId = pObj.ParameterBibliography.BibliographyId;
                downLoadFullFile.LocalFullFile = localPath;
                lock (DownLoadFullFileDAL)
                {
                    DownLoadFullFileDAL.Update(downLoadFullFile);
                }
                // Under a lock on the shared bibliography object, the original record is updated
                // with the local path. The same object is then given a fresh ID and Reserve 1 and
                // created again in an empty Folder, so a second record is added.
                lock (bibBll)
                {
                    pObj.ParameterBibliography.LocalFulltext = localPath;
                    bibBll.Update(pObj.ParameterBibliography);

                    pObj.ParameterBibliography.BibliographyId = Guid.NewGuid();
                    pObj.ParameterBibliography.Reserve = 1;
                    bibBll.Create(pObj.ParameterBibliography,new Folder());
                }
                // The attachment points at the row's original bibliography ID. The object passed
                // to Create alongside it is the copy that was just created with a new ID.
                Attachment attachment = new Attachment()
                {
                    Address = localPath,
                    BibliographyId = downLoadFullFile.BibliographyID,
                    DateCreated = DateTime.Now,
                    Type = AttachmentType.File,
                    AttachmentId = Guid.NewGuid(),
                    Deleted = ItemDeleted.None,
                    Size = (int)fileSize,
                    LastUpdate = DateTime.Now,
                    Title = fullTitle.Substring(0, fullTitle.LastIndexOf("."))
                };
                AttachmentBLL attachmentBLL = new AttachmentBLL();
                attachmentBLL.Create(attachment, pObj.ParameterBibliography);
            }
            else
            {
                downLoadFullFile.CompleteDate = DateTime.Now;
                downLoadFullFile.Souce = pObj.ParameterBibliography.CustomString1;
                downLoadFullFile.State = DownLoadFullFileState.F_DownloadError;
                downLoadFullFile.UserDate = DataFormat.ConvertTime(downLoadFullFile.CompleteDate, downLoadFullFile.StartDate);
                downLoadFullFile.LocalFullFile = localPath;
                lock (DownLoadFullFileDAL)
                {
                    DownLoadFullFileDAL.Update(downLoadFullFile);
                }
            }
        }


        /// <summary>
        /// 下载指定的异步请求资源的指定的本地文件名
        /// </summary>
        /// <param name="url">要下载的Web资源,异步请求</param>
        /// <param name="localPath">要保存的本地文件路径名</param>
        /// <param name="fileSize">文件大小</param>
        /// <returns>true表示正常，false表示下载无效的文件</returns>
        private static bool DownFile(string url, ref string localPath, out long fileSize)
        {
            bool result = false;
            HttpWebRequest httpWebReq = (HttpWebRequest)WebRequest.Create(url);
            WebResponse httpWebRes = httpWebReq.GetResponse();
            // The extension is the text from the header's last '.' to its end, cleaned by
            // RemoveSpecialChar. For example, `filename="a.pdf"` ends in `.pdf"` and becomes
            // ".pdf". Without the header the path keeps no extension.
            if (!string.IsNullOrEmpty(httpWebRes.Headers["Content-Disposition"]))//存在下载的名称
            {
                string temp = httpWebRes.Headers["Content-Disposition"];
                int lastIndexOf = temp.LastIndexOf(".");
                string fileExtension = RemoveSpecialChar(temp.Substring(lastIndexOf, temp.Length - lastIndexOf));
                if (File.Exists(localPath + fileExtension))
                {
                    // On a name clash, hour, minute, second and a random 0–99 are appended as
                    // unpadded digits. For example, 9:05:07 with 42 gives "title95742.pdf".
                    localPath = localPath + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + new Random().Next(100).ToString() + fileExtension;
                }
                else
                {
                    localPath = localPath + fileExtension;
                }
            }
            //文件大小
            long totalLength = 0;
            string contentType = httpWebRes.ContentType;

            // Any content type containing "text/html" is not saved, and the method returns false
            // with size 0. The caller then records a download error.
            if (!contentType.Contains("text/html")) //表示不是HTML文件
            {
                using (FileStream fileWriter = new FileStream(localPath, FileMode.OpenOrCreate))
                {

                    fileWriter.Position = 0;
                    Stream sr = httpWebRes.GetResponseStream();
                    int maxReadCount = 1024 * 10;
                    byte[] buffer = new byte[maxReadCount];
                    int forReturn = 0;
                    // Copies the body in 10 KB chunks until Read returns 0, adding up the bytes
                    // written. That total is reported as fileSize.
                    do
                    {
                        forReturn = sr.Read(buffer, 0, maxReadCount);
                        fileWriter.Write(buffer, 0, forReturn);
                        totalLength = totalLength + forReturn;

                    }
                    while (forReturn > 0);
                    result = true;
                }
            }
            // The response is closed on both the saved and the HTML paths. It is not closed when
            // an exception escapes earlier.
            httpWebRes.Close();
            fileSize = totalLength;
            return result;
        }

        /// <summary>
        /// 根据题录信息获取批量提交更新的列表
        /// </summary>
        /// <param name="submitList">当前提交的任务列表</param>
        /// <returns>批量自动更新列表</returns>
        private static List<UpdateTask> GetUpdateTask(List<DownLoadFullFile> submitList)
        {
            List<UpdateTask> lstTask = new List<UpdateTask>();
            UpdateTask task = null;
            Bibliography tempBibliography = null;
            foreach (var item in submitList)
            {
                // Each queued row is turned into a remote task built from its stored bibliography.
                // Authors, ID, title, type and language are copied, and the search type is always
                // FullFileSearch.
                tempBibliography = bibBll.GetBibliographyByBibliograpyId(item.BibliographyID);
                task = new UpdateTask();
                task.Authors = tempBibliography.Authors;
                task.BibliographyId = tempBibliography.BibliographyId;
                task.BibliographyTitle = tempBibliography.Title;
                // Only the exact value "zh-CHS" maps to "CTSystem". Every other language,
                // including null, is sent as "NonCTStstem".
                task.Language = tempBibliography.Language == "zh-CHS" ? "CTSystem" : "NonCTStstem";
                task.Type = tempBibliography.Type;
                task.SearchType = SearchType.FullFileSearch;
                lstTask.Add(task);
            }
            return lstTask;
        }

        /// <summary>
        /// 过滤字符串中的特殊字符
        /// </summary>
        /// <param name="title">需要处理的字符串</param>
        /// <returns>替换后的字符串内容</returns>
        private static string RemoveSpecialChar(string title)
        {
            // Removes CR, LF and the characters Windows forbids in file names, and keeps
            // everything else, including dots and spaces. For example, `a:b?.pdf"` becomes
            // "ab.pdf". Null or empty input gives an empty string.
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(title))
            {
                foreach (char temp in title)
                {
                    switch (temp)
                    {
                        case '\n':
                            continue;
                        case '\r':
                            continue;
                        case '\"':
                            continue;
                        case '*':
                            continue;
                        case '/':
                            continue;
                        case ':':
                            continue;
                        case '<':
                            continue;
                        case '>':
                            continue;
                        case '?':
                            continue;
                        case '\\':
                            continue;
                        case '|':
                            continue;
                        default:
                            sb.Append(temp);
                            break;
                    }

                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 下载全文
        /// </summary>
        private static void ProcessDownloadFullText()
        {
            //查询“我的收藏”是否有需要全文下载的
            List<DownLoadFullFile> _downLoadFullFileItemSetInSave = GetDownLoadFullFile();
            // While any request is waiting or active, Setting.IsBackTaskAutoFullText is set and
            // IsShowEvent(true) locks the download button. The unlock call is skipped while the
            // bibliography auto-update task (IsBackTaskAutoBib) is also running, because both
            // tasks share the button.
            if (_downLoadFullFileItemSetInSave != null && _downLoadFullFileItemSetInSave.Count > 0)
            {
                Setting.IsBackTaskAutoFullText = true;
                if (IsShowEvent != null)
                {
                    IsShowEvent(true);
                }
            }
            else
            {
                Setting.IsBackTaskAutoFullText = false;
                if (IsShowEvent != null && !Setting.IsBackTaskAutoBib)
                {
                    IsShowEvent(false);
                }
            }
            // On start-up every unfinished row is searched again, whatever state it was left in. A
            // failure on one row marks it F_DownloadError and posts a tray message, and the loop
            // moves on to the next row.
            foreach (var temp in _downLoadFullFileItemSetInSave)
            {
                try
                {
                    SearchFullText(temp);
                }
                catch (Exception)
                {
                    temp.CompleteDate = DateTime.Now;
                    temp.State = DownLoadFullFileState.F_DownloadError;
                    temp.UserDate = DataFormat.ConvertTime(temp.CompleteDate, temp.StartDate);
                    Bibliography bibObject = bibBll.GetBibliographyByBibliograpyId(temp.BibliographyID, true);
                    DownLoadFullFileDAL.Update(temp);
                    if (ShowNotify != null)
                    {
                        ShowNotify.Invoke("下载失败!", bibObject == null ? "该题录已删除" : bibObject.Title);
                    }
                }
            }
            // Starts as the start-up list. If the query below throws, the variable keeps its
            // previous list, and those rows are passed to SearchFullText again.
            List<DownLoadFullFile> _downLoadFullFileItemSetWaitingScan = _downLoadFullFileItemSetInSave;
            while (true)
            {
                try
                {
                    // Each pass picks up only F_UnSubmit rows, that is, requests added since the
                    // last pass. SearchFullText moves each one out of that state.
                    _downLoadFullFileItemSetWaitingScan = GetDownLoadFullFileByState(DownLoadFullFileState.F_UnSubmit);
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write("GetDownLoadFullFileByState出错:" + ex.Message + "," + ex.StackTrace);
                }
                if (_downLoadFullFileItemSetWaitingScan != null && _downLoadFullFileItemSetWaitingScan.Count > 0)
                {
                    Setting.IsBackTaskAutoFullText = true;
                    if (IsShowEvent != null)
                    {
                        IsShowEvent(true);
                    }
                }
                else
                {
                    Setting.IsBackTaskAutoFullText = false;
                    if (IsShowEvent != null && !Setting.IsBackTaskAutoBib)
                    {
                        IsShowEvent(false);
                    }
                }

                foreach (var temp in _downLoadFullFileItemSetWaitingScan)
                {
                    try
                    {
                        SearchFullText(temp);
                    }
                    catch (Exception)
                    {
                        temp.CompleteDate = DateTime.Now;
                        temp.State = DownLoadFullFileState.F_DownloadError;
                        temp.UserDate = DataFormat.ConvertTime(temp.CompleteDate, temp.StartDate);
                        Bibliography bibObject = bibBll.GetBibliographyByBibliograpyId(temp.BibliographyID, true);
                        DownLoadFullFileDAL.Update(temp);
                        if (ShowNotify != null)
                        {
                            ShowNotify.Invoke("下载失败!", bibObject == null ? "该题录已删除" : bibObject.Title);
                        }

                        Setting.IsBackTaskAutoFullText = false;
                        if (IsShowEvent != null && !Setting.IsBackTaskAutoBib)
                        {
                            IsShowEvent(false);
                        }
                        // After a failed row the task releases the button flag and pauses two
                        // minutes before the next row. A burst of failures therefore slows the
                        // pass down.
                        Thread.Sleep(2 * 60 * 1000);
                    }
                }
                // After each pass the button is unlocked unless the bibliography task is running.
                // The thread then sleeps two minutes before polling again.
                if (IsShowEvent != null && !Setting.IsBackTaskAutoBib)
                {
                    IsShowEvent(false);
                }

                Thread.Sleep(2 * 60 * 1000);
            }
        }

        /// <summary>
        /// 查询全文
        /// </summary>
        /// <param name="tempDownLoadFullFile">全文获取表的实体</param>
        private static void SearchFullText(DownLoadFullFile tempDownLoadFullFile)
        {
            //判断全文获取实体是否存在，按题录Id和数据来源来查询题录
            if (tempDownLoadFullFile == null)
            {
                return;
            }
            //查询该题录是否存在
            Bibliography bibObject = bibBll.GetBibliographyByBibliograpyId(tempDownLoadFullFile.BibliographyID, true);
            // A request whose bibliography has since been deleted is closed as F_BibDelete without
            // a tray message.
            if (bibObject == null)//题录不存在
            {
                tempDownLoadFullFile.CompleteDate = DateTime.Now;
                tempDownLoadFullFile.State = DownLoadFullFileState.F_BibDelete;//题录已删除
                tempDownLoadFullFile.UserDate = DataFormat.ConvertTime(tempDownLoadFullFile.CompleteDate, tempDownLoadFullFile.StartDate);
                DownLoadFullFileDAL.Update(tempDownLoadFullFile);
                return;
            }

            // The row is saved as F_Searching before the slow extraction starts. Until it
            // finishes, DeleteDownloadRecord refuses to remove it.
            tempDownLoadFullFile.State = DownLoadFullFileState.F_Searching;
            tempDownLoadFullFile.ReferDate = DateTime.Now;

            DownLoadFullFileDAL.Update(tempDownLoadFullFile);

            OfficialMetadataResolveManager dataResolveManager = new OfficialMetadataResolveManager(BibliographyAutoUpdateProcess.ResolvesCache);



            List<OfficalMetaProcessData> lstOfficialMetaAccessResult = new List<OfficalMetaProcessData>();


            string remarkMessage = string.Empty; // the remark message of last access

            List<string> tempTermList = new List<string>();
            // One extra search term is chosen by record type: the first author for books,
            // standards, conference papers and book sections; Media for patents; ISSN for
            // journals. Other types get none, and an empty source value adds nothing.
            switch (bibObject.Type)
            {
                case BibliographyType.Book:
                case BibliographyType.Standard:
                case BibliographyType.Conference:
                case BibliographyType.BookSection:
                    if (bibObject.Authors != null && bibObject.Authors.Length > 0)
                    {
                        tempTermList.Add(bibObject.Authors[0].FullName);
                    }
                    break;
                case BibliographyType.Patent:
                    if (!string.IsNullOrEmpty(bibObject.Media))
                    {
                        tempTermList.Add(bibObject.Media);
                    }
                    break;
                case BibliographyType.Journal:
                    if (!string.IsNullOrEmpty(bibObject.ISSN))
                    {
                        tempTermList.Add(bibObject.ISSN);
                    }
                    break;
                default:
                    break;
            }
            string fileName = string.Empty;
            string fileExtension = string.Empty;
            string saveFileName = string.Empty;
            //获取下载全文列表
            OfficialMetadataResolveManager.LoginFailure = LoginFailure;
            OfficialMetadataResolveManager.LoginValidate = LoginValidate;
            OfficialMetadataResolveManager.LoginValidateError = LoginValidateError;
            string language = StringTool.GetLanguage(bibObject.Title).ToString();
           DownLoadFullFileState downloadState = DownLoadFullFileState.F_NotFound;
           byte[] fileBytes = dataResolveManager.ExtractorFullFile(bibObject.Title, language, out fileName,
                bibObject.Type, BibliographyAutoUpdateProcess.GetConfigureResolvers(tempDownLoadFullFile.AccessDatabase),
                bibObject.BibliographyId, out lstOfficialMetaAccessResult, out remarkMessage, tempTermList.ToArray(),
                out fileExtension, out saveFileName, out downloadState);

            if (fileBytes == null)
            {
                Console.WriteLine("下载全文===题录<全文自动下载>：{0}", "未下载成功");
                tempDownLoadFullFile.CompleteDate = DateTime.Now;
                // With no bytes, IP and credential errors are stored as reported. Otherwise a
                // returned fileName means a source was found but not fetched, giving
                // F_DownloadError with the source name. An empty fileName means F_NotFound.
                switch (downloadState)
                {
                    case Model.DownLoadFullFileState.F_IPError:
                    case Model.DownLoadFullFileState.F_UserNameOrPassError:
                        tempDownLoadFullFile.State = downloadState;
                        break;
                    default:
                        if(string.IsNullOrEmpty(fileName))
                        {
                            tempDownLoadFullFile.State = DownLoadFullFileState.F_NotFound;
                        }
                        else
                        {
                            tempDownLoadFullFile.State = DownLoadFullFileState.F_DownloadError;
                            tempDownLoadFullFile.Souce = fileName;
                        }
                        break;
                }
                tempDownLoadFullFile.UserDate = DataFormat.ConvertTime(tempDownLoadFullFile.CompleteDate, tempDownLoadFullFile.StartDate);
                DownLoadFullFileDAL.Update(tempDownLoadFullFile);
                if (ShowNotify != null)
                {
                    ShowNotify.Invoke("下载失败!", bibObject == null ? "该题录已删除" : bibObject.Title);
                }
                return;
            }
            else
            {
                try
                {
                    Console.WriteLine("下载全文===题录<全文自动下载>：{0}", "下载成功===准备保存全文");
                    // Both parts are cleaned, so backslashes are gone and the file always lands
                    // directly in Setting.AttachmentPath, as name.ext. Creating the directory
                    // covers a first run where that folder does not exist.
                    saveFileName = RemoveSpecialChar(saveFileName);
                    fileExtension = RemoveSpecialChar(fileExtension);
                    string copyFilePath = string.Format("{0}\\{1}.{2}", Setting.AttachmentPath, saveFileName, fileExtension);
                    Console.WriteLine("全文的保存路径为：{0}", copyFilePath);
                    DirectoryInfo info = new FileInfo(copyFilePath).Directory;

                    if (!info.Exists)
                    {
                        info.Create();
                    }
                    // On a clash, GetNewFileName numbers the copy. If it returns an empty string,
                    // the name falls back to "name_<bibliography ID>.ext".
                    if (File.Exists(copyFilePath))
                    {
                        //获取本地目录中类似的文件名
                        copyFilePath = GetNewFileName(Setting.AttachmentPath, saveFileName, fileExtension);
                        Console.WriteLine("由于已存在同名文件，对全文文件的名称进行处理后的，全文的保存路径为：{0}", copyFilePath);
                        if (string.IsNullOrEmpty(copyFilePath))
                        {
                            copyFilePath = string.Format("{0}\\{1}.{2}", Setting.AttachmentPath, saveFileName + "_" + bibObject.BibliographyId, fileExtension);
                        }
                    }
                    Console.WriteLine("所有处理已经处理完成的，全文的保存路径为：{0}", copyFilePath);
                    File.WriteAllBytes(copyFilePath, fileBytes);
                    tempDownLoadFullFile.CompleteDate = DateTime.Now;
                    tempDownLoadFullFile.Souce = fileName;
                    tempDownLoadFullFile.State = DownLoadFullFileState.F_Download;
                    tempDownLoadFullFile.UserDate = DataFormat.ConvertTime(tempDownLoadFullFile.CompleteDate, tempDownLoadFullFile.StartDate);
                    tempDownLoadFullFile.LocalFullFile = copyFilePath;
                    DownLoadFullFileDAL.Update(tempDownLoadFullFile);

                    // The record is re-read after saving the file. If it was deleted meanwhile, no
                    // attachment is added, although the row is already marked downloaded.
                    bibObject = bibBll.GetBibliographyByBibliograpyId(bibObject.BibliographyId, true);
                    if (bibObject != null)
                    {
                        bibObject.LocalFulltext = copyFilePath;
                        bibBll.Update(bibObject);
                        //保存附件
                        Attachment attachment = new Attachment()
                        {
                            Address = copyFilePath,//保存文件的绝对路径
                            BibliographyId = tempDownLoadFullFile.BibliographyID,
                            DateCreated = DateTime.Now,
                            Type = AttachmentType.FullText,
                            AttachmentId = Guid.NewGuid(),
                            Deleted = ItemDeleted.None,
                            Size = fileBytes.Length,
                            LastUpdate = DateTime.Now,
                            Title = bibObject.Title
                        };
                        attachBll.Create(attachment, bibObject);
                    }
                    Console.WriteLine("下载全文===题录<全文自动下载>：{0}", "下载成功===保存成功");
                    if (RefurbishBibliography != null)
                    {
                        RefurbishBibliography(bibObject, 0x0F000001);
                    }
                    if (ShowNotify != null)
                    {
                        string strNotifyType = string.Empty;
                        // State was set to F_Download just above and nothing changes it in
                        // between. This switch therefore always yields the success message.
                        switch (tempDownLoadFullFile.State)
                        {
                            case DownLoadFullFileState.F_Download:
                                strNotifyType = "下载成功！";
                                break;
                            case DownLoadFullFileState.F_NotFound:
                            case DownLoadFullFileState.F_DownloadError:
                            case DownLoadFullFileState.F_IPError:
                            case DownLoadFullFileState.F_UserNameOrPassError:
                                strNotifyType = "下载失败!";
                                break;
                            default:
                                break;
                        }
                        ShowNotify.Invoke(strNotifyType, bibObject == null ? "该题录已删除" : bibObject.Title);
                    }
                }
                catch (Exception)
                {
                    // A failure while writing or recording the file marks F_DownloadError and
                    // stores the source file name in LocalFullFile. The first database URL whose
                    // visit result was Available becomes Souce.
                    tempDownLoadFullFile.CompleteDate = DateTime.Now;
                    tempDownLoadFullFile.State = DownLoadFullFileState.F_DownloadError;
                    tempDownLoadFullFile.UserDate = DataFormat.ConvertTime(tempDownLoadFullFile.CompleteDate, tempDownLoadFullFile.StartDate);
                    tempDownLoadFullFile.LocalFullFile = fileName;
                    if (lstOfficialMetaAccessResult.Count > 0)
                    {
                        foreach (var temp in lstOfficialMetaAccessResult)
                        {
                            if (temp.State == VisitResult.Available)
                            {
                                tempDownLoadFullFile.Souce = temp.DatabaseUrl;
                                break;
                            }
                        }
                    }
                    DownLoadFullFileDAL.Update(tempDownLoadFullFile);
                    if (ShowNotify != null)
                    {
                        ShowNotify.Invoke("下载失败!", bibObject == null ? "该题录已删除" : bibObject.Title);
                    }
                }
            }

        }


        /// <summary>
        /// 根据文件目录，文件名以及文件的后缀，查询相同的文件且文件名相同的文件个数，已经最新的文件名
        /// </summary>
        /// <param name="saveFilePath">文件目录</param>
        /// <param name="filename">文件名</param>
        /// <param name="extension">文件后缀名</param>
        /// <returns>文件最新的文件名</returns>
        private static string GetNewFileName(string saveFilePath, string filename, string extension)
        {
            string result = "";

            // A failure listing the directory is logged and leaves files null, so an empty string
            // is returned. The caller falls back to an ID-based name.
            DirectoryInfo dir = new DirectoryInfo(saveFilePath);

            FileInfo[] files = null;
            try
            {
                string tempName = filename + "*" + extension;
                files = dir.GetFiles(tempName);
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            if (files != null && files.Length > 0)
            {
                // The new name numbers the copy by how many files already match
                // "filename*extension", e.g. with "paper.pdf" and "paper(1).pdf" present the
                // result is "paper(2).pdf"; a number already taken is passed over, so no file is
                // overwritten. Because the pattern has no dot before the extension, unrelated
                // files starting with the same name are counted too.
                int number = files.Length;
                do
                {
                    // Replace strips every occurrence of the extension text from the name, not
                    // just a trailing one. The extension arrives without a leading dot, and the
                    // format adds it back.
                    result = string.Format("{0}\\{1}({2}).{3}", saveFilePath, filename.Replace(extension, ""), number++, extension);
                } while (File.Exists(result));
            }
            return result;
        }
    }
}
