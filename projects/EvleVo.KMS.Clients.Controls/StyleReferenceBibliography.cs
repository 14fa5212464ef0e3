/*
 * Lets the user choose how four parts of a bibliography entry are capitalised (reference title,
 * organisation author, publisher and place name) and stores each choice in StyleGeneral.Journal.
 * Each radio button's CheckedChanged handler writes its enum value into the matching Journal
 * property and sets StyleGeneral.IsChanged. On Load the flow runs the other way: every handler is
 * detached, the button matching each stored Journal value is checked, and then the handlers are
 * attached again. As a result, showing the stored values is not recorded as an edit. The shared
 * state lives in StyleGeneral, not in the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Controls
{
    /// <summary>
    /// 样式编辑控件
    /// </summary>
    public class StyleReferenceBibliography : UserControl
    {
        /// <summary>
        /// Designer container, released in Dispose only when it is not null.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Holds the three reference-title buttons, which write RefTitleHandle; the designer checks
        /// rdoTitleKeepOld by default.
        /// </summary>
        private GroupBox groupBox2;
        private RadioButton rdoTitleTermFirstLetterCap;
        private RadioButton rdoTitleKeepOld;
        private RadioButton rdoTitleSentenceFirstLetterCap;
        /// <summary>
        /// Holds four buttons that write OrganAuthorCapitalHandle; only this group offers an
        /// all-capitals choice, and the designer checks rabOrganTermFirstLetterCap by default.
        /// </summary>
        private GroupBox gbxOrganAuthor;
        private RadioButton rabOrganTermFirstLetterCap;   //改为条款首字母大写；
        private RadioButton rabOrganKeepOld;    //改为保持不变
        private RadioButton rabOrganSentenceFirstLetterCap;
        private RadioButton rabOrganAllLetterCap;
        /// <summary>
        /// Holds three buttons that write PublisherCapitalTypeHandle;
        /// rabPublisherTermFirstLetterCap is checked by default.
        /// </summary>
        private GroupBox gbxPublisher;
        private RadioButton rabPublisherTermFirstLetterCap;
        private RadioButton rabPublisherKeepOld;
        private RadioButton rabPublisherSentenceFirstLetterCap;
        /// <summary>
        /// Labelled as place-name capitalisation, but its three buttons write
        /// PublisherAddressCapitalHandle; the term-capitalised button is checked by default.
        /// </summary>
        private GroupBox gbxPublisherAddress;
        private RadioButton rabPublisherAddressTermFirstLetterCap;
        private RadioButton rabPublisherAddressKeepOld;
        private RadioButton rabPublisherAddressSentenceFirstLetterCap;


        /// <summary>
        /// Builds the controls, sets the designer defaults and subscribes every handler once; the
        /// stored Journal values are not shown until the Load event runs.
        /// </summary>
        public StyleReferenceBibliography()
        {
            InitializeComponent();
        }

        //题录标题改为保持原样
        private void rdoTitleKeepOld_CheckedChanged(object sender, EventArgs e)
        {
            // IsChanged is set before the value is written, so any firing of this event marks the
            // style as edited, including one caused by code that sets Checked. This is why Load
            // detaches the handlers while it syncs the buttons.
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.RefTitleHandle = Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.KeepOld;
        }
        //题录标题改为句首字母大写；标题的第一个字母大写
        private void rdoTitleSentenceFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.RefTitleHandle = Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.SentenceFirstLetterCap;
        }
        //题录标题改为条款首字母大写
        private void rdoTitleTermFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.RefTitleHandle = Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.TermFirstLetterCap;
        }

        //机构作者改为全部大写
        private void rabOrganAllLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            // Each of the four organisation-author handlers maps one button to one
            // OrganAuthorCapitalType value; AllLetterCap has no counterpart in the other three
            // groups.
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.OrganAuthorCapitalHandle = Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.AllLetterCap;
        }
        //机构作者改为保持不变
        private void rabOrganKeepOld_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.OrganAuthorCapitalHandle = Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.KeepOld;
        }
        //机构作者改为句首字母大写
        private void rabOrganSentenceFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.OrganAuthorCapitalHandle = Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.SentenceFirstLetterCap;
        }
        //机构作者改为条款首字母大写
        private void rabOrganTermFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.OrganAuthorCapitalHandle = Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.TermFirstLetterCap;
        }

        //出版社改为保持不变
        private void rabPublisherKeepOld_CheckedChanged(object sender, EventArgs e)
        {
            // The publisher handlers follow the same pattern, writing PublisherCapitalType values
            // into PublisherCapitalTypeHandle.
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.PublisherCapitalTypeHandle = Ixririo.EvleVo.Model.RefStyle.PublisherCapitalType.KeepOld;
        }
        //出版社改为句首字母大写
        private void rabPublisherSentenceFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.PublisherCapitalTypeHandle = Ixririo.EvleVo.Model.RefStyle.PublisherCapitalType.SentenceFirstLetterCap;
        }
        //出版社改为条款首字母大写
        private void rabPublisherTermFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.PublisherCapitalTypeHandle = Ixririo.EvleVo.Model.RefStyle.PublisherCapitalType.TermFirstLetterCap;
        }

        //地名地址改为保持不变
        private void rabPublisherAddressKeepOld_CheckedChanged(object sender, EventArgs e)
        {
            // The place-name handlers write PublisherAddressCapitalType values; the enum and
            // property names say publisher address, while the group text says place name.
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.PublisherAddressCapitalHandle = Ixririo.EvleVo.Model.RefStyle.PublisherAddressCapitalType.KeepOld;
        }
        //地名地址改为句首字母大写
        private void rabPublisherAddressSentenceFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.PublisherAddressCapitalHandle = Ixririo.EvleVo.Model.RefStyle.PublisherAddressCapitalType.SentenceFirstLetterCap;
        }
        //地名地址改为条款首字母大写
        private void rabPublisherAddressTermFirstLetterCap_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.IsChanged = true;
            StyleGeneral.Journal.PublisherAddressCapitalHandle = Ixririo.EvleVo.Model.RefStyle.PublisherAddressCapitalType.TermFirstLetterCap;
        }


        private void StyleReferenceBibliography_Load(object sender, EventArgs e)
        {
            // All thirteen handlers are removed before any Checked assignment below. Without this,
            // each programmatic check, and the uncheck it causes in a sibling button, would run a
            // handler, set IsChanged to true and write a value back into Journal, so opening the
            // page alone would mark the style as changed.
            rdoTitleTermFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rdoTitleTermFirstLetterCap_CheckedChanged);
            rdoTitleKeepOld.CheckedChanged -= new System.EventHandler(this.rdoTitleKeepOld_CheckedChanged);
            rdoTitleSentenceFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rdoTitleSentenceFirstLetterCap_CheckedChanged);
            rabOrganAllLetterCap.CheckedChanged -= new System.EventHandler(this.rabOrganAllLetterCap_CheckedChanged);
            rabOrganKeepOld.CheckedChanged -= new System.EventHandler(this.rabOrganKeepOld_CheckedChanged);
            rabOrganSentenceFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rabOrganSentenceFirstLetterCap_CheckedChanged);
            rabOrganTermFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rabOrganTermFirstLetterCap_CheckedChanged);
            rabPublisherKeepOld.CheckedChanged -= new System.EventHandler(this.rabPublisherKeepOld_CheckedChanged);
            rabPublisherSentenceFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rabPublisherSentenceFirstLetterCap_CheckedChanged);
            rabPublisherTermFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rabPublisherTermFirstLetterCap_CheckedChanged);
            rabPublisherAddressKeepOld.CheckedChanged -= new System.EventHandler(this.rabPublisherAddressKeepOld_CheckedChanged);
            rabPublisherAddressSentenceFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rabPublisherAddressSentenceFirstLetterCap_CheckedChanged);
            rabPublisherAddressTermFirstLetterCap.CheckedChanged -= new System.EventHandler(this.rabPublisherAddressTermFirstLetterCap_CheckedChanged);
            // IsFirst is set to true here, before the buttons are synced; this control never sets
            // it back.
            StyleGeneral.IsFirst = true;
            // Example: if RefTitleHandle is SentenceFirstLetterCap, rdoTitleSentenceFirstLetterCap
            // is checked, and because it shares groupBox2 with rdoTitleKeepOld, that designer
            // default is cleared automatically.
            switch (StyleGeneral.Journal.RefTitleHandle)
            {
                case Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.KeepOld:             //题录标题改为保持原样
                    rdoTitleKeepOld.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.SentenceFirstLetterCap:             //题录标题改为句首字母大写；标题的第一个字母大写
                    rdoTitleSentenceFirstLetterCap.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.TermFirstLetterCap:             //题录标题改为条款首字母大写
                    rdoTitleTermFirstLetterCap.Checked = true;
                    break;
                // A value that matches no case changes nothing, so the button checked by the
                // designer, or by an earlier Load, stays shown.
                default:
                    break;
            }

            // Four cases match the four organisation buttons. For an unmatched value,
            // rabOrganTermFirstLetterCap stays checked from the designer.
            switch (StyleGeneral.Journal.OrganAuthorCapitalHandle)
            {
                case Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.KeepOld:       //机构作者改为保持原样
                    rabOrganKeepOld.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.AllLetterCap:          //机构作者改为全部大写
                    rabOrganAllLetterCap.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.SentenceFirstLetterCap://机构作者为句首正体格式
                    rabOrganSentenceFirstLetterCap.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.OrganAuthorCapitalType.TermFirstLetterCap://机构作者条款首字母大写
                    rabOrganTermFirstLetterCap.Checked = true;
                    break;
                default:
                    break;
            }

            // The publisher group has three cases; an unmatched value leaves
            // rabPublisherTermFirstLetterCap checked.
            switch (StyleGeneral.Journal.PublisherCapitalTypeHandle)
            {
                case Ixririo.EvleVo.Model.RefStyle.PublisherCapitalType.KeepOld:             //出版社保持原样
                    rabPublisherKeepOld.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.PublisherCapitalType.SentenceFirstLetterCap:             //出版社设为句首大写
                    rabPublisherSentenceFirstLetterCap.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.PublisherCapitalType.TermFirstLetterCap:
                    rabPublisherTermFirstLetterCap.Checked = true;               //出版社条款首字母大写
                    break;
                default:
                    break;
            }
            // The place-name group has three cases; an unmatched value leaves
            // rabPublisherAddressTermFirstLetterCap checked.
            switch (StyleGeneral.Journal.PublisherAddressCapitalHandle)
            {
                case Ixririo.EvleVo.Model.RefStyle.PublisherAddressCapitalType.KeepOld:                    //地名地址保持原样
                    rabPublisherAddressKeepOld.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.PublisherAddressCapitalType.SentenceFirstLetterCap:                    //地名地址设为句首大写
                    rabPublisherAddressSentenceFirstLetterCap.Checked = true;
                    break;
                case Ixririo.EvleVo.Model.RefStyle.PublisherAddressCapitalType.TermFirstLetterCap:                    //地名地址设为条款首字母大写，
                    rabPublisherAddressTermFirstLetterCap.Checked = true;
                    break;
                default:
                    break;
            }

            // Reattaching after the switches restores exactly one subscription per button, because
            // the earlier removal took away the one added by the designer. If Load runs again, the
            // remove-then-add pairing keeps the count at one, so user clicks never write twice.
            rdoTitleTermFirstLetterCap.CheckedChanged += new System.EventHandler(this.rdoTitleTermFirstLetterCap_CheckedChanged);
            rdoTitleKeepOld.CheckedChanged += new System.EventHandler(this.rdoTitleKeepOld_CheckedChanged);
            rdoTitleSentenceFirstLetterCap.CheckedChanged += new System.EventHandler(this.rdoTitleSentenceFirstLetterCap_CheckedChanged);
            rabOrganAllLetterCap.CheckedChanged += new System.EventHandler(this.rabOrganAllLetterCap_CheckedChanged);
            rabOrganKeepOld.CheckedChanged += new System.EventHandler(this.rabOrganKeepOld_CheckedChanged);
            rabOrganSentenceFirstLetterCap.CheckedChanged += new System.EventHandler(this.rabOrganSentenceFirstLetterCap_CheckedChanged);
            rabOrganTermFirstLetterCap.CheckedChanged += new System.EventHandler(this.rabOrganTermFirstLetterCap_CheckedChanged);
            rabPublisherKeepOld.CheckedChanged += new System.EventHandler(this.rabPublisherKeepOld_CheckedChanged);
            rabPublisherSentenceFirstLetterCap.CheckedChanged += new System.EventHandler(this.rabPublisherSentenceFirstLetterCap_CheckedChanged);
            rabPublisherTermFirstLetterCap.CheckedChanged += new System.EventHandler(this.rabPublisherTermFirstLetterCap_CheckedChanged);
            rabPublisherAddressKeepOld.CheckedChanged += new System.EventHandler(this.rabPublisherAddressKeepOld_CheckedChanged);
            rabPublisherAddressSentenceFirstLetterCap.CheckedChanged += new System.EventHandler(this.rabPublisherAddressSentenceFirstLetterCap_CheckedChanged);
            rabPublisherAddressTermFirstLetterCap.CheckedChanged += new System.EventHandler(this.rabPublisherAddressTermFirstLetterCap_CheckedChanged);
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base class
        /// release the child controls and the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox2 = new GroupBox();
            rdoTitleTermFirstLetterCap = new RadioButton();
            rdoTitleKeepOld = new RadioButton();
            rdoTitleSentenceFirstLetterCap = new RadioButton();
            gbxOrganAuthor = new GroupBox();
            rabOrganTermFirstLetterCap = new RadioButton();
            rabOrganKeepOld = new RadioButton();
            rabOrganSentenceFirstLetterCap = new RadioButton();
            rabOrganAllLetterCap = new RadioButton();
            gbxPublisher = new GroupBox();
            rabPublisherTermFirstLetterCap = new RadioButton();
            rabPublisherKeepOld = new RadioButton();
            rabPublisherSentenceFirstLetterCap = new RadioButton();
            gbxPublisherAddress = new GroupBox();
            rabPublisherAddressTermFirstLetterCap = new RadioButton();
            rabPublisherAddressKeepOld = new RadioButton();
            rabPublisherAddressSentenceFirstLetterCap = new RadioButton();
            groupBox2.SuspendLayout();
            gbxOrganAuthor.SuspendLayout();
            gbxPublisher.SuspendLayout();
            gbxPublisherAddress.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            groupBox2.Controls.Add(rdoTitleTermFirstLetterCap);
            groupBox2.Controls.Add(rdoTitleKeepOld);
            groupBox2.Controls.Add(rdoTitleSentenceFirstLetterCap);
            groupBox2.Location = new Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(426, 88);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = "题录标题格式";
            // 
            // rdoTitleTermFirstLetterCap
            // 
            rdoTitleTermFirstLetterCap.AutoSize = true;
            rdoTitleTermFirstLetterCap.Location = new Point(33, 63);
            rdoTitleTermFirstLetterCap.Name = "rdoTitleTermFirstLetterCap";
            rdoTitleTermFirstLetterCap.Size = new Size(131, 16);
            rdoTitleTermFirstLetterCap.TabIndex = 2;
            rdoTitleTermFirstLetterCap.Text = "所有实词首字母大写";
            rdoTitleTermFirstLetterCap.UseVisualStyleBackColor = true;
            rdoTitleTermFirstLetterCap.CheckedChanged += new EventHandler(rdoTitleTermFirstLetterCap_CheckedChanged);
            // 
            // rdoTitleKeepOld
            // 
            rdoTitleKeepOld.AutoSize = true;
            rdoTitleKeepOld.Checked = true;
            rdoTitleKeepOld.Location = new Point(33, 20);
            rdoTitleKeepOld.Name = "rdoTitleKeepOld";
            rdoTitleKeepOld.Size = new Size(71, 16);
            rdoTitleKeepOld.TabIndex = 0;
            rdoTitleKeepOld.TabStop = true;
            rdoTitleKeepOld.Text = "保持不变";
            rdoTitleKeepOld.UseVisualStyleBackColor = true;
            rdoTitleKeepOld.CheckedChanged += new EventHandler(rdoTitleKeepOld_CheckedChanged);
            // 
            // rdoTitleSentenceFirstLetterCap
            // 
            rdoTitleSentenceFirstLetterCap.AutoSize = true;
            rdoTitleSentenceFirstLetterCap.Location = new Point(33, 42);
            rdoTitleSentenceFirstLetterCap.Name = "rdoTitleSentenceFirstLetterCap";
            rdoTitleSentenceFirstLetterCap.Size = new Size(95, 16);
            rdoTitleSentenceFirstLetterCap.TabIndex = 1;
            rdoTitleSentenceFirstLetterCap.Text = "句首字母大写";
            rdoTitleSentenceFirstLetterCap.UseVisualStyleBackColor = true;
            rdoTitleSentenceFirstLetterCap.CheckedChanged += new EventHandler(rdoTitleSentenceFirstLetterCap_CheckedChanged);
            // 
            // gbxOrganAuthor
            // 
            gbxOrganAuthor.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            gbxOrganAuthor.Controls.Add(rabOrganAllLetterCap);
            gbxOrganAuthor.Controls.Add(rabOrganTermFirstLetterCap);
            gbxOrganAuthor.Controls.Add(rabOrganKeepOld);
            gbxOrganAuthor.Controls.Add(rabOrganSentenceFirstLetterCap);
            gbxOrganAuthor.Location = new Point(0, 94);
            gbxOrganAuthor.Name = "gbxOrganAuthor";
            gbxOrganAuthor.Size = new Size(426, 110);
            gbxOrganAuthor.TabIndex = 3;
            gbxOrganAuthor.TabStop = false;
            gbxOrganAuthor.Text = "机构作者大小写设置";
            // 
            // rabOrganTermFirstLetterCap
            // 
            rabOrganTermFirstLetterCap.AutoSize = true;
            rabOrganTermFirstLetterCap.Checked = true;
            rabOrganTermFirstLetterCap.Location = new Point(33, 88);
            rabOrganTermFirstLetterCap.Name = "rabOrganTermFirstLetterCap";
            rabOrganTermFirstLetterCap.Size = new Size(131, 16);
            rabOrganTermFirstLetterCap.TabIndex = 2;
            rabOrganTermFirstLetterCap.TabStop = true;
            rabOrganTermFirstLetterCap.Text = "所有实词首字母大写";
            rabOrganTermFirstLetterCap.UseVisualStyleBackColor = true;
            rabOrganTermFirstLetterCap.CheckedChanged += new EventHandler(rabOrganTermFirstLetterCap_CheckedChanged);
            // 
            // rabOrganKeepOld
            // 
            rabOrganKeepOld.AutoSize = true;
            rabOrganKeepOld.Location = new Point(33, 20);
            rabOrganKeepOld.Name = "rabOrganKeepOld";
            rabOrganKeepOld.Size = new Size(71, 16);
            rabOrganKeepOld.TabIndex = 0;
            rabOrganKeepOld.Text = "保持不变";
            rabOrganKeepOld.UseVisualStyleBackColor = true;
            rabOrganKeepOld.CheckedChanged += new EventHandler(rabOrganKeepOld_CheckedChanged);
            // 
            // rabOrganSentenceFirstLetterCap
            // 
            rabOrganSentenceFirstLetterCap.AutoSize = true;
            rabOrganSentenceFirstLetterCap.Location = new Point(33, 67);
            rabOrganSentenceFirstLetterCap.Name = "rabOrganSentenceFirstLetterCap";
            rabOrganSentenceFirstLetterCap.Size = new Size(95, 16);
            rabOrganSentenceFirstLetterCap.TabIndex = 1;
            rabOrganSentenceFirstLetterCap.Text = "句首字母大写";
            rabOrganSentenceFirstLetterCap.UseVisualStyleBackColor = true;
            rabOrganSentenceFirstLetterCap.CheckedChanged += new EventHandler(rabOrganSentenceFirstLetterCap_CheckedChanged);
            // 
            // rabOrganAllLetterCap
            // 
            rabOrganAllLetterCap.AutoSize = true;
            rabOrganAllLetterCap.Location = new Point(33, 42);
            rabOrganAllLetterCap.Name = "rabOrganAllLetterCap";
            rabOrganAllLetterCap.Size = new Size(71, 16);
            rabOrganAllLetterCap.TabIndex = 4;
            rabOrganAllLetterCap.Text = "全部大写";
            rabOrganAllLetterCap.UseVisualStyleBackColor = true;
            rabOrganAllLetterCap.CheckedChanged += new EventHandler(rabOrganAllLetterCap_CheckedChanged);
            // 
            // gbxPublisher
            // 
            gbxPublisher.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            gbxPublisher.Controls.Add(rabPublisherTermFirstLetterCap);
            gbxPublisher.Controls.Add(rabPublisherKeepOld);
            gbxPublisher.Controls.Add(rabPublisherSentenceFirstLetterCap);
            gbxPublisher.Location = new Point(0, 210);
            gbxPublisher.Name = "gbxPublisher";
            gbxPublisher.Size = new Size(426, 89);
            gbxPublisher.TabIndex = 4;
            gbxPublisher.TabStop = false;
            gbxPublisher.Text = "出版社大小写设置";
            // 
            // rabPublisherTermFirstLetterCap
            // 
            rabPublisherTermFirstLetterCap.AutoSize = true;
            rabPublisherTermFirstLetterCap.Checked = true;
            rabPublisherTermFirstLetterCap.Location = new Point(33, 64);
            rabPublisherTermFirstLetterCap.Name = "rabPublisherTermFirstLetterCap";
            rabPublisherTermFirstLetterCap.Size = new Size(131, 16);
            rabPublisherTermFirstLetterCap.TabIndex = 2;
            rabPublisherTermFirstLetterCap.TabStop = true;
            rabPublisherTermFirstLetterCap.Text = "所有实词首字母大写";
            rabPublisherTermFirstLetterCap.UseVisualStyleBackColor = true;
            rabPublisherTermFirstLetterCap.CheckedChanged += new EventHandler(rabPublisherTermFirstLetterCap_CheckedChanged);
            // 
            // rabPublisherKeepOld
            // 
            rabPublisherKeepOld.AutoSize = true;
            rabPublisherKeepOld.Location = new Point(33, 20);
            rabPublisherKeepOld.Name = "rabPublisherKeepOld";
            rabPublisherKeepOld.Size = new Size(71, 16);
            rabPublisherKeepOld.TabIndex = 0;
            rabPublisherKeepOld.Text = "保持不变";
            rabPublisherKeepOld.UseVisualStyleBackColor = true;
            rabPublisherKeepOld.CheckedChanged += new EventHandler(rabPublisherKeepOld_CheckedChanged);
            // 
            // rabPublisherSentenceFirstLetterCap
            // 
            rabPublisherSentenceFirstLetterCap.AutoSize = true;
            rabPublisherSentenceFirstLetterCap.Location = new Point(33, 42);
            rabPublisherSentenceFirstLetterCap.Name = "rabPublisherSentenceFirstLetterCap";
            rabPublisherSentenceFirstLetterCap.Size = new Size(95, 16);
            rabPublisherSentenceFirstLetterCap.TabIndex = 1;
            rabPublisherSentenceFirstLetterCap.Text = "句首字母大写";
            rabPublisherSentenceFirstLetterCap.UseVisualStyleBackColor = true;
            rabPublisherSentenceFirstLetterCap.CheckedChanged += new EventHandler(rabPublisherSentenceFirstLetterCap_CheckedChanged);
            // 
            // gbxPublisherAddress
            // 
            gbxPublisherAddress.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            gbxPublisherAddress.Controls.Add(rabPublisherAddressTermFirstLetterCap);
            gbxPublisherAddress.Controls.Add(rabPublisherAddressKeepOld);
            gbxPublisherAddress.Controls.Add(rabPublisherAddressSentenceFirstLetterCap);
            gbxPublisherAddress.Location = new Point(0, 305);
            gbxPublisherAddress.Name = "gbxPublisherAddress";
            gbxPublisherAddress.Size = new Size(426, 89);
            gbxPublisherAddress.TabIndex = 5;
            gbxPublisherAddress.TabStop = false;
            gbxPublisherAddress.Text = "地名大小写设置";
            // 
            // rabPublisherAddressTermFirstLetterCap
            // 
            rabPublisherAddressTermFirstLetterCap.AutoSize = true;
            rabPublisherAddressTermFirstLetterCap.Checked = true;
            rabPublisherAddressTermFirstLetterCap.Location = new Point(33, 64);
            rabPublisherAddressTermFirstLetterCap.Name = "rabPublisherAddressTermFirstLetterCap";
            rabPublisherAddressTermFirstLetterCap.Size = new Size(131, 16);
            rabPublisherAddressTermFirstLetterCap.TabIndex = 2;
            rabPublisherAddressTermFirstLetterCap.TabStop = true;
            rabPublisherAddressTermFirstLetterCap.Text = "所有实词首字母大写";
            rabPublisherAddressTermFirstLetterCap.UseVisualStyleBackColor = true;
            rabPublisherAddressTermFirstLetterCap.CheckedChanged += new EventHandler(rabPublisherAddressTermFirstLetterCap_CheckedChanged);
            // 
            // rabPublisherAddressKeepOld
            // 
            rabPublisherAddressKeepOld.AutoSize = true;
            rabPublisherAddressKeepOld.Location = new Point(33, 20);
            rabPublisherAddressKeepOld.Name = "rabPublisherAddressKeepOld";
            rabPublisherAddressKeepOld.Size = new Size(71, 16);
            rabPublisherAddressKeepOld.TabIndex = 0;
            rabPublisherAddressKeepOld.Text = "保持不变";
            rabPublisherAddressKeepOld.UseVisualStyleBackColor = true;
            rabPublisherAddressKeepOld.CheckedChanged += new EventHandler(rabPublisherAddressKeepOld_CheckedChanged);
            // 
            // rabPublisherAddressSentenceFirstLetterCap
            // 
            rabPublisherAddressSentenceFirstLetterCap.AutoSize = true;
            rabPublisherAddressSentenceFirstLetterCap.Location = new Point(33, 42);
            rabPublisherAddressSentenceFirstLetterCap.Name = "rabPublisherAddressSentenceFirstLetterCap";
            rabPublisherAddressSentenceFirstLetterCap.Size = new Size(95, 16);
            rabPublisherAddressSentenceFirstLetterCap.TabIndex = 1;
            rabPublisherAddressSentenceFirstLetterCap.Text = "句首字母大写";
            rabPublisherAddressSentenceFirstLetterCap.UseVisualStyleBackColor = true;
            rabPublisherAddressSentenceFirstLetterCap.CheckedChanged += new EventHandler(rabPublisherAddressSentenceFirstLetterCap_CheckedChanged);
            // 
            // StyleReferenceBibliography
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(gbxPublisherAddress);
            Controls.Add(gbxPublisher);
            Controls.Add(gbxOrganAuthor);
            Controls.Add(groupBox2);
            Name = "StyleReferenceBibliography";
            Size = new Size(426, 506);
            Load += new EventHandler(StyleReferenceBibliography_Load);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            gbxOrganAuthor.ResumeLayout(false);
            gbxOrganAuthor.PerformLayout();
            gbxPublisher.ResumeLayout(false);
            gbxPublisher.PerformLayout();
            gbxPublisherAddress.ResumeLayout(false);
            gbxPublisherAddress.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
