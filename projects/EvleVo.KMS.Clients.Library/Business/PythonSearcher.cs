/*
 * Runs resolver programs as external processes to search bibliographic records, read one record
 * from a URL, or download a full-text file. Each resolver's bytes are written to a file named by
 * its ResolverID in the user directory. That file is then started with the JSON form of a
 * SearchParm as its argument, and its standard output is read, HTML-decoded and parsed as JSON
 * into a SearchModelList or a DownloadFile. AutoUpdateBibInfo and GetExtractorFullFile try the
 * resolvers in list order and stop at the first success. Most failures are written to a log and
 * turn into empty results instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Newtonsoft.Json;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.Business
{
    public class PythonSearcher
    {
        /// <summary>
        /// Passed to MatchBibProcess.Match as the similarity threshold a record must meet to be
        /// accepted.
        /// </summary>
        private static int initialSimility = 80;
        /// <summary>
        /// Shared by all callers because it is static. AutoUpdateBibInfo resets it to 0 for each
        /// resolver, and Match overwrites it through its out parameter; nothing else in this class
        /// reads it.
        /// </summary>
        private static int simility = 0;

        /// <summary>
        ///  核查解析器状态
        /// </summary>
        public static bool CheckResolvers(Model.Resolvers resolver)
        {
            // The file name is the bare ResolverID with no extension. UpdateResolversFile and
            // PythonProcess build the same path, so all three methods act on one file per
            // resolver.
            var resolversDirectory = Path.Combine(UserContext.Current.Directory, resolver.ResolverID.ToString());
            // Writes only when the file is missing, so an existing file is kept even if
            // AssemblyData has changed since; UpdateResolversFile is the call that replaces it.
            if (!File.Exists(resolversDirectory))
            {
                File.WriteAllBytes(resolversDirectory, resolver.AssemblyData);
            }
            // True whenever the file exists after the write attempt. If WriteAllBytes throws, the
            // exception reaches the caller instead of producing false.
            if (File.Exists(resolversDirectory))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新本地版本文件
        /// </summary>
        public static void UpdateResolversFile(Model.Resolvers resolver)
        {
            var resolversDirectory = Path.Combine(UserContext.Current.Directory, resolver.ResolverID.ToString());
            if (File.Exists(resolversDirectory))
            {
                // Deleting first makes the file always hold the current AssemblyData, whether or
                // not an older copy was present.
                File.Delete(resolversDirectory);
            }
            File.WriteAllBytes(resolversDirectory, resolver.AssemblyData);
        }

        /// <summary>
        /// Returns the child's HTML-decoded standard output. It returns an empty string when the
        /// resolver file is missing, the output is empty or any exception occurs, and callers treat
        /// empty as no result.
        /// </summary>
        private static string PythonProcess(SearchParm searchParm, Model.Resolvers resolver)
        {
            try
            {
                // Without this, a null path would be serialized as JSON null instead of an empty
                // string.
                if (searchParm.SaveFilePath == null)
                {
                    searchParm.SaveFilePath = string.Empty;
                }
                var resolversDirectory = Path.Combine(UserContext.Current.Directory, resolver.ResolverID.ToString());

                if (File.Exists(resolversDirectory))
                {
                    var process = new Process();
                    process.StartInfo.FileName = resolversDirectory;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.CreateNoWindow = true;
                    // Each double quote is escaped with a backslash so the quotes survive the
                    // child's command-line parsing; for example {"Url":""} is passed as
                    // {\"Url\":\"\"}.
                    process.StartInfo.Arguments = searchParm.ToJosn().Replace("\"", "\\\"");
                    WriteLog("GetInfoParm SearchPython:" + process.StartInfo.Arguments);
                    try
                    {
                        process.Start();
                        // Stdout is read to the end before WaitForExit, so the child cannot stall
                        // on a full output pipe while this side waits. Standard input is
                        // redirected but nothing is written to it.
                        var output = process.StandardOutput.ReadToEnd();
                        // Entities such as &amp; in the output are decoded before the text is
                        // treated as JSON.
                        output = System.Web.HttpUtility.HtmlDecode(output);
                        process.WaitForExit();
                        if (!string.IsNullOrEmpty(output))
                        {
                            WriteLog("SearchPython output:" + resolver.ResolverName + "          " + output);
                            return output;
                        }
                        WriteLog("output null");
                    }
                    catch (Exception ex)
                    {
                        WriteLog("SearchPython  Start:" + ex.Message + ex.StackTrace);
                    }
                    process.Close();
                }
                else
                {
                    WriteLog("SearchPython:未找到解析器文件");
                }
            }
            catch (Exception ex)
            {
                WriteLog("SearchPython:" + ex.Message + ex.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// python执行输出
        /// </summary>
        public static SearchModelList Search(SearchParm searchParm, Model.Resolvers resolver)
        {
            try
            {
                if (searchParm.SaveFilePath == null)
                {
                    searchParm.SaveFilePath = string.Empty;
                }

                // The null path has already been replaced above, so PythonProcess sees the same
                // parameters.
                var  output = PythonProcess(searchParm, resolver);

                if (!string.IsNullOrEmpty(output))
                {
                    WriteLog("SearchPython output:" + resolver.ResolverName + "          " + output);
                    // Only output containing the text DataList is deserialized. Any other
                    // non-empty output falls through to the empty fallback below.
                    if (output.Contains("DataList"))
                    {
                        return SerializationHelper.DeserializeObject<SearchModelList>(output);
                    }
                }
                else
                {
                    WriteLog("output null");
                }
            }
            catch (Exception ex)
            {
                WriteLog("报错:" + ex.Message + ex.StackTrace);
            }
            // The fallback reports IsSuccess true with an empty DataList, so callers tell a
            // failure from a real hit only by DataList length.
            return new SearchModelList()
            {
                IsSuccess = true,
                DataList = new List<SearchModel>().ToArray(),
                SearchCount = 0,
                PageCount = 0,
            };
        }

        /// <summary>
        /// 接口入口、调用解析器匹配返回唯一数据
        /// </summary>
        public static Model.Bibliography AutoUpdateBibInfo(SearchParm searchParm, string language,
            Ixririo.EvleVo.Model.BibliographyType type, Guid bibliographyId, string[] paramters,
            out Model.BibliographyAutoUpdateState bibAutoUpdateState, List<Model.Resolvers> resolverList)
        {
            Model.Bibliography result = null;
            // Stays B_NotFound unless some resolver returns a record that Match accepts.
            bibAutoUpdateState = Model.BibliographyAutoUpdateState.B_NotFound;
            foreach (var resolver in resolverList)
            {
                // Reset before each resolver so a similarity value from the previous one is not
                // carried over.
                simility = 0;
                // A resolver whose file cannot be ensured is skipped, and the next one in the list
                // is tried.
                if (CheckResolvers(resolver))
                {
                    var searchModel = Search(searchParm, resolver);
                    if (searchModel != null && searchModel.DataList != null && searchModel.DataList.Length > 0)
                    {
                        foreach (var item in searchModel.DataList)
                        {
                            // Each returned record is compared with the search title and caller
                            // parameters; the first one that passes ends the inner loop.
                            if (MatchBibProcess.Match(type, searchParm.Title, item.Data, paramters, language, initialSimility,out simility))
                            {
                                bibAutoUpdateState = Model.BibliographyAutoUpdateState.B_Complete;
                                result = item.Data;
                                // result is the same object as item.Data, so the URL is copied
                                // into CustomString1 on the returned record itself.
                                result.CustomString1 = item.Data.Url;
                                break;
                            }
                        }
                    }
                }
                // Stops at the first resolver that produced a match, so later resolvers are never
                // run. For resolvers [A, B, C] where B matches, C is never started.
                if (result != null)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 使用IE插件做题录更新,获取IE插件中题录数据
        /// </summary>
        public static Model.Bibliography GetIEPluginsBibInfo(string url,Model.Resolvers resolver)
        {
            // IEPlugins mode passes only the URL. Title is empty, page 0, and four empty extra
            // parameters keep the array length used in download mode.
            var searchParm = new SearchParm()
            {
                Title = string.Empty,
                MethodType = "IEPlugins",
                Abbreviation = new string[] { },
                AdditionalParemater = new string[] { "", "", "", "" },
                PageIndex = 0,
                Type = "Paper",
                Url = url
            };
            Model.Bibliography result = null;
            if (CheckResolvers(resolver))
            {
                var searchModel = Search(searchParm, resolver);
                if (searchModel != null && searchModel.DataList != null && searchModel.DataList.Length > 0)
                {
                    // The first record is taken without any matching and gets a fresh
                    // BibliographyId.
                    result = searchModel.DataList[0].Data;
                    result.BibliographyId = Guid.NewGuid();
                }
            }
            return result;
        }

        /// <summary>
        ///  获取全文接口
        /// </summary>
        public static bool GetExtractorFullFile(string title,
            string language, out string fullFilePath, Ixririo.EvleVo.Model.BibliographyType type,
             List<Model.Resolvers> resolverList, Guid bibliographyId,
            out List<OfficalMetaProcessData> VisistedDatabases, out string url,string[] paramters,out string fileName,out DownLoadFullFileState downLoadState)
        {
            // 获取所有解析器访问结果记录
            WriteLog("开始进行全文下载:" + title);
            bool result = false;
            // All out values are set first so every exit, including the catch below, leaves them
            // defined; the state starts as F_DownloadError.
            downLoadState = DownLoadFullFileState.F_DownloadError;
            fullFilePath = string.Empty;
            VisistedDatabases = new List<OfficalMetaProcessData>();
            url = string.Empty;
            fileName = string.Empty;            
            try
            {
                // The directory is created so a resolver can save its download into SaveFilePath.
                if (!Directory.Exists(Setting.AttachmentPath))
                {
                    Directory.CreateDirectory(Setting.AttachmentPath);
                }
                var searchParm = new SearchParm()
                {
                    Title = title,
                    Abbreviation = new string[] { },
                    MethodType = "DownloadFile",
                    PageIndex = 1,
                    SaveFilePath = Setting.AttachmentPath,
                    Type = "Paper",
                    Url = string.Empty
                };
                // Slot 0 carries the caller's first parameter or an empty string, slot 1 the
                // bibliography type name, and slots 2 and 3 are empty.
                if (paramters != null && paramters.Length > 0)
                {
                    searchParm.AdditionalParemater = new string[] { paramters[0], type.ToString(), "", "" };
                }
                else
                {
                    searchParm.AdditionalParemater = new string[] { "", type.ToString(), "", "" };
                }

                // Done once before the loop so the common.onnx file is in place before any
                // resolver process is started.
                CopyCommononnx();
                foreach (var resolver in resolverList)
                {
                    if (CheckResolvers(resolver))
                    {
                        var output = PythonProcess( searchParm, resolver);
                        if (!string.IsNullOrEmpty(output))
                        {
                            var DownLoad = SerializationHelper.DeserializeObject<DownloadFile>(output);
                            if (DownLoad != null)
                            {
                                // Success needs the flag, a file name, and the file really present
                                // on disk here; a true flag with a missing file counts as a
                                // failure.
                                if (DownLoad.IsSuccess && !string.IsNullOrEmpty(DownLoad.Filename) && File.Exists(DownLoad.Filename))
                                {
                                    result = true;
                                    fileName = DownLoad.Filename;
                                    downLoadState = DownLoadFullFileState.F_Download;
                                    // url names the database of the resolver that supplied the
                                    // file, and the loop stops after recording that visit.
                                    url = resolver.DatabaseAddress;
                                    VisistedDatabases.Add(new OfficalMetaProcessData()
                                    {
                                        BibliographyId = bibliographyId,
                                        DatabaseName = resolver.DatabaseName,
                                        DatabaseUrl = resolver.DatabaseAddress,
                                        DateCreated = DateTime.Now,
                                        ReultState = string.Empty,
                                        State = VisitResult.Available
                                    });
                                    break;
                                }
                                else
                                {
                                    var ofm = new OfficalMetaProcessData()
                                    {
                                        BibliographyId = bibliographyId,
                                        DatabaseName = resolver.DatabaseName,
                                        DatabaseUrl = resolver.DatabaseAddress,
                                        DateCreated = DateTime.Now,
                                        State = VisitResult.Available
                                    };
                                    if (!string.IsNullOrEmpty(DownLoad.Message))
                                    {
                                        // These message fragments mark a record that was found
                                        // without permission to download. The state becomes
                                        // DownLoadError and fullFilePath is set to the database
                                        // address, not a file path.
                                        if (DownLoad.Message.Contains("/Detail/Periodical/") ||
                                            DownLoad.Message.Contains("iframe") ||
                                            DownLoad.Message.Contains("无权") ||
                                            DownLoad.Message.Contains("下载文件失败") ||
                                            DownLoad.Message.Contains("验证码3次"))
                                        {
                                            downLoadState = DownLoadFullFileState.DownLoadError;
                                            ofm.ReultState = "找到匹配题录，但没有权限下载全文";
                                            fullFilePath = resolver.DatabaseAddress;
                                        }
                                        else
                                        {
                                            // Each failing resolver overwrites downLoadState. With
                                            // A (no permission) followed by B (no match), the
                                            // method ends with F_DownloadError, while fullFilePath
                                            // still holds A's address.
                                            downLoadState = DownLoadFullFileState.F_DownloadError;
                                            ofm.ReultState = "未匹配到题录";
                                        }
                                    }
                                    else
                                    {
                                        downLoadState = DownLoadFullFileState.F_DownloadError;
                                        ofm.ReultState = "未匹配到题录";
                                    }
                                    // Every resolver that gave parseable output gets a visit
                                    // record with State Available; only the ReultState text tells
                                    // success from failure.
                                    VisistedDatabases.Add(ofm);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A resolver whose file is missing is only logged and gets no visit
                        // record.
                        WriteLog("解析器文件丢失:" + resolver.ResolverName);
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the out values keep whatever they held when it was thrown,
                // and result is returned as it stood.
                WriteLog("全文下载过程中报错" + ex.Source + "\r\n" + ex.Message + "\r\n" + ex.StackTrace);
  
            }
            return result;
        }


        public static void WriteLog(string content)
        {
            try
            {
                // The log goes to FileTransferException.txt in the current user's data folder.
                // Text is appended exactly as given, with no separator added.
                var logPath = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "FileTransferException.txt");
                File.AppendAllText(logPath, content);
            }
            catch (Exception)
            {
                // Exceptions from logging go back to the caller, so a log write that fails inside
                // a try in this class lands in that method's catch.
                throw;
            }
        }

        private static void CopyCommononnx()
        {
            // The target is an EvleVo folder under the user's Documents folder. If that folder
            // does not exist, File.Copy throws, and GetExtractorFullFile's catch logs it.
            var desPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"EvleVo\common.onnx");
            var sourcePath = Path.Combine(Configuration.Configuration.InstallPath, @"Data\common.onnx");
            // Copies only when the source exists and the target does not, so an existing copy is
            // never overwritten.
            if (File.Exists(sourcePath) && !File.Exists(desPath))
            {
                File.Copy(sourcePath, desPath);
            }
        }
    }

    /// <summary>
    /// python脚本执行输出说明类
    /// </summary>
    public class SearchModel
    {
        public bool IsSuccess { get; set; }
        /// <summary>
        /// The record that AutoUpdateBibInfo tests with Match and that GetIEPluginsBibInfo returns
        /// directly.
        /// </summary>
        public Model.Bibliography Data { get; set; }
        public string FullTextDownloadPath { get; set; }
        public string PrimaryKey { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// python脚本执行输出说明类
    /// </summary>
    public class SearchModelList
    {
        /// <summary>
        /// Set to 0 in Search's fallback result; nothing in this class reads it.
        /// </summary>
        public int SearchCount { get; set; }
        public int PageCount { get; set; }
        public int PageIndex { get; set; }
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// 返回的数据
        /// </summary>
        public SearchModel[] DataList { get; set; }
    }

    //python参数
    public class SearchParm
    {
        /// <summary>
        /// 调用方法
        /// </summary>
        public string MethodType { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// /类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 链接
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 作者等
        /// </summary>
        public string[] AdditionalParemater { get; set; }
        /// <summary>
        /// Abbreviation 
        /// </summary>
        public string[] Abbreviation { get; set; }
        /// <summary>
        /// 文件保存路径
        /// </summary>
        public string SaveFilePath { get; set; }
        /// <summary>
        /// 转Josn
        /// </summary>
        /// <returns></returns>
        public virtual string ToJosn()
        {
            // Serializes every public property, nulls included; PythonProcess escapes the quotes
            // afterward before using the text as an argument.
            return JsonConvert.SerializeObject(this);
        }
    }
    /// <summary>
    /// Resolver output in DownloadFile mode. Filename must name a file that exists locally for the
    /// download to count.
    /// </summary>
    public class DownloadFile
    {
        public bool IsSuccess { get; set; }
        public string Filename { get; set; }
        public string Message { get; set; }
    }
    public class SerializationHelper
    {
        public static T DeserializeObject<T>(string jsonString)
        {
            // Null or empty text yields default(T), which is null for the classes used here,
            // without calling the parser. Malformed JSON throws, and the callers' try blocks catch
            // it.
            if (string.IsNullOrEmpty(jsonString)) { return default(T); }
            return JsonConvert.DeserializeObject<T>(jsonString);
        }
    }
}
