using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 解析器配置表
    /// </summary>
    public class ResolverConfigures
    {
        /// <summary>
        /// 对应解析器的ID
        /// </summary>
        public Guid ResolverID
        {
            // One row per setting: several rows share a ResolverID and differ by Key.
            get;
            set;
        }

        /// <summary>
        /// 变量名
        /// </summary>
        public String Key
        {
            get;
            set;
        }

        /// <summary>
        /// 变量值
        /// </summary>
        public String Value
        {
            get;
            set;
        }
    }
}
