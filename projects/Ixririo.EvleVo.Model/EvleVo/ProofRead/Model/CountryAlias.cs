namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 国家别名
    /// </summary>
    public class CountryAlias
    {

        /// <summary>
        /// 国家名称
        /// </summary>
        public string CountryName
        {
            // Nothing here keeps names unique, and several entries may carry the same CountryID.
            get;
            set;
        }

        /// <summary>
        /// 国家ID
        /// </summary>
        public int CountryID
        {
            get; set;
        }
    }
}
