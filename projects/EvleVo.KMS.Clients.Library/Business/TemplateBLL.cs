/*
 * Manages document templates for the client. It scans a folder for .dot, .dotx, .dotm and .wpt
 * files and turns them into Template objects. It reads and writes template records through the
 * shared static tempLateDAL, and fetches system and team template listings and file bytes from the
 * server through SynchronizeProcess. A download goes through downLoadTemplate: the bytes are saved
 * into the configured template folder by writeFile, then recorded locally by insertTempToLocalData
 * and AddTemplate. Inserts and deletes of personal templates are passed to Synchronization, and
 * SynchronizeTemplate applies change-log entries from the server back to the local store and
 * template folder.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using System.IO;
using EvleVo.KMS.Clients.HttpClient;
using System.Windows.Forms;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.IDataAccess;
using System.Data;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.Business
{
    public class TemplateBLL
    {
        /// <summary>
        /// Shared data-access object for Template records, created once from
        /// UserContext.Current.UserId when the type is first initialised. Nothing in this class
        /// reassigns it, so every instance and static method works against the store for that user
        /// id.
        /// </summary>
        private static PhysicalData<Template> tempLateDAL = PhysicalData<Template>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// Used only by SynchronizeTemplate. The instance methods each create their own local
        /// SynchronizeProcess, which hides this field inside them.
        /// </summary>
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();

        /// <summary>
        /// 从路径内获取模板对象集合
        /// </summary>
        /// <param name="path">文件夹路径</param>
        /// <returns>模板对象集合</returns>
        public List<Template> GetTemplate(string path)
        {
            List<Template> list = new List<Template>();
            List<Template> temps = new List<Template>();
            // A missing folder is not an error: the method returns an empty list.
            if (Directory.Exists(path))
            {
                DirectoryInfo dire = new DirectoryInfo(path);
                foreach (FileSystemInfo file in dire.GetFiles())//循环遍历所有文件
                {
                    // The attribute test is an exact match on the whole flag set. A file marked
                    // exactly Hidden and Archive is skipped, while one marked only Hidden, or
                    // Hidden, Archive and ReadOnly, is kept.
                    if (file.Attributes == (FileAttributes.Hidden | FileAttributes.Archive))
                    {
                        continue;
                    }
                    // The extension is lower-cased only for this filter, so "Report.DOTX" gets
                    // past it.
                    if (file.Extension.ToLower() == ".dot" || file.Extension.ToLower() == ".dotx" || file.Extension.ToLower() == ".dotm" || file.Extension.ToLower() == ".wpt")//如果是指定扩展名的文件
                    {
                        Template temp = new Template();//生成基础模板对象，默认来源为本地
                        temp.Path = file.FullName;
                        string suffix = file.Extension;
                        // The switch uses the extension as it appears on disk. For "Report.DOTX"
                        // no case matches, so it falls to default: IcoIndex becomes 2 and Suffix
                        // is left unset. For ".dotx" the stored Suffix is "dotx", without the dot.
                        switch (suffix)
                        {
                            case ".dot":
                                temp.IcoIndex = 0;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            case ".dotx":
                                temp.IcoIndex = 0;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            case ".dotm":
                                temp.IcoIndex = 0;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            case ".wpt":
                                temp.IcoIndex = 1;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            default:
                                temp.IcoIndex = 2;
                                break;
                        }

                        // The display name comes from the file name. For
                        // "C:\T\Report_v2.final.dotx", the part after the last separator is
                        // "Report_v2.final.dotx", cutting at the last dot gives "Report_v2.final",
                        // and the underscore split below gives "Report".
                        string title = temp.Path.Substring(temp.Path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        if (title.Contains("."))
                        {
                            title = title.Substring(0, title.LastIndexOf('.'));
                        }

                        // Only the text before the first underscore is kept. This folds the "_"
                        // plus GUID names that writeFile creates for duplicates, and the
                        // "name_username" files that SynchronizeTemplate deletes, back to their
                        // base template name.
                        if (title.Contains("_"))
                        {
                            string[] titles = title.Split('_');
                            title = titles[0];
                        }

                        temp.TemplateName = title;  //模板名称
                        // Every scanned file is labelled local with SourceID 1, whatever the
                        // database holds for it. GetTemplate2 is the variant that looks each path
                        // up in the local records.
                        temp.SourceID = 1;  //来源
                        temp.Source = "本地模板";
                        list.Add(temp);  //添加到返回结果集
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 添加模板到数据库
        /// </summary>
        /// <param name="temp">模板对象</param>
        /// <param name="isUserTemplate">是否是个人模板</param>
        public void AddTemplate(Template temp, bool isUserTemplate)
        {
            // The record is stored first. The personal-template branch below depends on finding
            // that row by its Path.
            tempLateDAL.Insert(temp);

            //为了计算机和台式机同步
            if (isUserTemplate)
            {
                // For personal templates the new row is read back by exact Path match, and the
                // TemplateID of the first row the query returns is reported to Synchronization as
                // an insert. Calls with isUserTemplate false, such as those from
                // insertTempToLocalData, are stored but never synchronised.
                var tem = new QueryTerms(new Term(typeof(Template), "Path", temp.Path, MatchMode.Equals));
                List<Template> records = new List<Template>();
                records = tempLateDAL.SelectItemSetByQueryTerms(tem, new SortOrder());
                // If the insert added no row with this Path, records is empty and indexing throws,
                // so the sync call is never made.
                Guid templateId = records[0].TemplateID;
                Synchronization.Synchronize(ItemType.Template, templateId, OperationType.Insert);
                return;
            }
        }

        /// <summary>
        /// 获取用户可以编辑的模板
        /// </summary>
        /// <param name="localTemp">本地模板集合</param>
        /// <param name="databaseTemp">数据库模板集合</param>
        /// <returns>完整的模板集合</returns>
        private List<Template> cancelTheSameData(List<Template> localTemp, List<Template> databaseTemp)
        {
            List<Template> listTemp = new List<Template>();
            // Removes from localTemp, which is the caller's list changed in place, every entry
            // whose Path equals the Path of any database entry. After RemoveAt(i), the i-- makes
            // the loop look again at the element that slid into slot i. Example: local [A,B,C] and
            // database [B]. B is removed at i=1, i drops to 0 and steps back to 1, and C is then
            // checked.
            for (int i = 0; i < localTemp.Count; i++)
            {
                for (int j = 0; j < databaseTemp.Count; j++)
                {
                    if (localTemp[i].Path == databaseTemp[j].Path)
                    {
                        localTemp.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }
            // Surviving local entries come first in the result, followed by every database entry.
            // Database entries with SourceID 2 have their Source relabelled on the shared objects
            // themselves, not on copies.
            for (int j = 0; j < localTemp.Count; j++)
            {
                listTemp.Add(localTemp[j]);
            }
            for (int i = 0; i < databaseTemp.Count; i++)
            {
                if (databaseTemp[i].SourceID == 2)
                {
                    databaseTemp[i].Source = "用户自定义模板";
                }
                listTemp.Add(databaseTemp[i]);
            }
            return listTemp;
        }


        /// <summary>
        /// 用户从本地删除文件
        /// </summary>
        /// <param name="FilePath">文件物理路径</param>
        /// <param name="isUserTemplate">是否是个人模板删除</param>
        public void deleteFile(string FilePath, bool isUserTemplate)
        {
            try
            {
                if (isUserTemplate)
                {
                    // The record is queried before anything is deleted, so its TemplateID can
                    // still be read from the list after the row has gone.
                    var tem = new QueryTerms(new Term(typeof(Template), "Path", FilePath, MatchMode.Equals));
                    List<Template> records = new List<Template>();
                    records = tempLateDAL.SelectItemSetByQueryTerms(tem, new SortOrder());
                    // The file is deleted before the record, and the record before the sync call.
                    // If File.Delete throws, nothing else runs and the inner catch returns
                    // quietly, so the user sees no message in this branch. If no record matches
                    // the path, records[0] throws only after the file and record are already gone,
                    // and the sync is skipped.
                    try
                    {
                        File.Delete(FilePath);
                        (tempLateDAL as ITemplate).deleteFile(FilePath);
                        Guid templateId = records[0].TemplateID;
                        Synchronization.Synchronize(ItemType.Template, templateId, OperationType.Delete);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    return;
                }

                // Non-personal deletion runs with no inner catch. If File.Delete throws, the
                // record is kept and the outer catch shows the exception message. Exceptions from
                // the personal branch's query also end up in that outer catch.
                File.Delete(FilePath);
                (tempLateDAL as ITemplate).deleteFile(FilePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }




        #region 从团队获取模板

        /// <summary>
        /// 新添加，这个方法是从系统分享模板处获取数据
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="applicationType"></param>
        /// <param name="totalCount"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public List<systempTemplateModel> GetSystemTemplateByApplicationType(string sessionID, int applicationType, int totalCount, out int state)
        {
            // This local instance hides the static field. The state value is whatever the server
            // call sets.
            SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
            systempTemplateModel[] templates = synchronizeProcess.GetSystemTemplateByApplicationType(sessionID, applicationType, totalCount, out state);
            // A null array becomes an empty list, so callers never receive null. A non-null array
            // is copied element by element by arrayToList.
            if (templates == null)
            {
                return new List<systempTemplateModel>();
            }
            return arrayToList(templates);

        }



        //该数据是从团队分享处获取的
        public List<TeamTemplateModel> GetGroupTemplate(string sessionID, int userIntId, int totalCount, out int state)
        {
            // Same pattern as the system listing: a null result from the server becomes an empty
            // list, and anything else is copied through the TeamTemplateModel overload of
            // arrayToList.
            SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
            TeamTemplateModel[] templates = synchronizeProcess.GetGroupTemplate(sessionID, userIntId, totalCount, out state);
            if (templates == null)
            {
                return new List<TeamTemplateModel>();
            }
            return arrayToList(templates);

        }

        #endregion




        /// <summary>
        /// 新添加，该方法是下载模板并且将数据插入到本地数据中
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="identifier"></param>
        /// <param name="id"></param>
        /// <param name="notification"></param>
        /// <returns>模板完整路径</returns>
        public string downLoadTemplate(string sessionID, string identifier, int id, ResponseReadNotificationHandle notification)
        {
            string tempType = "";
            string colName = "";
            int colIntVal = 0;
            string strError = "";
            string autoSavePath = "";
            // The system label must match exactly, while the team branch only needs the text to
            // contain "团队". Any other identifier takes neither branch, and the method returns the
            // initial empty string.
            if (identifier == "系统模板")
            {
                tempType = "SystemTemplates";
                colName = "SystemtemplateID";
                colIntVal = id;
                SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
                // The file bytes and the metadata come from two separate server calls. The second
                // call, by the same id, supplies TemplateName and Suffix for naming the saved
                // file.
                byte[] pReadByte = synchronizeProcess.downTemplate(sessionID, tempType, colName, colIntVal, out strError, notification);
                systempTemplateModel systemModel = GetSystemTemplateByID(sessionID, colIntVal);
                string path = writeFile(pReadByte, systemModel.TemplateName, systemModel.Suffix);
                // An empty path means writeFile saved nothing: the bytes were null or empty, the
                // name resolved outside the template folder, or an I/O error occurred. In that
                // case the download's error text is returned in place of a path, so callers
                // receive either a file path or a message in the same string.
                if (path == "")
                {
                    return strError;
                }
                else
                {
                    // StringPath has to be set before the insert, because insertTempToLocalData
                    // copies it into Template.Path.
                    systemModel.StringPath = path;
                    insertTempToLocalData(systemModel);
                    autoSavePath = systemModel.StringPath;
                }
            }
            else if (identifier.Contains("团队"))
            {
                tempType = "TeamTemplates";
                colName = "TeamtemplateID";
                colIntVal = id;
                SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
                // Same sequence as the system branch, using the team table and team id column.
                byte[] pReadByte = synchronizeProcess.downTemplate(sessionID, tempType, colName, colIntVal, out strError, notification);
                TeamTemplateModel teamModel = GetGroupTemplateByID(sessionID, colIntVal);
                string path = writeFile(pReadByte, teamModel.TemplateName,teamModel.Suffix);
                if (path == "")
                {
                    return strError;
                }
                else
                {
                    teamModel.StringPath = path;
                    insertTempToLocalData(teamModel);
                    autoSavePath = teamModel.StringPath;
                }
            }
            return autoSavePath;
        }
        
        /// <summary>
        ///  新添加，这个方法是我的模板
        /// </summary>
        /// <param name="SourceID">我的模板的SourceID</param>
        /// <returns>我的模板的集合</returns>
        public List<Template> getLocalTemplateBySourceID(int SourceID, int ApplicationType)
        {
            List<Template> tepList = new List<Template>();
            List<Template> ApplyList = new List<Template>();
            tepList = (tempLateDAL as ITemplate).getLocalTemplateBySourceID(SourceID);

            // An ApplicationType of 0 means no filter, and the DAL's own list is returned
            // unchanged. Any other value builds a new list holding only the matching entries, in
            // their original order.
            if (ApplicationType != 0)
            {
                for (int i = 0; i < tepList.Count; i++)
                {
                    if (tepList[i].ApplicationType == ApplicationType)
                    {
                        ApplyList.Add(tepList[i]);
                    }
                }
            }
            else
            {
                ApplyList = tepList;
            }

            return ApplyList;
        }

        /// <summary>
        /// 获取个人自定义模板
        /// </summary>
        /// <returns></returns>
        public List<Template> getUserTempFromLocalData()
        {
            List<Template> tepList = new List<Template>();
            tepList = (tempLateDAL as ITemplate).getUserTempFromLocalData();
            return tepList;
        }

        /// <summary>
        /// 新添加：这个方法是通过ID获取系统模板
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public systempTemplateModel GetSystemTemplateByID(string sessionID, int id)
        {
            SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
            return synchronizeProcess.GetSystemTemplateByID(sessionID, id);
        }

        /// <summary>
        /// 新添加：这个方法是通过id获取团队模板
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public TeamTemplateModel GetGroupTemplateByID(string sessionID, int id)
        {

            SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
            return synchronizeProcess.GetGroupTemplateByID(sessionID, id);
        }

        /// <summary>
        /// Builds new model objects and copies the listed fields across, so later edits to the
        /// list's items do not touch the source array. Properties not copied here, such as
        /// StringPath, keep their default values on the copies.
        /// </summary>
        public List<systempTemplateModel> arrayToList(systempTemplateModel[] array)
        {
            List<systempTemplateModel> lst = new List<systempTemplateModel>();
            for (int i = 0; i < array.Length; i++)
            {
                systempTemplateModel model = new systempTemplateModel();
                model.SystemtemplateID = array[i].SystemtemplateID;
                model.TemplateName = array[i].TemplateName;
                model.SoftWareType = array[i].SoftWareType;
                model.ApplicationType = array[i].ApplicationType;
                model.Suffix = array[i].Suffix;
                model.Path = array[i].Path;
                model.PublisherID = array[i].PublisherID;
                model.TimeCreate = array[i].TimeCreate;
                model.TimeUpdate = array[i].TimeUpdate;
                model.Disable = array[i].Disable;
                model.DownloadTimes = array[i].DownloadTimes;
                lst.Add(model);
            }
            return lst;
        }

        /// <summary>
        /// Same copy as the system overload, plus TeamID, TeamName and ServerTemplateID.
        /// </summary>
        public List<TeamTemplateModel> arrayToList(TeamTemplateModel[] array)
        {
            List<TeamTemplateModel> lst = new List<TeamTemplateModel>();
            for (int i = 0; i < array.Length; i++)
            {
                TeamTemplateModel model = new TeamTemplateModel();
                model.TeamtemplateID = array[i].TeamtemplateID;
                model.TeamID = array[i].TeamID;
                model.TemplateName = array[i].TemplateName;
                model.SoftWareType = array[i].SoftWareType;
                model.ApplicationType = array[i].ApplicationType;
                model.Suffix = array[i].Suffix;
                model.Path = array[i].Path;
                model.TeamName = array[i].TeamName;
                model.PublisherID = array[i].PublisherID;
                model.TimeCreate = array[i].TimeCreate;
                model.TimeUpdate = array[i].TimeUpdate;
                model.Disable = array[i].Disable;
                model.DownloadTimes = array[i].DownloadTimes;
                model.ServerTemplateID = array[i].ServerTemplateID;
                lst.Add(model);
            }
            return lst;
        }

        private string writeFile(byte[] pReadByte, string fileName, string suffix)
        {
            // Null or empty content returns "" before any path is built or any file is touched.
            // downLoadTemplate reads "" as failure.
            if (pReadByte == null)
            {
                return "";
            }
            if (pReadByte.Length <= 0)
            {
                return "";
            }
            string templatePath = ConfigurationTools.GetTemplatePath();
            // The suffix is appended as given, and the EndsWith check is case-sensitive. For
            // example, name "Report" with suffix ".dotx" becomes "Report.dotx", while
            // "Report.dotx" is left as it is.
            if (!fileName.EndsWith(suffix))
            {
                fileName = fileName + suffix;
            }
            string _path = templatePath + "\\" + fileName;
            FileStream fs = null;
            try
            {
                // Names that resolve outside the template folder are refused. For example, a name
                // starting with "..\" resolves to the parent folder, fails the check, and the
                // method returns "".
                if (!IsInsideFolder(templatePath + "\\", _path))
                {
                    return "";
                }
                // An existing file is never overwritten. A GUID is inserted before the last dot,
                // so "Report.dotx" becomes "Report_<guid>.dotx", which GetTemplate shows as
                // "Report" again.
                if (File.Exists(_path))
                {
                    _path = _path.Insert(_path.LastIndexOf('.'), "_" + Guid.NewGuid().ToString());
                }
                // OpenOrCreate does not truncate. After the rename above, the target is normally a
                // new file.
                fs = new FileStream(_path, FileMode.OpenOrCreate);
                fs.Write(pReadByte, 0, pReadByte.Length);
            }
            catch
            {
                // Any exception, including one from the path checks or the write, is reported only
                // as an empty path.
                return "";
            }
            finally
            {
                // The stream is closed on every exit from the try, including the early returns.
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return _path;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty or null folder is treated as the current directory. The base is given
            // exactly one trailing separator, so "C:\Templates" does not accept
            // "C:\TemplatesOld\x".
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            baseFull = baseFull.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The prefix comparison ignores case, matching how Windows treats paths.
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        public void insertTempToLocalData(object tempObbject)
        {
            // Turns a downloaded server model into a local Template with a fresh TemplateID and
            // the current time as TimeCreate. System models get SourceID 1 and team models get
            // SourceID 3 plus their TeamID.
            Template model = new Template();
            if (tempObbject is systempTemplateModel)
            {
                systempTemplateModel sysModel = tempObbject as systempTemplateModel;
                model.ApplicationType = sysModel.ApplicationType;
                model.Path = sysModel.StringPath;
                model.ServerTemplateID = sysModel.SystemtemplateID;
                model.SoftWareType = sysModel.SoftWareType;
                model.Source = "系统模板";
                model.SourceID = 1;
                model.TemplateName = sysModel.TemplateName;
                model.TimeCreate = DateTime.Now;
                model.TemplateID = Guid.NewGuid();
                // Dots are stripped, so ".dotx" is stored as "dotx", the same form GetTemplate
                // uses.
                model.Suffix = sysModel.Suffix.Replace(".","");  
            }
            else if (tempObbject is TeamTemplateModel)
            {
                TeamTemplateModel teamModel = tempObbject as TeamTemplateModel;
                model.ApplicationType = teamModel.ApplicationType;
                model.Path = teamModel.StringPath;
                model.TeamID = teamModel.TeamID;
                model.ServerTemplateID = teamModel.TeamtemplateID;
                model.SoftWareType = teamModel.SoftWareType;
                model.Source = "团队模板";
                model.SourceID = 3;
                model.TemplateName = teamModel.TemplateName;
                model.TimeCreate = DateTime.Now;
                model.TemplateID = Guid.NewGuid();
                model.Suffix = teamModel.Suffix.Replace(".","");
            }
            // Passes false, so downloaded system and team templates are stored locally but not
            // sent to Synchronization.
            AddTemplate(model, false);
        }

        public List<systempTemplateModel> removeSameTemplateWithCsAndBs(List<systempTemplateModel> lst_SysTemp, ref List<Template> lst_temp)
        {
            // For each local template, removes the first server system template whose
            // SystemtemplateID equals its ServerTemplateID. lst_SysTemp is changed in place and
            // returned, leaving only server templates with no local copy.
            for (int j = 0; j < lst_temp.Count; j++)
            {
                for (int i = 0; i < lst_SysTemp.Count; i++)
                {
                    if (lst_temp[j].ServerTemplateID == lst_SysTemp[i].SystemtemplateID)
                    {
                        lst_SysTemp.Remove(lst_SysTemp[i]);
                        break;
                    }
                }
                // Every entry in lst_temp is relabelled as a system template, whether or not a
                // match was found.
                lst_temp[j].Source = "系统模板";
            }
            return lst_SysTemp;
        }

        public List<TeamTemplateModel> removeSameTemplateWithCsAndBs(List<TeamTemplateModel> lst_SysTemp, List<Template> lst_temp)
        {
            // First names each team template. Its TeamID and the "GroupIDint" column are compared
            // as strings, and the first matching row's "Name" is copied in. Templates with no
            // matching group keep the TeamName copied from the server.
            int uid = UserContext.Current.UserIdInt;
            DataTable dt = (tempLateDAL as ITemplate).getAllGroupName(uid.ToString());

            for (int i = 0; i < lst_SysTemp.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (lst_SysTemp[i].TeamID.ToString() == dt.Rows[j]["GroupIDint"].ToString())
                    {
                        lst_SysTemp[i].TeamName = dt.Rows[j]["Name"].ToString();
                        break;
                    }
                }
            }


            // Then removes, in place, each team template that already has a local copy with a
            // matching ServerTemplateID, so the returned list holds only templates not yet
            // downloaded.
            for (int i = 0; i < lst_temp.Count; i++)
            {
                for (int j = 0; j < lst_SysTemp.Count; j++)
                {
                    if (lst_temp[i].ServerTemplateID == lst_SysTemp[j].TeamtemplateID)
                    {
                        lst_SysTemp.Remove(lst_SysTemp[j]);
                        break;
                    }
                }
            }
            return lst_SysTemp;
        }

        public string getOfficeTemplatePath()
        {
            // The user name is substituted into the {0} placeholder. When GetUserName fails, its
            // "unknow" fallback is substituted the same way.
            string TemplatePath = @"C:\Documents and Settings\{0}\Application Data\Microsoft\Templates";
            string platFormUsername = GetUserName();
            if (platFormUsername.Contains("\\"))
            {
                platFormUsername = platFormUsername.Substring(platFormUsername.LastIndexOf('\\'));
            }

            TemplatePath = string.Format(TemplatePath, platFormUsername);
            return TemplatePath;
        }

        /// <summary>
        /// 获取计算机用户名
        /// </summary>
        /// <returns></returns>
        public String GetUserName()
        {
            try
            {
                String username = "";
                // Reads UserName from the WMI Win32_ComputerSystem class. If several instances
                // come back, the last one wins, and no instances leaves "".
                System.Management.ManagementClass st = new System.Management.ManagementClass("Win32_ComputerSystem");
                System.Management.ManagementObjectCollection stCollection = st.GetInstances();
                foreach (System.Management.ManagementObject stemObject in stCollection)
                {
                    // If the property is null, ToString throws and the catch returns "unknow".
                    username = stemObject["UserName"].ToString();
                }
                stCollection = null;
                st = null;
                return username;
            }
            catch
            {
                return "unknow";
            }
        }

        /// <summary>
        /// 根据templateId获得模板信息
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public static Template GetTemplateByTemplateId(Guid templateId)
        {
            // Guid.Empty returns null at once, without querying the store.
            if (templateId == Guid.Empty) return null;

            return tempLateDAL.SelectItemByItemId(templateId);
        }

        /// <summary>
        /// 根据templateId删除模板信息
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public static void DelTemplateByTemplateId(Guid templateId)
        {
            // Guid.Empty is ignored, and no delete is issued.
            if (templateId == Guid.Empty) return;

            tempLateDAL.Delete(templateId);
        }

        /// <summary>
        /// 设置树形tree的ImageIndex属性
        /// </summary>
        /// <param name="suffix">模板后缀</param>
        /// <returns>ImageIndex的值</returns>
        public int getImageIndexFromSuffix(string suffix)
        {
            // Uses the same index scheme as the switch in GetTemplate: 0 for dot, dotx and dotm, 1
            // for wpt, and 2 for anything else. Null or empty input gives 0. Dots are removed
            // first, so ".dotx" gives 0. The comparison is case-sensitive, so "DOTX" gives 2.
            if (!string.IsNullOrEmpty(suffix))
            {
                if (suffix.Contains("."))
                {
                    suffix = suffix.Replace(".", "");
                }
                if (suffix == "dot" || suffix == "dotx" || suffix == "dotm")
                {
                    return 0;
                }
                else if (suffix == "wpt")
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            return 0;
        }

        /// <summary>
        /// 判断是否加入了团队
        /// </summary>
        /// <returns></returns>
        public static bool isHaveTeamBll()
        {
            // Returns true only for a positive count from the store. Zero or a negative value
            // means no team.
            int count = (tempLateDAL as ITemplate).isHaveTeam();
            if (count > 0)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 从路径内获取模板对象集合
        /// </summary>
        /// <param name="path">文件夹路径</param>
        /// <returns>模板对象集合</returns>
        public List<Template> GetTemplate2(string path)
        {
            List<Template> list = new List<Template>(); //返回的结果集
            List<Template> temps = new List<Template>();
            // All local records are loaded once, before the folder scan. Each file is then
            // compared against this in-memory list.
            temps = (tempLateDAL as ITemplate).getLocalDataBase();
            if (Directory.Exists(path))
            {
                DirectoryInfo dire = new DirectoryInfo(path);
                foreach (FileSystemInfo file in dire.GetFiles())//循环遍历所有文件
                {
                    if (file.Attributes == (FileAttributes.Hidden | FileAttributes.Archive))
                    {
                        continue;
                    }
                    bool isFind = false;
                    if (file.Extension.ToLower() == ".dot" || file.Extension.ToLower() == ".dotx" || file.Extension.ToLower() == ".dotm" || file.Extension.ToLower() == ".wpt")//如果是指定扩展名的文件
                    {
                        Template temp = new Template();//生成基础模板对象，默认来源为本地
                        temp.Path = file.FullName;
                        string suffix = file.Extension;
                        switch (suffix)
                        {
                            case ".dot":
                                temp.IcoIndex = 0;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            case ".dotx":
                                temp.IcoIndex = 0;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            case ".dotm":
                                temp.IcoIndex = 0;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            case ".wpt":
                                temp.IcoIndex = 1;
                                temp.Suffix = suffix.Replace(".", "");
                                break;
                            default:
                                temp.IcoIndex = 2;
                                break;
                        }

                        string title = temp.Path.Substring(temp.Path.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        if (title.Contains("."))
                        {
                            title = title.Substring(0, title.LastIndexOf('.'));
                        }

                        if (title.Contains("_"))
                        {
                            string[] titles = title.Split('_');
                            title = titles[0];
                        }
                        temp.TemplateName = title;  //模板名称
                        temp.SourceID = 1;  //来源

                        // A file matches a record only when its full path equals the stored Path
                        // exactly, as an ordinal, case-sensitive string comparison. The first
                        // match wins.
                        for (int i = 0; i < temps.Count; i++)
                        {
                            string filePath = file.FullName;
                            string storedPath = temps[i].Path;
                            if (filePath == storedPath)
                            {
                                var teamID = "";
                                var serverTemplateID = "";
                                // If reading either id throws, its string stays empty, and the
                                // checks below treat that id as absent.
                                try
                                {
                                    int TeamID = temps[i].TeamID;
                                    teamID = TeamID.ToString();
                                    serverTemplateID = temps[i].ServerTemplateID.ToString();
                                }
                                catch (Exception)
                                {

                                }
                                // Team membership takes precedence. A non-zero TeamID marks a team
                                // template, otherwise a non-zero ServerTemplateID marks a system
                                // template, and a record with neither is a user-defined template.
                                if (!string.IsNullOrEmpty(teamID) && teamID != "0")
                                {
                                    temp.Source = "团队模板";
                                }
                                else if (!string.IsNullOrEmpty(serverTemplateID) && serverTemplateID != "0")
                                {
                                    temp.Source = "系统模板";
                                }
                                else
                                {
                                    temp.Source = "用户自定义模板";
                                }

                                isFind = true;
                                break;
                            }
                        }
                        // Files with no matching record keep the same local label that GetTemplate
                        // gives every file.
                        if (!isFind)
                        {
                            temp.Source = "本地模板";
                        }
                        list.Add(temp);  //添加到返回结果集
                    }
                }
            }

            return list;
        }

        public List<Template> changeScouce(List<Template> list)
        {
            int uid = UserContext.Current.UserIdInt;
            // Group names for the current user are loaded once for the whole list.
            DataTable dt = (tempLateDAL as ITemplate).getAllGroupName(uid.ToString());
            for (int i = 0; i < list.Count; i++)
            {
                // Only entries with an empty Source are labelled, and the objects are changed in
                // place. For example, TeamID 5 matching a row with GroupIDint 5 and Name "Sales"
                // becomes "团队(Sales)". Entries with no matching group keep their empty Source.
                if (string.IsNullOrEmpty(list[i].Source))
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        if (list[i].TeamID.ToString() == dt.Rows[j]["GroupIDint"].ToString())
                        {
                            list[i].Source = "团队" + "(" + dt.Rows[j]["Name"] + ")";
                            break;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 将改变的模版保存
        /// </summary>
        /// <param name="userDataChangeLog"></param>
        /// <returns></returns>
        public static Template SynchronizeTemplate(UserDataChangeLog userDataChangeLog)
        {
            // For a delete, the local record found by DataId1 is removed first. Then the matching
            // file in the template folder is deleted, and any error from that step is ignored. The
            // item that was removed is returned, or null if no local record existed.
            if (userDataChangeLog.Operation == ChangeOperationType.Delete)
            {
                Template Item = GetTemplateByTemplateId(userDataChangeLog.DataId1);
                if (Item != null)
                {
                    DelTemplateByTemplateId(Item.TemplateID);

                    try
                    {
                        string templateFolder = ConfigurationTools.GetTemplatePath();
                        // The file name is built as TemplateName_Username.Suffix. For example,
                        // "Report", user "alice" and suffix "dotx" give "Report_alice.dotx". It is
                        // deleted only if it exists and lies inside the template folder.
                        string path = Path.Combine(templateFolder, Item.TemplateName + "_" + UserContext.Current.Username + "." + Item.Suffix);
                        if (IsInsideFolder(templateFolder, path) && File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }
                    catch
                    {
                    }
                }
                return Item;

            }

            // Any other operation fetches the server copy through the static SynchronizeProcess.
            // It is inserted when there is no local record and updated when there is one. If the
            // server returns null, the local store is left untouched and null is returned.
            Template temp = GetTemplateByTemplateId(userDataChangeLog.DataId1);
            Template serverTemplate = synchronizeProcess.GetTemplateByID(UserContext.SessionId, userDataChangeLog.DataId1);
            if (serverTemplate != null)
            {
                if (temp == null)
                {
                    tempLateDAL.Insert(serverTemplate);
                }
                else
                {
                    tempLateDAL.Update(serverTemplate);
                }
                return serverTemplate;
            }
            return null;
        }
    }
}
