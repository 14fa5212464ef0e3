using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Record of a subscription item already read.
    /// </summary>
    public class ReadedSubscribe
    {
        /// <summary>
        /// 记录订阅ID
        /// </summary>
        public virtual int RecodeID { get; set; }
        /// <summary>
        /// 订阅数据实体ID
        /// </summary>
        public virtual Guid DBID { get; set; }
        /// <summary>
        /// Hash of PrimaryKey, set by the caller. Nothing here keeps the two in sync.
        /// </summary>
        public virtual int PrimaryKeyHashCode { get; set; }
        /// <summary>
        /// 订阅数据所属群组
        /// </summary>
        public virtual Guid GroupID { get; set; }
        /// <summary>
        /// 订阅数据实体标识
        /// 文献－至少3个字段 YY,XoopsLog
        /// 文件－MD5或者文件路径
        /// </summary>
        public virtual string PrimaryKey { get; set; }
    }
}
