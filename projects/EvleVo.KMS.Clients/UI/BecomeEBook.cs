/*
 * Runs a dialog that turns a knowledge-card folder, with its non-deleted cards and subfolders,
 * into a compiled CHM e-book. On load, the selected tree node is converted recursively into a
 * CHMFolder of pages. That pass also picks the first card, which becomes the default title and
 * home page, and records in _hasCard whether any card was found. The folder picker reruns the same
 * pass through Init. On confirm, the input is validated and a unique .chm path is built;
 * compilation then runs on a pool thread while a second thread animates the progress bar, and
 * compileIng keeps the form open until compilation ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using System.IO;
using EvleVo.KMS.Clients.Resources;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using System.Diagnostics;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    public partial class BecomeEBook : Form
    {
        private string titleText = string.Empty;

        public BecomeEBook()
        {
            InitializeComponent();
            this.Icon = global::EvleVo.KMS.Clients.Resources.Resources.EvleVo;
            // Defaults the build configuration to the first option, so the combo box is never
            // empty when validation checks it.
            this.cboCHMConfigurator.SelectedIndex = 0;
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            if (validateInput())
            {
                // Set before any work starts so BecomeEBook_FormClosing cancels every close
                // attempt while the compiler runs.
                compileIng = true;
                // Grows the window from 263 to 293 pixels high, which exposes the progress bar
                // placed at y 235 just below the 235-pixel client area.
                this.Size = new System.Drawing.Size(436, 293);
                foreach (Control c in this.Controls)
                {
                    c.Enabled = false;
                }
                this.progressBar1.Visible = true;

                CHMCompile complie = this.folder.GetCHMCompile();
                // firstCard is null when no folder yielded a card; FirstPage is then left as
                // GetCHMCompile returned it.
                if (firstCard != null)
                    complie.FirstPage = BLLKnowledgeCard.GetFilePath(firstCard.CardId) + "." + firstCard.FileType;

                // 判断是否添加搜索索引
                if (this.cboCHMConfigurator.SelectedIndex == 0)
                {
                    // Index 3 matches none of these branches, so both flags keep the values
                    // GetCHMCompile produced.
                    complie.CreateIndex = true;
                    complie.Search = true;
                
                }
                else if (this.cboCHMConfigurator.SelectedIndex == 1)
                {
                    complie.CreateIndex = false;
                    complie.Search = true;

                }
                else if (this.cboCHMConfigurator.SelectedIndex == 2)
                {
                    complie.CreateIndex = true;
                    complie.Search = false;


                }
              

                complie.Title = txtCHMTitle.Text;
                int copyIndex = 1;
                // Each of the characters \ / : * " < > | ? in the title becomes a space before the
                // title is used as a file name, so "A/B" becomes "A B".
                string filePath = Path.Combine(txtSavePlace.Text, txtCHMTitle.Text.Replace('\\', ' ').Replace('/', ' ').Replace(':', ' ').Replace('*', ' ').Replace('"', ' ').Replace('<', ' ').Replace('>', ' ').Replace('|', ' ').Replace('?', ' '));
                string tempFileName=filePath;

                // Finds a free name by appending a counter: if "A B.chm" exists it tries "A
                // B(1).chm", then "A B(2).chm", and so on.
                while (File.Exists(tempFileName + ".chm"))
                {
                    tempFileName = filePath + "(" + copyIndex.ToString() + ")";
                    copyIndex++;
                }
                filePath = tempFileName + ".chm";
                // Bounces the bar value in steps of 5 every 50 ms, from 0 up to 100 and back down,
                // and loops until aborted once compilation finishes or fails.
                System.Threading.Thread processBar = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart((obj) =>
                    {
                        bool add = true;
                        while (true)
                        {
                            // The bar belongs to the UI thread, so every change is marshalled
                            // through Invoke.
                            this.Invoke(new MethodInvoker(() =>
                                {
                                    if (add)
                                        progressBar1.Value += 5;
                                    else
                                        progressBar1.Value -= 5;

                                    if (progressBar1.Value == 100)
                                        add = false;
                                    if (progressBar1.Value == 0)
                                        add = true;
                                }));
                            System.Threading.Thread.Sleep(50);
                        }
                    }));
                processBar.Start();

                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(delegate(object obj)
                    {
                        try
                        {
                            // Compile runs on a pool thread, which keeps the UI thread free to
                            // process the progress updates.
                            complie.Compile(filePath);
                            compileIng = false;
                        }
                        catch (Exception)
                        {
                            // Cleared before Close is invoked; otherwise the closing handler would
                            // cancel the close and leave the dialog stuck open.
                            compileIng = false;
                            this.Invoke(new MethodInvoker(() =>
                                {
                                    this.Size = new System.Drawing.Size(436, 263);
                                    this.progressBar1.Visible = false;
                                    processBar.Abort();
                                    MessageBox.Show(this, "编译时发生错误!", "提示", MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                                    this.Close();
                                }));
                            return;
                        }

                        // Shrinks the window back to 263 pixels and stops the animation thread
                        // before the success message appears.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.Size = new System.Drawing.Size(436, 263);
                            this.progressBar1.Visible = false;
                            processBar.Abort();
                        }));

                        MessageBox.Show(this, "生成成功", "提示", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                        if (ckIsOpenFile.Checked)
                        {
                            try
                            {
                                // Opens the .chm through its shell file association; a failure is
                                // reported as success with an unopened file, and the form then
                                // closes.
                                Process.Start(filePath);
                            }
                            catch (Exception)
                            {
                                compileIng = false;
                                this.Invoke(new MethodInvoker(() =>
                                    {
                                        MessageBox.Show(this, "生成成功!但无法打开生成的电子书，操作系统文件关联存在错误或缺失!", "提示", MessageBoxButtons.OK,
                                            MessageBoxIcon.Asterisk);
                                        this.Close();
                                    }));
                                return;
                            }
                        }
                        this.Invoke(new MethodInvoker(() =>
                            {
                                this.Close();
                            }));
                    }));

            }
        }
        /// <summary>
        /// Read by BecomeEBook_FormClosing; true from confirm until the compile attempt ends.
        /// </summary>
        private bool compileIng = false;

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnChosePlace_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtSavePlace.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// CHM tree built from the chosen folder; it is read by btnSure_Click and saved and
        /// restored by Init.
        /// </summary>
        CHMFolder folder;
        /// <summary>
        /// Card used as the CHM home page. It is set during folder conversion or by the home-page
        /// dialog, and is null until a conversion finds one.
        /// </summary>
        KnowledgeCard firstCard;

        private void btnChooseHome_Click(object sender, EventArgs e)
        {
            BencomeEbookMainPageSelect mainPageSelect = new BencomeEbookMainPageSelect();
            mainPageSelect.SelectFolder = selectFolder;
            mainPageSelect.DefaultSelectCard = firstCard;
            if (mainPageSelect.ShowDialog() == DialogResult.OK)
            {
                // Replaces only the home page; the title and folder tree keep the values they
                // already had.
                firstCard = mainPageSelect.SelectCard;
                this.txtCHMHome.Text = firstCard.CardName;
            }
        }
        /// <summary>
        /// Folder currently chosen for export; it is passed to the home-page and folder dialogs so
        /// they open on it.
        /// </summary>
        KnowledgeCardFolder selectFolder;
        /// <summary>
        /// Checks the fields in order and stops at the first failure, showing that field's message
        /// and returning false. The title must be non-blank after trimming and at most 100 bytes
        /// under ASCII encoding.
        /// </summary>
        private bool validateInput()
        {
            string trimmedTitle = (this.txtCHMTitle.Text ?? "").Trim();
            if (string.IsNullOrEmpty((this.txtSavePlace.Text ?? "").Trim()))
            {
                MessageBox.Show(this, "请选择保存位置", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (string.IsNullOrEmpty((this.txtExportNote.Text ?? "").Trim()))
            {
                MessageBox.Show(this, "请选择导出节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (trimmedTitle.Length == 0)
            {
                MessageBox.Show(this, "请输入生成CHM电子书标题", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (Encoding.ASCII.GetByteCount(trimmedTitle) > 100)
            {
                MessageBox.Show("CHM电子书标题长度必须小于50中文字符或100英文字符", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (string.IsNullOrEmpty((this.txtCHMHome.Text ?? "").Trim()))
            {
                MessageBox.Show(this, "请输入CHM主页", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (string.IsNullOrEmpty(( this.cboCHMConfigurator.Text ?? "").Trim()))
            {
                MessageBox.Show(this, "请选择CHM生成配置类型", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Flat list of all folders. ConvertKnowledgeCardFolderCHMFolder searches it for children,
        /// so it must be loaded before each conversion.
        /// </summary>
        List<KnowledgeCardFolder> folders;

        /// <summary>
        /// Rebuilds the CHM tree for a newly picked folder and returns an empty string on success,
        /// or a message when no card was found. firstCard is cleared first so the new folder
        /// supplies its own first card; the previous card and tree are restored if conversion
        /// yields nothing.
        /// </summary>
        private string Init(KnowledgeCardFolder obj)
        {
            KnowledgeCard tempfirstCard = firstCard;
            CHMFolder tempFolder = folder;
            firstCard = null;
            folders = BuinessSpace.BLLKnowledgeCardFolder.GetKnowledgeCaredFolders();

            this._hasCard = false;

            // 获取文件夹中的所有文件
            try
            {
                // A conversion exception is swallowed; _hasCard then shows only whether a card was
                // added before the failure.
                folder = ConvertKnowledgeCardFolderCHMFolder(obj);
            }
            catch
            {

            }

            if (!this._hasCard)
            {
                firstCard = tempfirstCard;
                folder = tempFolder;
                return "选择的文件夹不包含知识卡片!";
            
            }

            this.txtCHMTitle.Text = this.firstCard.CardName;
            this.txtCHMHome.Text = this.firstCard.CardName;
            this.txtExportNote.Text = EvleVoApplication.Application.EvleVoKnowledgeCardTree.SelectedFolderPath;
            this.txtSavePlace.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return string.Empty;
        }

        /// <summary>
        /// Chooses the export source from the node selected in the main tree: a single card is
        /// refused, a folder is converted, and the Unclassified entry becomes a synthetic folder
        /// with Guid.Empty. Any other node closes the dialog.
        /// </summary>
        private void BecomeEBook_Load(object sender, EventArgs e)
        {
            folders = BuinessSpace.BLLKnowledgeCardFolder.GetKnowledgeCaredFolders();

            object obj = EvleVoApplication.Application.SelectedCardNode;
            if (obj is KnowledgeCard)
            {
                _hasCard = false;
                MessageBox.Show(this, "无法对单独的知识卡片形成电子书，请选择知识卡片文件夹!", "提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }
            else if (obj is KnowledgeCardFolder)
            {
                selectFolder = obj as KnowledgeCardFolder;
                // 获取文件夹中的所有文件
                try
                {
                    folder = ConvertKnowledgeCardFolderCHMFolder(obj as KnowledgeCardFolder);
                }
                catch
                {

                }
            }

            else if (obj is KnowledgeCardFolderIndexEnum && (KnowledgeCardFolderIndexEnum)obj == KnowledgeCardFolderIndexEnum.Unclassified)
            {
                // Guid.Empty makes the conversion collect unfiled cards without recursing into
                // subfolders.
                selectFolder = new KnowledgeCardFolder()
                {
                    FolderId = Guid.Empty,
                    FolderName = "未分类"
                };

                // 获取文件夹中的所有文件
                try
                {
                    folder = ConvertKnowledgeCardFolderCHMFolder(selectFolder);
                }
                catch
                {

                }

            }

            else
            {
                MessageBox.Show(this, "选择的文件夹无效", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            // Also covers a conversion that threw before any card was added.
            if (!this._hasCard)
            {
                MessageBox.Show(this, "选择的文件夹不包含知识卡片", "提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }
            this.txtCHMTitle.Text = this.firstCard.CardName;
            this.txtCHMHome.Text = this.firstCard.CardName;
            this.txtExportNote.Text = EvleVoApplication.Application.EvleVoKnowledgeCardTree.SelectedFolderPath;
            this.txtSavePlace.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Wraps one card as a single-page folder and makes that card the first card.
        /// </summary>
        private CHMFolder ConvertKnowledgeCardToCHMFolder(KnowledgeCard card)
        {
            CHMFolder result = new CHMFolder();
            firstCard = card;
            result.Pages.Add(ConvertKnowledgeCardToCHMPage(card));
            return result;
        }

        /// <summary>
        /// Recursive conversion of a folder and its non-deleted descendants. The first card comes
        /// from the folder's first "CardFileNode" child in the tree when one exists, otherwise from
        /// the first non-deleted card listed. _hasCard turns true as soon as any level adds a page.
        /// </summary>
        private CHMFolder ConvertKnowledgeCardFolderCHMFolder(KnowledgeCardFolder folder)
        {
            CHMFolder result = new CHMFolder();
            result.FolderName = folder.FolderName;

            TreeNode node = EvleVoApplication.Application.EvleVoKnowledgeCardTree.GetTreeNodeByFolder(folder);
            if (node != null && firstCard == null)
            {
                TreeNode[] nodes = node.Nodes.Find("CardFileNode", false);
                if (nodes != null && nodes.Length > 0)
                {
                    firstCard = nodes[0].Tag as KnowledgeCard;
                }
            }

            foreach (KnowledgeCard card in BuinessSpace.BLLKnowledgeCard.GetKnowledgeCardsByFolderId(folder.FolderId))
            {

                // This is set only for cards that are not deleted.
                if (card.IsDeleted == 0)
                {
                    _hasCard = true;
                    if(firstCard == null)
                        firstCard = card;
                    result.Pages.Add(ConvertKnowledgeCardToCHMPage(card));
                }
            }
            // Guid.Empty marks the unclassified pseudo-folder, whose cards are not nested under
            // it, so child lookup is skipped.
            if (folder.FolderId != Guid.Empty)
            {
                foreach (KnowledgeCardFolder f in folders.FindAll((tmpf) =>
                {
                    if (tmpf.ParentId == folder.FolderId)
                        return true;
                    return false;
                }))
                {
                    if (f.IsDeleted == 0)
                    {
                        result.SubFolder.Add(ConvertKnowledgeCardFolderCHMFolder(f));
                    }
                }
            }
            return result;
        }

        private CHMPage ConvertKnowledgeCardToCHMPage(KnowledgeCard card)
        {
            CHMPage page = new CHMPage()
            {
                FilePath = BLLKnowledgeCard.GetFilePath(card.CardId) + "." + card.FileType,
                Title = card.CardName
            };
            // Splits tags on ';', keeping empty entries, so "a;b;" yields "a", "b" and "".
            string[] tags = card.Tags.Split(';');
            foreach (string tag in tags)
            {
                page.Tags.Add(tag);
            }
            return page;
        }

        private void txtCHMTitle_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Counts characters above 255 as two and all others as one, so "中a" gives 3; null or empty
        /// gives 0.
        /// </summary>
        private static int GetStringLength(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }

            int result = 0;

            foreach (char c in str)
            {
                result += c > 255 ? 2 : 1;
            }

            return result;
        }

        /// <summary>
        /// Cuts the string so its width, counted as in GetStringLength, stays strictly below
        /// maxStrBytes. Strings shorter than half the limit are returned whole, since even all-wide
        /// characters fit. With a limit of 10, "abcdefghijk" returns "abcdefghi", width 9.
        /// </summary>
        private static string SubString(string str, int maxStrBytes)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            if (str.Length < maxStrBytes / 2)
            {
                return str;
            }
            StringBuilder sb = new StringBuilder(maxStrBytes);

            int curlength = 0;

            foreach (char c in str)
            {
                int tmpLength = c > 255 ? 2 : 1;
                if (curlength + tmpLength >= maxStrBytes)
                {
                    return sb.ToString();
                }
                else
                {
                    sb.Append(c);
                    curlength += tmpLength;
                }

            }

            return sb.ToString();
        }

        private void txtCHMTitle_TextChanged_1(object sender, EventArgs e)
        {
            // Setting Text moves the caret, so its position is saved and put back after the
            // rewrite.
            int selectionIndex = this.txtCHMTitle.SelectionStart;

            this.txtCHMTitle.Text = StringTool.ToFileNameFormat(this.txtCHMTitle.Text);
            this.txtCHMTitle.SelectionStart = selectionIndex;
        }

        /// <summary>
        /// Lets the user pick another export folder. The no-folder id is mapped to Guid.Empty, and
        /// the tree is rebuilt through Init; on failure the previous selection is restored.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            MoveTo mt = new MoveTo();
            mt.IsCreateFolder = false;
            mt.SelectedFolder = this.selectFolder;
            if (mt.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                KnowledgeCardFolder tempSelectFolder = this.selectFolder;
                this.selectFolder = mt.SelectedFolder;
                if (this.selectFolder.FolderId == KnowledgeCardTree2.NoSetGuid)
                    this.selectFolder.FolderId = Guid.Empty;
                string message = Init(mt.SelectedFolder);
                if (!string.IsNullOrEmpty(message))
                {
                    MessageBox.Show(this, message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.selectFolder = tempSelectFolder;
                    return;
                }
                // Overwrites the tree path Init wrote with the path the picker returned.
                this.txtExportNote.Text = mt.SelectedPath;
            }
        }

        private void BecomeEBook_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Keeps the form open while compileIng is true, including closes from the user.
            if (this.compileIng)
                e.Cancel = true;
        }

        /// <summary>
        /// Set by ConvertKnowledgeCardFolderCHMFolder when it adds a page; cleared before each
        /// conversion by Init.
        /// </summary>
        bool _hasCard = false;
    }
}
