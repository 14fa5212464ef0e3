/*
 * Pairs a press id with one alias string. The public property _PressAlias reads and writes the
 * field _Alias.
 */
namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 引擎类出版社别名对象(一对多的关系)
    /// </summary>
    public class PressAlias
    {
        private int _PressID;
        private string _Alias;
        /// <summary>
        /// 出版社ID
        /// </summary>
        public int PressID
        {
            get { return _PressID; }
            set { _PressID = value; }
        }
        /// <summary>
        /// 出版社别名
        /// </summary>
        public string _PressAlias
        {
            get { return _Alias; }
            set { _Alias = value; }
        }
    }
}
