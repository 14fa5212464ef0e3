/*
 * Edits the reference-list formatting held in StyleGeneral.Journal.ReferenceListFormat through a
 * WinForms user control: Asian and Western font names, a named Chinese font size, and the space
 * before and after a paragraph and the line spacing, each with a unit. The constructor fills the
 * font lists from the installed fonts and loads the current model values into the controls with
 * all change handlers detached, then reattaches them. From then on, each handler writes its
 * control's value straight back into the model and sets StyleGeneral.IsChanged to true. The model
 * keeps the font size as a point number, while the UI shows it as a name. selectFontSize and
 * cmbRefListFontSize_SelectedIndexChanged hold the two directions of the same 16-entry table.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System.Drawing.Text;
using EvleVo.KMS.Clients.Controls;
namespace EvleVo.KMS.Clients.Controls
{
	/// <summary>
	/// StyleReferenceFormat 的摘要说明。
	/// </summary>
	public class StyleReferenceFormat : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Both font combos hold plain font family name strings, so model font names are matched
        /// against them by exact text.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbRefListAsianFontName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// The three unit combos are bound to Enum&lt;ParagraphUnit&gt; items, and their handlers
        /// read each item's Value rather than its display text.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbParagraphAfterUnit;
        private System.Windows.Forms.ComboBox cmbParagraphBeforeUnit;
        private System.Windows.Forms.ComboBox cmbLineSpacingUnit;
        private System.Windows.Forms.Label 行距;
        /// <summary>
        /// InitializeComponent sets no Minimum or Maximum, so the NumericUpDown defaults of 0 to
        /// 100 apply, and assigning a model value outside that range throws.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nupdLineSpacing;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nupdParagraphAfter;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbRefListWesternFontName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbRefListFontSize;
        private System.Windows.Forms.NumericUpDown nupdParagraphBefore;

        /// <summary>
        /// InitializeComponent attaches every change handler, so the constructor must detach them
        /// before loading model values and reattach them afterwards. Otherwise each load step would
        /// write back into the model and set IsChanged.
        /// </summary>
        public StyleReferenceFormat()
        {
            // 该调用是 Windows.Forms 设计器所必需的。
            InitializeComponent();

            //先注销修改后样式显示事件，以免出现不必要的错误。
            cmbRefListFontSize.SelectedIndexChanged -= new EventHandler(cmbRefListFontSize_SelectedIndexChanged);
            cmbRefListWesternFontName.SelectedIndexChanged -= new EventHandler(cmbRefListWesternFontName_SelectedIndexChanged);
            cmbRefListAsianFontName.SelectedIndexChanged -= new EventHandler(cmbRefListFont_SelectedIndexChanged);
            cmbParagraphAfterUnit.SelectedIndexChanged -= new EventHandler(cmbParagraphAfterUnit_SelectedIndexChanged);
            cmbParagraphBeforeUnit.SelectedIndexChanged -= new EventHandler(cmbParagraphBeforeUnit_SelectedIndexChanged);
            cmbLineSpacingUnit.SelectedIndexChanged -= new EventHandler(cmbLineSpacingUnit_SelectedIndexChanged);
            nupdLineSpacing.ValueChanged -= new EventHandler(nupdLineSpacing_ValueChanged);
            nupdParagraphAfter.ValueChanged -= new EventHandler(nupdParagraphAfter_ValueChanged);
            nupdParagraphBefore.ValueChanged -= new EventHandler(nupdParagraphBefore_ValueChanged);
            
            //为中文字体、 西文字体的combobox控件添加数据源
            System.Drawing.Text.InstalledFontCollection mySuoyouzitifangjihe = new System.Drawing.Text.InstalledFontCollection();
            // Each installed family name goes into both lists in the same order, so the two
            // dropdowns offer identical choices.
            foreach 
                (System.Drawing.FontFamily everyFont in mySuoyouzitifangjihe.Families)
            {
                cmbRefListAsianFontName.Items.Add(everyFont.Name);
                cmbRefListWesternFontName.Items.Add(everyFont.Name);
            }
            // If the stored name is not among the installed fonts, for example a font missing on
            // this machine, no item matches and SelectedItem stays null.
            cmbRefListAsianFontName.SelectedItem = StyleGeneral.Journal.ReferenceListFormat.AsianFontName;
            if (cmbRefListAsianFontName.SelectedItem == null)
            {
                // Falls back to the first installed font. Because the handler is detached, this
                // fallback is only shown and is not written to the model until the user picks a
                // font.
                cmbRefListAsianFontName.SelectedIndex = 0;
            }
            
            cmbRefListWesternFontName.SelectedItem = StyleGeneral.Journal.ReferenceListFormat.WesternFontName;
            if (cmbRefListWesternFontName.SelectedItem == null)
            {
                cmbRefListWesternFontName.SelectedIndex = 0;
            }

            // The model spacing values are floats, and Convert.ToDecimal turns them into the
            // decimal that NumericUpDown.Value needs. With the handlers detached, these
            // assignments do not set IsChanged.
            nupdLineSpacing.Value = Convert.ToDecimal(StyleGeneral.Journal.ReferenceListFormat.Paragraph.LineSpacing);
            nupdParagraphAfter.Value = Convert.ToDecimal(StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphAfter);
            nupdParagraphBefore.Value = Convert.ToDecimal(StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphBefore);

            // ValueMember and DisplayMember name properties of the GetItems() entries. Setting
            // SelectedValue then selects the entry whose Value equals the model's unit.
            cmbLineSpacingUnit.DataSource = Enum<ParagraphUnit>.GetItems();
            cmbLineSpacingUnit.ValueMember = "Value";
            cmbLineSpacingUnit.DisplayMember = "DisplayString";
            cmbLineSpacingUnit.SelectedValue = StyleGeneral.Journal.ReferenceListFormat.Paragraph.LineSpacingUnit;

            cmbParagraphAfterUnit.DataSource = Enum<ParagraphUnit>.GetItems();
            cmbParagraphAfterUnit.DisplayMember = "DisplayString";
            cmbParagraphAfterUnit.ValueMember = "Value";
            cmbParagraphAfterUnit.SelectedValue = StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphAfterUnit;

            cmbParagraphBeforeUnit.DataSource = Enum<ParagraphUnit>.GetItems();
            cmbParagraphBeforeUnit.DisplayMember = "DisplayString";
            cmbParagraphBeforeUnit.ValueMember = "Value";
            cmbParagraphBeforeUnit.SelectedValue = StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphBeforeUnit;

            // Runs while the size combo's handler is still detached, so a size picked by the
            // default branch is displayed but not stored.
            selectFontSize();

            //重新注册事件
            cmbRefListFontSize.SelectedIndexChanged += new EventHandler(cmbRefListFontSize_SelectedIndexChanged);
            // Handlers are reattached only after every control holds the model's value, so every
            // later change writes through to the model.
            cmbRefListWesternFontName.SelectedIndexChanged += new EventHandler(cmbRefListWesternFontName_SelectedIndexChanged);
            cmbRefListAsianFontName.SelectedIndexChanged += new EventHandler(cmbRefListFont_SelectedIndexChanged);
            cmbParagraphAfterUnit.SelectedIndexChanged += new EventHandler(cmbParagraphAfterUnit_SelectedIndexChanged);
            cmbParagraphBeforeUnit.SelectedIndexChanged += new EventHandler(cmbParagraphBeforeUnit_SelectedIndexChanged);
            cmbLineSpacingUnit.SelectedIndexChanged += new EventHandler(cmbLineSpacingUnit_SelectedIndexChanged);
            nupdLineSpacing.ValueChanged += new EventHandler(nupdLineSpacing_ValueChanged);
            nupdParagraphAfter.ValueChanged += new EventHandler(nupdParagraphAfter_ValueChanged);
            nupdParagraphBefore.ValueChanged += new EventHandler(nupdParagraphBefore_ValueChanged); 
        }

        /// <summary>
        /// 显示字体大小
        /// </summary>
        private void selectFontSize()
        {
            // Matches the model's point size as text against the names in the designer list. For
            // example, 10.5f formats as "10.5" and selects 五号, and 12 formats as "12" and selects
            // 小四.
            switch (StyleGeneral.Journal.ReferenceListFormat.FontSize.ToString())
            { 
                case "42":
                    this.cmbRefListFontSize.SelectedItem = "初号";
                    break;
                case "36":
                    this.cmbRefListFontSize.SelectedItem = "小初";
                    break;
                case "26":
                    this.cmbRefListFontSize.SelectedItem = "一号";
                    break;
                case "24":
                    this.cmbRefListFontSize.SelectedItem = "小一";
                    break;
                case "22":
                    this.cmbRefListFontSize.SelectedItem = "二号";
                    break;
                case "18":
                    this.cmbRefListFontSize.SelectedItem = "小二";
                    break;
                case "16":
                    this.cmbRefListFontSize.SelectedItem = "三号";
                    break;
                case "15":
                    this.cmbRefListFontSize.SelectedItem = "小三";
                    break;
                case "14":
                    this.cmbRefListFontSize.SelectedItem = "四号";
                    break;
                case "12":
                    this.cmbRefListFontSize.SelectedItem = "小四";
                    break;
                case "10.5":
                    this.cmbRefListFontSize.SelectedItem = "五号";
                    break;
                case "9":
                    this.cmbRefListFontSize.SelectedItem = "小五";
                    break;
                case "7.5":
                    this.cmbRefListFontSize.SelectedItem = "六号";
                    break;
                case "6.5":
                    this.cmbRefListFontSize.SelectedItem = "小六";
                    break;
                case "5.5":
                    this.cmbRefListFontSize.SelectedItem = "七号";
                    break;
                case "5":
                    this.cmbRefListFontSize.SelectedItem = "八号";
                    break;
                // A size with no name in this table, such as 11, shows 初号 while the model keeps 11
                // until the user changes the selection.
                default:
                    this.cmbRefListFontSize.SelectedItem = "初号";
                    break;
            }
        }
        /// <summary> 
        /// 设置中文字体
        /// </summary>
        private void cmbRefListFont_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem is one of the font name strings added in the constructor. Its text
            // becomes the model's Asian font name.
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.ReferenceListFormat.AsianFontName = cmbRefListAsianFontName.SelectedItem.ToString();
        }
        /// <summary> 
        /// 设置行距单位
        /// </summary>
        private void cmbLineSpacingUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem is the Enum<ParagraphUnit> entry from the DataSource, and its Value is
            // copied into the model's line spacing unit.
            Enum<ParagraphUnit> a = this.cmbLineSpacingUnit.SelectedItem as Enum<ParagraphUnit>;
            StyleGeneral.Journal.ReferenceListFormat.Paragraph.LineSpacingUnit = a.Value;
            StyleGeneral.IsChanged = true;
        }
        /// <summary> 
        /// 设置段前单位
        /// </summary>
        private void cmbParagraphBeforeUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same pattern as the line spacing unit, applied to the unit of the space before a
            // paragraph.
            Enum<ParagraphUnit> a = this.cmbParagraphBeforeUnit.SelectedItem as Enum<ParagraphUnit>;
            StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphBeforeUnit = a.Value;
            StyleGeneral.IsChanged = true;
        }
        /// <summary> 
        /// 设置段后单位
        /// </summary>
        private void cmbParagraphAfterUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same pattern again, applied to the unit of the space after a paragraph.
            Enum<ParagraphUnit> a = this.cmbParagraphAfterUnit.SelectedItem as Enum<ParagraphUnit>;
            StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphAfterUnit = a.Value;
            StyleGeneral.IsChanged = true;
        }
        /// <summary> 
        /// 设置行距值
        /// </summary>
        private void nupdLineSpacing_ValueChanged(object sender, System.EventArgs e)
        {
            // The decimal reaches float by way of text. ToString and float.Parse both use the
            // current culture, so 1.5 becomes "1.5" and parses back to 1.5f.
            StyleGeneral.Journal.ReferenceListFormat.Paragraph.LineSpacing = float.Parse(nupdLineSpacing.Value.ToString());
            StyleGeneral.IsChanged = true;
        }
        /// <summary> 
        /// 设置段前值
        /// </summary>
        private void nupdParagraphBefore_ValueChanged(object sender, System.EventArgs e)
        {
            // Same text round trip as the line spacing value, here for the space before a
            // paragraph.
            StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphBefore = float.Parse(nupdParagraphBefore.Value.ToString());
            StyleGeneral.IsChanged = true;
        }
        /// <summary> 
        /// 设置段后值
        /// </summary>
        private void nupdParagraphAfter_ValueChanged(object sender, System.EventArgs e)
        {
            // Same text round trip, here for the space after a paragraph.
            StyleGeneral.Journal.ReferenceListFormat.Paragraph.ParagraphAfter = float.Parse(nupdParagraphAfter.Value.ToString());
            StyleGeneral.IsChanged = true;
        }

        /// <summary>
        /// InitializeComponent wires this handler to Load, but it has no body, and all loading
        /// happens in the constructor.
        /// </summary>
        private void StyleReferenceFormat_Load(object sender, EventArgs e)
        {

        }          

        /// <summary> 
        /// 设置西文字体
        /// </summary>
        private void cmbRefListWesternFontName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Mirrors the Asian font handler, writing the chosen name into the Western font field.
            StyleGeneral.Journal.ReferenceListFormat.WesternFontName = cmbRefListWesternFontName.SelectedItem.ToString();
            StyleGeneral.IsChanged = true;
        }
        /// <summary> 
        /// 设置字体大小
        /// </summary>
        private void cmbRefListFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Inverse of selectFontSize: each of the 16 names in the designer list has a case
            // here, so 五号 stores 10.5f and 八号 stores 5. A name without a case would leave FontSize
            // unchanged.
            switch (this.cmbRefListFontSize.SelectedItem.ToString())
            {
                case "初号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 42;
                    break;
                case "小初":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 36;
                    break;
                case "一号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 26;
                    break;
                case "小一":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 24;
                    break;
                case "二号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 22;
                    break;
                case "小二":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 18;
                    break;
                case "三号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 16;
                    break;
                case "小三":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 15;
                    break;
                case "四号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 14;
                    break;
                case "小四":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 12;
                    break;
                case "五号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 10.5f;
                    break;
                case "小五":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 9;
                    break;
                case "六号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 7.5f;
                    break;
                case "小六":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 6.5f;
                    break;
                case "七号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 5.5f;
                    break;
                case "八号":
                    StyleGeneral.Journal.ReferenceListFormat.FontSize = 5;
                    break;
            }

            // Set after the switch for every selection, including one that maps to the size
            // already stored.
            StyleGeneral.IsChanged = true;
        }		 
        

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on a true disposing call, that is from
			// Dispose() and not from a finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			// The base control's cleanup runs in both the disposing and the finalizer paths.
			base.Dispose( disposing );
		}

		#region Windows.Forms 生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbRefListFontSize = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbRefListWesternFontName = new System.Windows.Forms.ComboBox();
            this.cmbRefListAsianFontName = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbParagraphAfterUnit = new System.Windows.Forms.ComboBox();
            this.cmbParagraphBeforeUnit = new System.Windows.Forms.ComboBox();
            this.cmbLineSpacingUnit = new System.Windows.Forms.ComboBox();
            this.行距 = new System.Windows.Forms.Label();
            this.nupdLineSpacing = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nupdParagraphAfter = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nupdParagraphBefore = new System.Windows.Forms.NumericUpDown();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdLineSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphBefore)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cmbRefListFontSize);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbRefListWesternFontName);
            this.groupBox1.Controls.Add(this.cmbRefListAsianFontName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 102);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "参考文献列表字体设置";
            // 
            // cmbRefListFontSize
            // 
            this.cmbRefListFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRefListFontSize.FormattingEnabled = true;
            this.cmbRefListFontSize.Items.AddRange(new object[] {
            "初号",
            "小初",
            "一号",
            "小一",
            "二号",
            "小二",
            "三号",
            "小三",
            "四号",
            "小四",
            "五号",
            "小五",
            "六号",
            "小六",
            "七号",
            "八号"});
            this.cmbRefListFontSize.Location = new System.Drawing.Point(88, 72);
            this.cmbRefListFontSize.Name = "cmbRefListFontSize";
            this.cmbRefListFontSize.Size = new System.Drawing.Size(148, 20);
            this.cmbRefListFontSize.TabIndex = 5;
            this.cmbRefListFontSize.SelectedIndexChanged += new System.EventHandler(this.cmbRefListFontSize_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "字号(&S):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "西文字体(&W):";
            // 
            // cmbRefListWesternFontName
            // 
            this.cmbRefListWesternFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRefListWesternFontName.FormattingEnabled = true;
            this.cmbRefListWesternFontName.Location = new System.Drawing.Point(88, 46);
            this.cmbRefListWesternFontName.Name = "cmbRefListWesternFontName";
            this.cmbRefListWesternFontName.Size = new System.Drawing.Size(148, 20);
            this.cmbRefListWesternFontName.TabIndex = 3;
            this.cmbRefListWesternFontName.SelectedIndexChanged += new System.EventHandler(this.cmbRefListWesternFontName_SelectedIndexChanged);
            // 
            // cmbRefListAsianFontName
            // 
            this.cmbRefListAsianFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRefListAsianFontName.FormattingEnabled = true;
            this.cmbRefListAsianFontName.Location = new System.Drawing.Point(88, 19);
            this.cmbRefListAsianFontName.Name = "cmbRefListAsianFontName";
            this.cmbRefListAsianFontName.Size = new System.Drawing.Size(148, 20);
            this.cmbRefListAsianFontName.TabIndex = 1;
            this.cmbRefListAsianFontName.SelectedIndexChanged += new System.EventHandler(this.cmbRefListFont_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "中文字体(&A):";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.cmbParagraphAfterUnit);
            this.groupBox3.Controls.Add(this.cmbParagraphBeforeUnit);
            this.groupBox3.Controls.Add(this.cmbLineSpacingUnit);
            this.groupBox3.Controls.Add(this.行距);
            this.groupBox3.Controls.Add(this.nupdLineSpacing);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.nupdParagraphAfter);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.nupdParagraphBefore);
            this.groupBox3.Location = new System.Drawing.Point(0, 108);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(426, 104);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "段前段后行距设置";
            // 
            // cmbParagraphAfterUnit
            // 
            this.cmbParagraphAfterUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParagraphAfterUnit.FormattingEnabled = true;
            this.cmbParagraphAfterUnit.ItemHeight = 12;
            this.cmbParagraphAfterUnit.Location = new System.Drawing.Point(242, 45);
            this.cmbParagraphAfterUnit.Name = "cmbParagraphAfterUnit";
            this.cmbParagraphAfterUnit.Size = new System.Drawing.Size(75, 20);
            this.cmbParagraphAfterUnit.TabIndex = 5;
            this.cmbParagraphAfterUnit.SelectedIndexChanged += new System.EventHandler(this.cmbParagraphAfterUnit_SelectedIndexChanged);
            // 
            // cmbParagraphBeforeUnit
            // 
            this.cmbParagraphBeforeUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParagraphBeforeUnit.FormattingEnabled = true;
            this.cmbParagraphBeforeUnit.Location = new System.Drawing.Point(242, 18);
            this.cmbParagraphBeforeUnit.Name = "cmbParagraphBeforeUnit";
            this.cmbParagraphBeforeUnit.Size = new System.Drawing.Size(75, 20);
            this.cmbParagraphBeforeUnit.TabIndex = 2;
            this.cmbParagraphBeforeUnit.SelectedIndexChanged += new System.EventHandler(this.cmbParagraphBeforeUnit_SelectedIndexChanged);
            // 
            // cmbLineSpacingUnit
            // 
            this.cmbLineSpacingUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineSpacingUnit.FormattingEnabled = true;
            this.cmbLineSpacingUnit.Location = new System.Drawing.Point(242, 72);
            this.cmbLineSpacingUnit.Name = "cmbLineSpacingUnit";
            this.cmbLineSpacingUnit.Size = new System.Drawing.Size(75, 20);
            this.cmbLineSpacingUnit.TabIndex = 8;
            this.cmbLineSpacingUnit.SelectedIndexChanged += new System.EventHandler(this.cmbLineSpacingUnit_SelectedIndexChanged);
            // 
            // 行距
            // 
            this.行距.AutoSize = true;
            this.行距.Location = new System.Drawing.Point(29, 77);
            this.行距.Name = "行距";
            this.行距.Size = new System.Drawing.Size(53, 12);
            this.行距.TabIndex = 6;
            this.行距.Text = "行距(N):";
            // 
            // nupdLineSpacing
            // 
            this.nupdLineSpacing.DecimalPlaces = 1;
            this.nupdLineSpacing.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nupdLineSpacing.Location = new System.Drawing.Point(88, 72);
            this.nupdLineSpacing.Name = "nupdLineSpacing";
            this.nupdLineSpacing.Size = new System.Drawing.Size(148, 21);
            this.nupdLineSpacing.TabIndex = 7;
            this.nupdLineSpacing.ValueChanged += new System.EventHandler(this.nupdLineSpacing_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "段前(&B):";
            // 
            // nupdParagraphAfter
            // 
            this.nupdParagraphAfter.DecimalPlaces = 1;
            this.nupdParagraphAfter.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nupdParagraphAfter.Location = new System.Drawing.Point(88, 45);
            this.nupdParagraphAfter.Name = "nupdParagraphAfter";
            this.nupdParagraphAfter.Size = new System.Drawing.Size(148, 21);
            this.nupdParagraphAfter.TabIndex = 4;
            this.nupdParagraphAfter.ValueChanged += new System.EventHandler(this.nupdParagraphAfter_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(29, 50);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 3;
            this.label10.Text = "段后(&F):";
            // 
            // nupdParagraphBefore
            // 
            this.nupdParagraphBefore.DecimalPlaces = 1;
            this.nupdParagraphBefore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nupdParagraphBefore.Location = new System.Drawing.Point(88, 18);
            this.nupdParagraphBefore.Name = "nupdParagraphBefore";
            this.nupdParagraphBefore.Size = new System.Drawing.Size(148, 21);
            this.nupdParagraphBefore.TabIndex = 1;
            this.nupdParagraphBefore.ValueChanged += new System.EventHandler(this.nupdParagraphBefore_ValueChanged);
            // 
            // StyleReferenceFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "StyleReferenceFormat";
            this.Size = new System.Drawing.Size(426, 506);
            this.Load += new System.EventHandler(this.StyleReferenceFormat_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdLineSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphBefore)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
