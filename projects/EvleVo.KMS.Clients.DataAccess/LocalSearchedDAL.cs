/*
 * Keeps LocalSearched records in an XML file named after the class, stored in the current user's
 * directory, rather than in a database. An in-memory list caches the records and is loaded on
 * first use by Insert, Update and Delete. GetFullData reloads it from disk on every call,
 * including every call to SelectItemSetByQueryTerms. Writes change the cached list first and then
 * the file. InsertOrModify loads the file into the shared XmlDocument, drops any element with the
 * same id, splices the newly serialized element in before the root's closing tag and saves the
 * file. All of this runs under one lock. The lock is re-entrant, so a locked method can call
 * GetFullData or InsertOrModify, which take the same lock again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.SQLite;
using System.Xml.Serialization;
using System.Xml;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 表示对本地搜索的查询条件(LocalSearched)的数据访问
    /// </summary>
    public class LocalSearchedDAL : PhysicalData<LocalSearched>
    {
        #region 字段

        /// <summary>
        /// String literals are interned, so every instance of this class locks on the same object
        /// and file access is serialized across instances.
        /// </summary>
        private String Lock = "Access";
        /// <summary>
        /// One document instance is reused for every load and save, which is why all access to it
        /// stays inside the lock; with XmlResolver set to null, no external resources are resolved
        /// while loading.
        /// </summary>
        private XmlDocument _xmlDoc = new XmlDocument { XmlResolver = null };
        /// <summary>
        /// Gives both the file name and the element names in the XPath: the root is
        /// ArrayOfLocalSearched, which is XmlSerializer's default root for
        /// List&lt;LocalSearched&gt;.
        /// </summary>
        private String ClassName = "LocalSearched";
        /// <summary>
        /// The XPath matches an element by the text of this child element.
        /// </summary>
        private String PrimaryColumn = "LocalSearchedId";
        private Dictionary<String, XmlSerializer> _xmlSerializerCollection = new Dictionary<string, XmlSerializer>();
        /// <summary>
        /// Stays null until the first load; GetFullData replaces it with a fresh list on every read
        /// of an existing file.
        /// </summary>
        private List<LocalSearched> LocalSearchedSource;

        #endregion

        #region 方法

        /// <summary>
        /// 本地搜索对象的插入
        /// </summary>
		/// <param name="item">要插入库中的本地搜索对象</param>
        public override void Insert(LocalSearched item)
        {
            // The cache is loaded only when it is still null, so a list already in memory is
            // reused.
            lock (Lock)
            {
                //读取用户数据
                if (LocalSearchedSource == null)
                {
                    LocalSearchedSource = this.GetFullData();

                }
                // The cache skips an item Contains already finds, but the file write below always
                // runs and replaces any element with the same id.
                if (!LocalSearchedSource.Contains(item))
                {
                    LocalSearchedSource.Add(item);
                }
                this.InsertOrModify(item, item.LocalSearchedId);
            }
        }

        /// <summary>
        /// 本地搜索对象的修改
        /// </summary>
        /// <param name="item">要修改库中的本地搜索对象对象</param>
        public override void Update(LocalSearched item)
        {
            lock (Lock)
            {
                //读取用户数据
                if (LocalSearchedSource == null)
                {
                    LocalSearchedSource = this.GetFullData();
                }
                // Cached entries carrying the same id are taken out before the new item is added.
                for (int i = 0; i < LocalSearchedSource.Count; i++)
                {
                    LocalSearched example = LocalSearchedSource[i];
                    if (example != null && item.LocalSearchedId == example.LocalSearchedId)
                    {
                        LocalSearchedSource.Remove(example);
                    }
                }

                // Because the item is appended, an updated entry moves to the end of the cached
                // list.
                LocalSearchedSource.Add(item);
                // On disk, the old element is removed and the new one is inserted before the
                // root's closing tag.
                this.InsertOrModify(item, item.LocalSearchedId);
            }
        }

        /// <summary>
        /// 删除指定的ID号的本地搜索对象内容
        /// </summary>
        /// <param name="itemId">要删除实体的ID</param>
        public override void Delete(Guid itemId)
        {
            lock (Lock)
            {
                //读取用户数据
                if (LocalSearchedSource == null)
                {
                    LocalSearchedSource = this.GetFullData();
                }
                // With an empty cache the method returns before opening the file, so the file is
                // left untouched.
                if (LocalSearchedSource.Count <= 0)
                {
                    return;
                }
                // Iterates over a copy so that Remove does not disturb the enumeration; only the
                // first match is removed.
                foreach (LocalSearched example in LocalSearchedSource.ToArray())
                {
                    if (example != null &&
                        example.LocalSearchedId == itemId)
                    {
                        LocalSearchedSource.Remove(example);
                        break;
                    }
                }
                String fullName = Path.Combine(UserContext.GetUser(this.UserId).Directory, this.ClassName + ".xml");
                // For example, /ArrayOfLocalSearched/LocalSearched[LocalSearchedId='...'] with the
                // Guid in its default hyphenated text form.
                String pathExpress = "/ArrayOf" + ClassName + "/" + ClassName + "[" + PrimaryColumn + "='" + itemId + "']";
                if (!File.Exists(fullName))
                {
                    // Creates an empty root file, so the load below always has a document to read.
                    this.CreateSourceFile(fullName, typeof(LocalSearched));
                }
                _xmlDoc.Load(fullName);
                XmlNode nodeExp = _xmlDoc.SelectSingleNode(pathExpress);
                if (nodeExp == null)
                {
                    // An id with no element in the file leaves the file unsaved and unchanged.
                    return;
                }
                // SelectSingleNode returns only the first match, so one element is removed for
                // each call.
                _xmlDoc.DocumentElement.RemoveChild(nodeExp);
                _xmlDoc.Save(fullName);
            }
        }

        /// <summary>
        /// 列出所有本地搜索对象的信息
        /// </summary>
        /// <returns></returns>
        public override List<LocalSearched> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            // The query terms and sort order are ignored; the method always returns every record
            // as read from the file.
            return GetFullData();
        }


        private static LocalSearched CreateNoteByIDataReader(IDataReader reader)
        {
            return null;
        }
        #endregion

        #region Xml操作

        /// <summary>
        /// 获取全部数据
        /// </summary>
        /// <returns>获取到的全部数据</returns>
        public List<LocalSearched> GetFullData()
        {
            // The method takes the shared lock itself, so it can be called directly or from inside
            // Insert, Update or Delete.
            lock (Lock)
            {
                String fullName = Path.Combine(UserContext.GetUser(this.UserId).Directory, this.ClassName + ".xml");
                if (File.Exists(fullName))
                {
                    XmlSerializer _serializer = new XmlSerializer(typeof(List<LocalSearched>));
                    // FileShare.Read lets other readers open the file at the same time but blocks
                    // writers while it is being deserialized.
                    Stream stream = new FileStream(fullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // The result replaces the cache, so any unsaved changes held only in memory
                    // are discarded.
                    LocalSearchedSource = _serializer.Deserialize(stream) as List<LocalSearched>;
                    stream.Close();
                    stream.Dispose();
                }
                else
                {
                    // A missing file is created empty; the cache keeps whatever it already held.
                    this.CreateSourceFile(fullName, typeof(LocalSearched));
                }
                if (LocalSearchedSource == null)
                {
                    // Ensures that callers never receive null.
                    LocalSearchedSource = new List<LocalSearched>();
                }
                // This is the cached list itself, not a copy, so changes a caller makes to it
                // alter the cache.
                return LocalSearchedSource;
            }
        }


        /// <summary>
        /// 创建Xml源文件
        /// </summary>
        /// <param name="fullName">文件在磁盘上的路径</param>
        /// <param name="example">相关联的对象类型</param>
        private void CreateSourceFile(String fullName, Type example)
        {
            // An existing file is never overwritten.
            if (File.Exists(fullName))
            {
                return;
            }
            StreamWriter writer = new StreamWriter(fullName);
            // Writes an empty root named ArrayOf plus the type name, with the xsi and xsd
            // namespace declarations; InsertOrModify relies on the declaration being the first
            // child node and the root the second.
            String content = "<?xml version=\"1.0\" encoding=\"GBK\" ?>\r\n<ArrayOf" + example.Name + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n</ArrayOf" + example.Name + ">";
            writer.Write(content);
            writer.Flush();
            writer.Close();
            writer.Dispose();
        }

        /// <summary>
        /// 插入或修改实体类到Xml文件中
        /// </summary>
        /// <param name="example">要插入的实体类对象</param>
        /// <param name="id">实体的唯一标识</param>
        private void InsertOrModify(LocalSearched example, Guid id)
        {
            // Upsert by id: any existing element is removed and the new one is added at the end of
            // the root.
            lock (Lock)
            {
                if (example == null)
                {
                    return;
                }
                String fullName = Path.Combine(UserContext.GetUser(this.UserId).Directory, this.ClassName + ".xml");
                // A new serializer is built for the runtime type of the item on each call.
                XmlSerializer _serializer = new XmlSerializer(example.GetType());
                String pathExpress = "/ArrayOf" + ClassName + "/" + ClassName + "[" + PrimaryColumn + "='" + id + "']";
                if (!File.Exists(fullName))
                {
                    this.CreateSourceFile(fullName, example.GetType());
                }
                _xmlDoc.Load(fullName);
                XmlNode nodeExp = _xmlDoc.SelectSingleNode(pathExpress);
                // Removing the old element first keeps each id at most once in the file when the
                // method is used to update.
                if (nodeExp != null)
                {
                    _xmlDoc.DocumentElement.RemoveChild(nodeExp);
                }
                Stream stream = new MemoryStream();
                _serializer.Serialize(stream, example);
                Byte[] data = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(data, 0, data.Length);
                // XmlSerializer writes UTF-8 to a stream by default, so the bytes are decoded as
                // UTF-8.
                String context = System.Text.Encoding.UTF8.GetString(data);
                // Removes the XML declaration so that only the element remains for embedding
                // inside the root.
                context = context.Replace("<?xml version=\"1.0\"?>\r\n", "");
                String xml = _xmlDoc.InnerXml;
                // InnerXml is the declaration's text followed by the root's text, so subtracting
                // the closing tag's length gives the index where that tag starts;
                // "/ArrayOfLocalSearched" is 21 characters, plus "<" and ">" makes 23, so the
                // insert point is the total length minus 23.
                int insertIndex = _xmlDoc.ChildNodes[0].OuterXml.Length + _xmlDoc.ChildNodes[1].OuterXml.Length - ("/ArrayOf" + example.GetType().Name).Length - 2;
                // Reparses the whole document from the spliced text; malformed text throws
                // XmlException before anything is saved.
                _xmlDoc.InnerXml = xml.Insert(insertIndex, context);
                stream.Flush();
                stream.Close();
                stream.Dispose();
                // Writes the whole document back to disk, replacing the file's previous contents.
                _xmlDoc.Save(fullName);
            }
        }
        #endregion
    }
}
