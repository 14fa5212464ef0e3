using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Lookup row pairing a bibliography with an int hash of its title. Different titles can share
    /// a hash code, so a match here still needs a BibliographyTitle comparison before two records
    /// are treated as the same.
    /// </summary>
    public class BibliographyXHashCodeIndex
    {
        /// <summary>
        /// 索引ID
        /// </summary>
        public int IndexId { get; set; }
        /// <summary>
        /// 题名Hashcode
        /// </summary>
        public  int TitleHashCode { get; set; }
        /// <summary>
        /// 文献ID
        /// </summary>
        public System.Guid BibliographyId { get; set; }
        /// <summary>
        /// 文献标题    
        /// </summary>
        public string BibliographyTitle { get; set; }

        /// <summary>
        /// 文献状态
        /// </summary>
        public virtual EnumBibligraphyStatus Status { get; set; }
    }
}
