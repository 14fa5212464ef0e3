/*
 * Maps the remaining EndNote record types onto the shared base mapping. Each class stores its own
 * copy of the node, most of them fix Type, and each overrides only the properties whose source
 * element differs for that record type, such as publisher for Press. Several DutyPerson, Media and
 * Press overrides join repeated author elements into one ';'-separated string. Journal records
 * keep every base mapping unchanged, and the generic class leaves Type at General.
 */
using System;
using System.Xml;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.ImportOrExport
{
	//Notes:期刊论文
	public class ImportEndNoteXMLBib_Journal : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode = null;
		public ImportEndNoteXMLBib_Journal(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}
		/// <summary>
		/// Journal records differ from the base only in Type. Periodical full-title, pages, volume
		/// and number are read by the base properties.
		/// </summary>
		public override BibliographyType Type
		{
			get
			{
				return BibliographyType.Journal;
			}
		}
	}


	//Notes:图书
	public class ImportEndNoteXMLBib_Book : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode = null;

		public ImportEndNoteXMLBib_Book(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}

		public override BibliographyType Type
		{
			get
			{
				return BibliographyType.Book;
			}
		}

		private string dutyPerson;
		public override string DutyPerson
		{
			get
			{
				if (this.dutyPerson == null)
				{
					string dutyPersonString = string.Empty;
					// Subsidiary authors become DutyPerson, joined as in the other classes:
					// "A","B" gives "A;B".
					XmlNodeList dutyPersonNode = xmlNode.SelectNodes("child::contributors/subsidiary-authors/author/style");
					foreach (XmlNode item in dutyPersonNode)
					{
						dutyPersonString += item.InnerText + ";";
					}
					this.dutyPerson = dutyPersonString.Trim(';');
				}
				return dutyPerson;
			}
		}

		private string media;
		public override string Media
		{
			get
			{
				if (this.media == null)
				{
					// Book Media is built from secondary-author names, not from a title. Each name
					// is trimmed and blank ones are skipped, so " A ", "" and "B" give "A;B".
					XmlNodeList mediaNode = xmlNode.SelectNodes("child::contributors/secondary-authors/author/style");
					if (mediaNode != null && mediaNode.Count > 0)
					{
						string mediaString = string.Empty;
						foreach (XmlNode item in mediaNode)
						{
							if (!string.IsNullOrEmpty(item.InnerText.Trim()))
							{
								mediaString += item.InnerText.Trim() + ";";
							}
						}
						if (!string.IsNullOrEmpty(mediaString))
						{
							this.media = mediaString.Trim(';');
						}
					}
					else
					{
						this.media = string.Empty;
					}
				}
				return this.media;
			}
		}

		private string press;
		public override string Press
		{
			get
			{
				if (this.press == null)
				{
					// Books take Press from publisher instead of the base orig-pub element.
					XmlNode pressNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (pressNode != null)
					{
						this.press = pressNode.InnerText;
					}
					else
					{
						this.press = string.Empty;
					}
				}
				return this.press;
			}
		}

		private string pageScope;
		public override string PageScope
		{
			get
			{
				if (this.pageScope == null)
				{
					// PageScope and PageCount are swapped relative to the base: section feeds
					// PageScope and pages feeds PageCount.
					XmlNode pageScopeNode = xmlNode.SelectSingleNode("child::section/style");
					if (pageScopeNode != null)
					{
						this.pageScope = pageScopeNode.InnerText;
					}
					else
					{
						this.pageScope = string.Empty;
					}
				}
				return this.pageScope;
			}
		}


		private int? pageCount = null;
		public override int? PageCount
		{
			get
			{
				if (!pageCount.HasValue)
				{
					XmlNode pageCountNode = xmlNode.SelectSingleNode("child::pages/style");
					if (pageCountNode != null)
					{
						int pageCount = 0;
						// "350" caches 350, and a missing pages element caches 0.
						if (int.TryParse(pageCountNode.InnerText.Trim(), out pageCount))
						{
							this.pageCount = pageCount;
						}
					}
					else
					{
						this.pageCount = 0;
					}
				}
				return pageCount;
			}
		}

	}


	//Notes:其它文献
	public class ImportEndNoteXMLBib_Generic : ImportEndNoteXMLBib
	{
		/// <summary>
		/// Generic records do not override Type, so they report the base value General.
		/// </summary>
		private XmlNode xmlNode;

		public ImportEndNoteXMLBib_Generic(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}


		private string dutyPerson;
		public override string DutyPerson
		{
			get
			{
				if (this.dutyPerson == null)
				{
					string dutyPersonString = string.Empty;
					// Secondary authors become DutyPerson, joined with ';'.
					XmlNodeList dutyPersonNode = xmlNode.SelectNodes("child::contributors/secondary-authors/author/style");
					foreach (XmlNode item in dutyPersonNode)
					{
						dutyPersonString += item.InnerText + ";";
					}
					this.dutyPerson = dutyPersonString.Trim(';');
				}
				return this.dutyPerson;
			}
		}


		private string media;
		public override string Media
		{
			get
			{
				// Unlike the other properties, this Media is not cached: alt-periodical is queried
				// again on every read and the field overwritten each time.
				XmlNode mediaNode = xmlNode.SelectSingleNode("child::alt-periodical/full-title/style");
				if (mediaNode != null)
				{
					this.media = mediaNode.InnerText;
				}
				else
				{
					this.media = string.Empty;
				}
				return this.media;
			}
		}

		private string press;
		public override string Press
		{
			get
			{
				if (this.press == null)
				{
					// Publisher replaces the base orig-pub source for Press.
					XmlNode pressNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (pressNode != null)
					{
						this.press = pressNode.InnerText;
					}
					else
					{
						this.press = string.Empty;
					}
				}
				return press;
			}
		}

	}

	//标准
	public class ImportEndNoteXMLBib_Standard : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode;

		public ImportEndNoteXMLBib_Standard(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}
		public override BibliographyType Type
		{
			get
			{
				return BibliographyType.Standard;
			}
		}

		private string media;
		public override string Media
		{
			get
			{
				if (this.media == null)
				{
					// A standard's Media comes from the volume element, which the inherited Volume
					// property still reads as well, so both return the same text.
					XmlNode mediaNode = xmlNode.SelectSingleNode("child::volume/style");
					if (mediaNode != null)
					{
						this.media = mediaNode.InnerText;
					}
					else
					{
						this.media = string.Empty;
					}
				}
				return this.media;
			}
		}

		private string press;
		public override string Press
		{
			get
			{
				if (this.press == null)
				{
					// Standards also take Press from publisher.
					XmlNode pressNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (pressNode != null)
					{
						this.press = pressNode.InnerText;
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

	//专利
	public class ImportEndNoteXMLBib_Patent : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode;
		public ImportEndNoteXMLBib_Patent(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}
		public override BibliographyType Type
		{
			get
			{
				return BibliographyType.Patent;
			}
		}

		private string media;
		public override string Media
		{
			get
			{
				if (this.media == null)
				{
					// The work-type text becomes Media for patents.
					XmlNode mediaNode = xmlNode.SelectSingleNode("child::work-type/style");
					if (mediaNode != null)
					{
						this.media = mediaNode.InnerText;
					}
					else
					{
						this.media = string.Empty;
					}
				}
				return this.media;
			}
		}

		private string press;
		public override string Press
		{
			get
			{
				if (this.press == null)
				{
					string pressString = string.Empty;
					// Press lists secondary-author names. Empty names are skipped, so "A", "" and
					// "B" give "A;B" rather than "A;;B".
					XmlNodeList pressNode = xmlNode.SelectNodes("child::contributors/secondary-authors/author/style");
					foreach (XmlNode item in pressNode)
					{
						if (item.InnerText != string.Empty)
						{
							pressString += item.InnerText + ";";
						}
					}
					this.press = pressString.Trim(';');
				}
				return press;
			}
		}

		private string issn;
		public override string ISSN
		{
			get
			{
				if (this.issn == null)
				{
					// Reads the same isbn element as the base ISSN property.
					XmlNode issnNode = xmlNode.SelectSingleNode("child::isbn/style");
					if (issnNode != null)
					{
						this.issn = issnNode.InnerText;
					}
					else
					{
						this.issn = string.Empty;
					}
				}
				return this.issn;
			}
		}

		private string country;
		public override string Country
		{
			get
			{
				if (this.country == null)
				{
					// Country keeps the pub-location text, while Place below is overridden to an
					// empty string, so only Country carries the location.
					XmlNode countryNode = xmlNode.SelectSingleNode("child::pub-location/style");
					if (countryNode != null)
					{
						this.country = countryNode.InnerText;
					}
					else
					{
						this.country = string.Empty;
					}
				}
				return this.country;
			}
		}

		public override string Place
		{
			get
			{
				// Never queries the node and always returns an empty string for patents.
				return string.Empty;
			}
		}

	}

	//报纸
	public class ImportEndNoteXMLBib_Newspaper : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode;
		public ImportEndNoteXMLBib_Newspaper(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}
		public override BibliographyType Type
		{
			get
			{
				return BibliographyType.Newspaper;
			}
		}

		private string media;
		public override string Media
		{
			get
			{
				if (this.media == null)
				{
					// Only the first secondary title is used here, while the conference class
					// concatenates all of them.
					XmlNode mediaNode = xmlNode.SelectSingleNode("child::titles/secondary-title/style");
					if (mediaNode != null)
					{
						this.media = mediaNode.InnerText;
					}
					else
					{
						this.media = string.Empty;
					}
				}
				return this.media;
			}
		}

		private string press;
		public override string Press
		{
			get
			{
				if (this.press == null)
				{
					// Newspapers take Press from publisher.
					XmlNode pressNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (pressNode != null)
					{
						this.press = pressNode.InnerText;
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

	//报告研究
	public class ImportEndNoteXMLBib_Report : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode;
		public ImportEndNoteXMLBib_Report(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}
		public override BibliographyType Type
		{
			get
			{
				return BibliographyType.Report;
			}
		}

		private string press;
		public override string Press
		{
			get
			{
				if (this.press == null)
				{
					// Reports take Press from publisher.
					XmlNode pressNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (pressNode != null)
					{
						this.press = pressNode.InnerText;
					}
					else
					{
						this.press = string.Empty;
					}
				}
				return press;
			}
		}

		private string dutyPerson;
		public override string DutyPerson
		{
			get
			{
				if (this.dutyPerson == null)
				{
					// DutyPerson reads the same publisher element as Press, so both hold the same
					// text.
					XmlNode dutyPersonNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (dutyPersonNode != null)
					{
						this.dutyPerson = dutyPersonNode.InnerText;
					}
					else
					{
						this.dutyPerson = string.Empty;
					}
				}
				return dutyPerson;
			}
		}
	}

	//数据库
	public class ImportEndNoteXMLBib_Database : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode;
		public ImportEndNoteXMLBib_Database(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}
		public override BibliographyType Type
		{
			get
			{
				return BibliographyType.Database;
			}
		}

		private string customString1;
		public override string CustomString1
		{
			get
			{
				if (this.customString1 == null)
				{
					// custom1 text becomes CustomString1, which the base leaves empty.
					XmlNode customStringNode = xmlNode.SelectSingleNode("child::custom1/style");
					if (customStringNode != null)
					{
						this.customString1 = customStringNode.InnerText;
					}
					else
					{
						this.customString1 = string.Empty;
					}
				}
				return this.customString1;
			}
		}

		private string dutyPerson;
		public override string DutyPerson
		{
			get
			{
				if (this.dutyPerson == null)
				{
					// As in the report class, DutyPerson and the inherited Press differ: this one
					// reads publisher while Press stays on orig-pub.
					XmlNode dutyPersonNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (dutyPersonNode != null)
					{
						this.dutyPerson = dutyPersonNode.InnerText;
					}
					else
					{
						this.dutyPerson = string.Empty;
					}
				}
				return this.dutyPerson;
			}
		}

		private DateTime? publishData;
		public override DateTime? PublishDate
		{

			get
			{
				if (!this.publishData.HasValue)
				{
					// The date is parsed from the edition element with the current culture. A
					// failed parse or a missing element caches DateTime.MinValue.
					XmlNode publishdateNode = xmlNode.SelectSingleNode("child::edition/style");
					if (publishdateNode != null)
					{
						DateTime publishDate = new DateTime();
						DateTime.TryParse(publishdateNode.InnerText.Trim(), out publishDate);
						this.publishData = publishDate;
					}
					else
					{
						this.publishData = new DateTime();
					}
				}
				return this.publishData;
			}
		}


	}

	//期刊文章
	public class ImportEndNoteXMLBib_Book_Section : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode;
		public ImportEndNoteXMLBib_Book_Section(XmlNode xmlNode)
			: base(xmlNode)
		{
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}
		public override BibliographyType Type
		{
			get
			{
				// Book sections report Type Collection.
				return BibliographyType.Collection;
			}
		}

		private string media;
		public override string Media
		{
			get
			{
				if (this.media == null)
				{
					// The tertiary title becomes Media.
					XmlNode mediaNode = xmlNode.SelectSingleNode("child::titles/tertiary-title/style");
					if (mediaNode != null)
					{
						this.media = mediaNode.InnerText;
					}
					else
					{
						this.media = string.Empty;
					}
				}
				return this.media;
			}
		}

		private string press;
		public override string Press
		{
			get
			{
				if (this.press == null)
				{
					XmlNode pressNode = xmlNode.SelectSingleNode("child::publisher/style");
					if (pressNode != null)
					{
						this.press = pressNode.InnerText;
					}
					else 
					{
						this.press = string.Empty;
					}
				}
				return this.press;
			}
		}


		private string dutyPerson;
		public override string DutyPerson
		{
			get
			{
				if (this.dutyPerson == null)
				{
					string dutyPersonString = string.Empty;
					// Tertiary authors become DutyPerson, joined with ';' and trimmed at both
					// ends.
					XmlNodeList dutyPersonNode = xmlNode.SelectNodes("child::contributors/tertiary-authors/author/style");
					foreach (XmlNode item in dutyPersonNode)
					{
						dutyPersonString += item.InnerText + ";";
					}
					this.dutyPerson = dutyPersonString.Trim(';');
				}
				return this.dutyPerson;
			}
		}
	}



}
