/*
 * Holds a collate title with its font and paragraph settings; Font and Paragraph start as new
 * instances, so they are non-null unless a caller assigns null.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model.RefStyle
{
    [Serializable]
    public class ReferenceCollateSetting
    {
        public string CollateTitle { get; set; }
        NFFont _Font = new NFFont();
        public NFFont Font
        {
            get { return _Font; }
            set { _Font = value; }
        }
        NFParagraph _Paragraph = new NFParagraph();
        public NFParagraph Paragraph
        {
            get { return _Paragraph; }
            set { _Paragraph = value; }
        }
    }
}
