/*
 * Plain holder for a category's domain and text value; nothing in the parsing shown here fills it.
 */
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class Category
    {
        /// <summary>
        /// Backing field for domain; it stays null until it is assigned.
        /// </summary>
        private string domainField;
        private string valueField;

        public string domain
        {
            get { return this.domainField; }
            set { this.domainField = value; }
        }

        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }
}
