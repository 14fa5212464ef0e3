/*
 * Extends the shared library's Resources with the main window's images and note-editor texts, all
 * as static properties. The images are drawn in code by two helpers: Filled paints a whole bitmap
 * in one colour, and Dot paints a small filled circle. Every image property calls a helper on each
 * access, so each read returns a new Bitmap that the caller owns and should dispose. Reading the
 * same property twice gives two separate objects. The text properties return fixed Chinese strings
 * for the note editor's prompts, toolbar buttons, context menu and picture file dialog.
 */
using System.Drawing;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// The main window's resources: those of the shared library, and the window's own images and
    /// texts. The image files are not in the source; each image is a plain drawn placeholder.
    /// </summary>
    public class Resources : EvleVo.KMS.Clients.Resources.Resources
    {
        /// <summary>
        /// Makes a bitmap of the given size filled with one colour. Width and height must be
        /// positive, or the Bitmap constructor throws ArgumentException. With Color.Transparent
        /// every pixel comes out transparent, because a new Bitmap defaults to a 32-bit format with
        /// alpha.
        /// </summary>
        private static Bitmap Filled(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Clear paints every pixel. The using block disposes the Graphics before the
                // bitmap is returned, which finishes the drawing.
                g.Clear(color);
            }
            return bitmap;
        }

        /// <summary>
        /// Makes a 16×16 bitmap with a filled circle. Example: the ellipse at (3,3) with size 10
        /// leaves 3 pixels clear on every side, so the dot is centred.
        /// </summary>
        private static Bitmap Dot(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            {
                // Only the circle is painted; the other pixels keep the new bitmap's transparent
                // value.
                g.FillEllipse(brush, 3, 3, 10, 10);
            }
            return bitmap;
        }

        /// <summary>
        /// The four sync states differ only in the dot's colour: green for ready, two blues for
        /// upload and download, red for error.
        /// </summary>
        public static Bitmap SyncReady { get { return Dot(Color.SeaGreen); } }
        public static Bitmap SyncUpload { get { return Dot(Color.SteelBlue); } }
        public static Bitmap SyncDownload { get { return Dot(Color.DodgerBlue); } }
        public static Bitmap SyncError { get { return Dot(Color.Firebrick); } }
        /// <summary>
        /// The backgrounds are 20×23 blocks of one colour. ToolBackground and NotSelected use the
        /// same light blue, so they give identical images.
        /// </summary>
        public static Bitmap ToolBackground { get { return Filled(20, 23, Color.FromArgb(227, 236, 248)); } }
        public static Bitmap ToolbarBackground { get { return Filled(20, 23, Color.FromArgb(245, 249, 255)); } }
        /// <summary>
        /// Bottom and Selected are both plain white blocks of the same size, so they look alike.
        /// </summary>
        public static Bitmap Bottom { get { return Filled(20, 23, Color.White); } }
        public static Bitmap Selected { get { return Filled(20, 23, Color.White); } }
        public static Bitmap NotSelected { get { return Filled(20, 23, Color.FromArgb(227, 236, 248)); } }
        /// <summary>
        /// The same dot shape as the sync states, in grey.
        /// </summary>
        public static Bitmap TagClose { get { return Dot(Color.Gray); } }
        /// <summary>
        /// These images, and every 16×16 image below, are cleared to Color.Transparent. They draw
        /// as nothing on a button or menu item but still take up its image space.
        /// </summary>
        public static Bitmap StyleSearch { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap StyleCreate { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap StyleDel { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap StyleUpdate { get { return Filled(16, 16, Color.Transparent); } }

        /// <summary>
        /// The same command names recur under three prefixes, JiHuo, Normal and XuanFu. All three
        /// sets give the same transparent image.
        /// </summary>
        public static Bitmap BibMenu_JiHuoAddCommon { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoDraw { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoFirstPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoHandle { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoLastPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoLeftRot { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoNextPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoPrePage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoPrint { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoRightRot { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoSelect { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoZoomIn { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_JiHuoZoomOut { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// The Normal set repeats the JiHuo command names one for one.
        /// </summary>
        public static Bitmap BibMenu_NormalAddCommon { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalDraw { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalFirstPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalHandle { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalLastPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalLeftRot { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalNextPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalPrePage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalPrint { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalRightRot { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalSelect { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalZoomIn { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_NormalZoomOut { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// The XuanFu set spells two names differently from the others, XuaanFuPrepage and
        /// XuanFuPrit, and callers must use these spellings.
        /// </summary>
        public static Bitmap BibMenu_XuaanFuPrepage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuAddCommon { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuDraw { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuFirstPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuHandle { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuLastPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuLeftRot { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuNextPage { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuPrit { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuRightRot { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuSelect { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuZoomIn { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap BibMenu_XuanFuZoomOut { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// Single images for the note editor and the window; like the rest, each is a fresh
        /// transparent bitmap.
        /// </summary>
        public static Bitmap CancelSaveNote { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap GoEvleVo_07 { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap Url { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap bgFontColor { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// The file-type images named after extensions (caj, chm, pdf, ppt, rar, txt, vsd, word,
        /// xlsx and others) all give the same transparent image, so they look the same in a list.
        /// </summary>
        public static Bitmap caj { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap chm { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// The edit menu images are named after their ToolStripMenuItem items and are transparent
        /// too.
        /// </summary>
        public static Bitmap copyToolStripMenuItem_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap cutToolStripMenuItem_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap deleteToolStripMenuItem_Image { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// l1, l2, r1 and r2 are transparent 16×16 bitmaps like the rest.
        /// </summary>
        public static Bitmap l1 { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap l2 { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap mmap { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap otherType { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap pasteToolStripMenuItem_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap pdf { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap picture { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap ppt { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap r1 { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap r2 { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap rar { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap redoToolStripMenuItem_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap selectAllToolStripMenuItem_Image { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// Each tsbtn image calls Filled on its own, so changing one property's colour or size
        /// changes only that image.
        /// </summary>
        public static Bitmap tsbtnAlignCenter_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap tsbtnAlignLeft_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap tsbtnAlignRight_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap tsbtnChooseFont_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap tsbtnFontColor_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap tsbtnInsertPicture_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap tsbtnSave_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap txt { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap undoToolStripMenuItem_Image { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap vsd { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap word { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap writeMHT { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap xlsx { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap zoom_in { get { return Filled(16, 16, Color.Transparent); } }
        /// <summary>
        /// help and help2 are separate properties that return identical transparent bitmaps.
        /// </summary>
        public static Bitmap help { get { return Filled(16, 16, Color.Transparent); } }
        public static Bitmap help2 { get { return Filled(16, 16, Color.Transparent); } }

        /// <summary>
        /// The prompt shown when leaving a changed note, and its title: it says the note was
        /// changed and asks whether to drop the changes.
        /// </summary>
        public static string HE_NM_CancleSave { get { return "笔记内容已修改，确定放弃修改吗？"; } }
        public static string HE_NM_CancleSaveTitle { get { return "放弃修改"; } }
        /// <summary>
        /// Holds a {0} slot for the maximum number of pictures, so callers pass it through
        /// string.Format; shown as it is, the message keeps the literal {0}.
        /// </summary>
        public static string HE_NM_ImageOutOfCount { get { return "一篇笔记最多只能插入{0}张图片。"; } }
        public static string HE_NM_ImageOutOfCountTitle { get { return "图片数量"; } }
        /// <summary>
        /// Toolbar texts of the note editor, one per button: the three alignments, discard,
        /// background colour, copy, font, insert picture, view in a new window, paste, redo, save,
        /// select all and undo.
        /// </summary>
        public static string HE_ToolStrip_btnAlignCenter_Text { get { return "居中"; } }
        public static string HE_ToolStrip_btnAlignLeft_Text { get { return "左对齐"; } }
        public static string HE_ToolStrip_btnAlignRight_Text { get { return "右对齐"; } }
        public static string HE_ToolStrip_btnCancel_Text { get { return "放弃"; } }
        public static string HE_ToolStrip_btnColor_Text { get { return "背景色"; } }
        public static string HE_ToolStrip_btnCopy_Text { get { return "复制"; } }
        public static string HE_ToolStrip_btnCut_Text { get { return "剪切"; } }
        public static string HE_ToolStrip_btnFont_Text { get { return "字体"; } }
        public static string HE_ToolStrip_btnInsertImage_Text { get { return "插入图片"; } }
        public static string HE_ToolStrip_btnOutView_Text { get { return "新窗口查看"; } }
        public static string HE_ToolStrip_btnPaste_Text { get { return "粘贴"; } }
        public static string HE_ToolStrip_btnRedo_Text { get { return "重做"; } }
        public static string HE_ToolStrip_btnSave_Text { get { return "保存"; } }
        public static string HE_ToolStrip_btnSelectAll_Text { get { return "全选"; } }
        public static string HE_ToolStrip_btnUndo_Text { get { return "撤销"; } }
        /// <summary>
        /// Uses the FileDialog.Filter format: a label, a bar, then the same patterns separated by
        /// semicolons. The label and pattern parts must stay paired, or the dialog rejects the
        /// filter when it is assigned.
        /// </summary>
        public static string HT_ChooesImageFile_FileFilter { get { return "图片文件(*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp"; } }
        public static string HT_ChooesImageFile_Title { get { return "选择图片"; } }
        /// <summary>
        /// Context-menu texts, some equal to the toolbar texts but kept as separate properties:
        /// background colour, bold, copy, cut, delete, font and colour, font, italic, insert
        /// picture, superscript, paste, redo, subscript, select all and underline.
        /// </summary>
        public static string HT_TSMI_BK { get { return "背景色"; } }
        public static string HT_TSMI_Bold { get { return "粗体"; } }
        public static string HT_TSMI_COPY { get { return "复制"; } }
        public static string HT_TSMI_CUT { get { return "剪切"; } }
        public static string HT_TSMI_Delete { get { return "删除"; } }
        public static string HT_TSMI_FS { get { return "字体和颜色"; } }
        public static string HT_TSMI_Font { get { return "字体"; } }
        public static string HT_TSMI_I { get { return "斜体"; } }
        public static string HT_TSMI_II { get { return "插入图片"; } }
        /// <summary>
        /// HT_TSMI_P gives the superscript text and HT_TSMI_S the subscript text.
        /// </summary>
        public static string HT_TSMI_P { get { return "上标"; } }
        public static string HT_TSMI_PASTE { get { return "粘贴"; } }
        public static string HT_TSMI_Redo { get { return "重做"; } }
        public static string HT_TSMI_S { get { return "下标"; } }
        public static string HT_TSMI_SA { get { return "全选"; } }
        public static string HT_TSMI_U { get { return "下划线"; } }
    }
}
