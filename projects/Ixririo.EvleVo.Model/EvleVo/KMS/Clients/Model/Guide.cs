/*
 * Serializable description of a guide: an int ID and type, Chinese and English names, layout,
 * style and template numbers, a manual-entry flag, a URL, a state, four running totals, a creator
 * and two timestamps. Every property is a plain get/set over a private field, so values are stored
 * exactly as given, with no range checks.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 指南
    /// </summary>
    [Serializable()]
    public class Guide
    {
        private int _guideid;
        /// <summary>
        /// 指南ID
        /// <summary>
        public int GuideID
        {
            get { return _guideid; }
            set { _guideid = value; }
        }
        private int _guideType;
        /// <summary>
        /// 指南类型
        /// </summary>
        public int GuideType
        {
            get { return _guideType; }
            set { _guideType = value; }
        }

        private string _guidename;
        /// <summary>
        /// 指南中文名称
        /// </summary>
        public string GuideName
        {
            get { return _guidename; }
            set { _guidename = value; }
        }

        private string _guideenglishname;
        /// <summary>
        /// 指南英文名称
        /// </summary>
        public string GuideEnglishName
        {
            get { return _guideenglishname; }
            set { _guideenglishname = value; }
        }
        /// <summary>
        /// The only field given a non-default start: a new Guide shows its title unless a caller
        /// sets this to false.
        /// </summary>
        private bool _whethershowtitle = true;
        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool WhetherShowTitle
        {
            get { return _whethershowtitle; }
            set { _whethershowtitle = value; }
        }
        private int _layoutid;
        /// <summary>
        /// 版面ID
        /// <summary>
        public int LayoutID
        {
            get { return _layoutid; }
            set { _layoutid = value; }
        }

        private int _styleid;
        /// <summary>
        /// 样式ID
        /// <summary>
        public int StyleID
        {
            get { return _styleid; }
            set { _styleid = value; }
        }

        /// <summary>
        /// Held as a bool, so the 1 and 0 named below stand for true and false.
        /// </summary>
        private bool _issupportmanualentry;
        /// <summary>
        /// 是否支持手动录入(1:支持,0:不支持)
        /// <summary>
        public bool IsSupportManualEntry
        {
            get { return _issupportmanualentry; }
            set { _issupportmanualentry = value; }
        }

        private string _url;
        /// <summary>
        /// 指南路径
        /// <summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// A new Guide starts with State 0, which is neither of the two values listed below, so a
        /// check for 1 and a check for 2 both fail until it is set.
        /// </summary>
        private int _state;
        /// <summary>
        /// 状态(1:正常,2:删除)
        /// <summary>
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Any int is accepted here; no value is checked or mapped to a name.
        /// </summary>
        private int _template;
        /// <summary>
        /// 表示指南类型（1 示1 ）
        /// <summary>
        public int Template
        {
            get { return _template; }
            set { _template = value; }
        }

        /// <summary>
        /// The four totals are ints that start at 0 and are only stored here, never incremented; a
        /// count above int.MaxValue cannot be held.
        /// </summary>
        private int _resourcestotal;
        /// <summary>
        /// 资源汇总
        /// <summary>
        public int ResourcesTotal
        {
            get { return _resourcestotal; }
            set { _resourcestotal = value; }
        }

        private int _accesstotal;
        /// <summary>
        /// 访问汇总
        /// <summary>
        public int AccessTotal
        {
            get { return _accesstotal; }
            set { _accesstotal = value; }
        }

        private int _liketotal;
        /// <summary>
        /// 喜欢汇总
        /// <summary>
        public int LikeTotal
        {
            get { return _liketotal; }
            set { _liketotal = value; }
        }

        private int _evaluatetotal;
        /// <summary>
        /// 评价汇总
        /// <summary>
        public int EvaluateTotal
        {
            get { return _evaluatetotal; }
            set { _evaluatetotal = value; }
        }

        private string _creater;
        /// <summary>
        /// 创建者
        /// <summary>
        public string Creater
        {
            get { return _creater; }
            set { _creater = value; }
        }

        /// <summary>
        /// Both timestamps start as DateTime.MinValue on a new instance, and nothing here keeps
        /// UpateTime at or after CreateTime.
        /// </summary>
        private DateTime _createtime;
        /// <summary>
        /// 创建时间
        /// <summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        private DateTime _upatetime;
        /// <summary>
        /// 更新时间
        /// <summary>
        public DateTime UpateTime
        {
            get { return _upatetime; }
            set { _upatetime = value; }
        }
    }
}
