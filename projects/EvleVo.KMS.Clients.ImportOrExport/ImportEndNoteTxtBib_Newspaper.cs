/*
 * Reads one tagged text record as a newspaper item. Type is fixed to BibliographyType.Newspaper,
 * and Media is taken lazily from the "Newspaper:" line and cached after the first read.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Newspaper类型导入
    /// </summary>
    public class ImportEndNoteTxtBib_Newspaper : ImportEndNoteTxtBib
    {
        #region 基本变量
        private string content;
        /// <summary>
        /// Null means "not yet parsed". After the first Media read it holds the trimmed name or
        /// string.Empty.
        /// </summary>
        private string media;               // 刊名
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Newspaper(string content)
            :base(content)
        {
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
            get { return BibliographyType.Newspaper; }
        }
        #endregion

        #region Media 刊名
        /// <summary>
        /// 刊名
        /// </summary>
        public override string Media
        {
            get
            {
                if (media == null)
                {
                    // For "\r\nNewspaper: Daily News\r\n", Media is "Daily News". With no such
                    // line, or with the tag on the first line and no CRLF before it, Media is
                    // empty.
                    Match m = Regex.Match(content, @"\r\nNewspaper:(?<Content>.*)", RegexOptions.Compiled);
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
