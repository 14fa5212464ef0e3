/*
 * Builds and keeps current a WinForms tree of the user's teamwork groups under a fixed root named
 * TeamworkNode. Each group node gets fixed category children (share bib, card, file, note and
 * others), and folder subtrees are filled from BuinessSpace queries at load time, then patched by
 * the Synchroniza* methods as updates arrive. A node's Name (a kind prefix, often plus the group
 * id) and its Tag object tell every handler what the node is; selection, clicks and finished edits
 * turn them into GroupShareEnum values sent to OnCrrentGroupNodeChange. Folder menu commands call
 * the server through TeamWorkSynchronization before touching the local store, and the
 * FolderOperation field carries the pending insert or rename from a menu command to
 * AfterLabelEdit. Folders seen by synchronization before they have a node are recorded by parent
 * id (dicCardFolder, dicFileFolder, shareBibFolderList), so later walks from a parent node can
 * attach them.
 */
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Web;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class GroupTree : UserControl
    {
        /// <summary>
        /// Base address read from configuration when the control is built. The card-share handler
        /// appends a page path and query string to it, then points the embedded home browser at the
        /// result.
        /// </summary>
        public string groupUri = Configuration.Application.ServiceUris.GroupUri;
        /// <summary>
        /// 所有的群
        /// </summary>
        private Dictionary<int, GroupInfo> dicGroups = new Dictionary<int, GroupInfo>();
        /// <summary>
        /// 分享题录的文件夹(和作者)
        /// </summary>
        private Dictionary<int, Dictionary<string, ShareBibFolder>> dicBibFolder = new Dictionary<int, Dictionary<string, ShareBibFolder>>();
        /// <summary>
        /// 卡片的文件夹
        /// </summary>
        private Dictionary<int, Dictionary<string, ShareCardFolder>> dicCardFolder = new Dictionary<int, Dictionary<string, ShareCardFolder>>();
        /// <summary>
        /// 文件的文件夹
        /// </summary>
        private Dictionary<int, Dictionary<string, ShareFileFolder>> dicFileFolder = new Dictionary<int, Dictionary<string, ShareFileFolder>>();
        /// <summary>
        /// 共享题录的文件夹和备注
        /// </summary>
        private List<ShareBibFolder> shareBibFolderList = new List<ShareBibFolder>();

        /// <summary>
        /// InintShareBib appends each bib folder it attaches under a found parent node. isTreeNode
        /// searches this list by parent id.
        /// </summary>
        private List<ShareBibFolder> folderList = new List<ShareBibFolder>();

        /// <summary>
        /// Public, so code outside the control can read or set it. ToolStripMenuCreateFolder_Click
        /// sets Insert and ToolStripMenuAgainName_Click sets Rename; BeforeLabelEdit turns Empty
        /// into Rename. AfterLabelEdit reads it to choose between creating a new folder and
        /// renaming an existing one. Only the insert branches that generate a default name reset it
        /// to Empty.
        /// </summary>
        public FolderOperation FolderOperation = FolderOperation.Empty;
        /// <summary>
        /// Holds the arguments of the last AfterSelect. GroupTreeView_MouseClick compares it with
        /// the clicked node to tell whether this click's selection was already reported, and then
        /// clears it.
        /// </summary>
        private TreeViewEventArgs treeEvent;
        /// <summary>
        /// One server client per control, built with the session id current at construction. Folder
        /// create, rename, reorder and delete calls, group renames and manager lookups all use it,
        /// including from thread-pool and worker threads.
        /// </summary>
        TeamWorkSynchronization teamWorkSynchronization = new TeamWorkSynchronization(Configuration.UserContext.SessionId);
        /// <summary>
        /// Shared by LoadGroupShareBibFolder and LoadGroupShareNoteBibFolder. Each overwrites it
        /// with the group's bib folders just before walking them.
        /// </summary>
        List<ShareBibFolder> listFolders;
        /// <summary>
        /// Starts true. LoadAllGroup sets it to false once three or more groups load, and
        /// ExpendNode expands nodes only while it is true.
        /// </summary>
        bool isExpend = true;
        /// <summary>
        /// Records the tree state last passed to LoadAllGroup. The loaders themselves receive the
        /// state as a parameter.
        /// </summary>
        GroupTreeState treeS = GroupTreeState.BibFolder;

        /// <summary>
        /// Builds the designer controls, selects the designer-created root, puts images on the menu
        /// items and hooks the application's mouse messages. Group nodes are added later by
        /// LoadAllGroup, LoadGroup or SynchronizaGroupInfo, not here.
        /// </summary>
        public GroupTree()
        {
            InitializeComponent();
            // The designer gives the root node the Name TeamworkNode. Every lookup in this control
            // starts from it through Nodes["TeamworkNode"], so that Name must not change.
            TreeNode node = GroupTreeView.Nodes["TeamworkNode"];
            if (node != null)
            {
                GroupTreeView.SelectedNode = node;
            }
            BindImg();
            // The application raises this for mouse messages. Returning true from the handler
            // marks a wheel message as handled by this tree.
            EvleVoApplication.Application.MouseMessage += Application_MouseMessage;
        }

        /// <summary>
        /// Forwards wheel scrolling to the tree. Only WM_MOUSEWHEEL counts, only while the control
        /// is visible, and only when the point, treated as screen coordinates, falls inside the
        /// client rectangle converted to screen. The original message number, wParam and lParam are
        /// resent to the tree's window handle and true is returned. Every other message returns
        /// false and is left to other handlers.
        /// </summary>
        private bool Application_MouseMessage(IntPtr handle, MouseMessage message, MouseButton buttons, Point point, System.Windows.Forms.Message m)
        {
            if (message == MouseMessage.WM_MOUSEWHEEL && this.Visible)
            {
                if (this.RectangleToScreen(this.ClientRectangle).Contains(point))
                {
                    Win32APIs.SendMessage(this.GroupTreeView.Handle, (uint)m.Msg, m.WParam, m.LParam);
                    return true;
                }
            }
            return false;
        }

        #region 内部函数
        /// <summary>
        /// Sets the context menu item images from the Resources class at run time. The delete,
        /// rename, visit, message, dismiss and exit items get no image here.
        /// </summary>
        private void BindImg()
        {
            ToolStripMenuShareBib.Image = Resources.Group_ShareBib;
            ToolStripMenuShareFile.Image = Resources.Group_ShareFile;
            ToolStripMenuShareCard.Image = Resources.Group_ShareCard;
            ToolStripMenuCreateFolder.Image = Resources.CreateFolder;
            ToolStripMenuRemoveDown.Image = Resources.arrow_down;
            ToolStripMenuRemoveUp.Image = Resources.arrow_up;
            ToolStripMenuInviteMember.Image = Resources.Group_InviteMember;
            ToolStripMenuUpgradeGroup.Image = Resources.Group_ShengJi;
            ToolStripMenuShareStat.Image = Resources.Group_FenXiangTongJi;
        }

        #endregion

        #region 加载群数据到treeView
        /// <summary>
        /// Reads the full group list from GroupInfoCase and builds one subtree per group through
        /// LoadGroup, then puts the selection back on the root. A null or empty list returns before
        /// anything changes, isExpend included. With three or more groups isExpend becomes false: 2
        /// groups keep auto-expansion, 3 turn it off.
        /// </summary>
        public void LoadAllGroup(GroupTreeState treeState)
        {
            treeS = treeState;
            List<GroupInfo> groupList = GroupInfoCase.GetGroupInfoList();
            if (groupList == null || groupList.Count <= 0)
            { return; }
            if (groupList.Count >= 3)
            {
                isExpend = false;
            }
            foreach (GroupInfo group in groupList)
            {
                LoadGroup(group, treeState);
            }
            {
                // Selection goes back to the root after the group nodes have been added under it.
                TreeNode parentNode = GroupTreeView.Nodes["TeamworkNode"];
                GroupTreeView.SelectedNode = parentNode;
            }
        }

        /// <summary>
        /// Expands node only while isExpend is still true and the node is collapsed. After
        /// LoadAllGroup has seen three or more groups, this does nothing.
        /// </summary>
        public void ExpendNode(TreeNode node)
        {
            if (isExpend && !node.IsExpanded)
            {
                node.Expand();
            }
        }

        /// <summary>
        /// Builds one group's subtree under TeamworkNode. Each node's Name is a prefix plus
        /// GroupIdInt, so group 42 gives group_AllBibNode_42. Other handlers recover the id by
        /// parsing the text after the last underscore, so these prefixes must match AfterSelect,
        /// PossEumn, contextMenuStripFolder_Opening and the create-folder handler. The group node
        /// gets eight children in a fixed order. The folder loaders then fill the bib, file, card
        /// and note nodes, and only afterwards are the fixed recent, own and others nodes appended
        /// after those folders.
        /// </summary>
        public void LoadGroup(GroupInfo group, GroupTreeState treeState)
        {
            if (group == null) { return; }
            TreeNode parentNode = GroupTreeView.Nodes["TeamworkNode"];
            parentNode.ImageKey = "TemaWork";
            parentNode.SelectedImageKey = "TemaWork";
            // CreateNode gives the group node the Name GroupInfoNode, the GroupInfo as Tag and the
            // group context menu. GetNodeByGroupInfo later finds it by that Name and Tag.
            TreeNode groupNode = CreateNode(group);

            // A string argument makes CreateNode return a plain Folder-image node named
            // ParentFolderNode, whose Name is then replaced with the group-suffixed one. The three
            // share category nodes get the folder context menu, so folders can be created at their
            // root.
            TreeNode group_AllBibNode = CreateNode("分享题录");
            group_AllBibNode.Name = "group_AllBibNode_" + group.GroupIdInt;
            group_AllBibNode.ImageKey = "ShareBib";
            group_AllBibNode.SelectedImageKey = "ShareBib";
            group_AllBibNode.ContextMenuStrip = contextMenuStripFolder;
            TreeNode group_AllFileNode = CreateNode("分享文件");
            group_AllFileNode.Name = "group_AllFileNode_" + group.GroupIdInt;
            group_AllFileNode.ImageKey = "ShareFile";
            group_AllFileNode.SelectedImageKey = "ShareFile";
            group_AllFileNode.ContextMenuStrip = contextMenuStripFolder;
            TreeNode group_AllCardNode = CreateNode("分享卡片");
            group_AllCardNode.Name = "group_AllCardNode_" + group.GroupIdInt;
            group_AllCardNode.ImageKey = "ShareCard";
            group_AllCardNode.SelectedImageKey = "ShareCard";
            group_AllCardNode.ContextMenuStrip = contextMenuStripFolder;

            TreeNode group_ForumNode = CreateNode("群论坛");
            group_ForumNode.ImageKey = "GroupBBS";
            group_ForumNode.SelectedImageKey = "GroupBBS";
            group_ForumNode.Name = "group_ForumNode_" + group.GroupIdInt;
            TreeNode group_MemberNode = CreateNode("群成员");
            group_MemberNode.ImageKey = "GroupMember";
            group_MemberNode.SelectedImageKey = "GroupMember";
            group_MemberNode.Name = "group_MemberNode_" + group.GroupIdInt;
            TreeNode group_ShareStatNode = CreateNode("分享统计");
            group_ShareStatNode.ImageKey = "ShareCount";
            group_ShareStatNode.SelectedImageKey = "ShareCount";
            group_ShareStatNode.Name = "group_ShareStatNode_" + group.GroupIdInt;
            TreeNode group_CallingCardNode = CreateNode("我的群名片");
            group_CallingCardNode.ImageKey = "GroupCard";
            group_CallingCardNode.SelectedImageKey = "GroupCard";
            group_CallingCardNode.Name = "group_CallingCardNode_" + group.GroupIdInt;
            TreeNode group_ManageNode = CreateNode("群管理");
            group_ManageNode.ImageKey = "GroupManage";
            group_ManageNode.SelectedImageKey = "GroupManage";
            group_ManageNode.Name = "group_ManageNode_" + group.GroupIdInt;

            //创建最近分享的节点数据
            TreeNode group_RecentShareNode = CreateNode("最新分享");
            group_RecentShareNode.ImageKey = "BigIndex";
            group_RecentShareNode.SelectedImageKey = "BigIndex";

            group_RecentShareNode.Name = "group_RecentShareNode_" + group.GroupIdInt;

            // These three period nodes become children of the recent-share template. Because that
            // template is cloned once per category, every category gets its own copy of the period
            // nodes with identical Names.
            TreeNode group_LastTenNode = CreateNode("最近10篇");
            group_LastTenNode.ImageKey = "Index";
            group_LastTenNode.SelectedImageKey = "Index";
            group_LastTenNode.Name = "group_LastTenNode_" + group.GroupIdInt;
            TreeNode group_LastWeekNode = CreateNode("最近一周");
            group_LastWeekNode.ImageKey = "Index";
            group_LastWeekNode.SelectedImageKey = "Index";
            group_LastWeekNode.Name = "group_LastWeekNode_" + group.GroupIdInt;
            TreeNode group_LastMonthNode = CreateNode("最近一个月");
            group_LastMonthNode.ImageKey = "Index";
            group_LastMonthNode.SelectedImageKey = "Index";
            group_LastMonthNode.Name = "group_LastMonthNode_" + group.GroupIdInt;

            TreeNode group_TheirShareNode = CreateNode("自己分享");
            group_TheirShareNode.ImageKey = "BigIndex";
            group_TheirShareNode.SelectedImageKey = "BigIndex";
            group_TheirShareNode.Name = "group_TheirShareNode_" + group.GroupIdInt;
            TreeNode group_otherShare = CreateNode("别人分享");
            group_otherShare.ImageKey = "BigIndex";
            group_otherShare.SelectedImageKey = "BigIndex";
            group_otherShare.Name = "group_otherShare_" + group.GroupIdInt;

            TreeNode group_TopBibliography = CreateNode("精华题录");
            group_TopBibliography.ImageKey = "BigIndex";
            group_TopBibliography.SelectedImageKey = "BigIndex";
            group_TopBibliography.Name = "group_TopBibliography_" + group.GroupIdInt;

            TreeNode group_HotBibliographyNote = CreateNode("精华笔记");
            group_HotBibliographyNote.ImageKey = "BigIndex";
            group_HotBibliographyNote.SelectedImageKey = "BigIndex";
            group_HotBibliographyNote.Name = "group_HotBibliographyNote_" + group.GroupIdInt;

            TreeNode group_TopFile = CreateNode("精华文件");
            group_TopFile.ImageKey = "BigIndex";
            group_TopFile.SelectedImageKey = "BigIndex";
            group_TopFile.Name = "group_TopFile_" + group.GroupIdInt;

            TreeNode group_TopKnowledgeCard = CreateNode("精华卡片");
            group_TopKnowledgeCard.ImageKey = "BigIndex";
            group_TopKnowledgeCard.SelectedImageKey = "BigIndex";
            group_TopKnowledgeCard.Name = "group_TopKnowledgeCard_" + group.GroupIdInt;

            TreeNode group_BibNote = CreateNode("分享笔记");
            group_BibNote.ImageKey = "BibNote";
            group_BibNote.SelectedImageKey = "BibNote";
            group_BibNote.Name = "group_BibNote_" + group.GroupIdInt;

            //创建卡片格式节点数据
            TreeNode group_CardStyle = CreateNode("卡片格式");
            group_CardStyle.SelectedImageKey = "BigIndex";
            group_CardStyle.ImageKey = "BigIndex";
            group_CardStyle.Name = "group_CardStyle_" + group.GroupIdInt;

            TreeNode group_CardImg = CreateNode("图片");
            group_CardImg.ImageKey = "CardImg";
            group_CardImg.SelectedImageKey = "CardImg";
            group_CardImg.Name = "group_CardImg_" + group.GroupIdInt;

            TreeNode group_CardWeb = CreateNode("网页");
            group_CardWeb.ImageKey = "CardWeb";
            group_CardWeb.SelectedImageKey = "CardWeb";
            group_CardWeb.Name = "group_CardWeb_" + group.GroupIdInt;

            TreeNode group_CardOther = CreateNode("其他");
            group_CardOther.ImageKey = "CardOther";
            group_CardOther.SelectedImageKey = "CardOther";
            group_CardOther.Name = "group_CardOther_" + group.GroupIdInt;

            // Templates are filled before any cloning. TreeNode.Clone copies child nodes, so each
            // category's recent-share copy carries the three period nodes.
            group_RecentShareNode.Nodes.Add(group_LastTenNode);
            group_RecentShareNode.Nodes.Add(group_LastWeekNode);
            group_RecentShareNode.Nodes.Add(group_LastMonthNode);

            // The card-format node with its web, image and other children is added only under the
            // card category, as the original rather than a clone.
            group_CardStyle.Nodes.Add(group_CardWeb);
            group_CardStyle.Nodes.Add(group_CardImg);
            group_CardStyle.Nodes.Add(group_CardOther);

            // Child order under a group is bib, card, file, note, member, stat, calling card,
            // manage. The selection handlers go by Name, not by index.
            groupNode.Nodes.Add(group_AllBibNode);
            groupNode.Nodes.Add(group_AllCardNode);
            groupNode.Nodes.Add(group_AllFileNode);
            groupNode.Nodes.Add(group_BibNote);
            groupNode.Nodes.Add(group_MemberNode);
            groupNode.Nodes.Add(group_ShareStatNode);
            groupNode.Nodes.Add(group_CallingCardNode);
            groupNode.Nodes.Add(group_ManageNode);
            // Created is false until the control's handle exists, so before that the tree is
            // changed directly on the calling thread. After creation, a caller on another thread
            // goes through Invoke, which runs the block on the UI thread and waits for it to
            // finish.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    parentNode.Nodes.Add(groupNode);
                    parentNode.Expand();
                    // Each loader first tags its category node with a root folder object of id 0,
                    // so the recursive walk starts with folders whose parent id is 0. The note
                    // node is filled from the same bib folder list, so share notes show the same
                    // folder hierarchy as share bibliographies.
                    LoadGroupShareBibFolder(group, group_AllBibNode, treeState);
                    LoadGroupShareFileFolder(group, group_AllFileNode, treeState);
                    LoadGroupShareCardFoler(group, group_AllCardNode, treeState);
                    LoadGroupShareNoteBibFolder(group, group_BibNote, treeState,group_AllBibNode);
                });
            }
            else
            {
                // Same sequence as the marshalled block above, used on the UI thread or before the
                // handle exists.
                parentNode.Nodes.Add(groupNode);
                parentNode.Expand();
                LoadGroupShareBibFolder(group, group_AllBibNode, treeState);
                LoadGroupShareFileFolder(group, group_AllFileNode, treeState);
                LoadGroupShareCardFoler(group, group_AllCardNode, treeState);
                LoadGroupShareNoteBibFolder(group, group_BibNote, treeState,group_AllBibNode);
            }

            // The fixed nodes are appended after the folders, so folders always come first under a
            // category. getTreeIndex relies on this to insert new folders just ahead of the fixed
            // nodes. Each category gets its own clones because a TreeNode can belong to only one
            // parent.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    group_AllBibNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                    group_AllBibNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                    group_AllBibNode.Nodes.Add(group_otherShare.Clone() as TreeNode);

                });
            }
            else
            {
                group_AllBibNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                group_AllBibNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                group_AllBibNode.Nodes.Add(group_otherShare.Clone() as TreeNode);

            }

            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    group_AllCardNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                    // Only the card category gets the card-format node, placed between its recent
                    // and own-share nodes.
                    group_AllCardNode.Nodes.Add(group_CardStyle);
                    group_AllCardNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                    group_AllCardNode.Nodes.Add(group_otherShare.Clone() as TreeNode);

                });
            }
            else
            {
                group_AllCardNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                group_AllCardNode.Nodes.Add(group_CardStyle);
                group_AllCardNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                group_AllCardNode.Nodes.Add(group_otherShare.Clone() as TreeNode);

            }
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    group_AllFileNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                    group_AllFileNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                    group_AllFileNode.Nodes.Add(group_otherShare.Clone() as TreeNode);
                });
            }
            else
            {
                group_AllFileNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                group_AllFileNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                group_AllFileNode.Nodes.Add(group_otherShare.Clone() as TreeNode);

            }

            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    // The note node gets the same three fixed nodes after its folder copies.
                    // Selection maps them through the group_BibNote_ branches instead of the bib
                    // ones.
                    group_BibNote.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                    group_BibNote.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                    group_BibNote.Nodes.Add(group_otherShare.Clone() as TreeNode);
                });
            }
            else
            {
                group_BibNote.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
                group_BibNote.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
                group_BibNote.Nodes.Add(group_otherShare.Clone() as TreeNode);

            }

        }

        /// <summary>
        /// Fills the share-note node with the group's bib folders. It uses CreateBibNode, so these
        /// copies are named BibNoteFolder and can be told apart from the ShareBibFolderNode copies
        /// under the bib category. A failed query is caught and treated as an empty list, which
        /// leaves the note node with no folders.
        /// </summary>
        private void LoadGroupShareNoteBibFolder(GroupInfo group, TreeNode parentNode, GroupTreeState treeStatus,TreeNode allShareBibFolders)
        {
            parentNode.Tag = new ShareBibFolder { ShareFolderId = 0 };
            try
            {
                // Overwrites the shared listFolders field. Invoke below runs synchronously, so the
                // list still belongs to this group when the walk reads it.
                listFolders = BuinessSpace.BLLShareBibFolder.getFolderByGroupIDOrderSet(group.GroupIdInt);
            }
            catch (Exception)
            {
                listFolders = new List<ShareBibFolder>();
            }
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    Load_Tree_ShareNoteBibFolder(listFolders, parentNode, treeStatus);
                });

            }
            else
            {
                Load_Tree_ShareNoteBibFolder(listFolders, parentNode, treeStatus);

            }
        }

        /// <summary>
        /// Recursive walk. Every folder whose ParentId equals the parent node's folder id, in list
        /// order, gets a BibNoteFolder node that is added and then walked in turn. Example: A (id
        /// 5, parent 0) and B (id 9, parent 5) give note root, then A, then B under A.
        /// </summary>
        private void Load_Tree_ShareNoteBibFolder(List<ShareBibFolder> listShareFolders, TreeNode parentNode, GroupTreeState treeStatus)
        {
            // The non-short-circuit | evaluates both sides. Either a null list or a null node ends
            // the walk.
            if (listShareFolders == null | parentNode == null)
            { return; }

            // The parent node's Tag must be a ShareBibFolder. The loader sets an id-0 root folder
            // on the category node before the first call, and each child node carries its own
            // folder.
            ShareBibFolder parentFolder = parentNode.Tag as ShareBibFolder;
            bool isFolderExist = false;
            // Early exit when no folder names this parent. A folder with id 0 anywhere in the list
            // also lets the second loop run, and that loop then adds nothing if no ParentId
            // matches.
            foreach (ShareBibFolder folder in listShareFolders)
            {
                if (folder.ParentId == parentFolder.ShareFolderId || folder.ShareFolderId == 0)
                {
                    isFolderExist = true;
                    break;
                }
            }
            if (!isFolderExist)
            {
                return;
            }
            foreach (ShareBibFolder folder in listShareFolders)
            {
                if (folder.ParentId == parentFolder.ShareFolderId)
                {
                    TreeNode childNode = CreateBibNode(folder);
                    switch (treeStatus)
                    {
                        // In the OnlyFolder state the new node's context menu is set to null, so
                        // folder commands are not offered for it.
                        case GroupTreeState.OnlyFolder:
                            childNode.ContextMenuStrip = null;
                            break;
                        default:
                            break;
                    }

                    // Inside an already marshalled call InvokeRequired is false and the add is
                    // direct. The Invoke branch only matters if this walk starts on another thread
                    // after the handle exists.
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            parentNode.Nodes.Add(childNode);
                        });
                    }
                    else
                    {
                        parentNode.Nodes.Add(childNode);
                    }

                    // Recursion descends into the node just added, so the whole subtree is built
                    // depth-first before the next sibling.
                    Load_Tree_ShareNoteBibFolder(listShareFolders, childNode, treeStatus);
                }
            }
        }
        /// <summary>
        /// 新增共享笔记
        /// </summary>
        /// <param name="bibFolder"></param>
        /// <returns></returns>
        private TreeNode CreateBibNode(ShareBibFolder bibFolder)
        {

            // Note-side nodes use the same Tag object as the bib-side node for the same folder and
            // always take the Name BibNoteFolder, which GetNodeByShareBib searches for. No context
            // menu is set on them.
            TreeNode tempNode = new TreeNode
            {
                Name = "BibNoteFolder",
                Tag = bibFolder,
                ImageKey = "ShareFolder",
                SelectedImageKey = "ShareFolder",
                Text = bibFolder.ShareFolderName
            };
            return tempNode;
        }

        /// <summary>
        /// Same flow as the note loader, but it builds ShareBibFolderNode nodes through CreateNode.
        /// Those nodes carry the folder context menu, so the share, create, rename, delete and move
        /// commands apply to them.
        /// </summary>
        private void LoadGroupShareBibFolder(GroupInfo group, TreeNode parentNode, GroupTreeState treeStatus)
        {
            parentNode.Tag = new ShareBibFolder { ShareFolderId = 0 };
            try
            {

                // Overwrites the shared listFolders field. A query failure is caught and replaced
                // by an empty list, so the group simply shows no bib folders.
                listFolders = BuinessSpace.BLLShareBibFolder.getFolderByGroupIDOrderSet(group.GroupIdInt);
            }
            catch (Exception)
            {
                listFolders = new List<ShareBibFolder>();
            }
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    Load_Tree_ShareBibFolder(listFolders, parentNode, treeStatus);

                });
            }
            else
            {
                Load_Tree_ShareBibFolder(listFolders, parentNode, treeStatus);
            }

        }

        /// <summary>
        /// Mirror of the note walk. The difference is CreateNode, which names the nodes
        /// ShareBibFolderNode and gives them the folder menu, removed again in the OnlyFolder
        /// state.
        /// </summary>
        private void Load_Tree_ShareBibFolder(List<ShareBibFolder> listShareFolders, TreeNode parentNode, GroupTreeState treeStatus)
        {
            if (listShareFolders == null | parentNode == null)
            { return; }

            ShareBibFolder parentFolder = parentNode.Tag as ShareBibFolder;
            bool isFolderExist = false;
            foreach (ShareBibFolder folder in listShareFolders)
            {
                // Same early-exit test as the note walk: only a folder naming this parent, or a
                // folder with id 0, lets the building loop run.
                if (folder.ParentId == parentFolder.ShareFolderId || folder.ShareFolderId == 0)
                {
                    isFolderExist = true;
                    break;
                }
            }
            if (!isFolderExist)
            {
                return;
            }
            foreach (ShareBibFolder folder in listShareFolders)
            {
                if (folder.ParentId == parentFolder.ShareFolderId)
                {
                    // CreateNode puts the folder object itself in Tag. Later edits and moves
                    // change that same object, so the node and the local copy stay in step.
                    TreeNode childNode = CreateNode(folder);
                    switch (treeStatus)
                    {
                        case GroupTreeState.OnlyFolder:
                            childNode.ContextMenuStrip = null;
                            break;
                        default:
                            break;
                    }

                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            parentNode.Nodes.Add(childNode);
                        });
                    }
                    else
                    {
                        parentNode.Nodes.Add(childNode);
                    }
                    Load_Tree_ShareBibFolder(listShareFolders, childNode, treeStatus);
                }
            }
        }

        /// <summary>
        /// File folders use FolderId and ParentId, with a FolderId 0 root folder as the category's
        /// Tag. The list is a local variable rather than the shared field.
        /// </summary>
        private void LoadGroupShareFileFolder(GroupInfo group, TreeNode parentNode, GroupTreeState treeStatus)
        {
            parentNode.Tag = new ShareFileFolder { FolderId = 0 };
            List<ShareFileFolder> listFolders = null;

            try
            {
                // On a query failure the empty list means the file category gets only its fixed
                // nodes.
                listFolders = BuinessSpace.BLLShareFileFolder.getFolderByGroupIdOrderSet(group.GroupIdInt);
            }
            catch (Exception)
            {
                listFolders = new List<ShareFileFolder>();
            }
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    Load_Tree_ShareFileFolder(listFolders, parentNode, treeStatus);

                });
            }
            else
            {
                Load_Tree_ShareFileFolder(listFolders, parentNode, treeStatus);
            }

        }

        /// <summary>
        /// Recursive walk matching ParentId against the parent's FolderId, adding
        /// ShareFileFolderNode nodes depth-first in list order.
        /// </summary>
        private void Load_Tree_ShareFileFolder(List<ShareFileFolder> listShareFolders, TreeNode parentNode, GroupTreeState treeStatus)
        {
            if (listShareFolders == null | parentNode == null)
            { return; }

            ShareFileFolder parentFolder = parentNode.Tag as ShareFileFolder;
            bool isFolderExist = false;
            foreach (ShareFileFolder folder in listShareFolders)
            {
                // Early exit when no file folder names this parent, unless some folder has
                // FolderId 0.
                if (folder.ParentId == parentFolder.FolderId || folder.FolderId == 0)
                {
                    isFolderExist = true;
                    break;
                }
            }
            if (!isFolderExist)
            {
                return;
            }
            foreach (ShareFileFolder folder in listShareFolders)
            {
                if (folder.ParentId == parentFolder.FolderId)
                {
                    // CreateNode gives file folder nodes the Name ShareFileFolderNode, which
                    // GetTreeNodeByFileFolder and the selection handlers look for.
                    TreeNode childNode = CreateNode(folder);
                    switch (treeStatus)
                    {
                        case GroupTreeState.OnlyFolder:
                            childNode.ContextMenuStrip = null;
                            break;
                        default:
                            break;
                    }
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            parentNode.Nodes.Add(childNode);
                        });
                    }
                    else
                    {
                        parentNode.Nodes.Add(childNode);
                    }
                    Load_Tree_ShareFileFolder(listShareFolders, childNode, treeStatus);
                }
            }
        }

        /// <summary>
        /// Card folders use ShareCardFolderID and ShareCardParentFolderID, with a root folder of id
        /// 0 as the category's Tag.
        /// </summary>
        private void LoadGroupShareCardFoler(GroupInfo group, TreeNode parentNode, GroupTreeState treeStatus)
        {
            parentNode.Tag = new ShareCardFolder { ShareCardFolderID = 0 };
            List<ShareCardFolder> listFolders = null;
            try
            {

                // A query failure is caught and replaced by an empty list, so the card category
                // gets only its fixed nodes.
                listFolders = BuinessSpace.BLLShareCardFolder.getFolderByGroupIDOrderSet(group.GroupIdInt);
            }
            catch (Exception)
            {
                listFolders = new List<ShareCardFolder>();
            }
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    Load_Tree_ShareCardFoler(listFolders, parentNode, treeStatus);

                });
            }
            else
            {
                Load_Tree_ShareCardFoler(listFolders, parentNode, treeStatus);

            }
        }

        /// <summary>
        /// Recursive walk matching ShareCardParentFolderID against the parent's ShareCardFolderID,
        /// adding ShareCardFolderNode nodes depth-first.
        /// </summary>
        private void Load_Tree_ShareCardFoler(List<ShareCardFolder> listShareFolders, TreeNode parentNode, GroupTreeState treeStatus)
        {
            if (listShareFolders == null | parentNode == null)
            { return; }

            ShareCardFolder parentFolder = parentNode.Tag as ShareCardFolder;
            bool isFolderExist = false;
            foreach (ShareCardFolder folder in listShareFolders)
            {
                // Early exit when no card folder names this parent, unless some folder has id 0.
                if (folder.ShareCardParentFolderID == parentFolder.ShareCardFolderID || folder.ShareCardFolderID == 0)
                {
                    isFolderExist = true;
                    break;
                }
            }
            if (!isFolderExist)
            {
                return;
            }
            foreach (ShareCardFolder folder in listShareFolders)
            {
                if (folder.ShareCardParentFolderID == parentFolder.ShareCardFolderID)
                {
                    TreeNode childNode = CreateNode(folder);
                    switch (treeStatus)
                    {
                        case GroupTreeState.OnlyFolder:
                            childNode.ContextMenuStrip = null;
                            break;
                        default:
                            break;
                    }

                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            parentNode.Nodes.Add(childNode);
                        });
                    }
                    else
                    {
                        parentNode.Nodes.Add(childNode);
                    }

                    // Recurses into the node just added. It is added (directly or through Invoke)
                    // before its own children are built.
                    Load_Tree_ShareCardFoler(listShareFolders, childNode, treeStatus);
                }
            }
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private TreeNode CreateNode(object obj)
        {
            // Maps a model object to a node. The Name tells the kind (GroupInfoNode,
            // ShareBibFolderNode, ShareCardFolderNode, ShareFileFolderNode or ParentFolderNode),
            // Tag holds the object, and the group or folder menu is attached. The finders search
            // by these Names and AfterSelect maps them to GroupShareEnum values. Any other type
            // gives an empty node with no Name, Tag or image.
            TreeNode node = new TreeNode();
            if (obj is GroupInfo)
            {
                GroupInfo group = obj as GroupInfo;
                node.Name = "GroupInfoNode";
                node.Text = group.Name;
                node.Tag = group;
                node.SelectedImageKey = "Group";
                node.ImageKey = "Group";
                node.ContextMenuStrip = contextMenuStripGroup;
            }
            else if (obj is ShareBibFolder)
            {
                ShareBibFolder bibFolder = obj as ShareBibFolder;
                node.Name = "ShareBibFolderNode";
                node.Text = bibFolder.ShareFolderName;
                node.Tag = bibFolder;
                node.SelectedImageKey = "ShareFolder";
                node.ImageKey = "ShareFolder";
                node.ContextMenuStrip = contextMenuStripFolder;
            }
            else if (obj is ShareCardFolder)
            {
                ShareCardFolder folder = obj as ShareCardFolder;
                node.Name = "ShareCardFolderNode";
                node.Text = folder.ShareCardFolderName;
                node.Tag = folder;
                node.SelectedImageKey = "ShareFolder";
                node.ImageKey = "ShareFolder";
                node.ContextMenuStrip = contextMenuStripFolder;
            }
            else if (obj is ShareFileFolder)
            {
                ShareFileFolder fileFolder = obj as ShareFileFolder;
                node.Name = "ShareFileFolderNode";
                node.Text = fileFolder.FolderName;
                node.Tag = fileFolder;
                node.SelectedImageKey = "ShareFolder";
                node.ImageKey = "ShareFolder";
                node.ContextMenuStrip = contextMenuStripFolder;
            }
            else if (obj is String)
            {
                // String nodes carry no Tag or menu. Callers that need one, such as the category
                // nodes, set Name, images and menu themselves afterwards.
                node.Name = "ParentFolderNode";
                node.Text = obj.ToString();
                node.SelectedImageKey = "Folder";
                node.ImageKey = "Folder";
            }
            return node;
        }
        #endregion

        #region 工具栏事件
        /// <summary>
        /// Opens the bibliography chooser modally for the selected bib folder; any other Tag does
        /// nothing. The bib category node also carries an id-0 ShareBibFolder Tag, but
        /// contextMenuStripFolder_Opening disables this item on category nodes.
        /// </summary>
        private void ToolStripMenuShareBib_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode == null)
            { return; }
            if (GroupTreeView.SelectedNode.Tag is ShareBibFolder)
            {
                ShareBibFolder bibFolder = GroupTreeView.SelectedNode.Tag as ShareBibFolder;
                ShareBibliographyChoose shareBib = new ShareBibliographyChoose(bibFolder);
                shareBib.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the share-file dialog for the selected file folder. It tells the dialog whether
        /// the current user is owner or manager of the folder's group. A node without a file folder
        /// Tag gets a prompt to choose a correct folder.
        /// </summary>
        private void ToolStripMenuShareFile_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode == null)
            { return; }
            if (GroupTreeView.SelectedNode.Tag is ShareFileFolder)
            {
                ShareFileFolder fileFolder = GroupTreeView.SelectedNode.Tag as ShareFileFolder;
                // Looked up in the GroupInfoCase cache by the folder's group id. isManage makes a
                // server call, and it runs before isGroupZhu here.
                GroupInfo group = GroupInfoCase.dicGroupInfo[fileFolder.GroupIdInt];
                bool isHadPower = false;
                if (group != null)
                {
                    if (this.isManage(group) || this.isGroupZhu(group))
                    {
                        isHadPower = true;
                    }
                }

                ShareFile shareFile = new ShareFile(fileFolder, isHadPower);
                
                shareFile.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择正确的文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Linear search returning the first card whose CardId equals guid, or null. The card-share
        /// worker uses it to take queued cards out of its list.
        /// </summary>
        private KnowledgeCard Choose(List<KnowledgeCard> cards, Guid guid)
        {
            foreach (KnowledgeCard card in cards)
            {
                if (card.CardId == guid)
                {
                    return card;
                }
            }
            return null;
        }

        /// <summary>
        /// Lets the user pick cards in ShareCardBrowser, then shares them on a worker thread while
        /// OperationTip.ShowWait is shown. The worker checks the local sync queue and calls
        /// ShareCardSyn.ShareCardProcess, which fills the result lists. After the wait the UI
        /// thread counts the results against the chosen cards, shows a summary with details, and on
        /// any success reloads the folder's card page in the home browser.
        /// </summary>
        private void ToolStripMenuShareCard_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode == null)
            { return; }
            if (GroupTreeView.SelectedNode.Tag is ShareCardFolder)
            {
                ShareCardFolder cardFolder = GroupTreeView.SelectedNode.Tag as ShareCardFolder;
                // The browser receives the target folder's group id and folder id. Only an OK
                // result continues.
                ShareCardBrowser rer = new ShareCardBrowser(true, new List<KnowledgeCard>(), cardFolder.GroupIDInt, cardFolder.ShareCardFolderID);
                if (rer.ShowDialog() == DialogResult.OK)
                {
                    List<KnowledgeCard> Cards = rer.Cards;
                    // Result lists filled by ShareCardProcess. successShareCount holds card ids.
                    // combineCount and sharedCards hold text of the form cardId.n that the tallies
                    // split at the last dot. fullSIze holds ids refused for lack of group space.
                    // faildCount is filled here with cards still waiting in the sync queue.
                    List<string> successShareCount = new List<string>();
                    StringBuilder messageOut = new StringBuilder();
                    string message = string.Empty;
                    StringBuilder details = new StringBuilder();
                    ShareCardFolderBLL scf = new ShareCardFolderBLL();
                    int failuc = 0;
                    List<string> combineCount = new List<string>();
                    List<string> faildCount = new List<string>();
                    List<string> fullSIze = new List<String>();
                    List<String> sharedCards = new List<string>();
                    int succcc = 0;
                    Int32 IsBusy = 1;
                    // The worker signals canAbortHandle when it is done, and the handle reaches it
                    // as the thread argument. Before starting, the worker blocks on loadwait,
                    // which this method never sets itself and only hands to ShowWait.
                    EventWaitHandle canAbortHandle = new EventWaitHandle(false, EventResetMode.ManualReset);//可以操作的句柄
                    EventWaitHandle loadwait = new EventWaitHandle(false, EventResetMode.ManualReset);//可以操作的句柄
                    Thread thread = new Thread((obj) =>
                    {
                        loadwait.WaitOne();
                        EventWaitHandle doWait = obj as EventWaitHandle;
                        try
                        {
                            // Reads the local synchronization queue. When it is empty, every
                            // chosen card id goes to ShareCardProcess.
                            List<Model.Synchronization> list = Business.Synchronization.SelectItemSetByQueryTerms();
                            if (list.Count == 0)
                            {
                                Guid[] ids = new Guid[Cards.Count];
                                int ii = 0;
                                foreach (KnowledgeCard kk in Cards)
                                {
                                    ids[ii] = kk.CardId;
                                    ii++;
                                }
                                // ShareCardProcess appends to the lists passed in. They are read
                                // on the UI thread only after ShowWait returns.
                                ShareCardSyn.ShareCardProcess(ids, cardFolder.GroupIDInt, cardFolder.ShareCardFolderID, successShareCount, combineCount, fullSIze, sharedCards, out IsBusy);
                            }
                            else
                            {
                                // The synchronization queue is not empty. Any selected card whose
                                // CardId matches a queued ItemId is recorded in faildCount and
                                // left out of the shared ids, so only the remaining ids go
                                // to ShareCardProcess.
                                List<KnowledgeCard> toShare = new List<KnowledgeCard>(Cards);
                                // toShare is a copy, so Cards still holds every chosen card for
                                // the tallies after the wait.
                                foreach (Model.Synchronization n in list)
                                {
                                    KnowledgeCard choose=null;
                                    if ((choose = Choose(toShare, n.ItemId)) != null)
                                    {
                                        faildCount.Add(choose.CardId.ToString());
                                        toShare.Remove(choose);

                                    }
                                    
                                }
                                Guid[] ids = new Guid[toShare.Count];
                                int ii = 0;
                                foreach (KnowledgeCard kk in toShare)
                                {
                                    ids[ii] = kk.CardId;
                                    ii++;
                                }
                                ShareCardSyn.ShareCardProcess(ids, cardFolder.GroupIDInt, cardFolder.ShareCardFolderID, successShareCount, combineCount, fullSIze, sharedCards, out IsBusy);
                            }
                        }
                        catch
                        {

                        }
                        // Any exception in the worker is swallowed and the handle is still set.
                        // ShowWait then returns, and the lists hold whatever was added before the
                        // failure.
                        doWait.Set();
                    });
                    thread.Start(canAbortHandle);
                    // The tallies below run only after ShowWait returns, which ends the wait on
                    // this thread.
                    new OperationTip().ShowWait(canAbortHandle, loadwait, EvleVoApplication.Application.EvleVoMainForm);
                        GroupInfoBLL gb = new GroupInfoBLL();
                        // Takes the first group returned for the folder's group id. Its name is
                        // used in the detail lines.
                        GroupInfo group = gb.getGroupListByGroupID(cardFolder.GroupIDInt)[0];
                        // Counts chosen cards whose id appears in successShareCount; an id listed
                        // twice counts twice. Example: 3 cards chosen and 2 ids reported gives
                        // succcc 2.
                        if (successShareCount.Count > 0)
                        {
                            for (int i = 0; i < successShareCount.Count; i++)
                            {
                                for (int j = 0; j < Cards.Count; j++)
                                {
                                    if (Cards[j].CardId.ToString() == successShareCount[i])
                                    {
                                        succcc++;
                                    }
                                }
                            }
                        }
                        // combineCount entries also count as successes. Only the text before the
                        // last dot is compared, so an entry like cardId.7 matches the card whose
                        // id is cardId.
                        if (combineCount.Count > 0)
                        {
                            for (int i = 0; i < combineCount.Count; i++)
                            {
                                for (int j = 0; j < Cards.Count; j++)
                                {
                                    if (Cards[j].CardId.ToString() == combineCount[i].Substring(0, combineCount[i].LastIndexOf('.')))
                                    {
                                        succcc++;
                                    }
                                }
                            }
                        }
                        // Queued cards count as failures, each with a detail line naming the card,
                        // the group and the target folder, saying the card has not yet been
                        // synchronized to the server.
                        if (faildCount.Count > 0)
                        {
                            for (int i = 0; i < faildCount.Count; i++)
                            {
                                for (int j = 0; j < Cards.Count; j++)
                                {
                                    if (Cards[j].CardId.ToString() == faildCount[i])
                                    {
                                        failuc++;
                                        details.AppendFormat("知识卡片“{0}”由于该知识卡片尚未同步到服务器，在“{1}”群组的共享文件夹“{2}”分享失败。\r\n", Cards[j].CardName, group.Name, cardFolder.ShareCardFolderName);
                                    }
                                }
                            }
                        }
                        // Cards refused for lack of space count as failures, with a detail line
                        // saying the group space limit was exceeded.
                        if (fullSIze.Count > 0)
                        {
                            for (int i = 0; i < fullSIze.Count; i++)
                            {
                                for (int j = 0; j < Cards.Count; j++)
                                {
                                    if (Cards[j].CardId.ToString() == fullSIze[i])
                                    {
                                        failuc++;
                                        details.AppendFormat("知识卡片“{0}”由于群组空间超限，在“{1}”群组的共享文件夹“{2}”分享失败。\r\n", Cards[j].CardName, group.Name, cardFolder.ShareCardFolderName);
                                    }
                                }
                            }
                        }
                        // For cards already shared, the text after the last dot is parsed as a
                        // folder id, and that folder's name is looked up so the detail line can
                        // say where the card was shared before. Example: cardId.12 reads folder 12
                        // of the same group.
                        if (sharedCards.Count > 0)
                        {

                            for (int i = 0; i < sharedCards.Count; i++)
                            {
                                for (int j = 0; j < Cards.Count; j++)
                                {
                                    if (Cards[j].CardId.ToString() == sharedCards[i].Substring(0, sharedCards[i].LastIndexOf('.')))
                                    {
                                        int folderId = Convert.ToInt32(sharedCards[i].Substring(sharedCards[i].LastIndexOf('.') + 1));
                                        ShareCardFolder folder1 = scf.GetFolderByGroupIDAndFolderId(cardFolder.GroupIDInt, folderId);
                                        details.AppendFormat("知识卡片“{0}”由于您已在“{1}”群组的共享文件夹“{2}”分享过，无法重复分享。\r\n", Cards[j].CardName, group.Name, folder1.ShareCardFolderName);

                                    }
                                }

                            }
                        }
                        // Summary clauses each end with a full-width comma. TrimEnd removes the
                        // last one and a full-width period is added, so 2 successes and 1 failure
                        // read as two clauses ending in a period.
                        if (succcc > 0)
                        {
                            messageOut.AppendFormat("{0}个卡片分享成功，", succcc);
                        }
                        if (sharedCards.Count > 0)
                        {
                            messageOut.AppendFormat("{0}个卡片已被重复分享，", sharedCards.Count);
                        }
                        if (failuc > 0)
                        {
                            messageOut.AppendFormat("{0}个卡片分享失败，", failuc);
                        }
                        // When no card counted as success, failure or repeat, a server-busy
                        // summary and a network hint are shown instead.
                        if (succcc == 0 && failuc == 0 && sharedCards.Count == 0)
                        {
                            messageOut.Append("服务器繁忙，请稍后再试。");
                            details.Append("服务器无响应，请检查网络连接是否正确。");
                        }
                        message = messageOut.ToString().TrimEnd('，') + "。";

                        MessageDetailBox mdb = new MessageDetailBox(message, details.ToString());
                        mdb.ShowDialog();
                        // Only after a success, and only if the application has a current teamwork
                        // node, is the home browser pointed at the folder's card page. pid is that
                        // node's Level minus 3, so a node at level 5 gives pid 2.
                        if (successShareCount.Count > 0 && EvleVoApplication.Application.TeamWordCurrentNode != null)
                        {
                            TreeNode Tr = EvleVoApplication.Application.TeamWordCurrentNode as TreeNode;
                            EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(groupUri + "Groups/SharingCard/SharingknowledgeCard.aspx?pid=" + (Tr.Level - 3) + "&GroupId=" + cardFolder.GroupIDInt + "&sid=" + cardFolder.ShareCardFolderID);

                        }
                 
                }
            }
        }

        /// <summary>
        /// Adds a placeholder folder under the selected category or folder, selects it and starts
        /// editing its label with FolderOperation set to Insert. The folder reaches the server and
        /// the local store only in AfterLabelEdit, once a name is given. The group id comes from
        /// the Name suffix on category nodes or from the folder Tag otherwise. Only the owner or a
        /// manager may continue.
        /// </summary>
        private void ToolStripMenuCreateFolder_Click(object sender, EventArgs e)
        {
            TreeNode node = GroupTreeView.SelectedNode;

            // Placeholder that each typed branch below replaces with a folder node of the right
            // kind.
            TreeNode folder = CreateNode("");
            if (node == null)
            { return; }


            int GroupID;
            if (node.Name.StartsWith("group_AllBibNode") || node.Name.StartsWith("group_AllFileNode") || node.Name.StartsWith("group_AllCardNode"))
            {
                // Parses the text after the last underscore: group_AllFileNode_42 gives 42.
                GroupID = Convert.ToInt32(Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf("_") + 1, node.Name.Length - node.Name.LastIndexOf("_") - 1)));
            }
            else if (node.Tag is ShareBibFolder)
            {
                GroupID = (node.Tag as ShareBibFolder).GroupIdInt;
            }
            else if (node.Tag is ShareFileFolder)
            {
                GroupID = (node.Tag as ShareFileFolder).GroupIdInt;
            }
            else if (node.Tag is ShareCardFolder)
            {
                GroupID = (node.Tag as ShareCardFolder).GroupIDInt;
            }
            else
            {
                GroupID = 0;
            }
            GroupInfo group = GroupInfoCase.dicGroupInfo[GroupID];
            // -1 means append under the parent folder. At a category root the new folder is
            // instead inserted after the existing folders, counted by getTreeIndex, so the fixed
            // recent, own and others nodes stay last. Example: two folders under the bib root give
            // index 2.
            int insertIndex = -1;
            if (!(isGroupZhu(group) || isManage(group)))
            {
                MessageBox.Show("只有群管理员或群主可以创建文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            //新建共享题录文件夹
            if (node.Name.StartsWith("group_AllBibNode") || node.Tag is ShareBibFolder)
            {
                // The new folder object carries only its group id here. Name, parent, order, dates
                // and the server id are filled in by AfterLabelEdit.
                ShareBibFolder bibFolder = new ShareBibFolder();

                if (node.Name.StartsWith("group_AllBibNode"))
                {
                    bibFolder.GroupIdInt = Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf("_") + 1, node.Name.Length - node.Name.LastIndexOf("_") - 1));
                    insertIndex = getTreeIndex("ShareBibFolderNode", node);
                }
                else if (node.Tag is ShareBibFolder)
                {
                    bibFolder.GroupIdInt = (node.Tag as ShareBibFolder).GroupIdInt;
                }
                folder = CreateNode(bibFolder);
            }
            //新建共享文件文件夹
            else if (node.Name.StartsWith("group_AllFileNode") || node.Tag is ShareFileFolder)
            {
                ShareFileFolder fileFolder = new ShareFileFolder();
                if (node.Name.StartsWith("group_AllFileNode"))
                {
                    fileFolder.GroupIdInt = Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf("_") + 1, node.Name.Length - node.Name.LastIndexOf("_") - 1));
                    insertIndex = getTreeIndex("ShareFileFolderNode", node);
                }
                else if (node.Tag is ShareFileFolder)
                {
                    fileFolder.GroupIdInt = (node.Tag as ShareFileFolder).GroupIdInt;
                }
                folder = CreateNode(fileFolder);
            }
            //新建共享知识卡片文件夹
            else if (node.Name.StartsWith("group_AllCardNode") || node.Tag is ShareCardFolder)
            {
                ShareCardFolder cardFolder = new ShareCardFolder();

                if (node.Name.StartsWith("group_AllCardNode"))
                {
                    cardFolder.GroupIDInt = Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf("_") + 1, node.Name.Length - node.Name.LastIndexOf("_") - 1));
                    insertIndex = getTreeIndex("ShareCardFolderNode", node);
                }
                else if (node.Tag is ShareCardFolder)
                {
                    cardFolder.GroupIDInt = (node.Tag as ShareCardFolder).GroupIDInt;
                }
                folder = CreateNode(cardFolder);
            }
            // Both non-negative cases insert at insertIndex; a folder parent leaves it at -1 and
            // appends.
            if (insertIndex > 0)
            {
                node.Nodes.Insert(insertIndex, folder);
            }
            else if (insertIndex == 0)
            {
                node.Nodes.Insert(0, folder);
            }
            else
            {
                node.Nodes.Add(folder);
            }
            node.Expand();
            // Set before BeginEdit, because BeforeLabelEdit would turn an Empty operation into
            // Rename.
            FolderOperation = FolderOperation.Insert;
            GroupTreeView.SelectedNode = folder;
            // Selecting the folder raises AfterSelect, which turns LabelEdit off, so it is
            // switched back on before editing starts.
            GroupTreeView.LabelEdit = true;

            // 开始编辑;
            folder.BeginEdit();

        }

        /// <summary>
        /// Deletes the folder on the server from a worker thread while ShowWait runs, using the
        /// same two-handle pattern as card sharing. It returns false for a null folder or when the
        /// server call throws. An unrecognized folder type makes no call and returns true.
        /// </summary>
        private bool DeleteShareFolder(object folder, TreeNode parentNode)
        {
            if (folder == null)
                return false;

            bool RetVal = true;
            EventWaitHandle canAbortHandle = new EventWaitHandle(false, EventResetMode.ManualReset);//可以操作的句柄
            EventWaitHandle loadwait = new EventWaitHandle(false, EventResetMode.ManualReset);//可以操作的句柄
            Thread thread = new Thread((obj) =>
            {
                // The worker waits on loadwait before calling the server. RetVal is written by the
                // worker and read only after ShowWait has returned.
                loadwait.WaitOne();
                EventWaitHandle doWait = obj as EventWaitHandle;
                try
                {
                    if (folder is ShareBibFolder)
                    {
                        ShareBibFolder bibFolder = folder as ShareBibFolder;
                        teamWorkSynchronization.DeleteShareBibFolder(bibFolder.ShareFolderId, bibFolder.GroupIdInt);
                    }
                    else if (folder is ShareFileFolder)
                    {
                        ShareFileFolder fileFolder = folder as ShareFileFolder;
                        teamWorkSynchronization.DeleteShareFileFolder(fileFolder.FolderId, fileFolder.GroupIdInt);
                    }
                    else if (folder is ShareCardFolder)
                    {
                        ShareCardFolder cardFolder = folder as ShareCardFolder;
                        teamWorkSynchronization.DeleteShareCardFolder(cardFolder.ShareCardFolderID, cardFolder.GroupIDInt);
                    }

                }
                catch
                {
                    RetVal = false;
                }
                doWait.Set();
            });
            thread.Start(canAbortHandle);
            new OperationTip().ShowWait(canAbortHandle, loadwait, EvleVoApplication.Application.EvleVoMainForm);
            return RetVal;
        }

        /// <summary>
        /// Deletes the selected folder after a permission check and a confirmation whose default
        /// button is Cancel: first on the server, then in the tree, then in the local store. For
        /// bib folders the matching note-side node is removed too. Its parent is found before the
        /// bib node is removed: the group's note root for top-level folders, otherwise the note
        /// copy of the parent folder.
        /// </summary>
        private void ToolStripMenuDelFolder_Click(object sender, EventArgs e)
        {
            TreeNode node = GroupTreeView.SelectedNode;

            object obj = node.Tag;
            TreeNode parentNode = GroupTreeView.SelectedNode.Parent;
            if (node.Nodes.Count >= 0)
            {
                if (obj is ShareBibFolder)
                {
                    ShareBibFolder bibFolder = obj as ShareBibFolder;
                    GroupInfo group = GroupInfoCase.dicGroupInfo[bibFolder.GroupIdInt];
                    if (!(isGroupZhu(group) || isManage(group)))
                    {
                        MessageBox.Show("只有群管理员或群主可以删除文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (MessageBox.Show("删除文件夹后，其下所有的共享题录与文件夹将一起被删除，请确认是否继续该操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        if (DeleteShareFolder(bibFolder, parentNode))
                        {
                            TreeNode currentNode = GroupTreeView.SelectedNode;
                            ShareBibFolder bibParentFolder = parentNode.Tag as ShareBibFolder;
                            TreeNode noteParentNode = null;
                            if (bibParentFolder == null || bibParentFolder.ShareFolderId == 0)
                            {
                                // Top-level folders, whose parent Tag is absent or has id 0, sit
                                // directly under the group's group_BibNote_ node; deeper ones sit
                                // under the note copy of their parent folder.
                                noteParentNode = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("group_BibNote_" + group.GroupIdInt, true) == null ? null : GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("group_BibNote_" + group.GroupIdInt, true)[0]; ;
                            }
                            else
                            {
                                noteParentNode = GetNodeByShareBib(bibParentFolder);
                            }
                            // The node is removed and the parent selected. That raises
                            // AfterSelect, so the content area moves to the parent before the
                            // local store row is deleted.
                            GroupTreeView.SelectedNode.Remove();
                            GroupTreeView.SelectedNode = parentNode;
                            BuinessSpace.BLLShareBibFolder.DelteCardFolde(bibFolder.ShareFolderId, true);
                            if (noteParentNode != null)
                            {
                                // The note copy is found by folder id and group id, then removed
                                // from the note parent located earlier.
                                TreeNode noteNode = GetNodeByShareBib(bibFolder);
                                noteParentNode.Nodes.Remove(noteNode);
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (obj is ShareFileFolder)
                {
                    ShareFileFolder fileFolder = obj as ShareFileFolder;
                    GroupInfo group = GroupInfoCase.dicGroupInfo[fileFolder.GroupIdInt];
                    if (!(isGroupZhu(group) || isManage(group)))
                    {
                        MessageBox.Show("只有群管理员或群主可以删除文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (MessageBox.Show("删除共享文件夹后，其下所有的共享文件与文件夹将一起被删除，请确认是否继续该操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        // File folders have no note-side copy, so only the bib-side node and the
                        // local row are removed.
                        if (DeleteShareFolder(fileFolder, parentNode))
                        {
                            GroupTreeView.SelectedNode.Remove();
                            GroupTreeView.SelectedNode = parentNode;
                            BuinessSpace.BLLShareFileFolder.DelteFileFolde(fileFolder.FolderId, true);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (obj is ShareCardFolder)
                {
                    ShareCardFolder cardFolder = obj as ShareCardFolder;
                    GroupInfo group = GroupInfoCase.dicGroupInfo[cardFolder.GroupIDInt];
                    if (!(isGroupZhu(group) || isManage(group)))
                    {
                        MessageBox.Show("只有群管理员或群主可以删除文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (MessageBox.Show("删除共享文件夹后，其下所有的共享卡片与文件夹将一起被删除，请确认是否继续该操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        // Card folders likewise have only one node to remove after the server
                        // delete succeeds.
                        if (DeleteShareFolder(cardFolder, parentNode))
                        {
                            GroupTreeView.SelectedNode.Remove();
                            GroupTreeView.SelectedNode = parentNode;
                            BuinessSpace.BLLShareCardFolder.DelteCardFolde(cardFolder.ShareCardFolderID, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts renaming the selected node with FolderOperation set to Rename. Permission and
        /// sibling-name checks happen in AfterLabelEdit, not here.
        /// </summary>
        private void ToolStripMenuAgainName_Click(object sender, EventArgs e)
        {
            GroupTreeView.LabelEdit = true;
            FolderOperation = FolderOperation.Rename;
            GroupTreeView.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Moves the selected folder one place up among its siblings. A pool thread then writes
        /// every sibling's new index as its ShareFolderSet to the server and the local store.
        /// Example: A, B, C with B selected become B, A, C, saved as B 0, A 1, C 2. The first child
        /// returns at once.
        /// </summary>
        private void ToolStripMenuRemoveUp_Click(object sender, EventArgs e)
        {
            TreeNode currentNode = GroupTreeView.SelectedNode;

            TreeNode parentNode = currentNode.Parent;

            int upIndex = currentNode.Index - 1;

            if (upIndex == -1)
                return;

            if (!IsCanMove(currentNode))
            {

                return;
            }

            parentNode.Nodes.Remove(currentNode);

            parentNode.Nodes.Insert(upIndex, currentNode);

            // The loop runs off the UI thread and reads parentNode.Nodes there. Nodes without a
            // folder Tag, such as the fixed category nodes, are skipped. A -1 from the server
            // shows a message and stops the loop, so later siblings keep their old saved order.
            ThreadPool.QueueUserWorkItem((a) =>
            {
                foreach (TreeNode node in parentNode.Nodes)
                {
                    if (node.Tag is ShareBibFolder)
                    {
                        ShareBibFolder bibFolder = node.Tag as ShareBibFolder;
                        bibFolder.ShareFolderSet = node.Index;
                        if (teamWorkSynchronization.UpdateShareBibFolder(bibFolder) == -1)
                        {
                            MessageBox.Show("上移操作暂时无法完成，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        BuinessSpace.BLLShareBibFolder.updateBibFolder(bibFolder);
                    }
                    else if (node.Tag is ShareFileFolder)
                    {
                        ShareFileFolder fileFolder = node.Tag as ShareFileFolder;
                        fileFolder.ShareFolderSet = node.Index;
                        if (teamWorkSynchronization.UpdateShareFileFolder(fileFolder) == -1)
                        {
                            MessageBox.Show("上移操作暂时无法完成,请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        BuinessSpace.BLLShareFileFolder.UpdateFileFolder(fileFolder);
                    }
                    else if (node.Tag is ShareCardFolder)
                    {
                        ShareCardFolder cardFolder = node.Tag as ShareCardFolder;
                        cardFolder.ShareFolderSet = node.Index;
                        if (teamWorkSynchronization.UpdateShareCardFolder(cardFolder) == -1)
                        {
                            MessageBox.Show("上移操作暂时无法完成,请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        BuinessSpace.BLLShareCardFolder.UpdateCardFolder(cardFolder);
                    }
                }
            });


            // Reselects the moved node; removing it from the collection took the selection away.
            GroupTreeView.SelectedNode = currentNode;
        }

        /// <summary>
        /// 是否可以移动
        /// </summary>
        /// <param name="downNode"></param>
        private bool IsCanMove(TreeNode downNode)
        {
            if (downNode.Tag is ShareBibFolder)
            {
                GroupInfo group = GroupInfoCase.dicGroupInfo[(downNode.Tag as ShareBibFolder).GroupIdInt];

                if (group != null)
                {
                    if (!(isGroupZhu(group) || isManage(group)))
                    {
                        MessageBox.Show("只有群管理员或群主可以移动文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;

                    }
                }
            }
            else if (downNode.Tag is ShareFileFolder)
            {
                GroupInfo group = GroupInfoCase.dicGroupInfo[(downNode.Tag as ShareFileFolder).GroupIdInt];

                if (group != null)
                {
                    if (!(isGroupZhu(group) || isManage(group)))
                    {
                        MessageBox.Show("只有群管理员或群主可以移动文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;

                    }
                }
            }
            else if (downNode.Tag is ShareCardFolder)
            {
                GroupInfo group = GroupInfoCase.dicGroupInfo[(downNode.Tag as ShareCardFolder).GroupIDInt];

                if (group != null)
                {
                    if (!(isGroupZhu(group) || isManage(group)))
                    {
                        MessageBox.Show("只有群管理员或群主可以移动文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Mirror of the up move. Example: A, B, C with A selected: downIndex 1, removing A leaves
        /// B, C, and inserting at 1 gives B, A, C.
        /// </summary>
        private void ToolStripMenuRemoveDown_Click(object sender, EventArgs e)
        {
            TreeNode currentNode = GroupTreeView.SelectedNode;

            TreeNode parentNode = currentNode.Parent;

            int downIndex = currentNode.Index + 1;
            // The last child, or the last folder ahead of the fixed nodes, has nowhere to move,
            // so the command does nothing.
            if (downIndex == parentNode.Nodes.Count || parentNode.Nodes[downIndex].Name != currentNode.Name)
            {
                return;
            }
            if (!IsCanMove(currentNode))
            {

                return;
            }

            parentNode.Nodes.Remove(currentNode);
            parentNode.Nodes.Insert(downIndex, currentNode);
            // Same background save as the up move. Each folder sibling gets its current index, and
            // a -1 from the server stops the loop after a message.
            ThreadPool.QueueUserWorkItem((a) =>
                {
                    foreach (TreeNode node in parentNode.Nodes)
                    {
                        if (node.Tag is ShareBibFolder)
                        {
                            ShareBibFolder bibFolder = node.Tag as ShareBibFolder;
                            bibFolder.ShareFolderSet = node.Index;
                            if (teamWorkSynchronization.UpdateShareBibFolder(bibFolder) == -1)
                            {
                                MessageBox.Show("下移操作暂无法完成，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            BuinessSpace.BLLShareBibFolder.updateBibFolder(bibFolder);
                        }
                        else if (node.Tag is ShareFileFolder)
                        {
                            ShareFileFolder fileFolder = node.Tag as ShareFileFolder;
                            fileFolder.ShareFolderSet = node.Index;
                            if (teamWorkSynchronization.UpdateShareFileFolder(fileFolder) == -1)
                            {
                                MessageBox.Show("下移操作暂无法完成，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            BuinessSpace.BLLShareFileFolder.UpdateFileFolder(fileFolder);
                        }
                        else if (node.Tag is ShareCardFolder)
                        {
                            ShareCardFolder cardFolder = node.Tag as ShareCardFolder;
                            cardFolder.ShareFolderSet = node.Index;
                            if (teamWorkSynchronization.UpdateShareCardFolder(cardFolder) == -1)
                            {
                                MessageBox.Show("下移操作暂无法完成，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            BuinessSpace.BLLShareCardFolder.UpdateCardFolder(cardFolder);
                        }
                    }
                });
            GroupTreeView.SelectedNode = currentNode;
        }

        #endregion

        #region 群工具栏事件

        /// <summary>
        /// Navigates the teamwork area to the invite page for the selected group through
        /// OnExecCommand. Non-group Tags do nothing.
        /// </summary>
        private void ToolStripMenuInviteMember_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                EvleVoApplication.Application.OnExecCommand(ExecCommandEnum.TeamworkNavigating, true, new object[] { Configuration.Application.ServiceUris.GroupUri + "Groups/Invitefriend.aspx?GroupId=" + group.GroupIdInt + "&type=1" });
            }
        }

        /// <summary>
        /// Opens the group's space page in an external browser with the URL-encoded session cookie
        /// value appended as a .token parameter. The URL built here already contains a query, so
        /// the &amp; form is used. If Process.Start throws, ProcesssURL.ProcessURLStart is tried,
        /// and a message box appears only if both throw.
        /// </summary>
        private void ToolStripMenuVisitSpace_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                string url = Configuration.Application.ServiceUris.GroupUri + "Groups/GroupIndex.aspx?GroupId=" + group.GroupIdInt;
                if (url.Contains("?"))
                {
                    url += "&.token=" + HttpUtility.UrlEncode(Configuration.UserContext.CookieValue);
                }
                else
                {
                    url += "?.token=" + HttpUtility.UrlEncode(Configuration.UserContext.CookieValue);
                }
                try
                {
                    System.Diagnostics.Process.Start(url);
                }
                catch
                {
                    try
                    {
                        ProcesssURL.ProcessURLStart(url);

                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("无法打开");
                    }
                }
            }
        }

        /// <summary>
        /// The share statistics page is shown only to the owner or a manager; others get a message.
        /// </summary>
        private void ToolStripMenuShareStat_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                if (isManage(group) || isGroupZhu(group))
                {
                    EvleVoApplication.Application.OnExecCommand(ExecCommandEnum.TeamworkNavigating, true, new object[] { Configuration.Application.ServiceUris.GroupUri + "Groups/GroupShareStat.aspx?groupid=" + group.GroupIdInt });
                    return;
                }
                MessageBox.Show("分享统计只有管理员或群主可以访问", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Starts renaming a group for the owner or a manager. The GroupInfo branch of
        /// AfterLabelEdit ignores FolderOperation, so it is left as it is.
        /// </summary>
        private void ToolStripMenuAgainGroupName_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                if (isManage(group) || isGroupZhu(group))
                {
                    GroupTreeView.LabelEdit = true;
                    GroupTreeView.SelectedNode.BeginEdit();
                    return;
                }
                MessageBox.Show("只有管理员或群主可以重命名该群", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Only the owner, whose id equals group.UserId, is sent to the upgrade page; others get a
        /// message.
        /// </summary>
        private void ToolStripMenuUpgradeGroup_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                if (isGroupZhu(group))
                {
                    EvleVoApplication.Application.OnExecCommand(ExecCommandEnum.TeamworkNavigating, true, new object[] { Configuration.Application.ServiceUris.GroupUri + "Groups/GroupUpgrade.aspx?GroupId=" + group.GroupIdInt });
                    return;
                }
                MessageBox.Show("只有群主可以升级该群", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Only the owner is sent to the dissolve page; others get a message.
        /// </summary>
        private void ToolStripMenuDismissGroup_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                if (isGroupZhu(group))
                {
                    EvleVoApplication.Application.OnExecCommand(ExecCommandEnum.TeamworkNavigating, true, new object[] { Configuration.Application.ServiceUris.GroupUri + "GroupDissolve.aspx?GroupIdInt=" + group.GroupIdInt });
                    return;
                }
                MessageBox.Show("只有群主可以解散该群", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The owner cannot leave. For other members, after Yes, a new TeamWorkSynchronization for
        /// the current session asks the server to remove them. On success the group row, its cache
        /// entry and its bib, card and file folder rows are deleted locally and the node is
        /// removed; on failure a server-busy message is shown.
        /// </summary>
        private void ToolStripMenuExitGroup_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                if (!isGroupZhu(group))
                {
                    if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("确定需要退出群组？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                    {
                        TeamWorkSynchronization tws = new TeamWorkSynchronization(Configuration.UserContext.SessionId);
                        if (tws.ExitGroup(group.GroupIdInt))
                        {
                            BuinessSpace.BLLGroupInfo.DelGroupByID(group.GroupIdInt);
                            GroupInfoCase.DelGroupInfo(group);
                            BuinessSpace.BLLShareBibFolder.DelAllFolderByGroupID(group.GroupIdInt);
                            BuinessSpace.BLLShareCardFolder.DelAllFolderByGroupID(group.GroupIdInt);
                            BuinessSpace.BLLShareFileFolder.DelAllFolderByGroupID(group.GroupIdInt);
                            GroupTreeView.Nodes.Remove(GroupTreeView.SelectedNode);
                        }
                        else
                        {
                            MessageBox.Show("服务器繁忙，暂时无法完成操作，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("群主无法退出该群", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        #endregion

        #region 树事件
        /// <summary>
        /// Writes the pending operation to the console. When no menu command set one, the edit is
        /// treated as a rename.
        /// </summary>
        private void GroupTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            Console.WriteLine("编辑共享文件夹{0}", FolderOperation);

         
                 if (!(e.Node.Tag is ShareBibFolder&&e.Node.Name!="ShareBibFolderNode") && !(e.Node.Tag is ShareCardFolder && e.Node.Name != "ShareBibFolderNode") && !(e.Node.Tag is ShareFileFolder && e.Node.Name != "ShareFileFolderNode"))
                    e.CancelEdit = false;
         
           
            // Turns Empty into Rename, so an edit not started by the create command goes through
            // the rename branches of AfterLabelEdit.
            if (FolderOperation == FolderOperation.Empty)
                FolderOperation = FolderOperation.Rename;
           
        }

        /// <summary>
        /// Commits an edited label according to the node's Tag type and FolderOperation. For
        /// folders, Insert creates the folder on the server, whose update call returns the new id
        /// or -1, and then in the local store. Rename checks owner or manager rights and
        /// sibling-name uniqueness, then updates the server and the local store. Group names are
        /// validated by isUsing. Paths that reach the end turn LabelEdit off and call PossEumn;
        /// early returns skip both.
        /// </summary>
        private void GroupTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.Tag is ShareBibFolder)
            {
                ShareBibFolder bibFolder = e.Node.Tag as ShareBibFolder;
 
                try
                {
                    // A folder node always has a parent in the tree; without one the edit is
                    // dropped.
                    TreeNode parentNode = e.Node.Parent;
                    if (parentNode == null)
                    {
                        return;
                    }
                    // For a top-level folder the parent is the category node, whose Tag is the
                    // id-0 root folder, so ParentId comes out as 0 either way.
                    ShareBibFolder parentFolder = parentNode.Tag as ShareBibFolder;
                    int ParentId = 0;
                    if (parentFolder == null)
                    {
                        ParentId = 0;
                    }
                    else
                    {
                        ParentId = parentFolder.ShareFolderId;
                    }
                    // Both the typed label and the node text are empty, so the new folder was left
                    // unnamed. The label is null when the user changes nothing.
                    if ((e.Label == null || e.Label.Trim() == string.Empty) && (e.Node.Text == null || e.Node.Text == string.Empty))
                    {
                        if (FolderOperation == FolderOperation.Insert)
                        {
                            // CancelEdit keeps the generated text set next, instead of the empty
                            // label.
                            e.CancelEdit = true;
                            // getMaxNum, called with the parent id and group id, supplies the
                            // number in the generated default name.
                            e.Node.Text = "新建文件夹(" + BuinessSpace.BLLShareBibFolder.getMaxNum(ParentId, bibFolder.GroupIdInt) + ")";
                            FolderOperation = FolderOperation.Empty;
                            try
                            {
                                // The folder's ShareFolderSet is its position among its siblings,
                                // which is where the create command inserted it.
                                bibFolder.ShareFolderSet = e.Node.Index;
                                bibFolder.ShareFolderName = e.Node.Text;
                                bibFolder.UserId = UserContext.Current.UserIdInt;
                                bibFolder.DateCreated = DateTime.Now;
                                bibFolder.LastUpdate = DateTime.Now;
                                if (parentFolder == null)
                                {
                                    bibFolder.ParentId = 0;
                                }
                                else
                                {
                                    bibFolder.ParentId = parentFolder.ShareFolderId;
                                }
                                // The update call also creates. For this new folder it returns the
                                // server id, which becomes ShareFolderId before the local insert;
                                // -1 aborts with a message.
                                int result = teamWorkSynchronization.UpdateShareBibFolder(bibFolder);
                                if (result == -1)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                bibFolder.ShareFolderId = result;
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }

                            // The local row is written only after the server id is known, so local
                            // and server ids agree.
                            BuinessSpace.BLLShareBibFolder.CreateShareBibFolder(bibFolder);

                            // Adds the note-side copy under the note copy of the parent. For a
                            // top-level folder, GetNodeByShareBib finds nothing for the id-0 root,
                            // so the copy goes under the group's group_BibNote_ node, ahead of its
                            // fixed nodes.
                            TreeNode shareBibCardNode = GetNodeByShareBib(parentFolder);
                            TreeNode shareNoteBibNode = null;
                            shareNoteBibNode = CreateBibNode(bibFolder);
                            if (shareBibCardNode != null)
                            {
                                shareBibCardNode.Nodes.Add(shareNoteBibNode);
                            }
                            else if (ParentId == 0)
                            {
                                GroupInfo group = GroupInfoCase.dicGroupInfo[bibFolder.GroupIdInt];
                                TreeNode groupNode = this.GetNodeByGroupInfo(group);
                                if (groupNode != null)
                                {
                                    TreeNode[] bibNoteNodes = groupNode.Nodes.Find("group_BibNote_" + group.GroupIdInt, true);
                                    if (bibNoteNodes.Length > 0)
                                    {
                                        // Counts the existing BibNoteFolder children so the clone
                                        // goes right after them. Both branches insert at that
                                        // count.
                                        int indexx = getTreeIndex("BibNoteFolder", bibNoteNodes[0]);
                                        if (indexx == 0)
                                        {
                                            bibNoteNodes[0].Nodes.Insert(0, shareNoteBibNode.Clone() as TreeNode);
                                        }
                                        else
                                        {
                                            bibNoteNodes[0].Nodes.Insert(indexx, shareNoteBibNode.Clone() as TreeNode);
                                        }
                                    }
                                }

                            }
                        }
                        // 编辑节点文本
                        else if (FolderOperation == FolderOperation.Rename)
                        {
                            e.CancelEdit = false;
                        }
                    }
                    else
                    {
                        if (FolderOperation == FolderOperation.Insert)
                        {
                            // Insert with a typed name: the node takes the label, and CancelEdit
                            // keeps that text, or a generated one set below, instead of letting
                            // the control apply the label again.
                            string label = e.Label;
                            e.Node.Text = label;
                            label = e.Node.Text;
                            e.CancelEdit = true;
                            // A blank name only shows a message and then continues to the
                            // duplicate check.
                            if (string.IsNullOrEmpty(e.Node.Text.Trim()))
                            {
                                MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }

                            // isRepatName returning false means a sibling under the same parent
                            // and group already has this name. The folder is then created under a
                            // generated name instead.
                            if (!BuinessSpace.BLLShareBibFolder.isRepatName(ParentId, label, bibFolder.GroupIdInt))
                            {
                                MessageBox.Show("同级文件夹下文件名不能重名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.Node.Text = "新建文件夹(" + BuinessSpace.BLLShareBibFolder.getMaxNum(ParentId, bibFolder.GroupIdInt) + ")";
                                label = e.Node.Text;
                            }
                            try
                            {

                                // Same field setup as the unnamed case, with the chosen label as
                                // the name.
                                bibFolder.ShareFolderSet = e.Node.Index;
                                bibFolder.ShareFolderName = label;
                                bibFolder.UserId = UserContext.Current.UserIdInt;
                                bibFolder.DateCreated = DateTime.Now;
                                bibFolder.LastUpdate = DateTime.Now;
                                if (parentFolder == null)
                                {
                                    bibFolder.ParentId = 0;
                                }
                                else
                                {
                                    bibFolder.ParentId = parentFolder.ShareFolderId;
                                }
                                int result = teamWorkSynchronization.UpdateShareBibFolder(bibFolder);
                                if (result == -1)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                bibFolder.ShareFolderId = result;

                            }
                            catch (Exception)
                            {
                                MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }

                            // The local row follows the server create, then the note-side copy is
                            // added the same way as for an unnamed folder.
                            BuinessSpace.BLLShareBibFolder.CreateShareBibFolder(bibFolder);


                            TreeNode shareBibCardNode = GetNodeByShareBib(parentFolder);
                            TreeNode shareNoteBibNode = null;
                            shareNoteBibNode = CreateBibNode(bibFolder);
                            if (shareBibCardNode != null)
                            {
                                shareBibCardNode.Nodes.Add(shareNoteBibNode);
                            }
                            else if (ParentId == 0)
                            {
                                GroupInfo group = GroupInfoCase.dicGroupInfo[bibFolder.GroupIdInt];
                                TreeNode groupNode = this.GetNodeByGroupInfo(group);
                                if (groupNode != null)
                                {
                                    TreeNode[] bibNoteNodes = groupNode.Nodes.Find("group_BibNote_" + group.GroupIdInt, true);
                                    if (bibNoteNodes.Length > 0)
                                    {
                                        int indexx = getTreeIndex("BibNoteFolder", bibNoteNodes[0]);
                                        if (indexx == 0)
                                        {
                                            bibNoteNodes[0].Nodes.Insert(0, shareNoteBibNode.Clone() as TreeNode);
                                        }
                                        else
                                        {
                                            bibNoteNodes[0].Nodes.Insert(indexx, shareNoteBibNode.Clone() as TreeNode);
                                        }
                                    }
                                }

                            }
                        }
                        else if (FolderOperation == FolderOperation.Rename)
                        {
                            // Rights are checked when the edit finishes, not when it starts. A
                            // refused rename cancels, so the old text stays.
                            GroupInfo group = GroupInfoCase.dicGroupInfo[bibFolder.GroupIdInt];
                            if (!(isGroupZhu(group) || isManage(group)))
                            {
                                MessageBox.Show("只有群管理员或群主可以重命名文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.CancelEdit = true;
                                return;
                            }
                            if (e.Label != null && e.Label.Trim() != string.Empty)
                            {
                                // The old name is kept so that a duplicate can restore both the
                                // node text and the object.
                                string shareFolderName = bibFolder.ShareFolderName;
                                try
                                {
                                    bibFolder.ShareFolderName = e.Label;
                                    if (!BuinessSpace.BLLShareBibFolder.isRepatName(ParentId, bibFolder.ShareFolderName, bibFolder.GroupIdInt))
                                    {
                                        MessageBox.Show("同级文件夹下文件名不能重名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        e.Node.Text = shareFolderName;
                                        bibFolder.ShareFolderName = shareFolderName;
                                        e.CancelEdit = true;
                                        return;
                                    }
                                    // The server sees the new name before the local store. -1 or
                                    // an exception returns with a message.
                                    int result = teamWorkSynchronization.UpdateShareBibFolder(bibFolder);
                                    if (result == -1)
                                    {
                                        MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }

                                }
                                catch (Exception)
                                {
                                    MessageBox.Show("为同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                // After the local update, the note copy found by folder id and
                                // group id is given the new name too.
                                BuinessSpace.BLLShareBibFolder.updateBibFolder(bibFolder);


                                TreeNode shareBibCardNode = GetNodeByShareBib(bibFolder);
                                shareBibCardNode.Text = bibFolder.ShareFolderName;
                            }
                            else
                            {
                                // Blank label handling during rename: a blank name is refused with
                                // a message and the edit cancelled.
                                if ((e.Label == null || e.Label.Trim() == string.Empty || e.Label.Trim() == "")
                                    && (e.Node.Text == null || e.Node.Text.Trim() == string.Empty || e.Label.Trim() == ""))
                                {
                                    MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                    e.CancelEdit = true;
                                }
                                else
                                {
                                    e.CancelEdit = false;
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Exceptions in the bib branch are written to the event log; execution then
                    // goes on to clear LabelEdit and call PossEumn.
                    EventLogProcess.Write(ex);
                }
            }
            else if (e.Node.Tag is ShareFileFolder)
            {
                // File folders check owner or manager rights before both insert and rename. A
                // refusal returns before LabelEdit is cleared.
                ShareFileFolder fileFolder = e.Node.Tag as ShareFileFolder;
                GroupInfo group = GroupInfoCase.dicGroupInfo[fileFolder.GroupIdInt];
                if (!(isGroupZhu(group) || isManage(group)))
                {
                    MessageBox.Show("只有群管理员或群主可以创建文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                try
                {
                    TreeNode parentNode = e.Node.Parent;
                    if (parentNode == null)
                    {
                        return;
                    }
                    ShareFileFolder parentFolder = parentNode.Tag as ShareFileFolder;
                    int ParentId = 0;
                    if (parentFolder == null)
                    {
                        ParentId = 0;
                    }
                    else
                    {
                        ParentId = parentFolder.FolderId;
                    }
                    if ((e.Label == null || e.Label.Trim() == string.Empty) && (e.Node.Text == null || e.Node.Text == string.Empty))
                    {
                        if (FolderOperation == FolderOperation.Insert)
                        {
                            e.CancelEdit = true;
                            // The file version of getMaxNum takes the group id first and the
                            // parent id second.
                            e.Node.Text = "新建文件夹(" + BuinessSpace.BLLShareFileFolder.getMaxNum(fileFolder.GroupIdInt, ParentId) + ")";
                            FolderOperation = FolderOperation.Empty;
                            try
                            {
                                fileFolder.FolderName = e.Node.Text;
                                fileFolder.ShareFolderSet = e.Node.Index;
                                if (parentFolder == null)
                                {
                                    fileFolder.ParentId = 0;
                                }
                                else
                                {
                                    fileFolder.ParentId = parentFolder.FolderId;
                                }
                                fileFolder.CreatePeople = UserContext.Current.UserIdInt;
                                fileFolder.DateCreate = DateTime.Now;
                                fileFolder.LastUpdate = DateTime.Now;
                                fileFolder.Depict = "";
                                // -1 or an exception aborts before the local row is created, so
                                // nothing is stored locally for a folder the server did not
                                // create.
                                int result = teamWorkSynchronization.UpdateShareFileFolder(fileFolder);
                                if (result == -1)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                fileFolder.FolderId = result;
                                fileFolder.ShareFolderSet = e.Node.Index;

                            }
                            catch (Exception)
                            {
                                MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }

                            // Unlike bib folders, file folders get no note-side copy.
                            BuinessSpace.BLLShareFileFolder.CreateFileFolder(fileFolder);
                        }
                        // 编辑节点文本
                        else if (FolderOperation == FolderOperation.Rename)
                        {
                            e.CancelEdit = false;
                        }
                    }
                    else
                    {
                        if (FolderOperation == FolderOperation.Insert)
                        {
                            // Insert with a typed name, following the same steps as the bib
                            // branch.
                            string label = e.Label;
                            e.Node.Text = label;
                            label = e.Node.Text;
                            if (string.IsNullOrEmpty(e.Node.Text.Trim()))
                            {
                                MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            // FileIsRepatName takes name, parent id, group id. False means the
                            // name is already used among the siblings, and a generated name
                            // replaces it.
                            if (!BuinessSpace.BLLShareFileFolder.FileIsRepatName(label, ParentId, fileFolder.GroupIdInt))
                            {
                                MessageBox.Show("同级文件夹下文件名不能重名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.Node.Text = "新建文件夹(" + BuinessSpace.BLLShareFileFolder.getMaxNum(fileFolder.GroupIdInt, ParentId) + ")";
                                label = e.Node.Text;
                            }
                            // Set after the duplicate check, so the node keeps whichever text was
                            // chosen above.
                            e.CancelEdit = true;
                            try
                            {
                                fileFolder.FolderName = label;
                                fileFolder.ShareFolderSet = e.Node.Index;
                                if (parentFolder == null)
                                {
                                    fileFolder.ParentId = 0;
                                }
                                else
                                {
                                    fileFolder.ParentId = parentFolder.FolderId;
                                }
                                fileFolder.CreatePeople = UserContext.Current.UserIdInt;
                                fileFolder.DateCreate = DateTime.Now;
                                fileFolder.LastUpdate = DateTime.Now;
                                fileFolder.Depict = "";
                                int result = teamWorkSynchronization.UpdateShareFileFolder(fileFolder);
                                if (result == -1)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                fileFolder.FolderId = result;
                                fileFolder.ShareFolderSet = e.Node.Index;
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }

                            BuinessSpace.BLLShareFileFolder.CreateFileFolder(fileFolder);

                        }
                        else if (FolderOperation == FolderOperation.Rename)
                        {
                            // Rename rights are checked again here, and a refusal cancels the
                            // edit.
                            GroupInfo groups = GroupInfoCase.dicGroupInfo[fileFolder.GroupIdInt];
                            if (!(isGroupZhu(groups) || isManage(groups)))
                            {
                                MessageBox.Show("只有群管理员或群主可以创建文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.CancelEdit = true;
                                return;
                            }
                            if (e.Label != null && e.Label.Trim() != string.Empty)
                            {
                                string FileName = fileFolder.FolderName;
                                try
                                {
                                    fileFolder.FolderName = e.Label;
                                    // A duplicate restores the old name in both the node and the
                                    // object, then cancels.
                                    if (!BuinessSpace.BLLShareFileFolder.FileIsRepatName(fileFolder.FolderName, ParentId, fileFolder.GroupIdInt))
                                    {
                                        MessageBox.Show("同级文件夹下文件名不能重名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        e.Node.Text = FileName;
                                        fileFolder.FolderName = FileName;
                                        e.CancelEdit = true;
                                        return;
                                    }
                                    int result = teamWorkSynchronization.UpdateShareFileFolder(fileFolder);
                                    if (result == -1)
                                    {
                                        MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }

                                }
                                catch (Exception)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                // The local update runs only after the server accepted the rename.
                                BuinessSpace.BLLShareFileFolder.UpdateFileFolder(fileFolder);
                            }
                            else
                            {
                                if ((e.Label == null || e.Label.Trim() == string.Empty || e.Label.Trim() == "")
                                    && (e.Node.Text == null || e.Node.Text.Trim() == string.Empty || e.Label.Trim() == ""))
                                {
                                    MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    e.CancelEdit = true;
                                }
                                else
                                {
                                    e.CancelEdit = false;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }

            }
            else if (e.Node.Tag is ShareCardFolder)
            {
                // The card branch has no rights check before insert; the rename path checks
                // rights.
                ShareCardFolder cardFolder = e.Node.Tag as ShareCardFolder;
                try
                {
                    TreeNode parentNode = e.Node.Parent;
                    if (parentNode == null)
                    {
                        return;
                    }
                    ShareCardFolder parentFolder = parentNode.Tag as ShareCardFolder;
                    int ParentId = 0;
                    if (parentFolder == null)
                    {
                        ParentId = 0;
                    }
                    else
                    {
                        ParentId = parentFolder.ShareCardFolderID;
                    }
                    if ((e.Label == null || e.Label.Trim() == string.Empty) && (e.Node.Text == null || e.Node.Text == string.Empty))
                    {
                        if (FolderOperation == FolderOperation.Insert)
                        {
                            e.CancelEdit = true;
                            // The card version of getMaxNum also takes the group id first.
                            e.Node.Text = "新建文件夹(" + BuinessSpace.BLLShareCardFolder.getMaxNum(cardFolder.GroupIDInt, ParentId) + ")";
                            FolderOperation = FolderOperation.Empty;
                            try
                            {
                                cardFolder.ShareCardFolderName = e.Node.Text;
                                cardFolder.ShareFolderSet = e.Node.Index;
                                if (parentFolder == null)
                                {
                                    cardFolder.ShareCardParentFolderID = 0;
                                }
                                else
                                {
                                    cardFolder.ShareCardParentFolderID = parentFolder.ShareCardFolderID;
                                }
                                cardFolder.ShareUserIdInt = UserContext.Current.UserIdInt;
                                cardFolder.CreatedDate = DateTime.Now;
                                cardFolder.UpdatedDate = DateTime.Now;
                                // The returned id becomes ShareCardFolderID before the local
                                // create.
                                int result = teamWorkSynchronization.UpdateShareCardFolder(cardFolder);
                                if (result == -1)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                cardFolder.ShareCardFolderID = result;
                                cardFolder.ShareFolderSet = e.Node.Index;

                            }
                            catch (Exception)
                            {
                                MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            BuinessSpace.BLLShareCardFolder.CreateShareCardFolder(cardFolder);
                        }
                        // 编辑节点文本
                        else if (FolderOperation == FolderOperation.Rename)
                        {
                            e.CancelEdit = false;
                        }
                    }
                    else
                    {
                        if (FolderOperation == FolderOperation.Insert)
                        {
                            string label = e.Label;
                            e.Node.Text = label;
                            label = e.Node.Text;
                            if (string.IsNullOrEmpty(e.Node.Text.Trim()))
                            {
                                MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            // CardIsRepeat takes name, parent id, group id. False means a sibling
                            // already uses the name.
                            if (!BuinessSpace.BLLShareCardFolder.CardIsRepeat(label, ParentId, cardFolder.GroupIDInt))
                            {
                                MessageBox.Show("同级文件夹下文件名不能重名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.Node.Text = "新建文件夹(" + BuinessSpace.BLLShareCardFolder.getMaxNum(cardFolder.GroupIDInt, ParentId) + ")";
                                label = e.Node.Text;
                            }
                            e.CancelEdit = true;
                            try
                            {
                                cardFolder.ShareCardFolderName = label;
                                cardFolder.ShareFolderSet = e.Node.Index;
                                if (parentFolder == null)
                                {
                                    cardFolder.ShareCardParentFolderID = 0;
                                }
                                else
                                {
                                    cardFolder.ShareCardParentFolderID = parentFolder.ShareCardFolderID;
                                }
                                cardFolder.ShareUserIdInt = UserContext.Current.UserIdInt;
                                cardFolder.CreatedDate = DateTime.Now;
                                cardFolder.UpdatedDate = DateTime.Now;
                                int result = teamWorkSynchronization.UpdateShareCardFolder(cardFolder);
                                if (result == -1)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                cardFolder.ShareCardFolderID = result;
                                cardFolder.ShareFolderSet = e.Node.Index;

                            }
                            catch (Exception)
                            {
                                MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            BuinessSpace.BLLShareCardFolder.CreateShareCardFolder(cardFolder);
                        }
                        else if (FolderOperation == FolderOperation.Rename)
                        {
                            // Rename rights are checked when the card folder edit ends.
                            GroupInfo group1 = GroupInfoCase.dicGroupInfo[cardFolder.GroupIDInt];
                            if (!(isGroupZhu(group1) || isManage(group1)))
                            {
                                MessageBox.Show("只有群管理员或群主可以创建文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.CancelEdit = true;
                                return;
                            }
                            if (e.Label != null && e.Label.Trim() != string.Empty)
                            {
                                string ShareCardFolderName = cardFolder.ShareCardFolderName;
                                try
                                {
                                    cardFolder.ShareCardFolderName = e.Label;
                                    // Duplicate names restore the previous name on both node and
                                    // object.
                                    if (!BuinessSpace.BLLShareCardFolder.CardIsRepeat(cardFolder.ShareCardFolderName, ParentId, cardFolder.GroupIDInt))
                                    {
                                        MessageBox.Show("同级文件夹下文件名不能重名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        e.Node.Text = ShareCardFolderName;
                                        cardFolder.ShareCardFolderName = ShareCardFolderName;
                                        e.CancelEdit = true;
                                        return;
                                    }
                                    int result = teamWorkSynchronization.UpdateShareCardFolder(cardFolder);
                                    if (result == -1)
                                    {
                                        MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }

                                }
                                catch (Exception)
                                {
                                    MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                // The local card folder row is updated after the server call
                                // succeeds.
                                BuinessSpace.BLLShareCardFolder.UpdateCardFolder(cardFolder);
                            }
                            else
                            {
                                if ((e.Label == null || e.Label.Trim() == string.Empty || e.Label.Trim() == "")
                                    && (e.Node.Text == null || e.Node.Text.Trim() == string.Empty || e.Label.Trim() == ""))
                                {
                                    MessageBox.Show("文件夹名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    e.CancelEdit = true;
                                }
                                else
                                {
                                    e.CancelEdit = false;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            else if (e.Node.Tag is GroupInfo)
            {
                // A blank or unchanged label keeps the old name. Otherwise isUsing validates the
                // name. On success the group object takes the new name, the server is updated, and
                // then the local row is renamed and the GroupInfoCase entry refreshed. A
                // validation failure that comes with a message restores the node text and cancels.
                GroupInfo group = e.Node.Tag as GroupInfo;
                if (e.Label == null || e.Label.Trim() == string.Empty)
                {
                    e.CancelEdit = false;
                }
                else
                {
                    try
                    {
                        string aginName = e.Label;
                        string message = string.Empty;
                        if (isUsing(aginName, out message))
                        {
                            group.Name = e.Label;
                            e.CancelEdit = false;

                            // The server update follows the in-memory name change. -1 returns
                            // before the local rename.
                            int result = teamWorkSynchronization.UpdateGroupInfo(group);
                            if (result == -1)
                            {
                                MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        else
                        {
                            if (message != string.Empty)
                            {
                                MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.Node.Text = group.Name;
                                e.CancelEdit = true;
                            }
                            return;
                        }

                    }
                    catch (Exception)
                    {
                        MessageBox.Show("未同步到服务器，请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    BuinessSpace.BLLGroupInfo.ReName(group);
                    GroupInfoCase.AddGroupInfo(group);
                }
            }

            // LabelEdit stays off until a menu command turns it on again.
            GroupTreeView.LabelEdit = false;
            // Reports the edited node again so the content area reflects its new name.
            PossEumn(e.Node);
        }

        /// <summary>
        /// Maps the selected node to a GroupShareEnum value and sends it, together with the node,
        /// to OnCrrentGroupNodeChange. Most kinds are recognised by Name prefix. The fixed recent,
        /// own and others nodes and their period children, which share Names across categories, are
        /// recognised by the Name of their parent or grandparent. Example: group_LastTenNode_42
        /// under group_RecentShareNode_42 under group_AllBibNode_42 becomes BibLastTenNode.
        /// </summary>
        private void GroupTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode currentNode = e.Node;

            treeEvent = e;
            Object obj = null;
            if (currentNode != null)
            {
                // The four card-format tests are separate ifs ahead of the else-if chain. For
                // these nodes the chain ends in a parent-name branch whose inner tests do not
                // match, so their value survives.
                if (currentNode.Name.StartsWith("group_CardStyle_"))
                {
                    obj = GroupShareEnum.CardStyle;
                }

                if (currentNode.Name.StartsWith("group_CardImg_"))
                {
                    obj = GroupShareEnum.CardImg;
                }
                if (e.Node.Name.StartsWith("group_CardWeb_"))
                {
                    obj = GroupShareEnum.CardWeb;
                }
                if (e.Node.Name.StartsWith("group_CardOther_"))
                {
                    obj = GroupShareEnum.CardOther;
                }
                if (e.Node.Name.StartsWith("TeamworkNode"))
                {
                    obj = GroupShareEnum.GroupClub;
                }//点击的是群的节点
                else if (e.Node.Name.StartsWith("GroupInfoNode"))
                {
                    obj = GroupShareEnum.Group;
                }
                else if (e.Node.Name.StartsWith("ShareCardFolderNode"))
                {
                    //该节点是共享知识卡片文件夹节点
                    obj = GroupShareEnum.ShareKnowledgeCardFolder;
                }
                else if (e.Node.Name.StartsWith("ShareFileFolderNode"))
                {
                    //该节点是共享文件夹节点
                    obj = GroupShareEnum.ShareFileFloder;
                }
                else if (e.Node.Name.StartsWith("ShareBibFolderNode"))
                {
                    //该节点是共享题录文件夹节点
                    obj = GroupShareEnum.ShareBibliographyFolder;
                }
                else if (currentNode.Name.StartsWith("BibNoteFolder"))
                {
                    //该节点是共享笔记文件夹节点
                    obj = GroupShareEnum.ShareNoteFolder;
                }
                else if (e.Node.Name.StartsWith("group_BibNode"))
                {
                    //该节点是共享题录节点
                    obj = GroupShareEnum.ShareBibliography;
                }
                else if (e.Node.Name.StartsWith("group_NoteNode"))
                {
                    //该节点是共享笔记节点
                    obj = GroupShareEnum.ShareBibliographyNote;
                }
                else if (e.Node.Name.StartsWith("group_FileNode"))
                {
                    //该节点是共享文件节点
                    obj = GroupShareEnum.ShareFile;
                }
                else if (e.Node.Name.StartsWith("group_CardNode"))
                {
                    //该节点是共享知识卡片节点
                    obj = GroupShareEnum.ShareKnowledgeCard;
                }
                else if (e.Node.Name.StartsWith("group_ForumNode"))
                {
                    //该节点是群论坛节点
                    obj = GroupShareEnum.GroupBBS;
                }
                else if (e.Node.Name.StartsWith("group_MemberNode"))
                {
                    //该节点是群成员节点
                    obj = GroupShareEnum.GroupMember;
                }
                else if (e.Node.Name.StartsWith("group_ShareStatNode"))
                {
                    //该节点是群分享统计节点
                    int Index = Convert.ToInt32(Convert.ToInt32(e.Node.Name.Substring(e.Node.Name.LastIndexOf("_") + 1, e.Node.Name.Length - e.Node.Name.LastIndexOf("_") - 1)));
                    // Owners and managers get ShareTotal. Anyone else gets a message and the
                    // method returns before notifying, so the content area does not change.
                    GroupInfo group = GroupInfoCase.dicGroupInfo[Index];
                    if (group != null && (this.isManage(group) || this.isGroupZhu(group)))
                    {
                        obj = GroupShareEnum.ShareTotal;
                    }
                    else
                    {
                        MessageBox.Show("分享统计只有管理员或群主可以访问", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else if (e.Node.Name.StartsWith("group_CallingCardNode"))
                {
                    //该节点是我的群名片节点
                    obj = GroupShareEnum.MyGroupCard;
                }
                else if (e.Node.Name.StartsWith("group_ManageNode"))
                {
                    //该节点是群管理节点
                    obj = GroupShareEnum.GroupManager;
                }
                else if (e.Node.Name.StartsWith("group_GroupsSearchNode"))
                {
                    //该节点是群组搜索节点
                    obj = GroupShareEnum.GroupSearch;
                }
                else if (e.Node.Name.StartsWith("group_TopBibliography"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopBibliography;
                }
                else if (e.Node.Name.StartsWith("group_HotBibliographyNote"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopBibliographyNote;
                }
                else if (e.Node.Name.StartsWith("group_TopFile"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopFile;
                }
                else if (e.Node.Name.StartsWith("group_TopKnowledgeCard"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopKnowledgeCard;
                }
                else if (e.Node.Name.StartsWith("group_AllBibNode_"))
                {
                    //该节点是分享题录节点
                    obj = GroupShareEnum.AllBibliography;
                }
                else if (e.Node.Name.StartsWith("group_AllNoteNode_"))
                {
                    //该节点是分享笔记节点
                    obj = GroupShareEnum.AllNote;
                }
                else if (e.Node.Name.StartsWith("group_AllFileNode_"))
                {
                    //该节点是分享文件节点
                    obj = GroupShareEnum.AllBibliographyFile;
                }
                else if (e.Node.Name.StartsWith("group_AllCardNode_"))
                {
                    //该节点是分享卡片节点
                    obj = GroupShareEnum.AllKnowledgeCard;
                }
                else if (currentNode.Name.StartsWith("BibNoteFolder"))
                {
                    //该节点是共享笔记文件夹节点
                    obj = GroupShareEnum.ShareNoteFolder;
                }
                else if (currentNode.Name.StartsWith("group_BibNote_"))
                {
                    //该节点是分享笔记节点
                    obj = GroupShareEnum.AllBibliographyNote;
                }
                else if (e.Node.Name.StartsWith("CreateGroup"))
                {
                    //该节点是创建群组节点
                    obj = GroupShareEnum.CreateGroup;
                }
                else if (e.Node.Parent.Parent.Name.StartsWith("group_BibNote_"))
                {
                    // Period nodes are two levels below their category, so the grandparent's Name
                    // tells which category's recent list was chosen.
                    if (e.Node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.NoteLastTenNode;
                    }
                    else if (e.Node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.NoteLastWeekNode;
                    }
                    else if (e.Node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.NoteLastMonthNode;
                    }
                }
                else if (e.Node.Parent.Name.StartsWith("group_BibNote_"))
                {
                    if (e.Node.Name.StartsWith("group_TheirShareNode"))
                    {
                        obj = GroupShareEnum.NoteOwnerShare;
                    }
                    else if (e.Node.Name.StartsWith("group_otherShare"))
                    {
                        obj = GroupShareEnum.NoteOtherShare;
                    }
                    else if (e.Node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.NoteShareLast;
                    }

                }
                else if (e.Node.Parent.Parent.Name.StartsWith("group_AllBibNode_"))
                {
                    if (e.Node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.BibLastTenNode;
                    }
                    else if (e.Node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.BibLastWeekNode;
                    }
                    else if (e.Node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.BibLastMonthNode;
                    }
                }
                else if (e.Node.Parent.Name.StartsWith("group_AllBibNode_"))
                {
                    //该节点是最近分享二级节点
                    if (e.Node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.BibShareLast;
                    }
                    else if (e.Node.Name.StartsWith("group_TheirShareNode")) //该节点是自己分享二级节点
                    {
                        obj = GroupShareEnum.BibOwnerShare;
                    }
                    else if (e.Node.Name.StartsWith("group_otherShare"))    //该节点是别人分享二级节点
                    {
                        obj = GroupShareEnum.BibOtherShare;
                    }
                }
                else if (e.Node.Parent.Parent.Name.StartsWith("group_AllFileNode_"))
                {
                    //最近10篇
                    if (e.Node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.FileLastTenNode;
                    }
                    //最近一周
                    else if (e.Node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.FileLastWeekNode;
                    }
                    //最近一个月
                    else if (e.Node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.FileLastMonthNode;
                    }
                }
                else if (e.Node.Parent.Name.StartsWith("group_AllFileNode_"))
                {
                    // 该节点是最近分享二级节点
                    if (e.Node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.FileShareLast;
                    }
                    // 该节点是自己分享二级节点
                    else if (e.Node.Name.StartsWith("group_TheirShareNode"))
                    {
                        obj = GroupShareEnum.FileOwnerShare;
                    }
                    // 该节点是别人分享二级节点
                    else if (e.Node.Name.StartsWith("group_otherShare"))
                    {
                        obj = GroupShareEnum.FileOtherShare;
                    }
                }
                else if (e.Node.Parent.Parent.Name.StartsWith("group_AllCardNode_"))
                {
                    //最近10篇
                    if (e.Node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.CardLastTenNode;
                    }
                    //最近一周
                    else if (e.Node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.CardLastWeekNode;
                    }
                    //最近一个月
                    else if (e.Node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.CardLastMonthNode;
                    }
                }
                else if (e.Node.Parent.Name.StartsWith("group_AllCardNode_"))
                {
                    //该节点是最近分享二级节点
                    if (e.Node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.CardShareLast;
                    }
                    //该节点是自己分享二级节点
                    else if (e.Node.Name.StartsWith("group_TheirShareNode"))
                    {
                        obj = GroupShareEnum.CardOwnerShare;
                    }
                    //该节点是别人分享二级节点
                    else if (e.Node.Name.StartsWith("group_otherShare"))
                    {
                        obj = GroupShareEnum.CardOtherShare;
                    }
                }
            }
            // Once the handle exists, the notification always goes through Invoke. On the UI
            // thread, Invoke runs the delegate directly.
            if (this.Created)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    EvleVoApplication.Application.OnCrrentGroupNodeChange(obj, new object[] { e.Node });
                });
            }
            else
            {
                EvleVoApplication.Application.OnCrrentGroupNodeChange(obj, new object[] { e.Node });
            }

            // Every selection turns label editing off. Commands that edit turn it back on before
            // BeginEdit.
            GroupTreeView.LabelEdit = false;
        }

        /// <summary>
        /// Group menu items are not adjusted when the menu opens; each handler checks rights
        /// itself.
        /// </summary>
        private void contextMenuStripGroup_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Enables folder commands for the selected node. Any folder gets rename, delete, move and
        /// the share item for its kind. Folder creation is off at level 5 and deeper, and category
        /// roots disable everything but create. Levels: root 0, group 1, category 2, so folders
        /// nest at most three deep (levels 3 to 5). Items not touched in a case keep their previous
        /// state.
        /// </summary>
        private void contextMenuStripFolder_Opening(object sender, CancelEventArgs e)
        {
            TreeNode node = GroupTreeView.SelectedNode;

            if (node != null)
            {
                // 共享题录文件夹
                if (node.Tag is ShareBibFolder)
                {
                    ToolStripMenuAgainName.Enabled = true;
                    ToolStripMenuDelFolder.Enabled = true;
                    ToolStripMenuShareBib.Enabled = true;
                    ToolStripMenuShareFile.Enabled = false;
                    ToolStripMenuShareCard.Enabled = false;
                    ToolStripMenuRemoveUp.Enabled = true;
                    ToolStripMenuRemoveDown.Enabled = true;
                }
                //共享文件文件夹
                if (node.Tag is ShareFileFolder)
                {
                    ToolStripMenuAgainName.Enabled = true;
                    ToolStripMenuDelFolder.Enabled = true;
                    ToolStripMenuShareBib.Enabled = false;
                    ToolStripMenuShareFile.Enabled = true;
                    ToolStripMenuShareCard.Enabled = false;
                    ToolStripMenuRemoveUp.Enabled = true;
                    ToolStripMenuRemoveDown.Enabled = true;
                }

                //共享卡片文件夹
                if (node.Tag is ShareCardFolder)
                {
                    ToolStripMenuAgainName.Enabled = true;
                    ToolStripMenuDelFolder.Enabled = true;
                    ToolStripMenuShareBib.Enabled = false;
                    ToolStripMenuShareFile.Enabled = false;
                    ToolStripMenuShareCard.Enabled = true;
                    ToolStripMenuRemoveUp.Enabled = true;
                    ToolStripMenuRemoveDown.Enabled = true;
                }
                else
                {
                    ToolStripMenuShareCard.Enabled = false;
                }
                if (node.Level >= 5)
                {
                    ToolStripMenuAgainName.Enabled = true;
                    ToolStripMenuCreateFolder.Enabled = false;
                    ToolStripMenuDelFolder.Enabled = true;
                    ToolStripMenuRemoveUp.Enabled = true;
                    ToolStripMenuRemoveDown.Enabled = true;
                }
                else
                {
                    ToolStripMenuCreateFolder.Enabled = true;
                }

                // Category nodes also carry id-0 folder Tags, so this last block overrides the
                // folder cases above and leaves only create enabled.
                if (node.Name.StartsWith("group_AllBibNode") || node.Name.StartsWith("group_AllCardNode") || node.Name.StartsWith("group_AllFileNode"))
                {
                    ToolStripMenuAgainName.Enabled = false;
                    ToolStripMenuDelFolder.Enabled = false;
                    ToolStripMenuShareBib.Enabled = false;
                    ToolStripMenuShareFile.Enabled = false;
                    ToolStripMenuShareCard.Enabled = false;
                    ToolStripMenuRemoveUp.Enabled = false;
                    ToolStripMenuRemoveDown.Enabled = false;
                    ToolStripMenuCreateFolder.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Same Name-to-enum mapping as AfterSelect, called when AfterSelect does not fire: a click
        /// on the already selected node, a right click, or a finished edit. Two differences: an
        /// unauthorized share-stat node returns silently without notifying, and group_AllNoteNode_
        /// maps to AllBibliographyNote.
        /// </summary>
        private void PossEumn(TreeNode node)
        {
            object obj = null;
            if (node != null)
            {
                if (node.Name.StartsWith("group_CardStyle_"))
                {
                    obj = GroupShareEnum.CardStyle;
                }

                if (node.Name.StartsWith("group_CardImg_"))
                {
                    obj = GroupShareEnum.CardImg;
                }
                if (node.Name.StartsWith("group_CardWeb_"))
                {
                    obj = GroupShareEnum.CardWeb;
                }
                if (node.Name.StartsWith("group_CardOther_"))
                {
                    obj = GroupShareEnum.CardOther;
                }
                if (node.Name.StartsWith("TeamworkNode"))
                {
                    obj = GroupShareEnum.GroupClub;
                }//点击的是群的节点
                else if (node.Name.StartsWith("GroupInfoNode"))
                {
                    obj = GroupShareEnum.Group;
                }
                else if (node.Name.StartsWith("ShareCardFolderNode"))
                {
                    //该节点是共享知识卡片文件夹节点
                    obj = GroupShareEnum.ShareKnowledgeCardFolder;
                }
                else if (node.Name.StartsWith("ShareFileFolderNode"))
                {
                    //该节点是共享文件夹节点
                    obj = GroupShareEnum.ShareFileFloder;
                }
                else if (node.Name.StartsWith("ShareBibFolderNode"))
                {
                    //该节点是共享题录文件夹节点
                    obj = GroupShareEnum.ShareBibliographyFolder;
                }
                else if (node.Name.StartsWith("BibNoteFolder"))
                {
                    //该节点是共享笔记文件夹节点
                    obj = GroupShareEnum.ShareNoteFolder;
                }
                else if (node.Name.StartsWith("group_BibNode"))
                {
                    //该节点是共享题录节点
                    obj = GroupShareEnum.ShareBibliography;
                }
                else if (node.Name.StartsWith("group_NoteNode"))
                {
                    //该节点是共享笔记节点
                    obj = GroupShareEnum.ShareBibliographyNote;
                }
                else if (node.Name.StartsWith("group_FileNode"))
                {
                    //该节点是共享文件节点
                    obj = GroupShareEnum.ShareFile;
                }
                else if (node.Name.StartsWith("group_CardNode"))
                {
                    //该节点是共享知识卡片节点
                    obj = GroupShareEnum.ShareKnowledgeCard;
                }
                else if (node.Name.StartsWith("group_ForumNode"))
                {
                    //该节点是群论坛节点
                    obj = GroupShareEnum.GroupBBS;
                }
                else if (node.Name.StartsWith("group_MemberNode"))
                {
                    //该节点是群成员节点
                    obj = GroupShareEnum.GroupMember;
                }
                else if (node.Name.StartsWith("group_ShareStatNode"))
                {
                    //该节点是群分享统计节点
                    int Index = Convert.ToInt32(Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf("_") + 1, node.Name.Length - node.Name.LastIndexOf("_") - 1)));
                    // Rights are checked again here because this path is reached without
                    // AfterSelect's check.
                    GroupInfo group = GroupInfoCase.dicGroupInfo[Index];
                    if (group != null && (this.isManage(group) || this.isGroupZhu(group)))
                    {
                        obj = GroupShareEnum.ShareTotal;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (node.Name.StartsWith("group_CallingCardNode"))
                {
                    //该节点是我的群名片节点
                    obj = GroupShareEnum.MyGroupCard;
                }
                else if (node.Name.StartsWith("group_ManageNode"))
                {
                    //该节点是群管理节点
                    obj = GroupShareEnum.GroupManager;
                }
                else if (node.Name.StartsWith("group_GroupsSearchNode"))
                {
                    //该节点是群组搜索节点
                    obj = GroupShareEnum.GroupSearch;
                }
                else if (node.Name.StartsWith("group_TopBibliography"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopBibliography;
                }
                else if (node.Name.StartsWith("group_HotBibliographyNote"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopBibliographyNote;
                }
                else if (node.Name.StartsWith("group_TopFile"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopFile;
                }
                else if (node.Name.StartsWith("group_TopKnowledgeCard"))
                {
                    //该节点是精华节点
                    obj = GroupShareEnum.TopKnowledgeCard;
                }
                else if (node.Name.StartsWith("group_AllBibNode_"))
                {
                    //该节点是分享题录节点
                    obj = GroupShareEnum.AllBibliography;
                }
                else if (node.Name.StartsWith("group_AllNoteNode_"))
                {
                    //该节点是分享笔记节点
                    obj = GroupShareEnum.AllBibliographyNote;
                }
                else if (node.Name.StartsWith("group_AllFileNode_"))
                {
                    //该节点是分享文件节点
                    obj = GroupShareEnum.AllBibliographyFile;
                }
                else if (node.Name.StartsWith("group_AllCardNode_"))
                {
                    //该节点是分享卡片节点
                    obj = GroupShareEnum.AllKnowledgeCard;
                }
                else if (node.Name.StartsWith("BibNoteFolder"))
                {
                    //该节点是共享笔记文件夹节点
                    obj = GroupShareEnum.ShareNoteFolder;
                }
                else if (node.Name.StartsWith("group_BibNote_"))
                {
                    //该节点是分享笔记节点
                    obj = GroupShareEnum.AllBibliographyNote;
                }
                else if (node.Parent.Parent.Name.StartsWith("group_BibNote_"))
                {
                    // Grandparent group_BibNote_ marks the period nodes of the note category.
                    if (node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.NoteLastTenNode;
                    }
                    else if (node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.NoteLastWeekNode;
                    }
                    else if (node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.NoteLastMonthNode;
                    }
                }
                else if (node.Parent.Name.StartsWith("group_BibNote_"))
                {
                    //该节点是自己分享二级节点
                    if (node.Name.StartsWith("group_TheirShareNode"))
                    {
                        obj = GroupShareEnum.NoteOwnerShare;
                    }
                    //该节点是别人分享二级节点
                    else if (node.Name.StartsWith("group_otherShare"))
                    {
                        obj = GroupShareEnum.NoteOtherShare;
                    }
                    //该节点是最近分享二级节点
                    else if (node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.NoteShareLast;
                    }

                }
                else if (node.Parent.Parent.Name.StartsWith("group_AllBibNode_"))
                {
                    if (node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.BibLastTenNode;
                    }
                    else if (node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.BibLastWeekNode;
                    }
                    else if (node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.BibLastMonthNode;
                    }
                }
                else if (node.Parent.Name.StartsWith("group_AllBibNode_"))
                {
                    //该节点是最近分享二级节点
                    if (node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.BibShareLast;
                    }
                    else if (node.Name.StartsWith("group_TheirShareNode")) //该节点是自己分享二级节点
                    {
                        obj = GroupShareEnum.BibOwnerShare;
                    }
                    else if (node.Name.StartsWith("group_otherShare"))    //该节点是别人分享二级节点
                    {
                        obj = GroupShareEnum.BibOtherShare;
                    }
                }
                else if (node.Parent.Parent.Name.StartsWith("group_AllFileNode_"))
                {
                    //最近10篇
                    if (node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.FileLastTenNode;
                    }
                    //最近一周
                    else if (node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.FileLastWeekNode;
                    }
                    //最近一个月
                    else if (node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.FileLastMonthNode;
                    }
                }
                else if (node.Parent.Name.StartsWith("group_AllFileNode_"))
                {
                    // 该节点是最近分享二级节点
                    if (node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.FileShareLast;
                    }
                    // 该节点是自己分享二级节点
                    else if (node.Name.StartsWith("group_TheirShareNode"))
                    {
                        obj = GroupShareEnum.FileOwnerShare;
                    }
                    // 该节点是别人分享二级节点
                    else if (node.Name.StartsWith("group_otherShare"))
                    {
                        obj = GroupShareEnum.FileOtherShare;
                    }
                }
                else if (node.Parent.Parent.Name.StartsWith("group_AllCardNode_"))
                {
                    //最近10篇
                    if (node.Name.StartsWith("group_LastTenNode"))
                    {
                        obj = GroupShareEnum.CardLastTenNode;
                    }
                    //最近一周
                    else if (node.Name.StartsWith("group_LastWeekNode"))
                    {
                        obj = GroupShareEnum.CardLastWeekNode;
                    }
                    //最近一个月
                    else if (node.Name.StartsWith("group_LastMonthNode"))
                    {
                        obj = GroupShareEnum.CardLastMonthNode;
                    }
                }
                else if (node.Parent.Name.StartsWith("group_AllCardNode_"))
                {
                    //该节点是最近分享二级节点
                    if (node.Name.StartsWith("group_RecentShareNode"))
                    {
                        obj = GroupShareEnum.CardShareLast;
                    }
                    //该节点是自己分享二级节点
                    else if (node.Name.StartsWith("group_TheirShareNode"))
                    {
                        obj = GroupShareEnum.CardOwnerShare;
                    }
                    //该节点是别人分享二级节点
                    else if (node.Name.StartsWith("group_otherShare"))
                    {
                        obj = GroupShareEnum.CardOtherShare;
                    }
                }
            }
            // Notification goes through Invoke once the handle exists, as in AfterSelect.
            if (this.Created)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    EvleVoApplication.Application.OnCrrentGroupNodeChange(obj, new object[] { node });
                });
            }
            else
            {
                EvleVoApplication.Application.OnCrrentGroupNodeChange(obj, new object[] { node });
            }
        }
        /// <summary>
        /// A right click selects the node under the cursor, and clicks on empty space do nothing.
        /// </summary>
        private void GroupTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode node = GroupTreeView.GetNodeAt(new Point(e.Location.X, e.Location.Y));
            if (e.Button == MouseButtons.Right)
            {
                if (node == null)
                {
                    return;
                }
                else
                {
                    // The handler is removed and re-added around the assignment, so a right click
                    // does not raise AfterSelect. Delegates to the same method compare equal, so
                    // exactly one subscription remains.
                    GroupTreeView.AfterSelect -= new TreeViewEventHandler(GroupTreeView_AfterSelect);
                    GroupTreeView.SelectedNode = node;
                    GroupTreeView.AfterSelect += new TreeViewEventHandler(GroupTreeView_AfterSelect);
                }
            }
            // AfterSelect does not fire when the clicked node is already selected, nor for the
            // right click above. PossEumn raises the node change in those cases. When this click's
            // mouse-down selected the node, AfterSelect has already raised it.
            if (node != null && node == GroupTreeView.SelectedNode)
            {
                // A matching treeEvent raised by mouse means AfterSelect already reported this
                // click. It is cleared, so the next click on the same node goes to PossEumn.
                if (treeEvent != null && treeEvent.Node == node && treeEvent.Action == TreeViewAction.ByMouse)
                {
                    treeEvent = null;
                }
                else
                {
                    PossEumn(node);
                }
            }
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// Applies one group update from synchronization. A known group's node is removed when
        /// Deleted is Del, otherwise retitled and re-tagged; an unknown, non-deleted group gets a
        /// subtree from GroupNode. A group present in dicGroups then triggers LoadSynGroupTreeNode.
        /// The marshalled path also removes or refreshes the GroupInfoCase entry for known groups;
        /// the direct path updates GroupInfoCase only when it adds a new group.
        /// </summary>
        public void SynchronizaGroupInfo(GroupInfo group)
        {
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    if (group == null)
                    { return; }
                    TreeNode parentNode = GroupTreeView.Nodes["TeamworkNode"];
                    TreeNode groupNode = GetNodeByGroupInfo(group);
                    if (groupNode != null)
                    {
                        if (group.Deleted == "Del")
                        {
                            if (groupNode != null && parentNode != null)
                            {
                                parentNode.Nodes.Remove(groupNode);
                            }
                            GroupInfoCase.DelGroupInfo(group);
                            return;
                        }
                        if (groupNode.Text == group.Name)
                        {
                            groupNode.Tag = group;
                        }
                        else
                        {
                            groupNode.Text = group.Name;
                            groupNode.Tag = group;
                        }
                        GroupInfoCase.AddGroupInfo(group);
                        // The lock guards dicGroups, which LoadSynGroupTreeNode locks again.
                        // Monitor locks are re-entrant for the owning thread, so the nested lock
                        // does not block.
                        lock (dicGroups)
                        {
                            if (dicGroups.ContainsKey(group.GroupIdInt))
                            {
                                LoadSynGroupTreeNode(parentNode, group);
                            }
                        }
                    }
                    else
                    {

                        // GroupNode builds the subtree without folders. Folders arrive through the
                        // Synchroniza*Folder methods or LoadSynGroupTreeNode.
                        groupNode = GroupNode(group);

                        if (parentNode != null)
                        {
                            if (group.Deleted == "Del")
                            {
                                return;
                            }
                            parentNode.Nodes.Add(groupNode);
                            GroupInfoCase.AddGroupInfo(group);
                        }
                        lock (dicGroups)
                        {
                            // A new group is recorded in dicGroups and then loaded at once.
                            // LoadSynGroupTreeNode removes the entry again when its walk
                            // completes.
                            if (!dicGroups.ContainsKey(group.GroupIdInt))
                            {
                                dicGroups.Add(group.GroupIdInt, group);
                            }
                        }
                        lock (dicGroups)
                        {
                            if (dicGroups.ContainsKey(group.GroupIdInt))
                            {
                                LoadSynGroupTreeNode(parentNode, group);
                            }
                        }
                    }
                });
            }
            else
            {
                // Same handling as the marshalled block, run directly on the calling thread.
                if (group == null)
                { return; }
                TreeNode parentNode = GroupTreeView.Nodes["TeamworkNode"];
                TreeNode groupNode = GetNodeByGroupInfo(group);

                if (groupNode != null)
                {
                    if (group.Deleted == "Del")
                    {
                        if (groupNode != null && parentNode != null)
                        {
                            parentNode.Nodes.Remove(groupNode);
                        }
                        return;
                    }
                    if (groupNode.Text == group.Name)
                    {
                        groupNode.Tag = group;
                    }
                    else
                    {
                        groupNode.Text = group.Name;
                        groupNode.Tag = group;
                    }
                    lock (dicGroups)
                    {
                        if (dicGroups.ContainsKey(group.GroupIdInt))
                        {
                            LoadSynGroupTreeNode(parentNode, group);
                        }
                    }
                }
                else
                {
                    if (parentNode != null)
                    {
                        if (group.Deleted == "Del")
                        {
                            return;
                        }
                        groupNode = GroupNode(group);
                        parentNode.Nodes.Add(groupNode);
                        GroupInfoCase.AddGroupInfo(group);
                    }
                    lock (dicGroups)
                    {
                        if (!dicGroups.ContainsKey(group.GroupIdInt))
                        {
                            dicGroups.Add(group.GroupIdInt, group);
                        }
                    }
                    lock (dicGroups)
                    {
                        if (dicGroups.ContainsKey(group.GroupIdInt))
                        {
                            LoadSynGroupTreeNode(parentNode, group);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 迭代加载更新群个数及其文件数据
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="group"></param>
        public void LoadSynGroupTreeNode(TreeNode parentNode, GroupInfo group)
        {
            // When the group is in dicGroups, walks every group in that dictionary. It creates a
            // group node for any that lacks one, and for each group's category nodes attaches
            // queued folders starting from id-0 roots: bib from shareBibFolderList on both bib and
            // note sides, cards from dicCardFolder, files from dicFileFolder. Then it removes the
            // group's entry. A group marked Del ends the method at once.
            if (parentNode == null || parentNode == null)
            { return; }
            lock (dicGroups)
            {
                if (dicGroups.ContainsKey(group.GroupIdInt))
                {
                    foreach (KeyValuePair<int, GroupInfo> kv in dicGroups)
                    {

                        GroupInfo childGroup = kv.Value;
                        if (childGroup.Deleted == "Del")
                        {
                            return;
                        }
                        TreeNode childNode = GetNodeByGroupInfo(childGroup);
                        if (childNode == null)
                        {
                            if (childGroup.Deleted != "Del")
                            {
                                childNode = GroupNode(childGroup);
                                parentNode.Nodes.Add(childNode);
                            }
                            else
                            {
                                return;
                            }


                        }
                        foreach (TreeNode node in childNode.Nodes)
                        {
                            if (node.Name.StartsWith("group_AllBibNode_"))
                            {
                                // Bib folders are attached on both the bib and the note side, so
                                // the walk runs only when the group's group_BibNote_ node is found
                                // by Name in the same group subtree.
                                if (node.Parent.Nodes.Find("group_BibNote_" + childGroup.GroupIdInt, true).Length > 0)
                                {
                                    TreeNode noteParentNode = node.Parent.Nodes.Find("group_BibNote_" + childGroup.GroupIdInt, true)[0];
                                    if (noteParentNode != null)
                                    {
                                        // An id-0 root means the walk starts with queued top-level
                                        // folders of this group.
                                        LoadSynBibFolderTreeNode(node, new ShareBibFolder { ShareFolderId = 0 }, childGroup.GroupIdInt, noteParentNode);
                                    }
                                }
                            }
                            else if (node.Name.StartsWith("group_AllCardNode_"))
                            {
                                LoadSynCardFolderTreeNode(node, new ShareCardFolder { ShareCardFolderID = 0 }, childGroup.GroupIdInt);
                            }
                            else if (node.Name.StartsWith("group_AllFileNode_"))
                            {
                                LoadSynFileFolderTreeNode(node, new ShareFileFolder { FolderId = 0 }, childGroup.GroupIdInt);
                            }

                        }
                    }
                    dicGroups.Remove(group.GroupIdInt);
                }

            }
        }

        /// <summary>
        /// 根据群信息，创建群的节点
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public TreeNode GroupNode(GroupInfo group)
        {
            // Builds the same subtree as LoadGroup but returns it unattached, with no folder
            // loading and no thread marshalling; the caller adds it to the root. Here the
            // share-stat node uses the GroupCount image instead of ShareCount.
            TreeNode parentNode = GroupTreeView.Nodes["TeamworkNode"];
            parentNode.ImageKey = "TemaWork";
            parentNode.SelectedImageKey = "TemaWork";
            if (parentNode != null)
            {
                // Expands the root so a newly added group is visible.
                parentNode.Expand();
            }
            TreeNode groupNode = new TreeNode();
            groupNode.Name = "GroupInfoNode";
            groupNode.Text = group.Name;
            groupNode.Tag = group;
            groupNode.SelectedImageKey = "Group";
            groupNode.ImageKey = "Group";
            groupNode.ContextMenuStrip = contextMenuStripGroup;

            TreeNode group_AllBibNode = CreateNode("分享题录");
            group_AllBibNode.Name = "group_AllBibNode_" + group.GroupIdInt;
            group_AllBibNode.ImageKey = "ShareBib";
            group_AllBibNode.SelectedImageKey = "ShareBib";
            group_AllBibNode.ContextMenuStrip = contextMenuStripFolder;
            TreeNode group_AllFileNode = CreateNode("分享文件");
            group_AllFileNode.Name = "group_AllFileNode_" + group.GroupIdInt;
            group_AllFileNode.ImageKey = "ShareFile";
            group_AllFileNode.SelectedImageKey = "ShareFile";
            group_AllFileNode.ContextMenuStrip = contextMenuStripFolder;
            TreeNode group_AllCardNode = CreateNode("分享卡片");
            group_AllCardNode.Name = "group_AllCardNode_" + group.GroupIdInt;
            group_AllCardNode.ImageKey = "ShareCard";
            group_AllCardNode.SelectedImageKey = "ShareCard";
            group_AllCardNode.ContextMenuStrip = contextMenuStripFolder;

            TreeNode group_ForumNode = CreateNode("群论坛");
            group_ForumNode.ImageKey = "GroupBBS";
            group_ForumNode.SelectedImageKey = "GroupBBS";
            group_ForumNode.Name = "group_ForumNode_" + group.GroupIdInt;
            TreeNode group_MemberNode = CreateNode("群成员");
            group_MemberNode.ImageKey = "GroupMember";
            group_MemberNode.SelectedImageKey = "GroupMember";
            group_MemberNode.Name = "group_MemberNode_" + group.GroupIdInt;
            TreeNode group_ShareStatNode = CreateNode("分享统计");
            group_ShareStatNode.ImageKey = "GroupCount";
            group_ShareStatNode.SelectedImageKey = "GroupCount";
            group_ShareStatNode.Name = "group_ShareStatNode_" + group.GroupIdInt;
            TreeNode group_CallingCardNode = CreateNode("我的群名片");
            group_CallingCardNode.ImageKey = "GroupCard";
            group_CallingCardNode.SelectedImageKey = "GroupCard";
            group_CallingCardNode.Name = "group_CallingCardNode_" + group.GroupIdInt;
            TreeNode group_ManageNode = CreateNode("群管理");
            group_ManageNode.ImageKey = "GroupManage";
            group_ManageNode.SelectedImageKey = "GroupManage";
            group_ManageNode.Name = "group_ManageNode_" + group.GroupIdInt;

            //创建最近分享的节点数据
            TreeNode group_RecentShareNode = CreateNode("最新分享");
            group_RecentShareNode.ImageKey = "BigIndex";
            group_RecentShareNode.SelectedImageKey = "BigIndex";

            group_RecentShareNode.Name = "group_RecentShareNode_" + group.GroupIdInt;

            TreeNode group_LastTenNode = CreateNode("最近10篇");
            group_LastTenNode.ImageKey = "Index";
            group_LastTenNode.SelectedImageKey = "Index";
            group_LastTenNode.Name = "group_LastTenNode_" + group.GroupIdInt;
            TreeNode group_LastWeekNode = CreateNode("最近一周");
            group_LastWeekNode.ImageKey = "Index";
            group_LastWeekNode.SelectedImageKey = "Index";
            group_LastWeekNode.Name = "group_LastWeekNode_" + group.GroupIdInt;
            TreeNode group_LastMonthNode = CreateNode("最近一个月");
            group_LastMonthNode.ImageKey = "Index";
            group_LastMonthNode.SelectedImageKey = "Index";
            group_LastMonthNode.Name = "group_LastMonthNode_" + group.GroupIdInt;

            TreeNode group_TheirShareNode = CreateNode("自己分享");
            group_TheirShareNode.ImageKey = "BigIndex";
            group_TheirShareNode.SelectedImageKey = "BigIndex";
            group_TheirShareNode.Name = "group_TheirShareNode_" + group.GroupIdInt;
            TreeNode group_otherShare = CreateNode("别人分享");
            group_otherShare.ImageKey = "BigIndex";
            group_otherShare.SelectedImageKey = "BigIndex";
            group_otherShare.Name = "group_otherShare_" + group.GroupIdInt;

            TreeNode group_TopBibliography = CreateNode("精华题录");
            group_TopBibliography.ImageKey = "BigIndex";
            group_TopBibliography.SelectedImageKey = "BigIndex";
            group_TopBibliography.Name = "group_TopBibliography_" + group.GroupIdInt;

            TreeNode group_HotBibliographyNote = CreateNode("精华笔记");
            group_HotBibliographyNote.ImageKey = "BigIndex";
            group_HotBibliographyNote.SelectedImageKey = "BigIndex";
            group_HotBibliographyNote.Name = "group_HotBibliographyNote_" + group.GroupIdInt;

            TreeNode group_TopFile = CreateNode("精华文件");
            group_TopFile.ImageKey = "BigIndex";
            group_TopFile.SelectedImageKey = "BigIndex";
            group_TopFile.Name = "group_TopFile_" + group.GroupIdInt;

            TreeNode group_TopKnowledgeCard = CreateNode("精华卡片");
            group_TopKnowledgeCard.ImageKey = "BigIndex";
            group_TopKnowledgeCard.SelectedImageKey = "BigIndex";
            group_TopKnowledgeCard.Name = "group_TopKnowledgeCard_" + group.GroupIdInt;

            TreeNode group_BibNote = CreateNode("分享笔记");
            group_BibNote.ImageKey = "BibNote";
            group_BibNote.SelectedImageKey = "BibNote";
            group_BibNote.Name = "group_BibNote_" + group.GroupIdInt;

            //创建卡片格式节点数据
            TreeNode group_CardStyle = CreateNode("卡片格式");
            group_CardStyle.SelectedImageKey = "BigIndex";
            group_CardStyle.ImageKey = "BigIndex";
            group_CardStyle.Name = "group_CardStyle_" + group.GroupIdInt;

            TreeNode group_CardImg = CreateNode("图片");
            group_CardImg.ImageKey = "CardImg";
            group_CardImg.SelectedImageKey = "CardImg";
            group_CardImg.Name = "group_CardImg_" + group.GroupIdInt;

            TreeNode group_CardWeb = CreateNode("网页");
            group_CardWeb.ImageKey = "CardWeb";
            group_CardWeb.SelectedImageKey = "CardWeb";
            group_CardWeb.Name = "group_CardWeb_" + group.GroupIdInt;

            TreeNode group_CardOther = CreateNode("其他");
            group_CardOther.ImageKey = "CardOther";
            group_CardOther.SelectedImageKey = "CardOther";
            group_CardOther.Name = "group_CardOther_" + group.GroupIdInt;

            group_RecentShareNode.Nodes.Add(group_LastTenNode);
            group_RecentShareNode.Nodes.Add(group_LastWeekNode);
            group_RecentShareNode.Nodes.Add(group_LastMonthNode);

            group_CardStyle.Nodes.Add(group_CardWeb);
            group_CardStyle.Nodes.Add(group_CardImg);
            group_CardStyle.Nodes.Add(group_CardOther);

            groupNode.Nodes.Add(group_AllBibNode);
            groupNode.Nodes.Add(group_AllCardNode);
            groupNode.Nodes.Add(group_AllFileNode);
            groupNode.Nodes.Add(group_BibNote);
            groupNode.Nodes.Add(group_MemberNode);
            groupNode.Nodes.Add(group_ShareStatNode);
            groupNode.Nodes.Add(group_CallingCardNode);
            groupNode.Nodes.Add(group_ManageNode);

            //加载共享资源
            group_AllBibNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
            // The same fixed nodes are cloned under each category as in LoadGroup. With no folders
            // yet, later folder inserts go before these through getTreeIndex.
            group_AllBibNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
            group_AllBibNode.Nodes.Add(group_otherShare.Clone() as TreeNode);


            group_AllCardNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
            group_AllCardNode.Nodes.Add(group_CardStyle);
            group_AllCardNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
            group_AllCardNode.Nodes.Add(group_otherShare.Clone() as TreeNode);


            group_AllFileNode.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
            group_AllFileNode.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
            group_AllFileNode.Nodes.Add(group_otherShare.Clone() as TreeNode);

            group_BibNote.Nodes.Add(group_RecentShareNode.Clone() as TreeNode);
            group_BibNote.Nodes.Add(group_TheirShareNode.Clone() as TreeNode);
            group_BibNote.Nodes.Add(group_otherShare.Clone() as TreeNode);

            // The caller must add the returned node under TeamworkNode; GetNodeByGroupInfo
            // searches only there.
            return groupNode;

        }
        /// <summary>
        /// 根据群在tree上搜索群对应的节点
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public TreeNode GetNodeByGroupInfo(GroupInfo group)
        {
            // Searches the whole root subtree for nodes named GroupInfoNode and matches by
            // GroupIdInt, so a renamed group still matches. A null group gives null.
            if (group == null)
            { return null; }
            TreeNode[] groupNodes = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("GroupInfoNode", true);
            if (groupNodes != null)
            {
                foreach (TreeNode node in groupNodes)
                {
                    if (node.Tag is GroupInfo && (node.Tag as GroupInfo).GroupIdInt == group.GroupIdInt)
                    {
                        return node;
                    }
                }

            }
            return null;
        }
        /// <summary>
        /// 根据共享题录文件夹在tree上搜索文件夹对应的节点
        /// </summary>
        /// <param name="shareFolder"></param>
        /// <returns></returns>
        private TreeNode GetTreeNodeByBibFolder(ShareBibFolder shareFolder)
        {
            // Searches only bib-side nodes named ShareBibFolderNode and matches both folder id and
            // group id; note copies are found by GetNodeByShareBib instead. A null folder gives
            // null.
            if (shareFolder == null)
            { return null; }
            TreeNode[] bibFolder = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("ShareBibFolderNode", true);
            if (bibFolder != null)
            {
                foreach (TreeNode node in bibFolder)
                {
                    if (node.Tag is ShareBibFolder && (node.Tag as ShareBibFolder).ShareFolderId == shareFolder.ShareFolderId && (node.Tag as ShareBibFolder).GroupIdInt == shareFolder.GroupIdInt)
                    {
                        return node;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// 根据群分享题录文件夹更新分享题录树
        /// </summary>
        /// <param name="shareFolder"></param>
        public void SynchronizaBibFolder(ShareBibFolder shareFolder)
        {
            // Runs InintShareBib on the UI thread when needed and swallows any exception, so a
            // failed update leaves the tree as it stood at the failure.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        InintShareBib(shareFolder);
                    }
                    catch (Exception)
                    {

                    }
                });
            }
            else
            {
                try
                {
                    InintShareBib(shareFolder);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Applies one bib folder update to both the bib and note sides. A folder that isCanAdd
        /// rejects is queued in shareBibFolderList for LoadSynBibFolderTreeNode. A known folder is
        /// removed when marked Del, otherwise its nodes take the new name and Tag. A new folder
        /// goes at the category root ahead of the fixed nodes, or at the end of its parent folder's
        /// children, and then its queued children are attached.
        /// </summary>
        private void InintShareBib(ShareBibFolder shareFolder)
        {
            if (shareFolder == null)
            { return; }
            if (!(isCanAdd(shareFolder)))
            {
              
                    // Queued folders stay in the list: LoadSynBibFolderTreeNode reads them but
                    // does not remove them.
                    shareBibFolderList.Add(shareFolder);
               
                return;
            }
            TreeNode parentCard = null;
            TreeNode parentNote = null;
            TreeNode[] parentCards = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("group_AllBibNode_" + shareFolder.GroupIdInt, true);
            TreeNode[] parentNotes = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("group_BibNote_" + shareFolder.GroupIdInt, true);

            TreeNode realChildCard = null;
            TreeNode realChildNote = null;

            ShareBibFolder bibParentFolder = null;
            // The parent folder is read from the local store by group and parent id. It is used
            // only when ParentId is not 0.
            bibParentFolder = BuinessSpace.BLLShareBibFolder.GetFolderByGroupIDAndFolderId(shareFolder.GroupIdInt, shareFolder.ParentId);

            if (parentCards != null && parentCards.Length > 0)
            {
                parentCard = parentCards[0];
            }
            if (parentNotes != null && parentNotes.Length > 0)
            {
                parentNote = parentNotes[0];
            }
            // Top-level folders go under the group's category and note roots; others go under the
            // bib and note nodes of their parent folder.
            if (shareFolder.ParentId == 0)
            {
                realChildCard = parentCard;
                realChildNote = parentNote;
            }
            else
            {
                realChildCard = GetTreeNodeByBibFolder(bibParentFolder);
                realChildNote = GetNodeByShareBib(bibParentFolder);
            }
            TreeNode shareBibCardNode = GetTreeNodeByBibFolder(shareFolder);
            TreeNode noteBibCardNode = GetNodeByShareBib(shareFolder);
            if (shareBibCardNode != null)
            {
                if (shareFolder.Deleted == "Del")
                {
                    realChildCard.Nodes.Remove(shareBibCardNode);
                    if (noteBibCardNode != null)
                    {
                        realChildNote.Nodes.Remove(noteBibCardNode);
                    }
                    return;
                }

                // Same name: only the Tags are refreshed. A different name updates both the bib
                // and note nodes.
                if (shareFolder.ShareFolderName == shareBibCardNode.Text)
                {
                    if (shareBibCardNode != null)
                    {
                        shareBibCardNode.Tag = shareFolder;
                    }
                    if (noteBibCardNode != null)
                    {
                        noteBibCardNode.Tag = shareFolder;
                    }
                }
                else
                {
                    shareBibCardNode.Text = shareFolder.ShareFolderName;
                    shareBibCardNode.Tag = shareFolder;
                    noteBibCardNode.Text = shareFolder.ShareFolderName;
                    noteBibCardNode.Tag = shareFolder;
                }
                return;
            }
            // Both node copies are built before the Del check; for a deleted folder not yet in the
            // tree they are dropped.
            TreeNode shareCardFolder = CreateNode(shareFolder);
            TreeNode shareNoteFolder = CreateBibNode(shareFolder);
            if (shareFolder.Deleted == "Del")
            {
                return;
            }
            if (realChildCard != null)
            {
                //是根目录
                if (realChildCard.Name.StartsWith("group_AllBibNode_"))
                {
                    // getTreeIndex counts the ShareBibFolderNode children, so the folder lands
                    // after them and before the fixed nodes. With 2 folders it is inserted at
                    // index 2.
                    int index = getTreeIndex("ShareBibFolderNode", realChildCard);

                    if (index == 0)
                    {
                        realChildCard.Nodes.Insert(0, shareCardFolder);
                    }
                    else
                    {
                        realChildCard.Nodes.Insert(index, shareCardFolder);
                    }
                    shareCardFolder.Tag = shareFolder;
                }
                else
                {
                    realChildCard.Nodes.Add(shareCardFolder);
                    shareCardFolder.Tag = shareFolder;
                }
                if (realChildNote.Name.StartsWith("group_BibNote_"))
                {
                    // The same rule on the note side, counting BibNoteFolder children of the
                    // group_BibNote_ node.
                    int index = getTreeIndex("BibNoteFolder", realChildNote);
                    if (index == 0)
                    {
                        realChildNote.Nodes.Insert(0, shareNoteFolder);
                    }
                    else
                    {
                        realChildNote.Nodes.Insert(index, shareNoteFolder);
                    }
                    shareNoteFolder.Tag = shareFolder;
                }
                else
                {
                    realChildNote.Nodes.Add(shareNoteFolder);
                    shareNoteFolder.Tag = shareFolder;
                }
                folderList.Add(shareFolder);
            }
            // Runs even when no parent node was found. In that case the new nodes stay detached,
            // and any queued children attach to them.
            LoadSynBibFolderTreeNode(shareCardFolder, shareFolder, shareFolder.GroupIdInt, shareNoteFolder);
        }
        /// <summary>
        /// 根据父节点迭代加载分享题录的数据
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="parentFolder"></param>
        /// <param name="groupID"></param>
        public void LoadSynBibFolderTreeNode(TreeNode parentNode, ShareBibFolder parentFolder, int groupID, TreeNode NoteParentNode)
        {
            // Recursively attaches queued folders from shareBibFolderList whose ParentId and group
            // match parentFolder, to both the bib-side parentNode and the note-side
            // NoteParentNode. Known nodes are removed when marked Del and otherwise left in place;
            // either way the walk descends into them. Example: queued C (id 7, parent 3) and D (id
            // 8, parent 7), called for folder 3: C goes under 3's nodes, then D under C's.
            if (parentNode == null || parentFolder == null)
            { return; }
            // The list is locked during the walk. The recursive call takes the same lock again,
            // which the owning thread may do.
            lock (shareBibFolderList)
            {
                foreach (ShareBibFolder bibFolder in shareBibFolderList)
                {
                    if (parentFolder.ShareFolderId == bibFolder.ParentId && groupID == bibFolder.GroupIdInt)
                    {
                        TreeNode childNode = GetTreeNodeByBibFolder(bibFolder);
                        TreeNode childNoteNode = GetNodeByShareBib(bibFolder);
                        if (childNode != null)
                        {
                            if (bibFolder.Deleted == "Del")
                            {
                                parentNode.Nodes.Remove(childNode);
                                NoteParentNode.Nodes.Remove(childNoteNode);
                            }
                        }
                        else
                        {
                            if (bibFolder.Deleted == "Del")
                            {
                                continue;
                            }
                            // At a category root new folders go after the existing folders and
                            // before the fixed nodes; deeper ones are appended.
                            if (parentNode.Name.StartsWith("group_AllBibNode_"))
                            {
                                int index = getTreeIndex("ShareBibFolderNode", parentNode);
                                childNode = CreateNode(bibFolder);
                                if (index == 0)
                                {
                                    parentNode.Nodes.Insert(0, childNode);
                                }
                                else
                                {
                                    parentNode.Nodes.Insert(index, childNode);
                                }
                                childNode.Tag = bibFolder;
                            }
                            else
                            {
                                childNode = CreateNode(bibFolder);
                                parentNode.Nodes.Add(childNode);
                                childNode.Tag = bibFolder;
                            }
                            if (NoteParentNode.Name.StartsWith("group_BibNote_"))
                            {
                                int index = getTreeIndex("BibNoteFolder", NoteParentNode);
                                childNoteNode = CreateBibNode(bibFolder);
                                if (index == 0)
                                {
                                    NoteParentNode.Nodes.Insert(0, childNoteNode);
                                }
                                else
                                {
                                    NoteParentNode.Nodes.Insert(index, childNoteNode);
                                }
                                childNoteNode.Tag = bibFolder;
                            }
                            else
                            {
                                childNoteNode = CreateBibNode(bibFolder);
                                NoteParentNode.Nodes.Add(childNoteNode);
                                childNoteNode.Tag = bibFolder;
                            }
                        }

                        // Recursion uses the bib node and note node just found or made as the next
                        // parents.
                        LoadSynBibFolderTreeNode(childNode, bibFolder, bibFolder.GroupIdInt, childNoteNode);
                    }
                }

            }
        }

        /// <summary>
        /// Decides by Name text whether node counts as a parent for the given folder type. For
        /// BibNoteFolder the answer is false only when the Name contains both BibNoteFolder and
        /// group_AllBibNode_. For ShareBibFolderNode it is false only when the Name contains
        /// ShareBibFolderNode but not group_BibNote_. Any other type gives false. Example:
        /// ShareBibFolderNode with a node named ShareBibFolderNode gives false.
        /// </summary>
        private bool IsParent(string FolderType, TreeNode node)
        {

            if (FolderType == "BibNoteFolder")
            {
                if (node.Name.Contains(FolderType))
                {
                    if (node.Name.Contains("group_AllBibNode_"))
                    {
                        return false;

                    }
                }
                return true;

            }
            else if (FolderType == "ShareBibFolderNode")
            {
                if (node.Name.Contains(FolderType))
                {
                    if (!node.Name.Contains("group_BibNote_"))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否可以添加
        /// </summary>
        /// <param name="bibFolder"></param>
        /// <returns></returns>
        private bool isCanAdd(ShareBibFolder bibFolder)
        {
            bool isParent = false;
            List<GroupInfo> groups = BuinessSpace.BLLGroupInfo.getGroupListByGroupID(bibFolder.GroupIdInt);

            GroupInfo group = null;
            if (groups.Count > 0)
            {
                group = BuinessSpace.BLLGroupInfo.getGroupListByGroupID(bibFolder.GroupIdInt)[0];
            }
            if (group == null)
            {
                return false;
            }
            TreeNode groupNode = GetNodeByGroupInfo(group);
            if (bibFolder.ParentId == 0)
            {
                isParent = true;
                return isParent;
            }
            ShareBibFolder parentFolder = null;

            if (BuinessSpace.BLLShareBibFolder.getFolderByFolderId(bibFolder.ParentId).Count > 0)
            {
                parentFolder = BuinessSpace.BLLShareBibFolder.GetFolderByGroupIDAndFolderId(group.GroupIdInt, bibFolder.ParentId);
            }
            TreeNode noteNode = GetNodeByShareBib(parentFolder);
            if (noteNode == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断文件夹在树中是否添加
        /// </summary>
        /// <param name="bibFolder"></param>
        /// <returns></returns>
        private bool isTreeNode(ShareBibFolder bibFolder)
        {
            foreach (ShareBibFolder folder in folderList)
            {
                if (folder.ShareFolderId == bibFolder.ParentId)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 根据知识卡片文件夹更新知识卡片树
        /// </summary>
        /// <param name="shareFolder"></param>
        public void SynchronizaCardFolder(ShareCardFolder shareFolder)
        {
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    InitCard(shareFolder);
                });
            }
            else
            {
                InitCard(shareFolder);
            }
        }
        /// <summary>
        /// Applies one card folder update. A known folder is removed when marked Del. Otherwise it
        /// is moved to position ShareFolderSet under its parent, or appended when that is past the
        /// end, retitled, and given its queued children if dicCardFolder has an entry for it. An
        /// unknown folder is first recorded in dicCardFolder under its parent id, then created and
        /// placed unless it is marked Del.
        /// </summary>
        private void InitCard(ShareCardFolder shareFolder)
        {
            if (shareFolder == null)
            {
                return;
            }
            TreeNode parentCard = null;
            TreeNode[] parentCards = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("group_AllCardNode_" + shareFolder.GroupIDInt, true);
            if (parentCards != null && parentCards.Length > 0)
            {
                parentCard = parentCards[0];
            }
            TreeNode shareCard = GetTreeNodeByCardFolder(shareFolder);
            TreeNode realChildCard = null;
            if (shareFolder.ShareCardParentFolderID == 0)
            {
                realChildCard = parentCard;
            }
            else
            {
                // The parent is found with a probe object holding only the parent id and group id,
                // the two fields GetTreeNodeByCardFolder compares.
                realChildCard = GetTreeNodeByCardFolder(new ShareCardFolder { ShareCardFolderID = shareFolder.ShareCardParentFolderID, GroupIDInt = shareFolder.GroupIDInt });
            }
            if (shareCard != null)
            {
                if (shareFolder.Deleted == "Del")
                {
                    if (shareCard != null && realChildCard != null)
                    {
                        realChildCard.Nodes.Remove(shareCard);
                    }
                    return;
                }
                if (realChildCard != null)
                {
                    // Count is taken before removal. Example: 5 children and ShareFolderSet 2 give
                    // remove then insert at 2. With 3 children, set 2 still fits because insert at
                    // index 2 equals the shrunk count.
                    if (realChildCard.Nodes.Count > shareFolder.ShareFolderSet)
                    {
                        realChildCard.Nodes.Remove(shareCard);
                        shareCard.Text = shareFolder.ShareCardFolderName;
                        shareCard.Tag = shareFolder;
                        realChildCard.Nodes.Insert(shareFolder.ShareFolderSet, shareCard);
                    }
                    else
                    {
                        realChildCard.Nodes.Remove(shareCard);
                        shareCard.Text = shareFolder.ShareCardFolderName;
                        shareCard.Tag = shareFolder;
                        realChildCard.Nodes.Add(shareCard);
                    }
                }
                if (shareCard.Text == shareFolder.ShareCardFolderName)
                {
                    shareCard.Tag = shareFolder;
                }
                else
                {
                    shareCard.Text = shareFolder.ShareCardFolderName;
                    shareCard.Tag = shareFolder;
                }
                lock (dicCardFolder)
                {
                    if (dicCardFolder.ContainsKey(shareFolder.ShareCardFolderID))
                    {
                        LoadSynCardFolderTreeNode(shareCard, shareFolder, shareFolder.GroupIDInt);
                    }
                }
            }
            else
            {
                lock (dicCardFolder)
                {
                    // Recorded even when the node can be created now, so a later walk from the
                    // parent finds an existing node. The inner key is folderId_groupId, so folder
                    // 12 of group 42 is stored as 12_42 under its parent id.
                    if (!dicCardFolder.ContainsKey(shareFolder.ShareCardParentFolderID))
                    {
                        dicCardFolder.Add(shareFolder.ShareCardParentFolderID, new Dictionary<string, ShareCardFolder>());
                    }
                    if (!dicCardFolder[shareFolder.ShareCardParentFolderID].ContainsKey(shareFolder.ShareCardFolderID + "_" + shareFolder.GroupIDInt))
                    {
                        dicCardFolder[shareFolder.ShareCardParentFolderID].Add(shareFolder.ShareCardFolderID + "_" + shareFolder.GroupIDInt, shareFolder);
                    }
                }
                if (shareFolder.Deleted == "Del")
                {
                    return;
                }
                shareCard = CreateNode(shareFolder);
                if (realChildCard != null)
                {
                    // At the category root the folder is inserted after the existing
                    // ShareCardFolderNode children, ahead of the recent, format and share nodes.
                    if (realChildCard.Name.StartsWith("group_AllCardNode_"))
                    {
                        int index = getTreeIndex("ShareCardFolderNode", realChildCard);

                        if (index == 0)
                        {
                            realChildCard.Nodes.Insert(0, shareCard);
                        }
                        else
                        {
                            realChildCard.Nodes.Insert(index, shareCard);
                        }
                    }
                    else
                    {
                        realChildCard.Nodes.Add(shareCard);
                    }
                }
            }
        }
        /// <summary>
        /// Searches nodes named ShareCardFolderNode anywhere under the root and matches on both
        /// folder id and group id; a null folder gives null.
        /// </summary>
        private TreeNode GetTreeNodeByCardFolder(ShareCardFolder shareFolder)
        {
            if (shareFolder == null)
            {
                return null;
            }

            TreeNode[] bibFolder = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("ShareCardFolderNode", true);
            if (bibFolder != null)
            {
                foreach (TreeNode node in bibFolder)
                {
                    if (node.Tag is ShareCardFolder && (node.Tag as ShareCardFolder).ShareCardFolderID == shareFolder.ShareCardFolderID && (node.Tag as ShareCardFolder).GroupIDInt == shareFolder.GroupIDInt)
                    {
                        return node;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// 根据父节点迭代加载知识卡片的数据
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="parentFolder"></param>
        /// <param name="groupID"></param>
        public void LoadSynCardFolderTreeNode(TreeNode parentNode, ShareCardFolder parentFolder, int groupID)
        {
            if (parentNode == null || parentFolder == null)
            {
                return;
            }
            lock (dicCardFolder)
            {
                if (dicCardFolder.ContainsKey(parentFolder.ShareCardFolderID))
                {
                    foreach (KeyValuePair<string, ShareCardFolder> ke in dicCardFolder[parentFolder.ShareCardFolderID])
                    {
                        ShareCardFolder cardFolder = ke.Value;
                        TreeNode childNode = null;
                        if (cardFolder.GroupIDInt == groupID)
                        {
                            childNode = GetTreeNodeByCardFolder(cardFolder);
                        }
                        if (childNode == null)
                        {

                            childNode = CreateNode(cardFolder);
                            if (groupID == cardFolder.GroupIDInt)
                            {
                                if (cardFolder.Deleted == "Del")
                                {
                                    continue;
                                }

                                if (parentNode.Name.StartsWith("group_AllCardNode_"))
                                {
                                    int index = getTreeIndex("ShareCardFolderNode", parentNode);

                                    if (index == 0)
                                    {
                                        parentNode.Nodes.Insert(0, childNode);
                                    }
                                    else
                                    {
                                        parentNode.Nodes.Insert(index, childNode);
                                    }
                                }
                                else
                                {
                                    parentNode.Nodes.Add(childNode);
                                }
                            }
                        }
                        LoadSynCardFolderTreeNode(childNode, cardFolder, groupID);
                    }
                }
            }
        }
        /// <summary>
        /// 根据文件文件夹更新文件树
        /// </summary>
        /// <param name="shareFolder"></param>
        public void SynchronizaFileFolder(ShareFileFolder shareFolder)
        {
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    InitFile(shareFolder);
                });
            }
            else
            {
                InitFile(shareFolder);
            }
        }

        /// <summary>
        /// Mirror of InitCard for file folders, using FolderId, ParentId and dicFileFolder. A known
        /// node is moved to ShareFolderSet, retitled or removed; an unknown one is recorded by
        /// parent id and then created unless marked Del.
        /// </summary>
        private void InitFile(ShareFileFolder shareFolder)
        {
            if (shareFolder == null)
            {
                return;
            }
            TreeNode parentFile = null;
            TreeNode[] parentFiles = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("group_AllFileNode_" + shareFolder.GroupIdInt, true);
            if (parentFiles != null && parentFiles.Length > 0)
            {
                parentFile = parentFiles[0];
            }
            TreeNode shareFile = GetTreeNodeByFileFolder(shareFolder);
            TreeNode realChildFile = null;
            if (shareFolder.ParentId == 0)
            {
                realChildFile = parentFile;
            }
            else
            {
                // Probe object with only the parent id and group id, the fields
                // GetTreeNodeByFileFolder compares.
                realChildFile = GetTreeNodeByFileFolder(new ShareFileFolder { FolderId = shareFolder.ParentId, GroupIdInt = shareFolder.GroupIdInt });
            }


            if (shareFile != null)
            {
                if (shareFolder.Deleted == "Del")
                {
                    if (shareFile != null && realChildFile != null)
                    {
                        realChildFile.Nodes.Remove(shareFile);
                    }
                    return;
                }

                if (realChildFile != null)
                {
                    // Position is clamped the same way as for card folders: an index past the end
                    // appends instead.
                    if (realChildFile.Nodes.Count > shareFolder.ShareFolderSet)
                    {
                        realChildFile.Nodes.Remove(shareFile);
                        shareFile.Text = shareFolder.FolderName;
                        shareFile.Tag = shareFolder;
                        realChildFile.Nodes.Insert(shareFolder.ShareFolderSet, shareFile);
                    }
                    else
                    {
                        realChildFile.Nodes.Remove(shareFile);
                        shareFile.Text = shareFolder.FolderName;
                        shareFile.Tag = shareFolder;
                        realChildFile.Nodes.Add(shareFile);
                    }
                }

                if (shareFile.Text == shareFolder.FolderName)
                {
                    shareFile.Tag = shareFolder;
                }
                else
                {
                    shareFile.Text = shareFolder.FolderName;
                    shareFile.Tag = shareFolder;
                }
                lock (dicFileFolder)
                {
                    if (dicFileFolder.ContainsKey(shareFolder.FolderId))
                    {
                        LoadSynFileFolderTreeNode(shareFile, shareFolder, shareFolder.GroupIdInt);
                    }
                }
            }
            else
            {
                // Key format folderId_groupId under the parent id, as for card folders.
                lock (dicFileFolder)
                {
                    if (!dicFileFolder.ContainsKey(shareFolder.ParentId))
                    {
                        dicFileFolder.Add(shareFolder.ParentId, new Dictionary<string, ShareFileFolder>());
                    }
                    if (!dicFileFolder[shareFolder.ParentId].ContainsKey(shareFolder.FolderId + "_" + shareFolder.GroupIdInt))
                    {
                        dicFileFolder[shareFolder.ParentId].Add(shareFolder.FolderId + "_" + shareFolder.GroupIdInt, shareFolder);
                    }
                }
                if (shareFolder.Deleted == "Del")
                {
                    return;
                }
                shareFile = CreateNode(shareFolder);
                if (realChildFile != null)
                {
                    if (realChildFile.Name.StartsWith("group_AllFileNode_"))
                    {
                        int index = getTreeIndex("ShareFileFolderNode", realChildFile);

                        if (index == 0)
                        {
                            realChildFile.Nodes.Insert(0, shareFile);
                        }
                        else
                        {
                            realChildFile.Nodes.Insert(index, shareFile);
                        }
                    }
                    else
                    {
                        realChildFile.Nodes.Add(shareFile);
                    }
                }
            }
        }
        /// <summary>
        /// Searches nodes named ShareFileFolderNode and matches on folder id and group id; a null
        /// folder gives null.
        /// </summary>
        private TreeNode GetTreeNodeByFileFolder(ShareFileFolder shareFolder)
        {
            if (shareFolder == null)
            {
                return null;
            }
            TreeNode[] fileFolder = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("ShareFileFolderNode", true);
            if (fileFolder != null)
            {
                foreach (TreeNode node in fileFolder)
                {
                    if (node.Tag is ShareFileFolder && (node.Tag as ShareFileFolder).FolderId == shareFolder.FolderId && (node.Tag as ShareFileFolder).GroupIdInt == shareFolder.GroupIdInt)
                    {
                        return node;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// 根据父节点迭代加载文件的数据
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="parentFolder"></param>
        /// <param name="groupID"></param>
        public void LoadSynFileFolderTreeNode(TreeNode parentNode, ShareFileFolder parentFolder, int groupID)
        {
            if (parentNode == null || parentFolder == null)
            {
                return;
            }
            lock (dicFileFolder)
            {
                if (dicFileFolder.ContainsKey(parentFolder.FolderId))
                {
                    foreach (KeyValuePair<string, ShareFileFolder> ke in dicFileFolder[parentFolder.FolderId])
                    {
                        ShareFileFolder fileFolder = ke.Value;
                        TreeNode childNode = null;
                        if (fileFolder.GroupIdInt == groupID)
                        {
                            childNode = GetTreeNodeByFileFolder(fileFolder);
                        }
                        if (childNode == null)
                        {
                            if (groupID == fileFolder.GroupIdInt)
                            {
                                if (fileFolder.Deleted == "Del")
                                {
                                    continue;
                                }
                                childNode = CreateNode(fileFolder);
                                if (parentNode.Name.StartsWith("group_AllFileNode_"))
                                {
                                    int index = getTreeIndex("ShareFileFolderNode", parentNode);
                                    if (index == 0)
                                    {
                                        parentNode.Nodes.Insert(0, childNode);
                                    }
                                    else
                                    {
                                        parentNode.Nodes.Insert(index, childNode);
                                    }
                                }
                                else
                                {
                                    parentNode.Nodes.Add(childNode);
                                }
                            }

                        }
                        LoadSynFileFolderTreeNode(childNode, fileFolder, groupID);
                    }
                }
            }
        }

        /// <summary>
        /// 根据群分享笔记文件夹在tree上搜索文件夹对应的节点
        /// </summary>
        /// <param name="bibFolder"></param>
        /// <returns></returns>
        public TreeNode GetNodeByShareBib(ShareBibFolder bibFolder)
        {
            if (bibFolder == null)
            {
                return null;
            }
            TreeNode[] shareFolder = GroupTreeView.Nodes["TeamworkNode"].Nodes.Find("BibNoteFolder", true);
            if (shareFolder != null)
            {
                foreach (TreeNode node in shareFolder)
                {
                    if (node.Tag is ShareBibFolder && (node.Tag as ShareBibFolder).GroupIdInt == bibFolder.GroupIdInt && (node.Tag as ShareBibFolder).ShareFolderId == bibFolder.ShareFolderId)
                    {
                        return node;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 根据父节点迭代加载分享题录文件夹的节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="parentFolder"></param>
        /// <param name="groupID"></param>
        public void LoadSynBibNoteTreeNode(TreeNode parentNode, ShareBibFolder parentFolder, int groupID)
        {
            if (parentNode == null || parentFolder == null)
            {
                return;
            }
            lock (dicBibFolder)
            {
                if (dicBibFolder.ContainsKey(parentFolder.ShareFolderId))
                {
                    foreach (KeyValuePair<string, ShareBibFolder> ke in dicBibFolder[parentFolder.ShareFolderId])
                    {
                        ShareBibFolder bibFolder = ke.Value;
                        TreeNode childNode = null;
                        childNode = GetTreeNodeByBibFolder(bibFolder);
                        if (childNode == null)
                        {
                            childNode = CreateNode(bibFolder);
                            parentNode.Nodes.Add(childNode);
                        }
                        LoadSynBibFolderTreeNode(childNode, bibFolder, groupID, null);
                    }
                }
            }
        }
        /// <summary>
        /// Counts children whose Name starts with nodeName, wherever they sit among the children.
        /// Callers use the count as the insert position after the folders, which works because
        /// folders always come before the fixed nodes. Example: ShareBibFolderNode,
        /// ShareBibFolderNode, group_RecentShareNode_42 counted for ShareBibFolderNode gives 2.
        /// </summary>
        public int getTreeIndex(string nodeName, TreeNode parentNode)
        {
            int result = 0;
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Name.StartsWith(nodeName))
                {
                    result++;
                }
            }
            return result;
        }
        /// <summary>
        /// Validates a new group name. It returns false with a message when the name has 50 or more
        /// characters, or contains anything other than digits, ASCII letters, CJK ideographs from
        /// U+4E00 to U+9FA5, underscore or hyphen. Team_1 passes; Team 1 fails on the space. An
        /// empty string fails the pattern, though the caller rejects blank labels first.
        /// </summary>
        public bool isUsing(string aginName, out string message)
        {
            message = string.Empty;

            if (aginName.Length >= 50)
            {
                message = "字符长度不能大于50";
                return false;
            }

            if (!System.Text.RegularExpressions.Regex.IsMatch(aginName, @"^[0-9a-zA-Z\u4e00-\u9fa5_\-]+$"))
            {
                message = "群名称只可以输入：下划线、减号、数字、字母、汉字";
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断当前用户是否是群主
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool isGroupZhu(GroupInfo group)
        {
            // Compares only group.UserId with the current user's id; no server call is made.
            if (group.UserId == UserContext.Current.UserIdInt)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断当前用户是否是群管理员
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool isManage(GroupInfo group)
        {
            if (group.ManagerIds != null)
            {
                string[] managerIds = teamWorkSynchronization.GetGroupManagersId(group.GroupIdInt).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string managerId in managerIds)
                {
                    if (Convert.ToInt32(managerId) == UserContext.Current.UserIdInt && group.OwnerType == 0)  //判断当前用户是否管理员，修改群权限
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Navigates the teamwork area to the group's internal message page, passing the group id
        /// and the current user's id.
        /// </summary>
        private void 群发短信ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GroupTreeView.SelectedNode.Tag is GroupInfo)
            {
                GroupInfo group = GroupTreeView.SelectedNode.Tag as GroupInfo;
                EvleVoApplication.Application.OnExecCommand(ExecCommandEnum.TeamworkNavigating, true, new object[] { Configuration.Application.ServiceUris.GroupUri + "GroupInsideNote.aspx?GroupId=" + group.GroupIdInt + "&UserId=" + UserContext.Current.UserIdInt });
            }
        }
        #endregion
    }
    /// <summary>
    /// Pending label-edit intent passed from the folder menu commands to AfterLabelEdit: Insert for
    /// a newly added placeholder, Rename for an existing node, Empty when nothing is pending.
    /// </summary>
    public enum FolderOperation
    {
        /// <summary>
        /// Set by ToolStripMenuCreateFolder_Click; AfterLabelEdit then creates the folder on the
        /// server and in the local store.
        /// </summary>
        Insert,
        Rename,
        /// <summary>
        /// Initial value of the field. BeforeLabelEdit turns it into Rename when an edit starts.
        /// </summary>
        Empty,
        folder
    }
}
