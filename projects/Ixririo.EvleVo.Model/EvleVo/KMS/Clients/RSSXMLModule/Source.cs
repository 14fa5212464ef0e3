/*
 * Plain holder for an item source's url and its text value.
 */
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class Source
    {
        /// <summary>
        /// Backing field for url; it stays null until it is assigned.
        /// </summary>
        private string urlField;
        private string valueField;

        public string url
        {
            get { return this.urlField; }
            set { this.urlField = value; }
        }

        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }
}
