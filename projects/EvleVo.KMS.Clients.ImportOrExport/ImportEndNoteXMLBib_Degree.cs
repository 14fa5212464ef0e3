/*
 * Thesis record. It reports Type Degree, takes Media from the publisher element, and builds
 * DutyPerson from tertiary authors. All other fields come from the base mapping.
 */
using System.Xml;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.ImportOrExport
{
	// 备注:学位论文
	public class ImportEndNoteXMLBib_Degree : ImportEndNoteXMLBib
	{
		private XmlNode xmlNode;

		public ImportEndNoteXMLBib_Degree(XmlNode xmlNode)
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
				return BibliographyType.Degree;
			}
		}

		private string media;
		public override string Media
		{
			get
			{
				if (this.media == null)
				{
					// For a thesis the publisher text goes to Media. Press still reads orig-pub
					// through the base property.
					XmlNode mediaNode = xmlNode.SelectSingleNode("child::publisher/style");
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

		private string dutyPerson;
		public override string DutyPerson
		{
			get
			{
				if (this.dutyPerson == null)
				{
					string dutyPersonString = string.Empty;
					XmlNodeList dutyPersonNode = xmlNode.SelectNodes("child::contributors/tertiary-authors/author/style");
					foreach (XmlNode item in dutyPersonNode)
					{
						dutyPersonString += item.InnerText + ";";
					}
					// Joined with ';' and trimmed. Trim(';') also strips semicolons at the outer
					// ends of the first or last name.
					this.dutyPerson = dutyPersonString.Trim(';');
				}
				return this.dutyPerson;
			}
		}



	}
}
