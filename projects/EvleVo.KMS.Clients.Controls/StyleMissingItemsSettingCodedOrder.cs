/*
 * A settings panel that decides how a missing author, publication place or publisher is handled
 * for one language in the style held by StyleGeneral.Journal. The constructor finds or creates
 * that language's ReferenceList, shows its stored modes in three radio groups, and then lets the
 * event handlers write each user choice back. Each handler changes the shared refList, sets
 * StyleGeneral.IsChanged and stores the list again under the language key. The tooltip is
 * owner-drawn: Popup picks a bitmap and sizes the tip, then Draw paints that bitmap beside the tip
 * text.
 */
using System;


using System.ComponentModel;

using System.Drawing;

using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;



namespace EvleVo.KMS.Clients.Controls

{
	/// <summary>
	/// Each of the three groups maps its radio buttons onto one MissingItem of refList:
	/// MissingAuthor, MissingPlace or MissingPublisher.
	/// </summary>
	public class StyleMissingItemsSettingCodedOrder : UserControl

	{

		/// <summary>
		/// The entry being edited; it is the same object stored in
		/// StyleGeneral.Journal.ReferenceList, so the handlers change the journal's data directly.
		/// </summary>
		private ReferenceList refList;

		/// <summary>
		/// Supplies ISOLanguageName, the key under which refList is looked up and stored again.
		/// </summary>
		private LanguageSystem language;

		/// <summary>
		/// Set in ttCue_Popup and read in ttCue_Draw, so a tip's bitmap is always the one its own
		/// Popup chose.
		/// </summary>
		private Bitmap bit;

		private System.Windows.Forms.GroupBox groupBox3;

		private System.Windows.Forms.Label lblPressReplaceText;

		private System.Windows.Forms.RadioButton rdoPressReplaceText;

		private System.Windows.Forms.RadioButton rdoPressOmit;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.Label lblCityReplaceText;

		private System.Windows.Forms.TextBox txtNoCityRep;

		private System.Windows.Forms.RadioButton rdoCityOmit;

		private System.Windows.Forms.RadioButton rdoCityReplaceText;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.RadioButton rdoFullTitleReplace;

		private System.Windows.Forms.RadioButton rdoAbbrTitleReplace;

		private System.Windows.Forms.Label lblAuthorReplaceText;

		private System.Windows.Forms.TextBox txtNoAuthorRep;

		private System.Windows.Forms.RadioButton rdoAuthorReplaceText;

		private System.Windows.Forms.RadioButton rdoAuthorOmit;

		/// <summary>
		/// Owner-drawn in InitializeComponent with zero delays, so each tip shows at once and is
		/// painted by ttCue_Draw.
		/// </summary>
		private System.Windows.Forms.ToolTip ttCue;

		private System.Windows.Forms.TextBox txtNoPressRep;

		private System.Windows.Forms.RadioButton rdordoPressReplaceUrl;

		private System.Windows.Forms.RadioButton rdoCityReplceUrl;

		/// <summary>
		/// Owns ttCue and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds the controls, shows the stored settings for lan, and only after that wires the
		/// handlers, so loading the values never counts as a user edit.
		/// </summary>
		public StyleMissingItemsSettingCodedOrder(LanguageSystem lan)

		{

			//

			// Windows 窗体设计支持所必需的

			//

			InitializeComponent();



			// InitializeComponent has already attached these handlers; they are removed here so
			// that setting Checked and Text below neither sets IsChanged nor rewrites the journal
			// entry.
			this.rdoPressReplaceText.CheckedChanged -= new System.EventHandler(this.rdoPressReplaceText_CheckedChanged);

			this.txtNoPressRep.TextChanged -= new System.EventHandler(this.txtNoPressRep_TextChanged);

			this.rdoPressOmit.CheckedChanged -= new System.EventHandler(this.rdoPressOmit_CheckedChanged);

			this.txtNoCityRep.TextChanged -= new System.EventHandler(this.txtNoCityRep_TextChanged);

			this.rdoCityOmit.CheckedChanged -= new System.EventHandler(this.rdoCityOmit_CheckedChanged);

			this.rdoCityReplaceText.CheckedChanged -= new System.EventHandler(this.rdoCityReplaceText_CheckedChanged);

			this.rdoFullTitleReplace.CheckedChanged -= new System.EventHandler(this.rdoFullTitleReplace_CheckedChanged);

			this.rdoAbbrTitleReplace.CheckedChanged -= new System.EventHandler(this.rdoAbbrTitleReplace_CheckedChanged);

			this.txtNoAuthorRep.TextChanged -= new System.EventHandler(this.txtNoAuthorRep_TextChanged);

			this.rdoAuthorReplaceText.CheckedChanged -= new System.EventHandler(this.rdoAuthorReplaceText_CheckedChanged);

			this.rdoAuthorOmit.CheckedChanged -= new System.EventHandler(this.rdoAuthorOmit_CheckedChanged);

			this.rdoCityReplceUrl.CheckedChanged -= new System.EventHandler(this.rdoCityReplceUrl_CheckedChanged);

			this.rdordoPressReplaceUrl.CheckedChanged -= new System.EventHandler(this.rdordoPressReplaceUrl_CheckedChanged);

			this.language = lan;

			// 初始化

			if (StyleGeneral.Journal.ReferenceList.TryGetValue(lan.ISOLanguageName, out refList))

			{

				// A key that is present but maps to null gets a fresh list below; the designer
				// defaults (every group on Omit, text boxes disabled) then stay on screen.
				if (refList != null)

				{

					// A mode with no case here, such as UrlExistOfOmitted for the author, leaves
					// the designer's Omit button checked.
					switch (refList.MissingAuthor.MissingItemE)

					{

						case MissingItem.MissingItemEnum.Omit:

							rdoAuthorOmit.Checked = true;

							break;

						case MissingItem.MissingItemEnum.ReplaceText:

							rdoAuthorReplaceText.Checked = true;

							// The designer disables every replacement box, so it is enabled only
							// when the stored mode uses its text.
							txtNoAuthorRep.Enabled = true;

							break;

						case MissingItem.MissingItemEnum.FullTitleReplace:

							rdoFullTitleReplace.Checked = true;

							break;

						case MissingItem.MissingItemEnum.AbbrTitleReplace:

							rdoAbbrTitleReplace.Checked = true;

							break;

					}

					// The replacement text is shown whatever the mode, so it is still there if the
					// user later picks ReplaceText.
					txtNoAuthorRep.Text = refList.MissingAuthor.ReplaceText;

					// Place and publisher offer UrlExistOfOmitted instead of the two title modes
					// the author group has.
					switch (refList.MissingPlace.MissingItemE)

					{

						case MissingItem.MissingItemEnum.Omit:

							rdoCityOmit.Checked = true;

							break;

						case MissingItem.MissingItemEnum.ReplaceText:

							rdoCityReplaceText.Checked = true;

							txtNoCityRep.Enabled = true;

							break;

						case MissingItem.MissingItemEnum.UrlExistOfOmitted:

							rdoCityReplceUrl.Checked = true;

							break;

					}

					txtNoCityRep.Text = refList.MissingPlace.ReplaceText;

					switch (refList.MissingPublisher.MissingItemE)

					{

						case MissingItem.MissingItemEnum.Omit:

							rdoPressOmit.Checked = true;

							break;

						case MissingItem.MissingItemEnum.ReplaceText:

							rdoPressReplaceText.Checked = true;

							txtNoPressRep.Enabled = true;

							break;

						case MissingItem.MissingItemEnum.UrlExistOfOmitted:

							rdordoPressReplaceUrl.Checked = true;

							break;

					}

					txtNoPressRep.Text = refList.MissingPublisher.ReplaceText;

				}

				else

				{

					// This new list is not put into the dictionary here; the first handler's
					// Remove and Add store it in place of the null value.
					refList = new ReferenceList();

				}

			}

			else

			{

				// Stored at once, so the handlers' Remove finds this language's entry.
				refList = new ReferenceList();

				StyleGeneral.Journal.ReferenceList.Add(lan.ISOLanguageName, refList);

			}

			// Handlers are attached again only after every control shows the stored state, so only
			// later user actions reach them.
			this.rdoPressReplaceText.CheckedChanged += new System.EventHandler(this.rdoPressReplaceText_CheckedChanged);

			this.txtNoPressRep.TextChanged += new System.EventHandler(this.txtNoPressRep_TextChanged);

			this.rdoPressOmit.CheckedChanged += new System.EventHandler(this.rdoPressOmit_CheckedChanged);

			this.txtNoCityRep.TextChanged += new System.EventHandler(this.txtNoCityRep_TextChanged);

			this.rdoCityOmit.CheckedChanged += new System.EventHandler(this.rdoCityOmit_CheckedChanged);

			this.rdoCityReplaceText.CheckedChanged += new System.EventHandler(this.rdoCityReplaceText_CheckedChanged);

			this.rdoFullTitleReplace.CheckedChanged += new System.EventHandler(this.rdoFullTitleReplace_CheckedChanged);

			this.rdoAbbrTitleReplace.CheckedChanged += new System.EventHandler(this.rdoAbbrTitleReplace_CheckedChanged);

			this.txtNoAuthorRep.TextChanged += new System.EventHandler(this.txtNoAuthorRep_TextChanged);

			this.rdoAuthorReplaceText.CheckedChanged += new System.EventHandler(this.rdoAuthorReplaceText_CheckedChanged);

			this.rdoAuthorOmit.CheckedChanged += new System.EventHandler(this.rdoAuthorOmit_CheckedChanged);

			this.rdoCityReplceUrl.CheckedChanged += new System.EventHandler(this.rdoCityReplceUrl_CheckedChanged);

			this.rdordoPressReplaceUrl.CheckedChanged += new System.EventHandler(this.rdordoPressReplaceUrl_CheckedChanged);

		}



		/// <summary>
		/// Every radio handler follows the same pattern: set the matching text box's Enabled, set
		/// IsChanged, write the mode and store refList again. None of them reads Checked, so each
		/// one also runs when its button is unchecked by a sibling in the same group.
		/// </summary>
		private void rdoAuthorOmit_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoAuthorRep.Enabled = false;

			StyleGeneral.IsChanged = true;

			this.refList.MissingAuthor.MissingItemE = MissingItem.MissingItemEnum.Omit;

			// Remove comes before Add so that Add finds no existing entry for the key; the object
			// stored is still the same refList.
			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		private void rdoAbbrTitleReplace_CheckedChanged(object sender, System.EventArgs e)

		{

			this.refList.MissingAuthor.MissingItemE = MissingItem.MissingItemEnum.AbbrTitleReplace;

			this.txtNoAuthorRep.Enabled = false;

			StyleGeneral.IsChanged = true;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		private void rdoFullTitleReplace_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoAuthorRep.Enabled = false;

			StyleGeneral.IsChanged = true;

			this.refList.MissingAuthor.MissingItemE = MissingItem.MissingItemEnum.FullTitleReplace;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		/// <summary>
		/// Only the ReplaceText choice enables the box, because only that mode uses the typed text.
		/// </summary>
		private void rdoAuthorReplaceText_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoAuthorRep.Enabled = true;

			StyleGeneral.IsChanged = true;

			this.refList.MissingAuthor.MissingItemE = MissingItem.MissingItemEnum.ReplaceText;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		/// <summary>
		/// Typed text reaches refList only when focus leaves the box; TextChanged just sets
		/// IsChanged.
		/// </summary>
		private void txtNoAuthorRep_Leave(object sender, System.EventArgs e)

		{

			refList.MissingAuthor.ReplaceText = this.txtNoAuthorRep.Text;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		/// <summary>
		/// The place group mirrors the author handlers, writing to MissingPlace instead.
		/// </summary>
		private void rdoCityOmit_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoCityRep.Enabled = false;

			StyleGeneral.IsChanged = true;

			this.refList.MissingPlace.MissingItemE = MissingItem.MissingItemEnum.Omit;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		private void rdoCityReplaceText_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoCityRep.Enabled = true;

			StyleGeneral.IsChanged = true;

			this.refList.MissingPlace.MissingItemE = MissingItem.MissingItemEnum.ReplaceText;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		private void txtNoCityRep_Leave(object sender, System.EventArgs e)

		{

			refList.MissingPlace.ReplaceText = this.txtNoCityRep.Text;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		/// <summary>
		/// The publisher group does the same, writing to MissingPublisher.
		/// </summary>
		private void rdoPressOmit_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoPressRep.Enabled = false;

			StyleGeneral.IsChanged = true;

			this.refList.MissingPublisher.MissingItemE = MissingItem.MissingItemEnum.Omit;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		private void rdoPressReplaceText_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoPressRep.Enabled = true;

			StyleGeneral.IsChanged = true;

			this.refList.MissingPublisher.MissingItemE = MissingItem.MissingItemEnum.ReplaceText;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		private void txtNoPressRep_Leave(object sender, System.EventArgs e)

		{

			refList.MissingPublisher.ReplaceText = this.txtNoPressRep.Text;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		/// <summary>
		/// Sets StyleGeneral.IsFirst each time the control loads.
		/// </summary>
		private void StyleMissingItemsSettingCodedOrder_Load(object sender, System.EventArgs e)

		{

			StyleGeneral.IsFirst = true;

		}



		/// <summary>
		/// Runs before each tip is drawn; it chooses the picture for the hovered control and sizes
		/// the tip to fit the picture plus its text.
		/// </summary>
		private void ttCue_Popup(object sender, System.Windows.Forms.PopupEventArgs e)

		{

			// Only controls given a tooltip in InitializeComponent raise Popup; the URL buttons
			// and the text boxes have none. A name not listed keeps the bitmap from the previous
			// popup.
			switch (e.AssociatedControl.Name)

			{

				case "rdoAuthorOmit":

                    bit = new Bitmap(Resources.AuthorOmit);

					break;

				case "rdoAbbrTitleReplace":

                    bit = new Bitmap(Resources.TitleReplace);

					break;

				case "rdoFullTitleReplace":

					bit = new Bitmap(Resources.TitleReplace);

					break;

				case "rdoAuthorReplaceText":

                    bit = new Bitmap(Resources.AuthorReplaceText);

					break;

				case "lblAuthorReplaceText":

                    bit = new Bitmap(Resources.AuthorReplaceText);

					break;

				case "rdoCityOmit":

                    bit = new Bitmap(Resources.CityReplaceText);

					break;

				case "rdoCityReplaceText":

					bit = new Bitmap(Resources.CityReplaceText);

					break;

				case "lblCityReplaceText":

                    bit = new Bitmap(Resources.CityReplaceText);

					break;

				case "rdoPressOmit":

                    bit = new Bitmap(Resources.PressReplaceText);

					break;

				case "rdoPressReplaceText":

					bit = new Bitmap(Resources.PressReplaceText);

					break;

				case "lblPressReplaceText":

                    bit = new Bitmap(Resources.PressReplaceText);

					break;

			}

			// Each tip's text is a single space, so this width is small and the bitmap fills most
			// of the tip.
			int displayTextWidth = TextRenderer.MeasureText(ttCue.GetToolTip(e.AssociatedControl), this.Font).Width;



			// The tip is the bitmap's width plus the text width and is exactly as tall as the
			// bitmap; for example, a 200×60 bitmap with an 8-pixel text gives a 208×60 tip.
			Size tooltipSize = new Size(bit.Width + displayTextWidth, bit.Height);



			e.ToolTipSize = tooltipSize;

		}



		/// <summary>
		/// Paints a raised border around the tip, with the bitmap at its top-left corner and the
		/// text at its right.
		/// </summary>
		private void ttCue_Draw(object sender, System.Windows.Forms.DrawToolTipEventArgs e)

		{

			e.DrawBackground();



			Graphics g = e.Graphics;

			Pen p = SystemPens.ControlLightLight;

			// A light line down the left and across the top; the bitmap drawn next covers it where
			// they overlap.
			g.DrawLines(p, new Point[] { new Point(0, e.Bounds.Height - 1), new Point(0, 0), new Point(e.Bounds.Width - 1, 0) });

			e.Graphics.DrawImage(bit, new Point(0, 0));

			// The dark bottom and right edges are drawn after the bitmap, so they stay visible on
			// top of it.
			e.Graphics.DrawLines(SystemPens.ControlDarkDark, new Point[] { new Point(0, e.Bounds.Height - 1), new Point(e.Bounds.Width - 1, e.Bounds.Height - 1), new Point(e.Bounds.Width - 1, 0) });



			// Right alignment puts the text in the strip to the right of the bitmap, the space
			// Popup added for it.
			TextFormatFlags flags = TextFormatFlags.Right;

			e.DrawText(flags);

		}



		/// <summary>
		/// All three TextChanged handlers only mark the style as changed; the text is copied into
		/// refList by the Leave handlers.
		/// </summary>
		private void txtNoAuthorRep_TextChanged(object sender, System.EventArgs e)

		{

			StyleGeneral.IsChanged = true;


		}



		private void txtNoCityRep_TextChanged(object sender, System.EventArgs e)

		{

			StyleGeneral.IsChanged = true;

		}



		private void txtNoPressRep_TextChanged(object sender, System.EventArgs e)

		{

			StyleGeneral.IsChanged = true;

		}



		/// <summary>
		/// The URL choice disables the box, since its mode uses no replacement text.
		/// </summary>
		private void rdoCityReplceUrl_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoCityRep.Enabled = false;

			StyleGeneral.IsChanged = true;

			this.refList.MissingPlace.MissingItemE = MissingItem.MissingItemEnum.UrlExistOfOmitted;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}



		private void rdordoPressReplaceUrl_CheckedChanged(object sender, System.EventArgs e)

		{

			this.txtNoPressRep.Enabled = false;

			StyleGeneral.IsChanged = true;

			this.refList.MissingPublisher.MissingItemE = MissingItem.MissingItemEnum.UrlExistOfOmitted;

			StyleGeneral.Journal.ReferenceList.Remove(language.ISOLanguageName);

			StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);

		}


        /// <summary>
        /// Disposes the container that owns ttCue before the base control is disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rdordoPressReplaceUrl = new System.Windows.Forms.RadioButton();
			this.lblPressReplaceText = new System.Windows.Forms.Label();
			this.rdoPressReplaceText = new System.Windows.Forms.RadioButton();
			this.txtNoPressRep = new System.Windows.Forms.TextBox();
			this.rdoPressOmit = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdoCityReplceUrl = new System.Windows.Forms.RadioButton();
			this.lblCityReplaceText = new System.Windows.Forms.Label();
			this.txtNoCityRep = new System.Windows.Forms.TextBox();
			this.rdoCityOmit = new System.Windows.Forms.RadioButton();
			this.rdoCityReplaceText = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdoFullTitleReplace = new System.Windows.Forms.RadioButton();
			this.rdoAbbrTitleReplace = new System.Windows.Forms.RadioButton();
			this.lblAuthorReplaceText = new System.Windows.Forms.Label();
			this.txtNoAuthorRep = new System.Windows.Forms.TextBox();
			this.rdoAuthorReplaceText = new System.Windows.Forms.RadioButton();
			this.rdoAuthorOmit = new System.Windows.Forms.RadioButton();
			this.ttCue = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.rdordoPressReplaceUrl);
			this.groupBox3.Controls.Add(this.lblPressReplaceText);
			this.groupBox3.Controls.Add(this.rdoPressReplaceText);
			this.groupBox3.Controls.Add(this.txtNoPressRep);
			this.groupBox3.Controls.Add(this.rdoPressOmit);
			this.groupBox3.Location = new System.Drawing.Point(6, 221);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(412, 92);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "出版社缺失设置";
			// 
			// rdordoPressReplaceUrl
			// 
			this.rdordoPressReplaceUrl.AutoSize = true;
			this.rdordoPressReplaceUrl.Location = new System.Drawing.Point(33, 43);
			this.rdordoPressReplaceUrl.Name = "rdordoPressReplaceUrl";
			this.rdordoPressReplaceUrl.Size = new System.Drawing.Size(263, 16);
			this.rdordoPressReplaceUrl.TabIndex = 1;
			this.rdordoPressReplaceUrl.TabStop = true;
			this.rdordoPressReplaceUrl.Text = "当网络链接地址不为空时，缺失替代文字省略";
			this.rdordoPressReplaceUrl.UseVisualStyleBackColor = true;
			this.rdordoPressReplaceUrl.CheckedChanged += new System.EventHandler(this.rdordoPressReplaceUrl_CheckedChanged);
			// 
			// lblPressReplaceText
			// 
			this.lblPressReplaceText.AutoSize = true;
			this.lblPressReplaceText.Location = new System.Drawing.Point(183, 68);
			this.lblPressReplaceText.Name = "lblPressReplaceText";
			this.lblPressReplaceText.Size = new System.Drawing.Size(29, 12);
			this.lblPressReplaceText.TabIndex = 4;
			this.lblPressReplaceText.Text = "代替";
			this.ttCue.SetToolTip(this.lblPressReplaceText, " ");
			// 
			// rdoPressReplaceText
			// 
			this.rdoPressReplaceText.AutoSize = true;
			this.rdoPressReplaceText.Location = new System.Drawing.Point(32, 66);
			this.rdoPressReplaceText.Name = "rdoPressReplaceText";
			this.rdoPressReplaceText.Size = new System.Drawing.Size(35, 16);
			this.rdoPressReplaceText.TabIndex = 2;
			this.rdoPressReplaceText.TabStop = true;
			this.rdoPressReplaceText.Text = "用";
			this.ttCue.SetToolTip(this.rdoPressReplaceText, " ");
			this.rdoPressReplaceText.UseVisualStyleBackColor = true;
			this.rdoPressReplaceText.CheckedChanged += new System.EventHandler(this.rdoPressReplaceText_CheckedChanged);
			// 
			// txtNoPressRep
			// 
			this.txtNoPressRep.Enabled = false;
			this.txtNoPressRep.Location = new System.Drawing.Point(73, 63);
			this.txtNoPressRep.Name = "txtNoPressRep";
			this.txtNoPressRep.Size = new System.Drawing.Size(104, 21);
			this.txtNoPressRep.TabIndex = 3;
			this.txtNoPressRep.TextChanged += new System.EventHandler(this.txtNoPressRep_TextChanged);
			this.txtNoPressRep.Leave += new System.EventHandler(this.txtNoPressRep_Leave);
			// 
			// rdoPressOmit
			// 
			this.rdoPressOmit.AutoSize = true;
			this.rdoPressOmit.Checked = true;
			this.rdoPressOmit.Location = new System.Drawing.Point(33, 20);
			this.rdoPressOmit.Name = "rdoPressOmit";
			this.rdoPressOmit.Size = new System.Drawing.Size(47, 16);
			this.rdoPressOmit.TabIndex = 0;
			this.rdoPressOmit.TabStop = true;
			this.rdoPressOmit.Text = "省略";
			this.ttCue.SetToolTip(this.rdoPressOmit, " ");
			this.rdoPressOmit.UseVisualStyleBackColor = true;
			this.rdoPressOmit.CheckedChanged += new System.EventHandler(this.rdoPressOmit_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.rdoCityReplceUrl);
			this.groupBox2.Controls.Add(this.lblCityReplaceText);
			this.groupBox2.Controls.Add(this.txtNoCityRep);
			this.groupBox2.Controls.Add(this.rdoCityOmit);
			this.groupBox2.Controls.Add(this.rdoCityReplaceText);
			this.groupBox2.Location = new System.Drawing.Point(3, 123);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(412, 92);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "出版地缺失设置";
			// 
			// rdoCityReplceUrl
			// 
			this.rdoCityReplceUrl.AutoSize = true;
			this.rdoCityReplceUrl.Location = new System.Drawing.Point(33, 42);
			this.rdoCityReplceUrl.Name = "rdoCityReplceUrl";
			this.rdoCityReplceUrl.Size = new System.Drawing.Size(263, 16);
			this.rdoCityReplceUrl.TabIndex = 1;
			this.rdoCityReplceUrl.TabStop = true;
			this.rdoCityReplceUrl.Text = "当网络链接地址不为空时，缺失替代文字省略";
			this.rdoCityReplceUrl.UseVisualStyleBackColor = true;
			this.rdoCityReplceUrl.CheckedChanged += new System.EventHandler(this.rdoCityReplceUrl_CheckedChanged);
			// 
			// lblCityReplaceText
			// 
			this.lblCityReplaceText.AutoSize = true;
			this.lblCityReplaceText.Location = new System.Drawing.Point(184, 66);
			this.lblCityReplaceText.Name = "lblCityReplaceText";
			this.lblCityReplaceText.Size = new System.Drawing.Size(29, 12);
			this.lblCityReplaceText.TabIndex = 4;
			this.lblCityReplaceText.Text = "代替";
			this.ttCue.SetToolTip(this.lblCityReplaceText, " ");
			// 
			// txtNoCityRep
			// 
			this.txtNoCityRep.Enabled = false;
			this.txtNoCityRep.Location = new System.Drawing.Point(74, 63);
			this.txtNoCityRep.Name = "txtNoCityRep";
			this.txtNoCityRep.Size = new System.Drawing.Size(104, 21);
			this.txtNoCityRep.TabIndex = 3;
			this.txtNoCityRep.TextChanged += new System.EventHandler(this.txtNoCityRep_TextChanged);
			this.txtNoCityRep.Leave += new System.EventHandler(this.txtNoCityRep_Leave);
			// 
			// rdoCityOmit
			// 
			this.rdoCityOmit.AutoSize = true;
			this.rdoCityOmit.Checked = true;
			this.rdoCityOmit.Location = new System.Drawing.Point(33, 20);
			this.rdoCityOmit.Name = "rdoCityOmit";
			this.rdoCityOmit.Size = new System.Drawing.Size(47, 16);
			this.rdoCityOmit.TabIndex = 0;
			this.rdoCityOmit.TabStop = true;
			this.rdoCityOmit.Text = "省略";
			this.ttCue.SetToolTip(this.rdoCityOmit, " ");
			this.rdoCityOmit.UseVisualStyleBackColor = true;
			this.rdoCityOmit.CheckedChanged += new System.EventHandler(this.rdoCityOmit_CheckedChanged);
			// 
			// rdoCityReplaceText
			// 
			this.rdoCityReplaceText.AutoSize = true;
			this.rdoCityReplaceText.Location = new System.Drawing.Point(33, 65);
			this.rdoCityReplaceText.Name = "rdoCityReplaceText";
			this.rdoCityReplaceText.Size = new System.Drawing.Size(35, 16);
			this.rdoCityReplaceText.TabIndex = 2;
			this.rdoCityReplaceText.TabStop = true;
			this.rdoCityReplaceText.Text = "用";
			this.ttCue.SetToolTip(this.rdoCityReplaceText, " ");
			this.rdoCityReplaceText.UseVisualStyleBackColor = true;
			this.rdoCityReplaceText.CheckedChanged += new System.EventHandler(this.rdoCityReplaceText_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.rdoFullTitleReplace);
			this.groupBox1.Controls.Add(this.rdoAbbrTitleReplace);
			this.groupBox1.Controls.Add(this.lblAuthorReplaceText);
			this.groupBox1.Controls.Add(this.txtNoAuthorRep);
			this.groupBox1.Controls.Add(this.rdoAuthorReplaceText);
			this.groupBox1.Controls.Add(this.rdoAuthorOmit);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(412, 114);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "作者缺失设置";
			// 
			// rdoFullTitleReplace
			// 
			this.rdoFullTitleReplace.AutoSize = true;
			this.rdoFullTitleReplace.Location = new System.Drawing.Point(33, 64);
			this.rdoFullTitleReplace.Name = "rdoFullTitleReplace";
			this.rdoFullTitleReplace.Size = new System.Drawing.Size(119, 16);
			this.rdoFullTitleReplace.TabIndex = 2;
			this.rdoFullTitleReplace.TabStop = true;
			this.rdoFullTitleReplace.Text = "使用完整标题代替	";
			this.ttCue.SetToolTip(this.rdoFullTitleReplace, " ");
			this.rdoFullTitleReplace.UseVisualStyleBackColor = true;
			this.rdoFullTitleReplace.CheckedChanged += new System.EventHandler(this.rdoFullTitleReplace_CheckedChanged);
			// 
			// rdoAbbrTitleReplace
			// 
			this.rdoAbbrTitleReplace.AutoSize = true;
			this.rdoAbbrTitleReplace.Location = new System.Drawing.Point(33, 42);
			this.rdoAbbrTitleReplace.Name = "rdoAbbrTitleReplace";
			this.rdoAbbrTitleReplace.Size = new System.Drawing.Size(119, 16);
			this.rdoAbbrTitleReplace.TabIndex = 1;
			this.rdoAbbrTitleReplace.TabStop = true;
			this.rdoAbbrTitleReplace.Text = "使用标题缩写代替	";
			this.ttCue.SetToolTip(this.rdoAbbrTitleReplace, " ");
			this.rdoAbbrTitleReplace.UseVisualStyleBackColor = true;
			this.rdoAbbrTitleReplace.CheckedChanged += new System.EventHandler(this.rdoAbbrTitleReplace_CheckedChanged);
			// 
			// lblAuthorReplaceText
			// 
			this.lblAuthorReplaceText.AutoSize = true;
			this.lblAuthorReplaceText.Location = new System.Drawing.Point(123, 88);
			this.lblAuthorReplaceText.Name = "lblAuthorReplaceText";
			this.lblAuthorReplaceText.Size = new System.Drawing.Size(29, 12);
			this.lblAuthorReplaceText.TabIndex = 3;
			this.lblAuthorReplaceText.Text = "代替";
			this.ttCue.SetToolTip(this.lblAuthorReplaceText, " ");
			// 
			// txtNoAuthorRep
			// 
			this.txtNoAuthorRep.Enabled = false;
			this.txtNoAuthorRep.Location = new System.Drawing.Point(74, 84);
			this.txtNoAuthorRep.Name = "txtNoAuthorRep";
			this.txtNoAuthorRep.Size = new System.Drawing.Size(43, 21);
			this.txtNoAuthorRep.TabIndex = 4;
			this.txtNoAuthorRep.TextChanged += new System.EventHandler(this.txtNoAuthorRep_TextChanged);
			this.txtNoAuthorRep.Leave += new System.EventHandler(this.txtNoAuthorRep_Leave);
			// 
			// rdoAuthorReplaceText
			// 
			this.rdoAuthorReplaceText.AutoSize = true;
			this.rdoAuthorReplaceText.Location = new System.Drawing.Point(33, 86);
			this.rdoAuthorReplaceText.Name = "rdoAuthorReplaceText";
			this.rdoAuthorReplaceText.Size = new System.Drawing.Size(35, 16);
			this.rdoAuthorReplaceText.TabIndex = 3;
			this.rdoAuthorReplaceText.TabStop = true;
			this.rdoAuthorReplaceText.Text = "用";
			this.ttCue.SetToolTip(this.rdoAuthorReplaceText, " ");
			this.rdoAuthorReplaceText.UseVisualStyleBackColor = true;
			this.rdoAuthorReplaceText.CheckedChanged += new System.EventHandler(this.rdoAuthorReplaceText_CheckedChanged);
			// 
			// rdoAuthorOmit
			// 
			this.rdoAuthorOmit.AutoSize = true;
			this.rdoAuthorOmit.Checked = true;
			this.rdoAuthorOmit.Location = new System.Drawing.Point(33, 20);
			this.rdoAuthorOmit.Name = "rdoAuthorOmit";
			this.rdoAuthorOmit.Size = new System.Drawing.Size(47, 16);
			this.rdoAuthorOmit.TabIndex = 0;
			this.rdoAuthorOmit.TabStop = true;
			this.rdoAuthorOmit.Text = "省略";
			this.ttCue.SetToolTip(this.rdoAuthorOmit, " ");
			this.rdoAuthorOmit.UseVisualStyleBackColor = true;
			this.rdoAuthorOmit.CheckedChanged += new System.EventHandler(this.rdoAuthorOmit_CheckedChanged);
			// 
			// ttCue
			// 
			this.ttCue.AutomaticDelay = 0;
			this.ttCue.AutoPopDelay = 32767;
			this.ttCue.BackColor = System.Drawing.Color.White;
			this.ttCue.InitialDelay = 0;
			this.ttCue.OwnerDraw = true;
			this.ttCue.ReshowDelay = 0;
			this.ttCue.Popup += new System.Windows.Forms.PopupEventHandler(this.ttCue_Popup);
			this.ttCue.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.ttCue_Draw);
			// 
			// StyleMissingItemsSettingCodedOrder
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "StyleMissingItemsSettingCodedOrder";
			this.Size = new System.Drawing.Size(418, 505);
			this.Load += new System.EventHandler(this.StyleMissingItemsSettingCodedOrder_Load);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
