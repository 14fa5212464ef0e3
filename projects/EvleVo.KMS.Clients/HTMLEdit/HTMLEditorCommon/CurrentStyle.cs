using System.Drawing;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
    /// <summary>The style at the selection, as the font and colour dialogs start from it.</summary>
    public class CurrentStyle
    {
        public string FontName { get; set; }
        public int FontSize { get; set; }
        public int FontWeight { get; set; }
        public Color TextColor { get; set; }
        public Color backgroundColor { get; set; }
        public bool HasBgColor { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Overline { get; set; }
        public bool StrikeOut { get; set; }
        public bool SubScript { get; set; }
        public bool SuperScript { get; set; }
    }
}
