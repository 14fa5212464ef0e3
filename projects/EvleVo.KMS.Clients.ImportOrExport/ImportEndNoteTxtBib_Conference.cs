/*
 * Reads a conference record and reports Type as Conference. Media comes from Conference Name,
 * Press from Publisher, Place from Pub Place and Issue from Conference Location. Each value is
 * trimmed, cached in its own field, and empty when the line is missing. Everything else, including
 * authors and dates, comes from the base getters over the base copy of the text.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote生成的会议txt文档
    /// </summary>
    public class ImportEndNoteTxtBib_Conference : ImportEndNoteTxtBib
    {
        /// <summary>
        /// The text is kept here too, since the base field is private. Both copies come from the
        /// same argument.
        /// </summary>
        public ImportEndNoteTxtBib_Conference(string content)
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
            get { return Ixririo.EvleVo.Model.BibliographyType.Conference; }
        }

        /// <summary>
        /// This backing field is separate from the base media field, which stays empty because the
        /// base getter is not called.
        /// </summary>
        private string meida;
        public override string Media
        {
            get { 
                if (this.meida == null)
                {
                    Match match = Regex.Match(content, "\r\nConference Name:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.meida = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.meida = string.Empty;
                    }
                }
                return this.meida;
            }
           
        }

        private string press;
        public override string Press
        {
            get { 
                if (this.press == null)
                {
                    Match match = Regex.Match(content, "\r\nPublisher:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.press = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.press = string.Empty;
                    }
                }
                return this.press;
            }
        }

        private string place;
        public override string Place
        {
            get { 
                if (this.place == null)
                {
                    // Only Pub Place counts here, so a record with a City line but no Pub Place
                    // line has an empty Place.
                    Match match = Regex.Match(content, "\r\nPub Place:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.place = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.place = string.Empty;
                    }
                }
                return this.place;
            }
        }

        private string issue;
        public override string Issue
        {
            get { 
                if (this.issue == null)
                {
                    // Issue carries the conference location text, not an issue number. It is empty
                    // when the Conference Location line is missing.
                    Match match = Regex.Match(content, "\r\nConference Location:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.issue = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.issue = string.Empty;
                    }
                }
                return this.issue;
            }
        }
    }
}
