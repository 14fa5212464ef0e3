/*
 * Persists three RSS list column widths in a per-user XML file and exposes them as properties. The
 * constructor loads the file and creates it from a built-in default when it is missing. It
 * replaces the file when it is malformed or lacks the three expected elements. Values that do not
 * parse as integers are replaced with per-column fallbacks, which are then saved. Update validates
 * the file the same way and then writes the current property values back to it.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class RssListWidthControl
    {
        /// <summary>
        /// Default file content (Title 600, Author 200, UpdateTime 200), written whenever the file
        /// is missing or rejected.
        /// </summary>
        string xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<List><Title>600</Title><Author>200</Author><UpdateTime>200</UpdateTime></List>";
        string path;
        public RssListWidthControl()
        {
            path = ConfigurationTools.GetUserData(UserContext.Current.UserId) + "\\RssViewWidth.xml";

            // Reading happens during construction, so the properties hold the file's values as
            // soon as the object exists.
            GetListWidth();
        }

        public int Title { get; set; }

        public int Author { get; set; }

        public int UpdateTime { get; set; }

        private void GetListWidth()
        {
            if (!File.Exists(path))
            {
                CreateFile();
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources such as DTDs are not fetched while the file
            // loads.
            doc.XmlResolver = null;
            try
            {
                doc.Load(path);
            }
            catch (XmlException)
            {
                // The broken file is deleted first because CreateFile opens with
                // FileMode.CreateNew, which throws if the file already exists.
                File.Delete(path);
                CreateFile();
                doc.Load(path);
            }

            string name = doc.DocumentElement.Name;

            if (string.IsNullOrEmpty(name))
            {
                CreateFile();
                doc.Load(path);
            }

            XmlNodeList nodeList = doc.DocumentElement.ChildNodes;
            // Requires exactly three child nodes, each named Title, Author or UpdateTime. For
            // example, an extra element makes four nodes and resets the file to the defaults.
            if (nodeList.Count != 3 || !CheckXml(nodeList))
            {
                File.Delete(path);
                CreateFile();
                doc.Load(path);
                nodeList = doc.DocumentElement.ChildNodes;
            }
            //获取列表长度
            bool update = false;
            // Saves only when Read had to replace an unparsable value, so a valid file is left
            // untouched.
            Read(nodeList, out update);
            if (update)
            {
                doc.Save(path);
            }

        }

        /// <summary>
        /// Convert.ToInt32 throws on empty, non-numeric or out-of-range text, and each such column
        /// gets a fallback. For example, Author text "abc" sets Author to 100, rewrites the node to
        /// "100" and sets update. Negative numbers are accepted as they are.
        /// </summary>
        private void Read(XmlNodeList nodeList, out bool update)
        {
            update = false;
            foreach (XmlNode node in nodeList)
            {
                switch (node.Name)
                {
                    case "Title":
                        try
                        {
                            int title = Convert.ToInt32(node.InnerText);
                            Title = title;
                        }
                        catch
                        {
                            Title = 600;
                            node.InnerText = "600";
                            update = true;
                        }
                        break;
                    case "Author":
                        try
                        {
                            int author = Convert.ToInt32(node.InnerText);
                            Author = author;
                        }
                        catch
                        {
                            Author = 100;
                            node.InnerText = "100";
                            update = true;
                        }
                        break;

                    case "UpdateTime":
                        try
                        {
                            int UpdateTime = Convert.ToInt32(node.InnerText);
                            this.UpdateTime = UpdateTime;
                        }
                        catch
                        {
                            this.UpdateTime = 100;
                            node.InnerText = "100";
                            update = true;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Counts every node with a known name, not distinct names, and passes only when the count
        /// is exactly 3.
        /// </summary>
        private bool CheckXml(XmlNodeList nodeList)
        {
            int knownColumnCount = 0;
            foreach (XmlNode node in nodeList)
            {
                switch (node.Name)
                {
                    case "Title":
                        knownColumnCount++;
                        break;
                    case "Author":
                        knownColumnCount++;
                        break;
                    case "UpdateTime":
                        knownColumnCount++;
                        break;
                    default:
                        break;
                }
            }
            if (knownColumnCount == 3)
            {
                return true;
            }
            return false;
        }

        private void CreateFile()
        {
            // CreateNew fails if the file exists, which is why callers that may face an existing
            // file delete it first.
            FileStream fs = new FileStream(path, FileMode.CreateNew);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(xmlString);
            sw.Close();
            fs.Close();
        }

        public void Update()
        {
            if (!File.Exists(path))
            {
                CreateFile();
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Unlike GetListWidth, this load does not catch XmlException, so a malformed file
            // makes Update throw.
            doc.Load(path);

            string name = doc.DocumentElement.Name;

            if (string.IsNullOrEmpty(name))
            {
                CreateFile();
                doc.Load(path);
            }

            XmlNodeList nodeList = doc.DocumentElement.ChildNodes;
            if (nodeList.Count != 3 || !CheckXml(nodeList))
            {
                File.Delete(path);
                CreateFile();
                doc.Load(path);
                nodeList = doc.DocumentElement.ChildNodes;
            }
            // After any reset, the nodes are overwritten with the current properties, so the saved
            // file always holds the in-memory widths.
            foreach (XmlNode node in nodeList)
            {
                switch (node.Name)
                {
                    case "Title":
                        node.InnerText = Title.ToString();
                        break;
                    case "Author":
                        node.InnerText = Author.ToString();
                        break;
                    case "UpdateTime":
                        node.InnerText = UpdateTime.ToString();
                        break;
                    default:
                        break;
                }
            }
            doc.Save(path);
        }
    }
}
