/*
 * Shows a bibliography's attachments (local files and web links) in a list view and handles
 * adding, relinking, renaming, deleting, opening and choosing the full-text file or default URL
 * from the context menu. Binding starts from the BibliographySource setter, Load or
 * OnParentChanged: BindSlaves loads the attachments through BLLAttachment and gives each list item
 * an icon key from GetImageKey and the Attachment in its Tag. Every later handler reads that Tag,
 * writes changes through BLLAttachment, and keeps bibliographySource's LocalFulltext, FileId and
 * Url in step with it. Bibliography changes are saved and announced to the rest of the application
 * through UpdateAndRefurbishBib.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Controls;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI.Controls;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using Ixririo.EvleVo.Model;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Ixririo.EvleVo.Tool;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Attachment = Ixririo.EvleVo.Model.Attachment;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class AttachmentControl : UserControl
    {
        /// <summary>
        /// The bibliography whose attachments are listed; null means nothing is bound, and the
        /// context menu then disables every command.
        /// </summary>
        private Bibliography bibliographySource;

        /// <summary>
        /// The image keys registered here must match the strings returned by GetImageKey and the
        /// keys BindSlaves sets, because list items pick their icon by key.
        /// </summary>
        public AttachmentControl()
        {
            InitializeComponent();
            this.Load += AttachmentControl_Load;
            SlavesImages.Images.Add("Url", Resources.Url);
            SlavesImages.Images.Add("Word", Resources.word);
            SlavesImages.Images.Add("Pdf", Resources.pdf);
            SlavesImages.Images.Add("Picture", Resources.picture);
            SlavesImages.Images.Add("Txt", Resources.txt);
            SlavesImages.Images.Add("NotSet", Resources.otherType);
            SlavesImages.Images.Add(".caj",Resources.caj);
            SlavesImages.Images.Add(".ppt", Resources.ppt);
            SlavesImages.Images.Add(".vsd", Resources.vsd);
            SlavesImages.Images.Add(".rar", Resources.rar);
            SlavesImages.Images.Add(".mht", Resources.writeMHT);
            SlavesImages.Images.Add(".xlsx", Resources.xlsx);
            SlavesImages.Images.Add(".mmap", Resources.mmap);
            SlavesImages.Images.Add(".chm", Resources.chm);
        }

        /// <summary>
        /// Binds again once the control loads, so a bibliography assigned before the control was
        /// created is shown at that point.
        /// </summary>
        void AttachmentControl_Load(object sender, EventArgs e)
        {
            BindSlaves(bibliographySource);
        }

        public Bibliography BibliographySource
        {
            get { return bibliographySource; }
            // Binds at once only when the control and its parent are both visible. Otherwise it
            // sets _isBindSlaves so the next OnParentChanged does the binding, which avoids
            // filling a list that is not on screen.
            set 
            {
                if (this.Parent != null && this.Parent.Visible && this.Visible)
                {
                    _isBindSlaves = false;
                    BindSlaves(value);
                }
                else
                {
                    _isBindSlaves = true;
                }
                // Stored after the immediate bind; BindSlaves gets the value as an argument, so it
                // does not depend on this field being set first.
                bibliographySource = value; 
            }
        }

        /// <summary>
        /// Runs the deferred bind that the setter requested while the control was hidden, then
        /// clears the flag so the same value is not bound twice.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (_isBindSlaves)
            {
                BindSlaves(bibliographySource);
                _isBindSlaves = false;
            }
            base.OnParentChanged(e);
        }

        #region 绑定附件和图标设置
        /// <summary>
        /// Rebuilds the list from the store each time: it clears the items first, so calling it
        /// again never duplicates entries, and a null bibliography leaves the list empty.
        /// </summary>
        private void BindSlaves(Bibliography bibliography)
        {
            ListviewSlave.Items.Clear();
            // The image lists are assigned again before items are added, so the icon keys resolve
            // even if the lists were swapped out elsewhere.
            ListviewSlave.SmallImageList = SlavesImages;
            ListviewSlave.LargeImageList = SlavesImages;
            if (bibliography == null)
            {
                return;
            }

            List<Attachment> attachments = BLLAttachment.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
            if (attachments != null && attachments.Count > 0)
            {
                foreach (var item in attachments)
                {
                    // The icon key is worked out from the address (file extension or link shape);
                    // the switch below can override it by the stored attachment type.
                    ListViewItem listview = new ListViewItem(item.Title, GetImageKey(item));
                    // The address goes into the first subitem, which the Details view shows in its
                    // second column.
                    listview.SubItems.Add(item.Address);
                    listview.Text = item.Title;
                    // Every other handler takes the Attachment from Tag and casts it, so each item
                    // must carry one here.
                    listview.Tag = item;
                    switch (item.Type)
                    {
                        // The stored type wins over the address: a URL attachment always shows the
                        // link icon and a NoSet one the generic icon, whatever its address looks
                        // like.
                        case AttachmentType.URL:
                            listview.ImageKey = "Url";
                            break;
                        case AttachmentType.NoSet:
                            listview.ImageKey = "NotSet";
                            break;
                    }
                    ListviewSlave.Items.Add(listview);
                }
            }
        }

        /// <summary>
        /// Asks the Windows shell (SHGetFileInfo) for a small icon and appends it to SlavesImages
        /// without a key. Link-like addresses use the icon of a placeholder Slave.html in the Temp
        /// folder, existing files use their own icon, and anything else uses an extensionless
        /// placeholder named Slave.
        /// </summary>
        public IntPtr GetIconByFileName(Attachment attachment)
        {
            IntPtr _ReturnIcon; //声明一个IntPtr类型用来储存获得的图标
            Win32APIs.SHFILEINFO _SHFILEINFO = new Win32APIs.SHFILEINFO(); //取得文件信息
            string dirTemp = Environment.GetEnvironmentVariable("Temp");
            if (attachment.Address.Contains("http") || attachment.Address.EndsWith(".com") || attachment.Address.EndsWith(".cn"))
            {
                // The shell derives the icon from the file, so the placeholder is created on first
                // use and left in Temp afterwards.
                if (!File.Exists(dirTemp + @"\Slave.html"))
                    File.Create(dirTemp + @"\Slave.html");
                _ReturnIcon = Win32APIs.SHGetFileInfo(dirTemp + @"\Slave.html", 0, ref _SHFILEINFO, (uint)Marshal.SizeOf(_SHFILEINFO), Win32APIs.SHGFI_ICON | Win32APIs.SHGFI_SMALLICON);
                Icon _Icon = Icon.FromHandle(_SHFILEINFO.hIcon); //从句柄得到一个图标
                this.SlavesImages.Images.Add(_Icon);
                return _ReturnIcon;
            }
            else if (File.Exists(attachment.Address))
            {
                _ReturnIcon = Win32APIs.SHGetFileInfo(attachment.Address, 0, ref _SHFILEINFO, (uint)Marshal.SizeOf(_SHFILEINFO), Win32APIs.SHGFI_ICON | Win32APIs.SHGFI_SMALLICON);
                Icon _Icon = Icon.FromHandle(_SHFILEINFO.hIcon); //从句柄得到一个图标
                this.SlavesImages.Images.Add(_Icon);
            }
            else
            {
                if (!File.Exists(dirTemp + @"\Slave"))
                    File.Create(dirTemp + @"\Slave");
                _ReturnIcon = Win32APIs.SHGetFileInfo(dirTemp + @"\Slave", 0, ref _SHFILEINFO, (uint)Marshal.SizeOf(_SHFILEINFO), Win32APIs.SHGFI_ICON | Win32APIs.SHGFI_SMALLICON);
                Icon _Icon = Icon.FromHandle(_SHFILEINFO.hIcon); //从句柄得到一个图标
                this.SlavesImages.Images.Add(_Icon);
            }
            // Returns whatever SHGetFileInfo returned; the icon itself reaches the caller only
            // through SlavesImages.
            return _ReturnIcon;
        }

        /// <summary>
        /// Existing local files are classified by lower-cased extension before the link test. An
        /// existing file ending in .com is therefore treated as a file and falls to "NotSet", while
        /// a missing path ending in .com counts as a link. For example "C:\a\Report.DOCX" gives
        /// "Word".
        /// </summary>
        public string GetImageKey(Attachment attachment)
        {
            if (File.Exists(attachment.Address))
            {
                FileInfo file = new FileInfo(attachment.Address);
                switch (file.Extension.ToLower())
                {
                    case ".doc":
                    case ".docx":
                        return "Word";
                    case ".txt":
                        return "Txt";
                    case ".pdf":
                        return "Pdf";
                    case ".jpg":
                    case ".gif":
                    case ".bmp":
                    case ".png":
                    case ".tif":
                        return "Picture";
                    case ".wps":
                        return "Wps";
                    case ".caj":
                        return ".caj";
                    case ".pptx":
                    case ".ppt":
                        return ".ppt";
                    case ".vsd":
                        return ".vsd";
                    case ".xlsx":
                    case ".xls":
                        return ".xlsx";
                    case ".rar":
                        return ".rar";
                    case ".mmap":
                        return ".mmap";
                    // All four web-page extensions share the ".mht" icon key.
                    case ".html":
                    case ".mht":
                    case ".htm":
                    case ".xhtml":
                        return ".mht";
                    case ".chm":
                        return ".chm";
                    default:
                        return "NotSet";
                }
            }
            else if (attachment.Address.Contains("http") || attachment.Address.EndsWith(".com") || attachment.Address.EndsWith(".cn"))
            {
                return "Url";
            }

            // Addresses that are neither an existing file nor link-like, such as a file that has
            // been moved, get the generic icon.
            return "NotSet";
        }

        /// <summary>
        /// Builds keyed icons the same way GetIconByFileName does: the HTML placeholder's icon goes
        /// in as "Url" and the extensionless placeholder's icon as "NoSet".
        /// </summary>
        private void AddUrlImage()
        {
            Win32APIs.SHFILEINFO fileInfo = new Win32APIs.SHFILEINFO();
            string dirTemp = Environment.GetEnvironmentVariable("Temp");
            if (!File.Exists(dirTemp + @"\Slave.html"))
                File.Create(dirTemp + @"\Slave.html");
            Win32APIs.SHGetFileInfo(dirTemp + @"\Slave.html", 0, ref fileInfo, (uint)Marshal.SizeOf(fileInfo), Win32APIs.SHGFI_ICON | Win32APIs.SHGFI_SMALLICON);
            Icon icons = Icon.FromHandle(fileInfo.hIcon);
            this.SlavesImages.Images.Add("Url", icons);

            Win32APIs.SHFILEINFO none = new Win32APIs.SHFILEINFO();
            if (!File.Exists(dirTemp + @"\Slave"))
                File.Create(dirTemp + @"\Slave");
            Win32APIs.SHGetFileInfo(dirTemp + @"\Slave", 0, ref none, (uint)Marshal.SizeOf(none), Win32APIs.SHGFI_ICON | Win32APIs.SHGFI_SMALLICON);
            Icon noneIcon = Icon.FromHandle(none.hIcon);
            this.SlavesImages.Images.Add("NoSet", noneIcon);
        }

        #endregion

        #region 操作
        /// <summary>
        /// 保存附件文件
        /// </summary>
        public void AddSlave()
        {
            // Adding takes four steps in this order: pick a file, add the list item, copy the file
            // into the attachment folder, then save the record with the copied path.
            string address;
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.FilterIndex = 2;
            fileDialog.Multiselect = false;
            fileDialog.RestoreDirectory = true;
            this.ListviewSlave.SmallImageList = SlavesImages;
            this.ListviewSlave.LargeImageList = SlavesImages;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                address = fileDialog.FileName;
                FileInfo fileInfo = new FileInfo(address);
                // Script and executable extensions are refused before anything is created; the
                // comparison is lower-cased, so ".EXE" is refused as well.
                if (fileInfo.Extension.ToLower()==".exe" || fileInfo.Extension.ToLower()==".com" || fileInfo.Extension.ToLower()==".bat" || fileInfo.Extension.ToLower()==".cmd" || fileInfo.Extension.ToLower()==".js" || fileInfo.Extension.ToLower() == ".vbs")
                {
                    MessageBox.Show("您添加的附件格式暂不支持，请重新添加！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Only a warning: a 25 MB file gives 25 > 20, shows the message and is still
                // added.
                if (fileInfo.Length / 1024f / 1024f > 20f)
                {
                    MessageBox.Show("添加的附件文件大于20M，目前您的网络速度暂时不支持大文件的同步，特进行提醒。", "附件超大提醒", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                Attachment attachment = new Attachment();
                attachment.AttachmentId = Guid.NewGuid();
                attachment.Address = address;
                attachment.Size = (int)fileInfo.Length;
                attachment.DateCreated = DateTime.Now;
                // This comparison is case-sensitive, so "page.html" becomes a URL attachment while
                // "page.HTML" becomes a File.
                if (fileInfo.Extension == ".html")
                {
                    attachment.Type = AttachmentType.URL;
                }
                else
                {
                    attachment.Type = AttachmentType.File;
                }
                attachment.Title = GetFileName(fileInfo);
                // The icon and the displayed path come from the original location, because the
                // copy below has not been made yet.
                ListViewItem listview = new ListViewItem(attachment.Title, GetImageKey(attachment));
                listview.Tag = attachment;
                listview.SubItems.Add(fileInfo.FullName);
                ListviewSlave.Items.Add(listview);
                #region 附件文件本地连接复制
                // Attachments are kept as copies under the configured attachment folder, which is
                // created on first use.
                string attachmentPathDafult = EvleVo.KMS.Clients.Setting.AttachmentPath;
                if (!Directory.Exists(attachmentPathDafult))
                {
                    //创建文件夹
                    Directory.CreateDirectory(attachmentPathDafult);
                }

                //获得没有重复的新名称
                string newFileName = GetNewFileName(attachmentPathDafult, fileInfo.Name, fileInfo.Extension);
                //将文件复制到Attachments文件夹下面
                File.Copy(attachment.Address, newFileName);
                //修改新的存储地址
                attachment.Address = newFileName;
                #endregion

                // The first file attachment becomes the full text when the bibliography has none
                // yet. Here the bibliography is saved with UpdateBibliography, so the later
                // UpdateAndRefurbishBib only refreshes and does not save again. bibliographySource
                // is used without a null check; the context menu disables Add when it is null.
                if (attachment.Type == AttachmentType.File && string.IsNullOrEmpty(this.bibliographySource.LocalFulltext))
                {
                    attachment.Type = AttachmentType.FullText;
                    bibliographySource.LocalFulltext = newFileName;
                    BLLBibliography.UpdateBibliography(bibliographySource);
                }
                // Saved after the copy, so the stored Address is the new path inside the
                // attachment folder. The list item's Tag is the same object and follows the new
                // address, but its subitem still shows the original path until the next rebind.
                BLLAttachment.Create(attachment,bibliographySource);
                UpdateAndRefurbishBib(true, false);
            }
        }

        /// <summary>
        /// Strips the extension by its last occurrence, so "report.v2.pdf" gives "report.v2".
        /// </summary>
        public string GetFileName(FileInfo file)
        {
            return file.Name.Substring(0, file.Name.LastIndexOf(file.Extension));
        }

        /// <summary>
        /// 编辑附件文件
        /// </summary>
        public void EditSlave()
        {
            // Works on each selected item in turn; file attachments get a file picker and URL
            // attachments a link box.
            string address;
            System.Windows.Forms.ListView.SelectedListViewItemCollection slave = ListviewSlave.SelectedItems;
            foreach (ListViewItem item in slave)
            {
                Attachment attachment = item.Tag as Attachment;
                // Only attachments typed File reach the picker; one already typed FullText skips
                // this branch. The new path is used where it is and is not copied into the
                // attachment folder.
                if (attachment.Type == AttachmentType.File)
                {
                    OpenFileDialog fileDialog = new OpenFileDialog();
                    fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    fileDialog.Filter = "All files (*.*)|*.*";
                    fileDialog.FilterIndex = 2;
                    fileDialog.RestoreDirectory = true;
                    fileDialog.FileName = attachment.Title;
                    this.ListviewSlave.SmallImageList = SlavesImages;
                    this.ListviewSlave.LargeImageList = SlavesImages;
                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        address = fileDialog.FileName;

                        // When the relinked file was the bibliography's full text, the
                        // bibliography follows the new path and the attachment stays its full
                        // text. FileId is cleared so the stored full-text file is no longer tied
                        // to the old one.
                        if (bibliographySource.LocalFulltext == attachment.Address)
                        {
                            bibliographySource.LocalFulltext = address;
                            bibliographySource.FileId = Guid.Empty;
                            UpdateAndRefurbishBib(true, true);
                            attachment.Type = AttachmentType.FullText;
                        }

                        // The stored address is replaced after the full-text check, because that
                        // check compares against the old address.
                        attachment.Address = address;
                        BLLAttachment.Update(attachment, bibliographySource);
                    }
                }
                // A separate if rather than an else: it only tests the current type, which the
                // file branch above sets to FullText, never to URL.
                if (attachment.Type == AttachmentType.URL)
                {
                    // The last argument is a pattern that matches http or https addresses with an
                    // optional path.
                    TypeBox box = new TypeBox("请选择附件网络链接", "请输入网址:", attachment.Address, "\\b[h|H]{1}ttp(s)?://([\\w-]+\\.)+[\\w-]+(/[\\w- ./?%&=]*)?");
                    if (box.ShowDialog() == DialogResult.OK)
                    {
                        // Returns from the whole method, so the remaining selected items are not
                        // edited.
                        if (string.IsNullOrEmpty(box.Text))
                        {
                            return;
                        }

                        // When the edited link was the bibliography's default URL, the
                        // bibliography follows the new address and is saved and refreshed.
                        if(bibliographySource.Url==attachment.Address)
                        {
                            bibliographySource.Url = box.Text;
                            UpdateAndRefurbishBib(true, true);
                        }
                        attachment.Address = box.Text;
                        BLLAttachment.Update(attachment, bibliographySource);
                    }
                }
            }
        }

        /// <summary>
        /// 检测附件类型，布置菜单显示
        /// </summary>
        public void CheckAttachmentType()
        {
            // "Set as full text" is enabled only when exactly one File attachment is selected, and
            // "Set as default URL" only when exactly one URL attachment is selected; any other
            // selection disables both.
            if (ListviewSlave.SelectedItems.Count == 1)
            {
                ListViewItem item = ListviewSlave.SelectedItems[0];
                if (item != null && item.Tag is Attachment)
                {
                    Attachment attachment = item.Tag as Attachment;
                    if (attachment.Type == AttachmentType.File)
                    {
                        this.toolStripFullText.Enabled = true;
                        this.toolStripURL.Enabled = false;
                    }
                    else if (attachment.Type == AttachmentType.URL)
                    {
                        this.toolStripURL.Enabled = true;
                        this.toolStripFullText.Enabled = false;
                    }
                    else
                    {
                        this.toolStripFullText.Enabled = false;
                        this.toolStripURL.Enabled = false;
                    }
                }
            }
            else if (ListviewSlave.SelectedItems.Count == 0)
            {
                this.toolStripFullText.Enabled = false;
                this.toolStripURL.Enabled = false;
            }
            else if (ListviewSlave.SelectedItems.Count > 1)
            {
                this.toolStripFullText.Enabled = false;
                this.toolStripURL.Enabled = false;
            }
        }

        /// <summary>
        /// True when at least one item is selected. The menu-opening handler and the Delete key
        /// handler use it to gate their commands.
        /// </summary>
        public bool IsSelectedSlave
        {
            get
            {
                if (ListviewSlave.SelectedItems == null || ListviewSlave.SelectedItems.Count <= 0)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion

        #region 菜单事件
        /// <summary>
        /// 添加文件类型附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 文件ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AddSlave();
        }

        /// <summary>
        /// 添加链接类型附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 网络链接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Adds a link attachment; the link box must return OK with non-empty text, or nothing
            // is created.
            this.ListviewSlave.SmallImageList = SlavesImages;
            this.ListviewSlave.LargeImageList = SlavesImages;
            Attachment attachment = new Attachment();
            TypeBox box = new TypeBox("请选择附件网络链接", "请输入网址:", "", "\\b[H|h]{1}ttp(s)?://([\\w-]+\\.)+[\\w-]+(/[\\w- ./?%&=]*)?");
            if (box.ShowDialog() == DialogResult.OK)
            {
                attachment.Address = box.Text;
            }
            else
            {
                return;
            }
            if (string.IsNullOrEmpty(attachment.Address))
            {
                return;
            }
            attachment.DateCreated = DateTime.Now;
            #region 以文件位置HTML文件
            // Makes sure the Temp placeholder exists, just as the icon helpers do, before the link
            // item is shown.
            string slaveHtml = Path.Combine(Environment.GetEnvironmentVariable("Temp"), "Slave.html");
            if (!File.Exists(slaveHtml))
                File.Create(slaveHtml);
            #endregion
            attachment.Type = AttachmentType.URL;
            attachment.AttachmentId = Guid.NewGuid();
            // Every new link gets the fixed title "网页"; the user can rename it later through label
            // editing.
            attachment.Title = "网页";
            attachment.BibliographyId = bibliographySource.BibliographyId;
            ListViewItem listview = new ListViewItem(attachment.Title, GetImageKey(attachment));
            listview.Tag = attachment;
            listview.SubItems.Add(attachment.Address);
            ListviewSlave.Items.Add(listview);
            BLLAttachment.Create(attachment, bibliographySource);
            // Each newly added link also becomes the bibliography's default URL, replacing any
            // earlier one, and the bibliography is saved and refreshed.
            bibliographySource.Url = attachment.Address;
            UpdateAndRefurbishBib(true, true);
        }

        /// <summary>
        /// Starts in-place label editing, which LabelEdit = true in the designer allows; the change
        /// is saved in ListviewSlave_AfterLabelEdit.
        /// </summary>
        private void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ListView.SelectedListViewItemCollection slave = ListviewSlave.SelectedItems;
            foreach (ListViewItem itm in slave)
            {
                if (itm == null)
                {
                    return;
                }
                itm.BeginEdit();
            }
        }

        private void 编辑连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditSlave();
        }

        /// <summary>
        /// After the user confirms, each selected attachment loses its copied file on disk and its
        /// stored record. An attachment whose full text is open in a tab is skipped and stays in
        /// the list.
        /// </summary>
        private void 删除ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ListView.SelectedListViewItemCollection collections = ListviewSlave.SelectedItems;
            DialogResult result = MessageBox.Show("确定要删除选中的附件?", "消息", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (result == DialogResult.OK)
            {
                foreach (ListViewItem item in collections)
                {
                    object tagObj = item.Tag;
                    if (tagObj is Attachment)
                    {
                        Attachment attachment = tagObj as Attachment;
                        bool isOpened = EvleVoApplication.Application.HomeTabBar.IsFullTextOpened(attachment.Address);
                        if (isOpened)
                        {
                            MessageBox.Show("全文正在编辑，请关闭后再试！", "消息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            continue;
                        }
                        // Link addresses are not existing paths, so for links only the record is
                        // deleted.
                        if (File.Exists(attachment.Address))
                        {
                            FileInfo info = new FileInfo(attachment.Address);
                            info.Delete();
                        }

                        BLLAttachment.Delete(attachment, bibliographySource);
                        // When the deleted attachment was the bibliography's full text or its
                        // default URL, that reference is cleared (the full text also loses its
                        // FileId) and the bibliography is saved and refreshed, so it does not keep
                        // pointing at something that is gone.
                        if (attachment.Type == AttachmentType.FullText && attachment.Address == bibliographySource.LocalFulltext)
                        {
                            bibliographySource.LocalFulltext = "";
                            bibliographySource.FileId = Guid.Empty;
                            UpdateAndRefurbishBib(true, true);
                        }
                        else if (attachment.Type == AttachmentType.URL && attachment.Address == bibliographySource.Url)
                        {
                            bibliographySource.Url = "";
                            UpdateAndRefurbishBib(true, true);
                        }
                    }
                    // Items whose Tag is not an Attachment are removed from the list only.
                    ListviewSlave.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// 设置全文文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void toolStripFullText_Click(object sender, EventArgs e)
        {
            // Acts on the first selected item; the menu enables this command only for a single
            // File attachment.
            if (ListviewSlave.SelectedItems == null || ListviewSlave.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = ListviewSlave.SelectedItems[0];
            if (item == null)
            {
                return;
            }
            if (item.Tag is Attachment)
            {
                Attachment attachment = item.Tag as Attachment;
                if (attachment != null)
                {
                    #region 之前保存的全文文件地址，改为附件
                    // Looks up the attachment that currently holds the full-text role (the
                    // bibliography's LocalFulltext path) and demotes it to File, so only one
                    // attachment of the bibliography is FullText at a time.
                    List<Attachment> attachments = BLLAttachment.GetAttachmentsByAddressandType(AttachmentType.FullText, bibliographySource.LocalFulltext,bibliographySource.BibliographyId);
                    if (attachments != null && attachments.Count > 0)
                    {
                        Attachment attachment_formar = attachments[0];
                        attachment_formar.Type = AttachmentType.File;
                        BLLAttachment.Update(attachment_formar, bibliographySource);
                    }
                    #endregion
                    attachment.Type = AttachmentType.FullText;
                    BLLAttachment.Update(attachment, bibliographySource);
                    // FileId is cleared along with the new path, as in EditSlave, so the stored
                    // full-text file is no longer tied to the previous one.
                    bibliographySource.LocalFulltext = attachment.Address;
                    bibliographySource.FileId = Guid.Empty;
                    UpdateAndRefurbishBib(true, true);
                }
            }
        }

        /// <summary>
        /// 设置默认URL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void toolStripURL_Click(object sender, EventArgs e)
        {
            if (ListviewSlave.SelectedItems == null || ListviewSlave.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = ListviewSlave.SelectedItems[0];
            if (item == null)
            {
                return;
            }
            if (item.Tag is Attachment)
            {
                Attachment attachment = item.Tag as Attachment;
                if (attachment != null)
                {
                    // The attachment record is saved unchanged; only the bibliography's Url
                    // changes, and it is then saved and refreshed.
                    BLLAttachment.Update(attachment, bibliographySource);
                    bibliographySource.Url = attachment.Address;
                    UpdateAndRefurbishBib(true, true);
                }
            }
        }

        /// <summary>
        /// 双击操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListviewSlave_DoubleClick(object sender, EventArgs e)
        {
            // Also wired to the "打开" menu item in the designer, so opening from the menu and
            // double-clicking behave the same; each selected item is opened in turn.
            foreach (ListViewItem item in ListviewSlave.SelectedItems)
            {
                if (item == null)
                {
                    return;
                }
                if (item.Tag != null)
                {
                    Attachment attachment = item.Tag as Attachment;
                    try
                    {
                        // File, NoSet and FullText attachments are all opened as local paths; a
                        // missing path shows a message instead of opening anything.
                        if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.NoSet || attachment.Type == AttachmentType.FullText)
                        {
                            if (!File.Exists(attachment.Address))
                            {
                                MessageBox.Show("该文件已被移动或删除,无法打开", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }
                            else
                            {
                                FileInfo fileInfo = new FileInfo(attachment.Address);
                                // PDFs open in the application's own full-text view tab. The
                                // extension check is case-sensitive, so ".PDF" files take the
                                // other branch.
                                if (fileInfo.Extension == ".pdf")
                                {
                                    ScrollBarItem scrollBar = new ScrollBarItem();
                                    scrollBar.BibId = bibliographySource.BibliographyId;
                                    scrollBar.FullTextPath = attachment.Address;
                                    scrollBar.BarType = ViewType.FullTextView;
                                    scrollBar.Text = attachment.Address;
                                    scrollBar.IsClo = 1;
                                    scrollBar.MyBibliography = bibliographySource;
                                    EvleVoApplication.Application.OnAddView(ViewType.FullTextView, scrollBar);

                                    //附件打开的时候已读状态的变化
                                    if (bibliographySource.IsRead == false)
                                    {
                                        bibliographySource.IsRead = true;
                                        BLLBibliography.UpdateBibliography(bibliographySource);
                                        EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography>() { bibliographySource }, RefreshBibOperation.Update, new object[] { });
                                    }									
                                }
                                else if (System.Diagnostics.Process.GetProcessesByName(attachment.Address) != null)
                                {
                                    // Other files go to Process.Start, which opens them with the
                                    // program the system associates with them.
                                    System.Diagnostics.Process.Start(attachment.Address);
                                }
                            }
                        }
                        else if (attachment.Type == AttachmentType.URL && System.Diagnostics.Process.GetProcessesByName(attachment.Address) != null)
                        {
                            // Links are handed to Process.Start too, which opens the address in
                            // the default browser.
                            System.Diagnostics.Process.Start(attachment.Address);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening, such as a missing associated program, is
                        // shown as a message rather than thrown.
                        MessageBox.Show(ex.Message, "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
            }
        }

        /// <summary>
        /// 全部选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 全部选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem itm in ListviewSlave.Items)
            {
                itm.Selected = true;
            }
        }

        /// <summary>
        /// 显示大图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 显示大图标ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListviewSlave.View = System.Windows.Forms.View.LargeIcon;
            显示大图标ToolStripMenuItem.Checked = true;
            显示列表ToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// 显示列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 显示列表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Details view needs columns; they are added only on the first switch (title and
            // link, 100 pixels each) and show the item text and the address subitem.
            ListviewSlave.View = System.Windows.Forms.View.Details;
            显示大图标ToolStripMenuItem.Checked = false;
            显示列表ToolStripMenuItem.Checked = true;
            if (ListviewSlave.Columns.Count == 0)
            {
                ListviewSlave.Columns.Add("标题", 100);
                ListviewSlave.Columns.Add("链接", 100);
            }
        }

        #endregion

        /// <summary>
        /// 附件操作，如重命名等，消息后为null，操作完毕，改变附件保存的机构
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListviewSlave_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
        {
            // A null Label means the edit was cancelled or left unchanged, so nothing is saved.
            // Otherwise every selected item takes the new label as its title and is saved.
            System.Windows.Forms.ListView.SelectedListViewItemCollection slave = ListviewSlave.SelectedItems;
            foreach (ListViewItem itm in slave)
            {
                if (e.Label == null)
                {
                    return;
                }
                itm.Text = e.Label;
                Attachment attchment = itm.Tag as Attachment;
                if (attchment == null)
                {
                    return;
                }
                attchment.Title = itm.Text;
                BLLAttachment.Update(attchment, bibliographySource);
            }
        }

        /// <summary>
        /// 菜单控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no bibliography bound, every command is disabled, so the handlers that use
            // bibliographySource cannot be reached from the menu.
            if (bibliographySource == null)
            {
                this.添加ToolStripMenuItem.Enabled = false;
                this.重命名ToolStripMenuItem.Enabled = false;
                this.编辑连接ToolStripMenuItem.Enabled = false;
                this.删除ToolStripMenuItem1.Enabled = false;
                this.打开ToolStripMenuItem.Enabled = false;
                this.全部选择ToolStripMenuItem.Enabled = false;
                this.查看方式ToolStripMenuItem.Enabled = false;
                this.toolStripFullText.Enabled = false;
                this.toolStripURL.Enabled = false;
            }
            else
            {
                this.添加ToolStripMenuItem.Enabled = true;
                // Item commands need a selection; select-all and the view options need at least
                // one item; CheckAttachmentType then sets the two role commands for the current
                // selection.
                this.重命名ToolStripMenuItem.Enabled = IsSelectedSlave;
                this.编辑连接ToolStripMenuItem.Enabled = IsSelectedSlave;
                this.删除ToolStripMenuItem1.Enabled = IsSelectedSlave;
                this.打开ToolStripMenuItem.Enabled = IsSelectedSlave;
                if (ListviewSlave.Items == null || ListviewSlave.Items.Count == 0)
                {
                    this.全部选择ToolStripMenuItem.Enabled = false;
                    this.查看方式ToolStripMenuItem.Enabled = false;
                }
                else
                {
                    this.查看方式ToolStripMenuItem.Enabled = true;
                    this.全部选择ToolStripMenuItem.Enabled = true;
                }
                this.CheckAttachmentType();
            }
        }

        /// <summary>
        /// 更新文献和刷新文献列表
        /// </summary>
        /// <param name="isRefur"></param>
        /// <param name="isSyn"></param>
        private void UpdateAndRefurbishBib(bool isRefur, bool isSyn)
        {
            // isSyn saves the bibliography through BLLBibliography.Update; isRefur tells the
            // application the bibliography changed (Update, with the argument array holding
            // false). For example AddSlave passes (true, false) because it has already saved.
            if (isSyn)
            {
                BLLBibliography.Update(bibliographySource);
            }
            if (isRefur)
            {
                List<Bibliography> bibliographys = new List<Bibliography>();
                bibliographys.Add(bibliographySource);
                EvleVoApplication.Application.OnRefreshBibliographyChange(bibliographys, RefreshBibOperation.Update, new object[] { false });
            }
        }

        /// <summary>
        /// 获得没有重复的名称
        /// </summary>
        /// <param name="attachmentPathDafult"></param>
        /// <param name="filename"></param>
        /// <param name="extension"></param>
        private string GetNewFileName(string attachmentPathDafult, string filename, string extension)
        {
            // Picks a name in the attachment folder that does not clash. If "name.ext" is free it
            // is used; if it is taken, the first free "name(n).ext" is returned.
            DirectoryInfo dir = new DirectoryInfo(attachmentPathDafult);
            if (!string.IsNullOrEmpty(extension))
                filename = filename.Replace(extension, "");
            FileInfo[] files = null;
            try
            {
                // Lists every file starting with the base name and ending with the extension, for
                // example "a*.pdf" for "a.pdf".
                string str = filename + "*" + extension;
                files = dir.GetFiles(str);
                if (files == null)
                { return attachmentPathDafult + "\\" + filename.Replace(extension, "") + extension; }
                else
                {
                    //如果文件名中有括号之类的特殊符号，要进行转义
                    if (files.Length != 0)
                    {
                        string newName = String.Empty;
                        // Characters with regex meaning are escaped so the base name matches
                        // literally in the numbering pattern below.
                        foreach (char c in filename)
                        {
                            switch (c)
                            {
                                case '[':
                                case ']':
                                case '(':
                                case ')':
                                case '.':
                                case '?':
                                case '*':
                                case '+':
                                case '-':
                                case '^':
                                case '~':
                                case '`':
                                case '$':
                                    newName += @"\" + c;
                                    continue;
                            }
                            newName += c;
                        }
                        //含有数字的文件名
                        Regex r = new Regex(newName + "\\((?<number>\\d*?)\\)" + extension, RegexOptions.IgnoreCase);
                        List<string> filenames = new List<string>();
                        List<int> numbers = new List<int>();
                        for (int i = 0; i < files.Length; i++)
                        {
                            if (r.IsMatch(files[i].Name))
                            {
                                // Collects the n of every existing "name(n).ext". With "a.pdf",
                                // "a(1).pdf" and "a(3).pdf" present, the numbers are 1 and 3.
                                numbers.Add(Convert.ToInt32(r.Match(files[i].Name).Groups["number"].Value));
                            }
                            filenames.Add(files[i].Name);
                        }
                        numbers.Sort();
                        int addNumber = 0;
                        if (numbers.Count != 0)
                        {
                            // When the numbers start at 1, the first gap is used: sorted [1,3]
                            // gives 2. With no gap, as in [1,2], addNumber stays 0 and the highest
                            // plus one (3) is used later; if 1 is free, as in [2], 1 is used.
                            if (numbers[0] == 1)
                            {
                                for (int i = 0; i < numbers.Count - 1; i++)
                                {
                                    if (numbers[i] + 1 != numbers[i + 1])
                                    {
                                        addNumber = numbers[i] + 1;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                addNumber = 1;
                            }
                        }
                        // Numbering is only needed when the plain name exists; otherwise
                        // "name.ext" is returned even if numbered copies exist.
                        if (filenames.Contains(filename + extension))
                        {
                            if (numbers.Count == 0)
                                return attachmentPathDafult + "\\" + filename + @"(1)" + extension;
                            else if (addNumber != 0)
                            {
                                return attachmentPathDafult + "\\" + filename + @"(" + addNumber + ")" + extension;
                            }
                            else
                            {
                                return attachmentPathDafult + "\\" + filename + @"(" + (numbers[numbers.Count - 1] + 1) + ")" + extension;
                            }
                        }
                        else
                            return attachmentPathDafult + "\\" + filename + extension;

                    }
                    else
                        return attachmentPathDafult + "\\" + filename + extension;
                }
            }
            catch (Exception ex)
            {
                // A failure while listing or matching is logged, and the method falls through to
                // the plain name below.
                EventLogProcess.Write(ex);
            }
            return attachmentPathDafult + "\\" + filename.Replace(extension, "") + extension;
        }

        /// <summary>
        /// The tooltip shows the title and the full address on two lines and stays up for 5
        /// seconds.
        /// </summary>
        private void ListviewSlave_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            Attachment caomment = e.Item.Tag as Attachment;
            toolTip1.AutoPopDelay = 5000;
            toolTip1.SetToolTip(ListviewSlave, caomment.Title + "\r\n" + caomment.Address);
        }

        private void ListviewSlave_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key runs the same path as the menu's delete command, including its
            // confirmation. That handler ignores sender and arguments, so nulls are passed, and
            // the key is ignored when no bibliography is bound or nothing is selected.
            if (e.KeyCode == Keys.Delete && this.bibliographySource != null && IsSelectedSlave)
            {
                this.删除ToolStripMenuItem1_Click(null, null);
            }
        }
    }
}
