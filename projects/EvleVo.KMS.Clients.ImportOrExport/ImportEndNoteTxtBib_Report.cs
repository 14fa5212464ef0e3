/*
 * Reads one tagged text record as a report. Type is fixed to BibliographyType.Report; DutyPerson
 * comes from "Institution:", Press from "Publisher:" and Media from "Report Number:". Each getter
 * matches its tag once against the stored text and keeps the trimmed remainder of that line, or an
 * empty string. It returns the cached value on every later read.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Report类型导入
    /// </summary>
    public class ImportEndNoteTxtBib_Report : ImportEndNoteTxtBib
    {
        #region 基本变量
        private string content;
        /// <summary>
        /// These three fields are per-property caches; null means the matching getter has not run
        /// yet.
        /// </summary>
        private string dutyPerson;          // 报告委托人
        private string press;               // 报告撰写者
        private string media;               // 报告号
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Report(string content)
            :base(content)
        {
            // A null record is not stored, so the first getter read passes null to Regex.Match and
            // throws ArgumentNullException.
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
            get { return BibliographyType.Report; }
        }
        #endregion

        #region DutyPerson 报告委托人
        /// <summary>
        /// 报告委托人
        /// </summary>
        public override string DutyPerson
        {
            get
            {
                if (dutyPerson == null)
                {
                    // The institution line feeds DutyPerson. For "\r\nInstitution: Research
                    // Dept\r\n" it returns "Research Dept".
                    Match m = Regex.Match(content, @"\r\nInstitution:(?<Content>.*)", RegexOptions.Compiled);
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

        #region Press 报告撰写者
        /// <summary>
        /// 报告撰写者
        /// </summary>
        public override string Press
        {
            get
            {
                if (press == null)
                {
                    // The tag needs a CRLF before it, so a record that uses bare \n line breaks
                    // leaves Press empty.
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

        #region Media 报告号
        /// <summary>
        /// 报告号
        /// </summary>
        public override string Media
        {
            get
            {
                if (media == null)
                {
                    // The report number is kept as text in Media with no numeric parsing, so
                    // "TR-07" stays as written.
                    Match m = Regex.Match(content, @"\r\nReport Number:(?<Content>.*)", RegexOptions.Compiled);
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
