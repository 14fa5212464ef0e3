/*
 * Handles the context-menu commands of the navigation tree in the Tree user control. These sort
 * folder and shared-folder children by name, move shared folders up or down, unshare a folder,
 * save or delete searches, refresh the author, keyword and organization categories, forward
 * recycle-bin commands, and copy shared bibliographies into a local folder. Most handlers read
 * Navigate.SelectedNode or CurrentNode, act on the object stored in the node's Tag, call a BLL
 * class to persist the change, and then reshape the tree to match. Order values are taken from
 * tree node indexes after the tree has been rearranged, and are written back on ThreadPool
 * threads. Each Opening handler sets the Enabled flags of its menu from the current selection and
 * ownership before any command can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using EvleVo.KMS.Clients.Configuration;
using DatabaseSupportType = EvleVo.KMS.Clients.Model.DatabaseSupportType;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class Tree : UserControl
    {
        //文件夹排序
        public void 降序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selected node is the parent whose child folders get reordered; with no selection
            // the click does nothing.
            TreeNode parentNode = Navigate.SelectedNode;

            if (parentNode != null)
            {
                // When the tag is not a Folder, such as on a category node, parentFolder is null
                // and Guid.Empty is passed below as the parent id.
                Folder parentFolder = parentNode.Tag as Folder;

                // Maps each child folder id to its existing TreeNode, so the same nodes, with
                // their subtrees, are reattached in the new order instead of being rebuilt. Unlike
                // the shared-folder sorts below, this loop has no ContainsKey guard, so two child
                // nodes with the same FolderId make Add throw ArgumentException.
                Dictionary<Guid, TreeNode> childNodeDic = new Dictionary<Guid, TreeNode>();
                foreach (TreeNode itemNode in parentNode.Nodes)
                {
                    Folder folder = itemNode.Tag as Folder;
                    if (folder != null)
                    {
                        childNodeDic.Add(folder.FolderId, itemNode);
                    }
                }

                List<Folder> childFolders = null;
                if (parentFolder != null)
                {
                    // The order of the returned list, not the node texts, decides the new order of
                    // the tree.
                    childFolders = BLLFolder.SortByFolderName(parentFolder.FolderId, SortDirection.Descending);
                }
                else
                {
                    childFolders = BLLFolder.SortByFolderName(Guid.Empty, SortDirection.Descending);
                }

                // Clearing detaches every child, including nodes whose tag is not a Folder; only
                // nodes whose folder appears in childFolders are added back.
                parentNode.Nodes.Clear();

                List<Folder> listUpdateFolder = new List<Folder>();

                if (childFolders != null)
                {
                    foreach (Folder item in childFolders.ToArray())
                    {

                        // A sorted folder that has no node under this parent is skipped, so no new
                        // nodes appear.
                        if (childNodeDic.ContainsKey(item.FolderId))
                        {
                            TreeNode itemNode = childNodeDic[item.FolderId];

                            parentNode.Nodes.Add(itemNode);

                            // Index is read right after Add, so it equals the position in the
                            // rebuilt list. For sorted names C, B, A, all present, C gets Order 0,
                            // B 1 and A 2. If B had no node, C would get 0 and A 1, so the orders
                            // stay contiguous.
                            item.Order = itemNode.Index;

                            listUpdateFolder.Add(item);
                        }
                    }
                }

                if (listUpdateFolder.Count > 0)
                {
                    // The database updates run on a pool thread so the UI does not wait for them;
                    // the list is complete before it is queued.
                    ThreadPool.QueueUserWorkItem((a) =>
                    {
                        foreach (Folder item in listUpdateFolder)
                        {
                            BLLFolder.UpdateOrder(item, item.Order);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 取消公开文件夹菜单项
        /// </summary>
        public void DoNotShareFolderMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = Navigate.SelectedNode;
            // Only nodes tagged with a Folder are handled; any other selection ignores the
            // command.
            if (selectedNode != null && selectedNode.Tag is Folder)
            {
                // Confirmation is needed because unsharing cascades to all subfolders and
                // bibliographies. Cancel leaves both the data and the tree untouched.
                DialogResult dgResult = MessageBox.Show("如果该文件夹修改为非公开," +
                                      "其中包含的所有子文件夹与题录都会被修改为非公开。" +
                                      "您确定要取消公开该文件夹吗？", "提示",
                                      MessageBoxButtons.OKCancel,
                                      MessageBoxIcon.Warning);

                if (dgResult == DialogResult.OK)
                {
                    Folder folder = selectedNode.Tag as Folder;
                    // The Folder object in the tag is changed in place; reassigning Tag puts back
                    // the same reference.
                    folder.Shared = false;
                    selectedNode.Tag = folder;

                    //更新该“文件夹数据，并将该“文件夹”修改为非公开
                    BLLFolder.ShareFolder(folder, 0);
                    // Both the normal and the selected image key are set, so the icon looks the
                    // same whether or not the node is selected.
                    selectedNode.ImageKey = "PublicFolder";
                    selectedNode.SelectedImageKey = "PublicFolder";
                    // Find with searchAllChildren true collects every descendant named
                    // BibliographyFolderNode at any depth, so the cascade is shown in the tree.
                    // Only the selected folder is passed to ShareFolder here.
                    TreeNode[] treenodes = selectedNode.Nodes.Find("BibliographyFolderNode", true);
                    if (treenodes != null)
                    {
                        foreach (TreeNode item in treenodes)
                        {
                            Folder f = null;
                            // A descendant whose tag is not a Folder still gets the new image, but
                            // Shared is cleared only on Folder tags.
                            if (item.Tag is Folder)
                            {
                                f = item.Tag as Folder;
                                f.Shared = false;
                                item.Tag = f;
                            }
                            item.ImageKey = "PublicFolder";
                            item.SelectedImageKey = "PublicFolder";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 全文下载
        /// </summary>
        private void 全文下载ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the bibliographies the application is currently displaying, not a query on the
            // selected node.
            List<EvleVo.KMS.Clients.Model.Bibliography> lstBibliography = EvleVoApplication.Application.GetdisplayAllBibliographies;
            List<EvleVo.KMS.Clients.Model.BibliographyAutoUpdate> lstAuto = new List<EvleVo.KMS.Clients.Model.BibliographyAutoUpdate>();

            foreach (EvleVo.KMS.Clients.Model.Bibliography item in lstBibliography)
            {
                // Only entries without a local full-text path are queued. If 5 are displayed and 2
                // already have LocalFulltext, 3 update records are built.
                if (string.IsNullOrEmpty(item.LocalFulltext))
                {
                    EvleVo.KMS.Clients.Model.BibliographyAutoUpdate bibliographyAutoUpdate = new EvleVo.KMS.Clients.Model.BibliographyAutoUpdate();
                    // Each record gets a new id and is linked to its bibliography through
                    // BibliographyId; no other field is set here.
                    bibliographyAutoUpdate.BibliographyAutoUpdateID = Guid.NewGuid();
                    bibliographyAutoUpdate.BibliographyID = item.BibliographyId;

                    lstAuto.Add(bibliographyAutoUpdate);
                }
            }
            // The database selection dialog is opened for full-text download and receives the list
            // even when it is empty; the download itself is left to that modal dialog.
            OnlineDatabaseSelect selectDatabase = new OnlineDatabaseSelect(DatabaseSupportType.FullTextDownload);
            selectDatabase.BibliographyAutoUpdateList = lstAuto;

            selectDatabase.ShowDialog();
        }

        //标记已阅
        private void ContextMenuRead_Click(object sender, EventArgs e)
        {
            List<EvleVo.KMS.Clients.Model.Bibliography> lstBibliography = EvleVoApplication.Application.GetdisplayAllBibliographies;
            // A null or empty list shows an information message and stops before any update.
            if (lstBibliography == null || lstBibliography.Count < 1)
            {
                MessageBox.Show("目前没有题录可以进行操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            foreach (EvleVo.KMS.Clients.Model.Bibliography item in lstBibliography)
            {
                // Null entries are skipped.
                if (item != null)
                {
                    item.IsRead = true;
                    // Each bibliography is saved with its own call, one at a time on the UI
                    // thread.
                    BLLBibliography.UpdateBibliography(item);
                }
            }
            // After all saves, one notification carrying the whole list tells listeners to refresh
            // the updated bibliographies.
            EvleVoApplication.Application.OnRefreshBibliographyChange(lstBibliography, RefreshBibOperation.Update);
        }

        /// <summary>
        /// 删除最近搜索
        /// </summary>
        private void MenuDeleteSearch_Click(object sender, EventArgs e)
        {
            TreeNode node = Navigate.SelectedNode;
            if (node != null)
            {
                EvleVo.KMS.Clients.Model.LocalSearched localSearched;

                // Only a LocalSearched tag causes a delete in storage; the tree removal below does
                // not depend on the tag type.
                if (node.Tag is EvleVo.KMS.Clients.Model.LocalSearched)
                {
                    localSearched = node.Tag as EvleVo.KMS.Clients.Model.LocalSearched;
                    BuinessSpace.BLLLocalSearched.Delete(localSearched.LocalSearchedId);
                }

                // Both lookups need a root node keyed NodeSearch. The name indexer returns null
                // for a missing key, and the chained access would then throw
                // NullReferenceException.
                TreeNode nodeSearchLately = Navigate.Nodes["NodeSearch"].Nodes["NodeSearchLately"];
                TreeNode nodeSearchSave = Navigate.Nodes["NodeSearch"].Nodes["NodeSearchSave"];
                // The node is removed from whichever of the two lists is its parent; a node under
                // any other parent stays in the tree.
                if (node.Parent == nodeSearchLately)
                {
                    if (nodeSearchLately.Nodes.Contains(node))
                    {
                        nodeSearchLately.Nodes.Remove((node));
                    }
                }
                if (node.Parent == nodeSearchSave)
                {
                    if (nodeSearchSave.Nodes.Contains((node)))
                    {
                        nodeSearchSave.Nodes.Remove((node));
                    }

                }
            }
        }

        /// <summary>
        ///  保存到搜索菜单项
        /// </summary>
        private void MenuItemSaveSearch_Click(object sender, EventArgs e)
        {
            TreeNode node = Navigate.SelectedNode;
            if (node != null)
            {
                object obj = node.Tag;
                if (obj is EvleVo.KMS.Clients.Model.LocalSearched)
                {
                    EvleVo.KMS.Clients.Model.LocalSearched localSearched = obj as EvleVo.KMS.Clients.Model.LocalSearched;
                    // The record is marked as saved and persisted before the tree is changed.
                    localSearched.IsSave = true;
                    BuinessSpace.BLLLocalSearched.Edit(localSearched);

                    TreeNode nodeSearchLately = Navigate.Nodes["NodeSearch"].Nodes["NodeSearchLately"];
                    TreeNode nodeSearchSave = Navigate.Nodes["NodeSearch"].Nodes["NodeSearchSave"];

                    // The node leaves the recent list only if it is there; a new node is then
                    // built from the record instead of moving the old one.
                    if (nodeSearchLately.Nodes.Contains(node))
                    {
                        nodeSearchLately.Nodes.Remove(node);
                    }
                    TreeNode treeNode = CreateNode(localSearched, false);
                    // -1 means no saved search sorts after the new one, in which case the node is
                    // appended at the end.
                    int inseRtindex = -1;
                    foreach (TreeNode item in nodeSearchSave.Nodes)
                    {
                        if (item.Tag is EvleVo.KMS.Clients.Model.LocalSearched)
                        {
                            EvleVo.KMS.Clients.Model.LocalSearched ls = item.Tag as EvleVo.KMS.Clients.Model.LocalSearched;
                            // The first saved search whose name sorts after the new name gives the
                            // insertion point, which keeps an already ordered list in name order.
                            // With existing "alpha" and "gamma" and a new "beta",
                            // "beta".CompareTo("gamma") is negative, so the node goes in at index
                            // 1. CompareTo is culture-sensitive, and a null Name on the new record
                            // throws.
                            if (localSearched.Name.CompareTo(ls.Name) < 0)
                            {
                                inseRtindex = item.Index;
                                break;
                            }
                        }
                    }
                    if (inseRtindex > -1)
                    {
                        nodeSearchSave.Nodes.Insert(inseRtindex, treeNode);
                    }
                    else
                    {
                        nodeSearchSave.Nodes.Add(treeNode);
                    }
                }
            }
        }


        private void ContextMenuRecycle_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing or restoring the whole recycle bin needs a data list view; the
            // selected-item commands need a selected row.
            this.MenuRecycleDeleteAll.Enabled = this.IsDataListView;
            this.MenuRecycleRevertAll.Enabled = this.IsDataListView;
            this.MenuRecycleDelecteSelected.Enabled = this.IsSelectedRow;
            this.MenuRecycleRevertSelected.Enabled = this.IsSelectedRow;

        }

        /// <summary>
        /// 清空回收站
        /// </summary>
        private void MenuRecycleDeleteAll_Click(object sender, EventArgs e)
        {
            // Each recycle-bin item only raises its event for subscribers to handle; with no
            // subscriber the click does nothing.
            if (DeleteAll != null)
                DeleteAll(sender, e);
        }

        /// <summary>
        /// 删除所选的回收站
        /// </summary>
        private void MenuRecycleDelecteSelected_Click(object sender, EventArgs e)
        {
            // Raises DeleteSelect with the original sender and arguments; deleting the chosen rows
            // is left to the subscriber.
            if (DeleteSelect != null)
                DeleteSelect(sender, e);
        }

        /// <summary>
        /// 还原回收站
        /// </summary>
        private void MenuRecycleRevertAll_Click(object sender, EventArgs e)
        {
            // Raises RevertAll; restoring everything is done by whoever subscribes.
            if (RevertAll != null)
                RevertAll(sender, e);
        }

        /// <summary>
        /// 还原回收站中所选的题录
        /// </summary>
        private void MenuRecycleRevertSelected_Click(object sender, EventArgs e)
        {
            // Raises RevertSelect for the selected rows, following the same pattern.
            if (RevertSelect != null)
                RevertSelect(sender, e);
        }


        private void ContextMenuBuild_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Navigate.SelectedNode != null)
            {
                // The refresh item's text follows the selected category; for any other selection
                // it keeps whatever text it had before.
                if (Navigate.SelectedNode.Name == "NodeAuthor")
                {
                    MenuRefurbish.Text = "刷新作者";
                }
                else if (Navigate.SelectedNode.Name == "NodeKeyword")
                {
                    MenuRefurbish.Text = "刷新关键词";
                }
                else if (Navigate.SelectedNode.Name == "NodeOrganization")
                {
                    MenuRefurbish.Text = "刷新机构";
                }
            }
        }

        private void MenuRefurbish_Click(object sender, EventArgs e)
        {
            // These three nodes are looked up by name, so each comparison below matches the
            // selected category node.
            TreeNode AuthorNode = Navigate.Nodes.Find("NodeAuthor", true).FirstOrDefault();
            TreeNode OrganNode = Navigate.Nodes.Find("NodeOrganization", true).FirstOrDefault();
            TreeNode KeywordNode = Navigate.Nodes.Find("NodeKeyword", true).FirstOrDefault();
            // The delegate is queued to a pool thread but immediately marshaled back with Invoke,
            // so the load methods run on the UI thread while the pool thread blocks until they
            // finish. The selection is compared when the delegate runs, not when the click
            // happened.
            ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object a)
            {
                Navigate.Invoke(new MethodInvoker(() =>
                {
                    // Reference comparison: if the selection moved to another node in the
                    // meantime, none of the three branches runs and nothing is reloaded.
                    if (Navigate.SelectedNode == AuthorNode)
                    {
                        Load_Tree_Author();
                    }
                    else if (Navigate.SelectedNode == OrganNode)
                    {
                        Load_Tree_Organ();
                    }
                    else if (Navigate.SelectedNode == KeywordNode)
                    {
                        Load_Tree_Keyword();
                    }
                }));
            }));
        }

        private void ContextMenuSearch_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Save is disabled only when the saved-searches container node itself is selected.
            // SelectedNode must not be null here.
            MenuItemSaveSearch.Enabled = Navigate.SelectedNode.Name == "NodeSearchSave" ? false : true;
        }

        /// <summary>
        /// 上移
        /// </summary>
        private void ContextMenuSFUpMove_Click(object sender, EventArgs e)
        {
            // IsRefush stays false for the whole move and is restored in finally, including on the
            // early return or an exception.
            this.IsRefush = false;
            try
            {
                TreeNode currentnode = Navigate.SelectedNode;
                TreeNode parntnode = currentnode.Parent;
                // For the first child the target index is -1 and the method returns without
                // changing anything.
                int index = currentnode.Index - 1;
                if (index == -1)
                    return;
                object obj = currentnode.Tag;
                // Remove then Insert moves the node up by one place. A node at index 3 ends at 2,
                // and the node that was at 2 shifts to 3.
                parntnode.Nodes.Remove(currentnode);
                parntnode.Nodes.Insert(index, currentnode);
                // Every ShareFolder sibling gets its current index written as its order, not only
                // the two nodes that swapped.
                ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object a)
                {
                    foreach (TreeNode node in parntnode.Nodes)
                    {
                        if (node.Tag is ShareFolder)
                        {
                            ShareFolder shareFolder = node.Tag as ShareFolder;
                            BLLShareFolder.UpdateOrder(shareFolder, node.Index);
                        }
                    }
                }));
                // Removing the node can move the selection elsewhere, so the moved node is
                // selected again.
                Navigate.SelectedNode = currentnode;
            }
            finally
            {
                this.IsRefush = true;
            }
        }

        /// <summary>
        /// 向下：移动节点
        /// </summary>
        private void ContextMenuSFDownMove_Click(object sender, EventArgs e)
        {
            this.IsRefush = false;
            try
            {
                TreeNode currentnode = Navigate.SelectedNode;
                TreeNode parntnode = currentnode.Parent;
                // The opening handler enables this command only when IsFoot is false, so the
                // target index stays within the sibling list.
                int index = currentnode.Index + 1;
                if (index == 0)
                    return;
                object obj = currentnode.Tag;
                // A node at index 1 is removed and reinserted at 2, landing after the node that
                // was at index 2, which has moved up to 1.
                parntnode.Nodes.Remove(currentnode);
                parntnode.Nodes.Insert(index, currentnode);
                // As in the upward move, all ShareFolder siblings have their order rewritten on a
                // pool thread.
                ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object a)
                {
                    foreach (TreeNode node in parntnode.Nodes)
                    {
                        if (node.Tag is ShareFolder)
                        {
                            ShareFolder shareFolder = node.Tag as ShareFolder;
                            BLLShareFolder.UpdateOrder(shareFolder, node.Index);
                        }
                    }
                }));
                Navigate.SelectedNode = currentnode;
            }
            finally
            {
                this.IsRefush = true;
            }
        }

        /// <summary>
        /// 邀请参与人
        /// </summary>
        private void ContextMenuSFInviteU_Click(object sender, EventArgs e)
        {
            // SelectedNode must not be null; a tag that is not a ShareFolder does nothing. The
            // dialog gets the node's displayed text and the folder id.
            ShareFolder shareFolder = Navigate.SelectedNode.Tag as ShareFolder;
            if (shareFolder != null)
            {
                InviteShareUsers inviteShardUsers = new InviteShareUsers(Navigate.SelectedNode.Text, shareFolder.ShareFolderId);
                inviteShardUsers.ShowDialog();
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        private void ContextMenuSFRenameF_Click(object sender, EventArgs e)
        {
            // Starts in-place label editing on the selected node; nothing is saved in this
            // handler.
            Navigate.SelectedNode.BeginEdit();
        }

        private void contextMenuShareFolder_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This is the shared-bibliography root under NodeEvleVoShare. When it is the current
            // node, every command except create, sort and the two moves is disabled.
            TreeNode updateTreeNode = Navigate.Nodes["NodeEvleVoShare"].Nodes["NodeShareBibliography"];
            TreeNode currentTreeNode = this.CurrentNode;

            this.ContextMenuSFAddB.Enabled = currentTreeNode == updateTreeNode ? false : true;
            this.ContextMenuSFCreateF.Enabled = true;
            this.ContextMenuSFDeleteF.Enabled = currentTreeNode == updateTreeNode ? false : true;
            this.ContextMenuSFRenameF.Enabled = currentTreeNode == updateTreeNode ? false : true;
            // Sort needs child nodes; moving up or down needs a selected shared folder that is not
            // at the edge given by the IsTop, IsBTop, IsFoot and IsSBTop flags.
            this.ContextMenuSFSort.Enabled = this.IsExistsChildNodes;
            this.ContextMenuSFUpMove.Enabled = !this.IsTop && this.IsSelectedShareFolder && !this.IsBTop;
            this.ContextMenuSFDownMove.Enabled = !this.IsFoot && this.IsSelectedShareFolder && !this.IsSBTop;
            this.ContextMenuSFCopyB.Enabled = currentTreeNode == updateTreeNode ? false : true;
            this.ContextMenuSFManageU.Enabled = currentTreeNode == updateTreeNode ? false : true;
            this.ContextMenuSFInviteU.Enabled = currentTreeNode == updateTreeNode ? false : true;
            this.ContextMenuSFInviteR.Enabled = currentTreeNode == updateTreeNode ? false : true;
            this.ContextMenuSFQuit.Enabled = currentTreeNode == updateTreeNode ? false : true;

            // Ownership rules: a non-owner cannot delete or rename, and an owner cannot quit. The
            // current node's tag must be a ShareFolder, or reading UserId throws.
            if ((currentTreeNode.Tag as ShareFolder).UserId != UserContext.Current.UserId)
            {
                this.ContextMenuSFDeleteF.Enabled = false;
                this.ContextMenuSFRenameF.Enabled = false;
            }
            if ((currentTreeNode.Tag as ShareFolder).UserId == UserContext.Current.UserId)
            {
                this.ContextMenuSFQuit.Enabled = false;
            }

            // Managing participants, inviting and quitting are offered only at tree Level 2, where
            // the root is Level 0; a folder one level deeper (Level 3) loses all four.
            if (currentTreeNode.Level != 2)
            {
                this.ContextMenuSFManageU.Enabled = false;
                this.ContextMenuSFInviteU.Enabled = false;
                this.ContextMenuSFInviteR.Enabled = false;
                this.ContextMenuSFManageU.Enabled = false;
                this.ContextMenuSFInviteU.Enabled = false;
                this.ContextMenuSFInviteR.Enabled = false;
                this.ContextMenuSFQuit.Enabled = false;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void ContextMenuSFDeleteF_Click(object sender, EventArgs e)
        {
            // Acts only when a shared folder is selected. Ownership is checked again at click time
            // and reported with a message rather than left to the menu state.
            if (this.IsSelectedShareFolder)
            {
                TreeNode currentTreeNode = Navigate.SelectedNode;
                if ((currentTreeNode.Tag as ShareFolder).UserId != UserContext.Current.UserId)
                {
                    MessageBox.Show("只有在自己创建的共享文件夹下方可进行此操作", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                object obj = currentTreeNode.Tag;
                ShareFolder shareFolder = null;
                if (obj is ShareFolder)
                {
                    shareFolder = obj as ShareFolder;
                }
                TreeNode parentNode = Navigate.SelectedNode.Parent;
                // Both branches show the same confirmation and do the same work. The default
                // button is Button2 (Cancel), so pressing Enter does not delete.
                if (currentTreeNode.Nodes.Count > 0)
                {
                    DialogResult dr = MessageBox.Show("删除共享文件夹后，其下所有的共享题录将一起被删除，请确认是否继续该操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        // DeleteShareFolder reports success as a bool. The node is removed only on
                        // success; on failure the server error dialog opens and the tree is left
                        // as it was.
                        if (DeleteShareFolder(shareFolder, parentNode))
                        {
                            this.Navigate.SelectedNode.Remove();
                            // Selection moves to the parent, and CurrentNode is updated to match
                            // so later commands act on the parent.
                            this.Navigate.SelectedNode = parentNode;
                            this.CurrentNode = parentNode;
                        }
                        else
                        {
                            new ServerErrorInformation().ShowDialog();
                        }
                    }
                }
                else
                {
                    DialogResult dr = MessageBox.Show("删除共享文件夹后，其下所有的共享题录将一起被删除，请确认是否继续该操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        // Same success and failure handling as the branch above.
                        if (DeleteShareFolder(shareFolder, parentNode))
                        {
                            this.Navigate.SelectedNode.Remove();
                            this.Navigate.SelectedNode = parentNode;
                            this.CurrentNode = parentNode;
                        }
                        else
                        {
                            new ServerErrorInformation().ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建共享文件夹
        /// </summary>
        public ShareFolder CreateShareFolder()
        {
            // Returns null when nothing is selected or when the selected folder belongs to another
            // user.
            TreeNode currentTreeNode = Navigate.SelectedNode;

            if(currentTreeNode == null)
                return null;

            // A ShareFolder whose UserId is Guid.Empty passes the check, so such a node accepts
            // new folders from any user. The tag must be a ShareFolder, or this line throws.
            if ((currentTreeNode.Tag as ShareFolder).UserId != UserContext.Current.UserId && (currentTreeNode.Tag as ShareFolder).UserId != Guid.Empty)
            {
                MessageBox.Show("只有在自己创建的共享文件夹下方可进行此操作", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            int count = BLLShareFolder.GetFolderCount();
            ShareFolder shareFolder = new ShareFolder();
            shareFolder.ShareFolderId = Guid.NewGuid();
            shareFolder.UserId = UserContext.Current.UserId;//当前登录用户的ID
            Guid parentId = (currentTreeNode.Tag as ShareFolder).ShareFolderId;
            // The name is generated by BLLShareFolder.CreatFolderName for the parent folder's id.
            shareFolder.ShareFolderName = BLLShareFolder.CreatFolderName(parentId);
            // Up to here the folder exists only as an object and a tree node; this method does not
            // persist it.
            TreeNode myTreeNode = CreateNode(shareFolder, false);//创建一个节点
            currentTreeNode.Nodes.Add(myTreeNode);
            // Order is the index right after Add, which is the last position: with 4 existing
            // children the new folder gets Order 4.
            shareFolder.Order = myTreeNode.Index;
            // FolderOperation is set to Insert before editing starts, marking the pending label
            // edit as belonging to a newly created folder.
            FolderOperation = FolderOperation.Insert;//节点编辑为插入状态
            currentTreeNode.Expand();
            this.Navigate.SelectedNode = myTreeNode;
            CurrentNode = myTreeNode;
            // Editing starts last, after the parent is expanded and the node is selected, so the
            // label being edited is visible.
            myTreeNode.BeginEdit();
            return shareFolder;
        }

        /// <summary>
        /// 创建
        /// </summary>
        private void ContextMenuSFCreateF_Click(object sender, EventArgs e)
        {
            CreateShareFolder();
            
        }

        /// <summary>
        /// 升序排序
        /// </summary>
        private void ContextMenuSFSortAsc_Click(object sender, EventArgs e)
        {
            // Same steps as the descending folder sort, applied to ShareFolder tags in ascending
            // name order.
            TreeNode parentNode = Navigate.SelectedNode;

            if (parentNode != null)
            {
                ShareFolder parentFolder = parentNode.Tag as ShareFolder;

                Dictionary<Guid, TreeNode> childNodeDic = new Dictionary<Guid, TreeNode>();
                foreach (TreeNode itemNode in parentNode.Nodes)
                {
                    ShareFolder folder = itemNode.Tag as ShareFolder;
                    // For duplicate ids only the first node is kept; the other nodes are dropped
                    // when the children are cleared below.
                    if (folder != null && !childNodeDic.ContainsKey(folder.ShareFolderId))
                    {
                        childNodeDic.Add(folder.ShareFolderId, itemNode);
                    }
                }

                List<ShareFolder> childFolders = null;
                if (parentFolder != null)
                {
                    childFolders = BLLShareFolder.SortByShareFolderName(parentFolder.ShareFolderId, SortDirection.Ascending);
                }
                else
                {
                    childFolders = BLLShareFolder.SortByShareFolderName(Guid.Empty, SortDirection.Ascending);
                }

                parentNode.Nodes.Clear();

                List<ShareFolder> listUpdateShareFolder = new List<ShareFolder>();

                if (childFolders != null)
                {
                    foreach (ShareFolder item in childFolders.ToArray())
                    {

                        if (childNodeDic.ContainsKey(item.ShareFolderId))
                        {
                            TreeNode itemNode = childNodeDic[item.ShareFolderId];

                            parentNode.Nodes.Add(itemNode);

                            // Index after Add gives contiguous orders: for sorted names A, B, C
                            // with nodes present, the orders are 0, 1 and 2.
                            item.Order = itemNode.Index;

                            listUpdateShareFolder.Add(item);
                        }
                    }
                }

                if (listUpdateShareFolder.Count > 0)
                {
                    // Orders are persisted on a pool thread after the tree has already been
                    // rearranged.
                    ThreadPool.QueueUserWorkItem((a) =>
                    {
                        foreach (ShareFolder item in listUpdateShareFolder)
                        {
                            BLLShareFolder.UpdateOrder(item, item.Order);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 降序排序
        /// </summary>
        private void ContextMenuSFSortDesc_Click(object sender, EventArgs e)
        {
            // Mirrors the ascending shared-folder sort; only the sort direction passed to the
            // business layer differs.
            TreeNode parentNode = Navigate.SelectedNode;

            if (parentNode != null)
            {
                ShareFolder parentFolder = parentNode.Tag as ShareFolder;

                Dictionary<Guid, TreeNode> childNodeDic = new Dictionary<Guid, TreeNode>();
                foreach (TreeNode itemNode in parentNode.Nodes)
                {
                    ShareFolder folder = itemNode.Tag as ShareFolder;
                    if (folder != null && !childNodeDic.ContainsKey(folder.ShareFolderId))
                    {
                        childNodeDic.Add(folder.ShareFolderId, itemNode);
                    }
                }

                List<ShareFolder> childFolders = null;
                if (parentFolder != null)
                {
                    childFolders = BLLShareFolder.SortByShareFolderName(parentFolder.ShareFolderId, SortDirection.Descending);
                }
                else
                {
                    childFolders = BLLShareFolder.SortByShareFolderName(Guid.Empty, SortDirection.Descending);
                }

                parentNode.Nodes.Clear();

                List<ShareFolder> listUpdateShareFolder = new List<ShareFolder>();

                if (childFolders != null)
                {
                    foreach (ShareFolder item in childFolders.ToArray())
                    {

                        if (childNodeDic.ContainsKey(item.ShareFolderId))
                        {
                            TreeNode itemNode = childNodeDic[item.ShareFolderId];

                            parentNode.Nodes.Add(itemNode);

                            // For names C, B, A in descending order with all nodes present, C gets
                            // Order 0 and A gets 2.
                            item.Order = itemNode.Index;

                            listUpdateShareFolder.Add(item);
                        }
                    }
                }

                if (listUpdateShareFolder.Count > 0)
                {
                    ThreadPool.QueueUserWorkItem((a) =>
                    {
                        foreach (ShareFolder item in listUpdateShareFolder)
                        {
                            BLLShareFolder.UpdateOrder(item, item.Order);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 管理参与人
        /// </summary>
        private void ContextMenuSFManageU_Click(object sender, EventArgs e)
        {
            // Any exception from opening the participant manager is swallowed, so a failure leaves
            // the click with no visible effect.
            try
            {
                ShareFolder shareFolder = Navigate.SelectedNode.Tag as ShareFolder;
                if (shareFolder != null)
                {
                    InviteShareUsersManager inviteShareUsersManager = new InviteShareUsersManager(shareFolder);
                    inviteShareUsersManager.ShowDialog();
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// 邀请共享题录
        /// </summary>
        private void ContextMenuSFInviteR_Click(object sender, EventArgs e)
        {
            ShareFolder shareFolder = Navigate.SelectedNode.Tag as ShareFolder;
            if (shareFolder != null)
            {
                // The record dialog receives the folder id, its group id and its owner's user id.
                InviteShareUsersRecord inviteShareUsersRecord = new InviteShareUsersRecord(shareFolder.ShareFolderId, shareFolder.GroupId, shareFolder.UserId);
                inviteShareUsersRecord.ShowDialog();
            }
        }

        /// <summary>
        /// 添加题录
        /// </summary>
        private void ContextMenuSFAddB_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// 复制到
        /// </summary>
        private void ContextMenuSFCopyB_Click(object sender, EventArgs e)
        {
            // The target folder is chosen first in a modal browser. The four counters are captured
            // by the worker delegate and updated only there.
            FolderBrowser temp_FolderBrowser = new FolderBrowser();
            temp_FolderBrowser.ShowDialog();
            int success = 0;
            int fail = 0;
            int owner = 0;
            int repeat = 0;
            // Only an OK result from the browser starts the copy.
            if (temp_FolderBrowser.DialogResult == DialogResult.OK)
            {
                // waitHandler marks the end of the work. The worker blocks on eventWaitLoad before
                // doing anything, so it starts only after that handle is set by the code that
                // receives it in ShowWait.
                EventWaitHandle waitHandler = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle eventWaitLoad = new EventWaitHandle(false, EventResetMode.ManualReset);
                Thread liteThread = new Thread(delegate(object obj)
                {
                    eventWaitLoad.WaitOne();
                    EventWaitHandle handler = obj as EventWaitHandle;
                    try
                    {
                    Folder copyToFolder = temp_FolderBrowser.SelectedFolder;//选中的目标文件夹
                    object tag = CurrentNode.Tag;//选中的共享文件夹

                    // The sources are the displayed bibliographies plus those of every nested
                    // shared folder under CurrentNode.
                    List<EvleVo.KMS.Clients.Model.Bibliography> sourceBibliographies = EvleVoApplication.Application.GetdisplayAllBibliographies;
                    if (sourceBibliographies == null)
                        sourceBibliographies = new List<EvleVo.KMS.Clients.Model.Bibliography>();
                    // Find with searchAllChildren true returns matching nodes at any depth below
                    // CurrentNode.
                    TreeNode[] treeNodes = CurrentNode.Nodes.Find("ShareBibliographyFolderNode", true);
                    if (treeNodes != null && treeNodes.Length > 0)
                    {
                        foreach (TreeNode node in treeNodes)
                        {
                            if (node.Tag is ShareFolder)
                            {
                                List<EvleVo.KMS.Clients.Model.Bibliography> bibliographies = BuinessSpace.BLLShareBibliography.GetBibliographiesByShareFolderId((node.Tag as ShareFolder).ShareFolderId);
                                if (bibliographies != null && bibliographies.Count > 0)
                                {
                                    sourceBibliographies.AddRange(bibliographies.ToArray());
                                }
                            }
                        }
                    }

                    if (sourceBibliographies != null && sourceBibliographies.Count > 0)
                    {
                        for (int i = 0; i < sourceBibliographies.Count; i++)
                        {
                            // Each item falls into one outcome, checked in this order: own
                            // bibliographies count as owner and are not copied, duplicates in the
                            // target count as repeat, and the rest count as success or fail from
                            // the copy result.
                            if (sourceBibliographies[i].UserId == UserContext.Current.UserId)
                            {
                                owner++;
                            }
                            else if (BuinessSpace.BLLShareBibliography.IsExistsSameBibliographyInFolder(sourceBibliographies[i], copyToFolder))
                            {
                                repeat++;
                            }
                            else
                            {
                                if (BuinessSpace.BLLBibliography.CopyBibliography(sourceBibliographies[i], copyToFolder))
                                {
                                    success++;
                                }
                                else
                                {
                                    fail++;
                                }
                            }
                        }
                    }
                    // Each part is empty when its count is zero. With 10 items, 2 own, 3
                    // duplicates, 4 copied and 1 failed copy, the parts report 4 successes, 6
                    // failures in total, 2 own and 3 repeated.
                    string successstring = success == 0 ? string.Empty : String.Format("成功复制{0}条题录。", success);
                    string failstring = owner + repeat + fail == 0 ? string.Empty : String.Format("失败：{0}条", owner + repeat + fail);
                    string ownerstring = owner == 0 ? string.Empty : String.Format("{0}条题录由于是属于自己的，复制失败。", owner);
                    string repeatstring = repeat == 0 ? string.Empty : String.Format("{0}条题录由于和题录文件夹({1})中重复，复制失败。", repeat, copyToFolder.Name);
                    string tip = string.Empty;

                    if (!string.IsNullOrEmpty(successstring))
                    {
                        tip += successstring;
                    }
                    if (!string.IsNullOrEmpty(failstring))
                    {
                        // Parts are joined with newlines only between non-empty parts, so the
                        // message never starts with a newline. With no source items at all, tip
                        // stays empty.
                        tip += String.IsNullOrEmpty(tip) ? failstring : "\n" + failstring;
                    }
                    if (!string.IsNullOrEmpty(ownerstring))
                    {
                        tip += String.IsNullOrEmpty(tip) ? ownerstring : "\n" + ownerstring;
                    }
                    if (!string.IsNullOrEmpty(repeatstring))
                    {
                        tip += String.IsNullOrEmpty(tip) ? repeatstring : "\n" + repeatstring;
                    }
                    // The summary box is shown from the worker thread, after all copies are done.
                    MessageBox.Show(tip, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);


                    }
                    catch
                    {
                    }
                    finally
                    {
                    // Setting the handle passed to Start lets ShowWait close the wait dialog; it
                    // runs even when the work above throws.
                    handler.Set();
                    }
                }
                );
                // waitHandler is passed to Start, so the worker's handler is that same handle,
                // which it sets in finally.
                liteThread.Start(waitHandler);
                // ShowWait receives both handles and uses the main form as owner of the wait
                // dialog.
                new OperationTip().ShowWait(waitHandler, eventWaitLoad, EvleVoApplication.Application.EvleVoMainForm);
            }
        }
    }
}
