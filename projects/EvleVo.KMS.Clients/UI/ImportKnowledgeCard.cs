/*
 * Imports files picked in a dialog as knowledge cards placed under the folder selected in the card
 * tree. btnSearch_Click sets up and shows the shared openFileDialog and mirrors the picked paths
 * into txtURL. btnSure_Click resolves the target folder ID. For each name in
 * openFileDialog.FileNames it builds a KnowledgeCard, saves it through BLLKnowledgeCard, then
 * copies the source file to GetFilePath(CardId) plus its extension. When the dialog holds no
 * names, it treats the txtURL text as one path, checks it exists and passes ValidateFileType, and
 * hands it to getCard.
 */
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    public partial class ImportKnowledgeCard : Form
    {
        /// <summary>
        /// One dialog instance is kept as a field so the names picked in btnSearch_Click are still
        /// readable when btnSure_Click loops over FileNames.
        /// </summary>
        OpenFileDialog openFileDialog = new OpenFileDialog();
        public ImportKnowledgeCard()
        {
            InitializeComponent();
            this.Icon = EvleVo.KMS.Clients.Resources.Resources.EvleVo;
        }
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Clearing first makes each search replace the earlier selection text instead of
            // appending to it.
            txtURL.Text = "";
            //文件筛选
            openFileDialog.Filter = "(*.html;*.htm;*.jpg;*.gif;*.bmp;*.png;*.txt;*.xhtml;*.mht;*.zip;*.rar;*.docx;*.pdf)|*.html;*.htm;*.jpg;*.gif;*.bmp;*.png;*.txt;*.xhtml;*.mht;*.zip;*.rar;*.docx;*.pdf";
            //启用多选
            openFileDialog.Multiselect = true;
            //初始化选择窗口地址为系统记录
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                //文件地址是多选的--初始化时多选功能已启用
                foreach (var s in openFileDialog.FileNames)
                {
                    // Paths are joined with no separator, so picking C:\a\x.txt and C:\a\y.png
                    // shows "C:\a\x.txtC:\a\y.png"; the import loop reads
                    // openFileDialog.FileNames, not this text.
                    txtURL.Text = txtURL.Text + s.ToString();
                }
            }

        }
        /// <summary>
        /// The steps run in a fixed order: first resolve and check the target folder, then require
        /// a non-empty selection, then import each picked file, and finally report the count and
        /// close.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            //把选择地址的文件夹ID绑定到导入文件制作的卡片中

            Guid currentFolderID = Guid.Empty;

            // A card node is rejected outright; only a folder node or the root index node can
            // receive imported files.
            if (EvleVoApplication.Application.SelectedCardNode is KnowledgeCard)
            {
                MessageBox.Show("文件只能导入到文件夹中");
                return;
            }
            if (EvleVoApplication.Application.SelectedCardNode is KnowledgeCardFolder)
            {
                // If the node is none of these types, currentFolderID stays Guid.Empty, the same
                // value used for the root (KnowledgeCard).
                currentFolderID = (EvleVoApplication.Application.SelectedCardNode as KnowledgeCardFolder).FolderId;
            }
            else if (EvleVoApplication.Application.SelectedCardNode is KnowledgeCardFolderIndexEnum)
            {
                KnowledgeCardFolderIndexEnum folderEnum = (KnowledgeCardFolderIndexEnum)EvleVoApplication.Application.SelectedCardNode;
                // The root (KnowledgeCard) is the only index node accepted and maps to Guid.Empty.
                if (folderEnum == KnowledgeCardFolderIndexEnum.KnowledgeCard)                
                    currentFolderID = Guid.Empty;
                else
                {
                    MessageBox.Show("请选择正确的路径导入文件");
                    return;
                }
                
            }
            //判断导入文件最少输入一条合法地址
            if (this.txtURL.Text.Trim().Length == 0)
            {
                // txtURL is disabled, so it only gets text from btnSearch_Click; an empty box here
                // means no file was picked.
                MessageBox.Show("请输入正确文件地址", "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //成功导入的记录
            int importedCount = 0;
            //多选地址文件制作卡片
            List<KnowledgeCard> CardList = new List<KnowledgeCard>();
            string filename; string fileType;
            KnowledgeCard knowledgeCard;
            // Each picked path becomes one card; failures on one file never stop the loop for the
            // rest.
            foreach (var s in openFileDialog.FileNames)
            {
                // Takes the text after the last directory separator, e.g. C:\docs\report.v2.pdf
                // gives "report.v2.pdf".
                filename = s.Substring(s.LastIndexOf(Path.DirectorySeparatorChar) + 1, s.Length - 1 - s.LastIndexOf(Path.DirectorySeparatorChar));
                // The extension is everything after the last dot: "report.v2.pdf" gives "pdf".
                fileType = filename.Substring(filename.LastIndexOf('.') + 1, filename.Length - 1 - filename.LastIndexOf('.'));
                // Length - (Length - lastDot) equals the index of the last dot, so this keeps the
                // part before it: "report.v2".
                filename = filename.Substring(0, filename.Length - (filename.Length - filename.LastIndexOf('.')));
                //根据不同文件类型生成卡片信息
                knowledgeCard = new KnowledgeCard();
                // The new Guid identifies the card record and also names the stored file copy
                // through GetFilePath.
                knowledgeCard.CardId = Guid.NewGuid();
                knowledgeCard.FolderId = currentFolderID;
                knowledgeCard.CardName = filename;
                knowledgeCard.Tags = "";
                knowledgeCard.SourceAddress = s;
                knowledgeCard.Remarks = "";
                knowledgeCard.CreatedDate = DateTime.Now;
                knowledgeCard.LastAccessDate = DateTime.Now;
                knowledgeCard.LastUpdateDate = DateTime.Now;

                // The extension is lower-cased before comparing, so "PNG" counts as Pic; anything
                // not listed here, such as pdf, docx or zip, becomes File.
                if (fileType.ToLower() == "htm" || fileType.ToLower() == "html" || fileType.ToLower() == "xhtml" || fileType.ToLower() == "mht")
                {
                    knowledgeCard.CardType = (int)KnowledgeCardFileTypeEnum.Web;
                }
                else if (fileType.ToLower() == "jpg" || fileType.ToLower() == "gif" || fileType.ToLower() == "bmp" || fileType.ToLower() == "png")
                {
                    knowledgeCard.CardType = (int)KnowledgeCardFileTypeEnum.Pic;
                }
                else
                {
                    knowledgeCard.CardType = (int)KnowledgeCardFileTypeEnum.File;
                }
                knowledgeCard.FileType = fileType;
                knowledgeCard.ReservedFieldInt = 0;
                knowledgeCard.ReservedFieldString = "";
                knowledgeCard.IsDeleted = 0;
                knowledgeCard.IsShared =  0;
                CardList.Add(knowledgeCard);

                //开始生成知识卡片
                try
                {
                    // The card is saved before its file is copied, which is why a copy failure
                    // below has to delete the card again.
                    BLLKnowledgeCard.CreateKnowledgeCard(knowledgeCard, true);
                    //添加附带文件到\EvleVo\EvleVo\KnowledgeCards
                    string targetaddress = BLLKnowledgeCard.GetFilePath(knowledgeCard.CardId) + "." + knowledgeCard.FileType;
                    try
                    {
                        FileInfo fileinfo = new FileInfo(targetaddress);
                        DirectoryInfo directoryinfo = fileinfo.Directory;
                        // Creates the storage directory if it is missing, for example on the first
                        // import.
                        if (!directoryinfo.Exists)
                        {
                            //文件父路径
                            directoryinfo.Create();
                        }

                        // Any file already at the target path is removed before copying, and
                        // File.Copy is also told to overwrite.
                        if (File.Exists(targetaddress))
                            File.Delete(targetaddress);
                        File.Copy(knowledgeCard.SourceAddress, targetaddress, true);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("文件覆盖失败");
                        // A copy failure removes the card created just above and skips this file
                        // without counting it. Later files are still processed and the result count is shown.
                        BLLKnowledgeCard.DeleteKnowledgeCard(knowledgeCard.CardId);
                        continue;
                    }

                    // A file counts as imported only after both the card save and the file copy
                    // succeed.
                    importedCount = importedCount + 1;
                }
                catch (Exception ex)
                {
                    // A failure while saving the card skips this file with no message and no
                    // count.
                    continue;
                }
            }

            // This single-path branch runs only when the dialog returned no names; the txtURL text
            // is then taken as one full file path.
            if (openFileDialog.FileNames.Length == 0)
            {
                //单选地址文件制作卡片
                //检测选择路径地址的有效性
                FileInfo pInfo = new FileInfo(txtURL.Text.Trim());
                if (!pInfo.Exists)
                {
                    MessageBox.Show("请输入正确文件地址", "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //根据不同文件类型生成卡片信息
                string singlefileType = pInfo.Name.Substring(pInfo.Name.LastIndexOf('.') + 1, pInfo.Name.Length - 1 - pInfo.Name.LastIndexOf('.'));
                // ValidateFileType accepts fewer extensions than the dialog filter: pdf, docx, zip
                // and rar are refused on this path.
                if (!ValidateFileType(singlefileType))
                {
                    MessageBox.Show("本系统暂只支持html,htm,mht,xhtml,jpg,gif,bmp,png,txt格式文件", "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The count is increased here whatever getCard does, since getCard returns nothing
                // to show success or failure.
                getCard(pInfo.FullName, currentFolderID);
                importedCount++;
            }

            //提示用户导入结果
            DialogResult tipres = MessageBox.Show("成功导入" + importedCount + "条", "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The text is cleared only when the message box returns OK; the form closes after it
            // in every case.
            if (tipres == DialogResult.OK)
            {
                //导入提示更新
                txtURL.Text = "";
            }
            this.Close();
        }

        /// <summary>
        /// Cancelling clears the text and closes without creating any card.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.txtURL.Text = "";
            this.Close();
        }

        /// <summary>
        /// Matches the extension case-insensitively against nine types; an extension outside them,
        /// or an empty one from a name ending in a dot, returns false.
        /// </summary>
        private bool ValidateFileType(string fileType)
        {
            if (fileType.ToLower() == "html" || fileType.ToLower() == "htm" || fileType.ToLower() == "mht" ||
                fileType.ToLower() == "xhtml" || fileType.ToLower() == "jpg" || fileType.ToLower() == "gif" ||
                fileType.ToLower() == "bmp" ||
                fileType.ToLower() == "png" || fileType.ToLower() == "txt")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Builds, saves and stores one card in the same way as the loop in btnSure_Click, using
        /// the same name and extension split: "C:\docs\notes.txt" gives CardName "notes" and
        /// FileType "txt".
        /// </summary>
        private void getCard(string item, Guid folderID)
        {
            string filename = item.Substring(item.LastIndexOf(Path.DirectorySeparatorChar) + 1, item.Length - 1 - item.LastIndexOf(Path.DirectorySeparatorChar));
            string fileType = filename.Substring(filename.LastIndexOf('.') + 1, filename.Length - 1 - filename.LastIndexOf('.'));
            filename = filename.Substring(0, filename.Length - (filename.Length - filename.LastIndexOf('.')));
            KnowledgeCard knowledgeCard = new KnowledgeCard();
            knowledgeCard.CardId = Guid.NewGuid();
            knowledgeCard.FolderId = folderID;
            knowledgeCard.CardName = filename;
            knowledgeCard.Tags = "";
            knowledgeCard.SourceAddress = item;
            knowledgeCard.Remarks = "";
            knowledgeCard.CreatedDate = DateTime.Now;
            knowledgeCard.LastAccessDate = DateTime.Now;
            knowledgeCard.LastUpdateDate = DateTime.Now;
            // Here the extension is compared exactly as written, without lower-casing, so "JPG"
            // gets the File card type rather than Pic.
            if (fileType == "htm" || fileType == "html" || fileType == "xhtml" || fileType == "mht")
            {
                knowledgeCard.CardType = (int)KnowledgeCardFileTypeEnum.Web;
            }
            else if (fileType == "jpg" || fileType == "gif" || fileType == "bmp" || fileType == "png")
            {
                knowledgeCard.CardType = (int)KnowledgeCardFileTypeEnum.Pic;
            }
            else
            {
                knowledgeCard.CardType = (int)KnowledgeCardFileTypeEnum.File;
            }
            knowledgeCard.FileType = fileType;
            knowledgeCard.ReservedFieldInt = 0;
            knowledgeCard.ReservedFieldString = "";
            knowledgeCard.IsDeleted = 0;
            knowledgeCard.IsShared = 0;
            //开始生成知识卡片
            try
            {
                // As in the loop, the card is saved first and its file is copied afterwards under
                // a name derived from its CardId.
                BLLKnowledgeCard.CreateKnowledgeCard(knowledgeCard, true);

                //添加附带文件到\EvleVo\EvleVo\KnowledgeCards
                string targetaddress = BLLKnowledgeCard.GetFilePath(knowledgeCard.CardId) + "." + knowledgeCard.FileType;
                try
                {
                    FileInfo fileinfo = new FileInfo(targetaddress);
                    DirectoryInfo directoryinfo = fileinfo.Directory;
                    if (!directoryinfo.Exists)
                    {
                        //文件父路径
                        directoryinfo.Create();
                    }

                    // An existing file at the target is deleted first, and the copy overwrites as
                    // well.
                    if (File.Exists(targetaddress))
                        File.Delete(targetaddress);
                    File.Copy(knowledgeCard.SourceAddress, targetaddress, true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("文件覆盖失败");
                    // The card created just above is removed. Both failures return quietly to the
                    // caller except for this message; nothing tells the caller that it failed.
                    BLLKnowledgeCard.DeleteKnowledgeCard(knowledgeCard.CardId);
                    return;
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }
    }
}
