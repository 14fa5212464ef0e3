/*
 * Reads one tagged text record as an ancient-text entry. Type is fixed to
 * BibliographyType.Ancient, and Media is taken lazily from the line tagged "Original
 * Publication:". The constructor passes the text to the base class and also keeps its own copy.
 * The getter searches that copy on its first access and then caches the result.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Ancient_Text类型导入
    /// </summary>
    public class ImportEndNoteTxtBib_Ancient_Text : ImportEndNoteTxtBib
    {
        #region 基本变量
        private string content;
        private string media;               // 原出版物号
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Ancient_Text(string content)
            :base(content)
        {
            // A null record leaves the field null, and a later Media read would then pass null to
            // Regex.Match, which throws ArgumentNullException.
            if (content != null)
            {
                this.content = content;
            }
        }
        #endregion

        #region 公共方法
        #region Type 书目类型
        /// <summary>
        /// 书目类型
        /// </summary>
        public override BibliographyType Type
        {
            get { return BibliographyType.Ancient; }
        }
        #endregion

        #region Media 期刊名/文集名/丛书名/书名/新闻名/网页名/会议论文集名等作为下列3-7项母体主题的名称
        /// <summary>
        /// 期刊名/文集名/丛书名/书名/新闻名/网页名/会议论文集名等作为下列3-7项母体主题的名称
        /// </summary>
        public override string Media
        {
            get
            {
                if (media == null)
                {
                    // The tag must follow a CRLF, so a tag on the record's first line is not
                    // found. If the tag appears more than once, the first match wins.
                    Match m = Regex.Match(content, @"\r\nOriginal Publication:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        media = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        media = string.Empty;
                    }
                }
                return media;
            }
        }
        #endregion
        #endregion
    }
}
