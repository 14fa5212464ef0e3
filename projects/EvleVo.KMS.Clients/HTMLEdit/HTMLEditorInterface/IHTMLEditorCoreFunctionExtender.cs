/*
 * Declares the higher-level editing operations an extender performs on its editor core: clipboard,
 * undo and redo, selection, character styling, images, fonts, colors, alignment, file selection
 * and saving to a folder. Most return a bool for success, and GetCurrentStyle returns a
 * CurrentStyle instead.
 */
using MSHTML;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
    public interface IHTMLEditorCoreFunctionExtender :
        IHTMLEditorCoreExtender
    {
        bool Copy();

        bool Paste();

        bool Cut();

        bool Undo();

        bool Redo();

        bool Delete();

        bool SelectAll();

        bool Regular();

        bool Bold();

        bool Italic();

        bool Underline();

        bool Strikeout();

        bool InsertImage(string ImagePath);

        bool Sup();

        bool Sub();

        /// <summary>
        /// The chosen paths come back through the out array, alongside the bool result.
        /// </summary>
        bool SelectFile(string title, string fileFilter, out string[] filePath);

        bool SetFont(string fontName);

        bool SetFontSize(float fontSize);

        bool SetFColor(int fontColor);

        bool SetBColor(int bgColor);

        bool SetTextAlign(HTMLTextAlign textAlign);

        bool ChooseFontAndColor();

        bool ChooseBlackColor();

        CurrentStyle GetCurrentStyle();

        bool SaveTo(string saveFolder);

        void AutoSetImageSize(HTMLImg img);
    }
}
