using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// The column layouts of the reference list (kept per user by BibligoraphyHeadDAL); one of them
    /// is the current layout.
    /// </summary>
    public class BibliographyHeadBLL
    {
        private static PhysicalData<BibliographyHead> headDAL = PhysicalData<BibliographyHead>.GetInstance(UserContext.Current.UserId);

        /// <summary>All layouts, in the order they are stored. A user with none gets the installed system layouts (Data\BibliographyHead.xml).</summary>
        public List<BibliographyHead> SearchByOrder()
        {
            List<BibliographyHead> heads = headDAL.SelectItemSetByQueryTerms(new QueryTerms(), null);
            if (heads.Count == 0)
            {
                string installed = Path.Combine(Path.Combine(Configuration.Configuration.InstallPath, "Data"), "BibliographyHead.xml");
                if (File.Exists(installed))
                {
                    using (XmlReader reader = XmlReader.Create(installed, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        foreach (BibliographyHead head in (List<BibliographyHead>)new XmlSerializer(typeof(List<BibliographyHead>)).Deserialize(reader))
                            headDAL.Insert(head);
                    }
                    heads = headDAL.SelectItemSetByQueryTerms(new QueryTerms(), null);
                }
            }
            return heads;
        }

        /// <summary>The layout marked current, or null when none is.</summary>
        public BibliographyHead Current()
        {
            return SearchByOrder().FirstOrDefault(h => h.Current);
        }

        /// <summary>Saves a layout; a layout saved as current takes the mark from the one before it.</summary>
        public void Edit(BibliographyHead head)
        {
            if (head.Current)
            {
                foreach (BibliographyHead other in SearchByOrder().Where(h => h.Current && h.Guid != head.Guid).ToList())
                {
                    other.Current = false;
                    headDAL.Update(other);
                }
            }
            headDAL.Update(head);
        }
    }
}
