/*
 * Provides the right-click menu for a group node in the feed tree: add a feed, import or export
 * OPML, rename, delete, and move the group among its siblings. The menu is bound to one
 * RssTypeTreeNode when it is constructed. Each Opening event works out which items are enabled
 * from the group's ID and Order. A move swaps Order with the neighbouring group, saves both and
 * reinserts the node. A rename goes through tree label editing and a one-shot AfterLabelEdit
 * handler. A delete runs on a worker thread that marshals tree access to the UI thread while an
 * OperationTip waits on two handles.
 */
using EvleVo.KMS.Clients.Business;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Resources;
using System.Windows.Forms.VisualStyles;
using System.Xml;
using System.Windows.Forms.Design;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// RSS源分组右键菜单
    /// </summary>
    public class TypeNodeContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// The group this menu acts on. Only the constructor assigns it, and every handler reads
        /// it.
        /// </summary>
        private RssTypeTreeNode typeNode;
        /// <summary>
        /// The menu items are built by InitializeComponent. Their Name strings must stay as they
        /// are, because the Opening handler looks items up through Items[name].
        /// </summary>
        private ToolStripMenuItem tsm_AddRss;
        private ToolStripMenuItem tsm_RssRtpeRename;
        private ToolStripMenuItem tsm_RssTypeRemove;
        private ToolStripMenuItem tsm_MoveUp;
        private ToolStripMenuItem tsm_MoveDown;
        private ToolStripMenuItem tsm_ImportOPML;
        private ToolStripMenuItem tsm_ExportOPML;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// 获取当前右键菜单关联的RssTypeTreeNode
        /// </summary>
        public RssTypeTreeNode TypeNode
        {
            get { return typeNode; }
        }

        /// <summary>
        /// Chooses the branch TreeView_AfterLabelEdit runs: "ReName" renames the existing group and
        /// "Insert" creates a sub-group from the edited node. Any other value, including the
        /// initial empty string, does nothing after the blank-name check.
        /// </summary>
        private String InsertOrUpdate = "";

        /// <summary>
        /// 树目录分组右键菜单构造函数
        /// </summary>
        /// <param name="typeNode"> RssTypeTreeNode节点（左边树中的分组目录，分组名称意味着订阅源的分类，比如人力资源分组） </param>
        public TypeNodeContextMenu(RssTypeTreeNode typeNode)
        {
            // The node is stored before the items are built and before Opening is hooked. The
            // enabled states are worked out again each time the menu is shown, not once here.
            this.typeNode = typeNode;
            InitializeComponent();
            this.Opening += new CancelEventHandler(TypeNodeContextMenu_Opening);
        }

        /// <summary>
        /// 右键菜单打开时状态控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TypeNodeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // A group with an empty ID cannot be renamed, moved or removed. The add and OPML items
            // are not touched here.
            if (typeNode.RssType.ID == Guid.Empty)
            {
                this.Items["tsm_RssRtpeRename"].Enabled = false;
                this.Items["tsm_MoveUp"].Enabled = false;
                this.Items["tsm_MoveDown"].Enabled = false;
                tsm_RssTypeRemove.Enabled = false;
            }
            else
            {
                // Find with searchAllChildren set to false counts only direct siblings whose key
                // is "RSSSourceType". nodeCount, that count minus one, is taken as the Order of
                // the bottom group. Example: four such siblings give nodeCount 3, so a group with
                // Order 3 gets only Move Up.
                int nodeCount = this.typeNode.Parent.Nodes.Find("RSSSourceType", false).Length - 1;
                // Under the fixed parent GUID, two found siblings disable both moves and Order 1
                // is the top position. Under any other parent, one found sibling disables both and
                // Order 0 is the top. Example: fixed parent, five siblings, Order 1: Move Up off,
                // Move Down on.
                if ((this.typeNode.Tag as RSSSourceType).ParentID == new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"))
                {
                    if (this.typeNode.Parent.Nodes.Find("RSSSourceType", false).Length == 2)
                    {
                        this.Items["tsm_MoveUp"].Enabled = false;
                        this.Items["tsm_MoveDown"].Enabled = false;
                    }
                    else
                    {
                        if ((this.typeNode.Tag as RSSSourceType).Order == 1)
                        {
                            this.Items["tsm_MoveUp"].Enabled = false;
                            this.Items["tsm_MoveDown"].Enabled = true;
                        }
                        else
                        {
                            // Order equal to nodeCount is the bottom, so Move Down is turned off.
                            // Any Order in between enables both directions.
                            if ((this.typeNode.Tag as RSSSourceType).Order == nodeCount)
                            {
                                this.Items["tsm_MoveDown"].Enabled = false;
                                this.Items["tsm_MoveUp"].Enabled = true;
                            }
                            else
                            {
                                this.Items["tsm_MoveUp"].Enabled = true;
                                this.Items["tsm_MoveDown"].Enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    if (this.typeNode.Parent.Nodes.Find("RSSSourceType", false).Length == 1)
                    {
                        this.Items["tsm_MoveUp"].Enabled = false;
                        this.Items["tsm_MoveDown"].Enabled = false;
                    }
                    else
                    {
                        if ((this.typeNode.Tag as RSSSourceType).Order == 0)
                        {
                            this.Items["tsm_MoveUp"].Enabled = false;
                            this.Items["tsm_MoveDown"].Enabled = true;
                        }
                        else
                        {
                            if ((this.typeNode.Tag as RSSSourceType).Order == nodeCount)
                            {
                                this.Items["tsm_MoveDown"].Enabled = false;
                                this.Items["tsm_MoveUp"].Enabled = true;
                            }
                            else
                            {
                                this.Items["tsm_MoveUp"].Enabled = true;
                                this.Items["tsm_MoveDown"].Enabled = true;
                            }
                        }
                    }
                }
            }
        }
       

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        /// <summary>
        /// 重新设置菜单可选状态
        /// </summary>
        public void ResetContextMenuStatus()
        {
            // Takes its states from the real tree neighbours, not from Order values: the first
            // node has no PrevNode, so Move Up is off.
            tsm_MoveUp.Enabled = TypeNode.PrevNode != null;
            tsm_MoveDown.Enabled = TypeNode.NextNode != null;
            tsm_RssTypeRemove.Enabled = TypeNode.RssType.ID != Guid.Empty;
        }

        /// <summary>
        /// 初始化菜单项
        /// </summary>
        private void InitializeComponent()
        {
            this.tsm_AddRss = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_RssRtpeRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_RssTypeRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_MoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_MoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsm_ImportOPML = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_ExportOPML = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // tsm_AddRss
            // 
            this.tsm_AddRss.Name = "tsm_AddRss";
            this.tsm_AddRss.Size = new System.Drawing.Size(192, 22);
            this.tsm_AddRss.Text = "添加RSS源";
            this.tsm_AddRss.Click += new System.EventHandler(this.tsm_AddRss_Click);
            // 
            // tsm_ImportOPML
            // 
            this.tsm_ImportOPML.Name = "tsm_ImportOPML";
            this.tsm_ImportOPML.Size = new System.Drawing.Size(192, 22);
            this.tsm_ImportOPML.Text = "导入OPML";
            this.tsm_ImportOPML.Click += new System.EventHandler(this.tsm_ImportOPML_Click);
            // 
            // tsm_ExportOPML
            // 
            this.tsm_ExportOPML.Name = "tsm_ExportOPML";
            this.tsm_ExportOPML.Size = new System.Drawing.Size(192, 22);
            this.tsm_ExportOPML.Text = "导出OPML";
            this.tsm_ExportOPML.Click += new System.EventHandler(this.tsm_ExportOPML_Click);
            // 
            // tsm_RssRtpeRename
            // 
            this.tsm_RssRtpeRename.Name = "tsm_RssRtpeRename";
            this.tsm_RssRtpeRename.Size = new System.Drawing.Size(192, 22);
            this.tsm_RssRtpeRename.Text = "重命名";
            this.tsm_RssRtpeRename.Click += new System.EventHandler(this.tsm_RssRtpeRename_Click);
            // 
            // tsm_RssTypeRemove
            // 
            this.tsm_RssTypeRemove.Name = "tsm_RssTypeRemove";
            this.tsm_RssTypeRemove.Size = new System.Drawing.Size(192, 22);
            this.tsm_RssTypeRemove.Text = "删除";
            this.tsm_RssTypeRemove.Click += new System.EventHandler(this.tsm_RssTypeRemove_Click);
            // 
            // tsm_MoveUp
            // 
            this.tsm_MoveUp.Name = "tsm_MoveUp";
            this.tsm_MoveUp.Size = new System.Drawing.Size(192, 22);
            this.tsm_MoveUp.Text = "上移";
            this.tsm_MoveUp.Click += new System.EventHandler(this.tsm_MoveUp_Click);
            // 
            // tsm_MoveDown
            // 
            this.tsm_MoveDown.Name = "tsm_MoveDown";
            this.tsm_MoveDown.Size = new System.Drawing.Size(192, 22);
            this.tsm_MoveDown.Text = "下移";
            this.tsm_MoveDown.Click += new System.EventHandler(this.tsm_MoveDown_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(189, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 6);
            // 
            // TypeNodeContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_AddRss,
            this.toolStripSeparator1,
            this.tsm_ImportOPML,
            this.tsm_ExportOPML,
            this.tsm_RssRtpeRename,
            this.tsm_RssTypeRemove,
            this.toolStripSeparator2,
            this.tsm_MoveUp,
            this.tsm_MoveDown});
            this.Size = new System.Drawing.Size(193, 142);
            this.ResumeLayout(false);

        }





        //导出OPML总调用
        void tsm_ExportOPML_Click(object sender, EventArgs e)
        {
            ExportOPML frmExportOPML = new ExportOPML(typeNode);
            frmExportOPML.ShowDialog();
        }

        //每个节点调用创建xml方法
        void CreateXML(RssTypeTreeNode parNode, XmlWriter xw)
        {
            // Writes one OPML outline for the group, using the node text for both text and title.
            // Inside it, it nests one outline for each direct child carrying an RSSSource;
            // sub-groups and deeper nodes are not written. Every element opened here is closed
            // here, so the caller's writer ends at the depth it started.
            xw.WriteStartElement("outline");
            xw.WriteAttributeString("text", parNode.Text);
            xw.WriteAttributeString("title", parNode.Text);
            foreach (TreeNode node in parNode.Nodes)
            {
                // Each feed becomes a self-closed outline of type rss whose xmlUrl and htmlUrl
                // both come from SourceUrl.
                if (!(node.Tag is RSSSourceType) && node.Tag is RSSSource)
                {
                    RSSSource rss = (RSSSource)node.Tag;
                    xw.WriteStartElement("outline", null);
                    xw.WriteAttributeString("test", rss.SourceName);
                    xw.WriteAttributeString("title", rss.SourceName);
                    xw.WriteAttributeString("type", "rss");
                    xw.WriteAttributeString("xmlUrl", rss.SourceUrl);
                    xw.WriteAttributeString("htmlUrl", rss.SourceUrl);
                    xw.WriteEndElement();
                }
            }
            xw.WriteEndElement();
        }

        private void tsm_ImportOPML_Click(object sender, EventArgs e)
        {
            ImportOPML frmImportOPML = new ImportOPML(typeNode);
            frmImportOPML.ShowDialog();
        }

        private void tsm_MoveDown_Click(object sender, EventArgs e)
        {
            // Needs a next sibling; if NextNode is null, this line throws a
            // NullReferenceException.
            RSSSourceType typenode = typeNode.Tag as RSSSourceType;
            RSSSourceType nextnode = (TypeNode.NextNode.Tag as RSSSourceType);

            // Swaps the two Order values and saves both. Example: this group has Order 2 and the
            // next has Order 3, so this becomes 3 and the next becomes 2.
            int orderNum = nextnode.Order;
            nextnode.Order = typenode.Order;
            typenode.Order = orderNum;

            nextnode.Save();
            typenode.Save();


            //调整位置
            TreeNode parent = typeNode.Parent;
            // Uses the new Order directly as the child index, so this relies on Order matching the
            // node's position in parent.Nodes. Removing the node first shifts the next sibling up
            // one place, so inserting at the new Order puts the node just after it.
            parent.Nodes.Remove(typeNode);
            parent.Nodes.Insert(typenode.Order, typeNode);
        }

        private void tsm_MoveUp_Click(object sender, EventArgs e)
        {
            // Mirrors moving down and needs a previous sibling. Example: this group has Order 2
            // and the previous has Order 1, so this becomes 1, and after removal the node is
            // inserted at index 1, ahead of the former previous sibling.
            RSSSourceType typenode = typeNode.Tag as RSSSourceType;
            RSSSourceType prevnode = (TypeNode.PrevNode.Tag as RSSSourceType);
            int orderNum = prevnode.Order;
            prevnode.Order = typenode.Order;
            typenode.Order = orderNum;

            prevnode.Save();
            typenode.Save();

            //调整位置
            TreeNode parent = typeNode.Parent;
            parent.Nodes.Remove(typeNode);
            parent.Nodes.Insert(typenode.Order, typeNode);
        }

        private void tsm_RssTypeRemove_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("您确定要删除该分组吗？", "提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // operWait goes to the worker as its argument and is set when the worker finishes.
                // loadWait holds the worker back until it is signalled. Both handles go to
                // OperationTip.ShowWait below.
                EventWaitHandle operWait = new EventWaitHandle(false, EventResetMode.ManualReset);
                EventWaitHandle loadWait = new EventWaitHandle(false, EventResetMode.ManualReset);
                // The TreeView is read and captured here on the UI thread, before the worker runs
                // and before the node is detached.
                TreeView tree = typeNode.TreeView;
                Thread t = new Thread(new ParameterizedThreadStart((obj) =>
                {
                    loadWait.WaitOne();
                    EventWaitHandle hand = obj as EventWaitHandle;
                    //设置删除节点的后一节点的order
                    try
                    {
                        var typeNodeTag = typeNode.Tag as RSSSourceType;
                        if (typeNode.Tag is RSSSourceType)
                        {
                            bool isBackUpdate = false;
                            // Renumbers the remaining groups on the UI thread before anything is
                            // deleted. Siblings before the removed group get Order equal to their
                            // index, siblings after it get their index minus one, and groups with
                            // an empty ID are skipped. Example: groups at indexes 0 to 3 with
                            // index 1 removed get Orders 0, 1 and 2 for indexes 0, 2 and 3.
                            tree.Invoke((MethodInvoker)delegate
                            {
                            foreach (TreeNode childNode in typeNode.Parent.Nodes)
                            {
                                if (childNode.Tag is RSSSourceType)
                                {
                                    var type = childNode.Tag as RSSSourceType;
                                    if (type.ID != Guid.Empty)
                                    {
                                        if (type.ID == typeNodeTag.ID)
                                        {
                                            isBackUpdate = true;
                                        }
                                        else
                                        {
                                            if (isBackUpdate)
                                            {
                                                type.Order = childNode.Index - 1;
                                            }
                                            else
                                            {
                                                type.Order = childNode.Index;
                                            }
                                            type.Save();
                                        }
                                    }
                                }
                            }
                            });
                        }
                        // Deletes the feeds, then the sub-groups recursively, then the group
                        // itself, and finally removes the node from the tree. The tree is read and
                        // changed on the UI thread.
                        tree.Invoke((MethodInvoker)delegate
                        {
                            DeleteSourceByType(typeNodeTag);
                            this.DeleteAll(typeNodeTag);
                        });
                        // Unlike the steps around it, this runs on the worker thread itself. If
                        // any earlier step throws, the node stays in the tree and the catch
                        // reports the error.
                        typeNodeTag.Delete();
                        tree.Invoke((MethodInvoker)delegate { typeNode.Remove(); });
                    }
                    catch (Exception ex)
                    {
                        // BeginInvoke posts the message box without waiting, so the worker goes on
                        // to signal operWait instead of blocking until the box is closed.
                        tree.BeginInvoke((MethodInvoker)delegate
                        {
                            System.Windows.Forms.MessageBox.Show("删除分组失败：" + ex.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        });
                    }
                    // Reached both after success and after a caught failure, so the waiting tip is
                    // released in either case.
                    hand.Set();
                }));
                t.Start(operWait);
                // Places the tip at the centre of the screen that holds this menu.
                Rectangle rect = Screen.GetBounds(this);
                new OperationTip(new Point(rect.Width / 2, Screen.GetBounds(this).Height / 2)).ShowWait(operWait, loadWait);
            }
        }


        public void DeleteAll(RSSSourceType type)
        {
            // Works depth-first over the sub-groups from getAllSouceTypeByParentID. Each child is
            // deleted, its feeds are removed, and then its own children are processed, so the
            // whole branch is gone before the caller deletes the top group.
            List<RSSSourceType> childTypeArr = type.getAllSouceTypeByParentID();
            foreach (RSSSourceType course in childTypeArr)
            {
                course.Delete();
                DeleteSourceByType(course);
                this.DeleteAll(course);
            }
        }

        public void DeleteSourceByType(RSSSourceType type)
        {
            // Searches every descendant of this menu's group, at any depth, for nodes keyed
            // "RSSSource" and calls Remove on each feed found in their Tags.
            foreach (TreeNode nod in this.typeNode.Nodes.Find("RSSSource", true))
            {
                if (nod.Tag is RSSSource)
                {
                    RSSSource source = nod.Tag as RSSSource;
                    source.Remove();
                }
            }
        }

        public RssTypeTreeNode getNodeByType(RSSSourceType type)
        {

            return null;
        }

        private void tsm_RssRtpeRename_Click(object sender, EventArgs e)
        {

            // Turns on label editing for the whole tree and starts the edit. The mode and handler
            // are set before AfterLabelEdit can fire, because that event fires only when editing
            // ends.
            typeNode.TreeView.LabelEdit = true;
            typeNode.BeginEdit();
            InsertOrUpdate = "ReName";
            typeNode.TreeView.AfterLabelEdit += TreeView_AfterLabelEdit;
        }

        void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Unsubscribes first, so each rename runs the handler once and handlers do not pile up
            // over repeated renames.
            e.Node.TreeView.AfterLabelEdit -= TreeView_AfterLabelEdit;
            // A null Label means the edit ended with no change; that is rejected only when the
            // existing text is blank. A non-null Label that is empty or whitespace is always
            // rejected.
            if (e.Label == null && e.Node.Text.Trim() == "" || (e.Label != null && e.Label.Trim() == ""))
            {
                System.Windows.Forms.MessageBox.Show("分组名称不能为空", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                e.CancelEdit = true;
                return;
            }
            if (InsertOrUpdate == "ReName")
            {
                // A null or empty label cancels the rename without saving anything.
                if (!String.IsNullOrEmpty(e.Label))
                {
                    (e.Node as RssTypeTreeNode).RssType.Name = e.Label;
                    // Duplicate names are checked against the parent group. When the parent is not
                    // a group, a new RSSSourceType built from the fixed GUID and an empty name is
                    // used for the check.
                    RSSSourceType type = e.Node.Parent.Tag as RSSSourceType;
                    if (type == null)
                    {
                        type = new RSSSourceType(new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"), "");
                    }

                    if (type.isRepeatTypeName(e.Label))
                    {
                        System.Windows.Forms.MessageBox.Show("同级目录下不能重复命名分组", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        e.CancelEdit = true;
                        return;
                    }
                    else
                    {
                        if (typeNode.Tag is RSSSourceType)
                        {
                            var sourceTypeTag = typeNode.Tag as RSSSourceType;
                            sourceTypeTag.Name = e.Label;
                            // The new name is saved through the menu's own group record, and then
                            // the renamed node is selected.
                            sourceTypeTag.Save();
                            e.Node.TreeView.SelectedNode = e.Node;
                        }
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    return;
                }

            }
            else if (InsertOrUpdate == "Insert")
            {
                if (e.Node is RssTypeTreeNode)
                {

                    if (!String.IsNullOrEmpty(e.Label))
                    {
                        (e.Node as RssTypeTreeNode).RssType.Name = e.Label;
                        // For a new node, duplicates are checked against the menu's group as
                        // parent. A clash removes the node from the tree instead of cancelling the
                        // edit.
                        if (typeNode.RssType.isRepeatTypeName(e.Label))
                        {
                            System.Windows.Forms.MessageBox.Show("同级目录下不能重复命名分组", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            typeNode.Nodes.Remove(e.Node);
                            return;
                        }
                        else
                        {
                            var type = typeNode.Tag as RSSSourceType;

                            // Creates the sub-group under this menu's group, gives it the node's
                            // index as its Order, saves it and attaches it as the node's Tag.
                            var addType = type.CreateType(e.Label.ToString());
                            addType.Order = e.Node.Index;
                            addType.Save();
                            e.Node.Tag = addType;
                            e.Node.TreeView.SelectedNode = e.Node;
                        }
                    }
                    else
                    {
                        var type = typeNode.Tag as RSSSourceType;

                        // A label left unchanged still creates the group, using the text the node
                        // already shows.
                        var addType = type.CreateType(e.Node.Text.ToString());
                        addType.Order = e.Node.Index;
                        addType.Save();
                        e.Node.Tag = addType;
                        e.Node.TreeView.SelectedNode = e.Node;
                    }
                }
            }
        }
        private void tsm_AddRss_Click(object sender, EventArgs e)
        {
            if (typeNode.Tag is RSSSourceType)
            {
                RSSSourceType type = typeNode.Tag as RSSSourceType;
                // A null result means no feed was created, and nothing else happens.
                RSSSource newRSS = CreateRSSFrm.UICreateRSS(type);

                if (newRSS != null)
                {
                    //打开Rss属性
                    RSSPropertyFrm propertyForm = new RSSPropertyFrm(newRSS, "Two");
                    // The feed's tree node is added only when the property dialog is not
                    // cancelled.
                    if (propertyForm.ShowDialog() != DialogResult.Cancel)
                    {
                        typeNode.Nodes.Add(new RssSourceTreeNode(newRSS));
                    }
                }
            }
        }

    }
}
