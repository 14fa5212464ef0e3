using System;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 参考文献列表
    /// </summary>
    public class ReferenceBibliographyList
    {
        /// <summary>
        /// 原始参考文献
        /// </summary>
        public string RawBib
        {
            // The value is read only from the public field _RawBib, which starts as an empty
            // string rather than null.
            get { return _RawBib; }
            set { 
                
            }
        }

        /// <summary>
        /// 修改后的参考文献
        /// </summary>
        public string ModifyBib
        {
            // The value is read only from the public field _ModifyBib, which also starts as an
            // empty string rather than null.
            get { return _ModifyBib; }
            set
            {
                
            }
        }
        /// <summary>
        /// 参考文献ID
        /// </summary>
        public Guid BibId
        {
            get;
            set;
        }
        /// <summary>
        /// 是否使用好匹配
        /// </summary>
        public bool IsFindMatedate { get; set; }
        /// <summary>
        /// 是否有错误
        /// </summary>
        public bool HasError { get; set; }
        /// <summary>
        /// 原始
        /// </summary>
        public string _RawBib = string.Empty;

        /// <summary>
        /// 修改后的
        /// </summary>
        public string _ModifyBib = string.Empty;


    }
}
