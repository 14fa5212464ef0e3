namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 姓氏表
    /// </summary>
    public class FamilyName
    {
        #region 成员属性
        /// <summary>
        /// 姓氏
        /// </summary>
        public string _FamilyName { get; set; }

        /// <summary>
        /// 0表示外国使用的姓氏 1表示中国使用的姓
        /// </summary>
        public int IsChina { get; set; }

        /// <summary>
        /// 姓
        /// </summary>
        public string FamilyNamePinyin { get; set; }
        #endregion
    }
}
