/*
 * Downloads one RSS source through an RSSDownloadClient, keeps the latest XML text and its parsed
 * RSS object, and stores both on disk and as items of the source. The expected order is: call
 * BeginDownloadRSSData, wait for the static EndDownload event, call StrogeRSSXML to write the XML
 * into a per-source directory, then call StrogeRSSItemData with that file name. Each new item then
 * records the file and its position in it. ConvertToBibligraphy later reopens that file and reads
 * the item back at its recorded position. lastXMLData and rss are shared by the download handlers,
 * the two store methods and LoadRSSData, which serialise on StrogeRSSDataLock.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.RSSXMLModule;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;
using Guid = System.Guid;


namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 用于管理RSS更新的具体单个RSS数据的相关操作类。该类利用RSSDownloadClient来下载RSS数据。
    /// </summary>
    public class RSSAgent
    {
        #region 字段

        
        /// <summary>
        /// 默认的RSSAgent实例
        /// </summary>
        private static RSSAgent _DefaultAgent = null;

        private static Random random = new Random();

        /// <summary>
        /// 用于计算SHA512哈希的类
        /// </summary>
        private static System.Security.Cryptography.SHA512 sha512 = new System.Security.Cryptography.SHA512Managed();

        /// <summary>
        /// 用于计算RIPEMD160哈希的类
        /// </summary>
        private static System.Security.Cryptography.RIPEMD160 md160 = new System.Security.Cryptography.RIPEMD160Managed();

        /// <summary>
        /// 指向当前RSS数据源的变量
        /// </summary>
        private RSSSource _source;

        /// <summary>
        /// 用于匹配xml-stylesheet处理指令的正则表达式
        /// </summary>
        private static Regex regex = new Regex(@"\<\?xml-stylesheet[^\?]+\?\>");

        /// <summary>
        /// 用于保存Cookie的容器，该属性用于下载需要登录才能下载的RSSSource
        /// </summary>
        private CookieContainer _CookieContainer;

        /// <summary>
        /// 存储所有RSS数据的目录
        /// </summary>
        private string _basePath;

        /// <summary>
        /// 存储当前RSSSource存储数据的目录
        /// </summary>
        private string _RssFileDir;

        /// <summary>
        /// 最近一次从RSS源下载的数据
        /// </summary>
        private string lastXMLData = null;

        /// <summary>
        /// 相同的数据将只存储一租，此字段保存目前存储的文件名
        /// </summary>
        private string xmlFileName;

        /// <summary>
        /// 最近一次从RSS源下载的数据并解析成c#对象
        /// </summary>
        private RSS rss;

        #endregion

        #region 事件

        /// <summary>
        /// Backing delegate for EndDownload. Because it is static, every agent's completion
        /// notifies the same subscribers, which tell agents apart by the sender and source
        /// arguments.
        /// </summary>
        private static RSSSourceEndDownloadHandle _EndDownload;

        /// <summary>
        /// 下载RSS数据完成时触发的事件
        /// </summary>
        public static event RSSSourceEndDownloadHandle EndDownload
        {
            // Subscribes without a lock: the combined delegate is built from a snapshot and
            // published only if _EndDownload still equals that snapshot. If another thread changed
            // the field in the meantime, the loop retries with the new value.
            add
            {
                RSSSourceEndDownloadHandle handle;
                RSSSourceEndDownloadHandle value2;
                do
                {
                    handle = _EndDownload;
                    value2 = (RSSSourceEndDownloadHandle)Delegate.Combine(handle, value);
                }
                while (Interlocked.CompareExchange<RSSSourceEndDownloadHandle>(ref _EndDownload, value2, handle) != handle);
            }
            // Uses the same compare-and-swap retry as add, with Delegate.Remove applied to the
            // snapshot.
            remove
            {
                RSSSourceEndDownloadHandle handle;
                RSSSourceEndDownloadHandle value2;
                do
                {
                    handle = _EndDownload;
                    value2 = (RSSSourceEndDownloadHandle)Delegate.Remove(handle, value);
                }
                while (Interlocked.CompareExchange<RSSSourceEndDownloadHandle>(ref _EndDownload, value2, handle) != handle);
            }
        }

        #endregion


        #region 属性

        /// <summary>
        /// 获取默认的RSSAgent实例
        /// </summary>
        public static RSSAgent DefaultAgent
        {
            get
            {
                // Created lazily on first read, rooted at the common application data folder with
                // a fixed source; the constructor creates that source's subfolder there.
                if (_DefaultAgent == null)
                {
                    _DefaultAgent = new RSSAgent(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), new RSSSource("http://www.vendor.example", Guid.Empty));
                }
                return _DefaultAgent;
            }
           
        }

        /// <summary>
        /// 获取最近一次RSS数据源下载的数据Xml
        /// </summary>
        public string XMLData
        {
            get
            {
                return this.lastXMLData;
            }
        }

        /// <summary>
        /// 获取最近一次RSS数据源下载的数据Xml的对象化表示。
        /// </summary>
        public RSS Rss
        {
            get
            {
                return rss;
            }
        }
        

        /// <summary>
        /// 获取指向当前RSS数据源的变量
        /// </summary>
        public RSSSource RSSSource
        {
            get { return _source; }
        }

        /// <summary>
        /// 获取或设置用于保存Cookie的容器，该属性用于下载需要登录才能下载的RSSSource
        /// </summary>
        public CookieContainer CookieContainer
        {
            get
            {
                return _CookieContainer;
            }
            set
            {
                _CookieContainer = value;
            }
        }
        #endregion
        /// <summary>
        /// Per-instance lock that serialises LoadRSSData with the two store methods of the same
        /// agent, so a parse running from the download callback cannot replace rss while items are
        /// being stored.
        /// </summary>
        object StrogeRSSDataLock = new object();

        #region 实现

        /// <summary>
        /// RSSAgent的构造函数。此构造函数将创建RSSDownload，并负责此RSSDownload的下载和存储操作。RSSDownload将返回状态，以及文件的内容，
        /// 此类将负责以.xml的格式将文件存储在文件夹下
        /// </summary>
        /// <param name="basePath">存储数据的公共文件夹。文件将存储在此文件夹的下一级子文件夹中，子文件夹名神RSSSource.ID.ToString()</param>
        /// <param name="source">目标RSS数据源</param>
        public RSSAgent(string basePath,RSSSource source)
        {
            _source = source;
            _basePath = basePath;
            // Each source gets its own subfolder named after its ID; the tick-named .xml files and
            // the rssHash.hash record are all kept there.
            _RssFileDir = Path.Combine(basePath, source.ID.ToString());
            if (!Directory.Exists(this._RssFileDir))
                Directory.CreateDirectory(this._RssFileDir);

            // downloadClient is assigned by its field initializer, which runs before this
            // constructor body, so it is already set here.
            this.downloadClient.RSSDownloadError += new RSSDownloadErrorHandle(downloadClient_RSSDownloadError);
            this.downloadClient.RSSDownloadComplete += new RSSDownloadCompleteHandle(downloadClient_RSSDownloadComplete);
        }

        /// <summary>
        /// 下载rss源的过程中产生了错误
        /// </summary>
        private void downloadClient_RSSDownloadError(RSSDownloadClient sender, string errorMsg)
        {
            // Empty text makes both store methods return false until a later download succeeds;
            // the event still fires so that listeners learn the attempt has ended.
            lastXMLData = string.Empty;

            if (_EndDownload != null)
                _EndDownload(this, this.RSSSource);
        }

        private RSSDownloadClient downloadClient = new RSSDownloadClient();

        /// <summary>
        /// 下载rss源到本地成功
        /// </summary>
        private void downloadClient_RSSDownloadComplete(RSSDownloadClient sender, string uri, string xmlData)
        {
            // A parse failure is swallowed, which leaves rss as an earlier parse left it, or null;
            // EndDownload is raised either way.
            lastXMLData = xmlData; 

            //对最近一次下载的RSS源的xml内容进行解析，得到RSS对象
            try { LoadRSSData(); }
            catch (Exception) { }

            if (_EndDownload != null)
                _EndDownload(this, this._source);
        }
       
        /// <summary>
        /// 开始下载。所有下载都是异步操作，因此，无法知道下载完成时间，故下载完成时将触发此类的EndDownload事件，
        /// 原则上，与某个RSS数据源对应的RSSAgent只会触发一次此事件
        /// </summary>
        public void BeginDownloadRSSData()
        {
            // Returns at once; the outcome arrives through downloadClient_RSSDownloadComplete or
            // downloadClient_RSSDownloadError, and each of them raises EndDownload.
            this.downloadClient.BeginDownload(this.RSSSource.SourceUrl);
        }

        /// <summary>
        /// 将下载的RSS数据以.xml方式保存到本地文件中
        /// </summary>
        /// <returns>当数据已经是更新状态，则不存储，并返回false。当保存成功，则返回true。</returns>
        public bool StrogeRSSXML()
        {
            // Keeps the written or matching file name in the xmlFileName field instead of handing
            // it to the caller.
            return InnerStrogeRSSXML(out xmlFileName);
        }

        /// <summary>
        /// 将下载的RSS数据以.xml方式保存到本地文件中
        /// </summary>
        /// <param name="fileName">当数据保存成功时，返回文件名，否则，返回null</param>
        /// <returns>当数据已经是更新状态，则不存储，并返回false。当保存成功，则返回true。</returns>
        public bool StrogeRSSXML(out string fileName)
        {
            return InnerStrogeRSSXML(out fileName);
        }

        /// <summary>
        /// 将rss item文件中的数据存储的数据库中
        /// </summary>
        /// <param name="rssXMlFileName">rss item哪个文件</param>
        /// <returns>当数据已经是更新状态，则不存储，并返回false。当保存成功，则返回true。</returns>
        public bool StrogeRSSItemData(string rssXMlFileName)
        {
            return InnerStrogeRSSItemData(rssXMlFileName);
        }

        /// <summary>
        /// 清空与当前RSSAgent对应的RSSSource的所有RSS数据
        /// </summary>
        public void ClearRSSData()
        {
            // Deletes only the .xml data files, one at a time, and ignores any that fail;
            // rssHash.hash does not match the pattern and stays, so an unchanged feed is still
            // reported as already stored.
            DirectoryInfo basedir = new DirectoryInfo(this._RssFileDir);
            foreach (FileInfo file in basedir.GetFiles("*.xml"))
            {
                try { file.Delete(); }
                catch { }
            }
        }

        /// <summary>
        /// 删除与当前RSSAgent相关的信息
        /// </summary>
        public void DeleteAgentInfo()
        {
            // Removes the whole source folder, hash record included; any IO error is ignored.
            try { Directory.Delete(this._RssFileDir, true); }
            catch { }
        }

        /// <summary>
        /// 实现将下载的RSS数据以.xml方式保存到本地文件中。
        /// </summary>
        /// <param name="fileName">当数据保存成功时，返回文件名，否则，返回null</param>
        /// <returns>当数据已经是更新状态，则不存储，并返回false。当保存成功，则返回true。</returns>
        private bool InnerStrogeRSSXML(out string rssXMlFileName)
        {
            lock (StrogeRSSDataLock)
            {

                rssXMlFileName = string.Empty;
                // There is nothing to store after a failed download or parse; the out name stays
                // empty.
                if (this.rss == null || string.IsNullOrEmpty(this.lastXMLData))
                    return false;

                // File names come from the current tick count, so each stored version of the feed
                // gets a new, time-ordered name.
                long tick = DateTime.Now.Ticks;
                rssXMlFileName = tick.ToString() + ".xml";

                DirectoryInfo baseDir = new DirectoryInfo(_RssFileDir);

                FileInfo hashFile = new FileInfo(Path.Combine(this._RssFileDir, "rssHash.hash"));

                // The first run seeds the record with length 0. An empty download has already
                // returned above, so any real feed has a different length and is written.
                if (!hashFile.Exists)
                {
                    File.WriteAllText(hashFile.FullName, "0|000|000|0");
                }

                string hashCont = File.ReadAllText(hashFile.FullName);
                // The record holds four '|'-separated fields: the character count, the Base64
                // SHA-512, the Base64 RIPEMD-160 and the name of the file last written. Base64
                // never contains '|', so the split stays aligned.
                string[] hashData = hashCont.Split('|');

                int len = int.Parse(hashData[0]);
                string oldSha = hashData[1];
                string oldMd = hashData[2];

                byte[] dowConDat = null;
                string md160hase = null;
                string sha512Hase = null;

                // Both hashes are taken over the UTF-16 bytes, the same encoding in which the data
                // file is written below.
                dowConDat = Encoding.Unicode.GetBytes(this.lastXMLData);
                md160hase = Convert.ToBase64String(md160.ComputeHash(dowConDat));
                sha512Hase = Convert.ToBase64String(sha512.ComputeHash(dowConDat));

                // The feed is unchanged only when its character count and both hashes match the
                // stored record.
                if (len == this.lastXMLData.Length && oldSha == sha512Hase && oldMd == md160hase)
                {
                    // On a match the out parameter gets the earlier file's name instead of the new
                    // tick name, so callers can still refer to the copy already on disk.
                    rssXMlFileName = hashData[3];
                    return false;
                }

                FileInfo rssDataFile = new FileInfo(Path.Combine(this._RssFileDir, rssXMlFileName));
                File.WriteAllText(rssDataFile.FullName, this.lastXMLData, Encoding.Unicode);

                // The record is rewritten only after the data file has been written, so it names a
                // file that exists at that point; if the data write throws, the old record stays.
                File.WriteAllText(hashFile.FullName, string.Format("{0}|{1}|{2}|{3}", this.lastXMLData.Length, sha512Hase, md160hase, rssXMlFileName));

                return true;
            }
            
        }

        /// <summary>
        /// 将rss item文件中的数据存储的数据库中
        /// </summary>
        /// <param name="rssXMlFileName">rss item哪个文件</param>
        /// <returns>当数据已经是更新状态，则不存储，并返回false。当保存成功，则返回true。</returns>
        private bool InnerStrogeRSSItemData(string rssXMlFileName)
        {
            lock (StrogeRSSDataLock)
            {
                //下载的RSS数据为空则返回
                if (this.rss == null || string.IsNullOrEmpty(this.lastXMLData))
                    return false;

                DirectoryInfo baseDir = new DirectoryInfo(this._RssFileDir);

                int resultCount = 0;
                // Unread is first reset from the source's current not-read items and saved, then
                // raised by the number created below: with 3 unread and 2 new items it ends at 5.
                this.RSSSource.Unread = this.RSSSource.GetItemsByNoRead().Count;
                this.RSSSource.SaveOnLocal();

                foreach (RSSItem itemData in this.rss.Channel.Item)
                {
                    try
                    {
                        //当设置为允许重复RSS条数，当此条RSS已经存在时候就不再存储。
                        if (Setting.IsRepeatRSS &&
                            this.RSSSource.isSameInAllItem(itemData.Title))
                            continue;
                        if (this.RSSSource.isSame(itemData))
                            continue;
                        if (!string.IsNullOrEmpty(itemData.Link))
                            itemData.Link = itemData.Link;

                        // With keyword screening on, only items whose title or description pass
                        // isKeywordsScreen go on to be created.
                        if (this.RSSSource.KeywordsScreen && !this.RSSSource.isKeywordsScreen(itemData.Title, itemData.Description))
                            continue;

                        // The item's position in the file, counted from 0 and including skipped
                        // items. ConvertToBibligraphy reads that position back through IndexOfFile.
                        this.RSSSource.CreateItem(itemData.Title, itemData.Description, itemData.AutherStr, itemData.PostTime, rssXMlFileName, this.rss.Channel.Item.IndexOf(itemData), itemData.Link);
                        // Counted only after CreateItem returns; an exception for one item is
                        // written to the console, and the loop moves on to the next item.
                        resultCount++;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("item {0}===={1}", itemData.Title, ex.Message.ToString());
                    }

                }

                this.RSSSource.Unread += resultCount;
                this.RSSSource.SaveOnLocal();
                // Returns true whenever downloaded data was present, even if every item was
                // skipped.
                return true;
            }
        }

        /// <summary>
        /// 通过检查RSS的xml文件，来加载RSS相关的数据
        /// </summary>
        private void LoadRSSData()
        {

            lock (StrogeRSSDataLock)
            {
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Reads leniently: characters are not checked, and Fragment conformance accepts
                // content that is not a single-rooted document, so imperfect feeds can still load.
                settings.CheckCharacters = false;
                settings.CloseInput = false;
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = false;
                settings.ValidationType = ValidationType.None;

                int tickcount = Environment.TickCount;

                using (StringReader sr = new StringReader(this.lastXMLData))
                {
                    using (var xmlReader = XmlReader.Create(sr, settings))
                    {
                        doc.Load(xmlReader);
                    }
                }

                RSSSerializableContext context = new RSSSerializableContext(doc);
                // rss is replaced only if loading and conversion both succeed; an exception leaves
                // the previous value in place and propagates to the caller.
                rss = context.Convert();
            }
        }

        /// <summary>
        /// 加载XML字符串
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="source"></param>
        /// <returns>文章标题列表</returns>
        public List<string> LoadRSSDataByXML(string xmlFileName, RSSSource source)
        {
            object obj = new object();
            List<string> itemList = new List<string>();
            // The name is resolved inside this agent's own folder, where StrogeRSSXML writes; a
            // missing file yields an empty list.
            var path = Path.Combine(this._RssFileDir, xmlFileName);
            if (File.Exists(path))
            {
                lock (obj)
                {
                    string xml = string.Empty;
                    using (StreamReader str = new StreamReader(path)) {
                        // StreamReader detects the UTF-16 byte order mark that File.WriteAllText
                        // writes when given Encoding.Unicode, so the stored file decodes
                        // correctly.
                        xml = str.ReadToEnd();
                    }

                    XmlDocument doc = new XmlDocument();
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.CheckCharacters = false;
                    settings.CloseInput = false;
                    settings.ConformanceLevel = ConformanceLevel.Fragment;
                    settings.IgnoreComments = true;
                    settings.IgnoreWhitespace = false;
                    settings.ValidationType = ValidationType.None;

                    int tickcount = Environment.TickCount;

                    using (StringReader sr = new StringReader(xml))
                    {
                        using (var xmlReader = XmlReader.Create(sr, settings))
                        {
                            doc.Load(xmlReader);
                        }
                    }

                    RSSSerializableContext context = new RSSSerializableContext(doc);
                    // This overwrites the agent's rss, so a later StrogeRSSItemData on this agent
                    // takes its items from this file rather than from the last download.
                    rss = context.Convert();

                    foreach (RSSItem itemData in this.rss.Channel.Item)
                    {
                        string title = itemData.Title;
                        itemList.Add(title);
                    }
                }
            }
            return itemList;
        }

        /// <summary>
        /// 将当前的RSSSourceItem转换为NFModel文档中的Bibliography
        /// </summary>
        /// <param name="item">待转换的RSSSourceItem</param>
        /// <returns>转换得到的Bibliography，注意此文献没有经过验证，不能直接添加</returns>
        public Bibliography ConvertToBibligraphy(RSSSourceItem item)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver set, LoadXml does not fetch external DTDs or entities that the file
            // refers to.
            doc.XmlResolver = null;
            int tickcount = Environment.TickCount;
            string fildPath = Path.Combine(this._RssFileDir, item.FileName);

            // These fields come from the stored item and are returned as they are when the XML
            // file no longer exists; values read from the file below can overwrite Title, Media
            // and others.
            Bibliography result = new Bibliography();
            result.BibliographyId = Guid.NewGuid();
            result.Media = this.RSSSource.DefaultMediaName;
            result.Type = this.RSSSource.DefaultBibligraphyType;//文献类型
            result.Title = item.Title;
            result.Url = item.Link;
            result.Abstract = item.Summary;
            if (!File.Exists(fildPath))
                return result;

            string xml = File.ReadAllText(fildPath, Encoding.Unicode);
            // The text of the first xml-stylesheet instruction is removed wherever it appears, and
            // the file is rewritten without it, so later conversions of items from the same file
            // skip this step.
            if (regex.IsMatch(xml))
            {
                Match m = regex.Match(xml);
                if (m != null)
                {
                    xml = xml.Replace(m.Value, "");
                }
                File.WriteAllText(fildPath, xml, Encoding.Unicode);
            }
            doc.LoadXml(xml);
            RSSSerializableContext context = new RSSSerializableContext(doc);
            RSS rs = context.Convert();

            //rss中的文档为空，则返回
            if (rs.Channel == null)
                return null;
            //文件中RSSItem数量不等于所需要的数据时候
            if (rs.Channel.Item.Count <= item.IndexOfFile)
                return null;

            RSSItem rssItemData = null;
            rssItemData = rs.Channel.Item[item.IndexOfFile];

            // Authors come from the first source available, in this order: dc:creator entries,
            // then item.Author split on '|' or ';' ("A|B;C" gives A, B and C), then item.Author as
            // a single name.
            if (rssItemData.GetSubobject("dc:creator", 0) != null)//作者
            {
                // One Author is created per dc:creator entry; entries that are not text still get
                // an Author, but with no FullName set.
                result.Authors = new Author[rssItemData.GetSubobject("dc:creator").Count];
                int authorsIndex = 0;
                foreach (IRSSObject obj in rssItemData.GetSubobject("dc:creator"))
                {
                    result.Authors[authorsIndex] = new Author();
                    if (obj is RSSTextObject)
                        result.Authors[authorsIndex].FullName = (obj as RSSTextObject).TextValue;
                    authorsIndex++;
                }
            }
            else if (item.Author.Contains("|") || item.Author.Contains(";"))
            {
                var authors = item.Author.Split('|', ';');
                result.Authors = new Author[authors.Length];
                for (int i = 0; i < authors.Length; i++)
                {
                    result.Authors[i] = new Author { FullName = authors[i] };
                }
            }
            else if (!string.IsNullOrEmpty(item.Author))
            {
                result.Authors = new Author[1];
                result.Authors[0] = new Author();
                result.Authors[0].FullName = item.Author;
            }

            // Press taken from dc:publisher may be replaced below by prism:publicationName, which
            // also sets Media.
            if (rssItemData.GetSubobject("dc:publisher", 0) != null)//出版社
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("dc:publisher"))
                {
                    if (obj is RSSTextObject)
                    {
                        result.Press = (obj as RSSTextObject).TextValue;
                        break;
                    }
                }
            }

            if (rssItemData.GetSubobject("dc:date", 0) != null)//出版时间
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("dc:date"))
                {
                    if (obj is RSSTextObject)
                    {
                        string year = (obj as RSSTextObject).TextValue;
                        // Takes the four digits before a '-', so "2015-03-01" gives 2015; text
                        // that does not match, such as "2015", is converted whole, and non-numeric
                        // text makes Convert.ToInt32 throw.
                        Regex regyear = new Regex(@"(?<content>\d{4}?)-.*");
                        if (regyear.IsMatch(year))
                        {
                            year = regyear.Match(year).Groups["content"].ToString();
                        }
                        result.Year = Convert.ToInt32(year);
                        break;
                    }
                }
            }

            if (rssItemData.GetSubobject("prism:publicationName", 0) != null)//出版物
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("prism:publicationName"))
                {
                    if (obj is RSSTextObject)
                    {
                        result.Press = (obj as RSSTextObject).TextValue;
                        result.Media = (obj as RSSTextObject).TextValue;
                        break;
                    }
                }
            }

            if (rssItemData.GetSubobject("prism:doi", 0) != null)//doi
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("prism:doi"))
                {
                    if (obj is RSSTextObject)
                    {
                        result.DOI = (obj as RSSTextObject).TextValue;
                        break;
                    }
                }
            }

            // dc:title, when present, replaces the title taken from the stored item.
            if (rssItemData.GetSubobject("dc:title", 0) != null)//title
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("dc:title"))
                {
                    if (obj is RSSTextObject)
                    {
                        result.Title = (obj as RSSTextObject).TextValue;
                        break;
                    }
                }
            }

            // Both prism:volumn and prism:volume are read; when an item has both, prism:volume is
            // applied last and wins.
            if (rssItemData.GetSubobject("prism:volumn", 0) != null)//卷
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("prism:volumn"))
                {
                    if (obj is RSSTextObject)
                    {
                        result.Volume = (obj as RSSTextObject).TextValue;
                        break;
                    }
                }
            }

            if (rssItemData.GetSubobject("prism:volume", 0) != null)//卷
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("prism:volume"))
                {
                    if (obj is RSSTextObject)
                    {
                        result.Volume = (obj as RSSTextObject).TextValue;
                        break;
                    }
                }
            }

            if (rssItemData.GetSubobject("prism:number", 0) != null)//期
            {
                foreach (IRSSObject obj in rssItemData.GetSubobject("prism:number"))
                {
                    if (obj is RSSTextObject)
                    {
                        result.Issue = (obj as RSSTextObject).TextValue;
                        break;
                    }
                }
            }

            // Start and end pages are joined with a hyphen, so 12 and 20 give "12-20"; without a
            // text end page, only the start page is kept.
            if (rssItemData.GetSubobject("prism:startingPage", 0) != null && rssItemData.GetSubobject("prism:startingPage", 0) is RSSTextObject)//页码
            {
                if (rssItemData.GetSubobject("prism:endingPage", 0) != null && rssItemData.GetSubobject("prism:endingPage", 0) is RSSTextObject)
                    result.PageScope = (rssItemData.GetSubobject("prism:startingPage", 0) as RSSTextObject).TextValue + "-" + (rssItemData.GetSubobject("prism:endingPage", 0) as RSSTextObject).TextValue;
                else
                    result.PageScope = (rssItemData.GetSubobject("prism:startingPage", 0) as RSSTextObject).TextValue;
            }

            // A single author string that contains commas is split into one Author per part, with
            // no trimming: "Li, Wang" gives "Li" and " Wang".
            if (result.Authors != null && result.Authors.Length == 1
                && result.Authors[0].FullName.Contains(","))
            {
                var authors = result.Authors[0].FullName.Split(',');
                var helper = new List<Author>();
                for (var i = 0; i < authors.Length; i++)
                {
                    helper.Add(new Author { FullName = authors[i] });
                }
                result.Authors = helper.ToArray();
            }

            return result;
        }


        #endregion


    }
}
