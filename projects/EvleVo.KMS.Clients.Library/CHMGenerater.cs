/*
 * Builds a compiled HTML Help file from a tree of folders and pages. CHMFolder holds a folder
 * name, its pages and its subfolders, and renders them recursively as nested sitemap lists;
 * GenerateIndex walks the same tree to group pages by tag. GetCHMCompile wraps a folder's name and
 * lists in a CHMCompile. Its Compile writes a contents file, an optional index file and a project
 * file to a KnowledgeCard folder under the user's data path, then runs HHA_CompileHHP from hha.dll
 * on the project. It then deletes the working files and copies the result to the requested path.
 * Title, CreateIndex, Search and FirstPage are only read inside Compile, so they must be set
 * before calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 文件夹
    /// </summary>
   
    public class CHMFolder
    {
        /// <summary>
        /// 初始化对象
        /// </summary>
        public CHMFolder()
        {
            _Pages = new List<CHMPage>() ;
            _SubFolder = new List<CHMFolder>();
        }

        private string _FolderName;
        /// <summary>
        /// Both lists are created in the constructor and exposed without setters, so callers build
        /// the tree by adding to Pages and SubFolder.
        /// </summary>
        private List<CHMPage> _Pages;
        private List<CHMFolder> _SubFolder;

        /// <summary>
        /// 文件夹名称
        /// </summary>
        public string FolderName
        {
            get
            {
                return _FolderName;
            }
            set
            {
                _FolderName = value;
            }
        }
        /// <summary>
        /// 文件夹中包含的页面
        /// </summary>
        public List<CHMPage> Pages
        {
            get
            {
                return _Pages ;
            }
        }
        /// <summary>
        /// 文件夹中包含的子文件夹
        /// </summary>
        public List<CHMFolder> SubFolder
        {
            get {
                return _SubFolder;
            }
        }
        /// <summary>
        /// 生成文件树信息
        /// </summary>
        /// <returns></returns>
        public string Generate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<UL>");
            // A null FolderName emits no heading item, so a root folder can render only its
            // children. Double quotes are stripped so the name cannot close the value attribute
            // early.
            if (FolderName  != null )
            {
                sb.AppendFormat("<LI><OBJECT type=\"text/sitemap\"><param name=\"Name\" value=\"{0}\"></OBJECT>" ,FolderName.Replace("\"",""));
            }
            // Subfolders are rendered before this folder's pages, each as its own nested list.
            // Example: folder A with subfolder B and page P gives <UL>, A's item, B's whole
            // output, then <UL>, P's item, </UL></UL>.
            foreach (CHMFolder folder in this.SubFolder)
            {
                sb.Append(folder.Generate());
            }
            sb.Append("<UL>");
            foreach (CHMPage folder in this.Pages)
            {
                sb.Append(folder.GeneratePage());
            }
            sb.Append("</UL>");
            sb.Append("</UL>");
            return sb.ToString();
        }
        /// <summary>
        /// 获取编译CHM相关信息
        /// </summary>
        /// <returns></returns>
        public CHMCompile GetCHMCompile()
        {
            // The new object receives the same list instances, not copies, so pages or folders
            // added to either object afterwards appear in both. The lists created by the
            // constructors are replaced.
            return new CHMCompile()
            {
                _FolderName = _FolderName,
                _Pages = _Pages,
                _SubFolder = _SubFolder
            };
        }
        /// <summary>
        /// 生成CHM索引
        /// </summary>
        /// <returns></returns>
        public void GenerateIndex(Dictionary<string, Dictionary<string, CHMPage>> tagsMapping)
        {


            // Recurses into subfolders first, then records each of this folder's pages under every
            // one of its tags in the shared tagsMapping, which the caller owns and which is passed
            // down unchanged.
            foreach (CHMFolder folder in this.SubFolder)
            {
                folder.GenerateIndex(tagsMapping);
            }
            foreach (CHMPage folder in this.Pages)
            {
                foreach (string tags in folder.Tags)
                {
                    if (!tagsMapping.ContainsKey(tags))
                    {
                        tagsMapping.Add(tags, new Dictionary<string, CHMPage>());
                    }
                    // Pages are keyed by FilePath, so a later page with the same path under the
                    // same tag is skipped and the first one is kept.
                    if (!tagsMapping[tags].ContainsKey(folder.FilePath))
                    {
                        tagsMapping[tags].Add(folder.FilePath, folder);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search: returns this folder's first page if it has any, otherwise the first
        /// page found in the subfolders in order, or null if the whole tree has no pages. Example:
        /// a root with no pages and subfolders B (empty) and C (pages x, y) returns x.
        /// </summary>
        public CHMPage GetFirstPage()
        {
            CHMPage firstPage = null;
            foreach (CHMPage page in Pages)
            {
                return page;
            }
            foreach (CHMFolder page in SubFolder)
            {
                firstPage = page.GetFirstPage();
                if (firstPage != null)
                {
                    return firstPage;
                }
            }
            return firstPage;
        }
    }
    /// <summary>
    /// 用于编译CHM
    /// </summary>
    public class CHMCompile : CHMFolder
    {
        #region hha_win32_compile

        public delegate Boolean HHA_CompileHHP_FunLogHandle(String log);
        public delegate Boolean HHA_CompileHHP_ProcLogHandle(String log);


        [DllImport("hha.dll")]
        public static extern void HHA_CompileHHP(String fileName, HHA_CompileHHP_FunLogHandle FunLog, HHA_CompileHHP_ProcLogHandle ProcLog, int nothing);

        public delegate void HHA_CompileHHPHandle(String fileName, HHA_CompileHHP_FunLogHandle FunLog, HHA_CompileHHP_ProcLogHandle ProcLog, int nothing);


        #endregion

        public CHMCompile()
        {
            // All four working file names share one base taken from the current tick count; for
            // example, a base of 500 gives 500.hhc, 500.hhk, 500.chm and 500.hhp.
            _baseTmpFileName = DateTime.Now.Ticks.ToString();
            _Contents_file = string.Format("{0}.hhc", _baseTmpFileName);
            _Index_file = string.Format("{0}.hhk", _baseTmpFileName);
            _Compiled_file = string.Format("{0}.chm", _baseTmpFileName);
            _Project_File = string.Format("{0}.hhp", _baseTmpFileName);
        }
        private string _Project_File;
        private string _Contents_file;
        private string _Index_file;
        private string _baseTmpFileName;

        private string _Compiled_file;
        private string _Title;
        private bool _CreateIndex;
 
        private string _firstPage;
        private bool _Search;
        /// <summary>
        /// 编译生成的的CHMTitle
        /// </summary>
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        /// <summary>
        /// Path of the page the help window opens on. Compile fills it from GetFirstPage when it is
        /// null or empty.
        /// </summary>
        public string FirstPage
        {
            get
            {
                return _firstPage;
            }
            set
            {
                _firstPage = value;
            }
        }
        /// <summary>
        /// 是否创建索引CHM
        /// </summary>
        public bool CreateIndex
        {
            get
            {
                return _CreateIndex;
            }
            set
            {
                _CreateIndex = value;
            }
        }
        /// <summary>
        /// 是否添加全文搜索
        /// </summary>
        public bool Search
        {
            get
            {
                return _Search;
            }
            set
            {
                _Search = value;
            }
        }
        /// <summary>
        /// 执行编译
        /// </summary>
        /// <param name="fileName"></param>
        public void Compile(string fileName)
        {
            // Every working file goes into the KnowledgeCard folder under the current user's data
            // directory. The compiler writes the .chm there under the destination's file name, and
            // that file is copied to fileName at the end.
            string path = ConfigurationTools.GetUserData(Configuration.UserContext.Current.UserId) + "\\KnowledgeCard";
            string htmlTmpFile = Path.Combine(path, _Contents_file);
            string indexFile = Path.Combine(path, _Index_file);
            string tmpProj = Path.Combine(path, _Project_File);
            string oldCHMFile = Path.Combine(path, new FileInfo(fileName).Name);
            // Contents file: a fixed sitemap header, the nested lists from Generate, then the
            // closing tags, written in the system's default ANSI code page.
            using (StreamWriter sw = new StreamWriter(File.Open(htmlTmpFile, FileMode.Create), System.Text.Encoding.Default))
            {
                sw.WriteLine(@"<!DOCTYPE HTML PUBLIC ""-//IETF//DTD HTML//EN"">
                                <HTML>
                                <HEAD>
                                <meta name=""GENERATOR"" content=""Microsoft&reg; HTML Help Workshop 4.1"">
                                <!-- Sitemap 1.0 -->
                                </HEAD><BODY>
                                <OBJECT type=""text/site properties"">
	                                <param name=""ImageType"" value=""Folder"">
                                </OBJECT>");
                sw.WriteLine(Generate());
                sw.WriteLine("</BODY></HTML>");
            }

            // The index file and its tag mapping are built only when CreateIndex is set; otherwise
            // no .hhk is written and the project names none.
            if (_CreateIndex)
            {
                using (StreamWriter sw = new StreamWriter(File.Open(indexFile, FileMode.Create), System.Text.Encoding.Default))
                {
                    Dictionary<string, Dictionary<string, CHMPage>> tagMapping = new Dictionary<string, Dictionary<string, CHMPage>>();
                    GenerateIndex(tagMapping);
                    sw.WriteLine(@"<!DOCTYPE HTML PUBLIC ""-//IETF//DTD HTML//EN"">
                                    <HTML>
                                    <HEAD>
                                    <meta name=""GENERATOR"" content=""Microsoft&reg; HTML Help Workshop 4.1"">
                                    <!-- Sitemap 1.0 -->
                                    </HEAD><BODY>
                                    <UL>");
                    // One index entry is written per tag, in the dictionary's enumeration order.
                    foreach (string tags in tagMapping.Keys)
                    {
                        sw.WriteLine(GenerateTagIndex(tags, tagMapping[tags]));
                    }
                    sw.WriteLine(@"</UL>
                                    </BODY></HTML>");
                }
            }
            StreamWriter projWriter = new StreamWriter(File.Open(tmpProj, FileMode.Create), System.Text.Encoding.Default);
            {
                #region 获取首页
                // The writer is disposed in finally so the project file is flushed and closed
                // before the compiler reads it, and also when writing fails.
                try
                {
                    // An explicit FirstPage takes precedence; otherwise the tree's first page is
                    // used, and if the tree has no pages FirstPage stays empty.
                    if (String.IsNullOrEmpty(FirstPage))
                    {
                        CHMPage page = GetFirstPage();
                        if (page != null)
                        {
                            FirstPage = page.FilePath;
                        }
                    }
                    projWriter.WriteLine("[OPTIONS]");
                    projWriter.WriteLine("Binary TOC=Yes");
                    projWriter.WriteLine("Binary Index={0}", _CreateIndex ? "Yes" : "No");
                    projWriter.WriteLine("Compatibility=1.1 or later");
                    projWriter.WriteLine("Compiled file={0}", oldCHMFile);
                    projWriter.WriteLine("Contents file={0}", htmlTmpFile);
                    projWriter.WriteLine("Default Window=1111");
                    projWriter.WriteLine("Display compile progress=No");
                    projWriter.WriteLine("Default Window=EvleVo");
                    projWriter.WriteLine("Full-text search={0}", _Search ? "Yes" : "No");
                    if (_CreateIndex)
                    {
                        projWriter.WriteLine("Index file={0}", indexFile);
                    }
                    projWriter.WriteLine("Language=0x804 中文(中国)");
                    projWriter.WriteLine("Title={0}", Title);
                    projWriter.WriteLine("[WINDOWS]");
                    // Window definition: the title, contents file, index file (empty without an
                    // index) and start page fill the first four fields. The fifth placeholder
                    // takes one of two numeric values depending on Search.
                    projWriter.WriteLine("EvleVo=\"{0}\",\"{1}\",\"{2}\",\"{3}\",,,,,,{4},,0x3006,,,,,,,,0", Title, htmlTmpFile, _CreateIndex ? indexFile : "", FirstPage, Search ? "0x2520" : "0x2120");
                }
                finally
                {
                    projWriter.Dispose();
                }
                #endregion

                #region
                // Calls the native compiler on the project file. Both log callbacks echo each
                // message to the console and return true.
                HHA_CompileHHP(tmpProj, str =>
            {
                Console.WriteLine(str);
                return true;
            }, str =>
            {
                Console.WriteLine(str);
                return true;
            }, 0);
                #endregion

                #region 删除文件
                // Failures while deleting the working files are swallowed so they do not prevent
                // copying the result.
                try
                {
                    if (File.Exists(htmlTmpFile))
                    {
                        File.Delete(htmlTmpFile);
                    }
                    if (File.Exists(indexFile))
                    {
                        File.Delete(indexFile);
                    }
                    if (File.Exists(tmpProj))
                    {
                        File.Delete(tmpProj);
                    }
                }
                catch
                {

                }
                // File.Copy without an overwrite flag throws if fileName already exists or if the
                // compiler produced no file. In either case the working .chm is not deleted.
                File.Copy(oldCHMFile, fileName);
                try
                {
                    // Removing the working copy is best effort; any error here is ignored.
                    File.Delete(oldCHMFile);
                }
                catch
                {

                }
                #endregion
            }

        }

        /// <summary>
        /// Builds one index item for a tag: a Name parameter with quotes stripped, followed by one
        /// Local parameter per page. A tag shared by several pages therefore lists all of them in a
        /// single entry.
        /// </summary>
        private string GenerateTagIndex(string tag, Dictionary<string, CHMPage> pages)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<LI><OBJECT type=""text/sitemap"">");
            sb.AppendFormat(@"<param name=""Name"" value=""{0}"">", tag.Replace("\"", ""));
            foreach (CHMPage page in pages.Values)
            {
                sb.AppendFormat(@"<param name=""Local"" value=""{0}"">", page.FilePath);
            }
            sb.Append(@"</OBJECT></LI>");
            return sb.ToString();
        }

        /// <summary>
        /// Compiles to the tick-based .chm name and returns that name. Because the name has no
        /// directory, the copy lands in the process's current directory.
        /// </summary>
        public string Compile()
        {
            Compile(_Compiled_file);
            return _Compiled_file;
        }
    }
    /// <summary>
    /// 碎片对象
    /// </summary>
    public class CHMPage
    {
        public CHMPage()
        {
            _Tags = new List<string>();
        }
        string _FilePath;
        string _Title;
        List<string> _Tags;

        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
            }
        }

        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        /// <summary>
        /// Tags has no setter; callers add to the list created in the constructor. GenerateIndex
        /// files the page under each entry.
        /// </summary>
        public List<string> Tags
        {
            get
            {
                return _Tags;
            }
        }
        /// <summary>
        /// One contents item, with the title (quotes removed) as Name and FilePath as Local.
        /// </summary>
        public string GeneratePage()
        {
            return string.Format(@"<LI><OBJECT type=""text/sitemap""><param name=""Name"" value=""{0}""/><param name=""Local"" value=""{1}""></OBJECT></LI>", Title.Replace("\"", ""), FilePath);
        }
    }
}
