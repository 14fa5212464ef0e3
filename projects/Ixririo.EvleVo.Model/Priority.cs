/*
 * Represents one row of the Priority table, keyed by the integer PriorityID, that holds a name, a
 * memo and the Guid of a role. Each property is mapped by its Column attribute.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 优先级实体类
    /// </summary>
    [Serializable]
    [Table("Priority")]
    public class Priority
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Column("PriorityID", System.Data.DbType.Int32, true)] 
        public int PriorityID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [Column("Name", System.Data.DbType.String)] 
        public string Name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Column("Memo", System.Data.DbType.String)] 
        public string Memo { get; set; }
        /// <summary>
        /// 用户角色ID
        /// </summary>
        [Column("RoleId", System.Data.DbType.Guid)]
        public Guid RoleId { get; set; }

        /// <summary>
        /// Leaves PriorityID at 0, the strings null and RoleId as Guid.Empty until they are set.
        /// </summary>
        public Priority() { }
    }
}
