/*
 * Reads the fields of one bibliography record from a text block in which each field is on its own
 * line as "Tag: value". Each property getter matches a pattern made of a CR LF pair, the tag, a
 * colon and the rest of the line against the stored text. It trims the captured value and keeps it
 * in a private backing field, so later gets return that field instead of searching again. Derived
 * classes fix Type and override the getters whose tag differs for their kind of record. They keep
 * their own copy of the text because the field here is private. No getter calls another, so
 * properties can be read in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// The class is abstract, so records are read through a derived class. The tags used here are
    /// the ones the Journal reader uses unchanged, because it overrides only Type.
    /// </summary>
    public abstract class ImportEndNoteTxtBib
    {
        /// <summary>
        /// Parsing happens lazily in the getters, not here. A null argument leaves content null, so
        /// Regex.Match receives null on the first property read and throws ArgumentNullException.
        /// </summary>
        public ImportEndNoteTxtBib(string content) {
            if (content != null)
            {
                this.content = content;
            }
        }
        /// <summary>
        /// Every pattern needs a CR LF pair right before its tag. A tag on the very first line of
        /// the text, with nothing before it, is never found, and a tag must start its line to
        /// match.
        /// </summary>
        private string content;
        /// <summary>
        /// The base class reports None. Derived classes override this with their own kind.
        /// </summary>
        public virtual BibliographyType Type
        {
            get { return BibliographyType.None; }
        }
        /// <summary>
        /// Stays null until Authors is first read. After that it holds the built array, possibly
        /// empty, and is returned as is.
        /// </summary>
        private Author[] authors;
        public virtual Author[] Authors
        {
            get { 
                if (this.authors==null)
                {
                    // Names from the Author line become the entries here. Organizations and
                    // translated names are matched to them by position further down.
                    List<Author> authorList=new List<Author>();
                    List<string> authorFullNames = new List<string>();
                    List<string> organizations = new List<string>();
                    List<string> foreignAuthorFullNames = new List<string>();
                    // Only the first Author line in the text is used; any later Author line is
                    // ignored.
                    Match authorMatch = Regex.Match(content, "\r\nAuthor:(?<Content>.*)", RegexOptions.Compiled);
                    
                  if(authorMatch.Success) {
                      string authorString = authorMatch.Groups["Content"].Value.Trim();
                      // A comma followed by a space, a spaced and, And or AND, and the ASCII or
                      // full-width semicolon all separate names, and empty pieces are dropped. For
                      // example, "Li M, Wang X and Zhao Y" gives three names. "Smith, J." gives
                      // two entries, because the comma and space always split.
                      string[] authorStrings = authorString.Split(new string[] { ", ", " and ", " And ", " AND ", ";", "；" },StringSplitOptions.RemoveEmptyEntries);
                      foreach (string str in authorStrings)
                      {
                          // These two placeholder tokens are dropped so that they never become
                          // authors. The check runs on the trimmed piece, so a copy with spaces
                          // around it is dropped too.
                          if (!str.Trim().Equals("等") && !str.Trim().ToLower ().Equals ("elt"))
                          {
                              authorFullNames.Add(str.Trim());
                          }
                      }
                  }
                    // Organizations come from the first Author Address line and use the same
                    // separators. Duplicates are dropped in first-seen order, which changes the
                    // count compared with the authors below.
                    Match organizationMatch =Regex.Match(content, "\r\nAuthor Address:(?<Content>.*)", RegexOptions.Compiled);
                  if(organizationMatch.Success) {
                      string organizationString = organizationMatch.Groups["Content"].Value.Trim();
                      string[] organizationStrings = organizationString.Split(new string[] { ", ", " and ", " And ", " AND ", ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
                      foreach (string str in organizationStrings)
                      {
                          if (!organizations.Contains(str.Trim ()))
                          {
                              organizations.Add(str.Trim());
                          }
                      }
                  }
                  // Translated names get neither deduplication nor placeholder filtering. So
                  // Author "A; B; 等" gives two names, while Translated Author "X; Y; Z" gives
                  // three, and the counts no longer match.
                  Match foreignAuthorMatch = Regex.Match(content, "\r\nTranslated Author:(?<Content>.*)", RegexOptions.Compiled);
                  if (foreignAuthorMatch.Success)
                   {
                       string foreignAuthorString = foreignAuthorMatch.Groups["Content"].Value.Trim();
                       // As in the Author split, "and" here has spaces around it, so a
                       // translated name that contains "and" (for example "Alexander") stays
                       // whole.
                       string[] foreignAuthorStrings = foreignAuthorString.Split(new string[] { ", ", " and ", " And ", " AND ", ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
                       foreach (string str in foreignAuthorStrings)
                       {
                           foreignAuthorFullNames.Add(str.Trim());
                       }
                   }
                  // With no usable author names, the result is an empty array, and the address and
                  // translated lines have no effect.
                  if (authorFullNames.Count > 0)
                  {
                      foreach (string strFullName in authorFullNames)
                      {
                          // Each author gets a fresh Guid. Because the array is cached, repeated
                          // gets on one instance return the same objects and IDs, while a new
                          // instance creates new ones.
                          authorList.Add(new Author() { AuthorId = Guid.NewGuid(), FullName = strFullName });
                      }
                      //如果机构栏含有相同数量记录，同时复制其他语种的作者信息/如果机构栏只有一条记录且作者一行记录多个作者时照旧复制
                      if (authorList.Count == foreignAuthorFullNames.Count)
                      {
                          for (int i = 0; i < authorList.Count; i++)
                          {
                              // Translated names are paired only when the two counts are exactly
                              // equal. With any mismatch, every author keeps FullNameEn unset;
                              // there is no partial pairing.
                              authorList[i].FullNameEn = foreignAuthorFullNames[i];
                          }
                      }
                      // With equal counts, organizations are paired by position. A single
                      // organization goes to every author, and any other count leaves Organization
                      // unset. For example, three authors with address "X; Y; X" dedupe to two
                      // organizations, which is neither three nor one, so no author gets one. Two
                      // authors with "X; X" dedupe to one, which both receive.
                      if (authorList.Count == organizations.Count)
                      {
                          for (int i = 0; i < authorList.Count; i++)
                          {
                              authorList[i].Organization = organizations[i];
                          }
                      }
                      else if (organizations.Count == 1)
                      {
                          for (int i = 0; i < authorList.Count; i++)
                          {
                              authorList[i].Organization = organizations[0];
                          }
                      }
                  }
                  // The array is cached even when empty, so a record without authors is not
                  // searched again.
                  this.authors = authorList.ToArray();
                }
                return this.authors;
            }
        }

        private string title;
        public virtual string Title
        {
            get {
                if (this.title == null)
                {
                    // The dot does not match a line feed, so the capture runs to the end of the
                    // line and keeps the CR of the following CR LF. Trim removes that CR along
                    // with any spaces after the colon. A missing line gives an empty string, which
                    // is non-null and so also cached.
                    Match match = Regex.Match(content, "\r\nTitle:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.title =  match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.title = string.Empty;
                    }
                }
                return this.title;
            }
        }
        private string foreignTitle;
        public virtual string ForeignTitle
        {
            get {
                if (this.foreignTitle == null)
                {
                    // Because the CR LF must come right before the tag, the Title pattern cannot
                    // match this line, and this pattern cannot match a plain Title line.
                    Match match = Regex.Match(content, "\r\nTranslated Title:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.foreignTitle =match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.foreignTitle = string.Empty;
                    }
                } return this.foreignTitle;
            }
        }
        private string media;
        public virtual string Media
        {
            get {
                if (this.media == null)
                {
                    // The Book, Conference and Degree readers read their own tag instead of the
                    // Journal line.
                    Match match =Regex.Match(content, "\r\nJournal:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.media = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                         this.media= string.Empty;
                    }
                }
                return this.media;
            }
        }
        private string pageScope;
        public virtual string PageScope
        {
            get {
                if (this.pageScope == null)
                {
                    // The value is kept as text, so a range such as "12-19" passes through
                    // unchanged.
                    Match match = Regex.Match(content, "\r\nPages:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.pageScope = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.pageScope = string.Empty;
                    }
                }
                return this.pageScope;
            }
        }
        private string volume;
        public virtual string Volume
        {
            get {
                if (this.volume == null)
                {
                    Match match = Regex.Match(content, "\r\nVolume:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.volume = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.volume = string.Empty;
                    }
                } return this.volume;
            }
        }
        private string issue;
        public virtual string Issue
        {
            get {
                if (this.issue == null)
                {
                    Match match = Regex.Match(content, "\r\nIssue:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.issue = match.Groups["Content"].Value.Trim();
                    }
                    else { this.issue = string.Empty; }
                } return this.issue;
            }
        }
        private int? version=null;
        public virtual int? Version
        {
            get
            {
                if (!this.version.HasValue)
                {
                    // A missing line and a value that int.TryParse rejects, such as "2nd", both
                    // give 0. So 0 does not tell absent from unreadable, and it is cached either
                    // way.
                    Match match = Regex.Match(content, "\r\nReprint Edition:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        int _version = 0;
                        int.TryParse(match.Groups["Content"].Value.Trim(), out _version);
                        this.version = _version;
                    }
                    else { this.version = 0; }
                }
                
                return version; 
            }
        }
        private int? pageCount=null;
        public virtual int? PageCount
        {
            get {
                if (!this.pageCount.HasValue)
                { 
                    // Unlike Version, a value that does not parse leaves pageCount null. The
                    // getter then returns null and searches again on the next call; only a missing
                    // line gives a cached 0.
                    Match match = Regex.Match(content, "\r\nNumber of Pages:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        int count = 0;
                        if (int.TryParse(match.Groups["Content"].Value.Trim(), out count))
                        {
                            this.pageCount = count;
                        }
                    }
                    else { this.pageCount = 0; }
                } return pageCount; }
        }

        private string[] keywords;
        public virtual string[] Keywords
        {
            get
            {
                if (this.keywords == null)
                {
                    // RightToLeft makes the last Keywords line win, whereas every other getter
                    // takes the first matching line.
                    Match match = Regex.Match(content, "\r\nKeywords:(?<Content>.*)", RegexOptions.Compiled | RegexOptions.RightToLeft);
                    if (match.Success)
                    {
                        string keywords = match.Groups["Content"].Value.Trim();
                        // A Keywords line with nothing after the colon leaves keywords null. Null
                        // is then returned instead of an empty array, and the text is searched
                        // again on the next get.
                        if (!string.IsNullOrEmpty(keywords))
                        {
                            // The split is only on ASCII and full-width semicolons, and the pieces
                            // are not trimmed. Commas stay inside a keyword, and "a; b" yields "a"
                            // and " b".
                            this.keywords = keywords.Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                        }
                    }
                    else { this.keywords = new string[0]; }
                } return this.keywords;
            }
        }

        private int? year=null;
        public virtual int? Year
        {
            get {
                if (!this.year.HasValue)
                {
                    // Same rule as Version: a missing or unreadable value gives 0, for example
                    // "2019a".
                    Match match = Regex.Match(content, "\r\nYear:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        int _year = 0;
                        int.TryParse(match.Groups["Content"].Value.Trim(),out _year);
                        this.year = _year;
                    }
                    else { this.year = 0; }
                }
                return year; 
            }
        }

        private DateTime? printDate=null;
        public virtual DateTime? PrintDate
        {
            get
            {
                if (!this.printDate.HasValue)
                {
                    // A missing or unreadable Date gives DateTime.MinValue, which is both what new
                    // DateTime() holds and what TryParse writes on failure. Parsing follows the
                    // current culture's date rules.
                    Match match = Regex.Match(content, "\r\nDate:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        DateTime date = new DateTime();
                        DateTime.TryParse(match.Groups["Content"].Value.Trim(), out date);
                        this.printDate = date;
                    }
                    else { this.printDate = new DateTime(); }
                }
                return printDate;
            }
        }

        private DateTime? publicDate=null;
        public virtual DateTime? PublicDate
        {
            get
            {
                if (!this.publicDate.HasValue)
                {
                    // The Epub Date line, with the same MinValue and culture rules as PrintDate.
                    Match match = Regex.Match(content, "\r\nEpub Date:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        DateTime date = new DateTime();
                        DateTime.TryParse(match.Groups["Content"].Value.Trim(), out date);
                        this.publicDate = date;
                    }
                    else { this.publicDate = new DateTime(); }
                }
                return publicDate;
            }
        }

        private string press;
        public virtual string Press
        {
            get
            {
                if (this.press == null)
                {
                    // The base reads the Original Publication line here. Book and Conference read
                    // Publisher instead, and Degree reads Academic Department.
                    Match match = Regex.Match(content, "\r\nOriginal Publication:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.press = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.press = string.Empty;
                    }
                }
                return press;
            }
        }

        private string issn;
        public virtual string ISSN
        {
            get
            {
                if (this.issn == null)
                {
                    // The Book reader returns the ISBN line through this property instead.
                    Match match = Regex.Match(content, "\r\nISSN:(?<Content>.*)", RegexOptions.Compiled);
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

        private int? citations=null;
        public virtual int? Citations
        {
            get
            {
               
                
               
                   if (!this.citations.HasValue)
                   {
                       // The Accession Number line is parsed to an int. A value that int.TryParse
                       // rejects, such as one with letters or one beyond int range, gives 0.
                       Match match = Regex.Match(content, "\r\nAccession Number:(?<Content>.*)", RegexOptions.Compiled );
                     if (match.Success)
                     {
                        int accessionNumber = 0;
                        int.TryParse(match.Groups["Content"].Value.Trim(), out accessionNumber);
                        this.citations = accessionNumber;
                    }
                     else { this.citations = 0; }
                } return this.citations;
                
            }
        }

        private int? hits=null;
        public virtual int? Hits
        {
            get
            { if (!this.hits.HasValue)
                {
                    // Uses the same tag and parse as Citations, so the two return the same number
                    // for a given record.
                    Match match = Regex.Match(content, "\r\nAccession Number:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        int accessionNumber = 0;
                        int.TryParse(match.Groups["Content"].Value.Trim(), out accessionNumber);
                        this.hits = accessionNumber;
                    }
                    else { this.hits = 0; }
                }
                return this.hits;
            }
        }

        private string _abstract;
        public virtual string Abstract
        {
            get
            {
                if (this._abstract == null)
                {
                    Match match = Regex.Match(content, "\r\nAbstract:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this._abstract = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this._abstract = string.Empty;
                    }
                }
                return this._abstract;
            }
        }

        private Note[] notes;
        public virtual Note[] Notes
        {
            get
            {
                if (this.notes == null)
                {
                    // Only the first Notes line is read, and it becomes at most one Note.
                    Match match = Regex.Match(content, "\r\nNotes:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        string noteString = match.Groups["Content"].Value.Trim();
                        // A Notes line with nothing after the colon leaves notes null, so null is
                        // returned and the text is searched again on the next get.
                        if (!string.IsNullOrEmpty(noteString))
                        {
                            // DateCreated and LastUpdate take the time of the first get, not
                            // anything from the record. They stay fixed afterwards because the
                            // array is cached.
                            Note clsNote = new Note()
                            {
                                NoteId = Guid.NewGuid(),
                                Content = noteString,
                                DateCreated = DateTime.Now,
                                LastUpdate = DateTime.Now,
                                Deleted = ItemDeleted.None
                            };
                            this.notes = new Note[] { clsNote };
                        }
                    }
                    else { this.notes = new Note[0]; }
                }
                return this.notes;
            }
        }

        private string url;
        public virtual string Url
        {
            get
            {
                if (this.url == null)
                {
                    Match match = Regex.Match(content, "\r\nURL:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.url = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.url = string.Empty;
                    }
                }
                return this.url;
            }
        }

        private string doi;
        public virtual string DOI
        {
            get
            {
                if (this.doi == null)
                {
                    Match match = Regex.Match(content, "\r\nDOI:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.doi = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.doi = string.Empty;
                    }
                }
                return this.doi;
            }
        }

        private string comments;
        public virtual string Comments
        {
            get
            {
                if (this.comments == null)
                {
                    // Reads the Research Notes line, which is separate from the Notes line that
                    // becomes Note objects.
                    Match match = Regex.Match(content, "\r\nResearch Notes:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.comments = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.comments = string.Empty;
                    }
                }
                return this.comments;
            }
        }

        private string language;
        public virtual string Language
        {
            get
            {
                if (this.language == null)
                {
                    Match match = Regex.Match(content, "\r\nLanguage:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.language = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.language = string.Empty;
                    }
                }
                return this.language;
            }
        }

        private DateTime? accessDate=null;
        public virtual DateTime? AccessDate
        {
            get {
                if (!this.accessDate.HasValue)
                {
                    // Same MinValue and culture rules as PrintDate, applied to the Access Date
                    // line.
                    Match match = Regex.Match(content, "\r\nAccess Date:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        DateTime date = new DateTime();
                        DateTime.TryParse(match.Groups["Content"].Value.Trim(), out date);
                        this.accessDate = date;
                    }
                    else { this.accessDate = new DateTime(); }
                }
                return accessDate;
            }
        }

        private string place;
        public virtual string Place
        {
            get
            {
                if (this.place == null)
                {
                    // The base reads the City line. The Conference reader uses Pub Place instead.
                    Match match = Regex.Match(content, "\r\nCity:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.place = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.place = string.Empty;
                    }
                }
                return place;
            }
        }

        private string dutyPerson;
        public virtual string DutyPerson
        {
            get
            {
                if (this.dutyPerson == null)
                {
                    // The base reads the Editor line. Book reads Translator instead, and Degree
                    // reads Advisor.
                    Match match = Regex.Match(content, "\r\nEditor:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.dutyPerson = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.dutyPerson = string.Empty;
                    }
                }
                return dutyPerson;
            }
        }

        private string country;
        public virtual string Country
        {
            get
            {
                if (this.country == null)
                {
                    Match match = Regex.Match(content, "\r\nCountry:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.country = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.country = string.Empty;
                    }
                }
                return country;
            }
        }

        private DateTime? lastUpdate=null;
        public virtual DateTime? LastUpdate
        {
            get {
                if (!this.lastUpdate.HasValue)
                {
                    // Same MinValue and culture rules as PrintDate, applied to the Last Modified
                    // Date line.
                    Match match = Regex.Match(content, "\r\nLast Modified Date:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        DateTime date = new DateTime();
                        DateTime.TryParse(match.Groups["Content"].Value.Trim(), out date);
                        this.lastUpdate = date;
                    }
                    else { this.lastUpdate = new DateTime(); }
                }
                return lastUpdate;
            }
        }

        private string customString1;
        public virtual string CustomString1
        {
            get
            {
                if (this.customString1 == null)
                {
                    // Custom 1 to Custom 5 map one-to-one onto CustomString1 to CustomString5.
                    // Each tag must be written exactly, with a single space before the digit.
                    Match match = Regex.Match(content, "\r\nCustom 1:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.customString1 = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.customString1 = string.Empty;
                    }
                }
                return customString1;
            }
        }

        private string customString2;
        public virtual string CustomString2
        {
            get
            {
                if (this.customString2 == null)
                {
                    Match match = Regex.Match(content, "\r\nCustom 2:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.customString2 = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.customString2 = string.Empty;
                    }
                }
                return customString2;
            }
        }

        private string customString3;
        public virtual string CustomString3
        {
            get
            {
                if (this.customString3 == null)
                {
                    Match match = Regex.Match(content, "\r\nCustom 3:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.customString3 = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.customString3 = string.Empty;
                    }
                }
                return customString3;
            }
        }

        private string customString4;
        public virtual string CustomString4
        {
            get
            {
                if (this.customString4 == null)
                {
                    Match match = Regex.Match(content, "\r\nCustom 4:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.customString4 = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.customString4 = string.Empty;
                    }
                }
                return customString4;
            }
        }

        private string customString5;
        public virtual string CustomString5
        {
            get
            {
                if (this.customString5 == null)
                {
                    Match match = Regex.Match(content, "\r\nCustom 5:(?<Content>.*)", RegexOptions.Compiled);
                    if (match.Success)
                    {
                        this.customString5 = match.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        this.customString5 = string.Empty;
                    }
                }
                return customString5;
            }
        }
    }
}
