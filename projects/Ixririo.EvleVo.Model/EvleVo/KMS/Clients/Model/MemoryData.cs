/*
 * Carries the data for one bibliography placed in one field: ids, display texts for author, year
 * and pages, footnote and page data, and the built result and citation texts. Identity is the pair
 * of BibliographyID and FieldID, as Equals and GetHashCode define it.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    public class MemoryData
    {
        public Guid FieldID { get; set; }
        public Guid BibliographyID { get; set; }
        public int FieldLogicID { get; set; }
        public int BLogicID { get; set; }
        public int BPhysicsID { get; set; }

        public int BOrderInField { get; set; }
        public string FieldCode { get; set; }
        public bool IsShowAuthor { get; set; }
        public bool IsFirstAppear;
        public bool IsShowPageScope { get; set; }
        public bool IsShowYear { get; set; }
        public string AuthorDisplayText;
        public string PublishYearDisplayText;
        public string PublishYear;
        public string PageText;
        public bool IsCreateFootNote;
        public int PageNo;
        public string ResultText { get; set; }
        public string CitationText { get; set; }

        public string TitleAuthorMedia { get; set; }
        /// <summary>
        /// Two instances are equal when both BibliographyID and FieldID match; every other member,
        /// including the texts and page data, is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            MemoryData lObj = obj as MemoryData;
            if (lObj == null)
            {
                return false;
            }

            Guid lFieldID = lObj.BibliographyID;
            if (lFieldID.Equals(this.BibliographyID))
            {
                return lObj.FieldID.Equals(this.FieldID);
            }

            return false;
        }
        /// <summary>
        /// 返回hash编码
        /// </summary>
        public override int GetHashCode()
        {
            // Takes the XOR of the two Guid hashes, so equal pairs always hash alike. Do not
            // change either id while the object is in a HashSet or is a Dictionary key.
            return BibliographyID.GetHashCode() ^ FieldID.GetHashCode();
        }
    }

}
