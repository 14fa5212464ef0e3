/*
 * Reads one tagged text record as a book section. Type is fixed to BibliographyType.BookSection,
 * and Media, ISSN and Press come from the lines tagged "Book Title:", "ISBN:" and "Publisher:".
 * Each getter runs its regex only while its field is null, then stores the trimmed capture or an
 * empty string. Every later read returns that cached value, so the getters can be called in any
 * order.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Book Section类型导入
    /// </summary>
    public class ImportEndNoteTxtBib_Book_Section : ImportEndNoteTxtBib
    {
        #region 基本变量
        private string content;
        /// <summary>
        /// These caches use null to mean "not yet parsed"; string.Empty means the record was parsed
        /// but the tag was absent.
        /// </summary>
        private string media;               // 书名
        private string issn;                // ISBN
        private string press;               // 出版社
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Book_Section(string content)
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
            get { return BibliographyType.BookSection; }
        }
        #endregion

        #region Media 书名
        /// <summary>
        /// 书名
        /// </summary>
        public override string Media
        {
            get
            {
                if (media == null)
                {
                    // Because .* stops before \n, the capture runs to the end of the line and can
                    // include the trailing \r. For "\r\nBook Title: Methods\r\n" the group is "
                    // Methods\r", and Trim yields "Methods".
                    Match m = Regex.Match(content, @"\r\nBook Title:(?<Content>.*)", RegexOptions.Compiled);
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

        #region ISSN ISBN
        /// <summary>
        /// ISBN
        /// </summary>
        public override string ISSN
        {
            get
            {
                if (issn == null)
                {
                    // The ISBN is stored in the ISSN property. The match is case-sensitive and
                    // needs the exact tag "ISBN:" at the start of a CRLF-delimited line.
                    Match m = Regex.Match(content, @"\r\nISBN:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        issn = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        issn = string.Empty;
                    }
                }
                return issn;
            }
        }
        #endregion

        #region Press 出版社
        /// <summary>
        /// 出版社
        /// </summary>
        public override string Press
        {
            get
            {
                if (press == null)
                {
                    Match m = Regex.Match(content, @"\r\nPublisher:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        press = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        press = string.Empty;
                    }
                }
                return press;
            }
        }
        #endregion
        #endregion

    }
}
