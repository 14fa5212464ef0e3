/*
 * Supplies a right-click menu for the HTML editor whose items forward each click to the editor
 * core's FunctionExtender. The constructor first builds one EventHandler per command and then the
 * item tree: a font submenu with style and colour entries, an insert-image item, and clipboard,
 * select-all, delete and undo items, all labelled and iconed from Resources. The HTMLEditorCore
 * property is the only shared state, and every handler reads it on click, so it must be assigned
 * before the menu is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.HTMLEdit
{
    using Resources = EvleVo.KMS.Clients.UI.Resources;
    /// <summary>
    /// Derives from ContextMenuStrip so it can be attached to a control as its context menu, and
    /// implements the extender interface whose HTMLEditorCore property carries the core that the
    /// handlers call.
    /// </summary>
    public class HTMLEditContextMenuStrip : ContextMenuStrip, HTMLEditorInterface.IHTMLEditorCoreExtender
    {
        //定义菜单Item的事件Handle
        private System.EventHandler ContextMenu_CutMenuItem;
        private System.EventHandler ContextMenu_CopyMenuItem;
        private System.EventHandler ContextMenu_PasteMenuItem;
        private System.EventHandler ContextMenu_DeleteMenuItem;
        private System.EventHandler ContextMenu_UndoMenuItem;
        private System.EventHandler ContextMenu_SelectAllMenuItem;
        private System.EventHandler ContextMenu_InsertImageMenuItem;

        /// <summary>
        /// Font submenu handlers; each field is assigned once in InitializeComponent and handed to
        /// its menu item as the click handler.
        /// </summary>
        private System.EventHandler ContextMenu_BMenuItem;
        private System.EventHandler ContextMenu_IMenuItem;
        private System.EventHandler ContextMenu_UMenuItem;
        private System.EventHandler ContextMenu_PMenuItem;
        private System.EventHandler ContextMenu_SMenuItem;
        private System.EventHandler ContextMenu_FontMenuItem;
        private System.EventHandler ContextMenu_BlackColorMenuItem;

        private void ContextMenu_InsertImageMenuItemHandler(object sender, System.EventArgs e)
        {
            //选择图片插入
            string[] fileNameArray;
            // SelectFile fills fileNameArray only when it returns true; when it returns false
            // nothing is inserted.
            if (true == HTMLEditorCore.FunctionExtender.SelectFile(Resources.HT_ChooesImageFile_Title, Resources.HT_ChooesImageFile_FileFilter, out fileNameArray))
            {
                foreach (string fileName in fileNameArray)
                {
                    // Files are inserted in the order returned, and the first failed insert ends
                    // the loop, so with three files and a failure on the second only the first is
                    // inserted and the third is never tried.
                    if (false == HTMLEditorCore.FunctionExtender.InsertImage(fileName))
                    {
                        break;
                    }
                }
            }
        }

        private void ContextMenu_BMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Bold();
        }

        private void ContextMenu_IMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Italic();
        }

        private void ContextMenu_UMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Underline();
        }

        private void ContextMenu_PMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Sup();
        }

        private void ContextMenu_SMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Sub();
        }

        private void ContextMenu_CutMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Cut();
        }
        private void ContextMenu_CopyMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Copy();
        }
        private void ContextMenu_PasteMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Paste();
        }
        private void ContextMenu_DeleteMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Delete();
        }
        private void ContextMenu_SelectAllMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.SelectAll();
        }
        private void ContextMenu_UndoMenuItemHandler(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.Undo();
        }

        private void ContextMenu_FontMenuItemHandle(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.ChooseFontAndColor();
        }

        private void ContextMenu_BlackColorMenuItemHandle(object sender, System.EventArgs e)
        {
            HTMLEditorCore.FunctionExtender.ChooseBlackColor();
        }

        public HTMLEditContextMenuStrip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Delegates are created before AddRange because each item constructor takes the field's
        /// value at that moment; building the items first would pass null and leave those items
        /// without a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            //definition of event handle
            this.ContextMenu_CutMenuItem = new System.EventHandler(ContextMenu_CutMenuItemHandler);
            this.ContextMenu_CopyMenuItem = new System.EventHandler(ContextMenu_CopyMenuItemHandler);
            this.ContextMenu_PasteMenuItem = new System.EventHandler(ContextMenu_PasteMenuItemHandler);
            this.ContextMenu_DeleteMenuItem = new System.EventHandler(ContextMenu_DeleteMenuItemHandler);
            this.ContextMenu_UndoMenuItem = new System.EventHandler(ContextMenu_UndoMenuItemHandler);
            this.ContextMenu_SelectAllMenuItem = new System.EventHandler(ContextMenu_SelectAllMenuItemHandler);
            this.ContextMenu_InsertImageMenuItem = new System.EventHandler(ContextMenu_InsertImageMenuItemHandler);
            this.ContextMenu_BMenuItem = new System.EventHandler(ContextMenu_BMenuItemHandler);
            this.ContextMenu_IMenuItem = new System.EventHandler(ContextMenu_IMenuItemHandler);
            this.ContextMenu_UMenuItem = new System.EventHandler(ContextMenu_UMenuItemHandler);
            this.ContextMenu_PMenuItem = new System.EventHandler(ContextMenu_PMenuItemHandler);
            this.ContextMenu_SMenuItem = new System.EventHandler(ContextMenu_SMenuItemHandler);
            this.ContextMenu_FontMenuItem = new System.EventHandler(ContextMenu_FontMenuItemHandle);
            this.ContextMenu_BlackColorMenuItem = new System.EventHandler(ContextMenu_BlackColorMenuItemHandle);

            //add menu item for Tool Strip
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_Font,Resources.tsbtnChooseFont_Image,
                    new System.Windows.Forms.ToolStripItem[]
                    {
                        new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_Bold,null,ContextMenu_BMenuItem),
                        new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_I,null,ContextMenu_IMenuItem),
                        new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_U,null,ContextMenu_UMenuItem),
                        new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_P,null,ContextMenu_PMenuItem),
                        new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_S,null,ContextMenu_SMenuItem),
                        new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_FS,Resources.tsbtnChooseFont_Image,ContextMenu_FontMenuItem),
                        new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_BK,Resources.bgFontColor,new EventHandler(this.ContextMenu_BlackColorMenuItemHandle)),
                    }),
                new System.Windows.Forms.ToolStripSeparator(),
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_II,Resources.tsbtnInsertPicture_Image,ContextMenu_InsertImageMenuItem),
                new System.Windows.Forms.ToolStripSeparator(),
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_SA,Resources.selectAllToolStripMenuItem_Image,ContextMenu_SelectAllMenuItem),
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_CUT,Resources.cutToolStripMenuItem_Image,ContextMenu_CutMenuItem),
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_COPY,Resources.copyToolStripMenuItem_Image,ContextMenu_CopyMenuItem),
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_PASTE,Resources.pasteToolStripMenuItem_Image,ContextMenu_PasteMenuItem),
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_Delete,Resources.deleteToolStripMenuItem_Image,ContextMenu_DeleteMenuItem),
                new System.Windows.Forms.ToolStripMenuItem(Resources.HT_TSMI_Redo,Resources.undoToolStripMenuItem_Image,ContextMenu_UndoMenuItem)
            });
        }

        #region HTMLEditorCore
        /// <summary>
        /// Get or set the HTML Editor core 
        /// </summary>
        public HTMLEditorInterface.IHTMLEditorCore HTMLEditorCore
        {
            get
            {
                return _HTMLEditorCore;
            }
            // The core is stored as given and looked up again on every click, so replacing it
            // affects later clicks without rebuilding the menu.
            set
            {
                _HTMLEditorCore = value;
            }
        }
        HTMLEditorInterface.IHTMLEditorCore _HTMLEditorCore;
        #endregion
    }

}
