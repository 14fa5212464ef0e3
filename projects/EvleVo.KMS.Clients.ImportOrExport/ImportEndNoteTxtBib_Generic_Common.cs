/*
 * Parses one tagged text record into generic-entry fields: Press from "Publisher:", Issue from
 * "Number:", ISSN from "ISBN/ISSN:", Media from "Secondary Title:", DutyPerson from "Secondary
 * Author:" and Place from "Place Published:". The constructor passes the text to the base class
 * and also stores it for these getters. Each getter is lazy: it runs its regex once, caches the
 * trimmed capture or an empty string, and answers from the cache afterwards. Type is inherited
 * from the base class unchanged.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;
namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Generic_Common类型导入
    /// </summary>

    public class ImportEndNoteTxtBib_Generic_Common : ImportEndNoteTxtBib
    {
        #region 基本变量
        /// <summary>
        /// This is null only if the constructor got null. In that case any getter below throws
        /// ArgumentNullException from Regex.Match on its first read.
        /// </summary>
        private string content;
        /// <summary>
        /// Each of these fields starts as null, which means "not yet parsed".
        /// </summary>
        private string press;               // 出版社
        private string issue;               // 期号
        private string issn;                // ISSN
        private string media;               // 刋名
        private string dutyPerson;          // 作者或编者
        private string place;               // 出版地
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Generic_Common(string content)
            :base(content)
        {
            if (content != null)
            {
                this.content = content;
            }
        }
        #endregion

        #region 公共方法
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
                    // Worked case: "T\r\nPublisher: Sample Press \r\nPages: 12" gives the capture
                    // " Sample Press \r", because the dot stops at \n, and Trim returns "Sample
                    // Press".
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

        #region Issue 期号
        /// <summary>
        /// 期号
        /// </summary>
        public override string Issue
        {
            get
            {
                if (issue == null)
                {
                    // Matching is case-sensitive, so a line "number: 5" is not recognised and
                    // Issue becomes empty.
                    Match m = Regex.Match(content, @"\r\nNumber:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        issue = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        issue = string.Empty;
                    }
                }
                return issue;
            }
        }
        #endregion

        #region ISSN ISSN
        /// <summary>
        /// ISSN
        /// </summary>
        public override string ISSN
        {
            get
            {
                if (issn == null)
                {
                    // Only the first line tagged "ISBN/ISSN:" is used; later duplicates are
                    // ignored.
                    Match m = Regex.Match(content, @"\r\nISBN/ISSN:(?<Content>.*)", RegexOptions.Compiled);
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
                    // The tag text must be exact, including the single space in "Secondary
                    // Title:". Extra spaces after the colon are removed by Trim, not by the
                    // pattern.
                    Match m = Regex.Match(content, @"\r\nSecondary Title:(?<Content>.*)", RegexOptions.Compiled);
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

        #region DutyPerson 作者或编者
        /// <summary>
        /// 作者或编者
        /// </summary>
        public override string DutyPerson
        {
            get
            {
                if (dutyPerson == null)
                {
                    Match m = Regex.Match(content, @"\r\nSecondary Author:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        dutyPerson = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        dutyPerson = string.Empty;
                    }
                }
                return dutyPerson;
            }
        }
        #endregion

        #region Place 出版地
        /// <summary>
        /// 出版地
        /// </summary>
        public override string Place
        {
            get
            {
                if (place == null)
                {
                    // A tag with nothing after the colon still matches, and Trim reduces the
                    // capture to an empty string, which is cached just like a missing tag.
                    Match m = Regex.Match(content, @"\r\nPlace Published:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        place = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        place = string.Empty;
                    }
                }
                return place;
            }
        }
        #endregion

        #endregion

    }
}
