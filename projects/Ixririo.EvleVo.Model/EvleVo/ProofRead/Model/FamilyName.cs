/*
 * Holds one surname with its pinyin spelling and an IsChina flag stored as an int, not a bool.
 */
namespace EvleVo.ProofRead.Model
{
    public class FamilyName
    {
        #region property
        /// <summary>
        /// 姓氏
        /// </summary>
        public string _FamilyName { get; set; }

        /// <summary>
        /// 是否是中文
        /// </summary>
        public int IsChina { get; set; }


        public string FamilyNamePinyin { get; set; }
        #endregion
    }
}
