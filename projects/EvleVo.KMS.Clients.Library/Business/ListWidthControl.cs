/*
 * Keeps the widths of six list columns in an XML file in the user's data folder and exposes them
 * as properties. The constructor loads the file at once, and Update writes the current property
 * values back. Both paths create the file from the built-in default text when it is missing, and
 * rebuild it when its root does not hold exactly the six known column elements. Loading also
 * rebuilds the file when the XML cannot be parsed, and replaces any non-numeric width with its
 * default.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;
namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 控制List列宽变化，并将其保存在xml中
    /// </summary>
    public class ListWidthControl
    {     
        /// <summary>
        /// Default file content: Combox 30, FullText 61, Year 61, Author 200, Title 350, Media 400.
        /// Read falls back to the same numbers for a width it cannot parse.
        /// </summary>
        string xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<List><Combox>30</Combox><FullText>61</FullText><Year>61</Year><Author>200</Author><Title>350</Title><Media>400</Media></List>";
        private string fileName = "clistwidth.xml";
        private string path = "";//xml保存的文件名称
        public  ListWidthControl()
        {
            // The path depends on the current user, so each user keeps separate widths. Loading
            // right away means the properties hold values as soon as the object exists.
            path = ConfigurationTools.GetUserData(UserContext.Current.UserId) + "\\" + fileName;
            GetListWidth();
        }
        public int Combox { get; set; }
        public int FullText { get; set; }
        public int Year { get; set; }
        public int Author { get; set; }
        public int Title { get; set; }
        public int Media { get; set; }

        /// <summary>
        /// 创建xml文件
        /// </summary>
        private void CreateFile()
        {
            // CreateNew throws IOException if the file already exists, which is why the repair
            // paths that rebuild a bad file delete it first.
            FileStream fs = new FileStream(path, FileMode.CreateNew);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(xmlString);
            sw.Close();
            fs.Close();
        }

        private bool CheckXml(XmlNodeList nodeList)
        {
            // Counts the children that have one of the six known names. Together with the caller's
            // check that there are exactly six children, a file with any unknown element fails and
            // is rebuilt.
            int knownColumnCount = 0;
            foreach (XmlNode node in nodeList)
            {
                switch (node.Name)
                {
                    case "Combox":
                        knownColumnCount++;
                        break;
                    case "FullText":
                        knownColumnCount++;
                        break;
                    case "Year":
                        knownColumnCount++;
                        break;
                    case "Author":
                        knownColumnCount++;
                        break;
                    case "Title":
                        knownColumnCount++;
                        break;
                    case "Media":
                        knownColumnCount++;
                        break;
                }
            }
            if (knownColumnCount == 6)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 列宽发生变化时更新值
        /// </summary>
        public void Update()
        {
            // An XmlException from Load is not caught in this method and reaches the caller.
            if(!File.Exists(path))
            {
                CreateFile();
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            string strXML2 = xmlDoc.DocumentElement.Name;
            if (string.IsNullOrEmpty(strXML2))
            {
                CreateFile();
                xmlDoc.Load(path);
            }
            XmlNodeList nodeList = xmlDoc.DocumentElement.ChildNodes;
            // A file whose root does not have exactly six known children is replaced by the
            // defaults before the current values are written over them.
            if (nodeList.Count != 6 || !CheckXml(nodeList))
            {
                File.Delete(path);
                CreateFile();
                xmlDoc.Load(path);
                nodeList = xmlDoc.DocumentElement.ChildNodes;
            }
            // Every known node receives its matching property, so all six widths are saved
            // together, not only the one that changed.
            foreach (XmlNode node in nodeList)
            {
                switch (node.Name)
                {
                    case "Combox":
                        node.InnerText = Combox.ToString();
                        break;
                    case "FullText":
                        node.InnerText = FullText.ToString();
                        break;
                    case "Year":
                        node.InnerText = Year.ToString();
                        break;
                    case "Author":
                        node.InnerText = Author.ToString();
                        break;
                    case "Title":
                        node.InnerText = Title.ToString();
                        break;
                    case "Media":
                        node.InnerText = Media.ToString();
                        break;
                }
            }
            xmlDoc.Save(path);
        }

        /// <summary>
        /// 初始化list的列宽
        /// </summary>
        public void GetListWidth()
        {
            if (!File.Exists(path))
            {
                CreateFile();
            }
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(path);
            }
            catch (XmlException)
            {
                File.Delete(path);
                CreateFile();
                xmlDoc.Load(path);
            }
            string strXML2 = xmlDoc.DocumentElement.Name;
            if (string.IsNullOrEmpty(strXML2))
            {
                CreateFile();
                xmlDoc.Load(path);
            }
            XmlNodeList nodeList = xmlDoc.DocumentElement.ChildNodes;
            if (nodeList.Count != 6 || !CheckXml(nodeList))
            {
                File.Delete(path);
                CreateFile();
                xmlDoc.Load(path);
                nodeList = xmlDoc.DocumentElement.ChildNodes;
            }
            // The file is saved only if Read had to replace a bad value, so an intact file is not
            // rewritten on every load.
            bool update = false;
            Read(nodeList, out update);
            if (update)
            {
                xmlDoc.Save(path);
            }
        }
        private void Read(XmlNodeList nodeList,out bool update)
        {
            // The flag starts false and turns true as soon as any node is reset to its default.
            update = false;
            foreach (XmlNode node in nodeList)
            {
                switch (node.Name)
                {
                    case "Combox":
                        try
                        {
                            // Convert.ToInt32 throws on text that is not a whole number or that
                            // overflows an int. The default is then used and written into the
                            // node, so Combox text "abc" becomes 30. Zero and negative numbers are
                            // accepted as they are.
                            int value = Convert.ToInt32(node.InnerText);
                            this.Combox = value;
                        }
                        catch
                        {
                            this.Combox = 30;
                            node.InnerText = "30";
                            update = true;
                        }
                        break;
                    case "FullText":
                        try
                        {
                            int value = Convert.ToInt32(node.InnerText);
                            this.FullText = value;
                        }
                        catch
                        {
                            this.FullText = 61;
                            node.InnerText = "61";
                            update = true;
                        }

                        break;
                    case "Year":
                        try
                        {
                            int value = Convert.ToInt32(node.InnerText);
                            this.Year = value;
                        }
                        catch
                        {
                            this.Year = 61;
                            node.InnerText = "61";
                            update = true;
                        }

                        break;
                    case "Author":
                        try
                        {
                            int value = Convert.ToInt32(node.InnerText);
                            this.Author = value;
                        }
                        catch
                        {
                            this.Author = 200;
                            node.InnerText = "200";
                            update = true;
                        }

                        break;
                    case "Title":
                        try
                        {
                            int value = Convert.ToInt32(node.InnerText);
                            this.Title = value;
                        }
                        catch
                        {
                            this.Title = 350;
                            node.InnerText = "350";
                            update = true;
                        }

                        break;
                    case "Media":
                        try
                        {
                            int value = Convert.ToInt32(node.InnerText);
                            this.Media = value;
                        }
                        catch
                        {
                            this.Media = 400;
                            node.InnerText = "400";
                            update = true;
                        }

                        break;
                }
            }
        }
    }
}
