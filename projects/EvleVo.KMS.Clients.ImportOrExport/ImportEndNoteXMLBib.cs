/*
 * Maps one EndNote XML record element onto the bibliography fields used for import. Most virtual
 * properties run a relative XPath query against the node stored by the constructor, take the inner
 * text of the matching style element, and cache the result in a backing field. A null field, or a
 * nullable without a value, means the property has not been read yet. A missing element is cached
 * as an empty string, zero, DateTime.MinValue or an empty array, so later reads skip the query.
 * Subclasses for each record type override Type and point individual properties at other elements,
 * while Authors pairs names, translated names and addresses by position.
 */
using System;
using System.Xml;
using Ixririo.EvleVo.Model;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.ImportOrExport
{
	public abstract class ImportEndNoteXMLBib
	{
		/// <summary>
		/// Record element that all XPath queries are relative to. It is private, so each subclass
		/// keeps its own copy for its overrides.
		/// </summary>
		private XmlNode xmlNode;
		public ImportEndNoteXMLBib(XmlNode xmlNode)
		{
			// A null node leaves the field null, and the first property that queries it throws
			// NullReferenceException. Type, DutyPerson, CustomString1 and PublishDate read no node
			// and still return their defaults.
			if (xmlNode != null)
			{
				this.xmlNode = xmlNode;
			}
		}

		public virtual BibliographyType Type
		{
			get
			{
				// Default for any subclass that does not override Type, such as the generic record
				// class.
				return BibliographyType.General;
			}
		}

		/// <summary>
		/// Null until the first read. After that the cached array is returned without querying
		/// again, even when it is empty.
		/// </summary>
		private Author[] authors;
		public virtual Author[] Authors
		{
			get
			{
				if (authors == null)
				{
					List<Author> authorsList = new List<Author>();

					List<string> authorString = new List<string>();
					// Primary author names, in document order. That order is the only link to the
					// translated names and addresses below.
					XmlNodeList authorNode = this.xmlNode.SelectNodes("child::contributors/authors/author/style");
					foreach (XmlNode authorItem in authorNode)
					{
						authorString.Add(authorItem.InnerText);
					}
					List<string> authorOrganization = new List<string>();
					// auth-address entries are tied to authors by position, not by any reference
					// inside the XML.
					XmlNodeList authorOrganiNode = this.xmlNode.SelectNodes("child::auth-address/style");
					foreach (XmlNode authorOrganiItem in authorOrganiNode)
					{
						authorOrganization.Add(authorOrganiItem.InnerText);
					}
					List<string> authorStringEn = new List<string>();
					// Translated author names, also in document order.
					XmlNodeList authorNodeEn = this.xmlNode.SelectNodes("child::contributors/translated-authors/author/style");
					foreach (XmlNode authorEnItem in authorNodeEn)
					{
						authorStringEn.Add(authorEnItem.InnerText);
					}

					// With no primary authors, no Author is built even if translated names or
					// addresses exist, and an empty array is cached.
					if (authorString.Count > 0)
					{
						foreach (string item in authorString)
						{
							authorsList.Add(new Author
							{
								AuthorId = Guid.NewGuid(),
								FullName = item
							});
						}
						// 英文名
						if (authorsList.Count == authorStringEn.Count)
						{
							// Translated names are applied only on an exact count match. 3 authors
							// and 3 translated names pair by index; 3 and 2 set none, so no name
							// can land on the wrong person.
							for (int i = 0; i < authorsList.Count; i++)
							{
								authorsList[i].FullNameEn = authorStringEn[i];
							}
						}
						// 机构
						 if (authorsList.Count == authorOrganization.Count)
						{
							// Addresses pair by index when the counts are equal. Any other count,
							// such as 3 authors and 2 addresses, leaves Organization unset, except
							// the single-address case below.
							for (int i = 0; i < authorsList.Count; i++)
							{
								authorsList[i].Organization = authorOrganization[i];
							}
						}
						else if (authorOrganization.Count == 1)
						{
							// One address with several authors is copied to each, so 3 authors and
							// 1 address give all three the same Organization.
							for (int i = 0; i < authorsList.Count; i++)
							{
								authorsList[i].Organization = authorOrganization[0];
							}
						}
					}
					authors = authorsList.ToArray();
				}
				return authors;
			}
		}

		private string title;
		public virtual string Title
		{
			get
			{
				// Title and the string properties below share one pattern: null means not yet
				// read, a missing element is cached as an empty string, and InnerText keeps its
				// surrounding whitespace.
				if (this.title == null)
				{
					XmlNode titleNode = this.xmlNode.SelectSingleNode("child::titles/title/style");
					if (titleNode != null)
					{
						title = titleNode.InnerText;
					}
					else
					{
						title = String.Empty;
					}
				}
				return this.title;
			}
		}

		private string foreignTitle;
		public virtual string ForeignTitle
		{

			get
			{
				if (this.foreignTitle == null)
				{
					XmlNode foreignTitleNode = xmlNode.SelectSingleNode("child::titles/translated-title/style");
					if (foreignTitleNode != null)
					{
						this.foreignTitle = foreignTitleNode.InnerText;
					}
					else
					{
						this.foreignTitle = "";
					}
				}
				return this.foreignTitle;
			}

		}

		private string media;
		public virtual string Media
		{

			get
			{
				if (this.media == null)
				{
					XmlNode mediaNode = xmlNode.SelectSingleNode("child::periodical/full-title/style");
					if (mediaNode != null)
					{
						this.media = mediaNode.InnerText;
					}
					else
					{
						media = string.Empty;
					}
				}
				return this.media;
			}
		}

		private string pageScope;
		public virtual string PageScope
		{
			get
			{
				if (this.pageScope == null)
				{
					XmlNode pageScopeNode = xmlNode.SelectSingleNode("child::pages/style");
					if (pageScopeNode != null)
					{
						this.pageScope = pageScopeNode.InnerText;
					}
					else
					{
						pageScope = string.Empty;
					}
				}
				return this.pageScope;
			}
		}

		private string volume = null;
		public virtual string Volume
		{
			get
			{
				if (this.volume == null)
				{
					XmlNode volumeNode = xmlNode.SelectSingleNode("child::volume/style");
					if (volumeNode != null)
					{
						this.volume = volumeNode.InnerText;
					}
					else
					{
						volume = string.Empty;
					}
				}
				return this.volume;
			}
		}

		private string issue;
		public virtual string Issue
		{
			get
			{
				if (this.issue == null)
				{
					XmlNode issueNode = xmlNode.SelectSingleNode("child::number/style");
					if (issueNode != null)
					{
						this.issue = issueNode.InnerText;
					}
					else
					{
						issue = string.Empty;
					}
				}
				return this.issue;
			}
		}

		private int? version = null;
		public virtual int? Version
		{
			get
			{
				// Inside this branch the local int hides the field, and this.version is the cache.
				// TryParse sets its out value to 0 on failure, so "2nd" caches 0, the same value
				// as a missing edition element.
				if (!version.HasValue)
				{
					XmlNode versionNode = xmlNode.SelectSingleNode("child::edition/style");
					if (versionNode != null)
					{
						int version = 0;
						int.TryParse(versionNode.InnerText.Trim(), out version);
						this.version = version;
					}
					else
					{
						version = 0;
					}
				}
				return this.version;
			}
		}

		private int? pageCount = null;
		public virtual int? PageCount
		{
			get
			{
				if (!pageCount.HasValue)
				{
					// In the base mapping PageCount comes from section and PageScope from pages.
					// The book subclass swaps the two.
					XmlNode pageCountNode = xmlNode.SelectSingleNode("child::section/style");
					if (pageCountNode != null)
					{
						int pageCount = 0;
						int.TryParse(pageCountNode.InnerText.Trim(), out pageCount);
						this.pageCount = pageCount;
					}
					else
					{
						pageCount = 0;
					}
				}
				return pageCount;
			}
		}

		private string[] keywords;
		public virtual string[] Keywords
		{
			get
			{
				if (this.keywords == null)
				{
					List<string> keywordsList = new List<string>();
					// Keyword texts are kept as they are, including empty ones and duplicates. No
					// keyword element gives an empty array.
					XmlNodeList keywordsNode = xmlNode.SelectNodes("child::keywords/keyword/style");
					foreach (XmlNode item in keywordsNode)
					{
						keywordsList.Add(item.InnerText);
					}
					keywords = keywordsList.ToArray();
				}
				return keywords;
			}
		}

		private int? year = null;
		public virtual int? Year
		{
			get
			{
				if (year == null)
				{
					XmlNode yearNode = xmlNode.SelectSingleNode("child::dates/year/style");
					if (yearNode != null)
					{
						int year = 0;
						// "1998" parses to 1998, and an empty or non-numeric year caches 0.
						Int32.TryParse(yearNode.InnerText.Trim(), out year);
						this.year = year;
					}
					else
					{
						year = 0;
					}
				}
				return year;
			}
		}

		private DateTime? printDate = null;
		public virtual DateTime? PrintDate
		{
			get
			{
				if (!printDate.HasValue)
				{
					XmlNode printDateNode = xmlNode.SelectSingleNode("child::dates/pub-dates/date/style");
					if (printDateNode != null)
					{
						DateTime printDate = new DateTime();
						// DateTime.TryParse uses the current culture's date format. On failure it
						// leaves DateTime.MinValue, the same value cached for a missing element.
						DateTime.TryParse(printDateNode.InnerText.Trim(), out printDate);
						this.printDate = printDate;
					}
					else
					{
						printDate = new DateTime();
					}
				}
				return printDate;
			}
		}

		private string place;
		public virtual string Place
		{
			get
			{
				if (this.place == null)
				{
					// Reads pub-location, the same element Country reads, so both properties
					// return the same text.
					XmlNode place = xmlNode.SelectSingleNode("child::pub-location/style");
					if (place != null)
					{
						this.place = place.InnerText;
					}
					else
					{
						this.place = "";
					}
				}
				return this.place;
			}
		}

		private string press;
		public virtual string Press
		{
			get
			{
				if (this.press == null)
				{
					XmlNode pressNode = xmlNode.SelectSingleNode("child::orig-pub/style");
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

		private string issn;
		public virtual string ISSN
		{
			get
			{
				if (this.issn == null)
				{
					// ISSN takes its text from the isbn element.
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

		private int? citations;
		public virtual int? Citations
		{
			get
			{
				if (!citations.HasValue)
				{
					// Citations is parsed from accession-num, and Hits below from call-num. Both
					// follow the same zero-on-failure rule as Version.
					XmlNode citationsNode = xmlNode.SelectSingleNode("child::accession-num/style");
					if (citationsNode != null)
					{
						int citations = 0;
						Int32.TryParse(citationsNode.InnerText.Trim(), out citations);
						this.citations = citations;
					}
					else
					{
						citations = 0;
					}
				}
				return this.citations;
			}

		}

		private int? hits;
		public virtual int? Hits
		{
			get
			{
				if (!hits.HasValue)
				{
					XmlNode hitsNode = xmlNode.SelectSingleNode("child::call-num/style");
					if (hitsNode != null)
					{
						int hits = 0;
						Int32.TryParse(hitsNode.InnerText.Trim(), out hits);
						this.hits = hits;
					}
					else
					{
						hits = 0;
					}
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
					XmlNode abstractNode = xmlNode.SelectSingleNode("child::abstract/style");
					if (abstractNode != null)
					{
						this._abstract = abstractNode.InnerText;
					}
					else
					{
						this._abstract = "";
					}
				}
				return this._abstract;
			}


		}

		Note[] notes;
		public virtual Note[] Notes
		{
			get
			{
				// A notes element with text becomes one Note with a new id and both timestamps set
				// to the local time of the first read. A missing element caches an empty array.
				if (notes == null)
				{
					XmlNode notesNode = xmlNode.SelectSingleNode("child::notes/style");
					if (notesNode != null)
					{
						string content = notesNode.InnerText;
						if (!string.IsNullOrEmpty(content))
						{
							Note currentNote = new Note();
							currentNote.NoteId = Guid.NewGuid();
							currentNote.Content = content;
							currentNote.DateCreated = DateTime.Now;
							currentNote.LastUpdate = DateTime.Now;
							currentNote.Deleted = ItemDeleted.None;
							this.notes = new Note[] { currentNote };
						}
					}
					else
					{
						notes = new Note[0];
					}
				}
				return notes;
			}

		}

		private string url;
		public virtual string Url
		{

			get
			{
				if (this.url == null)
				{
					// SelectSingleNode returns only the first match, so with several related urls
					// only the first is kept.
					XmlNode urlNode = xmlNode.SelectSingleNode("child::urls/related-urls/url/style");
					if (urlNode != null)
					{
						this.url = urlNode.InnerText;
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
					XmlNode doiNode = xmlNode.SelectSingleNode("child::electronic-resource-num/style");
					if (doiNode != null)
					{
						this.doi = doiNode.InnerText;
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
					XmlNode commentsNode = xmlNode.SelectSingleNode("child::research-notes/style");
					if (commentsNode != null)
					{
						this.comments = commentsNode.InnerText;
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
					XmlNode languageNode = xmlNode.SelectSingleNode("child::language/style");
					if (languageNode != null)
					{
						this.language = languageNode.InnerText;
					}
					else
					{
						this.language = string.Empty;
					}
				}
				return this.language;
			}
		}

		private string country;
		public virtual string Country
		{

			get
			{
				if (this.country == null)
				{
					XmlNode CountryNode = xmlNode.SelectSingleNode("child::pub-location/style");
					if (CountryNode != null)
					{
						this.country = CountryNode.InnerText;
					}
					else
					{
						this.country = string.Empty;
					}
				}
				return this.country;
			}
		}

		private DateTime? accessDate = null;
		public virtual DateTime? AccessDate
		{

			get
			{
				if (!accessDate.HasValue)
				{
					// Parsed like PrintDate: a failed parse and a missing element both give
					// DateTime.MinValue.
					XmlNode accessDateNode = xmlNode.SelectSingleNode("child::access-date/style");
					if (accessDateNode != null)
					{
						DateTime accessDate = new DateTime();
						DateTime.TryParse(accessDateNode.InnerText.Trim(), out accessDate);
						this.accessDate = accessDate;
					}
					else
					{
						accessDate = new DateTime();
					}
				}
				return accessDate;
			}
		}

		private string dutyPerson;
		public virtual string DutyPerson
		{


			get
			{
				// The base record has no element behind DutyPerson, so it is always empty unless a
				// subclass overrides it. CustomString1 below behaves the same way.
				if (this.dutyPerson == null)
				{
					this.dutyPerson = String.Empty;
				}
				return this.dutyPerson;
			}
		}

		private string customString1;
		public virtual string CustomString1
		{


			get
			{
				if (this.customString1 == null)
				{
					this.customString1 = String.Empty;
				}
				return this.customString1;
			}
		}

		private DateTime? publishDate;
		public virtual DateTime? PublishDate
		{

			get
			{
				// PublishDate is not read from XML here. It always returns DateTime.MinValue
				// unless a subclass overrides it.
				if (!this.publishDate.HasValue)
				{
					this.publishDate = new DateTime();
				}
				return this.publishDate;
			}

		}

	}
}
