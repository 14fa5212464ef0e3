/*
 * Builds RTF fragments for a journal's reference-list style and finds the citation template that
 * matches a bibliography. SetFormat appends to a StringBuilder owned by the caller: for the NUMBER
 * system it first writes the font size and the numbered label, then the paragraph spacing and
 * indents; for EN it writes only the paragraph part; any other system appends nothing.
 * GetTempleate asks SymbolFieldHandle for the reference list and a node key, then indexes the
 * citation templates by system, node key and bibliography type. The two static methods share no
 * state.
 */
using System;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 文章模板处理帮助类，把模板样式编程RTF串
    /// </summary>
    public class TemplateStyleHandle
    {
        /// <summary>
        /// 设置段落的字体及段落格式
        /// </summary>
        public static void SetFormat(Journal journal, int index, StringBuilder context)
        {            
            if (journal.General.RefSystem.Equals(ReferenceSystem.NUMBER))
            {
                // RTF \fs takes half-points, so a 12 pt size becomes 24 here.
                float fontSize = journal.ReferenceListFormat.FontSize * 2;
                double size = 0.0;
                // Math.Round rounds halves to the nearest even number, so 10.5 would become 10;
                // this branch forces 11 instead. Other halves are not special-cased, for example
                // 20.5 rounds to 20.
                if (fontSize == 10.5f)
                {
                    size = 11;
                }
                else
                {
                    size = Math.Round(fontSize, 0);
                }
                // The value must be written before the label so the label takes this size.
                context.AppendFormat(@"\f0\fs{0}",size.ToString());
                //根据系统序列号
                NumberFormat numberFormat = journal.RefListSerialNumberType;
                // index is the reference's position in the list, mapped to the journal's numbering
                // style.
                string item = NumberStringTool.MappingFromNumber(index, numberFormat);
                // With neither a before nor an after format set, the label falls back to square
                // brackets, so index 3 in plain numbering is written as [3].
                if (string.IsNullOrEmpty(journal.RefListSerialBrforeFormat) && string.IsNullOrEmpty(journal.RefListSerialAfterFormat))
                {
                    context.Append(Rtf.GACode("gb2132", "["));
                    context.Append(Rtf.GACode("gb2132", item));
                    context.Append(Rtf.GACode("gb2132", "]"));
                }
                else
                {
                    // When only one of the two formats is set, only that side is written, and the
                    // label has no delimiter on the other side.
                    if (!string.IsNullOrEmpty(journal.RefListSerialBrforeFormat))
                    {
                        context.Append(Rtf.GACode("gb2132", journal.RefListSerialBrforeFormat));
                    }
                    context.Append(Rtf.GACode("gb2132", item));
                    if (!string.IsNullOrEmpty(journal.RefListSerialAfterFormat))
                    {
                        context.Append(Rtf.GACode("gb2132", journal.RefListSerialAfterFormat));
                    }
                }
                // With a hanging indent, a tab separates the label from the entry text so the text
                // lines up with the indent set below.
                if (journal.ReferenceListFormat.Paragraph.IsHangingIndent)
                {
                    context.Append(@"\tab");
                }
            }


            //注释顺排制
            if (journal.General.RefSystem.Equals(ReferenceSystem.NUMBER))
            {
                // ConvertUnit turns each stored value and its unit into the number written after
                // the RTF control word.
                context.AppendFormat(@"\sl{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.LineSpacingUnit, journal.ReferenceListFormat.Paragraph.LineSpacing));
                context.AppendFormat(@"\lisb{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.ParagraphBeforeUnit, journal.ReferenceListFormat.Paragraph.ParagraphBefore));
                context.AppendFormat(@"\lisa{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.ParagraphAfterUnit, journal.ReferenceListFormat.Paragraph.ParagraphAfter));
                if (journal.ReferenceListFormat.Paragraph.IsHangingIndent)
                {
                    // The minus sign makes the first-line indent negative, so the first line
                    // sticks out past the left indent by the hanging amount.
                    context.AppendFormat(@"\cufi-{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.HangingIndentUnit, journal.ReferenceListFormat.Paragraph.HangingIndent));
                }
                else
                {
                    // When there is no hanging indent, a normal first-line indent is used in its
                    // place. One \cufi word is always written.
                    context.AppendFormat(@"\cufi{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.FirstLineIndentUnit, (journal.ReferenceListFormat.Paragraph.FirstLineIndent)));
                }                
                context.AppendFormat(@"\li{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.LeftIndentUnit, journal.ReferenceListFormat.Paragraph.LeftIndent));
                context.AppendFormat(@"\ri{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.RightIndentUnit, journal.ReferenceListFormat.Paragraph.RightIndent));
            }
            else if (journal.General.RefSystem.Equals(ReferenceSystem.EN))
            {
                // The EN system gets the same paragraph words but no font size or label.
                context.AppendFormat(@"\sl{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.LineSpacingUnit, journal.ReferenceListFormat.Paragraph.LineSpacing));
                context.AppendFormat(@"\lisb{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.ParagraphBeforeUnit, journal.ReferenceListFormat.Paragraph.ParagraphBefore));
                context.AppendFormat(@"\lisa{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.ParagraphAfterUnit, journal.ReferenceListFormat.Paragraph.ParagraphAfter));
                if (journal.ReferenceListFormat.Paragraph.IsHangingIndent)
                {
                    context.AppendFormat(@"\cufi-{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.HangingIndentUnit, journal.ReferenceListFormat.Paragraph.HangingIndent));
                }
                else
                {
                    context.AppendFormat(@"\cufi{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.FirstLineIndentUnit, (journal.ReferenceListFormat.Paragraph.FirstLineIndent)));
                }
                context.AppendFormat(@"\li{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.LeftIndentUnit, journal.ReferenceListFormat.Paragraph.LeftIndent));
                context.AppendFormat(@"\ri{0}", NumberStringTool.ConvertUnit(journal.ReferenceListFormat.Paragraph.RightIndentUnit, journal.ReferenceListFormat.Paragraph.RightIndent));
            }
        }
        /// <summary>
        /// 得到一个模板
        /// </summary>
        public static EditorGroups GetTempleate(Bibliography bibliography, Journal journal)
        {
            // A null bibliography or journal yields null rather than an exception.
            if (bibliography == null)
            {
                return null;
            }
            if (journal == null)
            {
                return null;
            }
            EditorGroups group = null;
            try
            {
                //得到新的参考文献对应的节点与节点集合
                string nodeValue = string.Empty;
                // nodeValue is filled by the out parameter and is used as the second key below.
                ReferenceList referenceList = SymbolFieldHandle.GetReferenceList(bibliography, out nodeValue, journal);
                // Any of the three keys may be missing, and any exception from this line or the
                // call above is caught.
                group = referenceList.CitationTempleate[journal.General.RefSystem][nodeValue][bibliography.Type];
            }
            catch (Exception ex)
            {
                // The failure is only traced, so the caller receives null in the same way as for
                // null input.
                System.Diagnostics.Trace.TraceError(ex.Message);
            }
            return group;
        }
    }
}
