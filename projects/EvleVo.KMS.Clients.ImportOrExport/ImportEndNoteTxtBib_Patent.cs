/*
 * Reads one tagged text record as a patent. Type is fixed to BibliographyType.Patent; Media comes
 * from "Patent Type:", Press from "Issuing Organization:", ISSN from "Patent Number:" and Version
 * from "Patent Version Number:". All getters parse lazily from the stored record text and cache
 * their result. The string getters fall back to an empty string, and Version falls back to 0.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Patent类型导入
    /// </summary>
    public class ImportEndNoteTxtBib_Patent : ImportEndNoteTxtBib
    {
        #region 基本变量
        private string content;
        private string media;               // 专利类型
        private string press;               // 发明专利所有者(专利权人)
        private string issn;                // 专利编号
        /// <summary>
        /// Nullable so that null can mark "not yet parsed". Once read it is never null again, since
        /// both branches of the getter assign a number.
        /// </summary>
        private int? version = null;        // 专利版本数
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Patent(string content)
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
            get { return BibliographyType.Patent; }
        }
        #endregion

        #region Media 专利类型
        /// <summary>
        /// 专利类型
        /// </summary>
        public override string Media
        {
            get
            {
                if (media == null)
                {
                    Match m = Regex.Match(content, @"\r\nPatent Type:(?<Content>.*)", RegexOptions.Compiled);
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

        #region Press 发明专利所有者(专利权人)
        /// <summary>
        /// 发明专利所有者(专利权人)
        /// </summary>
        public override string Press
        {
            get
            {
                if (press == null)
                {
                    Match m = Regex.Match(content, @"\r\nIssuing Organization:(?<Content>.*)", RegexOptions.Compiled);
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

        #region Version 专利版本数
        /// <summary>
        /// 专利版本数
        /// </summary>
        public override int? Version
        {
            get
            {
                if (version == null)
                {
                    // "Patent Number:" does not match this pattern, because the text after "Patent
                    // " must be "Version Number:". The two getters therefore read separate lines.
                    Match m = Regex.Match(content, @"\r\nPatent Version Number:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        int i = 0;
                        // The TryParse result is ignored. Text that is not an integer, such as
                        // "v2" or "2.0", leaves i at 0, while " 3\r" trims to "3" and gives 3.
                        int.TryParse(m.Groups["Content"].Value.Trim(), out i); 
                        version = i;
                    }
                    else
                    {
                        // A missing tag also gives 0, so a caller cannot tell an absent version
                        // from an unparseable one or a literal 0.
                        version = 0;
                    }
                }
                return version;
            }
        }
        #endregion

        #region ISSN 专利编号
        /// <summary>
        /// 专利编号
        /// </summary>
        public override string ISSN
        {
            get
            {
                if (issn == null)
                {
                    // Captures the rest of the line, so for "\r\nPatent Number: CN 123 A\r\n" ISSN
                    // is "CN 123 A", with the inner spaces kept.
                    Match m = Regex.Match(content, @"\r\nPatent Number:(?<Content>.*)", RegexOptions.Compiled);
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
        #endregion
    }
}
