using System;

using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 描述字段与格式映射关系表
    /// Representation a relationship between Field and Style in ProofRead.
    /// </summary>
    [Serializable]
    [TableAttribute("RelationShip-Field^Style")]
    public class FieldXStyle
    {
        /// <summary>
        /// The Guid keys are mapped with DbType.String, so both IDs are stored as text in this
        /// table.
        /// </summary>
        private Guid _FieldId;
        /// <summary>
        /// 与 RS_PRF_Field 关联的外键， 唯一
        /// </summary>
        [ColumnAttribute("FieldId", DbType.String, true)]
        public Guid FieldId { get { return _FieldId; } set { _FieldId = value; } }

        /// <summary>
        /// StyleId has no uniqueness note, unlike FieldId, so many fields may point to one style.
        /// </summary>
        private Guid _StyleId;
        /// <summary>
        /// 与 RS_PRF_Style 关联的外键
        /// </summary>
        [ColumnAttribute("StyleId", DbType.String, true)]
        public Guid StyleId { get { return _StyleId; } set { _StyleId = value; } }
    }
}
