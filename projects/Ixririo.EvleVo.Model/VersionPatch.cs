/*
 * A plain data holder for one row of the VersionPatch table: the Table attribute names the table,
 * and each auto-property carries a Column attribute giving a column of the same name and its
 * DbType. It holds no logic, and the Serializable mark lets serializers that rely on it copy its
 * fields.
 */
using System;
using System.Data;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// VersionPatch实体
    /// </summary>
    [Serializable]
    [Ixririo.EvleVo.Model.Mapping.Table("VersionPatch")]
    public class VersionPatch
    {
        /// <summary>
        /// PatchId is the only column declared with a third argument, true.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("PatchId", DbType.Guid, true)]
        public Guid PatchId
        {
            get;
            set;
        }
        /// <summary>
        /// Stored as a Boolean, so PatchType can tell apart only two kinds of patch.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("PatchType", DbType.Boolean)]
        public bool PatchType
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("PatchName", DbType.String)]
        public string PatchName
        {
            get;
            set;
        }
        /// <summary>
        /// Kept as text, so an ordinal comparison puts "10" before "9".
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("PatchNumber", DbType.String)]
        public string PatchNumber
        {
            get;
            set;
        }
        /// <summary>
        /// A non-nullable DateTime, so an unset date reads as DateTime.MinValue.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("ReleaseDate", DbType.DateTime)]
        public DateTime ReleaseDate
        {
            get;
            set;
        }
        /// <summary>
        /// Size, Downloads and Order are ints that read as 0 until they are set.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Size", DbType.Int32)]
        public int Size
        {
            get;
            set;
        }
        /// <summary>
        /// Whether the patch is offered for download. Downloads counts how often it has been taken.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("IsDownload", DbType.Boolean)]
        public bool IsDownload
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("DownloadPath", DbType.String)]
        public string DownloadPath
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("Downloads", DbType.Int32)]
        public int Downloads
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("Description", DbType.String)]
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// A condition the client checks before applying the patch, with its data in
        /// PreconditionData.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Precondition", DbType.String)]
        public string Precondition
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("PreconditionData", DbType.String)]
        public string PreconditionData
        {
            get;
            set;
        }
        [Ixririo.EvleVo.Model.Mapping.Column("NewFunction", DbType.String)]
        public string NewFunction
        {
            get;
            set;
        }
        /// <summary>
        /// ORDER is a reserved word in SQL, so any hand-written query against this column needs to
        /// quote its name.
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Order", DbType.Int32)]
        public int Order
        {
            get;
            set;
        }
    }
}
