/*
 * Supplies a single list of compound surnames, stored as XML in a file whose path is derived from
 * the current user's directory. The first GetInstance call runs the private constructor, which
 * reads that file if it exists. If the file is missing, the constructor writes a default list to
 * it and uses that list. UserContext.Current must be set before that first call, since the file
 * path comes from it.
 */
using System;
using EvleVo.KMS.Clients.Model;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using EvleVo.KMS.Clients.Configuration;
using System.Xml;

namespace EvleVo.KMS.Clients.Business
{
    public class FamilyNameBLL
    {
        private static FamilyNameBLL _familyNameBll;
        private List<MultiFamilyName> _multiFamilyNames = null;

        private FamilyNameBLL()
        {
            if (_multiFamilyNames != null) return;
            // The path is formed by replacing every occurrence of the user id text inside the
            // directory path with the file name. As a result, users whose directories differ only
            // by id resolve to the same file.
            string filePath = UserContext.Current.Directory.Replace(UserContext.Current.UserId.ToString(), "MultiFamilyName.xml");
            if (!File.Exists(filePath))
            {
                _multiFamilyNames = new List<MultiFamilyName>();
                // Each default entry records its surname length as 2, matching the two-character
                // names.
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "诸葛" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "上官" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "公孙" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "令狐" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "南宫" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "欧阳" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "司马" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "司徒" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "仲孙" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "左丘" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "端木" });
                _multiFamilyNames.Add(new MultiFamilyName() { Length = 2, FamilyName = "南宫" });

                // The defaults are persisted here, so a process that later finds the file loads it
                // instead of rebuilding the list.
                XmlSerializer serializer = new XmlSerializer(_multiFamilyNames.GetType());
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    serializer.Serialize(fs, _multiFamilyNames);
                }
            }
            else
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<MultiFamilyName>));
                using (XmlTextReader reader = new XmlTextReader(filePath))
                {
                    // Clearing the resolver stops the reader from fetching external DTDs or
                    // entities referenced in the file.
                    reader.XmlResolver = null;
                    _multiFamilyNames = serializer.Deserialize(reader) as List<MultiFamilyName>;
                }
                    
            }

        }

        public List<MultiFamilyName> MultiFamilyNames
        {
            get
            {
                return _multiFamilyNames;
            }
        }
        /// <summary>
        /// Later calls return the instance built by the first call, so the list is kept and the
        /// file is not reread.
        /// </summary>
        public static FamilyNameBLL GetInstance()
        {
            if (_familyNameBll == null)
            {
                _familyNameBll = new FamilyNameBLL();
            }
            return _familyNameBll;
        }
    }
}
