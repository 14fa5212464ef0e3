/*
 * Dialog that lists the languages set up for the current style language in
 * StyleGeneral.Journal.MutilLanguageSystem and lets the user delete one, pick the default, or open
 * a dialog to add one. Load fills the list box from the stored entries and keeps copies in
 * lanList, while Delete and Set Default edit the stored entries directly; a "*" suffix on a row
 * marks the default. OK gives each language that has no key yet in the journal's ReferenceList a
 * reference list, a citation template and, for author-year styles, in-text settings, taken from
 * one of two standard styles loaded by name. Cancel instead writes the snapshot back, undoing the
 * edits made in the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Business;

namespace EvleVo.KMS.Clients.Controls
{
    /// <summary>
    /// StyleMultiLanguageManager 的摘要说明。
    /// </summary>
    public class StyleMultiLanguageManager : Form
    {

        #region 声明变量
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button btnAdd;
        private Button btnDel;
        private Button btnIsDefault;
        private Button btnOK;
        private Label label1;
        /// <summary>
        /// Each row is the LanguageName of an available entry as a string, with "*" appended on the
        /// default one; the handlers compare row text with LanguageName, so rows must stay plain
        /// strings.
        /// </summary>
        public ListBox lstLanguage;
        /// <summary>
        /// Snapshot of the style language's languages taken at load, as copies, since the handlers
        /// change the stored entries themselves; Cancel writes it back as the language list of the
        /// style language.
        /// </summary>
        private List<LanguageSystem> lanList = new List<LanguageSystem>();
        private Button btnCancel;
        #endregion
        public StyleMultiLanguageManager()
        {
            InitializeComponent();
        }

        /// <summary>
        ///添加新的语言方案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Matching TopMost keeps the picker from opening behind this form when this form is
            // top-most; it is shown modally, so this handler waits until it closes.
            StyleSelectLanguage form = new StyleSelectLanguage();
            form.TopMost = this.TopMost;
            form.ShowDialog();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The body does not use i, so each pass repeats the same work for the current style
            // language; entries filled in an earlier pass are skipped by the ReferenceList key
            // check in later passes.
            for (int i = 0; i < StyleGeneral.Journal.MutilLanguageSystem.Count; i++)
            {
                ReferenceList usedReferenceList = null;
                List<LanguageSystem> lanList = null;
                // One serializer per pass, used to load the standard style whose settings are
                // copied.
                StyleSerializationBLL blo = new StyleSerializationBLL();
                // Only the language list of the current style language is processed; if there is
                // none, OK just closes the form.
                if(StyleGeneral.Journal.MutilLanguageSystem.TryGetValue(StyleGeneral.Journal.General.StyleLanguage.LanguageName,out lanList))
                {
                    foreach (LanguageSystem subList in lanList)
                    {
                        // Languages that already have a ReferenceList entry keep their own
                        // settings and only missing ones are filled, which also keeps the
                        // ReferenceList.Add calls below from meeting a key that is already there.
                        if (!StyleGeneral.Journal.ReferenceList.TryGetValue(subList.ISOLanguageName, out usedReferenceList))
                        {
                            //增加语言：中英文
                            if (subList.ISOLanguageName == "zh-CHS" || subList.ISOLanguageName == "zh-CHT" ||
                                subList.ISOLanguageName == "ja" || subList.ISOLanguageName == "mn" ||
                                subList.ISOLanguageName == "bo" || subList.ISOLanguageName == "ko")
                            {
                                // These six ISO names take their settings from the standard
                                // style's "zh-CHS" entries. The reference system then picks which
                                // standard style to load: CodeOrder, or any other value, which
                                // goes down the author-year path.
                                if (StyleGeneral.Journal.General.RefSystem == ReferenceSystem.CodeOrder)
                                {
                                    //国标顺序编码制
                                    Journal journal = blo.StyleDeserialization("国标7714-2005顺序编码制");
                                    // If the standard style cannot be loaded (null), this language
                                    // gets no ReferenceList entry and nothing else changes.
                                    if (journal != null)
                                    {
                                        // Only the default language also overwrites the settings
                                        // that apply to the whole style (code-order numbering,
                                        // case style, page format, list format, title and serial
                                        // display settings); other languages gain only their own
                                        // list and citation entries.
                                        if (subList.IsDefaultLanguage == true)//设置为默认语言，则复制所有参数
                                        {
                                            StyleGeneral.Journal.CodedOrder = journal.CodedOrder;
                                            StyleGeneral.Journal.CaseStyleName = journal.CaseStyleName;
                                            StyleGeneral.Journal.PageFormat = journal.PageFormat;
                                            // Stored under the target's own ISO name: for "ko",
                                            // the key "ko" receives the loaded style's "zh-CHS"
                                            // reference list, and the next lines add that style's
                                            // "zh-CHS" code-order citation template under "ko" in
                                            // the same list.
                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["zh-CHS"]);
                                            NFList<EditorGroups> usedTemplate = null;
                                            // When the loaded style has no "zh-CHS" code-order
                                            // template, the language keeps the reference list but
                                            // gets no template of its own.
                                            if (journal.ReferenceList["zh-CHS"].CitationTempleate[ReferenceSystem.CodeOrder].TryGetValue("zh-CHS", out usedTemplate))
                                            {
                                                // Indexes by the key just added, so the template
                                                // lands in the reference list stored for
                                                // subList.ISOLanguageName.
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.CodeOrder].Add(subList.ISOLanguageName, usedTemplate);
                                            }
                                            StyleGeneral.Journal.ReferenceListFormat = journal.ReferenceListFormat;
                                            StyleGeneral.Journal.ReferenceTitle = journal.ReferenceTitle;
                                            StyleGeneral.Journal.RefListSerialShowFormat = journal.RefListSerialShowFormat;
                                            StyleGeneral.Journal.RefTitleHandle = journal.RefTitleHandle;
                                            StyleGeneral.Journal.ShortStyleName = journal.ShortStyleName;
                                        }
                                        else
                                        {
                                            // Non-default languages get only the reference list
                                            // and the citation template; the settings for the
                                            // whole style are not changed.
                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["zh-CHS"]);
                                            NFList<EditorGroups> usedTemplate = null;
                                            if (journal.ReferenceList["zh-CHS"].CitationTempleate[ReferenceSystem.CodeOrder].TryGetValue("zh-CHS", out usedTemplate))
                                            {
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.CodeOrder].Add(subList.ISOLanguageName, usedTemplate);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //国标作者出版年制
                                    Journal journal = blo.StyleDeserialization("国标7714-2005作者出版年制");
                                    if (journal != null)
                                    {
                                        if (subList.IsDefaultLanguage == true)//设置为默认语言，则复制所有参数
                                        {
                                            // Author-year styles also hold in-text settings per
                                            // language, so besides the reference list the "zh-CHS"
                                            // in-text entry is added under the target ISO name;
                                            // for example, "ja" receives
                                            // AuthorYearInText["zh-CHS"].
                                            StyleGeneral.Journal.AuthorYearGeneral = journal.AuthorYearGeneral;
                                            // AuthorYearInText is not checked for the key first,
                                            // so this Add expects the language to have no in-text
                                            // entry yet.
                                            StyleGeneral.Journal.AuthorYearInText.Add(subList.ISOLanguageName, journal.AuthorYearInText["zh-CHS"]);
                                            StyleGeneral.Journal.CaseStyleName = journal.CaseStyleName;
                                            StyleGeneral.Journal.PageFormat = journal.PageFormat;
                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["zh-CHS"]);
                                            NFList<EditorGroups> usedTemplate = null;
                                            // The template is read from the AuthorYear slot,
                                            // matching the reference system chosen above.
                                            if (journal.ReferenceList["zh-CHS"].CitationTempleate[ReferenceSystem.AuthorYear].TryGetValue("zh-CHS", out usedTemplate))
                                            {
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.AuthorYear].Add(subList.ISOLanguageName, usedTemplate);
                                            }
                                            
                                            StyleGeneral.Journal.ReferenceListFormat = journal.ReferenceListFormat;
                                            StyleGeneral.Journal.ReferenceTitle = journal.ReferenceTitle;
                                            StyleGeneral.Journal.RefListSerialShowFormat = journal.RefListSerialShowFormat;
                                            StyleGeneral.Journal.RefTitleHandle = journal.RefTitleHandle;
                                            StyleGeneral.Journal.ShortStyleName = journal.ShortStyleName;
                                        }
                                        else
                                        {

                                            StyleGeneral.Journal.AuthorYearInText.Add(subList.ISOLanguageName, journal.AuthorYearInText["zh-CHS"]);
                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["zh-CHS"]);
                                            NFList<EditorGroups> usedTemplate = null;
                                            if (journal.ReferenceList["zh-CHS"].CitationTempleate[ReferenceSystem.AuthorYear].TryGetValue("zh-CHS", out usedTemplate))
                                            {
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.AuthorYear].Add(subList.ISOLanguageName, usedTemplate);
                                            }
                                        }
                                    }
                                }
                            }
                            else//其他语言都按英文语言处理
                            {
                                // Every other ISO name, for example "de", uses the standard
                                // style's "en" entries, split into the same four cases as above:
                                // code order or author-year, default or not.
                                if (StyleGeneral.Journal.General.RefSystem == ReferenceSystem.CodeOrder)
                                {
                                    //国标顺序编码制
                                    Journal journal = blo.StyleDeserialization("国标7714-2005顺序编码制");
                                    if (journal != null)
                                    {
                                        if (subList.IsDefaultLanguage == true)//设置为默认语言，则复制所有参数
                                        {
                                            StyleGeneral.Journal.CodedOrder = journal.CodedOrder;
                                            StyleGeneral.Journal.CaseStyleName = journal.CaseStyleName;
                                            StyleGeneral.Journal.PageFormat = journal.PageFormat;
                                            // As in the Chinese-group case but read from the "en"
                                            // keys; the template is still stored under the target
                                            // language's own ISO name.
                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["en"]);
                                            NFList<EditorGroups> usedTempleate = null;
                                            if (journal.ReferenceList["en"].CitationTempleate[ReferenceSystem.CodeOrder].TryGetValue("en", out usedTempleate))
                                            {
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.CodeOrder].Add(subList.ISOLanguageName, usedTempleate);
                                            }
                                            
                                            StyleGeneral.Journal.ReferenceListFormat = journal.ReferenceListFormat;
                                            StyleGeneral.Journal.ReferenceTitle = journal.ReferenceTitle;
                                            StyleGeneral.Journal.RefListSerialShowFormat = journal.RefListSerialShowFormat;
                                            StyleGeneral.Journal.RefTitleHandle = journal.RefTitleHandle;
                                            StyleGeneral.Journal.ShortStyleName = journal.ShortStyleName;
                                        }
                                        else
                                        {

                                            // Non-default: reference list and template only.
                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["en"]);
                                            NFList<EditorGroups> usedTempleate = null;
                                            if (journal.ReferenceList["en"].CitationTempleate[ReferenceSystem.CodeOrder].TryGetValue("en", out usedTempleate))
                                            {
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.CodeOrder].Add(subList.ISOLanguageName, usedTempleate);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //国标作者出版年制
                                    Journal journal = blo.StyleDeserialization("国标7714-2005作者出版年制");
                                    if (journal != null)
                                    {
                                        if (subList.IsDefaultLanguage == true)//设置为默认语言，则复制所有参数
                                        {
                                            StyleGeneral.Journal.AuthorYearGeneral = journal.AuthorYearGeneral;
                                            // In-text settings are read from "en" and added under
                                            // the target ISO name.
                                            StyleGeneral.Journal.AuthorYearInText.Add(subList.ISOLanguageName, journal.AuthorYearInText["en"]);
                                            StyleGeneral.Journal.CaseStyleName = journal.CaseStyleName;
                                            StyleGeneral.Journal.PageFormat = journal.PageFormat;
                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["en"]);
                                            NFList<EditorGroups> usedTemplate = null;
                                            if (journal.ReferenceList["en"].CitationTempleate[ReferenceSystem.AuthorYear].TryGetValue("en", out usedTemplate))
                                            {
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.AuthorYear].Add(subList.ISOLanguageName, usedTemplate);
                                            }
                                            
                                            StyleGeneral.Journal.ReferenceListFormat = journal.ReferenceListFormat;
                                            StyleGeneral.Journal.ReferenceTitle = journal.ReferenceTitle;
                                            StyleGeneral.Journal.RefListSerialShowFormat = journal.RefListSerialShowFormat;
                                            StyleGeneral.Journal.RefTitleHandle = journal.RefTitleHandle;
                                            StyleGeneral.Journal.ShortStyleName = journal.ShortStyleName;
                                        }
                                        else
                                        {
                                            StyleGeneral.Journal.AuthorYearInText.Add(subList.ISOLanguageName, journal.AuthorYearInText["en"]);

                                            StyleGeneral.Journal.ReferenceList.Add(subList.ISOLanguageName, journal.ReferenceList["en"]);
                                            NFList<EditorGroups> usedTemplate = null;
                                            if (journal.ReferenceList["en"].CitationTempleate[ReferenceSystem.AuthorYear].TryGetValue("en", out usedTemplate))
                                            {
                                                StyleGeneral.Journal.ReferenceList[subList.ISOLanguageName].CitationTempleate[ReferenceSystem.AuthorYear].Add(subList.ISOLanguageName, usedTemplate);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                
            }
            // Closes without setting DialogResult; changes made by Delete and Set Default stay in
            // the stored list, because only Cancel restores the snapshot.
            this.Close();
        }

        /// <summary>
        /// 删除选中的语言方案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // With no row selected (an empty list) there is nothing to delete. A trailing "*" on
            // the row text marks the default language, which cannot be deleted.
            if (lstLanguage.SelectedItem == null)
                return;
            string language = lstLanguage.SelectedItem.ToString();
            // Rows without "*" can be deleted; this check backs up the disabled Delete button on
            // the default row.
            if (language.IndexOf("*") == -1)
            {
                // Nothing changes unless the user confirms.
                if (MessageBox.Show("是否删除选中的语言标识？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    List<LanguageSystem> lanList = null;
                    // The rows show only the available languages, in list order, so the row index
                    // counts among those.
                    if(StyleGeneral.Journal.MutilLanguageSystem.TryGetValue(StyleGeneral.Journal.General.StyleLanguage.LanguageName,out lanList))
                        lanList.Remove(lanList.FindAll(subList => subList.IsAvailible)[lstLanguage.SelectedIndex]);
                    // This must come after the model removal above, which reads SelectedIndex;
                    // once the row is gone, that index would point at another row or past the end.
                    lstLanguage.Items.Remove(lstLanguage.SelectedItem);//移除ListBox上的一行
                    // Re-selecting the first row fires SelectedIndexChanged, so the button states
                    // are refreshed for that row. With the last row gone there is none to select.
                    if (lstLanguage.Items.Count > 0)
                        lstLanguage.SelectedIndex = 0;
                }
            }
            else
                MessageBox.Show("默认语言不能删除。",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// 设置选中的语言方案为默认语言
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIsDefault_Click(object sender, EventArgs e)
        {
            // No selection means an empty list, so there is nothing to change.
            if (lstLanguage.SelectedItem == null)
                return;
            string language = lstLanguage.SelectedItem.ToString();
            if (language.IndexOf("*") != -1)
            {
                MessageBox.Show("已经是默认语言。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Moves the marker: the old default row loses its "*" and the selected row gains it,
            // so rows "A*", "B" with "B" selected become "A", "B*". Items are strings, so each
            // change is a RemoveAt and an Insert at the same index, which keeps the row order.
            for (int n = 0; n < lstLanguage.Items.Count; n++)
            {
                if (lstLanguage.Items[n].ToString().IndexOf("*") != -1)
                {
                    // The text before the "*" is the bare language name.
                    string text = lstLanguage.Items[n].ToString().Substring(0, lstLanguage.Items[n].ToString().IndexOf("*"));
                    lstLanguage.Items.RemoveAt(n);
                    lstLanguage.Items.Insert(n, text);
                }
                // Compared after any stripping, so a plain name is checked; the selected text
                // never holds "*", because a default row returned earlier.
                if (lstLanguage.Items[n].ToString() == language)
                {
                    lstLanguage.Items.RemoveAt(n);
                    lstLanguage.Items.Insert(n, language + "*");
                    // Re-selecting fires SelectedIndexChanged, which disables Delete and Set
                    // Default now that the selected row is the default.
                    lstLanguage.SelectedItem = lstLanguage.Items[n];
                }
            }
            List<LanguageSystem> lanList = null;
            // Every entry whose LanguageName equals the row text is flagged and all others are
            // cleared, including entries hidden because they are not available.
            if (StyleGeneral.Journal.MutilLanguageSystem.TryGetValue(StyleGeneral.Journal.General.StyleLanguage.LanguageName, out lanList))
            {
                foreach (LanguageSystem subList in lanList)
                {
                    if (subList.LanguageName == language)
                        subList.IsDefaultLanguage = true;
                    else
                        subList.IsDefaultLanguage = false;
                }
            }
        }

        /// <summary>
        /// Every entry is kept in the snapshot, but only entries with IsAvailible set are shown. The
        /// default row gets a "*" suffix, which the other handlers use to recognise it.
        /// </summary>
        private void MultiLanguageManager_Load(object sender, EventArgs e)
        {
            List<LanguageSystem> lanList = null;
            if (StyleGeneral.Journal.MutilLanguageSystem.TryGetValue(StyleGeneral.Journal.General.StyleLanguage.LanguageName, out lanList))
            {
                foreach (LanguageSystem language in lanList)
                {
                    // The copy is built from these four properties alone, so what Cancel restores
                    // holds just them.
                    this.lanList.Add(new LanguageSystem { LanguageName = language.LanguageName, ISOLanguageName = language.ISOLanguageName, IsAvailible = language.IsAvailible, IsDefaultLanguage = language.IsDefaultLanguage });
                    if (language.IsAvailible)
                    {
                        if (language.IsDefaultLanguage)
                        {
                            // The suffix has no separator: name "A" shows as "A*", and the
                            // handlers find it with IndexOf("*").
                            lstLanguage.Items.Add(language.LanguageName.ToString() + "*");
                        }
                        else
                        {
                            lstLanguage.Items.Add(language.LanguageName.ToString());
                        }
                    }
                }
            }
            // Selecting the first row fires SelectedIndexChanged, which sets the button states for
            // it; with no available languages, the buttons keep their designer state, which is
            // enabled.
            if (lstLanguage.Items.Count > 0)
                lstLanguage.SelectedIndex = 0;
        }

        private void lstLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected, for example after the last row is deleted, the buttons keep
            // their previous states.
            if (lstLanguage.SelectedItem != null)
            {
                // The default row can be neither deleted nor made default again.
                if (lstLanguage.SelectedItem.ToString().IndexOf("*") != -1)
                {
                    btnDel.Enabled = false;
                    btnIsDefault.Enabled = false;
                }
                else
                {
                    btnDel.Enabled = true;
                    btnIsDefault.Enabled = true;
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // With no languages at load there is nothing to restore, so the stored list
            // is left as it is. The button's DialogResult of Cancel closes a form that is shown
            // modally.
            if (this.lanList.Count >= 1)
            {
            // The snapshot list itself becomes the stored list for the style language, replacing
            // the list the handlers edited.
            StyleGeneral.Journal.MutilLanguageSystem[StyleGeneral.Journal.General.StyleLanguage.LanguageName]=this.lanList;
            }
        }
        #region 默认创建内容
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnIsDefault = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lstLanguage = new System.Windows.Forms.ListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.SystemColors.Control;
            this.btnAdd.Location = new System.Drawing.Point(220, 24);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "添加(&A)";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDel
            // 
            this.btnDel.BackColor = System.Drawing.SystemColors.Control;
            this.btnDel.Location = new System.Drawing.Point(220, 53);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 3;
            this.btnDel.Text = "删除(&D)";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnIsDefault
            // 
            this.btnIsDefault.BackColor = System.Drawing.SystemColors.Control;
            this.btnIsDefault.Location = new System.Drawing.Point(220, 82);
            this.btnIsDefault.Name = "btnIsDefault";
            this.btnIsDefault.Size = new System.Drawing.Size(75, 23);
            this.btnIsDefault.TabIndex = 4;
            this.btnIsDefault.Text = "设为默认";
            this.btnIsDefault.UseVisualStyleBackColor = true;
            this.btnIsDefault.Click += new System.EventHandler(this.btnIsDefault_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Location = new System.Drawing.Point(220, 265);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "语言方案(&L):";
            // 
            // lstLanguage
            // 
            this.lstLanguage.FormattingEnabled = true;
            this.lstLanguage.ItemHeight = 12;
            this.lstLanguage.Location = new System.Drawing.Point(12, 24);
            this.lstLanguage.Name = "lstLanguage";
            this.lstLanguage.Size = new System.Drawing.Size(202, 292);
            this.lstLanguage.TabIndex = 1;
            this.lstLanguage.SelectedIndexChanged += new System.EventHandler(this.lstLanguage_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(220, 294);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MultiLanguageManager
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(307, 329);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lstLanguage);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnIsDefault);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StyleMultiLanguageManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "多语言方案管理器";
            this.Load += new System.EventHandler(this.MultiLanguageManager_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
