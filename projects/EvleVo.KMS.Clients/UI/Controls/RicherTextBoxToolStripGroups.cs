/*
 * Each group holds its own power-of-two bit, so groups combine without overlap; for example
 * FontColor | Zoom gives 16 + 128 = 144.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 文本框设定
    /// </summary>
    public enum RicherTextBoxToolStripGroups
    {
        SaveAndLoad = 1,
        FontNameAndSize = 2,
        BoldUnderlineItalic = 4,
        Alignment = 8,
        FontColor = 16,
        IndentationAndBullets = 32,
        Insert = 64,
        Zoom = 128,
    }
}
