/*
 * Plain holder for skip hours, kept as strings that are never parsed as numbers.
 */
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class SkipHoursList
    {
        private string[] hourField;

        public string[] hour
        {
            get { return this.hourField; }
            set { this.hourField = value; }
        }

    }
}
