/*
 * Pairs a journal's Guid with a journal name string as a plain holder with no checks. The two
 * values are Guid.Empty and null until set.
 */
namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 引擎类对应Hash表对象类
    /// </summary>
    public class JournalHash
    {
        private System.Guid _JournalID;
        private string _JournalName;

        /// <summary>
        /// 期刊ID
        /// </summary>
        public System.Guid JournalID
        {
            get { return _JournalID; }
            set { _JournalID = value; }
        }

        /// <summary>
        /// Hash期刊名称
        /// </summary>
        public string JournalName
        {
            get { return _JournalName; }
            set { _JournalName = value; }
        }
    }
}
