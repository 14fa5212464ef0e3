using System.Xml.Serialization;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// Saved panel widths for the main window; any width of -1 marks that panel as collapsed rather
    /// than a zero width.
    /// </summary>
    public class MainFormPattern
    {
        /// <summary>
        /// 目录书宽度
        /// -1：表示收起
        /// </summary>
        public int TreeWidth { get; set; }
        /// <summary>
        /// 元数据宽度
        /// -1：表示收起
        /// </summary>
        public int MetadataWidth { get; set; }
        /// <summary>
        /// 全文视图宽度
        /// -1：表示收起
        /// </summary>
        public int FullTextWidth { get; set; }
    }
}
