/*
 * Finds a likely title in a Word document by saving it through Aspose.Words as Aspose.Pdf XML next
 * to the source file and then picking text by font size. The steps run in order: choose a free
 * temp path, save, read and patch the XML, query segments, then delete the temp XML and its
 * images.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.FileExtractor
{
    public class WordExtractor
    {
        public string ExtractTitle(string wordFile)
        {
            try
            {
                wordFile = wordFile.ToLower();
                string title = "";
                Aspose.Words.Document doc = new Aspose.Words.Document(wordFile);
                string strXmlfile = null;
                // The path is lowercased first, so ".DOC" matches too. ".docx" also matches
                // because the search finds its ".doc" prefix, e.g. "c:\a\report.docx" gives
                // "c:\a\report.xml".
                int index = wordFile.LastIndexOf(".doc");
                if (index > 0)
                {
                    strXmlfile = wordFile.Substring(0, index) + ".xml";
                }
                else
                {
                    return "不是word文件";
                }
                int index1 = 0;
                // An existing file is never overwritten: "report.xml" becomes "reportxbc.xml",
                // then "reportxbcxbc.xml", until the name is free.
                while (File.Exists(strXmlfile))
                {
                    index1 = strXmlfile.LastIndexOf(".");
                    strXmlfile = strXmlfile.Substring(0, index1) + "xbc" + strXmlfile.Substring(index1);
                }
                doc.Save(strXmlfile, Aspose.Words.SaveFormat.AsposePdf);
                StreamReader sr = new StreamReader(strXmlfile);
                string xsdString = sr.ReadToEnd();
                index1 = xsdString.IndexOf("<Pdf");
                int index2 = xsdString.IndexOf("<Section");
                // Everything from "<Pdf" up to the first "<Section" is replaced with a bare
                // "<Pdf>", which drops the root tag's attributes before parsing.
                xsdString = xsdString.Substring(0, index1) + "<Pdf>" + xsdString.Substring(index2);
                StringReader strRdr = new StringReader(xsdString);
                XPathDocument xpDoc = new XPathDocument(strRdr);
                XPathNavigator nav = xpDoc.CreateNavigator();
                XPathExpression expr = nav.Compile("//Segment");
                // Segments come out largest font first, and the first with more than four
                // characters wins. Otherwise title keeps the last segment read, or "" if there are
                // none.
                expr.AddSort("@FontSize", XmlSortOrder.Descending, XmlCaseOrder.None, "", XmlDataType.Number);
                XPathNodeIterator iterator = nav.Select(expr);
                while (iterator.MoveNext())
                {
                    title = iterator.Current.Clone().Value;
                    if (title.Length > 4)
                    {
                        break;
                    }
                }
                // The reader is closed here so the temp XML can be deleted below.
                sr.Close();
                //Clear the picture
                FileInfo xmlFile = new FileInfo(strXmlfile);
                DirectoryInfo xmlDir = xmlFile.Directory;
                string xmlName = xmlFile.Name;
                string xmlNameWithoutExition = Regex.Escape(xmlName.Substring(0, xmlName.LastIndexOf(".")));
                // This matches saved images such as "report.000.png", and only those.
                xmlNameWithoutExition = "^" + xmlNameWithoutExition + "\\.\\d{3}\\.png$";
                Regex regPics = new Regex(xmlNameWithoutExition);
                //delete *.000.png file
                foreach (FileInfo fileTmp in xmlDir.GetFiles())
                {
                    //xmlFile
                    if (fileTmp.Name == xmlName)
                    {
                        fileTmp.Delete();
                    }
                    else if (regPics.Match(fileTmp.Name).Success)
                    {
                        fileTmp.Delete();
                    }
                }
                return title;
            }
            catch
            {
                // Any failure, such as a load or parse error, yields an empty title.
                return "";
            }
        }
    }
}
