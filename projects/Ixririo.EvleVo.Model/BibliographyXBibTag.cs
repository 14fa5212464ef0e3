/*
 * Links one bibliography record to one tag by pairing their two Guid ids. It is marked with a
 * Table attribute that names the relationship table.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table("Relationship-Bibliography^Tag")]
    public class BibliographyXBibTag
    {
        /// <summary>
        /// 文献id
        /// </summary>
        public Guid BibliographyId { get; set; }

        /// <summary>
        /// tagid
        /// </summary>
        public Guid BibTagId { get; set; }
    }

}
