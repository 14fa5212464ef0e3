using System;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// One entry in a group's change log, ordered by Version.
    /// </summary>
    public class GroupChangeLogModel
    {

        /// <summary>
        /// GroupID;
        /// </summary>
        public int GroupID { get; set; }
        /// <summary>
        /// 对象ID
        /// </summary>
        public int ObjectID { get; set; }
        /// <summary>
        /// 0:文献 1：文件夹
        /// </summary>
        public int ObjectType { get; set; }
        /// <summary>
        /// 0 插入 1 修改 2删除
        /// </summary>
        public int ChangeType { get; set; }
        /// <summary>
        /// 本次变更版本
        /// </summary>
        public long Version { get; set; }
        /// <summary>
        /// 导入单一字段值不可能让数据变更为垃圾数据，故无需转义
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string KeepData { get; set; }

        /// <summary>
        /// Serialized form of KeepData. Assigning null clears it.
        /// </summary>
        public CDATA KeepDataCDATA
        {
            get { return KeepData; }
            set
            {
                if (value == null)
                {
                    KeepData = null;
                    return;
                }

                KeepData = value.Value;
            }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDateTime { get; set; } 
    }
}
