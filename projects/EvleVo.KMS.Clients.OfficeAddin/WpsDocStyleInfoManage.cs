/*
 * Saves and loads, as XML, the list of documents and the citation style each uses. The list is
 * kept in WpsGlobals.DocumentStyles and stored in EvleVo\Data\DocAndStyleInfo.txt under the user's
 * Documents folder. One overload writes the list as it stands; the parameterless one first puts a
 * fresh record for the active document at the front. DocAndStyleInfoDeserialization replaces the
 * in-memory list with the file's contents. All file errors are swallowed, so a failed save or load
 * is silent.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Wps = Microsoft.Office.Interop.Word;
using System.Xml.Serialization;
using System.IO;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsDocStyleInfoManage
    {
        public static void DocAndStyleInfoSerialization(bool isAdd)
        {
            string docPath = string.Format(@"{0}\EvleVo\Data\DocAndStyleInfo.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<DocumentStyle>));
                // FileMode.Create overwrites any existing file. The Data folder is not created
                // here, and any exception, such as a missing folder, is swallowed.
                using (FileStream fs = new FileStream(docPath, FileMode.Create))
                {
                    serializer.Serialize(fs, WpsGlobals.DocumentStyles);
                }
            }
            catch
            {
            }
        }

        public static void DocAndStyleInfoSerialization()
        {
            string docPath = string.Format(@"{0}\EvleVo\Data\DocAndStyleInfo.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            List<DocumentStyle> docStyles = new List<DocumentStyle>();
            DocumentStyle DocStyle = new DocumentStyle();
            WordStyle wpsStyle = new WordStyle();

            // The active document's record takes its style from the document's store field through
            // GetDocStyle, and stores its window handle as text.
            DocStyle.DocumentName = WpsGlobals.ActiveDocument.Name;
            DocStyle.DocumentPath = WpsGlobals.ActiveDocument.FullName;
            DocStyle.CurrentStyle = wpsStyle.GetDocStyle();
            DocStyle.DocumentIntPtr = WpsGlobals.ActiveWindowHandle.ToString();
            DocStyle.IsCurrentDocument = true;

            // Every existing record is marked not current, and any record with the same name and
            // path is dropped, so the active document appears once, at index 0.
            foreach (DocumentStyle item in WpsGlobals.DocumentStyles)
            {
                item.IsCurrentDocument = false;
                if (!item.DocumentName.Equals(DocStyle.DocumentName) ||
                    !item.DocumentPath.Equals(DocStyle.DocumentPath))
                {
                    docStyles.Add(item);
                }
            }

            WpsGlobals.DocumentStyles.Clear();
            WpsGlobals.DocumentStyles.AddRange(docStyles);
            WpsGlobals.DocumentStyles.Insert(0, DocStyle);

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<DocumentStyle>));
                // The reordered list replaces the whole file; a write failure leaves the in-memory
                // list updated but the file as it was or partly written.
                using (FileStream fs = new FileStream(docPath, FileMode.Create))
                {
                    serializer.Serialize(fs, WpsGlobals.DocumentStyles);
                }
            }
            catch
            {
            }
        }

        public static void DocAndStyleInfoDeserialization()
        {
            string docPath = string.Format(@"{0}\EvleVo\Data\DocAndStyleInfo.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            List<DocumentStyle> docStyles = new List<DocumentStyle>();

            try
            {
                XmlSerializer xmlFormat = new XmlSerializer(typeof(List<DocumentStyle>));

                // A missing file leaves the list unchanged, and DTD processing is prohibited for
                // the reader. The list is cleared only after deserialization succeeds, so a
                // malformed file leaves the current list as it was.
                if (File.Exists(docPath))
                    using (XmlTextReader m_Reader = new XmlTextReader(docPath))
                    {
                        m_Reader.DtdProcessing = DtdProcessing.Prohibit;
                        docStyles = (List<DocumentStyle>)xmlFormat.Deserialize(m_Reader);
                        WpsGlobals.DocumentStyles.Clear();
                        WpsGlobals.DocumentStyles.AddRange(docStyles);
                    }
            }
            catch
            {
            }
        }
    }
}
