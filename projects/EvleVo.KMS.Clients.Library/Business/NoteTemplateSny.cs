/*
 * Synchronizes note templates from a web service into the local database. Process builds the
 * request URL from the newest local ModifyDate found by GetTimestamp, downloads a gzip-compressed
 * XML document and parses each NoteTemplate element into a model. UpdateToDatabase then inserts or
 * updates the templates by Id inside one transaction, first turning their Base64 UTF-8 content
 * into RTF through the shared static RichTextBox. Any error in Process is logged and reported as
 * false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using HtmlSearch;
using System.IO;
using System.Xml;
namespace EvleVo.KMS.Clients.Business
{
    using HttpClient = HtmlSearch.HttpClient;
    public class NoteTemplateSny
    {
        private static NoteTemplateBLL noteTemplateBll;
        private static System.Windows.Forms.RichTextBox richTextBox;
        /// <summary>
        /// The static constructor creates the single BLL and RichTextBox used by every call; the
        /// box's font is carried into the RTF that UpdateToDatabase stores.
        /// </summary>
        static NoteTemplateSny()
        {
            noteTemplateBll = new NoteTemplateBLL();
            richTextBox = new System.Windows.Forms.RichTextBox();
            richTextBox.Font = new System.Drawing.Font("宋体", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        }

        public static bool Process()
        {
            bool result = false;
            // DateTime.ToString uses the current culture, so the timestamp text placed in the
            // service URI depends on the machine's date format.
            string timestamp =GetTimestamp().ToString();
            string url = string.Format(Application.ServiceUris.NoteTemplateSys, timestamp);
            try
            {
                HttpClient client = new HttpClient(new Uri(url), 0);


                byte[] bs = client.GetBytes();
               
                // An empty response means there is nothing to sync, so the method returns false
                // without touching the database.
                if (bs.Length == 0)
                {
                    return result;
                }
                byte[] dc = Ixririo.EvleVo.Tool.DataCompress.GzipDecompress(bs);
                XmlDocument xml = new XmlDocument();
                // A null resolver stops XmlDocument from fetching external DTDs or entities
                // referenced by the downloaded XML.
                xml.XmlResolver = null;

                using (MemoryStream ms = new MemoryStream(dc))
                {
                    ms.Position = 0;
                    xml.Load(ms);
                }
                List<NoteTemplate> noteTemplateList = GetNoteTemplateList(xml);
                if (dc.Length > 0)
                {
                    result = UpdateToDatabase(noteTemplateList);
                }
            }
            catch (Exception exp)
            {
                // Network, decompression, XML and database errors all end here, and the result
                // stays false.
                EventLogProcess.Write(exp);
            }
            return result;
        }

        /// <summary>
        /// 获取数据库笔记诊断书的最后一次更新日期
        /// </summary>
        /// <returns></returns>
        private static DateTime GetTimestamp()
        {
            // This fixed floor is returned when the table is empty. Otherwise the loop keeps the
            // latest ModifyDate: with two templates modified in different years, the later one's
            // date is returned.
            DateTime time = DateTime.Parse("2000-1-1");
            List<NoteTemplate> templaterList = noteTemplateBll.GetAllNoteTemplates();
            foreach (NoteTemplate noteTemplate in templaterList)
            {
                if (noteTemplate.ModifyDate > time)
                {
                    time = noteTemplate.ModifyDate;
                }
            }
            return time;
        }

        private static bool UpdateToDatabase(List<NoteTemplate> noteTemplateList)
        {
            bool result = false;
            // A null or empty list returns false without opening a transaction.
            if (noteTemplateList != null && noteTemplateList.Count > 0)
            {
                using (System.Transactions.TransactionScope workScope = new System.Transactions.TransactionScope())
                {
                    foreach (NoteTemplate noteTemplate in noteTemplateList)
                    {
                        // Content arrives as Base64 of UTF-8 plain text. Assigning it to Text and
                        // reading Rtf back stores the RTF form in the box's font, and because the
                        // box is reused, each assignment replaces the previous template's text.
                        richTextBox.Text = FromBase64String(noteTemplate.Content);
                        noteTemplate.Content = richTextBox.Rtf;
                        // Upsert by Id: a missing row is created and an existing one is
                        // overwritten. An exception on any template skips Complete, so the whole
                        // batch rolls back and Process logs the error.
                        NoteTemplate templateTemp = noteTemplateBll.GetTemplateById(noteTemplate.Id);
                        if (templateTemp == null)
                        {
                            noteTemplateBll.CreateTemplate(noteTemplate);
                        }
                        else
                        {
                            noteTemplateBll.Update(noteTemplate);
                        }
                    }
                    workScope.Complete();
                    result = true;
                }
            }
            return result;
        }

        private static string FromBase64String(string str)
        {
            string result = string.Empty;
            // Null or empty input yields an empty string, while malformed Base64 throws
            // FormatException.
            if (!string.IsNullOrEmpty(str))
            {
                byte[] arr = Convert.FromBase64String(str);
                result = Encoding.UTF8.GetString(arr);
            }
            return result;
        }
       
        private static List<NoteTemplate> GetNoteTemplateList(XmlDocument xdoc)
        {
            List<NoteTemplate> noteTemplateList = new List<NoteTemplate>();
            // GetElementsByTagName searches all descendants, so NoteTemplate elements are found at
            // any depth.
            XmlNodeList nodeList = xdoc.GetElementsByTagName("NoteTemplate");
            if (nodeList.Count > 0)
            {
                NoteTemplate noteTemplate = null;
                foreach (XmlElement xmlElement in nodeList)
                {
                    noteTemplate = new NoteTemplate();
                    // The seven tags NID through NIsUsed must each be present. Indexing [0] on a
                    // missing tag gives null, reading InnerText on it then throws, and that fails
                    // the whole sync.
                    noteTemplate.Id = SafeConvertInt(xmlElement.GetElementsByTagName("NID")[0].InnerText);
                    noteTemplate.Title = xmlElement.GetElementsByTagName("NTitle")[0].InnerText;
                    noteTemplate.CreateDate = SafeConvertDateTime(xmlElement.GetElementsByTagName("NCreateDate")[0].InnerText);
                    noteTemplate.ModifyDate = SafeConvertDateTime(xmlElement.GetElementsByTagName("NModifyDate")[0].InnerText);
                    noteTemplate.Content = xmlElement.GetElementsByTagName("NContent")[0].InnerText;
                    noteTemplate.Description = xmlElement.GetElementsByTagName("NDescription")[0].InnerText;
                    noteTemplate.IsUsed = SafeConvertInt(xmlElement.GetElementsByTagName("NIsUsed")[0].InnerText);
                    // NInt and NString are optional; when they are absent, SaveInt and SaveString
                    // keep the model's defaults.
                    if (xmlElement.GetElementsByTagName("NInt") != null && xmlElement.GetElementsByTagName("NInt").Count > 0)
                    {
                        noteTemplate.SaveInt =  SafeConvertInt(xmlElement.GetElementsByTagName("NInt")[0].InnerText);
                    }
                    if (xmlElement.GetElementsByTagName("NString") != null && xmlElement.GetElementsByTagName("NString").Count > 0)
                    {
                        noteTemplate.SaveString = xmlElement.GetElementsByTagName("NString")[0].InnerText;
                    }
                    noteTemplateList.Add(noteTemplate);
                }
            }
            return noteTemplateList;
        }
        private static int SafeConvertInt(string inpurText)
        {
            int result = 0;
            // Empty or unparsable text gives 0, e.g. "12a" gives 0, since TryParse writes 0 on
            // failure.
            if (!string.IsNullOrEmpty(inpurText))
            {
                int.TryParse(inpurText, out result);
            }
            return result;
        }
        private static DateTime SafeConvertDateTime(string inpurText)
        {
            DateTime result = new DateTime();
            // Empty or unparsable text gives DateTime.MinValue, which is also the value TryParse
            // writes on failure.
            if (!string.IsNullOrEmpty(inpurText))
            {
                DateTime.TryParse(inpurText, out result);
            }
            return result;
        }
       
    }

}
