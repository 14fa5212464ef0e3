/*
 * Plain holder for an enclosure's url, length, MIME type and text value; every field is a string.
 */
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class Enclosure
    {
        private string urlField;

        /// <summary>
        /// The length is kept as raw text and is never parsed as a number.
        /// </summary>
        private string lengthField;

        private string typeField;

        private string valueField;

        public string url
        {
            get { return this.urlField; }
            set { this.urlField = value; }
        }

        public string length
        {
            get { return this.lengthField; }
            set { this.lengthField = value; }
        }

        public string type
        {
            get { return this.typeField; }
            set { this.typeField = value; }
        }

        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }
}
