using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 文档信息和样式
    /// </summary>
    [Serializable]
    public class DocumentStyle
    {
        /// <summary>
        /// 文档名
        /// </summary>
        public string DocumentName
        {
            get;
            set;
        }
        /// <summary>
        /// 文档路径
        /// </summary>
        public string DocumentPath
        {
            get;
            set;
        }
        /// <summary>
        /// 当前文档采用样式
        /// </summary>
        public string CurrentStyle
        {
            get;
            set;
        }
        /// <summary>
        /// 当前文档是否激活
        /// </summary>
        public bool IsCurrentDocument
        {
            get;
            set;
        }
        /// <summary>
        /// 文档窗口句柄
        /// </summary>
        public string DocumentIntPtr
        {
            // The window handle is kept as a string, so it has to be parsed back before use as a
            // handle.
            get;
            set;
        }
    }
}
