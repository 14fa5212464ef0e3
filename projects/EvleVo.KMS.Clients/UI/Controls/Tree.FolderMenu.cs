/*
 * Runs the folder context menu of the navigation tree: it decides which items are enabled when the
 * menu opens, and it creates, deletes, renames, moves, copies, reorders, sorts, shares and
 * unshares bibliography folders. Each action starts from Navigate.SelectedNode, whose Tag holds a
 * Folder, saves the change through BuinessSpace.BLLFolder and then edits the TreeNode collections
 * so the tree matches what was saved. The move and reorder handlers set IsRefush to false while
 * they run and restore it in a finally block. Deletion and the saving of sibling order run off the
 * UI thread. The file also builds the bibliography-header submenu from stored heads and sends
 * displayed records to auto-update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class Tree : UserControl
    {
        #region 文件夹 右键菜单显示 不显示 判断

        /// <summary>
        /// Recomputes the Enabled state of every item each time the menu opens. It reads the
        /// selection flags (IsSelectedFolder, IsBTop, IsShared and others) once into locals. Cancel
        /// is never set, so the menu always opens; only the item states change.
        /// </summary>
        private void ContextMenuFolder_Opening(object sender, CancelEventArgs e)
        {
            TreeNode currentNode = this.CurrentNode;
            TreeNode nodeBibliographyRoot = this.Navigate.Nodes["NodeBibliography"];

            //重建菜单
            if (currentNode == nodeBibliographyRoot)
            {
                // On the bibliography root node, creating a folder is always allowed; on any other
                // node it needs a selected folder.
                ContextMenuFCreate.Enabled = true;
            }
            else
            {
                ContextMenuFCreate.Enabled = this.IsSelectedFolder;
            }
            //判断是否要屏蔽公开按钮菜单项
            TreeNode receiveData = this.Navigate.SelectedNode;
            // isShared starts true and turns false only when the selected node's parent is a
            // Folder-tagged node other than the bibliography root and that parent folder is
            // private. This is the same parent rule that DoShareFolderMenuItem_Click enforces.
            bool isShared = true;
            if (receiveData != null)
            {
                if (receiveData.Parent != null &&receiveData.Parent.Name != "NodeBibliography" && receiveData.Parent.Tag is Folder && !(receiveData.Parent.Tag as Folder).Shared)
                {
                    isShared = false;
                }
            }

            bool isSelectFolder = this.IsSelectedFolder;    //是否选中的是文件夹
            bool isSelectBibRoot = this.IsBibliographyRootNote; //是否选中的参考文件根目录
            bool isSharedFolder = this.IsShared;    //选中的是否共享文件夹
            bool isBTop = this.IsBTop;              //是否为最顶端文件夹
            // Same as isSelectFolder || isSelectBibRoot.
            this.ContextMenuFCreateB.Enabled = isSelectFolder
                ? true
                : isSelectBibRoot;
            // The topmost folder (IsBTop) can never be deleted; any other selected folder can.
            this.ContextMenuFDelete.Enabled = isBTop ? false : isSelectFolder;
            // Moving down needs a selected folder that is not the last sibling (IsFoot) and not
            // the topmost folder. DownMoveFolderMenuItem_Click relies on this item being disabled
            // for the last sibling.
            this.ContextMenuFDownMove.Enabled = !this.IsFoot && isSelectFolder != false && !isBTop;
            // The ?: binds after ||, so export is enabled on the bibliography root, on the
            // IsAuthors node, or on any selected folder.
            this.ContextMenuFExportBib.Enabled = isSelectBibRoot || this.IsAuthors
                ? true
                : isSelectFolder;
            this.ContextMenuImportBib.Enabled = isSelectFolder;
            this.ContextMenuFImportFile.Enabled = isSelectFolder
                ? true
                : isSelectBibRoot;
            this.ContextMenuFLeftMove.Enabled = this.CanLeftMove;
            this.ContextMenuFRename.Enabled = isSelectFolder && !isBTop;
            this.ContextMenuFShare.Enabled = isSelectFolder;
            this.ContextMenuFUpMove.Enabled = isSelectFolder && !this.IsTop && !isBTop;

            this.ContextMenuBibAutoUpdate.Enabled = isSelectFolder;
            //共享设置
            公开非公开ToolStripMenuItem.Enabled = isSharedFolder || !isSelectFolder ? false : isShared;
            // Make-private is enabled only on a selected folder that is already shared.
            非公开ToolStripMenuItem.Enabled = !isSharedFolder ? false : isSelectFolder;
            // The parent share-settings item is enabled whenever at least one of its two sub-items
            // is, so it is never enabled with nothing usable inside it.
            共享属性ToolStripMenuItem.Enabled = 公开非公开ToolStripMenuItem.Enabled || 非公开ToolStripMenuItem.Enabled;
            // Read is enabled for a folder other than the bibliography root, or for the node named
            // "NoReadNode" even though that node is not a folder.
            ContextMenuRead.Enabled = (isSelectFolder && !isSelectBibRoot) || (receiveData != null && receiveData.Name == "NoReadNode");
        }
        #endregion

        #region 定制题录表头菜单方法
        // 定制题录表头菜单方法
        /// <summary>
        /// 根据参考文献数据表创建二级菜单
        /// </summary>
        /// <param name="toolStripMenuItem"></param>
        public void CustomerHeader(ToolStripMenuItem toolStripMenuItem)
        {
            //清空原来菜单项
            toolStripMenuItem.DropDownItems.Clear();
            // Rebuilds the submenu from the stored heads in the order SearchByOrder returns them,
            // then appends the custom item last. The dropdown was cleared just above, so each call
            // starts from an empty list.
            List <BibliographyHead> headLst = BuinessSpace.BLLHead.SearchByOrder();
            BibliographyHead[] lstHead = headLst.ToArray();
            if (headLst == null) { return; };
            BibliographyHead currentHead = BuinessSpace.BLLHead.Current();
            if (currentHead != null)
            {
                // currentHeaderName keeps its earlier value when there is no current head.
                // HederMenuClicked reads this field, not the clicked item.
                currentHeaderName = currentHead.Name;
            }

            foreach(BibliographyHead head in lstHead)
            {
                // An item is added only when IsRepeat returns false for the dropdown and this
                // head's name.
                if (!IsRepeat(toolStripMenuItem, head.Name))
                {
                    // The head object is passed along with the name; HederMenuClicked later
                    // expects the clicked item's Tag to hold a BibliographyHead.
                    AddContextHeaderMenu(head.Name, toolStripMenuItem.DropDownItems, new EventHandler(this.HederMenuClicked),head);
                }
            }
            //添加自定义菜单项
            AddContextHeaderMenu("自定义", toolStripMenuItem.DropDownItems, new EventHandler(this.CustomerHeaderMenuItem_Click),null);
        }

        //题录头菜单点击方法
        public void HederMenuClicked(object sender, EventArgs e)
        {
            
            ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
            // While the remembered current head name equals the custom label, clicking any head
            // item opens the custom-header dialog instead of switching heads.
            if (currentHeaderName.Equals("自定义")){this.CustomerHeaderMenuItem_Click(sender, e);return;}
            
            // An item whose Tag is not a head changes nothing.
            BibliographyHead head = toolStripMenuItem.Tag as BibliographyHead;
            if (head == null) { return; }
            // Marks the clicked head current, saves it with Edit, and then refreshes the view for
            // the selected node.
            head.Current = true;
            BuinessSpace.BLLHead.Edit(head);
            this.SetDataByTreeNode();
        }
        #endregion

        #region 参考文献右键菜单方法
        /// <summary>
        /// 新建参考文献方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CreateBibliographyMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only when the selection is a Folder-tagged node. The new record gets a fresh
            // Guid, Shared true, the current time, the last type used for inserts, and version 1.
            // It is then handed with the folder to a modal insert dialog.
            TreeNode selectedNode = this.Navigate.SelectedNode;
            //选中的是文件夹
            if (selectedNode != null && selectedNode.Tag is Folder)
            {
                Folder folder = selectedNode.Tag as Folder;
                if (folder == null) { return; }
                Bibliography bib = new Bibliography(Guid.NewGuid());
                bib.Shared = true;
                bib.DateCreated = DateTime.Now;
                bib.Type = Setting.LastInsertBibliographyType;
                bib.Version = 1;
                BibliographyOperation createBibliographyForm = BibliographyOperation.GetInsertUI(bib, folder);
                createBibliographyForm.ShowDialog();
            }
        }
        #endregion

        #region 文件右键菜单方法
        /// <summary>
        /// 新建文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CreateFolderMenuItem_Click(object sender, EventArgs e)
        {
            CreateFolder();
        }

        /// <summary>
        /// 删除文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DeleteFolderMenuItem_Click(object sender, EventArgs e)
        {
            // Both branches delete in the background and then remove the node. They differ in two
            // ways: the confirmation text names the subfolders when the node has children, and
            // only the childless branch selects the parent node and sets CurrentNode afterwards.
            if (this.IsSelectedFolder)
            {
                TreeNode selectedNode = Navigate.SelectedNode;
                object tag = selectedNode.Tag;
                Folder folder = null;
                // folder stays null when the tag is not a Folder; DeleteFolder then returns at
                // once without touching the store.
                if (tag is Folder)
                {
                    folder = tag as Folder;
                }
                // The parent is captured before the node is removed, because once removed the node
                // no longer has a parent. The childless branch needs it to move the selection.
                TreeNode parentNode = Navigate.SelectedNode.Parent;
                if (selectedNode.Nodes.Count > 0)
                {
                    if (MessageBox.Show("该操作将删除文件夹" + selectedNode.Text + "及其子文件夹。确定删除该文件夹吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        // The work runs on a thread-pool thread, so this click handler returns
                        // right away. DeleteFolder blocks only that worker thread.
                        ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                        {
                            MethodInvoker invoker = null;
                            try
                            {
                                DeleteFolder(folder,selectedNode);
                            }
                            catch (Exception)
                            {
                                // If DeleteFolder rethrows a store error, a message is shown and
                                // the node stays in the tree.
                                MessageBox.Show("删除文件夹失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            // On the pool thread InvokeRequired is true once the control's handle
                            // exists, so the node removal is marshalled to the UI thread. Invoke
                            // waits until the removal has run.
                            if (this.InvokeRequired)
                            {
                                if (invoker == null)
                                {
                                    // Removes selectedNode captured above, whatever is selected
                                    // at the moment the invoker runs.
                                    invoker=new MethodInvoker(() => { selectedNode.Remove(); });
                                }
                                this.Invoke(invoker);
                            }
                            else
                            {
                                selectedNode.Remove();
                                
                            }
                        }));
                    }
                }
                else
                {
                    DialogResult dialogResult = MessageBox.Show("确定要删除该文件夹吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    if (dialogResult == DialogResult.OK)
                    {
                        // Same background pattern as the branch with children above. The
                        // difference is that the marshalled delegate also moves the selection and
                        // CurrentNode to the captured parent.
                        ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                        {
                            MethodInvoker invoker = null;
                            try
                            {
                                DeleteFolder(folder, selectedNode);
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("删除文件夹失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            if (this.InvokeRequired)
                            {
                                if (invoker == null)
                                {
                                    invoker = new MethodInvoker(() => { selectedNode.Remove(); Navigate.SelectedNode = parentNode;
                            this.CurrentNode=parentNode;});
                                }
                                this.Invoke(invoker);
                            }
                            else
                            {
                                selectedNode.Remove();
                                Navigate.SelectedNode = parentNode;
                            this.CurrentNode=parentNode;
                            }
                        }));
                        
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once if either argument is null. Otherwise it deletes on a dedicated thread
        /// while OperationTip.ShowWait is shown over the application's main form. The job thread
        /// does nothing until eventWait1 is signalled, and it sets eventWaitHandle when it
        /// finishes. ShowWait receives both handles. Any store exception is kept in deleteError and
        /// rethrown on the calling thread after ShowWait returns.
        /// </summary>
        private void DeleteFolder(Folder folder,TreeNode selectedNode)
        {
            if (folder == null || selectedNode==null)
            {
                return;
            }
            EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            EventWaitHandle eventWait1 = new EventWaitHandle(false, EventResetMode.ManualReset);
            Exception deleteError = null;
            Thread threadJob = new Thread(new ParameterizedThreadStart((object obj) =>
            {

                // The only other holder of eventWait1 is ShowWait, which decides when the job may
                // start.
                eventWait1.WaitOne();
                EventWaitHandle eventWaitJob = (EventWaitHandle)obj;
                //删除文件夹及其子文件夹
                try
                {
                    // Find with searchAllChildren true returns every descendant named
                    // "BibliographyFolderNode", and it lists each node before that node's own
                    // descendants.
                    TreeNode[] bibilographyFolderNode = selectedNode.Nodes.Find("BibliographyFolderNode", true);
                    List<Folder> folderCollection=new List<Folder>();
                    // The selected folder goes in first, ahead of all its descendants.
                    folderCollection.Add(folder);
                    if (bibilographyFolderNode != null)
                    {
                        foreach (TreeNode node in bibilographyFolderNode)
                        {
                            if (node.Tag is Folder)
                            {
                                folderCollection.Add(node.Tag as Folder);
                            }
                        }
                    }
                    // Walking the list backwards deletes every subfolder before its ancestors, and
                    // the selected folder last. Example: [A, B, C] where C is inside B deletes C,
                    // then B, then A.
                    for (int i = folderCollection.Count - 1; i > -1; i--)
                    {
                        BuinessSpace.BLLFolder.DeleteFolder(folderCollection[i]);
                    }
                }
                catch (Exception ex) { deleteError = ex; }
                // Set runs even after a failure, because the catch above only records the
                // exception, so the wait always sees completion.
                eventWaitJob.Set();
            }));
            threadJob.Start(eventWaitHandle);
            new OperationTip().ShowWait(eventWaitHandle, eventWait1, EvleVoApplication.Application.EvleVoMainForm);
            if (deleteError != null) { throw deleteError; }
        }

        /// <summary>
        /// 重命名文件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RenameFolderMenuItem_Click(object sender, EventArgs e)
        {
            // Records the pending operation as Rename before BeginEdit starts in-place editing of
            // the selected node's label. BeginEdit needs the tree's LabelEdit to be enabled.
            this.FolderOperation = FolderOperation.Rename;
            Navigate.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// 状态文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void StateFolderMenuItem_Click(object sender, EventArgs e)
        {
            // The object to report on depends on the node name: a folder node gives its Folder,
            // "NodeGreenOA" gives the string "IsAuthor", and a type node gives its tag. Any other
            // node, or no selection, leaves StatObject unset, but the dialog is still shown.
            FolderStatistics folderStatistics = new FolderStatistics();
            TreeNode selectedNode = Navigate.SelectedNode;
            if (selectedNode != null)
            {
                switch (selectedNode.Name)
                {
                    case "BibliographyFolderNode":
                        if (selectedNode.Tag is Folder)
                        {
                            folderStatistics.StatObject = selectedNode.Tag as Folder;
                        }
                        break;
                    case "NodeGreenOA":
                        folderStatistics.StatObject = "IsAuthor";
                        break;
                    case "NodeBibliographyType":
                        folderStatistics.StatObject = selectedNode.Tag;
                        break;
                }
            }
            folderStatistics.ShowDialog();
        }

        /// <summary>
        /// 导入文件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ImportFileMenuItem_Click(object sender, EventArgs e)//导入文件
        {
            // Opens the import dialog modally. Nothing about the current selection is passed to
            // it, and the same holds for the two dialogs below.
            ImportFile importFile = new ImportFile();
            importFile.ShowDialog();
        }

        /// <summary>
        /// 导入参考文献方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ImportBibliographyMenuItem_Click(object sender, EventArgs e)
        {
            ImportBibliography importBibliography = new ImportBibliography();
            importBibliography.ShowDialog();
        }

        /// <summary>
        /// 导出参考文献方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ExportBibliographyMenuItem_Click(object sender, EventArgs e)
        {
            ExportBibliography exportBibliography = new ExportBibliography();
            exportBibliography.ShowDialog();
        }
        
        /// <summary>
        /// 移动文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MoveFolderMenuItem_Click(object sender, EventArgs e)
        {
            // IsRefush is false for the whole move. The finally block restores it even after each
            // early return and each message box.
            this.IsRefush = false;
            try
            {
                TreeNode selectedNode = Navigate.SelectedNode;
                if (selectedNode == null) { return; }
                if (!(selectedNode.Tag is Folder)) { return; }
                // Only a Folder-tagged selection can be moved.
                Folder sourceFolder = selectedNode.Tag as Folder;
                FolderBrowser browser = new FolderBrowser();
                browser.FolderTreeStatus = TreeStatus.OnlyFolders;
                if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Folder destinationFolder = browser.SelectedFolder;
                    // The same folder and any destination inside the source's own subtree are rejected.
                    if (destinationFolder.FolderId == sourceFolder.FolderId || selectedNode.Nodes.Find("BibliographyFolderNode", true).Any(n => n.Tag is Folder && (n.Tag as Folder).FolderId == destinationFolder.FolderId))
                    {
                        MessageBox.Show("不能将目标文件夹移动到其子文件夹下。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // A null node means the destination has no node in this tree, and nothing is
                    // changed.
                    TreeNode destFolderNode = GetDestinationNode(destinationFolder);
                    if (destFolderNode == null)
                    {
                        return;
                    }
                    // The clone copies the subtree and shares the same Tag objects. It is made
                    // before the store call and put under the destination only after the original
                    // is removed.
                    TreeNode tempNode = selectedNode.Clone() as TreeNode;
                    // The destination's current child count is passed as the new order, so the
                    // folder becomes the last child. A false result means a name clash; the tree
                    // is left untouched in that case.
                    if (!BuinessSpace.BLLFolder.MoveLeft(sourceFolder, destinationFolder, destFolderNode.Nodes.Count))
                    {
                        MessageBox.Show("同级中不能存在同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    selectedNode.Remove();
                    destFolderNode.Nodes.Add(tempNode);
                }
            }
            finally
            {
                this.IsRefush = true;
            }
        }

        /// <summary>
        /// The node of a folder chosen as a destination, or null. An empty FolderId stands for the
        /// bibliography root, which has no Folder tag to search by.
        /// </summary>
        private TreeNode GetDestinationNode(Folder destinationFolder)
        {
            TreeNode rootNode = Navigate.Nodes["NodeBibliography"];
            if (destinationFolder.FolderId == Guid.Empty)
            {
                return rootNode;
            }
            // Searches only under the bibliography root and keeps the first match found.
            List<TreeNode> WaitForExchangeNode = new List<TreeNode>();
            GetNodeByFolderId(rootNode, destinationFolder.FolderId, WaitForExchangeNode);
            return WaitForExchangeNode.Count > 0 ? WaitForExchangeNode[0] : null;
        }

        /// <summary>
        /// Depth-first search below parentNode. At each level the loop stops at the first matching
        /// node; otherwise it searches that node's subtree before moving to the next sibling. Every
        /// node visited must carry a Folder tag, because FolderId is read straight from the cast.
        /// Example: root [A [B]] searching for B finds no match at A, recurses into A, and adds B.
        /// </summary>
        public void GetNodeByFolderId(TreeNode parentNode, Guid folderId, List<TreeNode> listTreeNode)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                if ((node.Tag as Folder).FolderId == folderId)
                {
                    listTreeNode.Add(node);
                    break;
                }
                else
                {
                    GetNodeByFolderId(node, folderId, listTreeNode);
                }
            }
        }

        /// <summary>
        /// Copies copyNode's children under node, recursing into each copied child. parentNode
        /// supplies the parent Folder used for saving and for the Shared flag. Each copy gets a
        /// fresh Guid, the source name, the parent's Shared value and, as its Order, its index
        /// among the new siblings. Example: children B and C copied under a new node become B' with
        /// order 0 and C' with order 1.
        /// </summary>
        public void CopyFolder(TreeNode copyNode, TreeNode parentNode, TreeNode node)
        {
            if (copyNode == null || parentNode == null) { return; }
            foreach (TreeNode childNode in copyNode.Nodes)
            {
                Folder folder = childNode.Tag as Folder;
                Folder folderChild = new Folder();
                {
                    folderChild.Name = folder.Name;
                    folderChild.DateCreated = DateTime.Now;
                    // This Order is temporary; it is replaced by the tree index after the node is
                    // added.
                    folderChild.Order = folder.Order;
                }
                Folder folderParent = parentNode.Tag as Folder;
                Guid oldFolderId = Guid.Empty;
                if (folderChild == null)
                { return; }
                oldFolderId = folder.FolderId;
                folderChild.FolderId = Guid.NewGuid();
                // A copy always takes the sharing state of the folder it is saved under, not the
                // state of its source.
                folderChild.Shared = folderParent.Shared;
                // The node is added before saving so that its Index can supply Order.
                TreeNode treeNode = CreateNode(folderChild, false);
                node.Nodes.Add(treeNode);
                folderChild.Order = treeNode.Index;
                try
                {
                    // The source's old id is passed along with the new folder and its new parent.
                    BuinessSpace.BLLFolder.CopyFolder(folderChild, folderParent, oldFolderId);
                    // Leaf folders need no recursion.
                    if (childNode.Nodes == null || childNode.Nodes.Count <= 0)
                    { continue; }
                    // Passes treeNode as the persistence parent, so each copy is saved under its
                    // new parent folder.
                    CopyFolder(childNode, treeNode, treeNode);
                }
                catch (RepeatFolderNameException)
                {
                    // A name clash ends the copy of the remaining siblings at this level.
                    MessageBox.Show("同级文件夹中不能有同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                catch (CreateException)
                {
                    // A CreateException shows the limit from Configuration.Popedom, and the loop
                    // continues with the next child.
                    MessageBox.Show("您采用的EvleVo版本为" + Configuration.Popedom.VersionName + ",只能添加" + Configuration.Popedom.FolderNumber + "个文件夹,如需提升权限,请访问：http://www.vendor.example。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// 复制文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CopyFolderMenuItem_Click(object sender, EventArgs e)
        {
            // The top-level copy is saved under the destination folder first. Its children are
            // then copied beneath its new node, and only then is the whole node attached to the
            // destination. The copy's Order is the destination's child count, so it lands last.
            TreeNode selectedNode = Navigate.SelectedNode;
            FolderBrowser browser = new FolderBrowser();
            browser.FolderTreeStatus = TreeStatus.OnlyFolders;
            if (browser.ShowDialog() == DialogResult.OK)
            {
                Folder destinationFolder = browser.SelectedFolder;
                if (destinationFolder == null) { return; }
                TreeNode destFolderNode = GetDestinationNode(destinationFolder);
                if (destFolderNode == null)
                {
                    return;
                }
                Folder sourceFolder = selectedNode.Tag as Folder;
                Guid oldFolderId = sourceFolder.FolderId;
                Folder copyFolder = new Folder();
                copyFolder.FolderId = Guid.NewGuid();
                copyFolder.Name = sourceFolder.Name;
                // The copy takes the destination's sharing state.
                copyFolder.Shared = destinationFolder.Shared;
                copyFolder.Order = destFolderNode.Nodes.Count;
                try
                {
                    
                    BuinessSpace.BLLFolder.CopyFolder(copyFolder, destinationFolder, oldFolderId);
                    TreeNode treeNode = CreateNode(copyFolder, false);
                    // treeNode serves both as the parent for saving and as the collection the
                    // children are added to.
                    CopyFolder(selectedNode, treeNode, treeNode);
                    if (treeNode != null)
                    {
                        destFolderNode.Nodes.Add(treeNode);
                    }
                }
                catch (RepeatFolderNameException)
                {
                    MessageBox.Show("同级文件夹中不能有同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                catch (CreateException)
                {
                    MessageBox.Show("您采用的EvleVo版本为" + Configuration.Popedom.VersionName + ",只能添加" + Configuration.Popedom.FolderNumber + "个文件夹,如需提升权限,请访问：http://www.vendor.example。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// 上移文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UpMoveFolderMenuItem_Click(object sender, EventArgs e)
        {
            // Moves the node one place up among its siblings by removing it and reinserting it at
            // Index - 1. The first child returns without change. Example: a node at index 2 is
            // removed and reinserted at 1.
            this.IsRefush = false;
            try
            {
                TreeNode node = Navigate.SelectedNode;
            TreeNode parentNode = node.Parent;
            int index = node.Index - 1;
            if (index == -1)
            {
                return;
            }
            object obj = node.Tag;
            parentNode.Nodes.Remove(node);
            parentNode.Nodes.Insert(index, node);
            // Saves the order of every Folder sibling, not just the two that swapped, so the
            // stored orders equal the tree positions 0..n-1. The saving runs on a pool thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
            {
                foreach (TreeNode n in parentNode.Nodes)
                {
                    if (n.Tag is Folder)
                    {
                        Folder folder1 = n.Tag as Folder;
                        BuinessSpace.BLLFolder.UpdateOrder(folder1, n.Index);
                    }
                }
            }));
            // Reselects the moved node, because removing it can change the tree's selection.
            Navigate.SelectedNode = node;
            }
            finally
            {
                this.IsRefush = true;
            }
        }

        /// <summary>
        /// 下移文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DownMoveFolderMenuItem_Click(object sender, EventArgs e)
        {
            this.IsRefush = false;
            try
            {
                TreeNode node = Navigate.SelectedNode;
            TreeNode parentNode = node.Parent;
            // Reinserts the node at Index + 1. Example: with three siblings, the node at 1 is
            // removed and inserted at 2, becoming last. The menu disables this item when IsFoot is
            // true, so the node is expected not to be the last sibling.
            int index = node.Index + 1;
            if (index == 0)
            {
                return;
            }
            object obj = node.Tag;
            parentNode.Nodes.Remove(node);
            parentNode.Nodes.Insert(index, node);
            // Saves every sibling's index as its order, as in the move up above.
            ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
            {
                foreach (TreeNode n in parentNode.Nodes)
                {
                    if (n.Tag is Folder)
                    {
                        Folder folder1 = n.Tag as Folder;
                        BuinessSpace.BLLFolder.UpdateOrder(folder1, n.Index);
                    }
                }
            }));
            Navigate.SelectedNode = node;
            }
            finally
            {
                this.IsRefush = true;
            }
        }

        /// <summary>
        /// 左移文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void LeftMoveFolderMenuItem_Click(object sender, EventArgs e)
        {
            // Moves the node up one level so it becomes the last child of its grandparent. The
            // store is updated through MoveLeft first. Only if that succeeds does the tree change,
            // and the Folder's ParentId and Order are then set in memory to match.
            this.IsRefush = false;
            try
            {
                TreeNode node = Navigate.SelectedNode;
            TreeNode parentNode = node.Parent;
            TreeNode gpNode = parentNode.Parent;
            if (gpNode == null)
            {
                return;
            }

            Folder folder = node.Tag as Folder;
            Folder parentFolder = gpNode.Tag as Folder;
            // A grandparent whose tag is not a Folder ends the move.
            if (parentFolder == null) { return; }
            // The grandparent's child count before the move is the index the node gets once added.
            // Example: under A with two children, a moved C gets order 2, which equals its Index
            // after Add.
            if (!BuinessSpace.BLLFolder.MoveLeft(folder, parentFolder, gpNode.Nodes.Count))
            {
                MessageBox.Show("同级文件夹中不能有同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            node.Remove();
            gpNode.Nodes.Add(node);
            folder.ParentId = parentFolder.FolderId;
            folder.Order = node.Index;
            Navigate.SelectedNode = node;
            }
            finally
            {
                this.IsRefush = true;
            }
        }

        /// <summary>
        /// 根据文件夹名升序排序方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SortFolderMenuItem_Click(object sender, EventArgs e)
        {
            // Asks the store for the selected node's child folders sorted by name. The node's
            // children are then rebuilt in that order, and the new indices are saved in the
            // background. A node without a Folder tag sorts the top level, using Guid.Empty as the
            // parent id.
            TreeNode node = Navigate.SelectedNode;
            if (node != null)
            {
                Folder parentFolder = node.Tag as Folder;
                Dictionary<Guid, TreeNode> oldNodes = new Dictionary<Guid, TreeNode>();
                foreach (TreeNode childrenNode in node.Nodes)
                {
                    Folder childFolder = childrenNode.Tag as Folder;
                    if (childFolder != null)
                    {
                        // Dictionary.Add throws if two children carry the same FolderId.
                        oldNodes.Add(childFolder.FolderId, childrenNode);
                    }
                }
                List<Folder> listSortFolder = null;
                if (parentFolder != null)
                {
                    listSortFolder = BuinessSpace.BLLFolder.SortByFolderName(parentFolder.FolderId, SortDirection.Ascending);
                }
                else
                {
                    listSortFolder = BuinessSpace.BLLFolder.SortByFolderName(Guid.Empty, SortDirection.Ascending);
                }
                // After Clear, a child comes back only when its FolderId is both in the old
                // children and in the list the store returned.
                node.Nodes.Clear();
                List<Folder> listUpdateFolder = new List<Folder>();
                if (listSortFolder != null)
                {
                    foreach (Folder folder in listSortFolder.ToArray())
                    {
                        if (oldNodes.ContainsKey(folder.FolderId))
                        {
                            TreeNode childNode = oldNodes[folder.FolderId];
                            node.Nodes.Add(childNode);
                            // The order is taken from the position the node actually received, so
                            // the saved order matches the tree.
                            folder.Order = childNode.Index;
                            listUpdateFolder.Add(folder);
                        }
                    }
                }
                if (listUpdateFolder.Count > 0)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                    {
                        foreach (Folder f in listUpdateFolder)
                        {
                            BuinessSpace.BLLFolder.UpdateOrder(f, f.Order);
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// 共享文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DoShareFolderMenuItem_Click(object sender, EventArgs e)
        {
            // Refuses to make a folder public while its parent folder (other than the bibliography
            // root) is private. After confirmation, the folder is marked shared and saved with
            // ShareFolder(folder, 1). The node's icon changes, and then every descendant is
            // updated in the tree.
            TreeNode selectedNode = Navigate.SelectedNode;
            if (selectedNode != null && selectedNode.Tag is Folder)
            {
                if (selectedNode.Parent != null && selectedNode.Parent.Name != "NodeBibliography" && selectedNode.Parent.Tag is Folder && !(selectedNode.Parent.Tag as Folder).Shared)
                {
                    MessageBox.Show("由于父文件夹为非公开的，所以无法公开该文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (MessageBox.Show("如果该文件夹修改为公开,其中包含的所有子文件夹与题录都会被修改为公开。您确定要公开该文件夹吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    if (selectedNode != null)
                    {
                        TreeNodeCollection childNode = selectedNode.Nodes;
                        object tagInfo = selectedNode.Tag;
                        if (tagInfo is Folder)
                        {
                            Folder folder = tagInfo as Folder;
                            folder.Shared = true;
                            selectedNode.Tag = folder;
                            BuinessSpace.BLLFolder.ShareFolder(folder, 1);
                            selectedNode.ImageKey = "ShareFolder";
                            selectedNode.SelectedImageKey = "ShareFolder";
                            // The store call above covers only the selected folder; doSharedFolder
                            // changes the descendants' tags and icons in memory.
                            doSharedFolder(selectedNode);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recurses through every descendant. Each descendant gets the ShareFolder icon, and those
        /// with a Folder tag also get Shared set to true.
        /// </summary>
        private void doSharedFolder(TreeNode parentnode)
        {
            if (parentnode.Nodes == null || parentnode.Nodes.Count <= 0)
            { return; }
            foreach (TreeNode node in parentnode.Nodes)
            {
                if (node.Tag is Folder)
                {
                    Folder folder = node.Tag as Folder;
                    folder.Shared = true;
                    node.Tag = folder;
                
                }
                node.ImageKey = "ShareFolder";
                node.SelectedImageKey = "ShareFolder";
                doSharedFolder(node);
            }

        }

        /// <summary>
        /// 非公开文件夹方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DonetShareFolderMenuItem_Click(object sender, EventArgs e)
        {
            // Unsharing is allowed when the parent is the bibliography root, when the parent is
            // not a Folder node, or when the parent folder is private. A shared parent folder
            // blocks it with a message. A parent folder with an empty id returns silently. A
            // folder node with no parent leaves isRootFolderNode false, so nothing happens.
            TreeNode selectedNode = Navigate.SelectedNode;
            if (selectedNode != null)
            {
                object tagInfo = selectedNode.Tag;
                bool isRootFolderNode = false;
                if (tagInfo is Folder)
                {
                    Folder folder = tagInfo as Folder;
                    TreeNode parentFolderNode = selectedNode.Parent;
                    if (parentFolderNode != null)
                    {
                        if (parentFolderNode == Navigate.Nodes["NodeBibliography"])
                        {
                            isRootFolderNode = true;
                        }
                        else
                        {
                            object parentTagInfo = parentFolderNode.Tag;
                            if (parentTagInfo is Folder)
                            {
                                Folder parentFolder = parentTagInfo as Folder;
                                if (parentFolder.FolderId == Guid.Empty) { return; }
                                if (parentFolder.Shared)
                                {
                                    isRootFolderNode = false;
                                    MessageBox.Show("对不起,您暂时不能取消该文件夹的共享,该文件夹是共享文件夹" + parentFolder.Name + "的子文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                else
                                {
                                    isRootFolderNode = true;
                                }
                            }
                            else
                            {
                                isRootFolderNode = true;
                            }
                        }
                    }
                    if (isRootFolderNode)
                    {
                        // The store and the tag's Shared flag change in ShareFolder; the subfolders'
                        // tags and all the icons change here.
                        BuinessSpace.BLLFolder.ShareFolder(folder, 0);
                        // Find covers every depth below the selected node, so each descendant
                        // folder is shown as private.
                        foreach (TreeNode node in selectedNode.Nodes.Find("BibliographyFolderNode", true))
                        {
                            if (node.Tag is Folder) { (node.Tag as Folder).Shared = false; }
                            node.ImageKey = "PrivateFolder";
                            node.SelectedImageKey = "PrivateFolder";
                        }
                        selectedNode.ImageKey = "PrivateFolder";
                        selectedNode.SelectedImageKey = "PrivateFolder";

                    }
                }
            }
        }
        #endregion

        #region 交互题录表格方法


        //获取选中的当前文件夹
        public Folder CurrentFolder
        {
            // Returns null when nothing is selected or when the selection is not a folder node.
            get
            {
                TreeNode node = Navigate.SelectedNode;
                if (node != null && node.Tag is Folder)
                {
                    return node.Tag as Folder;
                }
                return null;
            }
        }

        /// <summary>
        /// 根据选中treeview节点 刷新题录视图方法
        /// </summary>
        private void SetDataByTreeNode()
        {
            TreeNode node = Navigate.SelectedNode;

            if (node.Tag is Folder)
            {
                object info = node.Tag;
                return;
            }
            if (node.Tag is BibliographyType)
            {
                BibliographyType tp = (BibliographyType)Enum.Parse(typeof(BibliographyType), node.Tag.ToString());
                return;
            }
        }

        /// <summary>
        /// 定制题录表头菜单项方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CustomerHeaderMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the current head before and after the modal dialog; comparing the two decides
            // whether the view is refreshed.
            BibliographyHead oldHead = BuinessSpace.BLLHead.Current();
            CustomHeader custom = new CustomHeader(oldHead);
            custom.ShowDialog();

            BibliographyHead newHead = BuinessSpace.BLLHead.Current();
            // Refreshes when there was no head before, another head became current or the same
            // head's columns changed.
            if (oldHead == null || oldHead.Guid != newHead.Guid)
            {
                this.SetDataByTreeNode();
            }
            else//表头一样
            {
                if (!this.IsSameArray(oldHead.Columnes, newHead.Columnes))
                { this.SetDataByTreeNode(); }
            }
        }

        /// <summary>
        /// Compares two lists element by element with ordinal, case-sensitive string equality. A
        /// null on either side or a different length returns false, so two null lists also count as
        /// different and trigger a refresh. Example: [Title, Year] against [Year, Title] is false.
        /// </summary>
        private bool IsSameArray(List<string> s1,List<string> s2)
        {
            if (s1 == null || s2 == null || s1.Count != s2.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < s1.Count; i++)
                {
                    if (s2.Count > i)
                    {
                        if (s1[i] != s2[i])
                        { return false; }
                    }
                    else
                    { return false; }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 题录自动更新方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenuBibAutoUpdate_Click(object sender, EventArgs e)
        {
            // Works on the bibliographies currently displayed, not on the selected folder's
            // contents.
            var list = EvleVoApplication.Application.GetdisplayAllBibliographies;

            if (list.Count < 1)
            {
                MessageBox.Show("请选择需要更新的题录", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            List<Bibliography> listItem = new List<Bibliography>();

            // Keeps only records whose Integerity is neither TitleState.Id nor TitleState.Unid.
            // Example: three records in the states Id, Unid and some other state pass just one
            // record on.
            foreach (var item in list)
            {
                if (item.Integerity != (int)TitleState.Id
                    && item.Integerity != (int)TitleState.Unid)
                {
                    listItem.Add(item);
                }
            }
            if (listItem.Count > 0)
            {
                // The filtered records are passed as an array, and the final message is skipped.
                BibliographiesAutoUpdate.OnBibliographiesAutoUpdate(listItem.ToArray());
                return;
            }
            MessageBox.Show("题录数据准确性认定为“准确”的将不会被添加到待更新任务列表。", "提示",
                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ContextMenuFShare_Click(object sender, EventArgs e)
        {

        }

    }
}
