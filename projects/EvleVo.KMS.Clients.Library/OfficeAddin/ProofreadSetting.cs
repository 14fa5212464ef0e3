using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Model.RefStyle;
using Ixririo.EvleVo.Model;
using System.Windows.Forms;
using EvleVo.KMS.Clients;
using System.Net;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Builds the RTF proofreading report; DefaultFont starts font_List afresh for each report.
    /// </summary>
    public class ProofreadSetting
    {
        /// <summary>
        /// Shared by all instances. Each ProofreadBuilder call clears it and refills it with the
        /// version and style sentences, joined by CRLF when both are present.
        /// </summary>
        public static string ProofreadTitleInfo = string.Empty;

        /// <summary>
        /// 对服务的引用
        /// </summary>
        public IEvleVoService proxy
        {
            get
            {
                // Activator.GetObject returns a .NET Remoting proxy for the service URL built from
                // the loopback address and the configured port. A new proxy is obtained on every
                // access, and each call on it goes to that local service.
                return Activator.GetObject(typeof(IEvleVoService), String.Format(ClientService.ServiceUrl,IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort)) as IEvleVoService;
            }
        }

        #region 参考文献校对报告
        /// <summary>
        /// 从配置文件读取数据，生成添加的参考文献校对报告
        /// </summary>
        /// <param name="proofreadList">数据列表</param>
        /// <param name="isCleckButton">是否勾选生成校对报告的checkbutton</param>
        /// <returns></returns>
        public string ProofreadBuilder(string[] proofreadList, ProofReadStyleSetting journal, string style_Name,bool isCleckButton)
        {
            //检测数组是否为空（排除只勾选了生成报告，没有点击按钮的情况）
            if (isCleckButton)
                proofreadList = ReferenceListGenerator.proofread.ToArray();

            // When isCleckButton is true, the caller's array has already been replaced by
            // ReferenceListGenerator.proofread, so this null check applies to that list. Without a
            // journal or a list, no report is produced.
            if (journal == null || proofreadList == null)
                return string.Empty;

            //生成RTF的结果字符串
            StringBuilder resultRTF = new StringBuilder("{\\rtf1\\ansi\\ansicpg936\\deff0\\deflang1033\\deflangfe2052\\deftab42{\\colortbl;\\red255\\green0\\blue0;}{\\*\\generator EvleVo;}{\\*\\defchp\\fs21\\kerning2\\loch\\af31506\\hich\\af31506\\dbch\\af31505}");
            // The header opens the outer RTF group that the final brace closes. Colour table entry
            // 1 is red, which the title selects with \cf1. The #FONTTBL marker is replaced just
            // below with the entries DefaultFont writes.
            resultRTF.Append("{\\fonttbl#FONTTBL}");//添加RTF字体表
            
            StringBuilder fonts = new StringBuilder();//Rtf字体列表信息
            //1、创建RTF文件首部
            //1.1.首先初始化fct对象，生成最基础的fonts列表
            fonts.Append(DefaultFont(journal));
            // DefaultFont has to run before the title is written, because the title selects font
            // index 2, which DefaultFont assigns to the title font.
            resultRTF.Replace("#FONTTBL", fonts.ToString());

            //添加段落校对报告标题
            resultRTF.Append(ReferenceProofreadProcess(journal.ProofReadTitleStyle));

            //设置docx中报告内容字体格式和字号
            float fontSize = journal.FontSize * 2;
            // RTF \fs takes half-points, hence the doubling: 12 pt gives \fs24. A doubled value of
            // exactly 10.5 becomes 11. Other values go through Math.Round, which rounds halves to
            // even, so 10.75 pt doubles to 21.5 and gives \fs22.
            double size = 0;
            if (fontSize == 10.5f)
                size = 11;
            else
                size = Math.Round(fontSize, 0);
            resultRTF.AppendFormat("\\fs{0}", size.ToString());

            // These markers hold the place of the version and style lines, which are only known
            // after proxy.GetVersion runs further down. Both are later replaced or removed.
            resultRTF.Append("#VERSION");//写作规范
            resultRTF.Append("#STYLE");//参考文献格式

            //添加手动生成校对报告的链接
            if (journal.ProofReadJustInTimeCheck.Contains("MissingItem") 
                && !string.IsNullOrEmpty(ReferenceListGenerator.UrlProofread))
            {
                resultRTF.Append(ReferenceListGenerator.UrlProofread);
                resultRTF.Append("\\par");   
            }

            // ProofReadNumber caps how many warnings are written, because the loop breaks when i
            // reaches it. With -1, i never matches and every warning is shown; with a cap of 3 and
            // 5 warnings, only the first 3 are written.
            int proofRead_number = proxy.ProofReadNumber();
            int i = 0;
            //代表试用版，共显示的题录数
            for (i = 0; i < proofreadList.Length; i++)
            {
                //达到可显示的条数后，不再显示信息
                if (i == proofRead_number)
                    break;
                
                //生产带格式的报告
                resultRTF.Append(ProofreadContextProcess(proofreadList[i], journal));
                
                //生成一个报告后进行换行处理
                resultRTF.Append("\\par");
            }

            //使用的写作规范和格式数据
            string versionText = string.Empty;
            // The version text feeds both the #VERSION line and the over-limit hint below.
            versionText = proxy.GetVersion();
            // Clearing the static field here keeps text from an earlier report out of this one.
            if (!string.IsNullOrEmpty(ProofreadTitleInfo))
                ProofreadTitleInfo = string.Empty;

            if (journal.ProofReadJustInTimeCheck.Contains("Version"))
            {
                // The marker takes the escaped sentence plus \par. When the option is off, the
                // marker is replaced with empty text so it never reaches the output.
                resultRTF.Replace("#VERSION", ParseTextToRTF(string.Format("本文档采用{0}写作。", versionText)) + "\\par");
                ProofreadTitleInfo += string.Format("本文档采用{0}写作。", versionText);
            }
            else
                resultRTF.Replace("#VERSION", string.Empty);

            if (journal.ProofReadJustInTimeCheck.Contains("Style"))
            {
                string refText = style_Name;
                resultRTF.Replace("#STYLE", ParseTextToRTF(string.Format("本文稿采用的参考文献格式为：{0}。", refText)) + "\\par");
                // A CRLF separates the style sentence from the version sentence only when the
                // version sentence was added.
                if (!string.IsNullOrEmpty(ProofreadTitleInfo))
                    ProofreadTitleInfo += "\r\n";
                ProofreadTitleInfo += string.Format("本文稿采用的参考文献格式为：{0}。", refText);
            }
            else
                resultRTF.Replace("#STYLE", string.Empty);

            //添加提示语
            resultRTF.Append("\\par\\b");

            //如果没有检测出问题，在提示语中显示
            if (proofreadList.Length == 0)
            {
                // An empty warning list gives a single all-clear sentence, set in bold by the \b
                // appended just above.
                resultRTF.Append(ParseTextToRTF("本篇论文所有参考文献的基本数据齐全，没有发现格式错误。"));
            }
            else
            {
                //如果存在问题，并且不限制显示条数，添加提示语
                if (proofRead_number == -1)
                {
                    // -1 means there is no display limit, so the full count is reported without an
                    // upgrade link.
                    resultRTF.AppendFormat("{0}\\par{1}", ParseTextToRTF("提示："), ParseTextToRTF(string.Format("本文档共发现{0}条题录存在格式错误。请在EvleVo修改后重新进行“引文格式化”，勿在参考文献列表中直接修改。格式化时请选择“与客户端同步题录数据”。", proofreadList.Length)));
                }
                else
                {
                    //超过可显示的条数后，添加提示语
                    string tipText = string.Empty;
                    // This branch handles more warnings than the cap. For example, with 8 found
                    // and a cap of 3, the hint states 8, the version text and 3, then adds the
                    // hyperlink field.
                    if (proofreadList.Length > proofRead_number)
                    {
                        tipText = string.Format("本文档共发现{0}条题录存在格式错误。但由于采用{1}写作，只能给出{2}条题录的校对报告。如欲升级，敬请访问:"
                                          , proofreadList.Length, versionText, proofRead_number);
                        // Both LINKCODE markers take the same address, so the visible link text
                        // matches its target.
                        string linkText=LINKCODE.Replace("#LINKADDRESS","http://www.vendor-site.example").Replace("#LINKSHOWCODE","http://www.vendor-site.example");
                        // This trailing sentence is appended raw, without passing through
                        // ParseTextToRTF.
                        string linkTextAf="。请在EvleVo修改后重新进行“引文格式化”，勿在参考文献列表中直接修改。格式化时请选择“与客户端同步题录数据”。";
                        resultRTF.AppendFormat("{0}\\par{1}{2}{3}", ParseTextToRTF("提示："),ParseTextToRTF(tipText),linkText,linkTextAf);
                    }
                    else
                    {
                        // Reached when the count is within the cap, so every warning was already
                        // written above.
                        tipText = string.Format("本文档共发现{0}条题录存在格式错误。请在EvleVo修改后重新进行“引文格式化”，勿在参考文献列表中直接修改。格式化时请选择“与客户端同步题录数据”",
                            proofreadList.Length);
                        resultRTF.AppendFormat("{0}\\par{1}", ParseTextToRTF("提示："), ParseTextToRTF(tipText));
                    }
                }
            }
            //增加校对报告重置提示语
            resultRTF.Append(ParseTextToRTF("如果不想出现校对报告部分，请在执行“更换引文样式”时，去掉“校对报告”的复选框即可。"));
            // Closes the group opened by the header string.
            resultRTF.Append("}");
            return resultRTF.ToString();
        }

        /// <summary>
        /// 为校对警告生成格式为RTF的字符串
        /// </summary>
        /// <param name="context">校对警告内容</param>
        /// <returns></returns>
        private string ProofreadContextProcess(string context, ProofReadStyleSetting journal)
        {
            //将行距和段前段后间距设置到里面
            StringBuilder result = new StringBuilder();
            // Line spacing and before/after spacing from journal.Paragraph are set ahead of each
            // warning's text through ConvertUnit. For example, the Line unit with 1.5 gives
            // \sl150.
            result.AppendFormat("\\sl{0}", ConvertUnit(journal.Paragraph.LineSpacingUnit, journal.Paragraph.LineSpacing));//行距
            result.AppendFormat("\\lisb{0}", ConvertUnit(journal.Paragraph.ParagraphBeforeUnit, journal.Paragraph.ParagraphBefore));//段前间距
            result.AppendFormat("\\lisa{0}", ConvertUnit(journal.Paragraph.ParagraphAfterUnit, journal.Paragraph.ParagraphAfter));//段后间距
            result.Append(ParseTextToRTF(context));
            return result.ToString();
        }
        #endregion

        /// <summary>
        /// 生成单行RTF格式部分，例如校对报告标题
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        private string GenerateProofreadText(ReferenceTitle rt)
        {
            StringBuilder result = new StringBuilder();
            string text = rt.RefTitle;
            // A null or empty RefTitle yields empty text, so no title paragraph is written.
            if (!string.IsNullOrEmpty(text))
            {
                // The title is its own group. \pard resets paragraph formatting, \cf1 selects red
                // and \f2 selects the title font entry, so none of this carries into the report
                // body.
                result.Append("{\\pard\\cf1");
                result.AppendFormat("\\f{0}", 2);
                if (rt.Paragraph != null)
                {
                    // Alignments other than Left, Center and Right add no control word.
                    switch (rt.Paragraph.Alignment)
                    {
                        case Alignment.Left:
                            result.Append("\\ql");
                            break;
                        case Alignment.Center:
                            result.Append("\\qc");
                            break;
                        case Alignment.Right:
                            result.Append("\\qr");
                            break;
                    }
                    // Zero or negative spacing and indent are left out rather than written as
                    // zero.
                    if (rt.Paragraph.ParagraphBefore > 0)
                        result.AppendFormat("\\lisb{0}", ConvertUnit(rt.Paragraph.ParagraphBeforeUnit, rt.Paragraph.ParagraphBefore));
                    if (rt.Paragraph.ParagraphAfter > 0)
                        result.AppendFormat("\\lisa{0}", ConvertUnit(rt.Paragraph.ParagraphAfterUnit, rt.Paragraph.ParagraphAfter));
                    if (rt.Paragraph.Indent > 0)
                        result.AppendFormat("\\li{0}", ConvertUnit(rt.Paragraph.IndentUnit, rt.Paragraph.Indent));
                }

                if (rt.Font != null)
                {
                    // Bold is numeric here: any value above zero turns it on.
                    if (rt.Font.Bold > 0)
                        result.Append("\\b");
                    if (rt.Font.Italic)
                        result.Append("\\i");
                    // Size is doubled to half-points, e.g. 14 pt gives \fs28.
                    if (rt.Font.Size > 0)
                        result.AppendFormat("\\fs{0}", rt.Font.Size * 2);
                    if (rt.Font.UnderLine)
                        result.Append("\\ul");
                }
                // GACode does not read its encodeType argument; the text is escaped character by
                // character.
                result.Append(GACode("gb3212", text));
                result.Append("\\par}");
            }
            return result.ToString();
        }

        /// <summary>
        /// 参考文献校对报告处理
        /// </summary>
        /// <param name="ReferenceProofread"></param>
        /// <returns></returns>
        private string ReferenceProofreadProcess(ReferenceTitle ReferenceProofread)
        {
            // A missing title style produces no title at all.
            if (ReferenceProofread == null)
                return string.Empty;
            string result = string.Empty;
            //添加参考文献校对报告的生成代码
            result = GenerateProofreadText(ReferenceProofread);
            return result;
        }

        /// <summary>
        /// 替换特殊符合,汉字转RTF unicode编码
        /// </summary>
        /// <param name="text">原始内容</param>
        /// <returns></returns>
        private string ParseTextToRTF(string text)
        {
            // Null or empty text gives an empty string.
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // CRLF pairs are removed so a multi-line message stays in one RTF paragraph.
            if (text.Contains("\r\n"))
                text = text.Replace("\r\n", "");
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                result.AppendFormat("\\u{0}\\u", Convert.ToInt32(text[i]));                
            }
            return result.ToString();
        }

        /// <summary>
        /// 将缩进、间距、行距的单位转换
        /// </summary>
        /// <param name="paraUnit">需要处理的内容</param>
        /// <param name="i_number">转换比例</param>
        /// <returns></returns>
        private float ConvertUnit(ParagraphUnit paraUnit, float i_number)
        {
            float result = 0;
            // Line and the cast value -1 multiply by 100, Points by 20 (RTF twips), and Character
            // by 57. Any other unit passes the number through unchanged. For example, 6 points
            // give 120.
            switch (paraUnit)
            {
                case (ParagraphUnit)(-1): // Times: ParagraphUnit has no such unit
                    result = i_number * 100;
                    break;
                case ParagraphUnit.Line:
                    result = i_number * 100;
                    break;
                case ParagraphUnit.Points:
                    result = i_number * 20;
                    break;
                case ParagraphUnit.Character:
                    result = i_number * 57;
                    break;
                default:
                    result = i_number;
                    break;
            }
            return result;
        }

        /// <summary>
        /// RTF字体的表头模板
        /// </summary>
        private string RTF_HEAD_FONT_TEMPLEATE = "{\\f#FTYPE\\froman\\fprq#FPITCH\\fcharset#FCSET#FNAME;}";

        /// <summary>
        /// 保存要加入fonttbl的列表
        /// </summary>
        private List<string> font_List = new List<string>();

        /// <summary>
        /// 根据配置生成默认字体
        /// </summary>
        /// <param name="journal"></param>
        private string DefaultFont(ProofReadStyleSetting journal)
        {
            StringBuilder result = new StringBuilder();
            // Clearing font_List restarts numbering at 0 for each report: the Asian font is \f0,
            // the Western font \f1 and the title font \f2.
            font_List.Clear();
            font_List.Add(GenerateFont(journal.AsianFontName, font_List.Count));
            // Each font goes through GenerateFont twice: once to record the entry in font_List,
            // and once with Count - 1 to write the same index into the returned text.
            result.Append(GenerateFont(journal.AsianFontName, font_List.Count - 1));//中文字体
            font_List.Add(GenerateFont(journal.WesternFontName, font_List.Count));
            result.Append(GenerateFont(journal.WesternFontName, font_List.Count - 1));//外文字体
            // When ProofReadTitleStyle or its Font is null, no title font entry is written.
            string titleFontName = (journal.ProofReadTitleStyle != null && journal.ProofReadTitleStyle.Font != null) ? journal.ProofReadTitleStyle.Font.Name : null;
            // font_List still grows here, keeping the count in step with the fixed indices 0, 1
            // and 2.
            font_List.Add(GenerateFont(titleFontName, font_List.Count));
            result.Append(GenerateFont(titleFontName, font_List.Count - 1));//报告标题字体

            return result.ToString();
        }

        /// <summary>
        /// 根据传入的信息生成一个FONT格式
        /// </summary>
        /// <param name="fontType">字体序号</param>
        /// <param name="fontName">字体名称</param>
        /// <returns>生成的RTF格式的font对象</returns>
        private string GenerateFont(string fontName, int fontType)
        {
            string result = string.Empty;
            // A null name gives empty text, but an empty name still produces an entry with no
            // name.
            if (fontName == null)
                return result;

            // Fills the template with the index, pitch 2, charset 134 and the name escaped by
            // GACode. For example, index 1 gives an entry starting {\f1\froman\fprq2\fcharset134.
            result = RTF_HEAD_FONT_TEMPLEATE.Replace("#FTYPE", fontType.ToString()).Replace("#FPITCH", "2").Replace("#FCSET", "134").Replace("#FNAME", GACode("gb2312", fontName));
            return result;
        }
        /// <summary>
        /// 生成GA码，最多支持到65535，超过这个部分得加处理逻辑
        /// </summary>
        /// <param name="encodeType">编码格式</param>
        /// <param name="content">需要处理的内容</param>
        /// <returns>生成的字体ANSI码</returns>
        private string GACode(string encodeType, string content)
        {
            StringBuilder result = new StringBuilder();
            // Unlike ParseTextToRTF, this keeps CRLF pairs and has no null or empty check of its
            // own. GenerateFont checks for null first, and GenerateProofreadText checks for empty.
            for (int i = 0; i < content.Length; i++)
            {
                result.AppendFormat("\\u{0}\\u", Convert.ToInt32(content[i]));
            }
            return result.ToString();
        }
        #region//校对报告超出部分的链接
        /// <summary>
        /// 购买链接 超过可显示条数时采用
        /// </summary>
        private string LINKCODE = "{\\field{\\*\\fldinst{HYPERLINK #LINKADDRESS/}}{\\fldrslt{\\ul #LINKSHOWCODE}}}";
        #endregion
    }
}
