/*
 * Base class for every parsed feed node; it keeps two keyed stores behind a single lock and turns
 * an XmlNode into typed data. ReadXml visits attributes first and child content second. It offers
 * each piece to a subclass hook, OnAttribute, OnTextContent or OnSubElement. A hook that returns
 * true has consumed the piece. When it returns false, the piece is stored generically: an
 * attribute goes into the single-value store, and text or child elements go into the list store,
 * with unclaimed child elements parsed recursively as RSSObject or RSSTextObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public abstract class IRSSObject : IRSSExpandStory<IRSSObject>, IRSSSerializable
    {
        #region Sub Node
        /// <summary>
        /// One lock guards both dictionaries, and every public store method takes it. A list handed
        /// out by GetSubobject is no longer guarded once it is returned.
        /// </summary>
        private object subObjectLock = new object();

        /// <summary>
        /// Child key to an ordered list, so repeated elements with the same name, such as several
        /// item elements, accumulate instead of replacing each other.
        /// </summary>
        private Dictionary<string, List<IRSSObject>> subObjectss = new Dictionary<string, List<IRSSObject>>();

        /// <summary>
        /// Holds one object per key. Unclaimed attributes land here as RSSTextObject values, and
        /// the first value stored under a key is kept.
        /// </summary>
        private Dictionary<string, IRSSObject> proObjectss = new Dictionary<string, IRSSObject>();

        /// <summary>
        /// Hooks return true when the subclass has consumed the piece, and false to let ReadXml
        /// store it generically.
        /// </summary>
        protected abstract void OnWrite(XmlNode writer, RSSSerializableContext context);

        protected abstract bool OnTextContent(XmlNode parentNode, string text, RSSSerializableContext context);

        protected abstract bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context);

        protected abstract bool OnAttribute(string name, string value, XmlAttribute attribute, RSSSerializableContext context);

        #endregion

        /// <summary>
        /// Expand IRSSObject功能。主要用於子
        /// Object中的「index」值，取得相關
        /// Object值。一般來說，都不需使用此功能。
        /// </summary>
        /// <param name="objectKey">index loction</param>
        /// <returns></returns>
        public IRSSObject GetObjectPro(string objectKey)
        {
            lock (subObjectLock)
            {
                // Returns null for an unknown key. A null key makes the Dictionary calls throw
                // ArgumentNullException.
                return proObjectss.ContainsKey(objectKey) ? proObjectss[objectKey] : null;
            }
        }

        /// <summary>
        /// Expand IRSSObject功能。主要用於子
        /// Object中的「index」值，放置相關
        /// Object值。一般來說，都不需使用此功能。
        /// </summary>
        /// <param name="objectKey">Expand key</param>
        /// <param name="obj">Expand object</param>
        /// <returns></returns>
        public bool StoryObjectPro(string objectKey, IRSSObject obj)
        {
            lock (subObjectLock)
            {
                // A duplicate key is rejected and the existing object stays, so calling ReadXml
                // twice on the same node keeps the first attribute values.
                if (!proObjectss.ContainsKey(objectKey))
                {
                    proObjectss.Add(objectKey, obj); return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Expand IRSSObject功能。主要用於子
        /// Object中的「index」值，移除相關
        /// Object值。一般來說，都不需使用此功能。
        /// </summary>
        /// <param name="objectKey">Expand key</param>
        /// <returns></returns>
        public bool RemoveObjectPro(string objectKey)
        {
            lock (subObjectLock)
            {
                if (proObjectss.ContainsKey(objectKey))
                {
                    return proObjectss.Remove(objectKey);
                }
                return false;
            }
        }

        /// <summary>
        /// Get Sub Node Collection。由於Sub
        /// 功能支援含有相同Key的子Object集
        /// 合。故，會以List的形態返回。
        /// </summary>
        /// <param name="objectKey">Sub Node Key</param>
        /// <returns></returns>
        public List<IRSSObject> GetSubobject(string objectKey)
        {
            lock (subObjectLock)
            {
                // Returns the stored list itself, so a caller's changes affect this node. For an
                // unknown key it returns a fresh empty list that is not kept.
                return subObjectss.ContainsKey(objectKey) ? subObjectss[objectKey] : new List<IRSSObject>();
            }
        }

        /// <summary>
        /// Get Sub Node。由於Sub是由List組成
        /// 一般來說，index值為零時就已足夠存取
        /// 遍Object值了。此外，取值失敗時將返
        /// 回null。
        /// </summary>
        /// <param name="objectKey">Sub Node Key</param>
        /// <param name="index">Location Index</param>
        /// <returns></returns>
        public IRSSObject GetSubobject(string objectKey, int index)
        {
            lock (subObjectLock)
            {
                // Yields null both for an unknown key and for an index at or past the end of the
                // list.
                return subObjectss.ContainsKey(objectKey) && subObjectss[objectKey].Count > index ? subObjectss[objectKey][index] : null;
            }
        }

        /// <summary>
        /// Story Sub Node。如果原本沒有該Key
        /// 的話會先建立。會返回Story的位置。
        /// </summary>
        /// <param name="objectKey">Sub Node Key</param>
        /// <param name="obj">Sub Node</param>
        /// <returns></returns>
        public int StorySubobject(string objectKey, IRSSObject obj)
        {
            lock (subObjectLock)
            {
                if (!subObjectss.ContainsKey(objectKey))
                {
                    // The list for a key is created on first use, so a key exists only once
                    // something has been stored under it.
                    subObjectss.Add(objectKey, new List<IRSSObject>());
                }

                subObjectss[objectKey].Add(obj);

                // Returns the zero-based position of the new object; the third object stored under
                // a key returns 2.
                return subObjectss[objectKey].Count - 1;
            }
        }

        /// <summary>
        /// Story Sub Node。會插入至指定的
        /// Index位置。
        /// </summary>
        /// <param name="objectKey">Sub Node Key</param>
        /// <param name="index">Sub Node Index</param>
        /// <param name="obj">Sub Node Object</param>
        /// <returns></returns>
        public bool StorySubobject(string objectKey, int index, IRSSObject obj)
        {
            lock (subObjectLock)
            {
                if (!subObjectss.ContainsKey(objectKey))
                {
                    subObjectss.Add(objectKey, new List<IRSSObject>());
                }

                // With Count 3, index 2 or 3 passes and is inserted; index 0 or 1 returns false
                // without inserting. An index above Count passes the check, but List.Insert then
                // throws ArgumentOutOfRangeException.
                if (index + 1 >= subObjectss[objectKey].Count)
                {
                    subObjectss[objectKey].Insert(index, obj);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Remove all of Sub Node by Sub Node Key
        /// </summary>
        /// <param name="objectKey">Sub Node Key</param>
        /// <returns>destroy count</returns>
        public int RemoveSubobject(string objectKey)
        {
            lock (subObjectLock)
            {
                int count = 0;

                if (subObjectss.ContainsKey(objectKey))
                {
                    // The count is taken before the key is removed, so the caller learns how many
                    // objects went; a missing key gives 0.
                    count = subObjectss[objectKey].Count;
                    subObjectss.Remove(objectKey);
                    return count;
                }

                return count;
            }
        }

        /// <summary>
        /// Remove Sub Node
        /// </summary>
        /// <param name="objectKey">Sub Node Key</param>
        /// <param name="index">Sub Node Index</param>
        /// <returns>Destory success</returns>
        public bool RemoveSubobject(string objectKey, int index)
        {
            lock (subObjectLock)
            {
                // Returns false when the key is missing or the index is at or past the end of the
                // list.
                if (subObjectss.ContainsKey(objectKey) && subObjectss[objectKey].Count > index)
                {
                    subObjectss[objectKey].RemoveAt(index); return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Attributes are handled before child content, so when a subclass reads the same name from
        /// both, the child element's value overwrites the attribute's.
        /// </summary>
        public virtual void ReadXml(XmlNode reader, RSSSerializableContext context)
        {
            #region #Attributes
            /********************
            *
            *          Read Attributes
            *
            *******************/
            foreach (XmlAttribute item in reader.Attributes)
            {
                // Each attribute is offered to the subclass first. An unclaimed attribute is
                // stored by its full name, including any prefix, with its text wrapped in an
                // RSSTextObject.
                if (!OnAttribute(item.Name, item.Value, item, context))
                {
                    string key = item.Name;
                    RSSTextObject value = new RSSTextObject();
                    value.TextValue = item.Value;
                    StoryObjectPro(key, value);
                }
            }
            #endregion

            #region #Elements
            /********************
             *
             *          Read Contnet
             *
             *******************/
            switch (reader.ChildNodes.Count)
            {
                // A single child is either text content or one nested node. Zero or several
                // children take the default branch.
                case 1:
                    XmlNode node = reader.ChildNodes.Item(0);
                    switch (node.NodeType)
                    {
                        case XmlNodeType.Text:
                            String textValue = (node as XmlText).Value;
                            // Text the subclass does not take is appended to the "#Content" list,
                            // so it can be read back through GetSubobject("#Content", 0).
                            if (!OnTextContent(reader, textValue, context))
                            {
                                string key = "#Content";
                                RSSTextObject value = new RSSTextObject();
                                value.TextValue = textValue;
                                StorySubobject(key, value);
                                return;
                            }
                            return;
                        case XmlNodeType.CDATA:
                            string data = (node as XmlCDataSection).Value;
                            if (!OnTextContent(reader, data, context))
                            {
                                string key = "#Content";
                                RSSTextObject value = new RSSTextObject();
                                value.TextValue = data;
                                StorySubobject(key, value);
                                return;
                            }
                            return;
                        default:
                            // Any other single child reaches the hook and the recursive read
                            // without a node-type check.
                            if (!OnSubElement(reader, node, context))
                            {
                                string key = node.Name;
                                RSSObject value = new RSSObject();
                                value.ReadXml(node, context);
                                StorySubobject(key, value);
                                return;
                            }
                            return;
                    }

                // Also handles zero children: the loop simply does nothing. In this branch, text
                // mixed between elements is not stored when the hook does not claim it.
                default:
                    foreach (XmlNode item in reader)
                    {
                        // The hook sees every child node, text and whitespace included, before the
                        // element-only filter is applied.
                        if (OnSubElement(reader, item, context)) continue;

                        if (item.NodeType != XmlNodeType.Element) continue;

                        RSSObject sub = null;

                        if (item.FirstChild != null)
                        {
                            // An element whose first child is text or CDATA becomes an
                            // RSSTextObject holding the element's concatenated InnerText. Its
                            // attributes and any later child elements are not parsed.
                            if (item.FirstChild.NodeType == XmlNodeType.Text || item.FirstChild.NodeType == XmlNodeType.CDATA)
                            {
                                sub = new RSSTextObject() { TextValue = item.InnerText };
                            }
                        }

                        // Every other element is parsed recursively as a generic RSSObject, whose
                        // own hooks recognise nested channel, image and item elements.
                        if (sub == null) { sub = new RSSObject(); sub.ReadXml(item, context); }

                        // The key keeps the name exactly as written, prefix and case included, so
                        // "rss:item" and "item" end up in separate lists.
                        StorySubobject(item.Name, sub);
                    }
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Protected, so only subclasses can be created.
        /// </summary>
        protected IRSSObject()
        {

        }
    }
}
