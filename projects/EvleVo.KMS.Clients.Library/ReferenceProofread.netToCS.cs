/*
 * Builds a proofreading report as one RTF string for a reference style given as a Journal.
 * ProofreadBuilder writes a fixed header, fills a font table through DefaultFont, and adds the
 * title paragraph from GenerateProofreadText. It then writes the version line, the style line, the
 * report entries and a closing note. The entry limit and version text come from a remote service
 * proxy that each instance creates with its fields. All text is written as Unicode escapes through
 * ParseTextToRTF or GACode, and font_List is instance state rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 校对报告生成类
    /// </summary>
    public class ReferenceProofread
    {
        #region 校对报告生成算法

        /// <summary>
        /// 生成校对报告
        /// </summary>
        /// <param name="proofreadList">校对报告(题录)列表</param>
        /// <returns>RTF格式的校对报告</returns>
        public string ProofreadBuilder(string[] proofreadList, Ixririo.EvleVo.Model.RefStyle.Journal journal, bool isCleckButton)
        {
            //校对报告(题录)list（为空的情况下采用方法中的默认列表）
            if (isCleckButton)
            {
                // When the flag is set, the passed array is ignored and the entries are taken from
                // ReferenceListGenerator.proofread.
                proofreadList = ReferenceListGenerator.proofread.ToArray();
            }

            //如为空表单则直接返回
            if (journal == null || proofreadList == null)
            {
                // A missing style or list yields an empty string rather than a partial document.
                return string.Empty;
            }

            //定义参考文献编辑器
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();

            //构建校对报告的编辑器
            buffer.Append("{\\rtf1\\ansi\\ansicpg936\\deff0\\deflang1033\\deflangfe2052\\deftab42{\\colortbl;\\red255\\green0\\blue0;}{\\*\\generator EvleVo;}{\\*\\defchp\\fs21\\kerning2\\loch\\af31506\\hich\\af31506\\dbch\\af31505}");

            //添加字体表（结果中的FontTable字段）
            buffer.Append("{\\fonttbl#FONTTBL}");

            //设置字体
            System.Text.StringBuilder fontTable = new System.Text.StringBuilder();
            //设置字体
            fontTable.Append(DefaultFont(journal));

            //把字体表替换到buffer中的#FONTTBL
            buffer.Replace("#FONTTBL", fontTable.ToString());

            //编辑器里加入创建编辑校对报告的格式设置
            buffer.Append(this.ReferenceProofreadProcess(journal.ReferenceCollateSetting));

            // These markers hold the places of the version and style lines; they are replaced only
            // after the service has returned the version text further down.
            buffer.Append("#VERSION\\par");
            buffer.Append("#STYLE\\par");

            //设置正文字体大小
            if (journal.ReferenceListFormat != null)
            {
                //float类型的文字大小
                float floatFontSize = journal.ReferenceListFormat.FontSize * 2;
                double doubleFontSize = 0;
                // RTF \fs counts half-points, hence the doubling. A doubled value of exactly 10.5
                // is set to 11, because Math.Round rounds halves to even and would give 10; other
                // values go through Math.Round, e.g. FontSize 12 gives \fs24.
                if (floatFontSize == 10.5f)
                {
                    doubleFontSize = 11;
                }
                else
                {
                    doubleFontSize = Math.Round(floatFontSize, 0);
                }

                buffer.AppendFormat("\\fs{0}", doubleFontSize.ToString());
            }
            // The service returns how many entries may be written and the loop stops when i
            // reaches it: 1 allows one entry and 0 none, while a negative count, or one at or
            // above the length, lets all through.
            int num = proxy.ProofReadNumber();
            int i;
            //依次把proofreadList里的数据加入到buffer
            for (i = 0; i < proofreadList.Length; i++)
            {
                //试用版限制条数数量
                if (i == num)
                {
                    break;
                }
                buffer.Append(this.ParseTextToRTF(proofreadList[i]));
                buffer.Append("\\par");
            }
            string version = proxy.GetVersion();

            // A count of exactly 1 adds the single-entry notice to the version line; any other
            // count uses the plain line.
            if (num == 1)
            {
                buffer.Replace("#VERSION", ParseTextToRTF(String.Format("本文档采用{0}写作，只能给出一条题录的校对报告。", version)));
            }
            else
            {
                buffer.Replace("#VERSION", ParseTextToRTF(String.Format("本文档采用{0}写作。", version)));
            }

            string style = journal.General.StyleName;
            // The style name is escaped like the other text before it replaces the #STYLE marker.
            buffer.Replace("#STYLE", ParseTextToRTF(String.Format("本文稿采用的参考文献格式为:{0}。", style)));
            // \b turns bold on for the closing message that follows.
            buffer.Append("\\par\\b");
            //如果校对报告为空
            if (proofreadList.Length == 0)
            {
                // An empty list, after any replacement made by the flag, gets the all-complete
                // message instead of the tip.
                buffer.Append(this.ParseTextToRTF("本篇论文所有参考文献的基本数据齐全，没发现缺项。"));
            }
            else
            {
                //把提示信息加入buffer中
                buffer.AppendFormat("{0}\\par{1}", this.ParseTextToRTF("提示："),
                    this.ParseTextToRTF("请在EvleVo修改后重新进行“引文格式化”。勿在上面的参考文献列表中直接修改。格式化时请选择“与客户端同步”。如果校对数量收到限制，提示：目前您使用的Evlevo版本只能提供一条引文的审查，如果需要对所有引文进行审查，请联系我们的销售人员。http://www.vendor.example"));
            }

            // Closes the group opened by \rtf1 at the start of the header.
            buffer.Append("}");
            return buffer.ToString();
        }        

        /// <summary>
        /// 根据配置文档中设定的属性生成校对标题
        /// </summary>
        /// <returns>校对标题在RTF中的字符串表达</returns>
        private string GenerateProofreadText(Ixririo.EvleVo.Model.RefStyle.ReferenceCollateSetting rt)
        {
            // The title text and the paragraph alignment and spacing are assigned onto rt before
            // being read back, so the style's own values are overwritten: the title is centred
            // with 0.5 line before and after.
            rt.CollateTitle="参考文献校对报告";
            if (rt.Paragraph != null)
            {
                rt.Paragraph.Alignment=Ixririo.EvleVo.Model.RefStyle.Alignment.Center;

                rt.Paragraph.ParagraphBefore=0.5f;
                rt.Paragraph.ParagraphBeforeUnit=Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Line;

                rt.Paragraph.ParagraphAfter=0.5f;
                rt.Paragraph.ParagraphAfterUnit=Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Line;
            }
          
            //定义RTF编辑器
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            string text = rt.CollateTitle;
            if (!string.IsNullOrEmpty(text))
            {
                // \pard resets paragraph formatting, \cf1 picks colour 1 of the header's colour
                // table (red 255), and \f0 the first font-table entry.
                buffer.Append("{\\pard\\cf1");
                buffer.AppendFormat("\\f{0}", 0);

                if (rt.Paragraph != null)
                {
                    switch (rt.Paragraph.Alignment)
                    {
                        case Ixririo.EvleVo.Model.RefStyle.Alignment.Left:
                            buffer.Append("\\ql");
                            break;
                        case Ixririo.EvleVo.Model.RefStyle.Alignment.Center:
                            buffer.Append("\\qc");
                            break;
                        case Ixririo.EvleVo.Model.RefStyle.Alignment.Right:
                            buffer.Append("\\qr");
                            break;
                    }

                    if (rt.Paragraph.ParagraphBefore > 0)
                    {
                        // \lisb and \lisa take hundredths of a line, so 0.5 line passes through
                        // ConvertUnit as 50.
                        buffer.AppendFormat("\\lisb{0}", ConvertUnit(rt.Paragraph.ParagraphBeforeUnit, rt.Paragraph.ParagraphBefore));
                    }
                    if (rt.Paragraph.ParagraphAfter > 0)
                    {
                        buffer.AppendFormat("\\lisa{0}", ConvertUnit(rt.Paragraph.ParagraphAfterUnit, rt.Paragraph.ParagraphAfter));
                    }
                    if (rt.Paragraph.Indent > 0)
                    {
                        buffer.AppendFormat("\\li{0}", this.ConvertUnit(rt.Paragraph.IndentUnit, rt.Paragraph.Indent));
                    }
                }

                if (rt.Font != null)
                {
                    //设置字体
                    if (rt.Font.Bold > 0)
                    {
                        buffer.Append("\\b");
                    }
                    if (rt.Font.Italic)
                    {
                        buffer.Append("\\i");
                    }
                    if (rt.Font.Size > 0)
                    {
                        // The size is doubled into half-points, so a size of 14 gives \fs28.
                        buffer.AppendFormat("\\fs{0}", rt.Font.Size * 2);
                    }
                    if (rt.Font.UnderLine)
                    {
                        buffer.Append("\\ul");
                    }
                }

                buffer.Append(this.GACode("gb3212", text));

                buffer.Append("\\par}");
            }

            return buffer.ToString();
        }

        /// <summary>
        /// 参考文献校对格式化，生成校对标题
        /// </summary>
        /// <param name="referenceProofread">参考文献校对配置文档类型</param>
        /// <returns>格式化之后的RTF编辑器字符串</returns>
        private string ReferenceProofreadProcess(Ixririo.EvleVo.Model.RefStyle.ReferenceCollateSetting referenceProofread)
        {
            // Without a collate setting no title paragraph is written, and the header runs
            // straight into the version line.
            if (referenceProofread == null)
            {
                return string.Empty;
            }

            string title = string.Empty;
            title = this.GenerateProofreadText(referenceProofread);

            return title;

        }
        #endregion
        #region Helper
        /// <summary>
        /// 根据设计文档，把文本转成RTF形式的串
        /// </summary>
        /// <param name="text">需要格式的文本</param>
        /// <returns>格式化为RTF的文本</returns>
        private string ParseTextToRTF(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (text.Contains("\r\n"))
            {
                text = text.Replace("\r\n", "");
            }

            System.Text.StringBuilder buffer = new System.Text.StringBuilder();

            for (int i = 0; i < text.Length; i++)
            {
                buffer.AppendFormat("\\u{0}\\u", Convert.ToInt32(text[i]));
            }

            return buffer.ToString();
        }

        /// <summary>
        /// 换算单位
        /// </summary>
        /// <param name="paraUnit">用户设置的单位（分为字符，行，磅，毫米）</param>
        /// <param name="i_number">用户设置的数值</param>
        /// <returns>换算过后的单位</returns>
        private float ConvertUnit(Ixririo.EvleVo.Model.RefStyle.ParagraphUnit paraUnit, float i_number)
        {
            // Turns a style value into the number the RTF control word takes: characters and lines
            // are multiplied by 100, points by 20 (twips) and millimetres by 57; any other unit is
            // passed through unchanged.
            float number = 0;
            switch (paraUnit)
            {
                case Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Character:
                    {
                        number = (i_number * 100);
                        break;
                    }
                case Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Line:
                    {
                        number = (i_number * 100);
                        break;
                    }
                case Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Point:
                    {
                        number = i_number * 20;
                        break;
                    }
                case Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Millimetre:
                    {
                        number = i_number * 57;
                        break;
                    }
                default:
                    {
                        number = i_number;
                        break;
                    }
            }
            return number;
        }

        /// <summary>
        /// 生成字体表：东亚字体、西文字体、标题字体
        /// </summary>
        /// <param name="journal">用户选择的参考文献样式</param>
        /// <returns>RTF字体表内容</returns>
        private string DefaultFont(Ixririo.EvleVo.Model.RefStyle.Journal journal)
        {
            // Rebuilds font_List on every call and returns the same font entries as one string for
            // #FONTTBL. Each entry's number is the list count before it was added, so the Asian,
            // Western and title fonts get 0, 1 and 2 when all are present.
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();

            this.font_List.Clear();

            if (journal.ReferenceListFormat != null)
            {
                //东亚字体
                this.font_List.Add(this.GenerateFont(journal.ReferenceListFormat.AsianFontName, this.font_List.Count));
                // Count - 1 here matches the number just used for the list entry.
                buffer.Append(this.GenerateFont(journal.ReferenceListFormat.AsianFontName, this.font_List.Count - 1));


                //西文字体
                this.font_List.Add(this.GenerateFont(journal.ReferenceListFormat.WesternFontName, this.font_List.Count));
                buffer.Append(this.GenerateFont(journal.ReferenceListFormat.WesternFontName, this.font_List.Count - 1));
            }

            //标题字体
            if (journal.ReferenceCollateSetting != null && journal.ReferenceCollateSetting.Font != null)
            {
                // Without ReferenceListFormat the title font becomes entry 0, which the title
                // paragraph's \f0 then refers to.
                this.font_List.Add(this.GenerateFont(journal.ReferenceCollateSetting.Font.Name, this.font_List.Count));
                buffer.Append(this.GenerateFont(journal.ReferenceCollateSetting.Font.Name, this.font_List.Count - 1));
            }

            return buffer.ToString();
        }

        /// <summary>
        /// 生成RTF编辑器的字体设置格式
        /// </summary>
        /// <param name="fontName">字体的名称</param>
        /// <param name="fontType">字体的编号</param>
        /// <returns>编辑器格式中字体的格式</returns>
        private string GenerateFont(string fontName, int fontType)
        {

            string result = string.Empty;
            // A null name yields an empty string, yet DefaultFont still adds it to font_List, so
            // later fonts keep their numbers: a null Asian font still leaves the Western font at
            // \f1.
            if (fontName == null)
            {
                return result;
            }
            // Fills the template's markers with the font number, pitch 2, character set 134 and
            // the escaped name, giving one {\f…;} entry.
            result = this.RTF_HEAD_FONT_TEMPLEATE.Replace("#FTYPE", fontType.ToString()).Replace("#FPITCH", "2").Replace("#FCSET", "134").Replace("#FNAME", this.GACode("gb2312", fontName));

            return result;
        }

        /// <summary>
        /// 编辑器中编码的转码函数
        /// </summary>
        /// <param name="encodeType">需要编码的类型</param>
        /// <param name="content">需要编码的内容</param>
        /// <returns>编码之后的内容</returns>
        private string GACode(string encodeType, string content)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < content.Length; i++)
            {
                // Same escape as ParseTextToRTF, without its null and CRLF handling.
                strBuilder.AppendFormat("\\u{0}\\u", Convert.ToInt32(content[i]));
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Activator.GetObject builds a .NET Remoting proxy for the service when the instance is
        /// created; nothing is sent until ProofReadNumber or GetVersion is called.
        /// </summary>
        IEvleVoService proxy = Activator.GetObject(typeof(IEvleVoService), "tcp://127.0.0.1:5130/Service.rem") as IEvleVoService;
        /// <summary>
        /// Cleared and filled only by DefaultFont; its Count supplies the next font number.
        /// </summary>
        System.Collections.Generic.List<string> font_List = new System.Collections.Generic.List<string>();
        //RTF字体格式的编码样版
        string RTF_HEAD_FONT_TEMPLEATE ="{\\f#FTYPE\\froman\\fprq#FPITCH\\fcharset#FCSET#FNAME;}";
      

        #endregion
    }
}
