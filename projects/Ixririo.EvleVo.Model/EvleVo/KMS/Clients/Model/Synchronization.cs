/*
 * Describes one row of the Synchronization table: an item of some ItemType, with a given Guid,
 * that underwent an OperationType at DateCreated. The properties carry no Column attributes.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 操作EvleVo客户端数据库的BibData.Synchronization表
    /// </summary>
    [Serializable]
    [Table("Synchronization")]
    public class Synchronization
    {
        public Guid SynchronizationId
        {
            get;
            set;
        }

        public ItemType ItemType
        {
            get;
            set;
        }

        public Guid ItemId
        {
            get;
            set;
        }


        public OperationType OperationType
        {
            get;
            set;
        }

        public DateTime DateCreated
        {
            get;
            set;
        }
    }
}
