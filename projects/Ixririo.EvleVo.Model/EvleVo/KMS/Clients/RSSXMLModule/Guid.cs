/*
 * Holder for an item identifier's text, with a flag for whether that text is a permalink.
 */
using System;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class Guid
    {
        private bool isPermaLinkField;
        private string valueField;

        public Guid()
        {
            // A new instance treats its value as a permalink unless the flag is cleared later.
            isPermaLinkField = true;
        }

        public bool isPermaLink
        {
            get { return isPermaLinkField; }
            set { isPermaLinkField = value; }
        }

        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

}
