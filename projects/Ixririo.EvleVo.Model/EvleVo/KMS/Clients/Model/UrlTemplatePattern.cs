using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// The XmlEnum names are the exact attribute text in the XML; renaming one breaks loading of
    /// existing files.
    /// </summary>
    public enum UrlMatchMode
    {
        /// <summary>
        /// Normal.
        /// </summary>
        [XmlEnum("normal")]
        Normal = 0,

        /// <summary>
        /// Regex.
        /// </summary>
        [XmlEnum("regex")]
        Regex = 1
    }

    /// <summary>
    /// Pattern is read literally in normal mode and as a regular expression in regex mode; Mode
    /// defaults to Normal when the attribute is absent.
    /// </summary>
    public class UrlTemplatePattern
    {
        #region Attributes
        /// <summary>
        /// URL match Mode
        /// </summary>
        [XmlAttribute("mode")]
        public UrlMatchMode Mode { get; set; }

        /// <summary>
        /// url Pattern
        /// </summary>
        [XmlAttribute("pattern")]
        public string Pattern { get; set; }
        #endregion
    }
}
