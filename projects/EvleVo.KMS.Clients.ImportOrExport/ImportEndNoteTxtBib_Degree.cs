/*
 * Reads a degree record and reports Type as Degree. Media comes from University, Press from
 * Academic Department, PageScope from Number of Pages and DutyPerson from Advisor. Each override
 * caches its trimmed value in its own field over this class's copy of the text. Other properties
 * use the base getters.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote生成的学位论文txt文档
    /// </summary>
    public class ImportEndNoteTxtBib_Degree : ImportEndNoteTxtBib
    {
        /// <summary>
        /// The text is kept here too, since the base field is private. Both copies come from the
        /// same argument.
        /// </summary>
        public ImportEndNoteTxtBib_Degree(string content)
            : base(content)
        {
            if (content != null)
            {
                this.content = content;
            }
        }

        private string content;

        /// <summary>
        /// 文献类型
        /// </summary>
        public override Ixririo.EvleVo.Model.BibliographyType Type
        {
            get { return Ixririo.EvleVo.Model.BibliographyType.Degree; }
        }

        private string media;
        public override string Media
        {
            get { 
                if (this.media == null)
                {
                    // University replaces the base Journal tag for Media. A missing line gives an
                    // empty string, which is cached.
                    Match match = Regex.Match(content, "\r\nUniversity:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.media = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.media = string.Empty;
                    }
                } return this.media;
            }
        }

        private string press;
        public override string Press
        {
            get { 
                if (this.press == null)
                {
                    Match match = Regex.Match(content, "\r\nAcademic Department:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.press = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.press = string.Empty;
                    }
                } return this.press;
            }
        }

        private string pageScope;
        public override string PageScope
        {
            get { 
                if (this.pageScope == null)
                {
                    // The base PageCount also reads Number of Pages, so both values come from the
                    // same line. For "180", PageScope is "180" and PageCount is 180. For "180 pp",
                    // PageScope keeps that text and PageCount is null.
                    Match match = Regex.Match(content, "\r\nNumber of Pages:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.pageScope = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.pageScope = string.Empty;
                    }
                } return this.pageScope;
            }
        }

        private string dutyPerson;

        public override string DutyPerson
        {
            get
            {
                if (this.dutyPerson == null)
                {
                    // Advisor replaces the base Editor tag, so the Editor line of a degree record
                    // is not read by any getter.
                    Match match = Regex.Match(content, "\r\nAdvisor:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.dutyPerson = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.dutyPerson = string.Empty;
                    }
                } return dutyPerson;
            }
        }
    }
}
