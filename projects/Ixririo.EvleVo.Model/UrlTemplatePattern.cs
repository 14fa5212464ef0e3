namespace Ixririo.EvleVo.Model
{
    using Ixririo.EvleVo.Model.Mapping;


    /// <summary>
    /// Url模板模式
    /// </summary>
    public class UrlTemplatePattern
    {
        /// <summary>
        /// 匹配模式
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("mode")]
        public UrlMatchMode Mode { get; set; }
        /// <summary>
        /// 模式
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("pattern")]
        public string Pattern { get; set; }
    }
}
