/*
 * Builds a right-click menu for one RSS source tree node and runs each command against that node
 * and its RssSource: adding a sibling source, renaming in place, deleting, moving to another type
 * node, marking all read, clearing and showing properties. The node given to the constructor is
 * the state every handler reads. Renaming takes two steps: the click handler starts label editing
 * and subscribes to AfterLabelEdit, and that handler unsubscribes itself as soon as it runs, so
 * each rename leaves no listener behind.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;
using System.Drawing;

namespace EvleVo.KMS.Clients.UI.Controls
{
    class SourceNodeContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// The node every handler acts on; its parent node is treated as the type node that holds
        /// the source.
        /// </summary>
        private RssSourceTreeNode sourceNode;
        private ToolStripMenuItem tsmi_AddRss;
        private ToolStripMenuItem tsmi_RenameRss;
        private ToolStripMenuItem tsmi_RemoveRss;
        private ToolStripMenuItem tsmi_MoveRss;
        private ToolStripMenuItem tsmi_AllReadedRss;
        private ToolStripMenuItem tsmi_ClearRss;
        private ToolStripMenuItem tsmi_ProprtityRss;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;

        public SourceNodeContextMenu(RssSourceTreeNode sourceNode)
        {
            this.sourceNode = sourceNode;

            InitializeComponent();
            ResetContextMenuStatus();
        }

        public void ResetContextMenuStatus()
        {

        }

        private void InitializeComponent()
        {
            this.tsmi_AddRss = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_RenameRss = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_RemoveRss = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_MoveRss = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_AllReadedRss = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ClearRss = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ProprtityRss = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // tsmi_AddRss
            // 
            this.tsmi_AddRss.Name = "tsmi_AddRss";
            this.tsmi_AddRss.Size = new System.Drawing.Size(148, 22);
            this.tsmi_AddRss.Text = "添加RSS源";
            this.tsmi_AddRss.Click += new System.EventHandler(this.tsmi_AddRss_Click);
            // 
            // tsmi_RenameRss
            // 
            this.tsmi_RenameRss.Name = "tsmi_RenameRss";
            this.tsmi_RenameRss.Size = new System.Drawing.Size(148, 22);
            this.tsmi_RenameRss.Text = "重命名";
            this.tsmi_RenameRss.Click += new System.EventHandler(this.tsmi_RenameRss_Click);
            // 
            // tsmi_RemoveRss
            // 
            this.tsmi_RemoveRss.Name = "tsmi_RemoveRss";
            this.tsmi_RemoveRss.Size = new System.Drawing.Size(148, 22);
            this.tsmi_RemoveRss.Text = "删除";
            this.tsmi_RemoveRss.Click += new System.EventHandler(this.tsmi_RemoveRss_Click);
            // 
            // tsmi_MoveRss
            // 
            this.tsmi_MoveRss.Name = "tsmi_MoveRss";
            this.tsmi_MoveRss.Size = new System.Drawing.Size(148, 22);
            this.tsmi_MoveRss.Text = "移动到..";
            this.tsmi_MoveRss.Click += new System.EventHandler(this.tsmi_MoveRss_Click);
            // 
            // tsmi_AllReadedRss
            // 
            this.tsmi_AllReadedRss.Name = "tsmi_AllReadedRss";
            this.tsmi_AllReadedRss.Size = new System.Drawing.Size(148, 22);
            this.tsmi_AllReadedRss.Text = "全部标为已读";
            this.tsmi_AllReadedRss.Click += new System.EventHandler(this.tsmi_AllReadedRss_Click);
            // 
            // tsmi_ClearRss
            // 
            this.tsmi_ClearRss.Name = "tsmi_ClearRss";
            this.tsmi_ClearRss.Size = new System.Drawing.Size(148, 22);
            this.tsmi_ClearRss.Text = "清空";
            this.tsmi_ClearRss.Click += new System.EventHandler(this.tsmi_ClearRss_Click);
            // 
            // tsmi_ProprtityRss
            // 
            this.tsmi_ProprtityRss.Name = "tsmi_ProprtityRss";
            this.tsmi_ProprtityRss.Size = new System.Drawing.Size(148, 22);
            this.tsmi_ProprtityRss.Text = "属性";
            this.tsmi_ProprtityRss.Click += new System.EventHandler(this.tsmi_ProprtityRss_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(145, 6);
            // 
            // SourceNodeContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{
                this.tsmi_AddRss,
                this.toolStripSeparator3,
                this.tsmi_RenameRss,
                this.tsmi_RemoveRss,
                this.tsmi_MoveRss,
                this.toolStripSeparator1,
                this.tsmi_AllReadedRss,
                this.tsmi_ClearRss,
                this.toolStripSeparator2,
                this.tsmi_ProprtityRss});
            this.Size = new System.Drawing.Size(149, 170);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The parent node's Tag is read as the RSSSourceType, and a new node is appended under
        /// that parent only when the creation form returns a source and the property dialog is not
        /// cancelled.
        /// </summary>
        private void tsmi_AddRss_Click(object sender, EventArgs e)
        {
            RSSSourceType rssTypeTreeNode = sourceNode.Parent.Tag as RSSSourceType;
            RSSSource rssSource = CreateRSSFrm.UICreateRSS(rssTypeTreeNode);
            if (rssSource != null)
            {
                RSSPropertyFrm propertyFrm = new RSSPropertyFrm(rssSource,"Two");
                if (propertyFrm.ShowDialog() != DialogResult.Cancel)
                {
                    sourceNode.Parent.Nodes.Add(new RssSourceTreeNode(rssSource));
                }
            }
        }

        private void tsmi_ClearRss_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否对该源进行清空?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                    == DialogResult.Yes)
            {
                // The items are cleared in storage first, then Bind refreshes the node, then the
                // application is told the source changed.
                sourceNode.RssSource.ClearAllItem();
                sourceNode.Bind();
                EvleVoApplication.Application.onRefreshRssSoruce(sourceNode.RssSource);
            }
        }

        private void tsmi_AllReadedRss_Click(object sender, EventArgs e)
        {
            // The worker thread waits on loadWait, which is passed to ShowWait; wait is passed to
            // the thread and set once the work is done.
            EventWaitHandle wait = new EventWaitHandle(false, EventResetMode.ManualReset);
            EventWaitHandle loadWait = new EventWaitHandle(false, EventResetMode.ManualReset);

            Thread updateThread = new Thread(new ParameterizedThreadStart(obj =>
            {
                loadWait.WaitOne();
                EventWaitHandle evt = obj as EventWaitHandle;
                // The catch is empty, so evt.Set still runs when SetAllRead or Bind throws, and
                // the tip is still signalled.
                try { sourceNode.RssSource.SetAllRead(); sourceNode.Bind(); }
                catch { }
                evt.Set();
            }));
            updateThread.Start(wait);
            Rectangle rect = Screen.GetBounds(this);
            new OperationTip(new Point(rect.X / 2, Screen.GetBounds(this).Y / 2)).ShowWait(wait, loadWait);
            EvleVoApplication.Application.onRefreshRssSoruce(sourceNode.RssSource);
        }

        private void tsmi_MoveRss_Click(object sender, EventArgs e)
        {
            RssTypeSelect rst = new RssTypeSelect();
            if (rst.ShowDialog() == DialogResult.OK)
            {
                RSSSourceType selectType = rst.SelectType;
                // The new TypeID is saved before the tree is touched, so the stored source moves
                // even when no matching type node is found.
                sourceNode.RssSource.TypeID = selectType.ID;
                sourceNode.RssSource.Save();
                if (MoveToNode(selectType) != null)
                {
                    RssTypeTreeNode newTypeNode = MoveToNode(selectType);
                    // The node is detached from its old parent first, because a TreeNode can sit
                    // in only one node collection at a time.
                    sourceNode.Remove();
                    newTypeNode.Nodes.Add(sourceNode);
                }
            }
        }

        private void tsmi_RemoveRss_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("您确定要删除该订阅吗?", "是否确定删除", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                == DialogResult.Yes)
            {
                sourceNode.RssSource.Remove();
                sourceNode.Remove();

                string path = Setting.RssDataPath;
                // Tag is still readable after Remove; if it is not an RSSSource, no folder is
                // deleted. An ID of 42 gives the folder RssDataPath\42, which is removed with all
                // its contents.
                if (sourceNode.Tag is RSSSource)
                {
                    string sourceID = (sourceNode.Tag as RSSSource).ID.ToString();
                    string localPath = Path.Combine(path, sourceID);
                    if (Directory.Exists(localPath))
                    {
                        Directory.Delete(localPath, true);
                    }
                }
            }
        }

        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.Node.TreeView.AfterLabelEdit -= TreeView_AfterLabelEdit;
            if (e.Node is RssSourceTreeNode)
            {
                // A null or empty label means the edit was cancelled or the text was not changed,
                // so nothing is saved.
                if (!String.IsNullOrEmpty(e.Label))
                {
                    #region Check

                    // A label of only spaces shows a message and returns without saving, leaving
                    // the name without its unread count.
                    if (e.Label.ToString().Trim() == "")
                    {
                        MessageBox.Show("名称不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    #endregion

                    (e.Node as RssSourceTreeNode).RssSource.SourceName = e.Label;
                    (e.Node as RssSourceTreeNode).RssSource.Save();
                    if ((e.Node as RssSourceTreeNode).RssSource.Unread > 0)
                        e.Node.Text = e.Label.ToString() + "(" + (e.Node as RssSourceTreeNode).RssSource.Unread + ")";
                    else
                        e.Node.Text = e.Label.ToString();
                    e.Node.TreeView.SelectedNode = e.Node;
                    // CancelEdit stops the tree from replacing Text with the bare label, which
                    // keeps the count just added: the name News with 3 unread shows as News(3).
                    e.CancelEdit = true;
                }
                else
                {
                    // Puts back the unread count that the click handler stripped before editing.
                    if ((e.Node as RssSourceTreeNode).RssSource.Unread > 0)
                        e.Node.Text = e.Node.Text.ToString() + "(" + (e.Node as RssSourceTreeNode).RssSource.Unread + ")";
                }
            }
        }

        private void tsmi_RenameRss_Click(object sender, EventArgs e)
        {
            // Any digits in parentheses trigger the cut, which is made at the last '(' so the user
            // edits only the name: News(3) becomes News.
            if (Regex.IsMatch(sourceNode.Text, @"\(\d+\)"))
            {
                sourceNode.Text = sourceNode.Text.Substring(0, sourceNode.Text.LastIndexOf('('));
            }

            sourceNode.TreeView.LabelEdit = true;
            sourceNode.BeginEdit();
            sourceNode.TreeView.AfterLabelEdit += TreeView_AfterLabelEdit;
        }

        private void tsmi_ProprtityRss_Click(object sender, EventArgs e)
        {
            RSSPropertyFrm rpf = new RSSPropertyFrm(sourceNode.RssSource, true);
            rpf.ShowDialog();
            // Bind runs whatever the dialog returns.
            sourceNode.Bind();
        }

        private RssTypeTreeNode MoveToNode(RSSSourceType rssSourceType)
        {
            // Find with true searches the whole tree by node Name; the first match whose
            // RSSSourceType has the same ID is returned, or null if none does.
            TreeNode[] nodesTypeNodes = sourceNode.TreeView.Nodes.Find("RSSSourceType", true);
            foreach (TreeNode node in nodesTypeNodes)
            {
                if (node.Tag != null && node.Tag is RSSSourceType)
                {
                    RSSSourceType nodeType = node.Tag as RSSSourceType;
                    if (nodeType.ID == rssSourceType.ID)
                    {
                        return (RssTypeTreeNode)node;
                    }
                }
            }
            return null;
        }
    }
}
