/*
 * Edits one online search site's settings: a search URL template, the site language, its text
 * encoding, a discovery depth, and whether the site may be used for automatic metadata updates.
 * Each public property reads or writes one designer-created child control directly. The
 * constructor binds the list of system encodings and selects utf-8 by index. The Load handler then
 * sets how items are displayed, reselects the encoding by name and reapplies the language. The
 * update checkbox can be ticked only while the URL template is non-empty, which is enforced both
 * on Load and on every text change.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Controls
{
    public partial class OnlineDatabaseSearch : UserControl
    {
        /// <summary>
        /// 搜索URL模板。
        /// </summary>
        public string SearchUrlTemplate
        {
            get { return this.txtSearchUrlTemplate.Text; }
            set { this.txtSearchUrlTemplate.Text = value; }
        }

        /// <summary>
        /// 检索网站语言。
        /// </summary>
        public string Language
        {
            get
            {
                // With nothing picked the getter falls back to "zh-cn", so Load always has a
                // culture name to resolve.
                if (this.languagePicker1.SelectedItem == null)
                    return "zh-cn";

                return this.languagePicker1.SelectedItem.Name;
            }
            set
            {
                try
                {
                    // GetCultureInfo throws for an unknown culture name; the exception is logged
                    // and the previous selection stays.
                    CultureInfo culture = CultureInfo.GetCultureInfo(value);
                    this.languagePicker1.SelectedItem = new LanguagePicker.LanguageItem() { Name = culture.Name, NativeName = culture.NativeName };
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
        }
        /// <summary>
        /// 检索网站的编码格式。
        /// </summary>
        public string Encoding
        {
            // The cast relies on the items being the EncodingInfo array bound in the constructor;
            // the result is the encoding's Name, for example "utf-8".
            get { return ((System.Text.EncodingInfo)this.comboxEncoding.SelectedItem).Name; }
            // The index comes from a fresh GetEncodings array, so this depends on that array
            // having the same order as the bound list.
            set { this.comboxEncoding.SelectedIndex = this.GetEncodingValue(value); }
        }
        /// <summary>
        /// 迭代深度。
        /// </summary>
        public int DepthOfDiscovery
        {
            get { return (int)this.numDepthOfDiscovery.Value; }
            // NumericUpDown throws if the value lies outside Minimum..Maximum; the designer leaves
            // these at their defaults of 0 and 100.
            set { this.numDepthOfDiscovery.Value = value; }
        }
        /// <summary>
        /// 是否在搜索中启用。
        /// </summary>
        public bool EnabledInSearch
        {
            get { return this.checkEnabledInSearch.Checked; }
            set { this.checkEnabledInSearch.Checked = value; }
        }

        public OnlineDatabaseSearch()
        {
            InitializeComponent();

            // The list is bound first so that the Encoding setter's SelectedIndex points into
            // populated items.
            this.comboxEncoding.DataSource = System.Text.Encoding.GetEncodings();
            this.Encoding = "utf-8";
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender">系统自动</param>
        /// <param name="e">系统自动</param>
        private void OnlineDatabaseSearch_Load(object sender, EventArgs e)
        {
            this.comboxEncoding.DisplayMember = "Name";

            // Re-selects the current encoding by matching its name against the bound items, not by
            // position.
            this.SetEncodingValue(this.Encoding);

            CultureInfo culture = CultureInfo.GetCultureInfo(this.Language);
            this.languagePicker1.SelectedItem = new LanguagePicker.LanguageItem() { Name = culture.Name, NativeName = culture.NativeName };

            if (String.IsNullOrEmpty(this.txtSearchUrlTemplate.Text))
                this.checkEnabledInSearch.Enabled = false;
        }

        /// <summary>
        /// 设置编码值。
        /// </summary>
        /// <param name="encodingName">编码名称</param>
        private void SetEncodingValue(string encodingName)
        {
            try
            {
                foreach (EncodingInfo info in this.comboxEncoding.Items)
                {
                    // The comparison ignores case, so "UTF-8" matches "utf-8"; the first match
                    // wins.
                    if (String.Compare(info.Name, encodingName, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        this.comboxEncoding.SelectedItem = info;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
        }

        /// <summary>
        /// 获取编码值。
        /// </summary>
        /// <param name="encodingName">编码名称</param>
        /// <returns></returns>
        private int GetEncodingValue(string encodingName)
        {
            EncodingInfo[] values = System.Text.Encoding.GetEncodings();
            for (int i = 0; i < values.Length; i++)
            {
                if (String.Compare(values[i].Name, encodingName, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return i;
            }

            // When no name matches, this fixed index is returned rather than a search result.
            return 139;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // ctrl + a
            if (textBox != null && 
                e.Modifiers == Keys.Control && 
                e.KeyCode == Keys.A)
            {
                textBox.SelectAll();
                // Suppressing the key press keeps Ctrl+A from also reaching the text box.
                e.SuppressKeyPress = true; // 避免控制台发出声音
            }
        }

        /// <summary>
        /// 模板文本框中是否存在用户自定义网址
        /// 存在，则允许搜索；不存在，则不允许搜索。
        /// </summary>
        /// <param name="sender">系统自动</param>
        /// <param name="e">系统自动</param>
        private void txtSearchUrlTemplate_TextChanged(object sender, EventArgs e)
        {
            // Keeps the checkbox's Enabled state tied to the template text, the same rule the Load
            // handler applies on start.
            if (!String.IsNullOrEmpty(this.txtSearchUrlTemplate.Text))
                this.checkEnabledInSearch.Enabled = true;
            else
                this.checkEnabledInSearch.Enabled = false;
        }
    }
}
