/*
 * Several subclasses of ImportEndNoteXMLBib map one EndNote XML record node onto bibliography
 * fields for particular reference types. Most of their string properties run an XPath below that
 * record on first access and cache the text, using an empty string when the node is absent.
 * ProQuest reads the first worksheet of an Excel file through the Jet OLE DB provider and builds
 * one Bibliography per data row from fixed column positions. Import calls LoadDataFromExcel first
 * and then calls AuthorFullName_Ext on each Author split out of a row. The text extractor and
 * export members of ProQuest throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
namespace EvleVo.KMS.Clients.ImportOrExport
{
    using global::EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using Ixririo.EvleVo.Resources;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Maps the Ancient type. Media comes from the publisher element, and DutyPerson joins every
    /// secondary author into one string.
    /// </summary>
    public class ImportEndNoteXMLBib_Ancient_Text : ImportEndNoteXMLBib
    {
        /// <summary>
        /// The record element that every getter queries. It is assigned only when the constructor
        /// receives a non-null node.
        /// </summary>
        private XmlNode xmlNode;

        /// <summary>
        /// Lazy caches: null means the value has not been read yet. After the first read each holds
        /// text or an empty string, so the XPath runs at most once per instance.
        /// </summary>
        private string media;
        private string dutyPerson;

        public ImportEndNoteXMLBib_Ancient_Text(XmlNode xmlNode)
            : base(xmlNode)
        {
            if (xmlNode != null)
            {
                this.xmlNode = xmlNode;
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public override BibliographyType Type
        {
            get
            {
                return BibliographyType.Ancient;
            }
        }
        /// <summary>
        /// 馆藏地
        /// </summary>
        public override string Media
        {
            get
            {
                // The cached value is filled on the first call. A missing publisher element caches
                // an empty string, so later calls skip the lookup.
                if (this.media == null)
                {
                    XmlNode node = xmlNode.SelectSingleNode("child::publisher/style");
                    if (node != null)
                    {
                        this.media = node.InnerText;
                    }
                    else
                    {
                        this.media = string.Empty;
                    }
                }
                return this.media;
            }
        }

        /// <summary>
        /// 责任人
        /// </summary>
        public override string DutyPerson
        {
            get
            {
                if (this.dutyPerson == null)
                {
                    // Each author text is followed by ';'. For "A" and "B" the loop builds "A;B;",
                    // and Trim(';') then strips leading and trailing semicolons to give "A;B".
                    // When there are no secondary authors the result is an empty string.
                    string dutyPersonTmp = string.Empty;
                    XmlNodeList nodeList = xmlNode.SelectNodes("child::contributors/secondary-authors/author/style");
                    foreach (XmlNode node in nodeList)
                    {
                        dutyPersonTmp += node.InnerText + ";";
                    }
                    this.dutyPerson = dutyPersonTmp.Trim(';');
                }
                return this.dutyPerson;
            }
        }
    }
}
namespace EvleVo.KMS.Clients.ImportOrExport
{
    using global::EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using Ixririo.EvleVo.Resources;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Maps the Dictionary type. Its only type-specific field is Press, read from the publisher
    /// element.
    /// </summary>
    public class ImportEndNoteXMLBib_Dictionary : ImportEndNoteXMLBib
    {
        private XmlNode xmlNode;
        /// <summary>
        /// Null until Press is first read, then the publisher text or an empty string.
        /// </summary>
        private string press;

        public ImportEndNoteXMLBib_Dictionary(XmlNode xmlNode)
            : base(xmlNode)
        {
            if (xmlNode != null)
            {
                this.xmlNode = xmlNode;
            }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public override BibliographyType Type
        {
            get
            {
                return BibliographyType.Dictionary;
            }
        }
        /// <summary>
        /// 出版商
        /// </summary>
        public override string Press
        {
            get
            {
                if (this.press == null)
                {
                    XmlNode node = xmlNode.SelectSingleNode("child::publisher/style");
                    if (node != null)
                    {
                        this.press = node.InnerText;
                    }
                    else
                    {
                        this.press = string.Empty;
                    }
                }
                return this.press;
            }
        }
    }
}
namespace EvleVo.KMS.Clients.ImportOrExport
{
    using global::EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using Ixririo.EvleVo.Resources;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Maps the Software type. Press, ISSN, DutyPerson and PublishDate are read from the record and
    /// cached on first access.
    /// </summary>
    public class ImportEndNoteXMLBib_Computer_Program : ImportEndNoteXMLBib
    {
        private XmlNode xmlNode;

        private string press;
        private string issn;
        private string dutyPerson;
        /// <summary>
        /// Stays null until PublishDate is first read. From then on it always holds a value, even
        /// when parsing failed.
        /// </summary>
        private DateTime? publishDate = null;

        public ImportEndNoteXMLBib_Computer_Program(XmlNode xmlNode)
            : base(xmlNode)
        {
            if (xmlNode != null)
            {
                this.xmlNode = xmlNode;
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public override BibliographyType Type
        {
            get
            {
                return BibliographyType.Software;
            }
        }
        /// <summary>
        /// 出版商
        /// </summary>
        public override string Press
        {
            get
            {
                if (this.press == null)
                {
                    XmlNode node = xmlNode.SelectSingleNode("child::publisher/style");
                    if (node != null)
                    {
                        this.press = node.InnerText;
                    }
                    else
                    {
                        this.press = string.Empty;
                    }
                }
                return this.press;
            }
        }
        /// <summary>
        /// ISSN
        /// </summary>
        public override string ISSN
        {
            get
            {
                if (this.issn == null)
                {
                    // ISSN is taken from the number element of the record.
                    XmlNode node = xmlNode.SelectSingleNode("child::number/style");
                    if (node != null)
                    {
                        issn = node.InnerText;
                    }
                    else
                    {
                        this.issn = string.Empty;
                    }
                }
                return this.issn;
            }
        }
        /// <summary>
        /// 责任人
        /// </summary>
        public override string DutyPerson
        {
            get
            {
                if (this.dutyPerson == null)
                {
                    // DutyPerson queries the same publisher/style path as Press, so for this type
                    // both properties return the same text.
                    XmlNode node = xmlNode.SelectSingleNode("child::publisher/style");
                    if (node != null)
                    {
                        this.dutyPerson = node.InnerText;
                    }
                    else
                    {
                        this.dutyPerson = string.Empty;
                    }
                }
                return this.dutyPerson;
            }
        }
        /// <summary>
        /// 出版日期
        /// </summary>
        public override DateTime? PublishDate
        {
            get
            {
                if (this.publishDate == null)
                {
                    // Only the first pub-dates/style node is read. Its text is trimmed before
                    // parsing.
                    XmlNode node = xmlNode.SelectSingleNode("child::dates/pub-dates/style");
                    if (node != null)
                    {
                        DateTime dateTmp = new DateTime();
                        // The result of TryParse is ignored. On failure the out value is
                        // default(DateTime), which is DateTime.MinValue, and that is cached in
                        // place of null.
                        DateTime.TryParse(node.InnerText.Trim(), out dateTmp);
                        this.publishDate = dateTmp;
                    }
                    else
                    {
                        // A missing date element also caches DateTime.MinValue. The property
                        // therefore never returns null, and callers cannot tell an absent date
                        // from an unparseable one.
                        this.publishDate = new DateTime();
                    }
                }
                return this.publishDate;
            }
        }
    }
}
namespace EvleVo.KMS.Clients.ImportOrExport 
{
    using global::EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using Ixririo.EvleVo.Resources;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Maps the WebPage type. Press comes from publisher, DutyPerson from remote-database-name, and
    /// Country from pub-location.
    /// </summary>
    public class ImportEndNoteXMLBib_Electronic_Article : ImportEndNoteXMLBib
    {
        private XmlNode xmlNode;

        private string press;
        private string dutyPerson;
        /// <summary>
        /// Null until Country is first read, then the pub-location text or an empty string.
        /// </summary>
        private string country;

        public ImportEndNoteXMLBib_Electronic_Article(XmlNode xmlNode)
            : base(xmlNode)
        {
            if (xmlNode != null)
            {
                this.xmlNode = xmlNode;
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public override BibliographyType Type
        {
            get
            {
                return BibliographyType.WebPage;
            }
        }
        /// <summary>
        /// 出版商
        /// </summary>
        public override string Press
        {
            get
            {
                if (this.press == null)
                {
                    XmlNode node = xmlNode.SelectSingleNode("child::publisher/style");
                    if (node != null)
                    {
                        this.press = node.InnerText;
                    }
                    else
                    {
                        this.press = string.Empty;
                    }
                }
                return this.press;
            }
        }
        /// <summary>
        /// 责任人
        /// </summary>
        public override string DutyPerson
        {
            get
            {
                if (this.dutyPerson == null)
                {
                    // For this type, DutyPerson is the text of the remote-database-name element,
                    // not a contributor list.
                    XmlNode node = xmlNode.SelectSingleNode("child::remote-database-name/style");
                    if (node != null)
                    {
                        this.dutyPerson = node.InnerText;
                    }
                    else
                    {
                        this.dutyPerson = string.Empty;
                    }
                }
                return this.dutyPerson;
            }
        }
        /// <summary>
        /// 出版地
        /// </summary>
        public override string Country
        {
            get
            {
                if (this.country == null)
                {
                    // Country holds the publication location text as written in the record.
                    XmlNode node = xmlNode.SelectSingleNode("child::pub-location/style");
                    if (node != null)
                    {
                        this.country = node.InnerText;
                    }
                    else
                    {
                        this.country = string.Empty;
                    }
                }
                return this.country;
            }
        }
    }
}
namespace EvleVo.KMS.Clients.ImportOrExport
{
    using global::EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using Ixririo.EvleVo.Resources;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Overrides Press, Media and DutyPerson but not Type, so Type comes from ImportEndNoteXMLBib.
    /// </summary>
    public class ImportEndNoteXMLBib_Generic_Common : ImportEndNoteXMLBib
    {
        private XmlNode xmlNode;

        private string press;
        private string media;
        private string dutyPerson;

        public ImportEndNoteXMLBib_Generic_Common(XmlNode xmlNode)
            : base(xmlNode)
        {
            if (xmlNode != null)
            {
                this.xmlNode = xmlNode;
            }
        }

        /// <summary>
        /// 出版商
        /// </summary>
        public override string Press
        {
            get
            {
                if (this.press == null)
                {
                    XmlNode node = xmlNode.SelectSingleNode("child::publisher/style");
                    if (node != null)
                    {
                        this.press = node.InnerText;
                    }
                    else
                    {
                        this.press = string.Empty;
                    }
                }
                return this.press;
            }
        }
        /// <summary>
        /// 馆藏地
        /// </summary>
        public override string Media
        {
            get
            {
                if (this.media == null)
                {
                    // Media is taken from the full title of the alternate periodical.
                    XmlNode node = xmlNode.SelectSingleNode("child::alt-periodical/full-title/style");
                    if (node != null)
                    {
                        this.media = node.InnerText;
                    }
                    else
                    {
                        this.media = string.Empty;
                    }
                }
                return this.media;
            }
        }
        /// <summary>
        /// 责任人
        /// </summary>
        public override string DutyPerson
        {
            get
            {
                if (this.dutyPerson == null)
                {
                    // Secondary authors are joined the same way as in the Ancient class, but
                    // without the final Trim. For "A" and "B" the cached value is "A;B;", with the
                    // trailing separator kept.
                    string dutyPersonTmp = string.Empty;
                    XmlNodeList nodeList = xmlNode.SelectNodes("child::contributors/secondary-authors/author/style");
                    foreach (XmlNode node in nodeList)
                    {
                        dutyPersonTmp += node.InnerText + ";";
                    }
                    this.dutyPerson = dutyPersonTmp;
                }
                return this.dutyPerson;
            }
        }
    }
}
namespace EvleVo.KMS.Clients.ImportOrExport
{
    using global::EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using Bibliography = global::EvleVo.KMS.Clients.Model.Bibliography;

    public partial class ProQuest : IImport, IExport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>This format is imported only.</summary>
        bool IExport.Export(System.Collections.Generic.List<global::EvleVo.KMS.Clients.Model.Bibliography> data, string filePath, bool isBorad)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Returns null when isClipboard is true, when the workbook cannot be loaded, or when the
        /// first sheet has no data rows. Otherwise it returns one Bibliography per row. Columns are
        /// read by position: 0 is title, 1 is abstract, 2 is authors, 4 is ISSN, 6 is year, 7 is
        /// duty person and 8 is media. Columns 3 and 5 are not read.
        /// </summary>
        public List<Bibliography> Import(string filePath, bool isClipboard, System.Text.Encoding encoding)
        {
            if (isClipboard)
                return null;
            List<Bibliography> list = null;
            System.Data.DataTable dt = null;
            System.Data.DataSet ds = LoadDataFromExcel(filePath);
            if (ds != null)
            {
                // Tables[0] is the single table that LoadDataFromExcel fills, named after the
                // first worksheet.
                dt = ds.Tables[0]; //取得Excel中的第一个工作表  
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                list = new List<Bibliography>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow Row = dt.Rows[i];
                    // Every row gets a new Guid and the Collection type, whatever the row
                    // contains.
                    Bibliography bibliography = new Bibliography();
                    bibliography.BibliographyId = Guid.NewGuid();
                    bibliography.Type = BibliographyType.Collection;
                    bibliography.Title = Row[0].ToString();  //取得标题
                    bibliography.Abstract = Row[1].ToString(); //取得摘要
                    // A blank cell comes back as DBNull, whose ToString is an empty string, so
                    // rows without authors skip this block and leave Authors unset.
                    if (!string.IsNullOrEmpty(Row[2].ToString()))
                    {
                        // Authors are separated by '.'. ". " is first reduced to " " so an initial
                        // followed by a space does not split a name. For example, "Smith, J.
                        // A.Doe, B." becomes "Smith, J A.Doe, B." and splits into "Smith, J A" and
                        // "Doe, B". The trailing empty part is dropped by RemoveEmptyEntries.
                        string[] strAuthor = Row[2].ToString().Replace(". ", " ").Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        List<Author> listAuthors = new List<Author>();
                        for (int j = 0; j < strAuthor.Length; j++)
                        {
                            Author author = new Author();
                            // Each author is linked back to the Bibliography through its
                            // BibliographyId before being stored in the array.
                            author.BibliographyId = bibliography.BibliographyId;
                            author.AuthorId = Guid.NewGuid();
                            author.FullName = strAuthor[j];
                            // AuthorFullName_Ext fills the name parts on the same Author object,
                            // so its return value is not needed here.
                            AuthorFullName_Ext(author);
                            listAuthors.Add(author);
                        }
                        bibliography.Authors = listAuthors.ToArray();
                    }
                    bibliography.ISSN = Row[4].ToString();
                    // An empty or non-numeric year cell leaves the year at 0.
                    int year;
                    int.TryParse(Row[6].ToString(), out year);
                    bibliography.Year = year;
                    bibliography.DutyPerson = Row[7].ToString();
                    bibliography.Media = Row[8].ToString();
                    list.Add(bibliography);
                }
            }
            return list;
        }

        /// <summary>
        /// Opens the workbook with the Jet 4.0 provider. It reads the first table listed in the OLE
        /// DB schema and returns it in a new DataSet. Any exception, such as a missing file or
        /// provider, or a workbook with no tables, is caught and turned into a null return.
        /// </summary>
        public static DataSet LoadDataFromExcel(string filePath)
        {
            try
            {
                OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
                builder.Provider = "Microsoft.Jet.OLEDB.4.0";
                builder.DataSource = filePath;
                // HDR=Yes makes the provider treat the first row as the header, so it is not
                // imported as a record. IMEX=1 reads
                // mixed-type columns as text, so the Row[n].ToString() calls in Import see the
                // cell text.
                builder["Extended Properties"] = "Excel 8.0;HDR=Yes;IMEX=1";
                string strConn = builder.ConnectionString;
                OleDbConnection conn = new OleDbConnection(strConn);
                conn.Open();
                // The restriction array asks for schema rows whose TABLE_TYPE is "TABLE". Column 2
                // of a schema row is TABLE_NAME, and only the first row is used.
                System.Data.DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                string tableName = dt.Rows[0].ItemArray[2].ToString();
                // The sheet name is escaped by doubling any "]" so it stays inside the bracketed
                // identifier, and "$" is appended to address the worksheet. A name taken from the
                // schema may already end in "$"; then no second "$" is appended.
                string strExcel = "SELECT * FROM  [" + tableName.Replace("]", "]]") + (tableName.EndsWith("$") ? "" : "$") + "]";
                OleDbDataAdapter myCommand = new OleDbDataAdapter(strExcel, conn);
                DataSet ds = new DataSet();
                // The filled DataTable is named after the sheet. The Import method ignores that
                // name and reads it as Tables[0].
                myCommand.Fill(ds, tableName);
                conn.Close();
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// ProQuest作者解析
        /// </summary>
        /// <param name="author"></param>
        /// <returns></returns>
        private static Author AuthorFullName_Ext(Author author)
        {
            // Expects "Last, First Middle" text. The part before the first comma becomes LastName
            // without trimming, and only the part right after it is split further. When there is
            // no comma, or nothing follows it, the Author is returned unchanged with only FullName
            // set.
            string orcintxt = author.FullName;
            string[] authorArr = orcintxt.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (authorArr.Length < 2)
                return author;
            string lastName = authorArr[0];
            string firstMidName = authorArr[1].TrimStart(new char[] { ' ' });
            // Spaces, hyphens and dots all count as separators. They are turned into '&' so that a
            // single Split call on '&' breaks the given names apart.
            firstMidName = firstMidName.Replace(" ", "&").Replace("-", "&").Replace(".", "&");

            string[] firstMidNames = firstMidName.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            // With a single part, FirstName gets the whole substituted string. For example,
            // "Smith, John" gives LastName "Smith" and FirstName "John".
            if (firstMidNames.Length == 1)
            {
                author.LastName = lastName;
                author.FirstName = firstMidName;
            }
            else if (firstMidNames.Length == 2)
            {
                author.LastName = lastName;
                author.FirstName = firstMidNames[1];
                author.MiddleName = firstMidNames[0];
            }
            else if (firstMidNames.Length == 3)
            {
                author.LastName = lastName;
                author.FirstName = firstMidNames[1] + " " + firstMidNames[2];
                author.MiddleName = firstMidNames[0];
            }
            return author;
        }
    }
}
