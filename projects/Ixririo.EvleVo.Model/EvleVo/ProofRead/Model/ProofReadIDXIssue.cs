/*
 * Maps a document Guid to an issue given as a year and an issue name. Year is a plain int and
 * IssueName a free string, and neither has a range or format check.
 */
using System;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 文献与期次映射类
    /// </summary>
    public class ProofReadIDXIssue
    {
        private Guid _ProofReadId;
        private int _Year;
        private string _IssueName;

        public Guid ProofReadId
        {
            get { return _ProofReadId; }
            set { _ProofReadId = value; }
        }
        public int Year
        {
            get { return _Year; }
            set { _Year = value; }
        }
        public string IssueName
        {
            get { return _IssueName; }
            set { _IssueName = value; }
        }
    }
}
