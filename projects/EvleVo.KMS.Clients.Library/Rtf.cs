using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Model.RefStyle;
using Ixririo.EvleVo;

namespace EvleVo.KMS.Clients
{

    public class Rtf
    {
        /// <summary>
        /// 字体声明模板
        /// </summary>
        private static readonly string RTF_HEAD_FONT_TEMPLEATE = @"{\f#FTYPE\froman\fprq#FPITCH\fcharset#FCSET#FNAME;}";

        public static string GACode(string encodeType, string content)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < content.Length; i++)
            {
                sb.AppendFormat(@"\u{0}\u", Convert.ToInt32(content[i]));

            }
            return sb.ToString();
        }

        /// <summary>
        /// 生成字体声明
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontType"></param>
        /// <returns></returns>
        public static string GenerateFont(string fontName, int fontType)
        {
            string result = string.Empty;
            // A null name returns an empty string rather than a font entry. A caller that still
            // adds this result to its font list uses up a font number with no declaration.
            if (fontName == null)
                return result;
            result = RTF_HEAD_FONT_TEMPLEATE.Replace("#FTYPE", fontType.ToString()).Replace(@"#FPITCH", "2").Replace("#FCSET", "134").Replace("#FNAME", GACode("gb2312", fontName));
            return result;
        }

        /// <summary>
        /// 生成编辑器中头信息的外文部分
        /// </summary>
        /// <param name="journal"></param>
        /// <param name="font_List"></param>
        /// <returns></returns>
        public static string DefaultFont(Journal journal, List<string> font_List)
        {
            System.Text.StringBuilder lb_up_down_up = new StringBuilder();
            // The font number is the list's current count, taken before the add, so it equals the
            // entry's index. GenerateFont is called a second time with Count - 1, which yields the
            // same number. With an empty font_List the Asian font becomes \f0 and the Western font
            // \f1, which are the numbers FieldStyleProcess selects.
            string fontAsian = GenerateFont(journal.ReferenceListFormat.AsianFontName, font_List.Count);
            font_List.Add(fontAsian);
            lb_up_down_up.Append(GenerateFont(journal.ReferenceListFormat.AsianFontName, font_List.Count - 1));
            // Only the exact string "Times New Roman" takes this branch; any other Western font
            // name goes through the generic template.
            if (journal.ReferenceListFormat.WesternFontName == "Times New Roman")
            {
                string time = GACode("gb2312", "Times New Roman");
                // This entry is always declared as \f1, whatever the list already holds. It
                // carries the plain name followed by the escaped name.
                string wordFont = @"{\f1\froman\fcharset0\fprq2" + @"{\*\panose 02020603050405020304}Times New Roman " + time + ";}";
                font_List.Add(wordFont);
                lb_up_down_up.Append(wordFont);
            }
            else
            {
                // As with the Asian font, the number equals the new entry's index in font_List.
                font_List.Add(GenerateFont(journal.ReferenceListFormat.WesternFontName, font_List.Count));
                lb_up_down_up.Append(GenerateFont(journal.ReferenceListFormat.WesternFontName, font_List.Count - 1));//西文字体
            }
            return lb_up_down_up.ToString();
        }

        /// <summary>
        /// 生成参考文献标题
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="language">判断参考文献的语种</param>
        /// <returns></returns>
        public static string GenerateRTitleFText(ReferenceTitle rt, string language)
        {
            StringBuilder sb = new StringBuilder();
            string rTitle = string.Empty;
            // Only "en" and "zh-CHS" produce a title. English always gets the fixed word
            // "References" and ignores rt.RefTitle. Any other language leaves rTitle empty, and
            // the method returns an empty string.
            if (language.Equals("en"))
                rTitle = "References";
            if (language.Equals("zh-CHS"))
                rTitle = rt.RefTitle;
            if (!string.IsNullOrEmpty(rTitle))
            {
                sb.Append(@"{");

                // The title always selects font number 2. This does not depend on the list built
                // by DefaultFont.
                sb.AppendFormat(@"\f{0}", 2);//默认中文字体
                if (rt.Paragraph != null)
                {
                    // Alignment values other than the three listed add no alignment control word.
                    switch (rt.Paragraph.Alignment)
                    {
                        case Alignment.Left: sb.Append(@"\ql"); break;
                        case Alignment.Center: sb.Append(@"\qc"); break;
                        case Alignment.Right: sb.Append(@"\qr"); break;
                    }

                    // Spacing and indent are written only when positive. Each is converted by
                    // NumberStringTool.ConvertUnit from its own unit.
                    if (rt.Paragraph.ParagraphBefore > 0) sb.AppendFormat(@"\lisb{0}", NumberStringTool.ConvertUnit(rt.Paragraph.ParagraphBeforeUnit, rt.Paragraph.ParagraphBefore));
                    if (rt.Paragraph.ParagraphAfter > 0) sb.AppendFormat(@"\lisa{0}", NumberStringTool.ConvertUnit(rt.Paragraph.ParagraphAfterUnit, rt.Paragraph.ParagraphAfter));
                    if (rt.Paragraph.Indent > 0) sb.AppendFormat(@"\li{0}", NumberStringTool.ConvertUnit(rt.Paragraph.IndentUnit, rt.Paragraph.Indent));

                }
                if (rt.Font != null)
                {
                    if (rt.Font.Bold > 0) sb.Append(@"\b");
                    if (rt.Font.Italic) sb.Append(@"\i");
                    // RTF \fs counts half-points, so size 12 is written as \fs24.
                    if (rt.Font.Size > 0) sb.AppendFormat(@"\fs{0}", rt.Font.Size * 2);
                    if (rt.Font.UnderLine) sb.Append(@"\ul");
                }
                sb.Append(GACode("gb3212", rTitle));//此处文本需要其他编码转换方式，否则生成字符串在此有异常
                sb.Append(@"\par}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 生成校对文档标题信息
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        public static string GenerateProofreadText(ReferenceCollateSetting rt)
        {
            StringBuilder sb = new StringBuilder();
            // A null or empty CollateTitle returns an empty string. Unlike the reference title, no
            // language choice is made here.
            string rTitle = rt.CollateTitle;
            if (!string.IsNullOrEmpty(rTitle))
            {
                // The paragraph is reset with \pard and uses font number 3; the rest of the
                // styling mirrors GenerateRTitleFText.
                sb.Append(@"{\pard");

                sb.AppendFormat(@"\f{0}", 3);//默认中文字体
                if (rt.Paragraph != null)
                {
                    switch (rt.Paragraph.Alignment)
                    {
                        case Alignment.Left: sb.Append(@"\ql"); break;
                        case Alignment.Center: sb.Append(@"\qc"); break;
                        case Alignment.Right: sb.Append(@"\qr"); break;
                    }

                    if (rt.Paragraph.ParagraphBefore > 0) sb.AppendFormat(@"\lisb{0}", NumberStringTool.ConvertUnit(rt.Paragraph.ParagraphBeforeUnit, rt.Paragraph.ParagraphBefore));
                    if (rt.Paragraph.ParagraphAfter > 0) sb.AppendFormat(@"\lisa{0}", NumberStringTool.ConvertUnit(rt.Paragraph.ParagraphAfterUnit, rt.Paragraph.ParagraphAfter));
                    if (rt.Paragraph.Indent > 0) sb.AppendFormat(@"\li{0}", NumberStringTool.ConvertUnit(rt.Paragraph.IndentUnit, rt.Paragraph.Indent));

                }
                if (rt.Font != null)
                {
                    if (rt.Font.Bold > 0) sb.Append(@"\b");
                    if (rt.Font.Italic) sb.Append(@"\i");
                    if (rt.Font.Size > 0) sb.AppendFormat(@"\fs{0}", rt.Font.Size * 2);
                    if (rt.Font.UnderLine) sb.Append(@"\ul");
                }
                sb.Append(GACode("gb3212", rTitle));//此处文本需要其他编码转换方式，否则生成字符串在此有异常
                sb.Append(@"\par}");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 解析输出参考文献是特殊字符
        /// </summary>
        /// <param name="text">输入待处理文本</param>
        /// <returns>处理后的文本,此处文本用Unicode 解码</returns>
        public static string ParseTextToRTF(string text)
        {
            // Null or empty text gives an empty string, not an empty group.
            if (string.IsNullOrEmpty(text)) return string.Empty;
            // Only "\r\n" pairs are removed. A lone "\r" or "\n" stays and is escaped like any
            // other character.
            if (text.Contains("\r\n"))
                text = text.Replace("\r\n", "");
            StringBuilder sb_text = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                sb_text.AppendFormat(@"\u{0}\u", Convert.ToInt32(text[i]));
            }
            return sb_text.ToString();
        }

        /// <summary>
        /// RTF文本生成的最终方法
        /// 此处之后不可再新增文本，因为此处的字符串已经符合了RTF文档的格式
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RTFBuilder(string text)
        {
            // Empty input yields an empty string rather than an empty RTF document.
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // The color table's first explicit entry, index 1, is pure red (255,0,0).
            // FieldStyleProcess selects it with \cf1.
            StringBuilder sb_rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg936\deff0\deflang1033\deflangfe2052\deftab42{\colortbl;\red255\green0\blue0;}{\*\generator EvleVo;}{\*\defchp\fs21\kerning2\loch\af31506\hich\af31506\dbch\af31505}");
            sb_rtf.AppendFormat(@"{0}", text);
            // This closes the outer group opened by the header, so the text passed in must already
            // contain balanced groups.
            sb_rtf.Append(@"}");
            return sb_rtf.ToString();
        }

    }
}
