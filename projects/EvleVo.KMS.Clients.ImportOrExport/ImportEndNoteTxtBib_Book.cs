/*
 * Reads a book record and reports Type as Book. Media, Press, Version, ISSN and DutyPerson come
 * from the Series Editor, Publisher, Edition, ISBN and Translator lines; every other property uses
 * the base tags. Each override has its own backing field and reads its own copy of the text. The
 * base getter it replaces is never called, and its cache stays empty.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote生成的图书txt文档
    /// </summary>
    public class ImportEndNoteTxtBib_Book : ImportEndNoteTxtBib
    {
        /// <summary>
        /// The text is stored again because the base field is private. Both copies come from the
        /// same argument, so they hold the same text or both stay null.
        /// </summary>
        public ImportEndNoteTxtBib_Book(string content)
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
            get { return Ixririo.EvleVo.Model.BibliographyType.Book; }
        }

        private string media;
        public override string Media
        {
            get {
                if (this.media == null)
                {
                    // Media holds the Series Editor value for a book. A missing line gives an
                    // empty string, which is cached.
                    Match match = Regex.Match(content, "\r\nSeries Editor:(?<Content>.*)", RegexOptions.Compiled);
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
                    // Publisher replaces the base Original Publication tag, so that line is not
                    // read for a book.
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

        private int?version=null;
        public override int? Version
        {
            get
            {
                if (!this.version.HasValue)
                {
                    // Edition is parsed like the base Version. "3" gives 3, while "3rd" or a
                    // missing line gives 0, and the value is cached either way.
                    Match match = Regex.Match(content, "\r\nEdition:(?<Content>.*)", RegexOptions.Compiled  );
                    if (match.Success)
                    {

                        int _year = 0;
                        int.TryParse(match.Groups["Content"].Value.Trim(), out _year);
                        this.version = _year;
                    }
                    else { this.version = 0; }
                }
                return version;
            }
        }

        private string issn;
        public override string ISSN
        {
            get {
                if (this.issn == null)
                {
                    // The ISBN value is returned as trimmed text through ISSN, exactly as written,
                    // with no check of its format.
                    Match match = Regex.Match(content, "\r\nISBN:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.issn = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.issn = string.Empty;
                    }
                } return this.issn;
            }
        }

        private string dutyPerson;
        public override string DutyPerson
        {
            get { 
                if (this.dutyPerson == null)
                {
                    // Translator replaces the base Editor tag, so the Editor line of a book record
                    // is not read by any getter.
                    Match match = Regex.Match(content, "\r\nTranslator:(?<Content>.*)", RegexOptions.Compiled);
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
