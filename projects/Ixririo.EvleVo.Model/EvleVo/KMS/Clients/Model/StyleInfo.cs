using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 样例信息
    /// </summary>
    [Serializable]
    public class StyleInfo
    {
        /// <summary>
        /// 国内页码对应所有样例
        /// </summary>
        public List<string> StyleList { get; set; }

        /// <summary>
        /// 是否使用遗漏必要信息选框
        /// </summary>
        public bool IsUseMissingWarn { get; set; }
        /// <summary>
        /// 是否使用客户端同步
        /// </summary>
        public bool IsUseSynClient { get; set; }

        /// <summary>
        /// 记录样例对应的权限和版本的字典
        /// </summary>
        public List<KeyValuePair<string, string>> VersionAndRight { get; set; }


        /// <summary>
        /// StyleList and VersionAndRight are not initialized here and stay null until assigned.
        /// </summary>
        public StyleInfo()
        { }
    }
}
