/*
 * Conference-paper record. It keeps the base mapping but reports Type Conference, builds Media
 * from every secondary title, takes Press from the publisher element, and lists secondary authors
 * as DutyPerson.
 */
using System.Xml;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.ImportOrExport
{
	// 备注:会议论文
	public class ImportEndNoteXMLBib_Conference : ImportEndNoteXMLBib
	{

		/// <summary>
		/// Own copy of the node, because the base field is private.
		/// </summary>
		private XmlNode xmlNode;

		public ImportEndNoteXMLBib_Conference(XmlNode xmlNode)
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
				return BibliographyType.Conference;
			}
		}

		private string media;
		public override string Media
		{
			get
			{
				if (this.media == null)
				{
					XmlNodeList mediaNodeList = xmlNode.SelectNodes("child::titles/secondary-title/style");
					if (mediaNodeList != null && mediaNodeList.Count > 0)
					{
						foreach (XmlNode item in mediaNodeList)
						{
							// Texts are appended with no separator, so "Proc." and "Vol 2" become
							// "Proc.Vol 2".
							this.media += item.InnerText;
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
					XmlNodeList dutyPersonNode = xmlNode.SelectNodes("child::contributors/secondary-authors/author/style");
					foreach (XmlNode item in dutyPersonNode)
					{
						dutyPersonString += item.InnerText + ";";
					}
					// "A","B" builds "A;B;", and Trim(';') turns it into "A;B". No secondary
					// authors gives an empty string.
					this.dutyPerson = dutyPersonString.Trim(';');
				}
				return this.dutyPerson;
			}
		}


	}
}
