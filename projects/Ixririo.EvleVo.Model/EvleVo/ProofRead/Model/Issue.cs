using System;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 期刊期数错误
    /// </summary>
    public class Issue
    {
        /// <summary>
        /// 期刊期数
        /// </summary>
        public string IsuueName
        {
            get;
            set;
        }

        /// <summary>
        /// 是否正常
        /// </summary>
        public bool IsNormal
        {
            // IsNormal defaults to false, so a new Issue counts as not normal until it is set.
            get;
            set;
        }

        /// <summary>
        /// ID
        /// </summary>
        public Guid IsuueID
        {
            get; set;
        }
    }
}
