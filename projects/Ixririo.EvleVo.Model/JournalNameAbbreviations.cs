/*
 * Maps one row of the JournalNameAbbreviations table to a plain entity. It holds a journal's full
 * and foreign names next to several abbreviated name forms, plus creation and update times. Every
 * property is an auto-property with a Column attribute naming the column and its DbType, and no
 * logic runs on get or set.
 */
using System;
using System.Data;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// JournalNameAbbreviations实体
    /// </summary>
    [Serializable]
    [Ixririo.EvleVo.Model.Mapping.Table("JournalNameAbbreviations")]
    public class JournalNameAbbreviations
    {
        /// <summary>
        /// JournalId is the only column whose mapping carries the extra true flag; as a Guid it is
        /// Guid.Empty until assigned.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("JournalId", DbType.Guid, true)]
        public Guid JournalId
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("FullName", DbType.String)]
        public string FullName
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("ForeignName", DbType.String)]
        public string ForeignName
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("APAName", DbType.String)]
        public string APAName
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("ISO4Name", DbType.String)]
        public string ISO4Name
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("SCIName", DbType.String)]
        public string SCIName
        {
            get;
            set;
        }
        /// <summary>
        /// DateCreated and LastUpdate are not filled in here; they stay DateTime.MinValue until the
        /// caller sets them.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("PubMedName", DbType.String)]
        public string PubMedName
        {
            get;
            set;
        }
    }
}
