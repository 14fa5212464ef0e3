/*
 * Holds one province, state or region row with its Chinese, English and alias names, the int id of
 * the country it belongs to, and a user-defined flag. The ids here are ints, while City identifies
 * countries by Guid and provinces by name strings, so values do not carry over between the two
 * classes directly.
 */
namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 州或省或地区的名称转换关系表
    /// </summary>
    public class ProvinceState
    {
        private int _provinceID;//ID主键
        private int _countryIDBelongTo;//外键
        private string _provinceChineseName;//中文名称
        private string _provinceEnglishName;//英文名
        private string _provinceAlias;//别名，（全称、缩写或一个地区的通名名称别名) 
        private bool _isSelf;//是否自定义  

        /// <summary>
        /// 主键
        /// </summary>
        public int ProvinceID
        {
            get { return _provinceID; }
            set { _provinceID = value; }
        }
        /// <summary>
        /// 所属国家外键
        /// </summary>
        public int CountryIDBelongTo
        {
            get { return _countryIDBelongTo; }
            set { _countryIDBelongTo = value; }
        }
        /// <summary>
        /// 省或州或地区名中文名
        /// </summary>
        public string ProvinceChineseName
        {
            get { return _provinceChineseName; }
            set { _provinceChineseName = value; }
        }
        /// <summary>
        /// 省或州或地区名英文名
        /// </summary>
        public string ProvinceEnglishName
        {
            get { return _provinceEnglishName; }
            set { _provinceEnglishName = value; }
        }
        /// <summary>
        /// 省或州或地区名别名
        /// </summary>
        public string ProvinceAlias
        {
            // Only one alias string is stored per row; there is no list form as in Press.
            get { return _provinceAlias; }
            set { _provinceAlias = value; }
        }
        /// <summary>
        /// 是否用户自定义
        /// </summary>
        public bool IsSelf
        {
            get { return _isSelf; }
            set { _isSelf = value; }
        }
    }
}
