/*
 * Customises the HTML editor's behaviour by overriding its base designer's event hooks. On first
 * initialisation it adds a default stylesheet and, if the body is empty, gives it an empty
 * paragraph. Every key press marks the text as changed and notifies the edit control's change log.
 * Mouse-down on an image remembers it, and a later click on the body auto-sizes that image.
 */
using System;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface;
using System.Windows.Forms;

using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditor;
using EvleVo.KMS.Clients.Resources;
using System.Runtime.InteropServices;
using MSHTML;
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorExtender
{
    [ComVisible(true)]
    public class DefaultEvleVoHTMLEditDesigner : EvleVoHTMLEditDesignerBase
    {
        /// <summary>
        /// Set by MouseDown when an IMG is pressed and read by MouseClick. It is cleared only when
        /// auto-sizing throws, so later body clicks keep resizing the same image.
        /// </summary>
        private MSHTML.HTMLImg lastImg;

        #region overridefunctions

        public override void EditorFirstInit()
        {
            try
            {
                // A failed cast or stylesheet error is swallowed here, so the empty-body check
                // below still runs. The index -1 appends the new stylesheet after any existing
                // ones.
                MSHTML.IHTMLStyleSheet styleSheet = ((MSHTML.DispHTMLDocument)this.EditorCore.BaseHTMLDocument).createStyleSheet("", -1);
                styleSheet.cssText = EvleVo.KMS.Clients.Resources.Resources.HE_DefaultStyle;
            }
            catch (Exception)
            {
            }
            if (string.IsNullOrEmpty(EditorCore.BaseHTMLDocument.body.innerHTML))
            {
                // An empty body always starts with one empty paragraph as its content.
                EditorCore.BaseHTMLDocument.body.innerHTML = "<P></P>";
            }
        }

        public override EventProcessResult KeyDown(MSHTML.IHTMLElement souces, IHTMLEventObj pIEventObj)
        {
            if (EditorCore.EditControl != null)
            {
                // Any key counts as an edit, even non-typing keys. Errors from these casts are
                // swallowed, and the base handler still runs.
                try
                {
                    (EditorCore as HTMLEditorCore).TextChanged = true;
                    (EditorCore.EditControl as IHTMLEditChangLogSink).Notify(null, 0);
                }
                catch {}
            }
            return base.KeyDown(souces, pIEventObj);
        }

        public override EventProcessResult ContextMenu(MSHTML.IHTMLElement souces, HTMLEditMouseEvent args)
        {
            if (HTMLEditorCore.ContextMenu != null)
            {
                HTMLEditorCore.ContextMenu.Show(args.IEventObj.screenX, args.IEventObj.screenY);
            }
            // Cancle is returned whether or not a menu was shown.
            return EventProcessResult.Cancle;
        }

        public override EventProcessResult MouseClick(MSHTML.IHTMLElement souces, HTMLEditMouseEvent args)
        {
            // The image is resized only when the body is clicked after an image was pressed, not
            // when the image itself is clicked.
            if (args.srcElementType == HTMLElementType.BODY && lastImg != null)
            {
                try
                {
                    HTMLEditorCore.FunctionExtender.AutoSetImageSize(lastImg);
                }
                catch {
                    lastImg = null;
                }
            }
            return base.MouseClick(souces, args);
        }

        public override EventProcessResult MouseDown(MSHTML.IHTMLElement souces, HTMLEditMouseEvent args)
        {
            if (args.srcElementType == HTMLElementType.IMG)
            {
                // Yields null if the source is not an HTMLImg.
                lastImg = args.IEventObj.srcElement as MSHTML.HTMLImg;
            }
            return base.MouseDown(souces, args);
        }
        #endregion
    }
}
