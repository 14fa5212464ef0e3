/*
 * Saves the list of per-document style records held in Globals.DocumentStyles to an XML file under
 * the user's Documents folder, and loads it back. The no-argument save first rebuilds that list:
 * it puts a fresh record for the active document, with its current style and window handle, at
 * index 0 and marks every other record as not current. The boolean overload writes the list as it
 * stands. Loading replaces the whole in-memory list with the file's contents, so records saved
 * earlier come back only after the load has run.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.OfficeAddin;
using Microsoft.Office.Interop.Word;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class DocStyleInfoManage
    {
        /// <summary>
        /// 序列化文档风格信息
        /// </summary>
        public static void DocAndStyleInfoSerialization(Boolean isAdd)
        { 
            // The path sits in the Personal (Documents) folder, and the EvleVo\Data directory is
            // not created here. If it is missing, the FileStream constructor throws and the empty
            // catch discards the failure.
            string serializer = String.Format("{0}\\EvleVo\\Data\\DocAndStyleInfo.txt", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            try
            {
                
                XmlSerializer xml = new XmlSerializer(typeof(List<DocumentStyle>));
                // FileMode.Create truncates an existing file, so after a successful write the file
                // holds exactly the current list.
                using (FileStream fs = new FileStream(serializer, FileMode.Create))
                {
                    xml.Serialize(fs, Globals.DocumentStyles);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 退出Word调用序列化
        /// </summary>
        public static void DocAndStyleInfoSerialization()
        {
            string serializer = String.Format("{0}\\EvleVo\\Data\\DocAndStyleInfo.txt", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            List<DocumentStyle> dsHistorylist = new List<DocumentStyle>();
            DocumentStyle ds = new DocumentStyle();
            WordStyle wd = new WordStyle();

            // The new record is identified by its document name and full path together, and the
            // history filter below compares both.
            ds.DocumentName = Globals.ActiveDocument.Name;
            ds.DocumentPath = Globals.ActiveDocument.FullName;
            ds.CurrentStyle = wd.GetDocStyle();
            ds.DocumentIntPtr = Globals.ActiveWindowHandle.ToString();
            ds.IsCurrentDocument = true;

            // Each existing record loses its current flag, and any record whose name and path both
            // match the active document is dropped. Example: records A and B with B active become
            // [B(new), A].
            foreach (DocumentStyle docStyle in Globals.DocumentStyles)
            {
                docStyle.IsCurrentDocument = false;
                if (!docStyle.DocumentName.Equals(ds.DocumentName) || !docStyle.DocumentPath.Equals(ds.DocumentPath))
                {
                    dsHistorylist.Add(docStyle);
                }
            }

            //更新当前文档历史记录中的风格
            Globals.DocumentStyles.Clear();
            Globals.DocumentStyles.AddRange(dsHistorylist);
            // Inserting at index 0 keeps the active document first, ahead of the remaining history
            // in its previous order.
            Globals.DocumentStyles.Insert(0, ds);

            try
            {
                XmlSerializer xml = new XmlSerializer(typeof(List<DocumentStyle>));
                using (FileStream fs = new FileStream(serializer, FileMode.Create))
                {
                    xml.Serialize(fs, Globals.DocumentStyles);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public static void DocAndStyleInfoDeserialization()
        { 
            string serializer = String.Format("{0}\\EvleVo\\Data\\DocAndStyleInfo.txt", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            List<DocumentStyle> dsHistorylist = new List<DocumentStyle>();
            try
            {
                XmlSerializer xml = new XmlSerializer(typeof(List<DocumentStyle>));
                // When the file does not exist, Globals.DocumentStyles is left unchanged.
                if (File.Exists(serializer))
                {
                    using (XmlTextReader reader = new XmlTextReader(serializer))
                    {
                        // A null XmlResolver stops the reader from resolving external DTDs or
                        // entities while it parses the file.
                        reader.XmlResolver = null;
                        // The deserialized list replaces the contents of Globals.DocumentStyles.
                        dsHistorylist = (List<DocumentStyle>)xml.Deserialize(reader);
                        Globals.DocumentStyles.Clear();
                        Globals.DocumentStyles.AddRange(dsHistorylist);
                    }
                }
            }
            catch
            {
            }
        }

    }
}
