/*
 * Builds an indented XML document from a list of bibliography records and writes it to a file as
 * UTF-8. Export walks the records in order and, for each one, calls a fixed sequence of per-field
 * builders. Each builder returns either an empty string or one element followed by a line break
 * and a four-space indent, and Export relies on that trailing indent when it closes each record.
 * Which fields appear depends on BibliographyType, and some model properties feed different
 * elements for different types, such as Media becoming PatentType or Code. Text fields get a Lang
 * attribute of "chi" or "eng" by classifying their own text, and an English variant is added only
 * after a primary text classed "chi". A second group of helpers reads Lang attributes and Title or
 * Abstract nodes from parsed XML, and pairs split author names with semicolon-separated
 * organizations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Resources;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
	/// <summary>
	/// Acts as both importer and exporter. The export path builds XML by string concatenation
	/// rather than with an XmlWriter, so element nesting and indentation are kept by hand through
	/// the indent fields below.
	/// </summary>
	public class EvleVo : IImport,IExport
    {

    	#region IExport 成员

        /// <summary>
        /// Line break used by every indent string, so the output always has CRLF line endings
        /// whatever the platform.
        /// </summary>
        private static string enter = "\r\n";
        /// <summary>
        /// Indent ladder: each field is a CRLF followed by two more spaces than the one before,
        /// from none here up to twelve. Builders append the indent for the next line after they
        /// write an element, so the string they choose sets the depth of whatever comes next:
        /// firSpace for children of Bibliographies, secSpace for fields of a Bibliography, and
        /// thiSpace or deeper for nested Info and author parts.
        /// </summary>
        private string nonSpace = enter;
        private string firSpace = enter + "  ";
        private string secSpace = enter + "    ";
        private string thiSpace = enter + "      ";
        private string fouSpace = enter + "        ";
        private string fifSpace = enter + "          ";
        private string sixSpace = enter + "            ";

        /// <summary>
        /// Returns true once the file has been written. It returns false if anything inside the
        /// main block throws, including exceptions from the field builders and from file access.
        /// The whole document is assembled in memory before the file is opened, so a failure while
        /// building leaves any existing file at filePath unchanged.
        /// </summary>
        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            // A null or empty list is rejected outside the try block, so the caller gets an
            // ArgumentNullException instead of a false return.
            if (data == null || data.Count == 0)
            {
                throw new ArgumentNullException("系统没有检测到需要导出的题录。");
            }

            bool result = false;
            // Counts the records already closed, so the last record can be told apart from the
            // others when choosing the whitespace after </Bibliography>.
            int bibliographysIndex = 0; 

            // Holds the whole document. A fresh builder replaces it once per record, when the
            // trailing indent is trimmed.
            StringBuilder xmlTemp = new StringBuilder();  

            try
            {
                // The declaration is written with '*' in place of double quotes. They are swapped
                // back just before the file is written, and only within the text before "?>", so
                // asterisks inside record data are left alone.
                xmlTemp.Append("<?xml version=*1.0* encoding=*utf-8*?>");
                xmlTemp.Append(this.nonSpace);
                // The count comes from data.Count and always matches the number of Bibliography
                // elements, because the loop below writes exactly one per list item.
                xmlTemp.Append("<Bibliographies NFVersion=\"NF5.0\">");
                xmlTemp.Append(this.firSpace); 
                xmlTemp.Append("<BibliographiesCount>");
                xmlTemp.Append(data.Count);
                xmlTemp.Append("</BibliographiesCount>");
                xmlTemp.Append(this.firSpace);

                // Records are written in list order. The builder calls below must keep their
                // order: the output field order follows it, and each call leaves the output at the
                // four-space field indent for the next one.
                foreach (Bibliography bibliography in data)
                {
                    xmlTemp.Append("<Bibliography>");
                    // This indent after the opening tag guarantees that a four-space indent
                    // already exists when the record is trimmed. Export_GetBibliographyType always
                    // adds another one.
                    xmlTemp.Append(this.secSpace);
                    // Bibliography 类型相关属性
                    xmlTemp.Append(Export_GetBibliographyType(bibliography));
                    // Language comes straight after Type. Fields that a builder skips add an empty
                    // string, so they leave no blank line behind.
                    xmlTemp.Append(Export_GetBibliographyLanguage(bibliography));
                    
                    // Bibliography 内容相关属性
                    xmlTemp.Append(Export_GetBibliographyTitle(bibliography));
                    // Authors and contributors are separate elements. Authors come from the
                    // structured Author array; contributors come from splitting the DutyPerson
                    // string.
                    xmlTemp.Append(Export_GetBibliographyAuthors(bibliography));
                    xmlTemp.Append(Export_GetBibliographySecondaryResponsibility(bibliography));
                    xmlTemp.Append(Export_GetBibliographyMedia(bibliography));
                    xmlTemp.Append(Export_GetBibliographyKeyWords(bibliography));
                    xmlTemp.Append(Export_GetBibliographyAbstracts(bibliography));
                    
                    // Bibliography 基本属性
                    xmlTemp.Append(Export_GetBibliographyCountry(bibliography));
                    // From here on, most fields are single text elements built by
                    // GetXMLNodeByNameAndValue. Several reuse a property depending on the type,
                    // for example Issue as ConferencePlace and PrintDate as ConferenceDate for
                    // conferences.
                    xmlTemp.Append(Export_GetBibliographyMediaType(bibliography));
                    xmlTemp.Append(Export_GetBibliographyPatentType(bibliography));
                    xmlTemp.Append(Export_GetBibliographyCode(bibliography));
                    xmlTemp.Append(Export_GetBibliographyYear(bibliography));
                    xmlTemp.Append(Export_GetBibliographyVolume(bibliography));
                    xmlTemp.Append(Export_GetBibliographyIssue(bibliography));
                    xmlTemp.Append(Export_GetBibliographyDOI(bibliography));
                    xmlTemp.Append(Export_GetBibliographyVersion(bibliography));
                    xmlTemp.Append(Export_GetBibliographyPageScope(bibliography));
                    xmlTemp.Append(Export_GetBibliographyPublisher(bibliography));
                    xmlTemp.Append(Export_GetBibliographyPlace(bibliography));
                    xmlTemp.Append(Export_GetBibliographyReferences(bibliography));
                    xmlTemp.Append(Export_GetBibliographyConferencePlace(bibliography));
                    xmlTemp.Append(Export_GetBibliographyUrl(bibliography));
                    xmlTemp.Append(Export_GetBibliographyClcs(bibliography)); 
                    xmlTemp.Append(Export_GetBibliographyPageCount(bibliography));
                    xmlTemp.Append(Export_GetBibliographyWords(bibliography));
                    xmlTemp.Append(Export_GetBibliographyPictures(bibliography));
                    xmlTemp.Append(Export_GetBibliographyTables(bibliography));
                    xmlTemp.Append(Export_GetBibliographyReferenceCount(bibliography));
                    xmlTemp.Append(Export_GetBibliographyPrintDate(bibliography));
                    xmlTemp.Append(Export_GetBibliographyModifyDate(bibliography));
                    xmlTemp.Append(Export_GetBibliographyConferenceDate(bibliography));
                    xmlTemp.Append(Export_GetBibliographyAccessDate(bibliography));   
                    
                    // The last field builder left a trailing line break plus four spaces.
                    // LastIndexOf finds that final indent and the text is cut just before it, so
                    // the closing tag can sit at two spaces instead. For example, a record ending
                    // "</Year>\r\n    " becomes "</Year>" followed by "\r\n  </Bibliography>".
                    int end = xmlTemp.ToString().LastIndexOf(this.secSpace);
                    string tempString = xmlTemp.ToString().Substring(0, end);
                    // The trimmed text replaces the old contents completely, so a new builder is
                    // filled with it.
                    xmlTemp = new StringBuilder();
                    xmlTemp.Append(tempString);
                    xmlTemp.Append(this.firSpace);
                    bibliographysIndex++;
                    // After the last record only a bare line break follows, so </Bibliographies>
                    // starts at column zero. After the other records, the two-space indent places
                    // the next <Bibliography>.
                    string sFormat = bibliographysIndex==data.Count?this.nonSpace:this.firSpace;
                    xmlTemp.Append("</Bibliography>");
                    xmlTemp.Append(sFormat);
                }

                xmlTemp.Append("</Bibliographies>");
                // A start of 0 and a count equal to the position of "?>" cover exactly the
                // declaration up to its closing marker. This turns the four asterisks around 1.0
                // and utf-8 into double quotes.
                xmlTemp.Replace('*', '"', 0, xmlTemp.ToString().IndexOf("?>"));
                // OpenOrCreate keeps an existing file, so the seek and SetLength(0) are what empty
                // it. Without them, a shorter export would leave old bytes after the new text.
                FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate);
                fs.Seek(0,SeekOrigin.Begin);
                fs.SetLength(0); 
                // Encoding.UTF8 writes a byte order mark before the text. Closing the writer
                // flushes it to the stream before the stream itself is closed.
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(xmlTemp.ToString());               
                sw.Close();
                fs.Close();
                // Set only after the writer and stream are closed, so true means the full text was
                // handed to the file.
                result = true;
            }
            catch
            {
            }
            // Still false here if any step inside the try threw, because the empty catch discards
            // the exception.
            return result;
        }


        #endregion

        #region IImport 成员

        /// <summary>
        /// This class offers no extraction from raw text. The explicit interface member throws
        /// NotSupportedException whenever it is called through IImport.
        /// </summary>
        List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new NotSupportedException();
        }

        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            return null;
        }

        #endregion

        #region 导出题录操作
        /// <summary>
        /// Always writes a &lt;Type&gt; element, even for an unmatched type, and always ends with
        /// the field indent that Export depends on when it trims each record.
        /// </summary>
        private string Export_GetBibliographyType(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Type");
            }
            StringBuilder strResult = new StringBuilder();
            strResult.Append("<Type>");
            // Several enum members map to different export names: Journal becomes JournalArticle,
            // Conference becomes Proceeding, Degree becomes Thesis, Report becomes TechReport and
            // Collection becomes InCollection. The rest keep their own member names.
            switch (bibliography.Type)
            {
                case BibliographyType.General:
                    strResult.Append("General");
                    break;
                case BibliographyType.Book:
                    strResult.Append("Book");
                    break;
                case BibliographyType.Journal:
                    strResult.Append("JournalArticle");
                    break;
                case BibliographyType.Conference:
                    strResult.Append("Proceeding");
                    break;
                case BibliographyType.Degree:
                    strResult.Append("Thesis");
                    break;
                case BibliographyType.Newspaper:
                    strResult.Append("Newspaper");
                    break;
                case BibliographyType.Report:
                    strResult.Append("TechReport");
                    break;
                case BibliographyType.Standard:
                    strResult.Append("Standard");
                    break;
                case BibliographyType.Patent:
                    strResult.Append("Patent");
                    break;
                case BibliographyType.Collection:
                    strResult.Append("InCollection");
                    break;
                case BibliographyType.Archive:
                    strResult.Append("Archive");
                    break;
                case BibliographyType.Ancient:
                    strResult.Append("Ancient");
                    break;
                case BibliographyType.Reference:
                    strResult.Append("Reference");
                    break;
                case BibliographyType.Database:
                    strResult.Append("Database");
                    break;
                case BibliographyType.Software:
                    strResult.Append("Software");
                    break;
                case BibliographyType.EBulletin:
                    strResult.Append("EBulletin");
                    break;
                // A type not listed leaves the element empty, written as <Type></Type>.
                default:
                    break;
            }

            strResult.Append("</Type>");
            strResult.Append(this.secSpace);
            return strResult.ToString();
        }

        /// <summary>
        /// Writes a &lt;Language&gt; element holding the ISO 639-3 form of bibliography.Language.
        /// Nothing is written when the property is null or the conversion gives an empty string.
        /// </summary>
        private string Export_GetBibliographyLanguage(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Language");
            }
            StringBuilder strResult = new StringBuilder();
            if (bibliography.Language != null)
            {
                // An empty Language string comes back empty and is skipped. Any other value that
                // the lookup tool cannot map falls back to "chi" inside ConvertToISO_639_3, so it
                // is still written.
                string tempString = ConvertToISO_639_3(bibliography.Language);
                if (!string.IsNullOrEmpty(tempString))
                {
                    strResult.Append("<Language>");
                    strResult.Append(tempString);
                    strResult.Append("</Language>");
                    strResult.Append(this.secSpace);
                }
            }
            return strResult.ToString();
        }
         
        /// <summary>
        /// Wraps the title in Title/PrimaryTitle with one Info per language. The Lang attribute
        /// comes from the title text itself, not from bibliography.Language. An empty title
        /// produces no element at all, and a ForeignTitle on its own is never written.
        /// </summary>
        private string Export_GetBibliographyTitle(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Title");
            }
            StringBuilder strResult = new StringBuilder();
            string langValue = string.Empty;
            if (!string.IsNullOrEmpty(bibliography.Title))
            {
                strResult.Append("<Title>");
                strResult.Append(this.thiSpace);
                strResult.Append("<PrimaryTitle>");

                string foreignLanguageName = GetForeignLanguageType(bibliography.Language);
                // GetLangValueByStr only ever returns "chi" or "eng". The same value decides
                // whether the English variant below is added.
                langValue = GetLangValueByStr(bibliography.Title);
                strResult.Append(this.fouSpace);
                strResult.Append("<Info Lang=\"");
                strResult.Append(langValue);
                strResult.Append("\">");
                strResult.Append(CDataInnerTextProcess(bibliography.Title));
                strResult.Append("</Info>");

                //068-7[国际化]导出添加CDATA标识
                if (!string.IsNullOrEmpty(bibliography.ForeignTitle) && langValue == "chi")
                {
                    // ForeignTitle is added as an eng Info only when the primary title was classed
                    // chi. A title classed eng writes just the primary Info, even if ForeignTitle
                    // is set.
                    strResult.Append(this.fouSpace);
                    strResult.Append("<Info Lang=\"eng\">");
                    strResult.Append(CDataInnerTextProcess(bibliography.ForeignTitle));
                    strResult.Append("</Info>");
                }
                strResult.Append(this.thiSpace);
                strResult.Append("</PrimaryTitle>");
                strResult.Append(this.secSpace);
                strResult.Append("</Title>");
                strResult.Append(this.secSpace);
            }

            return strResult.ToString();
        }
        /// <summary>
        /// Writes one Author element per array entry, in array order, each holding the name parts,
        /// organization, IsOrganization flag and email. A null or empty array produces nothing.
        /// </summary>
        private string Export_GetBibliographyAuthors(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Bibliography.Authors");
            }
            StringBuilder strResult = new StringBuilder();

            //添加国际化xml标记
            if (bibliography.Authors != null && bibliography.Authors.Length > 0)
            {
                strResult.Append("<Authors>" + this.thiSpace);
                Author[] authors = bibliography.Authors;
                int index = 0;
                foreach (Author author in authors)
                {
                    // The deeper indent written here is the line start for FullName, so FullName
                    // adds no indent of its own. The later parts each begin with fouSpace.
                    strResult.Append("<Author>" + this.fouSpace);
                    // The part order inside Author is fixed: FullName, SurName, FirstName,
                    // MiddleName, Organization, IsOrganization, Email. Every part except
                    // IsOrganization is optional.
                    strResult.Append(this.GetAuthorFullName(bibliography, author));
                    strResult.Append(this.GetAuthorSurName(bibliography, author));
                    strResult.Append(this.GetAuthorFirstName(bibliography, author));
                    strResult.Append(this.GetAuthorMiddleName(bibliography, author));
                    strResult.Append(this.GetAuthorOrganization(bibliography, author));
                    strResult.Append(this.GetAuthorIsOrganization(bibliography, author));
                    strResult.Append(this.GetAuthorEmail(bibliography, author));

                    index++;
                    // The whitespace after </Author> depends on position. Before the next Author
                    // it is the six-space indent; after the last one it is the four-space indent,
                    // so </Authors> lines up with the other record fields. With three authors, the
                    // first two are followed by thiSpace and the third by secSpace.
                    string sFormat = index==authors.Length?this.secSpace:this.thiSpace;
                    strResult.Append(this.thiSpace + "</Author>" + sFormat);
                }

                strResult.Append("</Authors>");
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }

        /// <summary>
        /// Writes an Email element on its own line when the author has an email. The value is
        /// appended as is.
        /// </summary>
        private string GetAuthorEmail(Bibliography bibliography, Author author)
        {
            StringBuilder emailBuild = new StringBuilder();
            //取得作者Email
            if (!string.IsNullOrEmpty(author.Email))
            {
                //添加国际化XML标记

                emailBuild.Append(this.fouSpace);
                emailBuild.Append("<Email>");
                emailBuild.Append(author.Email);
                emailBuild.Append("</Email>");
            }
            return emailBuild.ToString();
        }

        /// <summary>
        /// Always writes IsOrganization, whatever its value, as the text that StringBuilder.Append
        /// produces for it.
        /// </summary>
        private string GetAuthorIsOrganization(Bibliography bibliography, Author author)
        {
            StringBuilder emailBuild = new StringBuilder();
            //取得作者是否是机构名

            //add 国际化XML标记

            emailBuild.Append(this.fouSpace);
            emailBuild.Append("<IsOrganization>");
            emailBuild.Append(author.IsOrganization);
            emailBuild.Append("</IsOrganization>");
            return emailBuild.ToString();
        }

        /// <summary>
        /// Organization gets a Lang attribute from its own text, and it has no English variant. The
        /// value goes through the same CDATA handling used for titles.
        /// </summary>
        private string GetAuthorOrganization(Bibliography bibliography, Author author)
        {
            StringBuilder emailBuild = new StringBuilder();
            //取得作者机构
             string authorLang = string.Empty;
             string foreignAuthorLang = string.Empty;
            if (!string.IsNullOrEmpty(author.Organization))
            {
                //添加国际化XML标记

                authorLang = GetLangValueByStr(author.Organization);
                emailBuild.Append(this.fouSpace);
                emailBuild.Append("<Organization>");
                emailBuild.Append(this.fifSpace);
                emailBuild.Append("<Info Lang=\"");
                emailBuild.Append(authorLang);
                emailBuild.Append("\">");
                emailBuild.Append(CDataInnerTextProcess(author.Organization));
                emailBuild.Append("</Info>");
                emailBuild.Append(this.fouSpace + "</Organization>");
            }
            return emailBuild.ToString();
        }

        /// <summary>
        /// Same layout as FirstName and SurName. MiddleName is written as an Info in the language
        /// classed from its own text, and Spell_MiddleName follows as an eng Info only when that
        /// class is chi.
        /// </summary>
        private string GetAuthorMiddleName(Bibliography bibliography, Author author)
        {
            StringBuilder emailBuild = new StringBuilder();
            string authorLang = string.Empty;
            //取得作者中间名

            //068-7[国际化]导出题录作者中间名


            if (!string.IsNullOrEmpty(author.MiddleName))
            {
                authorLang = GetLangValueByStr(author.MiddleName);
                emailBuild.Append(this.fouSpace);
                emailBuild.Append("<MiddleName>");
                emailBuild.Append(this.fifSpace);
                emailBuild.Append("<Info Lang=\"");
                emailBuild.Append(authorLang);
                emailBuild.Append("\">");
                emailBuild.Append(author.MiddleName + "</Info>");

                // Spell_MiddleName is dropped when the middle name is classed eng.
                if (!string.IsNullOrEmpty(author.Spell_MiddleName) && authorLang == "chi")
                {
                    emailBuild.Append(this.fifSpace);
                    emailBuild.Append("<Info Lang=\"eng\">");
                    emailBuild.Append(author.Spell_MiddleName);
                    emailBuild.Append("</Info>");
                }
                emailBuild.Append(this.fouSpace + "</MiddleName>");
            }
            return emailBuild.ToString();
        }

        /// <summary>
        /// Writes FirstName with its own Lang and, for a name classed chi, Spell_FirstName as the
        /// eng variant. An empty FirstName writes nothing, even if Spell_FirstName is set.
        /// </summary>
        private string GetAuthorFirstName(Bibliography bibliography, Author author)
        {
            StringBuilder emailBuild = new StringBuilder();
            string authorLang = string.Empty;
            //取得作者名
            //068-7[国际化]导出题录作者

            if (!string.IsNullOrEmpty(author.FirstName))
            {
                authorLang = GetLangValueByStr(author.FirstName);
                emailBuild.Append(this.fouSpace);
                emailBuild.Append("<FirstName>");
                emailBuild.Append(this.fifSpace);
                emailBuild.Append("<Info Lang=\"");
                emailBuild.Append(authorLang);
                emailBuild.Append("\">");
                emailBuild.Append(author.FirstName + "</Info>");

                if (!string.IsNullOrEmpty(author.Spell_FirstName) && authorLang == "chi")
                {
                    emailBuild.Append(this.fifSpace);
                    emailBuild.Append("<Info Lang=\"eng\">");
                    emailBuild.Append(author.Spell_FirstName);
                    emailBuild.Append("</Info>");
                }
                emailBuild.Append(this.fouSpace + "</FirstName>");
            }
            return emailBuild.ToString();
        }

        /// <summary>
        /// The element is named SurName but its text comes from author.LastName. Spell_LastName is
        /// added as the eng variant when LastName is classed chi.
        /// </summary>
        private String GetAuthorSurName(Bibliography bibliography, Author author)
        {
            StringBuilder emailBuild = new StringBuilder();
            string authorLang = string.Empty;
            //取得作者姓

            //068-7[国际化]导出题录作者
            if (!string.IsNullOrEmpty(author.LastName))
            {
                authorLang = GetLangValueByStr(author.LastName);
                emailBuild.Append(this.fouSpace);
                emailBuild.Append("<SurName>");
                emailBuild.Append(this.fifSpace);
                emailBuild.Append("<Info Lang=\"");
                emailBuild.Append(authorLang);
                emailBuild.Append("\">");
                emailBuild.Append(author.LastName);
                emailBuild.Append("</Info>");

                if (!string.IsNullOrEmpty(author.Spell_LastName) && authorLang == "chi")
                {
                    emailBuild.Append(this.fifSpace);
                    emailBuild.Append("<Info Lang=\"eng\">");
                    emailBuild.Append(author.Spell_LastName);
                    emailBuild.Append("</Info>");
                }
                emailBuild.Append(this.fouSpace);
                emailBuild.Append("</SurName>");
            }
            return emailBuild.ToString();
        }

        /// <summary>
        /// Returns FullName without a leading indent, because the caller already wrote one after
        /// &lt;Author&gt;. FullNameEn is added only after a FullName classed chi.
        /// </summary>
        private string GetAuthorFullName(Bibliography bibliography, Author author)
        {
            StringBuilder emailBuild = new StringBuilder();
            string authorLang = string.Empty;
            //取得全名

            //068-7[国际化]导出题录作者全名

            if (!string.IsNullOrEmpty(author.FullName))
            {
                emailBuild.Append("<FullName>");
                emailBuild.Append(this.fifSpace);
                emailBuild.Append("<Info Lang=\"");
                authorLang = GetLangValueByStr(author.FullName);
                emailBuild.Append(authorLang);
                emailBuild.Append("\">");
                emailBuild.Append(author.FullName);
                emailBuild.Append("</Info>");

                if (!string.IsNullOrEmpty(author.FullNameEn) && authorLang == "chi")
                {
                    emailBuild.Append(this.fifSpace);
                    emailBuild.Append("<Info Lang=\"eng\">");
                    emailBuild.Append(author.FullNameEn);
                    emailBuild.Append("</Info>");
                }
                emailBuild.Append(this.fouSpace);
                emailBuild.Append("</FullName>");
            }
            return emailBuild.ToString();
        }

        //068-7[国际化]判断中文，英文
        private string GetLangValueByStr(string str)
        {
            // Two-way classification: "chi" when AuthorNameProcess.IsChineseCharacters accepts the
            // text, otherwise "eng". No other code is ever returned, so any text that check
            // rejects is tagged eng.
            string authorLang = string.Empty;
            if (AuthorNameProcess.IsChineseCharacters(str))
            {
                authorLang = "chi";
            }
            else
            {
                authorLang = "eng";
            }
            return authorLang;
        }

        /// <summary>
        /// Writes all non-empty keywords as Info children of one Keywords element, each tagged by
        /// its own text, and then optionally the foreign keywords as eng Info children. Null or
        /// empty entries are skipped. A Keywords array whose entries are all empty still produces
        /// an empty Keywords element.
        /// </summary>
        private string Export_GetBibliographyKeyWords(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("KeyWords");
            }
            StringBuilder strResult = new StringBuilder();
            string authorLang = string.Empty;
            if (bibliography.Keywords != null && bibliography.Keywords.Length>0)
            {
                strResult.Append("<Keywords>");
                string foreignLanguageName = GetForeignLanguageType(bibliography.Language);
              
                foreach (string keyword in bibliography.Keywords)
                {
                    if (!string.IsNullOrEmpty(keyword))
                    {
                        //添加国际化xml标记
                        authorLang = GetLangValueByStr(keyword);
                        strResult.Append(thiSpace);
                        strResult.Append("<Info Lang=\"");
                        strResult.Append(authorLang);
                        strResult.Append("\">");
                        strResult.Append(CDataInnerTextProcess(keyword));
                        strResult.Append("</Info>");
                    }
                }

                // authorLang still holds the class of the last non-empty keyword, so the foreign
                // keywords depend only on that one. For example, keywords classed chi, chi, eng
                // leave authorLang as eng, and no foreign keyword is written. If every keyword was
                // empty, authorLang stays empty and the foreign list is skipped too.
                if (bibliography.ForeignKeywords != null && bibliography.ForeignKeywords.Length>0 && authorLang == "chi")
                {
                    foreach (string foreignKeyword in bibliography.ForeignKeywords)
                    {
                        if (!string.IsNullOrEmpty(foreignKeyword))
                        {
                            //068-7[国际化]导出CData标识
                            strResult.Append(thiSpace);
                            strResult.Append("<Info Lang=\"eng\">");
                            strResult.Append(CDataInnerTextProcess(foreignKeyword));
                            strResult.Append("</Info>");
                        }
                    }
                }

                // The closing tag goes on its own line at the field indent and is followed by the
                // field indent for the next element.
                strResult.Append(this.secSpace);
                strResult.Append("</Keywords>");
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Turns the free-text DutyPerson into a Contributors element.
        /// AuthorNameProcess.AuthorsDispost splits the string, and each resulting FullName becomes
        /// one Info child. No English variant is written here, and nothing is written when the
        /// split yields no authors.
        /// </summary>
        private string Export_GetBibliographySecondaryResponsibility(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("SecondaryResponsibility");
            }
            StringBuilder strResult = new StringBuilder();
            if (bibliography.DutyPerson != null && !string.IsNullOrEmpty(bibliography.DutyPerson))
            {
                Author[] authors = AuthorNameProcess.AuthorsDispost(bibliography.DutyPerson,default(Guid));

                if (authors.Length > 0)
                {
                    //068-7[国际化]导出添加责任者
                    string authorFullName = string.Empty;
                    string authorLang = string.Empty;
                    strResult.Append("<Contributors>");
                    strResult.Append(this.thiSpace);
                    int index = 0;
                    for (int i = 0; i < authors.Length; i++)
                    {
                        // Each contributor's Lang comes from its own FullName, so one Contributors
                        // element can mix chi and eng entries.
                        authorLang = GetLangValueByStr(authors[i].FullName);
                        authorFullName = CDataInnerTextProcess(authors[i].FullName);
                        strResult.Append("<Contributor>");
                        strResult.Append(this.fouSpace);
                        strResult.Append("<Info Lang=\"");
                        strResult.Append(authorLang);
                        strResult.Append("\">");
                        strResult.Append(authorFullName);
                        strResult.Append("</Info>");
                        strResult.Append(this.thiSpace);
                        strResult.Append("</Contributor>");
                        
                        index++;
                        // Same spacing rule as for authors: the six-space indent between
                        // contributors, and the four-space indent after the last one so
                        // </Contributors> sits at field depth.
                        string sFormat = (index==authors.Length)?(this.secSpace):(this.thiSpace);
                        strResult.Append(sFormat);
                    }
                    strResult.Append("</Contributors>");
                    strResult.Append(this.secSpace);                    
                }
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Writes the abstract as an Abstract element with a language-tagged Info. ForeignAbstract
        /// is appended as eng only when the abstract text is classed chi. An empty Abstract writes
        /// nothing, even if ForeignAbstract is set.
        /// </summary>
        private string Export_GetBibliographyAbstracts(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Abstract");
            }
            StringBuilder strResult = new StringBuilder();
            string authorLang = string.Empty;

            //068-7[国际化]添加Abstract节点
            if (!string.IsNullOrEmpty(bibliography.Abstract))
            {
                strResult.Append("<Abstract>");
                authorLang = GetLangValueByStr(bibliography.Abstract);
                strResult.Append(this.thiSpace);
                strResult.Append("<Info Lang=\"");
                strResult.Append(authorLang);
                strResult.Append("\">");
                strResult.Append(CDataInnerTextProcess(bibliography.Abstract));
                strResult.Append("</Info>");

                if (!string.IsNullOrEmpty(bibliography.ForeignAbstract) && authorLang == "chi")
                {
                    strResult.Append(this.thiSpace);
                    strResult.Append("<Info Lang=\"eng\">");
                    strResult.Append(CDataInnerTextProcess(bibliography.ForeignAbstract));
                    strResult.Append("</Info>");
                }
                strResult.Append(this.secSpace);
                strResult.Append("</Abstract>");
                strResult.Append(this.secSpace);
            }
            
            return strResult.ToString();
        }
        /// <summary>
        /// Writes the publication or source name as Media for six types, in four case groups with
        /// the same body: Journal; Newspaper; Conference and Degree; Archive and Ancient. Every
        /// other type gets no Media element.
        /// </summary>
        private string Export_GetBibliographyMedia(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Media");
            }
            StringBuilder strResult = new StringBuilder();
            string authorLang = string.Empty;
            switch (bibliography.Type)
            {
                case BibliographyType.Journal:
                    if (!string.IsNullOrEmpty(bibliography.Media) || !string.IsNullOrEmpty(bibliography.MediaEn))
                    {
                        strResult.Append("<Media>");
                        // MediaEn follows Media only when Media is classed chi, the same rule as
                        // for titles.
                        if (!string.IsNullOrEmpty(bibliography.Media))
                        {
                            authorLang = GetLangValueByStr(bibliography.Media);
                            strResult.Append(this.thiSpace);
                            strResult.Append("<Info Lang=\"");
                            strResult.Append(authorLang);
                            strResult.Append("\">");
                            strResult.Append(CDataInnerTextProcess(bibliography.Media));
                            strResult.Append("</Info>");

                            if (!string.IsNullOrEmpty(bibliography.MediaEn) && authorLang =="chi")
                            {
                                strResult.Append(this.thiSpace);
                                strResult.Append("<Info Lang=\"");
                                strResult.Append("eng");
                                strResult.Append("\">");
                                //007-07068[国际化] 导出添加英文期刊
                                strResult.Append(CDataInnerTextProcess(bibliography.MediaEn));                          
                                strResult.Append("</Info>");

                            }
                        }
                        //068-7[国际化] 导出期刊（杂志）节点判断
                        strResult.Append(this.secSpace);
                        strResult.Append("</Media>");
                        strResult.Append(this.secSpace);
                    }
                    break;
                case BibliographyType.Newspaper:
                    //068-7国际化导出报纸节点
                    if (!string.IsNullOrEmpty(bibliography.Media) || !string.IsNullOrEmpty(bibliography.MediaEn))
                    {
                        strResult.Append("<Media>");
                        if (!string.IsNullOrEmpty(bibliography.Media))
                        {
                            authorLang = GetLangValueByStr(bibliography.Media);
                            strResult.Append(this.thiSpace);
                            strResult.Append("<Info Lang=\"");
                            strResult.Append(authorLang);
                            strResult.Append("\">");
                            strResult.Append(CDataInnerTextProcess(bibliography.Media));
                            strResult.Append("</Info>");
                            
                            if (!string.IsNullOrEmpty(bibliography.MediaEn) && authorLang == "chi")
                            {
                                strResult.Append(this.thiSpace);
                                strResult.Append("<Info Lang=\"");
                                strResult.Append("eng");
                                strResult.Append("\">");
                                //007-07068[国际化] 导出添加英文期刊
                                strResult.Append(CDataInnerTextProcess(bibliography.MediaEn));
                                strResult.Append("</Info>");                               
                            }

                        }
                        //068-7[国际化] 导出期刊（杂志）节点判断
                        strResult.Append(this.secSpace);
                        strResult.Append("</Media>");
                        strResult.Append(this.secSpace);
                    }
                    break;
                // Conference and Degree share this case. Its body repeats the Journal case, so a
                // change to how Media is written must be made in all four groups.
                case BibliographyType.Conference:
                case BibliographyType.Degree:
                    //068-7国际化导出论文节点报纸节点
                    if (!string.IsNullOrEmpty(bibliography.Media) || !string.IsNullOrEmpty(bibliography.MediaEn))
                    {
                        strResult.Append("<Media>");
                        if (!string.IsNullOrEmpty(bibliography.Media))
                        {
                            authorLang = GetLangValueByStr(bibliography.Media);
                            strResult.Append(this.thiSpace);
                            strResult.Append("<Info Lang=\"");
                            strResult.Append(authorLang);
                            strResult.Append("\">");
                            strResult.Append(CDataInnerTextProcess(bibliography.Media));
                            strResult.Append("</Info>");

                            if (!string.IsNullOrEmpty(bibliography.MediaEn) && authorLang == "chi")
                            {
                                strResult.Append(this.thiSpace);
                                strResult.Append("<Info Lang=\"");
                                strResult.Append("eng");
                                strResult.Append("\">");

                                strResult.Append(CDataInnerTextProcess(bibliography.MediaEn));
                                strResult.Append("</Info>");
                            }

                        }
                        //068-7[国际化] 导出期刊（杂志）节点判断
                        strResult.Append(this.secSpace);
                        strResult.Append("</Media>");
                        strResult.Append(this.secSpace);
                    }
                    break;
                case BibliographyType.Archive:
                case BibliographyType.Ancient:
                    //068-7[国际化] 导出学报（学刊）节点
                    if (!string.IsNullOrEmpty(bibliography.Media) || !string.IsNullOrEmpty(bibliography.MediaEn))
                    {
                        strResult.Append("<Media>");
                        if (!string.IsNullOrEmpty(bibliography.Media))
                        {
                            authorLang = GetLangValueByStr(bibliography.Media);
                            strResult.Append(this.thiSpace);
                            strResult.Append("<Info Lang=\"");
                            strResult.Append(authorLang);
                            strResult.Append("\">");
                            strResult.Append(CDataInnerTextProcess(bibliography.Media));
                            strResult.Append("</Info>");

                            if (!string.IsNullOrEmpty(bibliography.MediaEn) && authorLang == "chi")
                            {
                                strResult.Append(this.thiSpace);
                                strResult.Append("<Info Lang=\"");
                                strResult.Append("eng");
                                strResult.Append("\">");

                                strResult.Append(CDataInnerTextProcess(bibliography.MediaEn));
                                strResult.Append("</Info>");
                            }

                        }
                        //068-7[国际化] 导出期刊（杂志）节点判断
                        strResult.Append(this.secSpace);
                        strResult.Append("</Media>");
                        strResult.Append(this.secSpace);
                    }
                    break;
                default:
                    break;
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Country is written for any type when it is non-empty.
        /// </summary>
        private string Export_GetBibliographyCountry(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Country");
            }
            StringBuilder strResult = new StringBuilder();

            if (!string.IsNullOrEmpty(bibliography.Country))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Country",bibliography.Country));
                strResult.Append(this.secSpace);
            }

            return strResult.ToString();
        }
        /// <summary>
        /// Written under the element name Medium whenever MediaType's ToString text is non-empty.
        /// </summary>
        private string Export_GetBibliographyMediaType(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Medium");
            }
            StringBuilder strResult = new StringBuilder();
            if (!string.IsNullOrEmpty(bibliography.MediaType.ToString()))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Medium", bibliography.MediaType.ToString()));
                strResult.Append(this.secSpace);
            }

            return strResult.ToString();
        }
        /// <summary>
        /// For patents, the Media property holds the patent type. It is written here as PatentType,
        /// while Export_GetBibliographyMedia writes nothing for Patent.
        /// </summary>
        private string Export_GetBibliographyPatentType(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("PatentType");
            }
            StringBuilder strResult = new StringBuilder();
            //068-7 适合国际化导出专利类型
            if (bibliography.Type == BibliographyType.Patent && !string.IsNullOrEmpty(bibliography.Media))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("PatentType", bibliography.Media));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Chooses the source of Code by type: ISSN for Book, Journal, Patent and Software; Media
        /// for Report and Standard; Volume for Archive. Other types write no Code, and an empty
        /// source property skips the element.
        /// </summary>
        private string Export_GetBibliographyCode(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Code");
            }
            StringBuilder strResult = new StringBuilder();
            switch (bibliography.Type)
            {
                case BibliographyType.Book:
                    if (!string.IsNullOrEmpty(bibliography.ISSN))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Code", bibliography.ISSN));
                        strResult.Append(this.secSpace);
                    }
                    break;
                case BibliographyType.Journal:
                    if (!string.IsNullOrEmpty(bibliography.ISSN))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Code", bibliography.ISSN));
                        strResult.Append(this.secSpace);
                    }
                    break;
                case BibliographyType.Patent:
                    if (!string.IsNullOrEmpty(bibliography.ISSN))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Code", bibliography.ISSN));
                        strResult.Append(this.secSpace);
                    }
                    break;
                case BibliographyType.Report:
                case BibliographyType.Standard:
                    if (!string.IsNullOrEmpty(bibliography.Media))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Code",bibliography.Media));
                        strResult.Append(this.secSpace);
                    }
                    break;
                case BibliographyType.Software:
                   if (!string.IsNullOrEmpty(bibliography.ISSN))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Code", bibliography.ISSN));
                        strResult.Append(this.secSpace);
                    }
                    break;
                // For archives, Volume serves as the code. Export_GetBibliographyVolume writes
                // Volume only for journals, so an archive's Volume appears once, as Code.
                case BibliographyType.Archive:
                    if (!string.IsNullOrEmpty(bibliography.Volume))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Code", bibliography.Volume));
                        strResult.Append(this.secSpace);
                    }
                    break;
                default:
                    break;
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Writes Year only when it has a value other than 0.
        /// </summary>
        private string Export_GetBibliographyYear(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Year");
            }
            StringBuilder strResult = new StringBuilder();
            int? year = bibliography.Year;

            //题录年份为0000时，不导出
            if (!string.IsNullOrEmpty(year.ToString()))
            {
                // A null Year turns into an empty string through ToString and is skipped by the
                // check above. Here a stored 0 is skipped as well, while any other number, say 12,
                // becomes <Year>12</Year>.
                int? yearFormat = bibliography.Year;
                if (yearFormat != 0)
                {
                    strResult.Append(this.GetXMLNodeByNameAndValue("Year", bibliography.Year.ToString()));
                    strResult.Append(this.secSpace);
                }
            }

            return strResult.ToString();
        }

        /// <summary>
        /// Volume is written only for journals.
        /// </summary>
        private string Export_GetBibliographyVolume(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Volume");
            }
            StringBuilder strResult = new StringBuilder();
              //068-7 国际化导出卷
            if (bibliography.Type == BibliographyType.Journal && !string.IsNullOrEmpty(bibliography.Volume))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Volume", bibliography.Volume));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Issue is written only for journals. For conferences the same property is written as
        /// ConferencePlace instead.
        /// </summary>
        private string Export_GetBibliographyIssue(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Issue");
            }
            StringBuilder strResult = new StringBuilder();
            //068-7 国际化导出期刊
            if (bibliography.Type == BibliographyType.Journal && !string.IsNullOrEmpty(bibliography.Issue))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Issue", bibliography.Issue));
                strResult.Append(this.secSpace);
            }

            return strResult.ToString();
        }
        /// <summary>
        /// DOI is written for any type when it is non-empty.
        /// </summary>
        private string Export_GetBibliographyDOI(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("DOI");
            }
            StringBuilder strResult = new StringBuilder();
            //068-7国际化导出DOI
            if (!string.IsNullOrEmpty(bibliography.DOI))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("DOI", bibliography.DOI));
                strResult.Append(this.secSpace);
            }

            return strResult.ToString();
        }
        /// <summary>
        /// Version is written for any type except Ancient, Archive, Database and EBulletin,
        /// whenever it has a value, including 0.
        /// </summary>
        private string Export_GetBibliographyVersion(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Version");
            }
            StringBuilder strResult = new StringBuilder();
            if ((bibliography.Type != BibliographyType.Ancient)
                && (bibliography.Type != BibliographyType.Archive)
                && (bibliography.Type != BibliographyType.Database )
                && (bibliography.Type != BibliographyType.EBulletin))
            {
                int? version = bibliography.Version;

                if (version.HasValue)
                {
                    strResult.Append(this.GetXMLNodeByNameAndValue("Version", bibliography.Version.ToString()));
                    strResult.Append(this.secSpace);
                }
            }


            return strResult.ToString();
        }
        /// <summary>
        /// PageScope is skipped for Database, Software and EBulletin, and written for other types
        /// when it is non-empty.
        /// </summary>
        private string Export_GetBibliographyPageScope(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("PageScope");
            }
            StringBuilder strResult = new StringBuilder();
            //确保以下类型题录导出时，不导出PageScope标签节点
            if ( (bibliography.Type != BibliographyType.Database) 
                && (bibliography.Type != BibliographyType.Software)
                 &&(bibliography.Type != BibliographyType.EBulletin))
            {
                if (!string.IsNullOrEmpty(bibliography.PageScope))
                {
                    strResult.Append(this.GetXMLNodeByNameAndValue("PageScope", bibliography.PageScope));
                    strResult.Append(this.secSpace);
                }
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Press is written as Publisher only for the eight listed types. Place uses the same list,
        /// so the two stay aligned only if both switches are changed together.
        /// </summary>
        private string Export_GetBibliographyPublisher(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Publisher");
            }
            StringBuilder strResult = new StringBuilder();
            //068-7 国际化导出出版社
            switch (bibliography.Type)
            {
                case BibliographyType.General:
                case BibliographyType.Book:
                case BibliographyType.Conference:
                case BibliographyType.Report:
                case BibliographyType.Standard:
                case BibliographyType.Patent:
                case BibliographyType.Collection:
                case BibliographyType.Reference://NF6增加导出“参考文献”
                    if (!string.IsNullOrEmpty(bibliography.Press))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Publisher", bibliography.Press));
                        strResult.Append(this.secSpace);
                    }
                    break;
                default:
                    break;
            }
            return strResult.ToString();
        }

        /// <summary>
        /// CLC is written for any type when it is non-empty.
        /// </summary>
        private string Export_GetBibliographyClcs(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("CLC");
            }
            StringBuilder strResult = new StringBuilder();
            if (!string.IsNullOrEmpty(bibliography.CLC))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("CLC", bibliography.CLC));
                strResult.Append(this.secSpace);
            }

            return strResult.ToString();
        }
        /// <summary>
        /// Place follows the same type list as Publisher.
        /// </summary>
        private string Export_GetBibliographyPlace(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Place");
            }
            StringBuilder strResult = new StringBuilder();
            switch (bibliography.Type)
            {
                case BibliographyType.General:
                case BibliographyType.Book:
                case BibliographyType.Conference:
                case BibliographyType.Report:
                case BibliographyType.Standard:
                case BibliographyType.Patent:
                case BibliographyType.Collection:
                case BibliographyType.Reference://NF6增加导出“参考文献”
                    //068-7 国际化导出出版地
                    if (!string.IsNullOrEmpty(bibliography.Place))
                    {
                        strResult.Append(this.GetXMLNodeByNameAndValue("Place", bibliography.Place));
                        strResult.Append(this.secSpace);
                    }
                    break;
                default:
                    break;
            }
            return strResult.ToString();
        }
        /// <summary>
        /// The References text is written for any type and gets the same CDATA handling as the
        /// other text elements.
        /// </summary>
        private string Export_GetBibliographyReferences(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("References");
            }
            StringBuilder strResult = new StringBuilder();
            if (!string.IsNullOrEmpty(bibliography.References))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("References", bibliography.References));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }


        /// <summary>
        /// For conferences, the Issue property carries the meeting place and is written as
        /// ConferencePlace. Other types never write this element.
        /// </summary>
        private string Export_GetBibliographyConferencePlace(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("ConferencePlace");
            }
            StringBuilder strResult = new StringBuilder();
             //068-7 国际化导出会议地点
            if (bibliography.Type == BibliographyType.Conference && !string.IsNullOrEmpty(bibliography.Issue))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("ConferencePlace", bibliography.Issue));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Url is written for any type when it is non-empty, with the shared CDATA handling.
        /// </summary>
        private string Export_GetBibliographyUrl(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Url");
            }
            StringBuilder strResult = new StringBuilder();

            if (!string.IsNullOrEmpty(bibliography.Url))
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Url", bibliography.Url));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// PageCount, Words, Pictures and Tables follow one rule: they are written whenever the
        /// nullable value is present, so 0 is exported, for example as
        /// &lt;PageCount&gt;0&lt;/PageCount&gt;.
        /// </summary>
        private string Export_GetBibliographyPageCount(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("PageCount");
            }
            StringBuilder strResult = new StringBuilder();
            int? pages = bibliography.PageCount;

            if (pages.HasValue)
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("PageCount", bibliography.PageCount.ToString()));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        private string Export_GetBibliographyWords(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Words");
            }
            StringBuilder strResult = new StringBuilder();
            int? words = bibliography.Words;
            if (words.HasValue)
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Words", bibliography.Words.ToString()));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        private string Export_GetBibliographyPictures(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Pictures");
            }
            StringBuilder strResult = new StringBuilder();
            int? pictures =  bibliography.Pictures;
            if (pictures.HasValue)
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Pictures", bibliography.Pictures.ToString()));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        private string Export_GetBibliographyTables(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("Tables");
            }
            StringBuilder strResult = new StringBuilder();
            int? table = bibliography.Tables;
            if (table.HasValue)
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("Tables", bibliography.Tables.ToString()));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Unlike the page, word, picture and table counts, ReferenceCount is left out when it is
        /// 0.
        /// </summary>
        private string Export_GetBibliographyReferenceCount(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("ReferenceCount");
            }
            StringBuilder strResult = new StringBuilder();
            if (bibliography.ReferenceCount != 0)
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("ReferenceCount", bibliography.ReferenceCount.ToString()));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// PrintDate is written for the eleven listed types. Conference is not among them because
        /// its PrintDate is written as ConferenceDate. Archive, Database, Software and EBulletin
        /// get no print date.
        /// </summary>
        private string Export_GetBibliographyPrintDate(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("PrintDate");
            }
            StringBuilder strResult = new StringBuilder();
            //068-7 国际化导出打印日期

            switch (bibliography.Type)
            {
                case BibliographyType.General:
                case BibliographyType.Book:
                case BibliographyType.Journal:
                case BibliographyType.Degree:
                case BibliographyType.Newspaper:
                case BibliographyType.Report:
                case BibliographyType.Standard:
                case BibliographyType.Patent:
                case BibliographyType.Collection:
                case BibliographyType.Ancient:
                case BibliographyType.Reference://NF6增加导出“参考文献”
                   DateTime? printDate =  bibliography.PrintDate;
                    if (printDate.HasValue)
                    {
                        // DateTime? ToString formats the value with the current culture's general
                        // date and time pattern, so the exported text differs between machines
                        // with different regional settings.
                        strResult.Append(this.GetXMLNodeByNameAndValue("PrintDate", bibliography.PrintDate.ToString()));
                        strResult.Append(this.secSpace);
                    }
                    break;
                default:
                    break;
            }
            return strResult.ToString();
        }
        /// <summary>
        /// ModifyDate is written for any type when ModifiedDate has a value, using the same
        /// culture-dependent date text.
        /// </summary>
        private string Export_GetBibliographyModifyDate(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("ModifyDate");
            }
            StringBuilder strResult = new StringBuilder();
            DateTime? modifiedDate = bibliography.ModifiedDate;
            if (modifiedDate.HasValue)
            {
                strResult.Append(this.GetXMLNodeByNameAndValue("ModifyDate", bibliography.ModifiedDate.ToString()));
                strResult.Append(this.secSpace);
            }
            return strResult.ToString();
        }
        /// <summary>
        /// Conference records write their PrintDate under the name ConferenceDate.
        /// </summary>
        private string Export_GetBibliographyConferenceDate(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("ConferenceDate");
            }
            StringBuilder strResult = new StringBuilder();
            if (bibliography.Type == BibliographyType.Conference)
            {
                DateTime? confDate = bibliography.PrintDate;
                if (confDate.HasValue)
                {
                    strResult.Append(this.GetXMLNodeByNameAndValue("ConferenceDate", bibliography.PrintDate.ToString()));
                    strResult.Append(this.secSpace);
                }
            }
            return strResult.ToString();
        }
        /// <summary>
        /// AccessedDate is written only for EBulletin records, as AccessDate.
        /// </summary>
        private string Export_GetBibliographyAccessDate(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("AccessDate");
            }
            StringBuilder strResult = new StringBuilder();
            if (bibliography.Type == BibliographyType.EBulletin)
            {
                DateTime? AccessedDate = bibliography.AccessedDate;
                if (AccessedDate.HasValue)
                {
                    strResult.Append(this.GetXMLNodeByNameAndValue("AccessDate", bibliography.AccessedDate.ToString()));
                    strResult.Append(this.secSpace);
                }
            }
            return strResult.ToString();
        }
        #endregion

        /// <summary>
        /// Returns the value of the attribute whose name matches attributeName, ignoring case,
        /// either converted to an ISO 639-3 code or trimmed. With no match it returns an empty
        /// string. The loop does not stop at the first match, so if names differing only in case
        /// both matched, the last one would win.
        /// </summary>
        private string GetAttributeByXmlNode(XmlNode xmlNode, string attributeName,bool isISOConvert)
        {
            string tempString = string.Empty;

            XmlAttributeCollection atts = xmlNode.Attributes;
            foreach (XmlAttribute item in atts)
            {
                if (item.Name.ToLower() == attributeName.ToLower())
                {
                    // The ISO branch passes the raw value without trimming, so any surrounding
                    // spaces reach the lookup tool.
                    if (isISOConvert)
                    {
                        tempString = ConvertToISO_639_3(item.Value);                       
                    }
                    else
                    {
                        tempString = item.Value.Trim();
                    }
                }
            }

            return tempString;
        }

        /// <summary>
        /// Builds a new Bibliography from the child nodes named xmlNodeName (compared ignoring
        /// case) and fills only Title and Abstract. A node whose Lang matches languageName, or that
        /// has no Lang, fills the primary property; any other Lang fills ForeignTitle or
        /// ForeignAbstract. Later matching nodes overwrite earlier ones, and node names other than
        /// title or abstract leave the result empty.
        /// </summary>
        private Bibliography GetBibliographyDetailXmlNode(XmlNodeList xmlNodeList, string languageName, string xmlNodeName)
        {
            Bibliography bibliography = new Bibliography();
            foreach (XmlNode item in xmlNodeList)
            {
                if (item.Name.ToLower() == xmlNodeName.ToLower())
                {
                    // Lang goes through ConvertToISO_639_3, so a code the tool cannot map becomes
                    // chi. When languageName is chi, such a node therefore counts as primary.
                    string currLanguageName = GetAttributeByXmlNode(item, "Lang", true);
                    if (string.IsNullOrEmpty(currLanguageName))
                    {
                        currLanguageName = languageName;
                    }

                    string tempString = item.InnerText.Trim();

                    // Example: with languageName chi, a Title node whose Lang converts to chi sets
                    // Title, and one whose Lang converts to anything else sets ForeignTitle.
                    if (currLanguageName == languageName)
                    {
                        switch (xmlNodeName.ToLower())
                        {
                            case "title":
                                bibliography.Title = tempString;
                                break;
                            case "abstract":
                                bibliography.Abstract = tempString;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (xmlNodeName.ToLower())
                        {
                            case "title":
                                bibliography.ForeignTitle = tempString;
                                break;
                            case "abstract":
                                bibliography.ForeignAbstract = tempString;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return bibliography;
        }

        /// <summary>
        /// Maps a language keyword to its ISO 639-3 code through GBXISOTool. Empty input gives an
        /// empty string, and any value the tool reports it cannot map gives chi.
        /// </summary>
        private string ConvertToISO_639_3(string value)
        {
            string tempString = string.Empty;

            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            //语种关键字映ISO-639-3映射关系
            if(!GBXISOTool.ConvertToISO_639_3(value, out tempString))
            {
                tempString = "chi";
            }

            return tempString;
        }

        /// <summary>
        /// Returns the other language of the chi/eng pair: chi or zh-CHS give eng, any other
        /// non-empty name gives chi, and null or empty gives an empty string. So eng, fra and jpn
        /// all give chi.
        /// </summary>
        private string GetForeignLanguageType(string LanguageName)
        {
            if (string.IsNullOrEmpty(LanguageName))
            {
                return string.Empty;
            }
            string resultValue = string.Empty;
            if (LanguageName == "chi" || LanguageName == "zh-CHS")
            {
                resultValue = "eng";
            }
            else
            {
                resultValue = "chi";
            }
            return resultValue;
        }

        /// <summary>
        /// Returns &lt;name&gt;text&lt;/name&gt; with the text passed through
        /// CDataInnerTextProcess, or an empty string when either argument is null or empty. Callers
        /// add the trailing indent themselves. For example, ("Year", "12") gives
        /// &lt;Year&gt;12&lt;/Year&gt; when no special character is reported.
        /// </summary>
        private string GetXMLNodeByNameAndValue(string nodeName, string innerText)
        {
            StringBuilder strResult = new StringBuilder();
            if (!string.IsNullOrEmpty(nodeName) && !string.IsNullOrEmpty(innerText))
            {
                //测试是否满足 XMLTestVSNF5(AST)：#22007 一期导出题录节点值中包含“<” 符号，XML确保该符书按照文本内容导出。
                //1 判断是否包含XML特殊字符
                //2 使用CDATA标签内容

                string xmlProcessInnerText = CDataInnerTextProcess(innerText);

                strResult.Append("<");
                strResult.Append(nodeName);
                strResult.Append(">");
                strResult.Append(xmlProcessInnerText);
                strResult.Append("</");
                strResult.Append( nodeName);
                strResult.Append(">");
            }
            return strResult.ToString();
        }

        /// <summary>
        /// 处理XML中特殊字符
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string ProcessSpecialChar(string content)
        {
            // Decodes the five predefined XML entity references back into plain characters. Null
            // or empty input returns an empty string.
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }
            // "&amp;" is replaced first, so a double-escaped "&amp;lt;" ends up as "<" after the
            // next step, not as "&lt;".
            content = content.Replace("&amp;", "&");
            content = content.Replace("&lt;", "<");
            content = content.Replace("&gt;", ">");
            content = content.Replace("&apos;", "'");
            content = content.Replace("&quot;", "\"");

            return content;
        }

        /// <summary>
        /// 节点Value数据处理（用CDATA处理XML中特殊字符和XML标签语法）
        /// </summary>
        /// <param name="innerText"></param>
        /// <returns></returns>
        private string CDataInnerTextProcess(string innerText)
        {
            //XML编码处理
            StringBuilder strResult = new StringBuilder();
            // When FilterXmlSpecialCharTools reports an XML special character, the whole text is
            // wrapped in one CDATA section, so characters such as < stay literal text without
            // entity escaping. Other text is returned unchanged. If the tool reports one in "a <
            // b", the result is <![CDATA[a < b]]>.
            if(FilterXmlSpecialCharTools.IsExistsXmlSpecialChar(innerText))
            {
                strResult.Append("<![CDATA[");
                strResult.Append(innerText);
                strResult.Append("]]>");

            }else
            {
                strResult.Append(innerText);
            }
            return strResult.ToString();
        }


        /// <summary>
        /// CNKI 题录作者导出CNKI处理
        /// </summary>
        /// <param name="author">Author对象</param>
        /// <returns>Author[]对象</returns>
        private Author[] AuthorProcessCNKI(Author author,Guid bibliographyid)
        {
            // Splits one author's FullName into several Author objects and hands out that author's
            // semicolon-separated organizations by position. Returns null when FullName is empty,
            // and otherwise whatever AuthorsDispost returns for the name.
            if (string.IsNullOrEmpty(author.FullName))
            {
                return null;
            }

            // A null Organization becomes an empty array, so no author receives an organization.
            // Split keeps empty pieces, so "A;;B" yields three entries with an empty middle one.
            string[] perorgArray =(author.Organization!=null)?(author.Organization.Split(';')) : new string[]{};
            Author[] arrayAuthor = AuthorNameProcess.AuthorsDispost(author.FullName,bibliographyid);


            if (arrayAuthor != null && arrayAuthor.Length > 0 )
            {
                for (int i = 0; i < arrayAuthor.Length; i++)
                {
                    /*如果推导出的匹配数超于题录作者机构匹配数，则以题录中作者机构数为准
                    如果题录作者机构匹配数超于推导出的匹配数，则截取作者机构匹配数组个数为推导出的数组长度*/
                    if (i < perorgArray.Length)
                    {
                        // Organizations pair with authors by index, and extra items on either side
                        // are ignored. Three authors with "A;B" give A to the first and B to the
                        // second and leave the third untouched; one author with "A;B;C" takes only
                        // A.
                        Author temp = arrayAuthor[i];
                        temp.Organization = perorgArray[i];
                    }
                }
            }

            return arrayAuthor;
        }
    }
}
