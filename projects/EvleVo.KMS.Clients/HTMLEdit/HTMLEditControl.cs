/*
 * A WinForms control that edits one note as HTML in a WebBrowser, with a toolbar whose formatting
 * and clipboard buttons pass through to the HTMLEditorCore's FunctionExtender. Setting
 * EditDocumentPath detaches the core from the browser and navigates; when DocumentCompleted
 * arrives for that same URL, the browser is handed back to the core. Saving writes the editor page
 * to a temporary folder, packs it into a per-user ".nf" file named by the note id, and then
 * creates or updates the note record and raises the application's refresh events. The public
 * fields bib, CurrentNote, IsCreate and IsNeedClose are set by the caller before a button is
 * clicked, and they decide which of these paths runs. Every save, cancel or zoom-out ends by
 * navigating back to "about:blank".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditor;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface;
using EvleVo.KMS.Clients.UI;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
namespace EvleVo.KMS.Clients.HTMLEdit
{
    using Resources = EvleVo.KMS.Clients.UI.Resources;
	/// <summary>
	/// Summary description for HTMLEditControl.
	/// </summary>
	public class HTMLEditControl : System.Windows.Forms.Control,IHTMLEditorCoreExtender, IHTMLEditChangLogSink
	{
		/// <summary>
		/// Path or URL of the page being edited; "about:blank" stands for "no note loaded", and the
		/// save, cancel and zoom-out handlers set it back to this value.
		/// </summary>
		String _editDocumentPath = "about:blank";
		/// <summary>
		/// Created once on first navigation and kept in a field, so editWebBrowser1_Navigated can
		/// detach it again.
		/// </summary>
		private System.Windows.Forms.WebBrowserDocumentCompletedEventHandler eventHandler;
        public EvleVo.KMS.Clients.Model.Bibliography bib;  //保存文献 续在点编辑笔记的时 获取到当前选择的电子书  保存至已选择的电子书
        public Note CurrentNote;//保存注 续在点击编辑时 次变量赋值
        public bool IsCreate = false;//判断是否创建新笔记
        public bool IsNeedClose = false;//此属性的作用用于 保存和放弃笔记时的操作 如果此属性为TRUE 则直接关闭容器 如果是FALSE 则发消息 
        //此属性的更改 将由连续新建笔记中左边的ComboBox里的值指定
        //判断是否 需要离开此页  比如点中隐藏按钮 在 离开页前  验证是否需要保存笔记内容
        //同时此属性 可供  新建笔记判断 操作是否保存笔记
        public bool IsClose = false;

		public string EditDocumentPath
		{
			get
			{
				return _editDocumentPath;
			}
			set
			{
				_editDocumentPath = value;
                // From here until editWebBrowser1_Navigated runs, the core has no browser, so its
                // FunctionExtender calls do not act on a half-loaded page.
                this.HTMLEditorCore.EditWebBrowser = null;

				// A null value is stored as the path and leaves the core detached; no navigation
				// takes place.
				if ( value == null )
				{
					return;
				}
                //这里先验证 再赋值
                if (_editDocumentPath != "about:blank")
                {
                    // new Uri throws UriFormatException when the stored value is not an absolute
                    // URI or file path.
                    this.editWebBrowser1.Url = new Uri(_editDocumentPath);
                }
                else
                {
                    this.editWebBrowser1.Url = new Uri(_editDocumentPath);
                }
                if (this.eventHandler == null)
                {
                    this.eventHandler = new WebBrowserDocumentCompletedEventHandler(this.editWebBrowser1_Navigated);
                }
                // The handler stays attached until a DocumentCompleted event arrives whose URL
                // equals the current path.
                this.editWebBrowser1.DocumentCompleted += this.eventHandler;
                // Where the browser has no engine the core loads the page into IE's stand-in.
                this.htmlEditorCore1.Navigate(_editDocumentPath);
			}
		}

        /// <summary>
        /// DocumentCompleted can also fire for pages other than the one requested, so only the
        /// event whose URL matches _editDocumentPath reattaches the browser to the core and
        /// detaches this handler.
        /// </summary>
        private void editWebBrowser1_Navigated(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (e.Url != new Uri(_editDocumentPath))
            {
                return;
            }
            
            HTMLEditorCore.EditWebBrowser = this.editWebBrowser1;
            this.editWebBrowser1.DocumentCompleted -= this.eventHandler;

            if ( this.HTMLEditorCore.BaseHTMLDocument.designMode != "On" )
            {
            }
        }
		public HTMLEditControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
        /// <summary>
        /// Focus is forwarded to the browser so that keystrokes reach the editable page and not the
        /// host control.
        /// </summary>
        override protected void OnGotFocus(EventArgs e)
        {
            this.editWebBrowser1.Focus();
            base.OnGotFocus (e);
        }
        /// <summary>
        /// 保存 当编辑的笔记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        #region 笔记保存与取消保存
        private void btnSave_Click(object sender, EventArgs e)
        {
            // This is set before any check, so it stays true even when the save fails or there is
            // no bibliography.
            this.IsClose = true;//设置  已经关闭所以页面
            // With no bibliography nothing is saved; the refresh call passes a null note, and the
            // method returns without closing the form or resetting the page.
            if (bib == null)
            {
                EvleVoApplication.Application.OnRefreshNote(null, RefreshBibOperation.Create);
                return;
            }
            if (CurrentNote != null)
            {
                if (this.IsCreate == true)
                {
                    // The id is assigned before SaveNoteContent because that method names the
                    // ".nf" file from note.NoteId.
                    CurrentNote.NoteId = Guid.NewGuid();
                }
                // SaveNoteContent reports its own failures; on one the note stays in the editor
                // and no record is written.
                if (SaveNoteContent(CurrentNote) == false)//保存笔记
                {
                    return;
                }
                // The body lives in the packed ".nf" file, so the record written below carries an
                // empty Content.
                CurrentNote.Content = string.Empty;
                if (this.IsCreate == true)
                {
                    //这些值是 用SQL插入的时候 必须的填充的
                    CurrentNote.BibliographyId = bib.BibliographyId; ;
                    // DateCreated and LastUpdate come from two separate DateTime.Now reads, so
                    // they may differ by a few ticks.
                    CurrentNote.DateCreated = DateTime.Now;
                    CurrentNote.Deleted = ItemDeleted.None;
                    CurrentNote.IsPDFNote = false;
                    CurrentNote.LastUpdate = DateTime.Now;
                    BuinessSpace.BLLNote.Create(CurrentNote, bib);
                    // Clearing the flag means that a second save of the same note takes the Update
                    // branch.
                    IsCreate = false;
                    EvleVoApplication.Application.OnRefreshNote(CurrentNote, RefreshBibOperation.Create);
                }
                else
                {
                    
                    BuinessSpace.BLLNote.Update(CurrentNote, bib);
                    EvleVoApplication.Application.OnRefreshNote(CurrentNote, RefreshBibOperation.Update);
                }

                //向刷新书本的委托
                List<EvleVo.KMS.Clients.Model.Bibliography> bibList = new List<EvleVo.KMS.Clients.Model.Bibliography>();
                bibList.Add(bib);
                EvleVoApplication.Application.OnRefreshBibliographyChange(bibList, RefreshBibOperation.Update);
                this.editWebBrowser1.DocumentText = string.Empty;
            }

            // When CurrentNote is null, no record is written, but the form may still close and the
            // page is still reset; the cast requires Parent to be a Form, otherwise it throws
            // InvalidCastException.
            if (IsNeedClose == true)
            {
                ((Form)this.Parent).Close();
            }
            // The reset detaches the core and loads a blank page through the EditDocumentPath
            // setter.
            EditDocumentPath = "about:blank";

       }
        /// <summary>
        /// Discards the current edits, asking first only when the core reports changed text; the
        /// default button of that prompt is Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            IsClose = true; //设置  已经关闭所以页面

            // IsClose changes before the prompt, so it stays changed when the user keeps editing;
            // IsCreate is cleared only once the edits are dropped, so a new note stays new.
            if (this.htmlEditorCore1.TextChanged == true)
            {
                DialogResult result = MessageBox.Show(this, Resources.HE_NM_CancleSave, Resources.HE_NM_CancleSaveTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            IsCreate = false;
            if (IsNeedClose == true)
            {
                ((Form)this.Parent).Close();
            }
            else
            {
                // When the form is not closed, the application is told to refresh with a null
                // note, as it is after a save with no bibliography.
                EvleVoApplication.Application.OnRefreshNote(null, RefreshBibOperation.Create);
            }
            this.editWebBrowser1.DocumentText = string.Empty;
            EditDocumentPath = "about:blank";
        }
        #endregion
        /// <summary>
        /// Opens the note in a modal NoteDetail window; runs only when both a note and a
        /// bibliography are set, but the editor is always reset afterwards.
        /// </summary>
        private void btnOutView_Click(object sender, EventArgs e)
        {
            if (this.CurrentNote != null && bib != null)
            {
                NoteDetail Noted = new NoteDetail();

                if (this.htmlEditorCore1.TextChanged == true)
                {
                    // The folder under the Internet cache is named from the Year, Month, Day and
                    // Second values joined with no separators and no zero padding.
                    string saveTemppath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache), string.Format("{0}{1}{2}{3}",
                        DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Second));

                    if (this.HTMLEditorCore.FunctionExtender.SaveTo(saveTemppath) == true)
                    {
                        // The dialog is pointed at content.html inside the folder SaveTo wrote, so
                        // unsaved edits appear in the larger view.
                        Noted.TempContent = @"file:\\\" + saveTemppath + @"\content.html";
                    }
                    else
                    {
                        // If writing the temporary copy fails, the dialog shows the last loaded
                        // page, without the unsaved edits.
                        Noted.TempContent = EditDocumentPath;
                    }
                }
                else
                {
                    Noted.TempContent = EditDocumentPath;
                }
                if (IsCreate == true)
                {
                    Noted.IsCreate = true;
                    Noted.Text = "新建笔记";

                }
                else
                {
                    Noted.Text = "编辑笔记";
                }
                // The creation flag moves to the dialog before it opens; this control no longer
                // treats the note as new.
                IsCreate = false;
                EvleVoApplication.Application.OnHideNoteEidt();
                Noted.Icon = Resources.EvleVo;
                Noted.CurrentNote = CurrentNote;
                // Tells the dialog whether the text was changed here, read before this control is
                // reset below.
                Noted.isEdit = this.htmlEditorCore1.TextChanged;
                Noted.CurrentBib = bib;
                Noted.ShowDialog();
            }
            // Runs after ShowDialog returns, or right away when there was no note or bibliography.
            this.editWebBrowser1.DocumentText = string.Empty;
            EditDocumentPath = "about:blank";
        }
		private void btnColor_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.ChooseBlackColor();
		}

		private void btnFont_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.ChooseFontAndColor( );
		}

		private void btnAlignLeft_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.SetTextAlign(HTMLTextAlign.Left);
		}

		private void btnAlignCenter_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.SetTextAlign(HTMLTextAlign.Center);
		}

		private void btnAlignRigth_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.SetTextAlign(HTMLTextAlign.Right);
		}

		private void btnInsertImage_Click(object sender, EventArgs e)
		{
			string[] files = null;
			// Returns false when no file was chosen; otherwise images go in in the order selected,
			// and the loop stops at the first one that InsertImage rejects.
			if ( this.HTMLEditorCore.FunctionExtender.SelectFile(Resources.HT_ChooesImageFile_Title, Resources.HT_ChooesImageFile_FileFilter, out files) )
			{
				foreach ( string fileName in files )
				{
					if ( !this.HTMLEditorCore.FunctionExtender.InsertImage(fileName) )
					{
						break;
					}
				}
			}
		}

		private void btnUndo_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.Undo();
		}

		private void btnRedo_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.Redo();
		}

		private void btnCut_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.Cut();
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.Copy();
		}

		private void btnPaste_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.Paste();
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			this.HTMLEditorCore.FunctionExtender.SelectAll();
		}
        //功能操作

        //是否只阅读
        public void HideShowDetail()
        {
            this.btnOutView.Visible = false;
            this.btnFont.Visible = true;
            this.btnColor.Visible = true;
        }



		/// <summary>
		/// Safe Value Getter/Setter from HTMLEditorCoreExtender
		/// </summary>
		public IHTMLEditorCore HTMLEditorCore
		{
			// Hands out the designer-created core; every toolbar action and the save path reach
			// the editor through it.
			get
			{
				return this.htmlEditorCore1;
			}
			set
			{
			}
		}

		
		/// <summary>
		/// Disposes the designer container when disposing is true, then lets the base class release
		/// the window.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.editWebBrowser1 = new System.Windows.Forms.WebBrowser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.btnOutView = new System.Windows.Forms.ToolStripButton();
            this.btnColor = new System.Windows.Forms.ToolStripButton();
            this.btnFont = new System.Windows.Forms.ToolStripButton();
            this.btnAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.btnAlignCenter = new System.Windows.Forms.ToolStripButton();
            this.btnAlignRigth = new System.Windows.Forms.ToolStripButton();
            this.btnInsertImage = new System.Windows.Forms.ToolStripButton();
            this.btnUndo = new System.Windows.Forms.ToolStripButton();
            this.btnRedo = new System.Windows.Forms.ToolStripButton();
            this.btnCut = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnPaste = new System.Windows.Forms.ToolStripButton();
            this.btnSelectAll = new System.Windows.Forms.ToolStripButton();
            this.htmlEditorCore1 = new EvleVo.KMS.Clients.HTMLEdit.HTMLEditor.HTMLEditorCore();
            this.editContextMenuStrip = new EvleVo.KMS.Clients.HTMLEdit.HTMLEditContextMenuStrip();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // editWebBrowser1
            // 
            this.editWebBrowser1.AllowWebBrowserDrop = false;
            this.editWebBrowser1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.editWebBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.editWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.editWebBrowser1.Name = "editWebBrowser1";
            this.editWebBrowser1.TabIndex = 0;
            this.editWebBrowser1.ScriptErrorsSuppressed = true;
            this.editWebBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel,
            this.btnOutView,
            this.btnColor,
            this.btnFont,
            this.btnAlignLeft,
            this.btnAlignCenter,
            this.btnAlignRigth,
            this.btnInsertImage,
            this.btnUndo,
            this.btnRedo,
            this.btnCut,
            this.btnCopy,
            this.btnPaste,
            this.btnSelectAll});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(800, 25);
            this.toolStrip1.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = Resources.tsbtnSave_Image;
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(23, 23);
            this.btnSave.Text = Resources.HE_ToolStrip_btnSave_Text;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCancel.Image = Resources.CancelSaveNote;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(23, 23);
            this.btnCancel.Text = Resources.HE_ToolStrip_btnCancel_Text;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOutView
            // 
            this.btnOutView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOutView.Image = Resources.zoom_in;
            this.btnOutView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOutView.Name = "btnOutView";
            this.btnOutView.Size = new System.Drawing.Size(23, 23);
            this.btnOutView.Text = Resources.HE_ToolStrip_btnOutView_Text;
            this.btnOutView.Click += new System.EventHandler(this.btnOutView_Click);
            // 
            // btnColor
            // 
            this.btnColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColor.Image = Resources.tsbtnFontColor_Image;
            this.btnColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(23, 23);
            this.btnColor.Text = Resources.HE_ToolStrip_btnColor_Text;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnFont
            // 
            this.btnFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFont.Image = Resources.tsbtnChooseFont_Image;
            this.btnFont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(23, 23);
            this.btnFont.Text = Resources.HE_ToolStrip_btnFont_Text;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnAlignLeft
            // 
            this.btnAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignLeft.Image = Resources.tsbtnAlignLeft_Image;
            this.btnAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignLeft.Name = "btnAlignLeft";
            this.btnAlignLeft.Size = new System.Drawing.Size(23, 23);
            this.btnAlignLeft.Text = Resources.HE_ToolStrip_btnAlignLeft_Text;
            this.btnAlignLeft.Click += new System.EventHandler(this.btnAlignLeft_Click);
            // 
            // btnAlignCenter
            // 
            this.btnAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignCenter.Image = Resources.tsbtnAlignCenter_Image;
            this.btnAlignCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignCenter.Name = "btnAlignCenter";
            this.btnAlignCenter.Size = new System.Drawing.Size(23, 23);
            this.btnAlignCenter.Text = Resources.HE_ToolStrip_btnAlignCenter_Text;
            this.btnAlignCenter.Click += new System.EventHandler(this.btnAlignCenter_Click);
            // 
            // btnAlignRigth
            // 
            this.btnAlignRigth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignRigth.Image = Resources.tsbtnAlignRight_Image;
            this.btnAlignRigth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignRigth.Name = "btnAlignRigth";
            this.btnAlignRigth.Size = new System.Drawing.Size(23, 23);
            this.btnAlignRigth.Text = Resources.HE_ToolStrip_btnAlignRight_Text;
            this.btnAlignRigth.Click += new System.EventHandler(this.btnAlignRigth_Click);
            // 
            // btnInsertImage
            // 
            this.btnInsertImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsertImage.Image = Resources.tsbtnInsertPicture_Image;
            this.btnInsertImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsertImage.Name = "btnInsertImage";
            this.btnInsertImage.Size = new System.Drawing.Size(23, 23);
            this.btnInsertImage.Text = Resources.HE_ToolStrip_btnInsertImage_Text;
            this.btnInsertImage.Click += new System.EventHandler(this.btnInsertImage_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUndo.Image = Resources.undoToolStripMenuItem_Image;
            this.btnUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(23, 23);
            this.btnUndo.Text = Resources.HE_ToolStrip_btnUndo_Text;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRedo.Image = Resources.redoToolStripMenuItem_Image;
            this.btnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(23, 23);
            this.btnRedo.Text = Resources.HE_ToolStrip_btnRedo_Text;
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // btnCut
            // 
            this.btnCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCut.Image = Resources.cutToolStripMenuItem_Image;
            this.btnCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(23, 23);
            this.btnCut.Text = Resources.HE_ToolStrip_btnCut_Text;
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCopy.Image = Resources.copyToolStripMenuItem_Image;
            this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(23, 23);
            this.btnCopy.Text = Resources.HE_ToolStrip_btnCopy_Text;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPaste.Image = Resources.pasteToolStripMenuItem_Image;
            this.btnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(23, 23);
            this.btnPaste.Text = Resources.HE_ToolStrip_btnPaste_Text;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSelectAll.Image = Resources.selectAllToolStripMenuItem_Image;
            this.btnSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(23, 23);
            this.btnSelectAll.Text = Resources.HE_ToolStrip_btnSelectAll_Text;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // htmlEditorCore1
            // 
            this.htmlEditorCore1.Settings.Add(new EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditorCoreSetting() { Key = EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.SettingKeyEnum.DefaultCharSet, Value = "utf-8" });
            this.htmlEditorCore1.Settings.Add(new EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditorCoreSetting() { Key = EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.SettingKeyEnum.MaxImageWidth, Value = "800" });
            this.htmlEditorCore1.Settings.Add(new EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditorCoreSetting() { Key = EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.SettingKeyEnum.MaxImageHeight, Value = "600" });
            this.htmlEditorCore1.Settings.Add(new EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.HTMLEditorCoreSetting() { Key = EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon.SettingKeyEnum.UseUnicode, Value = "false" });
            this.htmlEditorCore1.EditWebBrowser = this.editWebBrowser1;
            this.htmlEditorCore1.EditControl = this;
            this.htmlEditorCore1.ContextMenu = this.editContextMenuStrip;
            // 
            // HTMLEditControl
            // 
            this.Controls.Add(this.editWebBrowser1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "HTMLEditControl";
            this.Size = new System.Drawing.Size(800, 600);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

        #region override window logic
		/// <summary>
		/// Auto resize the window content to correct size
		/// </summary>
		private void AutoSetEditHeight()
		{
			// The browser is docked to the bottom, so its height is the control height minus the
			// toolbar height; for example 600 - 25 = 575 with the designer sizes.
			int curEditHeight =  this.Height - this.toolStrip1.Height;
            // The height is assigned only when it differs, so repeated calls from the four
            // overrides below leave a matching height untouched.
            if (curEditHeight != this.editWebBrowser1.Height)
            {
                this.editWebBrowser1.Height = curEditHeight;
            }

		}

		protected override void OnSizeChanged(EventArgs e)
		{
			AutoSetEditHeight();
			base.OnSizeChanged (e);
		}

		protected override void OnResize(EventArgs e)
		{
			AutoSetEditHeight();
			base.OnResize(e);
		}

		protected override void OnClientSizeChanged(EventArgs e)
		{
			AutoSetEditHeight();
			base.OnClientSizeChanged (e);
		}

		/// <summary>
		/// Sets the browser height once before the control is first shown.
		/// </summary>
		protected override void OnCreateControl()
		{
			AutoSetEditHeight();
			base.OnCreateControl ();
		}
        #endregion

        #region IHTMLEditChangLogSink Members

        /// <summary>
        /// The log bytes and their length are ignored; each change log from the core only raises
        /// TextChanged on this control.
        /// </summary>
        public void Notify(byte[] log, int logRecordLength)
        {
            OnTextChanged(new EventArgs());
        }

 
        #endregion


        /// <summary>
        /// 保存相关
        /// </summary>
        /// <param name="note"></param>
#region 保存临时文件或清空文件  
        public bool SaveNoteContent(Note note)
        { 
            //数据暂存
            string saveTemppath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache), string.Format("{0}{1}{2}{3}",
                                  DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Second));

            // Returns true only when the page was written, packed into "<NoteId>.nf" under the
            // user's note folder, and the temporary folder was removed; each failure shows a
            // message box and returns false.
            DirectoryInfo curDir = new DirectoryInfo(saveTemppath);            
            if (this.HTMLEditorCore.FunctionExtender.SaveTo(saveTemppath) == true)
            {
                //已有笔记文件 打包成功后再替换
                string noteDataPath = System.IO.Path.Combine(Configuration.ConfigurationTools.GetUserNoteData(Configuration.UserContext.Current.UserId),
                                        note.NoteId + ".nf");

                // The folder is packed into a file beside the note file first, so an existing
                // .nf file is replaced only once packing has succeeded. If packing fails, the old
                // file is kept and the temporary folder stays on disk.
                string packedPath = noteDataPath + ".tmp";
                if (System.IO.File.Exists(packedPath) == true)
                {
                    System.IO.File.Delete(packedPath);
                }

                // A result of 0 means the pack succeeded; any other code is appended to the
                // message shown to the user.
                int errcode = NoteNativeMethods.PacketDirToFile(saveTemppath, packedPath);
                if (errcode != 0)
                {
                    //打包异常
                    MessageBox.Show("笔记数据保存失败, 请联系我们的技术支持帮您解决问题。"+ errcode.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Overwrite is true, so an existing note file is replaced in one copy; the packed
                // file is then deleted.
                System.IO.File.Copy(packedPath, noteDataPath, true);
                System.IO.File.Delete(packedPath);
                
                //打包完成删除临时文件夹
                if (curDir.Exists)
                {
                    // A recursive delete removes the saved page together with its images.
                    curDir.Delete(true);
                }
                return true;
            }
            else
            {
                // When SaveTo fails, nothing is packed and the existing note file stays as it was.
                MessageBox.Show("笔记数据保存失败(保存临时文件夹内容失败), 请联系我们的技术支持帮您解决问题。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);           
                return false;
            }
       }
#endregion 
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The browser that shows the editable page; EditDocumentPath and the designer attach it to
        /// htmlEditorCore1.
        /// </summary>
        public System.Windows.Forms.WebBrowser editWebBrowser1;
        /// <summary>
        /// The editing core; its EditWebBrowser is cleared and restored on each navigation, and its
        /// TextChanged flag drives the cancel prompt and the zoom-out copy.
        /// </summary>
        private HTMLEditorCore htmlEditorCore1;
        public HTMLEditContextMenuStrip editContextMenuStrip;
        public ToolStrip toolStrip1;
        private ToolStripButton btnSave;
        private ToolStripButton btnCancel;
        private ToolStripButton btnColor;
        private ToolStripButton btnFont;
        private ToolStripButton btnAlignCenter;
        private ToolStripButton btnAlignLeft;
        private ToolStripButton btnAlignRigth;
        private ToolStripButton btnInsertImage;
        private ToolStripButton btnCut;
        private ToolStripButton btnCopy;
        private ToolStripButton btnPaste;
        private ToolStripButton btnSelectAll;
        private ToolStripButton btnUndo;
        private ToolStripButton btnRedo;
        private ToolStripButton btnOutView;

    }
}
