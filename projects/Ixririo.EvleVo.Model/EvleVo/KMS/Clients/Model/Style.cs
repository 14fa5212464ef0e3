/*
 * Serializable citation style with two layers of settings: auto-properties for identity, type,
 * template, favourite and system flags and timestamps, and field-backed properties for the
 * strategy name, group, creator, note and formatting choices. Those choices cover anonymous-author
 * handling, page, date and journal-name formats, grouping and the separator between
 * bibliographies. The nested FieldsName class gives string names for some properties. Some values
 * are held twice under different names in separate storage, so setting one never changes its
 * partner.
 */
using System;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 论文风格为样式
    /// </summary>
    [Serializable]
    public class Style
    {
        /// <summary>
        /// Property names for query terms.
        /// </summary>
        public static class FieldsName
        {
            /// <summary>
            /// Each constant equals the name of a Style property, so renaming StyleId, Name, Type,
            /// IsFavorite or IsSelf needs the matching constant changed too.
            /// </summary>
            public const string StyleId = "StyleId";
            public const string Name = "Name";
            public const string Type = "Type";
            public const string IsFavorite = "IsFavorite";
            public const string IsSelf = "IsSelf";
        }

        /// <summary>
        /// 标识文献索引
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.ColumnAttribute("StyleId", global::System.Data.DbType.Guid, true)]
        public Guid StyleId
        {
            // The attribute above spells out global::System because inside this class the simple
            // name System in an expression binds to the System property declared below.
            get;
            set;
        }
        /// <summary>
        /// KMS的样式Guid
        /// </summary>
        public Guid NFStyleId
        {
            get;
            set;
        }
        /// <summary>
        /// 期刊风格所属的风格库Guid
        /// </summary>
        public Guid JournalId
        {
            get;
            set;
        }
        /// <summary>
        /// 样式类型,指引注格式类型或是笔记格式类型
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        public string TemplateFilename
        {
            get;
            set;
        }

        public bool IsSelf
        {
            get;
            set;
        }

        public DateTime DateCreated
        {
            get;
            set;
        }

        public DateTime LastUpdate
        {
            get;
            set;
        }

        public string Include
        {
            get;
            set;
        }

        public bool IsFavorite
        {
            get;
            set;
        }

        /// <summary>
        /// Stored apart from the System property below, which has its own field; the two are not
        /// kept in step.
        /// </summary>
        public bool IsSystem
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves every Guid as Guid.Empty; XmlSerializer needs a parameterless constructor to
        /// create instances.
        /// </summary>
        public Style()
        { }
        public Style(Guid Guid)
        {
            // Sets the Guid property, not StyleId, so a Style built this way still has StyleId
            // equal to Guid.Empty.
            this.Guid = Guid;
        }

        /// <summary>
        /// 标识策略是否私有
        /// </summary>
        private Boolean _Custom = false;
        public Boolean Custom
        {
            get { return _Custom; }
            set { _Custom = value; }
        }

        /// <summary>
        /// 标识创建人
        /// </summary>
        private String _Creator;
        public String Creator
        {
            get { return _Creator; }
            set { _Creator = value; }
        }

        /// <summary>
        /// 标识策略ID
        /// </summary>
        private Guid _Guid;
        public Guid Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        private bool system = false;
        /// <summary>
        /// 标识属于系统策略
        /// </summary>
        public bool System
        {
            get { return system; }
            set { system = value; }
        }
        /// <summary>
        /// Stow and IsFavorite are stored separately, and both start false.
        /// </summary>
        private bool stow = false;
        /// <summary>
        /// 是否被常用
        /// </summary>
        public bool Stow
        {
            get { return stow; }
            set { stow = value; }
        }
        /// <summary>
        /// Backs Name, which FieldsName.Name refers to by string; it starts null.
        /// </summary>
        private string name = null;
        /// <summary>
        /// 策略名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string group = null;

        /// <summary>
        /// 策略组名
        /// </summary>
        public string Group
        {
            get { return group; }
            set { group = value; }
        }

        /// <summary>
        /// 策略创建时间
        /// </summary>
        private DateTime create;
        /// <summary>
        /// Create and Edit hold their own dates apart from DateCreated and LastUpdate above; a new
        /// instance has DateTime.MinValue in all four.
        /// </summary>
        public DateTime Create
        {
            get { return create; }
            set { create = value; }
        }

        /// <summary>
        /// 策略最后编辑时间
        /// </summary>
        private DateTime edit;
        public DateTime Edit
        {
            get { return edit; }
            set { edit = value; }
        }

        /// <summary>
        /// 策略备注信息
        /// </summary>
        private string annnote = null;
        public string Annnote
        {
            get { return annnote; }
            set { annnote = value; }
        }
        /// <summary>
        /// 期刊风格插入期刊名是否需要多语言格式
        /// </summary>
        private bool moreLangugaformat = false;
        public bool MoreLangugaformat
        {
            get { return moreLangugaformat; }
            set { moreLangugaformat = value; }
        }

        /// <summary>
        /// 栏名项
        /// </summary>
        private List<string> nameplates = new List<string>();
        /// <summary>
        /// Starts as an empty list; assigning null through the setter makes later reads return
        /// null.
        /// </summary>
        public List<string> Nameplates
        {
            get { return nameplates; }
            set { nameplates = value; }
        }
        /// <summary>
        /// 选择无名氏的格式是否用标题替换无名氏
        /// </summary>
        private int nonameSetting = 0;
        /// <summary>
        /// Starts at 0, and no range is checked here; PageFormat, DateFormat and MagazineName below
        /// behave the same way.
        /// </summary>
        public int NonameSetting
        {
            get { return nonameSetting; }
            set { nonameSetting = value; }
        }

        /// <summary>
        /// 无名氏格式描述
        /// </summary>
        private string nonameContext;
        public string NonameContext
        {
            get { return nonameContext; }
            set { nonameContext = value; }
        }
        /// <summary>
        /// 页码格式类型
        /// </summary>
        private int pageFormat = 0;
        public int PageFormat
        {
            get { return pageFormat; }
            set { pageFormat = value; }
        }
        /// <summary>
        /// 页码替换分隔符
        /// </summary>
        private string pagesplitContext;
        public string PagesplitContext
        {
            get { return pagesplitContext; }
            set { pagesplitContext = value; }
        }

        /// <summary>
        /// 页码替换分隔符是否勾选
        /// </summary>
        private bool split = false;
        /// <summary>
        /// Starts false and is stored apart from PagesplitContext, so a separator can be set while
        /// this flag is off.
        /// </summary>
        public bool Split
        {
            get { return split; }
            set { split = value; }
        }

        /// <summary>
        /// 日期格式选择
        /// </summary>
        private int dateFormat = 0;
        public int DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        /// <summary>
        /// 期刊名选择
        /// </summary>
        private int magazineName = 0;
        public int MagazineName
        {
            get { return magazineName; }
            set { magazineName = value; }
        }
        /// <summary>
        /// 是否使用简写期刊名
        /// </summary>
        private bool shortMagazine = false;

        public bool ShortMagazine
        {
            get { return shortMagazine; }
            set { shortMagazine = value; }
        }

        /// <summary>
        /// 简写期刊名使用字体
        /// </summary>
        private System.Drawing.Font shortFont;

        /// <summary>
        /// System.Drawing.Font is disposable; this property only stores the reference and does not
        /// dispose an earlier font when replaced.
        /// </summary>
        public System.Drawing.Font ShortFont
        {
            get { return shortFont; }
            set { shortFont = value; }
        }
        /// <summary>
        /// 引用段是否按文献分组
        /// </summary>
        private bool groupFormat = false;

        public bool GroupFormat
        {
            get { return groupFormat; }
            set { groupFormat = value; }
        }



        /// <summary>
        /// 文献分隔符，默认;
        /// </summary>
        private string passageSplit;
        /// <summary>
        /// The backing field has no initializer, so a new Style holds null here until a caller sets
        /// it.
        /// </summary>
        public string PassageSplit
        {
            get { return passageSplit; }
            set { passageSplit = value; }
        }


    }
}
