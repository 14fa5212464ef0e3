/*
 * Groups the proofreading style options: font settings, several string flags, and nested title and
 * paragraph objects.
 */
using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
    [Serializable]
    public class ProofReadStyleSetting
    {
        /// <summary>
        /// Starts as a new ReferenceTitle, so a fresh setting never returns null here, though the
        /// setter still accepts null.
        /// </summary>
        private ReferenceTitle _ProofReadTitleStyle = new ReferenceTitle();
        /// <summary>
        /// 标题设置
        /// </summary>
        public ReferenceTitle ProofReadTitleStyle
        {
            get { return _ProofReadTitleStyle; }
            set { _ProofReadTitleStyle = value; }
        }
        /// <summary>
        /// 中文字体
        /// </summary>
        public string AsianFontName { get; set; }
        /// <summary>
        /// 英文字体
        /// </summary>
        public string WesternFontName { get; set; }
        /// <summary>
        /// 字号
        /// </summary>
        public float FontSize { get; set; }
        /// <summary>
        /// 是否使用ProofReadStyle的参考文献样式
        /// 1为是；0为否
        /// </summary>
        public string UseStyle { get; set; }
        /// <summary>
        /// 是否后台检查
        /// </summary>
        public string ProofReadBackGroundCheck { get; set; }
        /// <summary>
        /// 是否实时检查
        /// </summary>
        public string ProofReadJustInTimeCheck { get; set; }
        /// <summary>
        ///段落设置
        /// </summary>
        private NFParagraph _Paragraph = new NFParagraph();
        /// <summary>
        /// Follows the same pattern as ProofReadTitleStyle: an NFParagraph created along with the
        /// object and replaceable through the setter.
        /// </summary>
        public NFParagraph Paragraph
        {
            get { return _Paragraph ; }
            set { _Paragraph = value ; }
        }
    }
}
