using System;

namespace Ixririo.EvleVo.Model.RefStyle
{/// <summary>
    /// 参考文献列表中的标题的设置
    /// </summary>
    [Serializable]
    public class ReferenceTitle
    {
        /// <summary>
        /// 标题内容
        /// </summary>
        public string RefTitle { get; set; }
        /// <summary>
        /// Font and paragraph start as new instances, so they are not null unless a caller assigns
        /// null.
        /// </summary>
        private NFFont _Font = new NFFont();
        /// <summary>
        /// 字体
        /// </summary>
        public NFFont Font { get { return _Font; } set { _Font = value; } }
        private NFParagraph _Paragraph = new NFParagraph();
        /// <summary>
        /// 段落
        /// </summary>
        public NFParagraph Paragraph { get { return _Paragraph; } set { _Paragraph = value; } }
        /// <summary>
        /// 是否显示中文标题
        /// </summary>
        public bool InChinese { get; set; }
        /// <summary>
        /// 是否显示英文标题
        /// </summary>
        public bool InEnglish { get; set; }
        /// <summary>
        /// 标题是否分开显示
        /// </summary>
        public bool IsSeparate { get; set; }
        /// <summary>
        /// 参考文献类别的显示方式
        /// </summary>
        public BibliographyShowType BibliographyShow { get; set; }
    }
}
