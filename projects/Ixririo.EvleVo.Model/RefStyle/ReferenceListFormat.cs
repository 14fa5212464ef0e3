/*
 * Holds the formatting settings for the reference list: paragraph style, author and year sort
 * modes, Asian and Western font names, and font size.
 */
namespace Ixririo.EvleVo.Model.RefStyle
{
    using System;

    /// <summary>
    /// 参考文献目录内容样式格式
    /// </summary>
    [Serializable]
    public class ReferenceListFormat
    {
        #region 参考文献内容样式

        /// <summary>
        /// Created eagerly so that Paragraph is not null on a fresh instance; setting it to null is
        /// not blocked.
        /// </summary>
        private NFParagraph _Paragraph = new NFParagraph();
        /// <summary>
        /// 参考文献目录内容样式段落
        /// </summary>
        public NFParagraph Paragraph { get { return _Paragraph; } set { _Paragraph = value; } }

        private ReferenceSort _AuthorSort;
        /// <summary>
        /// YearSort orders references by the same author by year. Both sort fields hold
        /// ReferenceSort's default until they are set.
        /// </summary>
        private ReferenceSort _YearSort;
        /// <summary>
        /// 作者的排序模式
        /// </summary>
        public ReferenceSort AuthorSort { get { return _AuthorSort; } set { _AuthorSort = value; } }

        /// <summary>
        /// 作者-年的排序模式（同作者的按年份排序）
        /// </summary>
        public ReferenceSort YearSort { get { return _YearSort; } set { _YearSort = value; } }

        /// <summary>
        /// 亚洲语言字体名
        /// </summary>
        public string AsianFontName { get; set; }

        /// <summary>
        /// 西方语言字体名
        /// </summary>
        public string WesternFontName { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        public float FontSize{ get; set;}
        #endregion
    }
}
