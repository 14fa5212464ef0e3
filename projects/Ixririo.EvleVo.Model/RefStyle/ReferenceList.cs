/*
 * Holds the formatting rules for each reference entry in a reference style: author name display,
 * abbreviation and capitalization, date and edition format, handling of a missing author, place or
 * publisher, and the citation template. The object-valued settings keep private backing fields
 * initialized with new instances, so a freshly constructed ReferenceList returns non-null values
 * from those getters without setup; only assigning null through a setter makes them null.
 */
using System;
namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 参考文献每一项的书写格式
    /// </summary>
    [Serializable]
    public class ReferenceList
    {
        /// <summary>
        /// 作者姓名显示方式
        /// </summary>
        public AuthorNameShowWay AuthorNameShowWay { get; set; }

        /// <summary>
        /// 作者姓名简写方法
        /// </summary>
        public AuthorNameAbbreviations AuthorNameAbbr { get; set; }

        /// <summary>
        /// 作者姓名中属于姓的部分简写/大小写规则
        /// </summary>
        public FamilyNameCapAndAbbre FamilyNameHandle { get; set; }
        /// <summary>
        /// 作者姓名简写后的大小写规则
        /// </summary>
        public NameCapAndAbbre NameHandle { get; set; }

        /// <summary>
        /// 日期格式
        /// </summary>
        public DateFormat DateFormatHandle { get; set; }

        private AuthorFormat _AuthorFormat = new AuthorFormat();
        /// <summary>
        /// 作者格式
        /// </summary>
        public AuthorFormat AuthorFormat { get { return _AuthorFormat; } set { _AuthorFormat = value; } }


        /// <summary>
        /// Each MissingItem field gets its own instance, so changing the missing-author rule does
        /// not alter the place or publisher rules.
        /// </summary>
        private MissingItem _MissingAuthor = new MissingItem();
        /// <summary>
        /// 作者缺失
        /// </summary>
        public MissingItem MissingAuthor { get { return _MissingAuthor; } set { _MissingAuthor = value; } }



        private MissingItem _MissingPlace = new MissingItem();

        /// <summary>
        /// 出版地的显示规则
        /// </summary>
        public MissingItem MissingPlace { get { return _MissingPlace; } set { _MissingPlace = value; } }


        private MissingItem _MissingPublisher = new MissingItem();

        /// <summary>
        /// 出版社的显示规则
        /// </summary>
        public MissingItem MissingPublisher { get { return _MissingPublisher; } set { _MissingPublisher = value; } }

        /// <summary>
        /// 版次的显示方式
        /// </summary>
        public EditionDisplay EditionFormat { get; set; }

        /// <summary>
        /// 是否允许多个空格
        /// </summary>
        public bool IsExistsSpace { get; set; }

        /// <summary>
        /// The template is three nested NFList levels of EditorGroups; it starts empty but non-null
        /// on construction.
        /// </summary>
        private NFList<NFList<NFList<EditorGroups>>> _CitationTempleate = new NFList<NFList<NFList<EditorGroups>>>();
        /// <summary>
        /// 文献引用格式模板
        /// </summary>
        public NFList<NFList<NFList<EditorGroups>>> CitationTempleate { get { return _CitationTempleate; } set { _CitationTempleate = value; } }
    }
}
