/*
 * Keeps the current user's BibliographyHead records in an XML file named after the class in that
 * user's directory, with a lazily loaded in-memory list mirroring the file. Insert, Update and
 * Delete first fill the list from GetFullData if it is not loaded, then adjust the list, then
 * patch the file. InsertOrModify removes the element with the same Guid and splices a freshly
 * serialized element in before the root's closing tag, while Delete removes the matching element.
 * GetFullData deserializes the whole file, and discards it for an empty one if it cannot be read
 * or if any stored column name is not a property of Bibliography.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;


namespace EvleVo.KMS.Clients.DataAccess
{
    public class BibligoraphyHeadDAL : PhysicalData<BibliographyHead>
    {
        /// <summary>
        /// Cache filled by GetFullData, where null means not loaded yet. SelectItemSetByQueryTerms
        /// returns this same list object, so callers see later changes to it.
        /// </summary>
        List<BibliographyHead> BibliographyHeadSource;

        public override void Insert(BibliographyHead item)
        {
            lock (Lock)
            {
                if (BibliographyHeadSource == null)
                {
                    BibliographyHeadSource = GetFullData();
                }
                // The list check uses BibliographyHead's Equals, while InsertOrModify matches the
                // file by Guid, so the stored element with that Guid is replaced rather than added
                // again.
                if (!BibliographyHeadSource.Contains(item))
                {
                    BibliographyHeadSource.Add(item);
                }
                InsertOrModify(item, item.Guid);
            }
        }

        public override void Update(BibliographyHead item)
        {
            lock (Lock)
            {
                if (BibliographyHeadSource == null)
                {
                    BibliographyHeadSource = GetFullData();
                }
                // Drops cached entries whose Guid equals the item's, then appends the new object,
                // so the updated item moves to the end of the list.
                for (int i = 0; i < BibliographyHeadSource.Count; i++)
                {
                    BibliographyHead temp = BibliographyHeadSource[i];
                    if (temp != null && item.Guid == temp.Guid)
                    {
                        BibliographyHeadSource.Remove(temp);
                    }
                }
                BibliographyHeadSource.Add(item);
                InsertOrModify(item, item.Guid);
            }
        }

        public override void Delete(Guid itemId)
        {
            lock (Lock)
            {
                if (BibliographyHeadSource == null)
                {
                    BibliographyHeadSource = GetFullData();
                }
                // With an empty cache the method returns before the file is opened.
                if (BibliographyHeadSource.Count <= 0)
                {
                    return;
                }
                // Iterates over a copy so that Remove can run inside the loop; the loop stops
                // after the first match.
                foreach (var item in BibliographyHeadSource.ToArray())
                {
                    if (item != null && item.Guid == itemId)
                    {
                        BibliographyHeadSource.Remove(item);
                        break;
                    }
                }
                // The file is patched separately from the cache. The XPath picks the ClassName
                // element whose Guid child text equals itemId's string form, e.g.
                // /ArrayOfBibliographyHead/BibliographyHead[Guid='<id>'].
                string fileName = Path.Combine(UserContext.GetUser(UserId).Directory, ClassName + ".xml");
                XmlSerializer _xmlSerializer =
                    new XmlSerializer(typeof(BibliographyHead));
                string xpath = "/ArrayOf" + ClassName + "/" + ClassName + "[" + PrimaryColumn + "='" + itemId + "']";
                if (!File.Exists(fileName))
                {
                    CreateSourceFile(fileName, typeof(BibliographyHead));
                }
                _xmlDoc.Load(fileName);
                XmlNode node = _xmlDoc.SelectSingleNode(xpath);
                // No matching element means nothing to delete, and the file is not saved.
                if (node == null)
                {
                    return;
                }
                _xmlDoc.DocumentElement.RemoveChild(node);
                _xmlDoc.Save(fileName);
            }
        }

        private Dictionary<string, XmlSerializer> _xmlSerializerCollection =
            new Dictionary<string, XmlSerializer>();
        /// <summary>
        /// Monitor for all cache and file work. Insert, Update and Delete hold it while calling
        /// GetFullData and InsertOrModify, which take it again; this works because a monitor is
        /// re-entrant for the thread that holds it.
        /// </summary>
        private string Lock = "Access";
        /// <summary>
        /// With XmlResolver set to null, loading does not resolve external resources. This single
        /// document is reloaded from disk on each Delete and InsertOrModify.
        /// </summary>
        private XmlDocument _xmlDoc = new XmlDocument { XmlResolver = null };
        private string ClassName = "BibliographyHead";
        private string PrimaryColumn = "Guid";

        /// <summary>
        /// Ignores the query terms and the sort order, and rereads the whole file on each call.
        /// </summary>
        public override List<BibliographyHead> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            return GetFullData();
        }

        /// <summary>
        /// 得到全部数据
        /// </summary>
        /// <returns>BibliographyHead类列表</returns>
        public List<BibliographyHead> GetFullData()
        {
            lock (Lock)
            {
                string fileName = Path.Combine(
                                                UserContext.GetUser(UserId).Directory,
                                                ClassName + ".xml");
                if (File.Exists(fileName))
                {
                    try
                    {
                        // Reads the file as a List<BibliographyHead>, which expects the
                        // ArrayOfBibliographyHead root that CreateSourceFile writes.
                        XmlSerializer xss = new XmlSerializer(typeof(List<BibliographyHead>));
                        using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            BibliographyHeadSource = xss.Deserialize(stream) as List<BibliographyHead>;
                        }
                        bool error = false;
                        // Every stored column name must match a public property name of
                        // Bibliography. For each column, the inner loop ends with error false on
                        // the first match, or true if no property matches, and the outer loops
                        // stop once error is true. For example, with columns Title and Foo, where
                        // Bibliography has Title but no Foo, error ends up true.
                        if (BibliographyHeadSource != null && BibliographyHeadSource.Count > 0)
                        {
                            Bibliography bibliography = new Bibliography();
                            var propertys = bibliography.GetType().GetProperties();
                            foreach (var bh in BibliographyHeadSource)
                            {
                                var columnes = bh.Columnes;
                                if (error)
                                {
                                    break;
                                }
                                if (columnes != null && columnes.Count > 0)
                                {
                                    foreach (var col in columnes)
                                    {
                                        if (error)
                                        {
                                            break;
                                        }
                                        foreach (var p in propertys)
                                        {
                                            if (col == p.Name)
                                            {
                                                error = false;
                                                break;
                                            }
                                            else
                                            {
                                                error = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (error)
                        {
                            // A file that names an unknown column is deleted and replaced by an
                            // empty one, and the returned list is empty, so the heads saved in it
                            // are lost.
                            File.Delete(fileName);
                            CreateSourceFile(fileName, typeof(BibliographyHead));
                            BibliographyHeadSource = new List<BibliographyHead>();
                        }

                    }
                    catch
                    {
                        // Any exception while reading or checking recreates the file empty, but
                        // the cache is not reassigned here, so it keeps whatever was last assigned
                        // to it.
                        File.Delete(fileName);
                        CreateSourceFile(fileName, typeof(BibliographyHead));
                    }

                }
                else
                {
                    // A missing file is created empty, and the cache keeps its earlier contents.
                    CreateSourceFile(fileName, typeof(BibliographyHead));
                }
                // Deserialize can yield null and the earlier paths may leave the cache unset, so
                // this guarantees a non-null list is returned.
                if (BibliographyHeadSource == null)
                {
                    BibliographyHeadSource = new List<BibliographyHead>();
                }
                return BibliographyHeadSource;
            }

        }
        /// <summary>
        /// 创建源文件
        /// </summary>
        /// <param name="fullName">文件全名</param>
        /// <param name="example">类型</param>
        private void CreateSourceFile(string fullName, Type example)
        {
            // An existing file is never overwritten, which is why callers delete a bad file before
            // calling this.
            if (File.Exists(fullName))
            {
                return;
            }
            List<BibliographyHead> _items = new List<BibliographyHead>();
            StreamWriter _sw = new StreamWriter(fullName);
            // Writes an empty root named ArrayOf plus the type name, with a GBK declaration;
            // InsertOrModify's offset arithmetic depends on this root having a full closing tag.
            _sw.Write("<?xml version=\"1.0\" encoding=\"GBK\" ?>\r\n"
                + "<ArrayOf" + example.Name
                + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n"
                + "</ArrayOf" + example.Name
                + ">");
            _sw.Flush();
            _sw.Close();
            _sw.Dispose();
        }

        /// <summary>
        /// 插入或修改记录
        /// </summary>
        /// <param name="example">BibliographyHead类</param>
        private void InsertOrModify(BibliographyHead example, Guid id)
        {
            lock (Lock)
            {
                // A null item is ignored and the file is left untouched.
                if (example == null)
                {
                    return;
                }
                string fileName = Path.Combine(
                                                UserContext.GetUser(UserId).Directory,
                                                ClassName + ".xml");
                XmlSerializer _xmlSerializer =
                    new XmlSerializer(example.GetType());
                // Uses the same Guid-based XPath as Delete; the existing element is removed first,
                // so the item replaces it instead of being duplicated.
                string xpath = "/ArrayOf" + ClassName + "/" + ClassName + "[" + PrimaryColumn + "='" + id + "']";
                if (!File.Exists(fileName))
                {
                    CreateSourceFile(fileName, example.GetType());
                }
                _xmlDoc.Load(fileName);
                XmlNode node = _xmlDoc.SelectSingleNode(xpath);
                if (node != null)
                {
                    _xmlDoc.DocumentElement.RemoveChild(node);
                }
                Stream ms = new MemoryStream();
                // Serializing to a Stream writes UTF-8 by default, which is why the bytes are
                // decoded as UTF-8 below.
                _xmlSerializer.Serialize(ms, example);

                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                string xmlString = Encoding.UTF8.GetString(buffer);
                // The serializer's own declaration (and byte order mark) is stripped so the fragment
                // can be embedded inside the existing root element; its form differs by runtime.
                xmlString = System.Text.RegularExpressions.Regex.Replace(xmlString, "^\uFEFF?<\\?xml[^>]*\\?>\\s*", "");
                string oldXml = _xmlDoc.InnerXml;
                // ChildNodes[0] is the declaration and ChildNodes[1] is the root, so their
                // OuterXml lengths add up to the length of InnerXml. Subtracting the length of the
                // closing tag gives the index of its '<'. For BibliographyHead,
                // "/ArrayOfBibliographyHead" has 24 characters, and adding '<' and '>' makes the
                // 26 subtracted, so the new element lands just before </ArrayOfBibliographyHead>.
                // This relies on there being no other top-level nodes.
                int start = _xmlDoc.ChildNodes[0].OuterXml.Length
                    + _xmlDoc.ChildNodes[1].OuterXml.Length
                    - ("/ArrayOf" + example.GetType().Name).Length
                    - 2;
                // Assigning InnerXml reparses the whole text, so a malformed fragment throws here,
                // before the file is saved.
                _xmlDoc.InnerXml = oldXml.Insert(start, xmlString);
                ms.Flush();
                ms.Close();
                ms.Dispose();
                // The whole file is rewritten on every insert or update.
                _xmlDoc.Save(fileName);
            }
        }
    }
}
