/*
 * Plain holder for skip days as an array of EnumSkipDay values.
 */
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class SkipDaysList
    {
        /// <summary>
        /// Elements left unset read as None, the enum's zero value.
        /// </summary>
        private EnumSkipDay[] dayField;

        public EnumSkipDay[] day
        {
            get { return this.dayField; }
            set { this.dayField = value; }
        }

    }
}
