/*
 * Holds one publishing house's id, its Chinese and English names, its aliases, a city string and a
 * user-defined flag, all as plain get/set properties.
 */
using System.Collections.Generic;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 出版社对象类
    /// </summary>
    public class Press
    {
        private int _PressID;
        private string _PressChineseName;
        private string _PressEnglishName;
        private string _PressAlias;
        /// <summary>
        /// The alias list starts empty rather than null, so callers can add to PressAliasList at
        /// once; assigning null through the setter removes that guarantee.
        /// </summary>
        private List<string> pressAliasList = new List<string>();
        /// <summary>
        /// 出版社ID
        /// </summary>
        public int PressID
        {
            get { return _PressID; }
            set { _PressID = value; }
        }
        /// <summary>
        /// 出版社中文名称
        /// </summary>
        public string PressChineseName
        {
            get { return _PressChineseName; }
            set { _PressChineseName = value; }
        }
        /// <summary>
        /// 出版社英文名称
        /// </summary>
        public string PressEnglishName
        {
            get { return _PressEnglishName; }
            set { _PressEnglishName = value; }
        }
        /// <summary>
        /// 出版社别名
        /// </summary>
        public string PressAlias
        {
            // PressAlias is a single string kept separately from PressAliasList, and neither one
            // is derived from the other.
            get { return _PressAlias; }
            set { _PressAlias = value; }
        }
        /// <summary>
        /// 出版社别名列表
        /// </summary>
        public List<string> PressAliasList
        {
            get { return pressAliasList; }
            set { pressAliasList = value; }
        }
        private bool _IsSelf;
        /// <summary>
        /// 是否自定义出版社
        /// </summary>
        public bool IsSelf
        {
            get { return _IsSelf; }
            set { _IsSelf = value; }
        }
        private string _CityStr;
        /// <summary>
        /// 出版社城市字符串
        /// </summary>
        public string City
        {
            // City exposes the field _CityStr and is a plain string, not a City object.
            get { return _CityStr; }
            set { _CityStr = value; }
        }
    }
}
