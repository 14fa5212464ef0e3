/*
 * Lets the user turn title-based duplicate filtering of RSS items on or off and keep a list of
 * screening keywords, both held in Setting. On load the checkbox and the keyword list view are
 * filled from Setting, and listKeywords keeps the same keywords in memory as the source for what
 * is saved. Adding from the text box, by button or Enter, checks the whole input before anything
 * is appended. Selecting a keyword in the list removes it, with a dialog when it is the last one.
 * After each add or removal the list is joined with ';' into Setting.ScreeningKeywords, and a
 * ScreeningKeywords update goes to Synchronization.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using RSSSource = EvleVo.KMS.Clients.Business.RSSSource;
using Synchronization = EvleVo.KMS.Clients.Business.Synchronization;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class RepeatRssSetting : UserControl
    {
        #region Fields
        /// <summary>
        /// In-memory copy of the keywords shown in lvKeywordsList, in display order; it is used for
        /// duplicate checks and is joined to build the saved setting.
        /// </summary>
        List<string> listKeywords = new List<string>();

        /// <summary>
        /// Used only when the last keyword is removed and the dialog returns OK, to call
        /// UpdateAllRSS.
        /// </summary>
        EvleVo.KMS.Clients.Business.RSSSource rssSourceBll = new RSSSource();

        #endregion Fields

        #region Constructors

        public RepeatRssSetting()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods
        private void ckNoRepeatRSS_CheckedChanged(object sender, EventArgs e)
        {
            Setting.IsRepeatRSS = ckNoRepeatRSS.Checked;
        }

        private void RepeatRssSetting_Load(object sender, EventArgs e)
        {
            // Assigning Checked fires CheckedChanged only if the value changes, and that handler
            // writes the same value back to Setting.
            ckNoRepeatRSS.Checked = Setting.IsRepeatRSS;

            // An empty setting gives no keywords; otherwise "news;sport" splits into "news" and
            // "sport", each shown with image index 0 from imgDelIcon.
            string[] makeUrlNoticeKeys = (Setting.ScreeningKeywords == "" ? null : Setting.ScreeningKeywords.Split(';'));

            if (makeUrlNoticeKeys != null && makeUrlNoticeKeys.Length > 0)
            {
                foreach (string item in makeUrlNoticeKeys)
                {
                    listKeywords.Add(item);
                }
            }

            if (listKeywords != null && listKeywords.Count > 0)
            {
                this.lvKeywordsList.View = View.SmallIcon;
                this.lvKeywordsList.SmallImageList = this.imgDelIcon;

                this.lvKeywordsList.BeginUpdate();
                foreach (string str in listKeywords)
                {
                    ListViewItem item = new ListViewItem();
                    item.ImageIndex = 0;
                    item.Text = str;
                    this.lvKeywordsList.Items.Add(item);
                }
                this.lvKeywordsList.EndUpdate();
            }
        }

        /// <summary>
        /// 判断输入字符合法性。
        /// </summary>
        /// <param name="str"></param>
        private bool IsInputValid(string str)
        {
            // Each character must match a word character (letters of any script, digits,
            // underscore), ';' or whitespace; "a-b" fails at '-', and an empty string passes.
            Regex reg1 = new Regex(@"\w");
            Regex reg2 = new Regex(";");
            Regex reg3 = new Regex(@"\s");
            foreach (Char c in str.ToCharArray())
            {
                if (!reg1.IsMatch(c.ToString()) && !reg2.IsMatch(c.ToString()) && !reg3.IsMatch(c.ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 删除选中的列表项
        /// </summary>
        private void lvScreenList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting an item deletes it, so selection acts as the delete action; clearing the
            // selection also raises this event and is ignored by the Count check.
            try
            {
                if (this.lvKeywordsList.SelectedItems.Count == 0)
                {
                    return;
                }
                // Only the last remaining keyword goes through the dialog; with two or more, the
                // selected one is removed at once.
                if (this.lvKeywordsList.Items.Count > 1)
                {
                    // Detached as below, so removing the next-to-last keyword does not ask about the last one.
                    this.lvKeywordsList.SelectedIndexChanged -= new System.EventHandler(this.lvScreenList_SelectedIndexChanged);
                    foreach (ListViewItem item in this.lvKeywordsList.SelectedItems)
                    {
                        this.lvKeywordsList.Items.Remove(item);
                        // List.Remove drops only the first entry equal to the item text.
                        listKeywords.Remove(item.Text); //将选中的关键词从keywords中删除
                    }
                    this.lvKeywordsList.SelectedIndexChanged += new System.EventHandler(this.lvScreenList_SelectedIndexChanged);
                }
                else
                {
                    // A Yes result removes the keyword; OK removes it and also calls UpdateAllRSS;
                    // any other result keeps it, and the setting is still rewritten below with the
                    // unchanged list.
                    this.lvKeywordsList.SelectedIndexChanged -= new System.EventHandler(this.lvScreenList_SelectedIndexChanged);
                    RssSetMesBox rsBox = new RssSetMesBox();
                    DialogResult dr = rsBox.ShowDialog();
                    if (dr == DialogResult.Yes)
                    {
                        foreach (ListViewItem item in this.lvKeywordsList.SelectedItems)
                        {
                            this.lvKeywordsList.Items.Remove(item);
                            listKeywords.Remove(item.Text); //将选中的关键词从keywords中删除
                        }
                    }
                    if (dr == DialogResult.OK)
                    {
                        foreach (ListViewItem item in this.lvKeywordsList.SelectedItems)
                        {
                            this.lvKeywordsList.Items.Remove(item);
                            listKeywords.Remove(item.Text); //将选中的关键词从keywords中删除
                        }
                        rssSourceBll.UpdateAllRSS();
                    }
                    this.lvKeywordsList.SelectedIndexChanged += new System.EventHandler(this.lvScreenList_SelectedIndexChanged);
                    rsBox.Close();
                }

                {
                    // Joins with a trailing ';' and trims it, so ["a","b"] gives "a;b" and an
                    // empty list gives ""; this matches the save block in the add handler.
                    string str = string.Empty;
                    foreach (string item in listKeywords)
                    {
                        str += item;
                        str += ";";
                    }
                    Setting.ScreeningKeywords = str.TrimEnd(';');
                    // The static keywords field on RSSSource is set to null before the update is
                    // synchronized.
                    EvleVo.KMS.Clients.Business.RSSSource.keywords = null;
                    Synchronization.Synchronize(ItemType.ScreeningKeywords, Guid.Empty, OperationType.Update);
                }
            }
            catch (Exception ex)
            {
                throw (ex); ;
            }
        }

        /// <summary>
        /// 清空数据源：KeyWords（关键词集合）*包括界面*
        /// </summary>
        private void ClearData()
        {
            // ListView.Clear removes items and columns, so the following Items.Clear finds nothing
            // left.
            this.listKeywords.Clear();
            this.txtKeywords.Clear();
            this.lvKeywordsList.Clear();
            lvKeywordsList.Items.Clear();
        }

        /// <summary>
        /// 为keywords赋值：将文本框中输入的关键词（用';'隔开）分割成一个一个的关键词同时去掉重复的关键词
        /// </summary>
        private void btnAddKeywords_Click(object sender, EventArgs e)
        {
            //如果关键词为空，则返回
            if (string.IsNullOrEmpty(txtKeywords.Text.Trim()))
            {
                MessageBox.Show("请至少输入一个关键词！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtKeywords.Focus();
                return;
            }

            //获取分号里面的字符串
            string allStr = txtKeywords.Text.Replace("；", ";");
            // The full-width semicolon is turned into ';' first, so " a ；b;;  ;c" splits into " a
            // ", "b", "  ", "c", and the loop below trims these to "a", "b", "c".
            string[] thisSetValue = allStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            //新分解添加进来的关键词赋到List里,并去除为空的关键词
            List<string> thisList = new List<string>();
            int kt;
            for (kt = 0; kt < thisSetValue.Length; kt++)
            {
                if (!string.IsNullOrEmpty(thisSetValue[kt].Trim()))
                {
                    thisList.Add(thisSetValue[kt].Trim());
                }
            }

            //输入只能包含汉字、字母、数字、分号和空白
            if (!IsInputValid(allStr))
            {
                MessageBox.Show("只可以输入汉字、字母、数字、分号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtKeywords.Focus();
                return;
            }

            //验证输入的关键词的正确性,不能与数据源里的关键词重复，存在多个重复的关键词是添加提示一次
            List<string> checkKeywords = new List<string>();
            // Nothing is appended until every keyword passes, so the first duplicate or over-long
            // keyword aborts the whole add; checkKeywords also catches "a;a" typed in one go.
            foreach (string item in thisList)
            {
                //防止文本框中多个关键词重合
                if (listKeywords.Contains(item) || checkKeywords.Contains(item))
                {
                    MessageBox.Show(item + " 关键词重复！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtKeywords.Focus();
                    return;
                }
                //添加不能超过16个字符或者8个汉字字符（规定）
                if (System.Text.Encoding.Default.GetByteCount(item) > 16)
                {
                    MessageBox.Show(item + " 关键词过长,只能输入(中文)8个字符或(英文)16个字符！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtKeywords.Focus();
                    return;
                }
                checkKeywords.Add(item);
            }

            foreach (string item in checkKeywords)
            {
                listKeywords.Add(item);
            }
            txtKeywords.Text = null;
            txtKeywords.Focus();

            // The list view is rebuilt from listKeywords rather than appended to, so its order
            // always follows listKeywords.
            this.lvKeywordsList.Clear();
            lvKeywordsList.Items.Clear();

            if (listKeywords != null && listKeywords.Count > 0)
            {
                this.lvKeywordsList.View = View.SmallIcon;
                this.lvKeywordsList.SmallImageList = this.imgDelIcon;

                this.lvKeywordsList.BeginUpdate();
                foreach (string item in listKeywords)
                {
                    ListViewItem lv = new ListViewItem();
                    lv.ImageIndex = 0;
                    lv.Text = item;
                    this.lvKeywordsList.Items.Add(lv);
                }
                this.lvKeywordsList.EndUpdate();
            }

            {
                string str = string.Empty;
                foreach (string item in listKeywords)
                {
                    str += item;
                    str += ";";
                }
                Setting.ScreeningKeywords = str.TrimEnd(';');
                EvleVo.KMS.Clients.Business.RSSSource.keywords = null;
                Synchronization.Synchronize(ItemType.ScreeningKeywords, Guid.Empty, OperationType.Update);
            }
        }

        /// <summary>
        /// 文本框回车
        /// </summary>
        /// <param name="sender">暂时没用</param>
        /// <param name="e">暂时没用</param>
        private void txtKeywords_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same path as clicking the add button, including its validation and
            // save.
            if (e.KeyCode == Keys.Enter)
            {
                this.btnAddKeywords.PerformClick();
            }
        }
        #endregion Methods

    }

}
