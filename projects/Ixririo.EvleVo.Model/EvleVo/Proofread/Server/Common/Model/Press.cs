using System.Collections.Generic;
namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 出版社类
    /// </summary>
    public class Press
    {
        /// <summary>
        /// 出版社主键
        /// </summary>
        public int PressID { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string PressChineseName { get; set; }
        /// <summary>
        /// 英文名
        /// </summary>
        public string PressEnglishName { get; set; }
        /// <summary>
        /// 别称
        /// </summary>
        public string PressAlias { get; set; }
        /// <summary>
        /// 各种别称
        /// </summary>
        public List<string> PressAliasList { get { return pressAliasList; } set { pressAliasList = value; } }
        /// <summary>
        /// 是否是校本出版社
        /// </summary>
        public bool IsSelf { get; set; }
        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Starts as an empty list, so PressAliasList is not null on a new object, though the
        /// setter can still assign null. It is not derived from PressAlias.
        /// </summary>
        private List<string> pressAliasList = new List<string>();
    }
}
