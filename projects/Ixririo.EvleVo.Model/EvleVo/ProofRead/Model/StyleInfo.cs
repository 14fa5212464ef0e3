using System;
using System.Collections.Generic;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 自动格式化信息类
    /// </summary>
    [Serializable]
    public class StyleInfo
    {
        /// <summary>
        /// 使用的格式名称列表
        /// </summary>
        private List<string> _styleList;
        /// <summary>
        /// The class never creates its lists, so StyleList and VersionAndRight stay null until
        /// assigned. Check them for null before adding or reading.
        /// </summary>
        public List<string> StyleList { get { return _styleList; } set { _styleList = value; } }

        /// <summary>
        /// 是否使用自动提示
        /// </summary>
        private bool _isUseMissingWarn;
        public bool IsUseMissingWarn { get { return _isUseMissingWarn; } set { _isUseMissingWarn = value; } }

        /// <summary>
        /// 是否使用同步
        /// </summary>
        private bool _isUseSynClient;
        public bool IsUseSynClient { get { return _isUseSynClient; } set { _isUseSynClient = value; } }

        /// <summary>
        /// 云端推送软件版本与版权信息
        /// </summary>
        private List<string> _versionAndRight;
        public List<string> VersionAndRight { get { return _versionAndRight; } set { _versionAndRight = value; } }
    }

}
