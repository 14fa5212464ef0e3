/*
 * Loads nodes into the navigation tree and handles its user events. It fills share-folder and tag
 * nodes, using Invoke to reach the UI thread when called from a worker thread. It turns a node
 * selection into a view key passed to the application, and it saves folder creation and renaming
 * when a label edit ends. The FolderOperation field carries state between these steps.
 * CreateFolder, or the F2/Enter path through Navigate_BeforeLabelEdit, sets it to Insert or Rename
 * before an edit starts, and Navigate_AfterLabelEdit reads it to choose between creating and
 * updating, then sets it back to Empty after a create. The Is… and CanLeftMove properties read the
 * selected node and the application's bibliography lists so that commands can be enabled or
 * disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 导航定义类
    /// </summary>
    public partial class Tree : UserControl
    {
        /// <summary>
        /// Adds, depth first, the share folders whose ParentId equals the id of the ShareFolder in
        /// parentNode's Tag as child nodes. Each new child is attached and then this method is
        /// called again with the child as parent, so the whole list is scanned once per node. A
        /// treeStatues of OnlyFolders removes the context menu from every node created. Node
        /// changes go through Invoke when the control exists and the call comes from another
        /// thread.
        /// </summary>
        public void Load_Tree_ShareFolders(List<ShareFolder> shareFolders, TreeNode parentNode, TreeStatus treeStatues)
        {
            // Nothing to do without a list or a node to attach to.
            if (shareFolders == null | parentNode == null)
            {
                return;
            }

            //加载子文件夹的时候，先看获选定的有木有子文件夹
            ShareFolder parentShareFolder = parentNode.Tag as ShareFolder;

            // Pre-scan: stop early unless some folder is a direct child of this parent. A folder
            // with an empty ShareFolderId also lets the method continue; if no child matches, the
            // loop below adds nothing.
            bool haveShareFolder = false;
            foreach (ShareFolder folder in shareFolders)
            {
                if (folder.ParentId == parentShareFolder.ShareFolderId || folder.ShareFolderId == Guid.Empty)
                {
                    haveShareFolder = true;
                    break;
                }
            }
            if (!haveShareFolder)
            {
                return;
            }

            foreach (ShareFolder shareFolder in shareFolders)
            {
                if (shareFolder.ParentId == parentShareFolder.ShareFolderId)
                {
                    // Built without children; its subfolders are added by the recursive call once
                    // it is attached.
                    TreeNode childNode = CreateNode(shareFolder, false);
                    if (treeStatues == TreeStatus.OnlyFolders)
                        childNode.ContextMenuStrip = null;
                    // Ordering looks only at the current last child. If that child's Order is
                    // larger than the new folder's, the last child is removed and re-added after
                    // the new one, which moves the new node up one place. Example: children
                    // ordered 1, 5 and a new folder with Order 3 give 1, 3, 5. A new folder with
                    // Order 0 gives 1, 0, 5, so the result is fully ordered only when the list
                    // arrives sorted by Order or close to it.
                    if (parentNode.Nodes.Count > 0)
                    {
                        int i = parentNode.Nodes.Count - 1;
                        TreeNode upNode = parentNode.Nodes[i];
                        if (upNode != null)
                        {
                            // The last child's Tag is read as a ShareFolder, so nodes under a
                            // share-folder parent are expected to carry one.
                            ShareFolder upShareFolder = upNode.Tag as ShareFolder;

                            // This is the same swap-or-append logic as the branches below, run on
                            // the UI thread. Invoke waits for it to finish, so the recursive call
                            // sees the child already attached.
                            if (this.Created && this.InvokeRequired)
                            {
                                base.Invoke((MethodInvoker)(() =>
                                {
                                    if (upShareFolder.Order > shareFolder.Order)
                                    {
                                        parentNode.Nodes.Remove(upNode);
                                        parentNode.Nodes.Add(childNode);
                                        parentNode.Nodes.Add(upNode);
                                        return;
                                    }
                                    parentNode.Nodes.Add(childNode);
                                }));
                            }
                            else if (upShareFolder.Order > shareFolder.Order)
                            {
                                parentNode.Nodes.Remove(upNode);
                                parentNode.Nodes.Add(childNode);
                                parentNode.Nodes.Add(upNode);
                            }
                            else
                            {
                                parentNode.Nodes.Add(childNode);
                            }
                        }
                    }
                    else if (this.Created && this.InvokeRequired)
                    {
                        base.Invoke((MethodInvoker)(() => parentNode.Nodes.Add(childNode)));
                    }
                    else
                    {
                        parentNode.Nodes.Add(childNode);
                    }
                    // Loads the child's own subfolders now that the child node is in the tree.
                    Load_Tree_ShareFolders(shareFolders, childNode, treeStatues);////////////////递归调用
                }
            }
        }

        /// <summary>
        /// 加载穿透条码
        /// </summary>
        public void Load_BibTag()
        {
            // Tag nodes go under the fixed root node keyed TagNode, in the order the business
            // layer returns the tags.
            TreeNode bibTag = this.Navigate.Nodes["TagNode"];
            List<BibTag> bibTags = BuinessSpace.BLLBibTag.GetAllBibTags();

            foreach (BibTag tag in bibTags)
            {
                // Each tag is sent to the UI thread separately, so a call from a worker thread
                // makes one blocking Invoke per tag.
                if (this.Created && this.InvokeRequired)
                {
                    //此处处理是因为在异步加载方法中调用了被托控件，所以抛出异常  
                    base.Invoke((MethodInvoker)(() => bibTag.Nodes.Add(CreateNode(tag, false))));
                }
                else
                {
                    bibTag.Nodes.Add(CreateNode(tag, false));
                }
            }
        }

        #region TreeView

        /// <summary>
        /// Event entry point; the selection logic sits in AfterSelected so it can also be called
        /// directly with any node.
        /// </summary>
        public void Navigate_AfterSelect(object sender, TreeViewEventArgs e)
        {
            AfterSelected(e.Node);
        }

        /// <summary>
        /// 选中节点处理
        /// </summary>
        /// <param name="selectedNode"></param>
        public void AfterSelected(TreeNode selectedNode)
        {
            // IsRefush works as a switch: while it is false, a selection neither updates
            // CurrentNode nor notifies the application.
            if (!IsRefush)//增加刷新开关
            {
                return;
            }
            try
            {
                // Recorded before the mapping below, so CurrentNode follows the selection even if
                // the notification fails.
                CurrentNode = selectedNode;
                object obj = null;
                // Maps the node's Name to the object the application uses to pick what to show.
                // Personal and share folder nodes pass their Tag, tag nodes pass the tag object,
                // and fixed category nodes pass a TreeViewIndex value. A null node, or a name not
                // listed, leaves obj null, and null is still sent.
                if (selectedNode != null)
                {
                    switch (selectedNode.Name)
                    {
                        // For the personal library root, a new unsaved Folder is passed instead of
                        // the node's Tag.
                        case "NodeBibliography":
                            obj = new Folder();
                            break;
                        case "BibliographyFolderNode":
                            obj = selectedNode.Tag as Folder;
                            break;
                        case "FastClassificationNode":
                        case "ShareFastclassificationNode":
                            obj = TreeViewIndex.FastClassification;
                            break;
                        // NodeNewBibliographies and RecentNode both map to LatestTen, so they
                        // select the same list.
                        case "NodeNewBibliographies":
                            obj = TreeViewIndex.LatestTen;
                            break;
                        case "RecentNode":
                            obj = TreeViewIndex.LatestTen;
                            break;
                        case "LastWeekNode":
                            obj = TreeViewIndex.LatestWeek;
                            break;
                        case "LastMonthNode":
                            obj = TreeViewIndex.LatestMonth;
                            break;
                        case "NoteBibliographyStart":
                            obj = TreeViewIndex.GreatWorthBib;
                            break;
                        case "NoTagNode":
                            obj = TreeViewIndex.NoTag;
                            break;
                        case "RecentlyReadNode":
                            obj = TreeViewIndex.LatestRead;
                            break;
                        case "SampleNode":
                            obj = TreeViewIndex.SampleBib;
                            break;
                        case "SharedDocumentsNode":
                            obj = TreeViewIndex.ShareBib;
                            break;
                        case "FromSharingNode":
                            obj = TreeViewIndex.OriginateShare;
                            break;
                        case "NodeRecyle":
                            obj = TreeViewIndex.Recycle;
                            break;
                        case "NodeShareByNew":
                            obj = TreeViewIndex.ShareByNew;
                            break;
                        case "NodeShareByOwn":
                            obj = TreeViewIndex.ShareByOwn;
                            break;
                        case "NodeShareByOther":
                            obj = TreeViewIndex.ShareByOther;
                            break;
                        case "NodeShareSystemInformation":
                            obj = TreeViewIndex.ShareSystemInformation;
                            break;

                        // For the shared library root, a new unsaved ShareFolder is passed,
                        // matching how the personal root is handled.
                        case "NodeShareBibliography":
                            obj = new ShareFolder();
                            break;
                        case "NodeEvleVoShare":
                            obj = TreeViewIndex.TermWork;
                            break;
                        case "ShareBibliographyFolderNode":
                            obj = selectedNode.Tag as ShareFolder;
                            break;
                        case "TagChildNode":
                            obj = selectedNode.Tag;
                            break;
                        case "NoReadNode":
                            obj = TreeViewIndex.NoReadLiterature;
                            break;
                        case "AuditingNode":
                            obj = TreeViewIndex.AuditingLiterature;
                            break;
                        case "HaveNoteNode":
                            obj = TreeViewIndex.NoteLiterature;
                            break;
                        case "OwnerLiteratureNode":
                            obj = TreeViewIndex.OwnerLiterature;
                            break;
                        //共享文献库
                        case "ShareRecentNode":
                            obj = TreeViewIndex.ShareLatestTen;
                            break;
                        case "ShareLastWeekNode":
                            obj = TreeViewIndex.ShareLatestWeek;
                            break;
                        case "ShareLastMonthNode":
                            obj = TreeViewIndex.ShareLatestMonth;
                            break;
                    }
                }
                // Once the control exists, the notification goes through Invoke, which runs it on
                // the UI thread and waits for it. Before the handle exists Invoke cannot be used,
                // so the call is made in place.
                if (this.Created)
                {
                    //此处处理是因为在异步加载方法中调用了被托控件，所以抛出异常  
                    base.Invoke((MethodInvoker)(() =>
                    {
                        EvleVoApplication.Application.OnCurrentNodeChange(obj);
                    }));
                }
                else
                {
                    EvleVoApplication.Application.OnCurrentNodeChange(obj);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 编辑标签之前
        /// </summary>
        /// <param name="e"></param>
        public void Navigate_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Writes the pending FolderOperation to the console as a trace only.
            System.Console.WriteLine("编辑共享文件夹{0}", FolderOperation.ToString());
            // Only folder nodes may be renamed. The personal and shared library roots, and any
            // node whose Tag is neither a Folder nor a ShareFolder, have the edit cancelled.
            if (e.Node.Tag is Folder)
            {
                if (e.Node.Name == "NodeBibliography")     //文献库根节点、
                {
                    e.CancelEdit = true;
                }
            }
            else if (e.Node.Tag is ShareFolder)
            {
                if (e.Node.Name == "NodeShareBibliography")     //共享文献库节点
                {
                    e.CancelEdit = true;
                }
            }
            else
            {
                e.CancelEdit = true;
            }
            // An edit started without CreateFolder, such as by F2 or Enter, arrives with Empty.
            // Switching it to Rename lets Navigate_AfterLabelEdit save the new name. This runs
            // even when the edit was cancelled above, so Rename stays set afterwards.
            if (FolderOperation == FolderOperation.Empty)
            {
                //加上这一句，防止通过回车进入编辑模式的时候，不能修改名字
                FolderOperation = FolderOperation.Rename;
            }
        }

        /// <summary>
        /// 编辑标签之后
        /// </summary>
        /// <param name="e"></param>
        /// 
        public void Navigate_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Personal folder branch: the edit becomes a create or an update through BLLFolder,
            // chosen by FolderOperation.
            if (e.Node.Tag is Folder)//个人文件夹
            {
                Folder folder = e.Node.Tag as Folder;
                try
                {
                    TreeNode parentNode = e.Node.Parent;
                    // Top-level nodes are library roots, which are never saved as folders.
                    if (parentNode == null)
                        return;
                    // parentFolder is null when the parent node's Tag is not a Folder; the
                    // business calls below then receive null or Guid.Empty as the parent.
                    Folder parentFolder = parentNode.Tag as Folder;
                    // e.Label is null when the text was not changed and blank when the user
                    // cleared it. If the node text is also empty, a new folder was left unnamed.
                    // Under Insert it gets a default name generated by the business layer for its
                    // parent (Guid.Empty at the top) and is saved; under Rename the edit is
                    // cancelled.
                    if (e.Label == null || e.Label.Trim() == string.Empty)
                    {
                        if (e.Node.Text == null || e.Node.Text == string.Empty)
                        {
                            if (FolderOperation == FolderOperation.Insert)
                            {
                                if (parentFolder != null)
                                {
                                    e.Node.Text = BLLFolder.CreatFolderName("新建文件夹", parentFolder.FolderId);
                                }
                                else
                                {
                                    e.Node.Text = BLLFolder.CreatFolderName("新建文件夹", Guid.Empty);
                                }
                                folder.Name = e.Node.Text;
                                try
                                {
                                    BLLFolder.CreatFolder(folder, e.Node.Index, parentFolder);
                                }
                                catch (CreateException)
                                {
                                    // The folder quota was reached; the message shows the edition
                                    // name and folder limit from Configuration.Popedom.
                                    MessageBox.Show("您采用的EvleVo版本为" + Configuration.Popedom.VersionName + ",只能添加" + Configuration.Popedom.FolderNumber + "个文件夹,如需提升权限,请访问：http://www.reference-manager.example。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                // Set back to Empty after the attempt whether or not the create
                                // succeeded.
                                FolderOperation = FolderOperation.Empty;
                            }
                            else if (FolderOperation == FolderOperation.Rename)
                            {
                                e.CancelEdit = true;
                            }
                            return;
                        }
                    }
                    // Insert: the typed label becomes the name. An unchanged or blank label falls
                    // back to the node text, which CreateFolder set to a generated name, and
                    // cancels the edit so the node keeps that text.
                    if (FolderOperation == FolderOperation.Insert)
                    {
                        string sName = e.Label;
                        if ((sName == null) || (sName.Trim() == string.Empty))
                        {
                            sName = e.Node.Text;
                            if (string.IsNullOrEmpty(e.Node.Text.Trim()))
                            {
                                MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            e.CancelEdit = true;
                        }
                        folder.Name = sName;
                        try
                        {
                            // Saves the folder at the node's index among its siblings, under
                            // parentFolder.
                            BLLFolder.CreatFolder(folder, e.Node.Index, parentFolder);
                            FolderOperation = EvleVo.KMS.Clients.UI.Controls.FolderOperation.Empty;
                        }
                        catch (RepeatFolderNameException)
                        {
                            // Duplicate name among siblings: the typed label is dropped and the
                            // folder is saved under the node's current text, so a folder is still
                            // created.
                            MessageBox.Show("同级文件夹中不能有同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.CancelEdit = true;
                            folder.Name = e.Node.Text;
                            BLLFolder.CreatFolder(folder, e.Node.Index, parentFolder);
                            FolderOperation = FolderOperation.Empty;
                        }
                        catch (CreateException)
                        {
                            // Quota reached on a named create; same message as the unnamed case.
                            MessageBox.Show("您采用的EvleVo版本为" + Configuration.Popedom.VersionName + ",只能添加" + Configuration.Popedom.FolderNumber + "个文件夹,如需提升权限,请访问：http://www.reference-manager.example。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else if (FolderOperation == FolderOperation.Rename)
                    {
                        // Rename: a non-blank label is written to the folder and saved. On a
                        // duplicate name, the old name is restored on the object and the edit is
                        // cancelled, so the node text reverts as well.
                        if (e.Label != null && e.Label.Trim() != string.Empty)
                        {
                            string sOldName = folder.Name;
                            folder.Name = e.Label;
                            try
                            {
                                BLLFolder.UpdateFolder(folder);
                            }
                            catch (RepeatFolderNameException)
                            {
                                MessageBox.Show("同级文件夹中不能有同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                folder.Name = sOldName;
                                e.CancelEdit = true;
                            }
                        }
                        else if (e.Label == null || e.Label.Trim() == string.Empty)
                        {
                            if (e.Node.Text == null || e.Node.Text.Trim() == string.Empty)
                            {
                                MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            e.CancelEdit = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure is logged instead of leaving the event handler. CancelEdit
                    // is then not set, so the typed label stays on the node.
                    EventLogProcess.Write(ex);
                }
            }
            else if (e.Node.Tag is ShareFolder)//共享文件夹
            {
                // isCreate records that a new share folder was saved during this edit, on either
                // create path.
                bool isCreate = false;
                ShareFolder shareFolder = e.Node.Tag as ShareFolder;

                // Only the user who created a share folder may rename it; for anyone else the edit
                // is cancelled before any request is made.
                if (shareFolder.UserId != Configuration.UserContext.Current.UserId)
                {
                    e.CancelEdit = true;
                    MessageBox.Show("只有创建者可以修改文件夹名称。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                try
                {
                    TreeNode parentNode = e.Node.Parent;
                    if (parentNode == null)
                        return;
                    ShareFolder parentShareFolder = parentNode.Tag as ShareFolder;
                    // Same unnamed-new-folder case as the personal branch, except that the share
                    // layer returns a success flag and any exception also counts as failure.
                    if (e.Label == null || e.Label.Trim() == string.Empty)
                    {
                        if (e.Node.Text == null || e.Node.Text == string.Empty)
                        {
                            if (FolderOperation == FolderOperation.Insert)
                            {
                                if (parentShareFolder != null)
                                {
                                    e.Node.Text = BLLShareFolder.CreatFolderName(parentShareFolder.ShareFolderId);
                                }
                                else
                                {
                                    e.Node.Text = BLLShareFolder.CreatFolderName(Guid.Empty);
                                }
                                shareFolder.ShareFolderName = e.Node.Text;
                                bool createSuccessful = true;//创建成功
                                try
                                {
                                    createSuccessful = BLLShareFolder.CreatShareFolder(shareFolder, e.Node.Index, parentShareFolder);
                                }
                                catch
                                {
                                    createSuccessful = false;
                                }
                                // On failure the unsaved node is removed from the tree and a
                                // server-error dialog is shown over the main form.
                                if (!createSuccessful)
                                {
                                    Navigate.Nodes.Remove(e.Node);
                                    new ServerErrorInformation().ShowDialog(EvleVoApplication.Application.EvleVoMainForm);
                                    return;
                                }
                                FolderOperation = FolderOperation.Empty;
                                // After this, FolderOperation is Empty, so the Insert block below
                                // is skipped for this edit.
                                isCreate = true;
                            }
                            else if (FolderOperation == FolderOperation.Rename)
                            {
                                e.CancelEdit = true;
                                return;
                            }
                        }
                    }
                    // Insert with a label: same fallback to the node text, and the same cancel, as
                    // the personal branch.
                    if (FolderOperation == FolderOperation.Insert)
                    {
                        string sName = e.Label;
                        if ((sName == null) || (sName.Trim() == string.Empty))
                        {
                            sName = e.Node.Text;
                            if (string.IsNullOrEmpty(e.Node.Text.Trim()))
                            {
                                MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            e.CancelEdit = true;
                        }
                        shareFolder.ShareFolderName = sName;
                        try
                        {
                            bool createSuccessful = true;//创建成功
                            // Duplicate-name errors are rethrown to the outer catch, which handles
                            // them separately; every other exception becomes a failed create.
                            try
                            {
                                createSuccessful = BLLShareFolder.CreatShareFolder(shareFolder, e.Node.Index, parentShareFolder);
                            }
                            catch (RepeatFolderNameException)
                            {
                                throw;
                            }
                            catch
                            {
                                createSuccessful = false;
                            }
                            if (!createSuccessful)
                            {
                                Navigate.Nodes.Remove(e.Node);
                                new ServerErrorInformation().ShowDialog(EvleVoApplication.Application.EvleVoMainForm);
                                return;
                            }
                            FolderOperation = FolderOperation.Empty;
                        }
                        catch (RepeatFolderNameException)
                        {
                            // Duplicate name: the folder is saved again under the node's current
                            // text. If that also fails, the node is removed as in the other
                            // failure paths.
                            MessageBox.Show("同级文件夹中不能有同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.CancelEdit = true;
                            shareFolder.ShareFolderName = e.Node.Text;
                            bool createSuccessful = true;//创建成功
                            try
                            {
                                createSuccessful = BLLShareFolder.CreatShareFolder(shareFolder, e.Node.Index, parentShareFolder);
                            }
                            catch
                            {
                                createSuccessful = false;
                            }
                            if (!createSuccessful)
                            {
                                Navigate.Nodes.Remove(e.Node);
                                new ServerErrorInformation().ShowDialog(EvleVoApplication.Application.EvleVoMainForm);
                                return;
                            }
                            FolderOperation = FolderOperation.Empty;
                        }
                        // Reached once either create path has succeeded.
                        isCreate = true;
                    }
                    else if (FolderOperation == FolderOperation.Rename)
                    {
                        // A failed update, whether a false result or an exception other than a
                        // duplicate name, cancels the edit and shows the server-error dialog.
                        // After a duplicate name, updateSuccessful stays true, so only the
                        // duplicate message appears.
                        if (e.Label != null && e.Label.Trim() != string.Empty)
                        {
                            string sOldName = shareFolder.ShareFolderName;
                            shareFolder.ShareFolderName = e.Label;
                            bool updateSuccessful = true;//更新成功
                            try
                            {
                                updateSuccessful = BLLShareFolder.UpdateFolder(shareFolder);
                            }
                            catch (RepeatFolderNameException)
                            {
                                MessageBox.Show("同级文件夹中不能有同名文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                shareFolder.ShareFolderName = sOldName;
                                e.CancelEdit = true;
                            }
                            catch
                            {
                                updateSuccessful = false;
                            }
                            if (!updateSuccessful)
                            {
                                e.CancelEdit = true;
                                new ServerErrorInformation().ShowDialog(EvleVoApplication.Application.EvleVoMainForm);
                                return;
                            }
                        }
                        else if (e.Label == null || e.Label.Trim() == string.Empty)
                        {
                            if (e.Node.Text == null || e.Node.Text.Trim() == string.Empty)
                            {
                                MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            e.CancelEdit = true;
                        }
                    }
                    if (isCreate && (e.Node.Tag as ShareFolder).ParentId == Guid.Empty)
                    {
                        ThreadPool.QueueUserWorkItem(delegate
                        {
                            try
                            {
                            }
                            catch
                            {
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Other failures are logged; the handler does not rethrow.
                    EventLogProcess.Write(ex);
                }
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the selected node: Delete removes a folder and F2 starts a
        /// rename.
        /// </summary>
        private void Navigate_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode currentNode = Navigate.SelectedNode;
            if (currentNode == null)
            {
                return;
            }
            // Root and fixed category nodes ignore these keys, so they cannot be deleted or
            // renamed from the keyboard.
            if (currentNode.Name == "NodeBibliography" || currentNode.Name=="FastClassificationNode" ||currentNode.Name == "NodeNewBibliographies"
                || currentNode.Name == "RecentNode" || currentNode.Name=="LastWeekNode" || currentNode.Name=="LastMonthNode" 
                || currentNode.Name == "NoteBibliographyStart" || currentNode.Name=="NoTagNode" || currentNode.Name=="RecentlyReadNode"
                ||currentNode.Name=="SharePropertyNode" || currentNode.Name=="SharedDocumentsNode" || currentNode.Name=="FromSharingNode"
                ||currentNode.Name=="NodeRecyle " || currentNode.Name=="NodeShareByNew" || currentNode.Name=="NodeShareByNew" 
                ||currentNode.Name=="NodeShareByOwn" || currentNode.Name=="NodeShareByOther" || currentNode.Name=="NodeShareSystemInformation"
                ||currentNode.Name=="NodeShareBibliography"|| currentNode.Name=="NodeEvleVoShare")
            {
                return;
            }
            //删除文件夹
            if (e.KeyCode == Keys.Delete)
            {
                // Both the personal-folder and the share-folder delete handlers are called for the
                // same key press, with the key event passed as their EventArgs.
                DeleteFolderMenuItem_Click(sender, e);
                ContextMenuSFDeleteF_Click(sender, e);
            }
            if (e.KeyCode == Keys.Control)
            {

                return;
            }
            if (e.KeyCode == Keys.F2)
            {
                // BeginEdit only works with LabelEdit turned on. Navigate_BeforeLabelEdit then
                // turns an Empty operation into Rename.
                Navigate.LabelEdit = true;
                Navigate.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// A right-click selects the node under the pointer, so the context menu and AfterSelect
        /// act on that node; a right-click on empty space does nothing. A click with any button on
        /// the share system-information node opens its shared dialog, unless the dialog is already
        /// visible.
        /// </summary>
        private void Navigate_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode clickNode = Navigate.GetNodeAt(new Point(e.Location.X, e.Location.Y));
            if (e.Button == MouseButtons.Right)
            {
                if (clickNode == null)
                {
                    return;
                }
                Navigate.SelectedNode = clickNode;
            }
            if (clickNode != null && clickNode.Name == "NodeShareSystemInformation" && InviteSystemInformation.CurrentInstance.Visible == false)
            {
                // ShowDialog is modal, so this handler waits until the dialog closes.
                InviteSystemInformation.CurrentInstance.ShowDialog();

            }

        }

        /// <summary>
        /// 双击节点时激活对应的文档窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Navigate_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Window nodes store a window handle as a decimal string in DocumentIntPtr. A
            // minimized window is restored without being activated and then brought to the front.
            // Text that does not parse, or any failing call, is swallowed by the empty catch.
            if (e.Node.Tag is DocumentStyle)
            {
                try
                {
                    IntPtr hWnd = new IntPtr(int.Parse((e.Node.Tag as DocumentStyle).DocumentIntPtr));
                    if (Win32APIs.IsIconic(hWnd) != IntPtr.Zero)
                    {
                        Win32APIs.ShowWindow(hWnd, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                    }
                    Win32APIs.SetForegroundWindow(hWnd);
                }
                catch { }
            }
        }

        #endregion TreeView

        #region IsProhibition

        /// <summary>
        /// 是否是第一个节点
        /// </summary>
        public bool IsTop
        {
            // True when the selected node is first among its siblings at any level, including the
            // first root node.
            get
            {
                TreeNode currentNode = Navigate.SelectedNode;
                if (currentNode == null)
                {
                    return false;
                }
                if (currentNode.Index == 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 此节点是否有值子节点
        /// </summary>
        public bool IsHaveChildren
        {
            // True when the selected node has at least one child node; false with nothing
            // selected.
            get
            {
                TreeNode currentNode = Navigate.SelectedNode;
                if (currentNode == null)
                {
                    return false;
                }
                if (currentNode.Nodes.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 是否可让导出
        /// </summary>
        public bool IsExport
        {
            // Export needs a selected node and at least one bibliography either selected or
            // displayed in the list; a null list counts as empty.
            get
            {
                TreeNode currentNode = Navigate.SelectedNode;
                if (currentNode == null)
                {
                    return false;
                }
                List<Bibliography> bibs = EvleVoApplication.Application.SelectedBibliographies;
                List<Bibliography> allBibs = EvleVoApplication.Application.GetdisplayAllBibliographies;
                if ((bibs != null && bibs.Count > 0) || (allBibs != null && allBibs.Count > 0))
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary >
        /// 确定能否向左节点移
        /// </summary>
        /// 
        public bool CanLeftMove
        {
            // Allowed only for a personal folder node at least two levels below the library root
            // node. Example: with root > A > B, selecting B gives true. Selecting A gives false,
            // because A's parent is the root.
            get
            {
                TreeNode currentNode = Navigate.SelectedNode;
                if (currentNode == null)
                {
                    return false;
                }
                if (currentNode.Name != "BibliographyFolderNode")
                {
                    return false;
                }
                TreeNode bibliographyNode = Navigate.Nodes["NodeBibliography"];
                TreeNode pNode = currentNode.Parent;
                if (pNode == null)
                {
                    return false;
                }
                if (pNode == bibliographyNode)
                {
                    return false;
                }
                pNode = pNode.Parent;
                if (pNode == null)
                {
                    return false;
                }
                if (pNode != bibliographyNode)
                {
                    return true;
                }
                return true;
            }
        }
        /// <summary>
        /// 是否是第一个"文献夹“节点
        /// </summary>
        public bool IsBTop
        {
            // True only when the personal library root node itself is selected.
            get
            {
                TreeNode nowNode = Navigate.SelectedNode;
                TreeNode tNode = Navigate.Nodes["NodeBibliography"];
                if (nowNode == null)
                {
                    return false;
                }
                if (nowNode == tNode)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 是否是最后一个节点
        /// </summary>
        public bool IsFoot
        {
            // True when the selected node is the last child of its parent. Root-level nodes give
            // false because they have no parent.
            get
            {
                TreeNode currentNode = Navigate.SelectedNode;
                if (currentNode == null)
                {
                    return false;
                }
                TreeNode parentNode = currentNode.Parent;
                if (parentNode == null)
                {
                    return false;
                }
                if (parentNode.Nodes.Count == currentNode.Index - 1)
                {
                    return true;
                }
                if (parentNode.Nodes.Count > 0)
                {
                    if (currentNode == parentNode.LastNode)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }



        /// <summary>
        /// 是否有选中行
        /// </summary>
        public bool IsSelectedRow
        {
            // Reads the application's current row selection; a null list counts as no selection.
            get
            {
                List<Bibliography> bibs = EvleVoApplication.Application.SelectedBibliographies;
                if (bibs != null && bibs.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 数据列表是否有数据
        /// </summary>
        public bool IsDataListView
        {
            // Same test as IsExport but without needing a selected node: true when any
            // bibliography is selected or displayed.
            get
            {
                List<Bibliography> bibs = EvleVoApplication.Application.SelectedBibliographies;
                List<Bibliography> allBibs = EvleVoApplication.Application.GetdisplayAllBibliographies;
                if ((bibs != null && bibs.Count > 0) || (allBibs != null && allBibs.Count > 0))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 是否是共享状态的文件夹
        /// </summary>
        public bool IsShared
        {
            // Returns the Shared flag of the selected personal folder; share-folder nodes and all
            // other nodes give false.
            get
            {
                TreeNode currentNode = Navigate.SelectedNode;
                if (currentNode == null)
                {
                    return false;
                }
                object obj = currentNode.Tag;

                if (obj is Folder)
                {
                    Folder folder = obj as Folder;
                    if (folder != null)
                    {
                        return folder.Shared;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 创建一个文件夹
        /// </summary>
        public Folder CreateFolder()
        {
            // Adds an unsaved personal folder under the selected node and opens its label for
            // editing. It returns null when nothing is selected or the quota is reached. The
            // folder is saved only in Navigate_AfterLabelEdit, which sees FolderOperation as
            // Insert.
            TreeNode currentNode = Navigate.SelectedNode;
            if (currentNode == null)
            {
                return null;
            }
            TreeNode rootNode = Navigate.Nodes["NodeBibliography"];

            // The count includes the new folder, and a FolderNumber of zero or less means no
            // limit. Example: with a limit of 10 and 10 folders, 11 > 10, so the message is shown
            // and null is returned.
            int intFolderNum = BLLFolder.GetFolderCount() + 1;
            int intPopedonNum = Configuration.Popedom.FolderNumber;
            if (intPopedonNum > 0)
            {
                if (intFolderNum > intPopedonNum)
                {
                    MessageBox.Show("您采用的EvleVo版本为" + Configuration.Popedom.VersionName + ",只能添加" + Configuration.Popedom.FolderNumber + "个文件夹,如需提升权限,请访问：http://www.reference-manager.example。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return null;
                }
            }
            Folder folder = new Folder();
            folder.FolderId = Guid.NewGuid();
            object obj = currentNode.Tag;
            Guid parentFolderId = Guid.Empty;
            // Under another folder, the new folder takes that folder's Shared flag and id as its
            // parent. Under the library root, or under a node whose Tag is not a Folder, it is
            // unshared and its parent id is Guid.Empty.
            if (currentNode != rootNode)
            {
                if (obj is Folder)
                {
                    Folder parentFolder = obj as Folder;
                    folder.Shared = parentFolder.Shared;
                    parentFolderId = parentFolder.FolderId;
                }
                else
                {
                    folder.Shared = false;
                }
            }
            else
            {
                folder.Shared = false;
            }
            // The business layer generates the name for that parent from the default new-folder
            // text.
            folder.Name = BLLFolder.CreatFolderName("新建文件夹", parentFolderId);
            TreeNode newNode = CreateNode(folder, false);
            currentNode.Nodes.Add(newNode);
            // Order is the node's index after adding, so the new folder comes last among its
            // siblings.
            folder.Order = newNode.Index;
            folder.ParentId = parentFolderId;
            // Set before BeginEdit so Navigate_BeforeLabelEdit keeps it as Insert instead of
            // switching to Rename.
            FolderOperation = FolderOperation.Insert;
            currentNode.Expand();
            // Selecting the new node raises AfterSelect, so the application is told about the
            // selection change before the edit begins.
            Navigate.SelectedNode = newNode;
            CurrentNode = newNode;
            newNode.BeginEdit();
            return folder;
        }
        #endregion
    }
}
