/*
 * A Windows Forms user control that shows a tree of RSS feed groups and keyword subscriptions
 * ("alerts") in folders, and opens views in the application's tab bar when nodes are clicked. The
 * constructor fills the image list, creates the business-layer objects, builds the RSS branch and
 * the alert branch, and subscribes to application-wide refresh events. Left clicks parse each
 * node's Name into a LiteratureTake value and open a search view, an RSS item list or a dialog;
 * right clicks enable or disable items of the shared context menus. The menu handlers that start a
 * label edit set the insertOrUpdate mode first, and AfterLabelEdit uses that mode to decide what
 * to create or rename. The Synchronize methods run their tree updates on the UI thread; alerts and
 * groups whose parent node is not in the tree yet are held in dicAlter and dicAlterGroup until
 * that parent appears.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.UI.Controls;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients;
using RSSSource = EvleVo.KMS.Clients.Business.RSSSource;
using RSSSourceType = EvleVo.KMS.Clients.Business.RSSSourceType;
using RSSSourceItem = EvleVo.KMS.Clients.Business.RSSSourceItem;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// Tree nodes follow one convention: Name holds the name of a LiteratureTake member (or
    /// "RSSSourceType"/"RSSSource" for RSS nodes) and Tag holds the model object. The click, find
    /// and sync methods all look nodes up by these two values.
    /// </summary>
    public class LiteratureTakeTree : System.Windows.Forms.UserControl
    {
        TreeNode lastNode = null;

        /// <summary>
        /// Images registered in imgList by the constructor under string keys ("folder",
        /// "collectImg", "dbImage" and so on); nodes select them by ImageKey, so the key strings
        /// used when nodes are built must match those added in the constructor.
        /// </summary>
        public System.Drawing.Image img = Resources.Folders;

        public System.Drawing.Image collectImg = Resources.CollectDatabase;

        public System.Drawing.Image dbImage = Resources.DBIMG;

        /// <summary>
        /// Also passed to SetBarLogo as the tab icon for RSS source tabs and the RSS subscription
        /// start tab.
        /// </summary>
        public System.Drawing.Image sourceImg = Resources.RssSource;

        public System.Drawing.Image collectRssImg = Resources.Collect;

        public System.Drawing.Image rssSettingImg = Resources.SetSearchCriteria;

        /// <summary>
        /// Created on the first click on the Alert root or on the "new subscription" group menu,
        /// then reused, so both paths show the same control instance under the same fixed tab id.
        /// </summary>
        StartControl linkControl;

        /// <summary>
        /// The three business objects are created in the constructor before InitAlert runs, because
        /// GetAllAlert queries alertBll and alertGroupBll.
        /// </summary>
        public AlertBLL alertBll;

        public AlertGroupBLL alertGroupBll;

        public OnlineDatabaseBLL onlineDatabaseBll;

        /// <summary>
        /// Search controls already opened for alerts, keyed by alert name. A second click on the
        /// same alert re-adds the cached control instead of building a new one and running its
        /// search again; an alert with a new name gets a new entry.
        /// </summary>
        Dictionary<string, AlertAndSearchControl> dicAlertBar = new Dictionary<string, AlertAndSearchControl>();

        /// <summary>
        /// Groups that arrived through InitTree before their parent's node existed, keyed first by
        /// parent group id and then by group id. LoadSynAlertGroupTreeNode empties a parent's entry
        /// once that parent's node is in the tree.
        /// </summary>
        Dictionary<Guid, Dictionary<Guid, AlertGroup>> dicAlterGroup = new Dictionary<Guid, Dictionary<Guid, AlertGroup>>();

        /// <summary>
        /// Alerts that arrived through InitAlert before their group's node existed, keyed by group
        /// id and then by alert id. Emptied by LoadSynAlertTreeNode, and by
        /// LoadSynAlertGroupTreeNode when the group node itself is created from dicAlterGroup.
        /// </summary>
        Dictionary<Guid, Dictionary<Guid, Alert>> dicAlter = new Dictionary<Guid, Dictionary<Guid, Alert>>();

        /// <summary>
        /// Base name passed to alertGroupBll.GetGroupName to build the default caption of a newly
        /// added group node.
        /// </summary>
        string gName = "分组";

        /// <summary>
        /// Selects what AfterLabelEdit does with the edited text: -1 nothing, 0 create an alert
        /// group, 1 rename a group, 2 rename an alert, 3 create an RSS group. Menu handlers set it
        /// when they start an edit and AfterLabelEdit resets it to -1 after handling.
        /// </summary>
        private int insertOrUpdate = -1;

        /// <summary>
        /// Fixed GroupId of the "ungrouped subscriptions" folder. InitAlert tags that folder with
        /// an in-memory group carrying this id, and alerts whose GroupId equals it are shown under
        /// that folder.
        /// </summary>
        public Guid noSetGuid = new Guid("8888888c-1c5f-4fa5-851f-827ac63a04cb");

        /// <summary>
        /// Both lists are cleared by InitAlert each time the alert branch is rebuilt.
        /// </summary>
        public List<Alert> alerts = new List<Alert>();

        public List<AlertGroup> alertGroups = new List<AlertGroup>();

        /// <summary>
        /// The order matters: InitializeComponent creates imgList and the tree with its two roots,
        /// the images must be in imgList before nodes use their keys, and the business objects must
        /// exist before InitAlert queries them. The event subscriptions come last so a refresh
        /// cannot reach a half-built tree.
        /// </summary>
        public LiteratureTakeTree()
        {
            InitializeComponent();
            // Keys added here are the ImageKey values used throughout; "folder" is added first, so
            // it sits at index 0, which the tree's ImageIndex and SelectedImageIndex of 0 point to
            // for nodes without their own key.
            imgList.Images.Add("folder", img);
            imgList.Images.Add("collectImg", collectImg);
            imgList.Images.Add("dbImage", dbImage);
            imgList.Images.Add("sourceImg", sourceImg);
            imgList.Images.Add("collectRssImg", collectRssImg);
            imgList.Images.Add("rssSettingImg", rssSettingImg);
            onlineDatabaseBll = new OnlineDatabaseBLL();
            alertBll = new AlertBLL();
            alertGroupBll = new AlertGroupBLL();
            // Builds the RSS branch first, then the alert branch, both under the root nodes
            // created by InitializeComponent.
            InitSouceData();
            InitAlert();
            // RefreshAlert reaches Application_RefreshAlert, which only acts on Create;
            // RefreshRssSoruce opens a source tab; ReLoadRssTree rebuilds the RSS branch.
            EvleVoApplication.Application.RefreshAlert += new RefreshAlertNodeHandle(Application_RefreshAlert);
            EvleVoApplication.Application.RefreshRssSoruce += new RefreshRSSSource(Application_RefreshRssSoruce);
            EvleVoApplication.Application.ReLoadRssTree += new RefreshRssTree(Application_ReLoadRssTree);
        }

        /// <summary>
        /// The event may be raised off the UI thread, so the handler calls itself again through
        /// Invoke and returns; the second call runs on the UI thread where InvokeRequired is false.
        /// </summary>
        private void Application_ReLoadRssTree()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RefshTree(Application_ReLoadRssTree));
                return;
            }
            // Nodes[0] is the RSS root, since InitializeComponent adds it first; its children are
            // cleared so the rebuild below does not duplicate them.
            this.tvLiteratureTake.Nodes[0].Nodes.Clear();
            InitSouceDataAndCloseAll();
        }


        private delegate void CloseAllTab();
        /// <summary>
        /// RefshTree is the parameterless delegate type used to re-invoke Application_ReLoadRssTree
        /// on the UI thread.
        /// </summary>
        private delegate void RefshTree();
        /// <summary>
        /// Closes every tab in the application's literature tab bar.
        /// </summary>
        private void close()
        {
            EvleVoApplication.Application.LiteratureGainTabBar.CloseAllBar();
        }

        /// <summary>
        /// Keeps the CollectionDatabase branch in step with a database being removed (addOrDel 0)
        /// or added (any other value). Removal deletes the first child whose Text equals the
        /// database name, so two databases with the same name are told apart only by order.
        /// </summary>
        void Application_RefreshDatabaseNode(OnlineDatabase data, int addOrDel)
        {
            if (addOrDel == 0)
            {
                foreach (TreeNode node in this.tvLiteratureTake.Nodes)
                {
                    if (node.Name == LiteratureTake.CollectionDatabase.ToString())
                    {
                        foreach (TreeNode item in node.Nodes)
                        {
                            if (item.Text == data.Name)
                            {
                                item.Remove();
                                break;
                            }
                        }
                        node.Expand();
                        break;
                    }
                }
            }
            else
            {
                foreach (TreeNode node in this.tvLiteratureTake.Nodes)
                {
                    if (node.Name == LiteratureTake.CollectionDatabase.ToString())
                    {
                        // When the branch already holds CollectDatabaseCount children the new
                        // database is not shown; with the limit at 5 and five children, the sixth
                        // favourite stays out of the tree.
                        if (node.Nodes.Count==Setting.CollectDatabaseCount)
                        {
                            break; ;
                        }
                        // The new child is built like the ones from InitCollectionData: ctmsDelete
                        // menu, database object in Tag and the "dbImage" icon.
                        TreeNode child = new TreeNode();
                        child.Text = data.Name;
                        child.Name = LiteratureTake.CollectionDatabaseItem.ToString();
                        child.ContextMenuStrip = ctmsDelete;
                        child.Tag = data;
                        child.ImageKey = "dbImage";
                        node.Nodes.Add(child);
                        node.Expand();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the item list of one RSS source in a tab, like a left click on an RSSSource node
        /// but without calling Bind on a tree node.
        /// </summary>
        void Application_RefreshRssSoruce(RSSSource rss)
        {
            RSSFullSourceItem tfv = new RSSFullSourceItem();
            tfv.Dock = DockStyle.Fill;
            tfv.Location = new System.Drawing.Point(0, 0);
            tfv.rssSourceItemsListView1.RSSSource = rss;
            // The tab is identified by the source ID; SetBarLogo below uses the same ID to find
            // the tab it decorates.
            tfv.Uniqueidentifier = tfv.rssSourceItemsListView1.RSSSource.ID;
            // The label reads "total N items", with N taken from the list view's Items.Count after
            // the source was assigned.
            tfv.lblCountShow.Text = "共" + tfv.rssSourceItemsListView1.Items.Count + "条";
            tfv.rssSourceItemsListView1.GridLines = false;
            EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar(tfv.rssSourceItemsListView1.RSSSource.SourceName, tfv);
            EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(tfv.rssSourceItemsListView1.RSSSource.ID, sourceImg);
        }

        /// <summary>
        /// Only Create has an effect: the new alert is placed in the tree and saved by CreateNode.
        /// Update, Recycle, Delete and Refresh are accepted and ignored.
        /// </summary>
        void Application_RefreshAlert(Alert alert, RefreshBibOperation operation, params object[] objs)
        {
            switch (operation)
            {
                case RefreshBibOperation.Create:
                    CreateNode(alert);
                    break;
                case RefreshBibOperation.Update:
                    break;
                case RefreshBibOperation.Recycle:
                    break;
                case RefreshBibOperation.Delete:
                    break;
                case RefreshBibOperation.Refresh:
                    break;
                default:
                    break;
            }
        }

        /// <summary> 初始化订阅分组树
        /// 
        /// </summary>
        public void InitAlert()
        {
            // Searches the root-level nodes for the one named Alert; the rest of the branch is
            // rebuilt from scratch under it.
            foreach (TreeNode node in this.tvLiteratureTake.Nodes)
            {
                if (node.Name == LiteratureTake.Alert.ToString())
                {
                    node.Nodes.Clear();
                    // The ungrouped folder is represented by an AlertGroup built here in memory
                    // only; it is never saved and only carries noSetGuid and the caption.
                    AlertGroup group = new AlertGroup();
                    group.GroupId = noSetGuid;
                    group.GroupName = "未分组订阅";
                    TreeNode tNode = new TreeNode();
                    tNode.Tag = group;
                    tNode.Text = group.GroupName;
                    tNode.Name = LiteratureTake.NoSetAlert.ToString();
                    tNode.ImageKey = "folder";
                    tNode.ImageKey = "folder";
                    tNode.ContextMenuStrip = ctmsGroup;
                    // Added before GetAllAlert runs so it becomes child 0 of the Alert root.
                    // GetAllAlert does not clear the Alert root, so this node survives.
                    node.Nodes.Add(tNode);
                    alerts.Clear();
                    alertGroups.Clear();
                    InitNoSetAlert();
                    // Loads root-level alerts and groups (parent Guid.Empty) under the Alert root
                    // and recurses. Its recursion also reaches the ungrouped folder, because that
                    // node's Name matches NoSetAlert and its Tag carries noSetGuid, so alerts with
                    // noSetGuid are loaded there.
                    GetAllAlert(Guid.Empty, node);
                    node.Expand();
                }
            }
        }

        /// <summary>
        /// 初始化无分组下的订阅
        /// </summary>
        public void InitNoSetAlert()
        {
            // Fetches the alerts stored with the fixed ungrouped id.
            List<Alert> _alerts = alertBll.SelectAlertByGroup(noSetGuid);
            foreach (TreeNode node in this.tvLiteratureTake.Nodes)
            {
                // Only the root-level collection is enumerated here; each alert is appended as an
                // AlertItem child of a node named NoSetAlert found at that level.
                if (node.Name == LiteratureTake.NoSetAlert.ToString())
                {
                    foreach (Alert alert in _alerts)
                    {
                        TreeNode tNode = new TreeNode();
                        tNode.Text = alert.AlertName;
                        tNode.Tag = alert;
                        tNode.Name = LiteratureTake.AlertItem.ToString();
                        tNode.ContextMenuStrip = ctmsAlertItem;
                        node.Nodes.Add(tNode);
                    }
                }
            }
        }

        /// <summary>
        /// 加载这个分组下的所有子分组和订阅
        /// 点击根节点则获取ParentId为Guid.Empty的分组和订阅
        /// </summary>
        public void GetAllAlert(Guid parentId, TreeNode tNode)
        {
            // Non-root nodes are cleared first so reloading a group does not duplicate children;
            // the Alert root is kept because it already holds the ungrouped folder.
            if (tNode.Name != LiteratureTake.Alert.ToString())
            {
                tNode.Nodes.Clear();
            }
            // Two queries per visited node: child groups whose parent is parentId, and alerts
            // whose group is parentId.
            List<AlertGroup> groups = alertGroupBll.GetGroupByParent(parentId);
            List<Alert> _alertList = alertBll.SelectAlertByGroup(parentId);
            // Alerts are appended before groups, so inside any folder alert nodes precede
            // sub-group nodes; the move-up and move-down handlers work on that sibling order.
            foreach (Alert alert in _alertList)
            {
                TreeNode alertNode = new TreeNode();
                alertNode.Text = alert.AlertName;
                alertNode.Tag = alert;
                alertNode.Name = LiteratureTake.AlertItem.ToString();
                alertNode.ContextMenuStrip = ctmsAlertItem;
                alertNode.ImageKey = "collectImg";
                alertNode.SelectedImageKey = "collectImg";
                tNode.Nodes.Add(alertNode);
            }
            foreach (AlertGroup group in groups)
            {
                TreeNode tn = new TreeNode();
                tn.Text = group.GroupName;
                tn.Tag = group;
                tn.Name = LiteratureTake.AlertGroup.ToString();
                tn.ContextMenuStrip = ctmsGroup;
                tn.ImageKey = "folder";
                tn.SelectedImageKey = "folder";
                tNode.Nodes.Add(tn);
            }
            // Depth-first recursion: each group child, and the ungrouped folder, is filled with
            // its own id. For a group A with alert x and sub-group B, A is cleared, x is added,
            // then B, then B is filled the same way.
            foreach (TreeNode node in tNode.Nodes)
            {
                if (node.Name == LiteratureTake.AlertGroup.ToString() || node.Name == LiteratureTake.NoSetAlert.ToString())
                {
                    AlertGroup tag = node.Tag as AlertGroup;
                    // The ungrouped folder and saved groups both carry an AlertGroup in Tag; a
                    // node with another Tag is not descended into.
                    if (tag != null)
                    {
                        GetAllAlert(tag.GroupId, node);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化最多使用的数据库
        /// </summary>
        public void InitUsedData()
        {
            // The list from the business layer is cut to the first UsedDatabaseCount entries,
            // keeping its order.
            List<OnlineDatabase> usedOnLineDataBases = onlineDatabaseBll.GetUsedOnlineDatabases();
            usedOnLineDataBases = GetListByCount(Setting.UsedDatabaseCount, usedOnLineDataBases);
            foreach (TreeNode node in this.tvLiteratureTake.Nodes)
            {
                // Each root-level node named UsedDatabase is rebuilt: its own menu is
                // ctmsUsedDataSetCount (choose 5 or 10) and each child gets ctmsCollect (add to
                // favourites).
                if (node.Name == LiteratureTake.UsedDatabase.ToString())
                {
                    node.ContextMenuStrip = ctmsUsedDataSetCount;
                    node.Nodes.Clear();
                    node.ToolTipText = "使用次数最多的在线数据库";
                    foreach (OnlineDatabase db in usedOnLineDataBases)
                    {
                        TreeNode tNode = new TreeNode();
                        tNode.Text = db.Name;
                        tNode.Name = LiteratureTake.UsedDatabaseItem.ToString();
                        tNode.ContextMenuStrip = ctmsCollect;
                        tNode.ImageKey = "dbImage";
                        tNode.Tag = db;
                        node.Nodes.Add(tNode);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化收藏的数据库
        /// </summary>
        public void InitCollectionData()
        {
            // Same scheme as InitUsedData, cut to CollectDatabaseCount entries, with
            // ctmsCollectSet on the branch and ctmsDelete on each favourite.
            List<OnlineDatabase> collectionDatabases = onlineDatabaseBll.GetCollectOnlineDatabase();
            collectionDatabases = GetListByCount(Setting.CollectDatabaseCount, collectionDatabases);
            foreach (TreeNode node in this.tvLiteratureTake.Nodes)
            {
                if (node.Name == LiteratureTake.CollectionDatabase.ToString())
                {
                    node.ContextMenuStrip = ctmsCollectSet;
                    node.Nodes.Clear();
                    node.ToolTipText = "用户收藏的在线数据库";
                    foreach (OnlineDatabase DB in collectionDatabases)
                    {
                        TreeNode tNode = new TreeNode();
                        tNode.Text = DB.Name;
                        tNode.Name = LiteratureTake.CollectionDatabaseItem.ToString();
                        tNode.ContextMenuStrip = ctmsDelete;
                        tNode.Tag = DB;
                        tNode.ImageKey = "dbImage";
                        node.Nodes.Add(tNode);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化RSSTree视图
        /// </summary>
        public void InitSouceData()
        {
            // The whole body only runs if a root node named "RssDingYue" exists; its children are
            // appended, never cleared here.
            if (this.tvLiteratureTake.Nodes["RssDingYue"] != null)
            {
                // First child of the RSS root is the node for RssManage.SoucesType; InitSource
                // later takes Nodes[0] of this root as the parent of sources with an empty TypeID.
                this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Add(new RssTypeTreeNode(RssManage.SoucesType, true));
                // A type carrying the fixed RSS root id, built only to ask for that id's child
                // types.
                RSSSourceType sourceType = new RSSSourceType(new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"), "");
                RssTypeTreeNode sourceType1 = new RssTypeTreeNode(sourceType);
                List<RSSSourceType> list = sourceType.getAllSouceTypeByParentID();
                foreach (RSSSourceType t in list)
                {
                    RssTypeTreeNode typeNode = new RssTypeTreeNode(t, true);
                    this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Add(typeNode);
                }

                // Nodes[0] is the RSS root created first by InitializeComponent.
                this.tvLiteratureTake.Nodes[0].Expand();
                // contextMenuStrip1 holds add source, new group, OPML import/export and history
                // cleanup.
                this.tvLiteratureTake.Nodes["RssDingYue"].ContextMenuStrip = contextMenuStrip1;

                //显示订阅右边收藏夹
                TreeNode node = new TreeNode("收藏夹");
                // "RssCollect" and "RssSetting" are LiteratureTake member names, which the click
                // handler relies on when it parses Name with Enum.Parse.
                node.Name = "RssCollect";
                node.ImageKey = "collectRssImg";
                node.SelectedImageKey = "collectRssImg";
                // The favourites node goes after the type nodes; in this method the settings node
                // is added after it and is the last child.
                this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Add(node);

                //显示RSS设置
                TreeNode nodeSetting = new TreeNode("RSS订阅设置");
                nodeSetting.Name = "RssSetting";
                nodeSetting.ImageKey = "rssSettingImg";
                nodeSetting.SelectedImageKey = "rssSettingImg";
                // New RSS groups are later inserted at Count - 1, in front of whatever child is
                // last, so the last child keeps its place at the end.
                this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Add(nodeSetting);
            }
        }

        /// <summary>
        /// 初始化RSSTree视图，并关闭所有已打开的Tabs（包括收藏夹）
        /// </summary>
        public void InitSouceDataAndCloseAll()
        {
            // Same build as InitSouceData minus the settings node, so here the favourites node is
            // the last child. It expects the RSS root's children to have been cleared first, as
            // Application_ReLoadRssTree does.
            if (this.tvLiteratureTake.Nodes["RssDingYue"] != null)
            {
                this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Add(new RssTypeTreeNode(RssManage.SoucesType, true));
                RSSSourceType sourceType = new RSSSourceType(new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"), "");
                RssTypeTreeNode sourceType1 = new RssTypeTreeNode(sourceType);
                List<RSSSourceType> list = sourceType.getAllSouceTypeByParentID();
                foreach (RSSSourceType t in list)
                {
                    RssTypeTreeNode typeNode = new RssTypeTreeNode(t, true);
                    this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Add(typeNode);
                }

                this.tvLiteratureTake.Nodes[0].Expand();
                this.tvLiteratureTake.Nodes["RssDingYue"].ContextMenuStrip = contextMenuStrip1;

                //显示订阅右边收藏夹
                TreeNode node = new TreeNode("收藏夹");
                node.Name = "RssCollect";
                node.ImageKey = "collectRssImg";
                node.SelectedImageKey = "collectRssImg";
                this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Add(node);

                //关闭所有标签
                EvleVoApplication.Application.LiteratureGainTabBar.CloseAllBar();
            }
        }

        /// <summary>
        /// Appends each child type of parentID, with its sources beneath it, to the RSS root, then
        /// recurses with each type's id. All levels are appended directly under RssDingYue rather
        /// than under their parent type node; recursion stops at types with no children.
        /// </summary>
        private void InitRoot(Guid parentID)
        {
            RSSSourceType sourceType = new RSSSourceType(parentID, "");
            List<RSSSourceType> list = sourceType.getAllSouceTypeByParentID();
            foreach (RSSSourceType t in list)
            {
                // Only types whose ParentID matches are added, but the recursive call below runs
                // for every type in the list.
                if (t.ParentID == parentID)
                {
                    RssTypeTreeNode typeNode = new RssTypeTreeNode(t);
                    typeNode.Name = "RSSSourceType";
                    typeNode.Tag = t;
                    // Inserting at Count appends the node at the end of the RSS root's children.
                    this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Insert(this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Count, typeNode);
                    List<Business.RSSSource> sources = t.GetSouces();
                    foreach (RSSSource rs in sources)
                    {
                        // Source nodes get Name "RSSSource" and the source in Tag so
                        // getNodeBySource can find them and the click handler can open them.
                        RssSourceTreeNode souceNode = new RssSourceTreeNode(rs);
                        souceNode.Name = "RSSSource";
                        souceNode.ImageKey = "sourceImg";
                        souceNode.SelectedImageKey = "sourceImg";
                        souceNode.Tag = rs;
                        typeNode.Nodes.Add(souceNode);
                    }
                }
                InitRoot(t.ID);
            }
        }

        /// <summary>
        /// Returns the same list instance when it already fits, otherwise a new list of the first
        /// count entries; with count 5 and 8 databases the first 5 are kept, with count 0 and a
        /// non-empty list the result is empty.
        /// </summary>
        private List<OnlineDatabase> GetListByCount(int count, List<OnlineDatabase> list)
        {
            if (list.Count <= count)
            {
                return list;
            }
            else
            {
                List<OnlineDatabase> DBList = new List<OnlineDatabase>();
                for (int i = 0; i < count; i++)
                {
                    DBList.Add(list[i]);
                }
                return DBList;
            }
        }

        /// <summary>
        /// Left clicks open the view for the node's kind and then report the node's Tag through
        /// OnLiteratureGainNode; right clicks prepare the enabled state of the node's context menu.
        /// Either way the clicked node is published as LiteratureGainSelectedNode at the end,
        /// unless a case returns early.
        /// </summary>
        private void tvLiteratureTake_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode Node = e.Node;
                if (Node != null)
                {
                    // Enum.Parse throws ArgumentException if Name is not a LiteratureTake member,
                    // so every node that can be left-clicked needs such a Name.
                    LiteratureTake item = (LiteratureTake)System.Enum.Parse(typeof(LiteratureTake), Node.Name.ToString());
                    switch (item)
                    {
                        case LiteratureTake.RssDingYue:
                            RssSourceTypeLink souceLink = new RssSourceTypeLink(false);
                            souceLink.Dock = DockStyle.Fill;
                            souceLink.Location = new System.Drawing.Point(0, 0);
                            // The fixed Guid identifies this tab; it is passed again to SetBarLogo
                            // so the logo lands on the tab just added.
                            souceLink.Uniqueidentifier = new Guid("1188800c-1c5f-4fa5-851f-827ac63a04cb");
                            EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar("期刊RSS订阅", souceLink);
                            EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(new Guid("1188800c-1c5f-4fa5-851f-827ac63a04cb"), sourceImg);
                            // The root's Tag is replaced with the string "RssDingYue", which is
                            // the value handed to OnLiteratureGainNode below.
                            e.Node.Tag = "RssDingYue";
                            break;
                        case LiteratureTake.RssCollect:
                            RSSFullSourceItem cRFV = new RSSFullSourceItem();
                            cRFV.Dock = DockStyle.Fill;
                            cRFV.Location = new System.Drawing.Point(0, 0);
                            // The favourites view gets a source with an empty URL and Guid.Empty
                            // id, and IsCollectView is set a few lines later; the count label is
                            // read before that flag is set.
                            cRFV.rssSourceItemsListView1.RSSSource = new RSSSource("", Guid.Empty);
                            cRFV.Uniqueidentifier = new Guid("0088800c-1c5f-4fa5-851f-827ac63a04cb");
                            cRFV.lblCountShow.Text = "共" + cRFV.rssSourceItemsListView1.Items.Count + "条";
                            cRFV.rssSourceItemsListView1.IsCollectView = true;
                            cRFV.rssSourceItemsListView1.GridLines = false;
                            EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar("收藏夹", cRFV);
                            EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(new Guid("0088800c-1c5f-4fa5-851f-827ac63a04cb"), collectRssImg);
                            e.Node.Tag = "RssCollect";
                            break;
                        case LiteratureTake.RssSetting:
                            // Opens the settings dialog modally, passing 6 to its constructor;
                            // nothing is done with its result.
                            SystemSetting ss = new SystemSetting(6);
                            ss.ShowDialog();
                            break;
                        case LiteratureTake.Alert:
                            // The start control is built once and reused on later clicks; the same
                            // fixed Guid is used by toolStripMenuItem9_Click.
                            if (linkControl == null)
                            {
                                linkControl = new StartControl();
                                linkControl.Dock = DockStyle.Fill;
                                linkControl.Location = new System.Drawing.Point(0, 0);
                                linkControl.Uniqueidentifier = new System.Guid("8888888c-8c8f-8fa8-881f-888ac88a88cb");
                            }
                            Node.SelectedImageKey = "folder";
                            EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar("主题订阅", linkControl);
                            EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(new Guid("8888888c-8c8f-8fa8-881f-888ac88a88cb"), dbImage);
                            break;
                        case LiteratureTake.UsedDatabase:
                            Node.SelectedImageKey = "folder";
                            // Both database branches show the literature start page rather than a
                            // per-node view.
                            EvleVoApplication.Application.ShowLiteratureGainStart();
                            break;
                        case LiteratureTake.CollectionDatabase:
                            Node.SelectedImageKey = "folder";
                            EvleVoApplication.Application.ShowLiteratureGainStart();
                            break;
                        case LiteratureTake.AllDatabase:
                            // The manager is constructed with true and shown modally; its
                            // OnLineDataBase is read after it closes, and a null selection opens
                            // nothing.
                            OnlineDatabaseManager odm = new OnlineDatabaseManager(true);
                            odm.ShowDialog();
                            OnlineDatabase selectedDb = odm.OnLineDataBase;
                            if (selectedDb != null)
                            {
                                // Only databases marked IsAlert == Yes get a search tab; for
                                // others the click ends with no tab.
                                if (selectedDb.IsAlert == (int)EnumIsAlert.Yes)
                                {
                                    Resolvers resolver = ResolversBLL.GetResolverByResolverId(selectedDb.ResolversId);
                                    if (resolver == null)
                                    {
                                        // Without a resolver no search control can be built; the
                                        // return also skips OnLiteratureGainNode and the
                                        // LiteratureGainSelectedNode assignment.
                                        return;
                                    }
                                    // Database tabs pass 0 as the fourth argument and a null
                                    // caption, unlike alert tabs, which pass 2 and "订阅-" plus the
                                    // alert name.
                                    AlertAndSearchControl alert = new AlertAndSearchControl(selectedDb, selectedDb, resolver, 0, "", "", "", "", "", Resources.DBIMG, null, false);
                                    alert.Dock = DockStyle.Fill;
                                    alert.Location = new System.Drawing.Point(0, 0);
                                    EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar(selectedDb.Name, alert);
                                    EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(alert.SearcherItem.SearcherID, Resources.DBIMG);
                                }
                            }
                            break;
                        #region "主题订阅分类"
                        case LiteratureTake.AlertGroup:
                            Node.SelectedImageKey = "folder";
                            break;
                        case LiteratureTake.NoSetAlert:
                            Node.SelectedImageKey = "folder";
                            break;
                        case LiteratureTake.AlertItem:
                            Node.SelectedImageKey = "collectImg";
                            if (e.Node.Tag is Alert)
                            {
                                Alert alert = e.Node.Tag as Alert;
                                #region "如果已经打开过这个订阅"
                                // An alert opened earlier is shown again from the cache keyed by
                                // its name, without a new database lookup or search.
                                if (dicAlertBar.ContainsKey(alert.AlertName))
                                {
                                    EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar("订阅-" + alert.AlertName, this.dicAlertBar[alert.AlertName]);
                                    EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(this.dicAlertBar[alert.AlertName].SearcherItem.SearcherID, this.collectImg);
                                    return;
                                }
                                #endregion
                                // The alert stores the id of its online database; if that database
                                // is missing, the message below tells the user the subscription is
                                // no longer valid and suggests deleting and re-creating it.
                                OnlineDatabase db = onlineDatabaseBll.GetOnlineDatabaseByNFId(alert.OnlinedataBaseId);
                                if (db != null)
                                {
                                    Resolvers resolver = ResolversBLL.GetResolverByResolverId(db.ResolversId);
                                    if (resolver == null)
                                    {
                                        return;
                                    }
                                    AlertAndSearchControl alertBar = new AlertAndSearchControl(db, db, resolver, 2, "", "", "", "", "", collectImg, "订阅-" + alert.AlertName, false);
                                    bool isAdvSearchParam = false;
                                    string keywords = alert.SearchKeywords;
                                    // Keywords containing the separator character hold
                                    // advanced-search fields; text without it is run as a simple
                                    // search.
                                    foreach (char ch in keywords)
                                    {
                                        if (ch == '\uE666')
                                        {
                                            isAdvSearchParam = true;
                                            break;
                                        }
                                    }
                                    AdvSeacherParam p = null;
                                    if (isAdvSearchParam)
                                    {
                                        p = new AdvSeacherParam();
                                        // Fields are split by position: Title, author, source,
                                        // affiliation. "T<sep>A" fills Title "T" and Auther "A";
                                        // "T<sep>A<sep><sep>U" also sets Souces to "" and
                                        // AuthorAffiliation to "U". Fields past the end of the
                                        // array stay unset.
                                        string[] ps = alert.SearchKeywords.Split('\uE666');
                                        p.Title = ps[0];
                                        if (ps.Length > 1)
                                        {
                                            p.Auther = ps[1];
                                        }
                                        if (ps.Length > 2)
                                        {
                                            p.Souces = ps[2];
                                        }
                                        if (ps.Length > 3)
                                        {
                                            p.AuthorAffiliation = ps[3];
                                        }
                                    }
                                    alertBar.Dock = DockStyle.Fill;
                                    alertBar.Location = new System.Drawing.Point(0, 0);
                                    // Cached before the tab is added; the ContainsKey check above
                                    // keeps Add from meeting a name already present.
                                    dicAlertBar.Add(alert.AlertName, alertBar);
                                    EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar("订阅-" + alert.AlertName, alertBar);
                                    EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(alertBar.SearcherItem.SearcherID, this.collectImg);
                                    if (isAdvSearchParam)
                                    {
                                        // The search is started only after the control is in a
                                        // tab, using the fields converted by
                                        // ConvertToIxririoParam.
                                        alertBar.SearcherItem.AdvSearch(p.ConvertToIxririoParam(p));
                                    }
                                    else
                                    {
                                        alertBar.SearcherItem.SimpleSearch(alert.SearchKeywords);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("该关键词订阅已经失效，原因可能由于本地数据发生异常更改，建议删除并重新订阅。", "提示",
                   MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            break;
                        #endregion
                        case LiteratureTake.UsedDatabaseItem:
                            Node.SelectedImageKey = "dbImage";
                            // Used-database and favourite items open the same kind of search tab,
                            // with the database taken from the node's Tag.
                            if (e.Node.Tag is OnlineDatabase)
                            {
                                OnlineDatabase db = e.Node.Tag as OnlineDatabase;
                                Resolvers resolver = ResolversBLL.GetResolverByResolverId(db.ResolversId);
                                if (resolver == null)
                                {
                                    return;
                                }
                                AlertAndSearchControl alert = new AlertAndSearchControl(db, db, resolver, 0, "", "", "", "", "", dbImage, null, false);
                                alert.Dock = DockStyle.Fill;
                                alert.Location = new System.Drawing.Point(0, 0);
                                EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar(db.Name, alert);
                                EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(alert.SearcherItem.SearcherID, dbImage);
                            }
                            break;                            
                        case LiteratureTake.CollectionDatabaseItem:
                            Node.SelectedImageKey = "dbImage";
                            if (e.Node.Tag is OnlineDatabase)
                            {
                                OnlineDatabase db = e.Node.Tag as OnlineDatabase;
                                Resolvers resolver = ResolversBLL.GetResolverByResolverId(db.ResolversId);
                                if (resolver == null)
                                {
                                    return;
                                }
                                AlertAndSearchControl alert = new AlertAndSearchControl(db, db, resolver, 0, "", "", "", "", "", dbImage, null, false);
                                alert.Dock = DockStyle.Fill;
                                alert.Location = new System.Drawing.Point(0, 0);
                                EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar(db.Name, alert);
                                EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(alert.SearcherItem.SearcherID, dbImage);
                            }
                            break;
                        case LiteratureTake.RSSSource:
                            RSSFullSourceItem tfv = new RSSFullSourceItem();
                            tfv.Dock = DockStyle.Fill;
                            tfv.Location = new System.Drawing.Point(0, 0);
                            // The clicked node must be an RssSourceTreeNode; its source drives the
                            // list, and the source ID becomes the tab id used by SetBarLogo.
                            tfv.rssSourceItemsListView1.RSSSource = (e.Node as RssSourceTreeNode).RssSource;
                            tfv.Uniqueidentifier = tfv.rssSourceItemsListView1.RSSSource.ID;
                            tfv.lblCountShow.Text = "共" + tfv.rssSourceItemsListView1.Items.Count + "条";
                            (e.Node as RssSourceTreeNode).Bind();
                            tfv.rssSourceItemsListView1.GridLines = false;

                            EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar(tfv.rssSourceItemsListView1.RSSSource.SourceName, tfv);
                            EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(tfv.rssSourceItemsListView1.RSSSource.ID, sourceImg);
                            break;
                        default:
                            break;
                    }
                }
                // Once the control's handle exists the notification goes through Invoke, which
                // runs it on the UI thread; before that it is raised directly on the current
                // thread.
                if (this.Created)
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        EvleVoApplication.Application.OnLiteratureGainNode(e.Node.Tag);
                    });
                }
                else
                {
                    EvleVoApplication.Application.OnLiteratureGainNode(e.Node.Tag);
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // The "add to favourites" item is disabled for databases already marked
                // IsFavorite.
                if (e.Node.Name == LiteratureTake.UsedDatabaseItem.ToString())
                {
                    OnlineDatabase db = e.Node.Tag as OnlineDatabase;
                    e.Node.SelectedImageKey = "dbImage";
                    if (db.IsFavorite)
                    {
                        toolStripMenuItem1.Enabled = false;
                    }
                    else
                    {
                        toolStripMenuItem1.Enabled = true;
                    }
                }
                else if (e.Node.Name == LiteratureTake.AlertGroup.ToString())
                {
                    e.Node.SelectedImageKey = "folder";
                    AlertGroup group = e.Node.Tag as AlertGroup;
                    if (group != null)
                    {
                        // Move-down is disabled when the group already has the largest Order among
                        // its siblings as reported by MaxOrder, move-up when it has the smallest;
                        // with orders 1 to 3, a group with Order 3 can only move up.
                        if (alertGroupBll.MaxOrder(group) == group.Order)
                        {
                            下移ToolStripMenuItem.Enabled = false;
                        }
                        else
                        {
                            下移ToolStripMenuItem.Enabled = true;
                        }
                        if (alertGroupBll.MinOrder(group) == group.Order)
                        {
                            上移ToolStripMenuItem.Enabled = false;
                        }
                        else
                        {
                            上移ToolStripMenuItem.Enabled = true;
                        }
                        // ctmsGroup is shared with the ungrouped folder, which disables these
                        // items, so they are enabled again for every real group.
                        新建子分组ToolStripMenuItem.Enabled = true;
                        重命名ToolStripMenuItem.Enabled = true;
                        删除ToolStripMenuItem.Enabled = true;
                    }
                }
                else if (e.Node.Name == LiteratureTake.UsedDatabase.ToString())
                {
                    e.Node.SelectedImageKey = "folder";
                    // Of the two count choices, the one already in effect is disabled: at 5 only
                    // "10" stays clickable, at any other value only "5".
                    if (Setting.UsedDatabaseCount == 5)
                    {
                        toolStripMenuItem2.Enabled = false;
                        toolStripMenuItem3.Enabled = true;
                    }
                    else
                    {
                        toolStripMenuItem2.Enabled = true;
                        toolStripMenuItem3.Enabled = false;
                    }
                }
                else if (e.Node.Name == LiteratureTake.CollectionDatabase.ToString())
                {
                    e.Node.SelectedImageKey = "folder";
                    if (Setting.CollectDatabaseCount == 5)
                    {
                        toolStripMenuItem5.Enabled = false;
                        toolStripMenuItem6.Enabled = true;
                    }
                    else
                    {
                        toolStripMenuItem5.Enabled = true;
                        toolStripMenuItem6.Enabled = false;
                    }
                }
                else if (e.Node.Name == LiteratureTake.NoSetAlert.ToString())
                {
                    e.Node.SelectedImageKey = "folder";
                    // The ungrouped folder has no stored group, so creating sub-groups, renaming,
                    // deleting and reordering are switched off in the shared group menu.
                    新建子分组ToolStripMenuItem.Enabled = false;
                    重命名ToolStripMenuItem.Enabled = false;
                    删除ToolStripMenuItem.Enabled = false;
                    上移ToolStripMenuItem.Enabled = false;
                    下移ToolStripMenuItem.Enabled = false;
                }
                else if (e.Node.Name == LiteratureTake.AlertItem.ToString())
                {
                    e.Node.SelectedImageKey = "collectImg";
                }
                else if (e.Node.Name == LiteratureTake.CollectionDatabaseItem.ToString())
                {
                    e.Node.SelectedImageKey = "dbImage";
                }
            }
            // Published for both buttons so other parts of the application can read the node last
            // clicked.
            EvleVoApplication.Application.LiteratureGainSelectedNode = e.Node;
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The new limit is stored in Setting and the branch is rebuilt so GetListByCount
            // applies it.
            Setting.UsedDatabaseCount = 5;
            InitUsedData();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            Setting.UsedDatabaseCount = 10;
            InitUsedData();
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // SelectedNode is the right-clicked node because tvLiteratureTake_MouseClick selects
            // the node under the cursor before the menu opens.
            if (this.tvLiteratureTake.SelectedNode != null)
            {
                if (this.tvLiteratureTake.SelectedNode.Tag != null)
                {
                    OnlineDatabase db = this.tvLiteratureTake.SelectedNode.Tag as OnlineDatabase;
                    // The favourite flag is saved through UpdateSearchTimesAndCollect, then both
                    // branches are rebuilt since the database may appear in both.
                    db.IsFavorite = true;
                    onlineDatabaseBll.UpdateSearchTimesAndCollect(db);
                    InitUsedData();
                    InitCollectionData();
                }
            }
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            Setting.CollectDatabaseCount = 5;
            InitCollectionData();
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            Setting.CollectDatabaseCount = 10;
            InitCollectionData();
        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            // Asks for confirmation; only OK clears the favourite flag, saves it and rebuilds both
            // database branches.
            DialogResult result = MessageBox.Show("确认删除收藏？", "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                if (this.tvLiteratureTake.SelectedNode != null)
                {
                    if (this.tvLiteratureTake.SelectedNode.Tag != null)
                    {
                        OnlineDatabase db = this.tvLiteratureTake.SelectedNode.Tag as OnlineDatabase;                      
                        db.IsFavorite = false;
                        onlineDatabaseBll.UpdateSearchTimesAndCollect(db);
                        InitUsedData();
                        InitCollectionData();
                    }
                }
            }
        }

        /// <summary>
        /// A TreeView does not select a node on right click by itself; selecting it here lets every
        /// context-menu handler use SelectedNode as the clicked node.
        /// </summary>
        private void tvLiteratureTake_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode node = this.tvLiteratureTake.GetNodeAt(e.Location);
            if (node != null)
            {
                this.tvLiteratureTake.SelectedNode = node;
            }
        }

        /// <summary>
        /// After the manager dialog closes both database branches are rebuilt, whatever was changed
        /// inside it.
        /// </summary>
        private void 添加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnlineDatabaseManager odm = new OnlineDatabaseManager();
            odm.ShowDialog();
            InitUsedData();
            InitCollectionData();
        }

        private void tvLiteratureTake_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            //分组
            if (insertOrUpdate == 0)
            {
                // e.Label is null when the edit ends without new text, in which case the node's
                // existing caption (the default from GetGroupName) is used below.
                string newGName = e.Label == null ? string.Empty : e.Label.Trim();
                string oldGName = e.Node.Text.Trim();
                if (string.IsNullOrEmpty(newGName))
                {

                    // Only when both the typed text and the current caption are empty is the new
                    // node dropped without creating anything.
                    if (string.IsNullOrEmpty(oldGName))
                    {
                        MessageBox.Show("分组名称不能为空。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.CancelEdit = true;
                        this.tvLiteratureTake.LabelEdit = false;
                        e.Node.Remove();
                        return;
                    }
                    else
                    {
                        newGName = oldGName;
                    }
                }
                if (!string.IsNullOrEmpty(newGName))
                {
                    AlertGroup group = new AlertGroup();
                    group.GroupId = Guid.NewGuid();
                    group.LastUpdate = System.DateTime.Now;
                    // Every new group is stored with Order 1; its parent is Guid.Empty when
                    // created directly under the Alert root, otherwise the GroupId of the parent
                    // node's group.
                    group.Order = 1;
                    if (e.Node.Parent.Name == LiteratureTake.Alert.ToString())
                    {
                        group.ParentGroupId = System.Guid.Empty;
                    }
                    else
                    {
                        group.ParentGroupId = (e.Node.Parent.Tag as AlertGroup).GroupId;
                    }
                    group.DateCreate = System.DateTime.Now;
                    group.GroupName = newGName;
                    // Create returns 0 on an unknown error, 1 on success and 2 when the name is
                    // taken; on 0 and 2 the unsaved node is removed from the tree.
                    int result = alertGroupBll.Create(group);
                    if (result == 0)//未知异常
                    {
                        MessageBox.Show("未知异常，创建分组失败，请重试。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.CancelEdit = true;
                        e.Node.EndEdit(true);
                        this.tvLiteratureTake.LabelEdit = false;
                        e.Node.Remove();
                    }
                    else if (result == 1)//成功
                    {
                        // Only a saved group gets its Tag and the group menu; until then the node
                        // carries no Tag.
                        e.Node.Tag = group;
                        e.Node.ContextMenuStrip = ctmsGroup;
                        e.Node.EndEdit(true);
                        this.tvLiteratureTake.LabelEdit = false;
                        this.tvLiteratureTake.SelectedNode = e.Node;
                    }
                    else if (result == 2)//出现重名
                    {
                        MessageBox.Show("分组名称重复。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.CancelEdit = true;
                        e.Node.EndEdit(true);
                        this.tvLiteratureTake.LabelEdit = false;
                        e.Node.Remove();
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    e.Node.EndEdit(true);
                    this.tvLiteratureTake.LabelEdit = false;
                    e.Node.Remove();
                }
                // Clears the mode so a later edit is not handled as a group creation.
                insertOrUpdate = -1;
            }
            else if (insertOrUpdate == 1)//重命名
            {
                string newGName = e.Label == null ? string.Empty : e.Label.Trim();
                if (!string.IsNullOrEmpty(newGName))
                {
                    // The group is taken from SelectedNode, which the rename menu handler put into
                    // edit mode, and its name is changed before Update is called.
                    AlertGroup group = this.tvLiteratureTake.SelectedNode.Tag as AlertGroup;
                    group.GroupName = newGName;
                    int result = alertGroupBll.Update(group);
                    if (result == 0)//未知异常
                    {
                        MessageBox.Show("未知异常，修改分组名称失败，请重试。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.CancelEdit = true;
                        e.Node.EndEdit(true);
                        this.tvLiteratureTake.LabelEdit = false;
                    }
                    else if (result == 1)//成功
                    {
                        e.Node.EndEdit(true);
                        this.tvLiteratureTake.LabelEdit = false;
                        this.tvLiteratureTake.SelectedNode = e.Node;
                    }
                    else if (result == 2)//出现重名
                    {
                        // A duplicate report for text equal to the node's current caption means
                        // the name did not change, so the edit is accepted without a warning.
                        if (newGName == e.Node.Text.Trim())
                        {
                            e.Node.EndEdit(true);
                            this.tvLiteratureTake.LabelEdit = false;
                            this.tvLiteratureTake.SelectedNode = e.Node;
                        }
                        else
                        {
                            MessageBox.Show("分组名称重复。", "提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.CancelEdit = true;
                            e.Node.EndEdit(true);
                            this.tvLiteratureTake.LabelEdit = false;
                        }
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    e.Node.EndEdit(true);
                    this.tvLiteratureTake.LabelEdit = false;
                    return;
                }
                insertOrUpdate = -1;
            }
            else if (insertOrUpdate == 2)//重命令订阅
            {
                string newAName = e.Label == null ? string.Empty : e.Label.Trim();
                if (!string.IsNullOrEmpty(newAName))
                {
                    // Same flow as the group rename, with UpdateAlertName and the same result
                    // codes.
                    Alert alert = this.tvLiteratureTake.SelectedNode.Tag as Alert;
                    alert.AlertName = newAName;
                    int result = alertBll.UpdateAlertName(alert);
                    if (result == 0)//未知异常
                    {
                        MessageBox.Show("未知异常，修改订阅名称失败，请重试。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Node.EndEdit(true);
                        e.CancelEdit = true;
                        this.tvLiteratureTake.LabelEdit = false;
                    }
                    else if (result == 1)//成功
                    {
                        e.Node.EndEdit(true);
                        this.tvLiteratureTake.LabelEdit = false;
                        this.tvLiteratureTake.SelectedNode = e.Node;
                    }
                    else if (result == 2)//出现重名
                    {
                        if (newAName == e.Node.Text.Trim())
                        {
                            e.Node.EndEdit(true);
                            this.tvLiteratureTake.LabelEdit = false;
                            this.tvLiteratureTake.SelectedNode = e.Node;
                        }
                        else
                        {
                            MessageBox.Show("订阅名称重复。", "提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Node.EndEdit(true);
                            e.CancelEdit = true;
                            this.tvLiteratureTake.LabelEdit = false;
                        }
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    e.Node.EndEdit(true);
                    this.tvLiteratureTake.LabelEdit = false;
                    return;
                }
                insertOrUpdate = -1;
            }
            #region "新增RSS订阅分组"
            else if (insertOrUpdate == 3)
            {
                //取得根类别
                RSSSourceType rootSourceType = new RSSSourceType(new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"), "");
                RssTypeTreeNode newSourceTypeNode = new RssTypeTreeNode(rootSourceType);
                //编辑分组名字
                if (e.Node is RssTypeTreeNode)
                {
                    if (!string.IsNullOrEmpty(e.Label))
                    {
                        ((RssTypeTreeNode)e.Node).RssType.Name = e.Label;

                        // Names must be unique among the root's child groups; a duplicate removes
                        // the just-inserted node from the RSS root and cancels the edit.
                        if (newSourceTypeNode.RssType.isRepeatTypeName(e.Label))
                        {
                            MessageBox.Show("同级目录下不能重复命名分组", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Remove(e.Node);
                            e.CancelEdit = true;
                            e.Node.EndEdit(true);
                            this.tvLiteratureTake.LabelEdit = false;
                            return;
                        }
                        else
                        {
                            RSSSourceType newSourceType = newSourceTypeNode.RssType.CreateType(e.Label.ToString());
                            // The stored Order is the node's current position among the RSS root's
                            // children.
                            newSourceType.Order = e.Node.Index;
                            newSourceType.Save();
                            e.Node.Tag = newSourceType;
                            e.Node.TreeView.SelectedNode = e.Node;
                            e.Node.EndEdit(true);
                            this.tvLiteratureTake.LabelEdit = false;
                        }
                    }
                    else
                    {
                        // With no typed text the default caption "新建RSS分组(n)" set by
                        // 添加分组ToolStripMenuItem_Click is used as the name.
                        RSSSourceType newSourceType = newSourceTypeNode.RssType.CreateType(e.Node.Text.ToString());
                        newSourceType.Order = e.Node.Index;
                        newSourceType.Save();
                        e.Node.Tag = newSourceType;
                        e.Node.TreeView.SelectedNode = e.Node;
                        e.Node.EndEdit(true);
                        this.tvLiteratureTake.LabelEdit = false;
                    }
                }
                insertOrUpdate = -1;
            }
            #endregion
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            TreeNode tNode = new TreeNode();
            // Default caption for a new root-level group, built by the business layer from the
            // base name and Guid.Empty.
            tNode.Text = alertGroupBll.GetGroupName(System.Guid.Empty, gName);//新建分组
            tNode.Name = LiteratureTake.AlertGroup.ToString();

            // Find with true searches the whole tree for a node named "Alert"; the first match is
            // the alert root.
            TreeNode[] nodes = this.tvLiteratureTake.Nodes.Find("Alert", true);
            if (nodes != null && nodes.Length > 0)
            {
                nodes[0].Nodes.Add(tNode);
                // Nodes[0] of the alert root is the ungrouped folder added first by InitAlert.
                nodes[0].Nodes[0].Expand();
                this.tvLiteratureTake.LabelEdit = true;
                insertOrUpdate = 0;
                // Edit mode 0 is set before BeginEdit; AfterLabelEdit then saves the group and
                // tags the node or removes it.
                tNode.BeginEdit();
            }
        }

        private void 新建子分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvLiteratureTake.SelectedNode;
            if (node != null)
            {
                // Only nodes tagged with an AlertGroup can receive sub-groups; the ungrouped
                // folder also carries one, but its menu item is disabled on right click.
                AlertGroup group = node.Tag as AlertGroup;
                if (group != null)
                {
                    TreeNode tNode = new TreeNode();
                    tNode.Text = alertGroupBll.GetGroupName(group.GroupId, gName);//新建分组
                    tNode.Name = LiteratureTake.AlertGroup.ToString();
                    node.Nodes.Add(tNode);
                    node.Expand();
                    this.tvLiteratureTake.LabelEdit = true;
                    insertOrUpdate = 0;
                    tNode.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Places the node first and saves afterwards; if saving fails or the name is taken, the
        /// node is removed again. The success message is shown only for result 1.
        /// </summary>
        public void CreateNode(Alert alert)
        {
            TreeNode tNode = new TreeNode();
            tNode.Text = alert.AlertName;
            tNode.Tag = alert;
            tNode.Name = LiteratureTake.AlertItem.ToString();
            tNode.ContextMenuStrip = ctmsAlertItem;
            tNode.ImageKey = "collectImg";
            tNode.SelectedImageKey = "collectImg";
            TreeNode[] groupNodes = this.tvLiteratureTake.Nodes.Find(LiteratureTake.AlertGroup.ToString(), true);
            // Indexing [0] requires a node named NoSetAlert to exist, which InitAlert creates.
            TreeNode noSetNodes = this.tvLiteratureTake.Nodes.Find(LiteratureTake.NoSetAlert.ToString(), true)[0];
            if (alert.GroupId == (noSetNodes.Tag as AlertGroup).GroupId)
            {
                noSetNodes.Nodes.Add(tNode);
                noSetNodes.Expand();
                this.tvLiteratureTake.SelectedNode = tNode;
            }
            else
            {
                // Every group node whose GroupId matches receives the new node; if none matches,
                // the node stays unattached while the alert is still saved.
                foreach (TreeNode node in groupNodes)
                {
                    if (node.Name == LiteratureTake.AlertGroup.ToString())
                    {
                        AlertGroup group = node.Tag as AlertGroup;
                        if (group != null && group.GroupId == alert.GroupId)
                        {
                            node.Nodes.Add(tNode);
                            node.Expand();
                            this.tvLiteratureTake.SelectedNode = tNode;
                        }
                    }
                }
            }
            AlertBLL bll = new AlertBLL();
            int result = bll.Create(alert);
            if (result == 0)//未知异常
            {
                MessageBox.Show("未知异常，创建订阅失败，请重试。", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tNode.Remove();
            }
            else if (result == 1)//成功
            {
                MessageBox.Show("订阅成功。", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (result == 2)//出现重名
            {
                MessageBox.Show("订阅名称重复。", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tNode.Remove();
            }
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The prompt warns that deleting a group also deletes all its content; the deletion is
            // done by alertGroupBll.Delete.
            DialogResult result = MessageBox.Show("删除分组后将自动删除这个分组下的所有内容，确定删除？", "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                AlertGroup group = this.tvLiteratureTake.SelectedNode.Tag as AlertGroup;
                if (group != null)
                {
                    alertGroupBll.Delete(group.GroupId);
                    // TreeNodeCollection.Remove removes the node from whatever parent it has, so
                    // this works for nested groups too.
                    this.tvLiteratureTake.Nodes.Remove(this.tvLiteratureTake.SelectedNode);
                }
            }
        }

        private void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlertGroup group = this.tvLiteratureTake.SelectedNode.Tag as AlertGroup;
            if (group != null)
            {
                // Sets mode 1 before starting the edit so AfterLabelEdit renames the group.
                insertOrUpdate = 1;
                this.tvLiteratureTake.LabelEdit = true;
                this.tvLiteratureTake.SelectedNode.BeginEdit();
            }
        }

        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("确认删除此订阅？", "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                Alert alert = this.tvLiteratureTake.SelectedNode.Tag as Alert;
                if (alert != null)
                {
                    alertBll.Delete(alert.AlertId);
                    // Removes the alert node from the tree after deleting the stored alert by its
                    // AlertId.
                    this.tvLiteratureTake.Nodes.Remove(this.tvLiteratureTake.SelectedNode);
                }
            }
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            AlertGroup group = this.tvLiteratureTake.SelectedNode.Tag as AlertGroup;
            if (group != null)
            {
                if (linkControl == null)
                {
                    linkControl = new StartControl();
                    linkControl.Dock = DockStyle.Fill;
                    linkControl.Location = new System.Drawing.Point(0, 0);
                    linkControl.Uniqueidentifier = new System.Guid("8888888c-8c8f-8fa8-881f-888ac88a88cb");
                }
                // Opens the shared start control as the "keyword subscription" tab under the same
                // fixed id used by the Alert root click.
                EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar("关键词订阅", linkControl);
                EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(new Guid("8888888c-8c8f-8fa8-881f-888ac88a88cb"), dbImage);
            }
        }

        private void 重命名ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Alert alert = this.tvLiteratureTake.SelectedNode.Tag as Alert;
            if (alert != null)
            {
                // Sets mode 2 before starting the edit so AfterLabelEdit renames the alert.
                insertOrUpdate = 2;
                this.tvLiteratureTake.LabelEdit = true;
                this.tvLiteratureTake.SelectedNode.BeginEdit();
            }
        }

        private void 上移ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlertGroup group = this.tvLiteratureTake.SelectedNode.Tag as AlertGroup;
            if (group != null && alertGroupBll.MinOrder(group) != group.Order)
            {
                TreeNode node = this.tvLiteratureTake.SelectedNode;
                int index = node.Index;
                // Swaps Order with the previous sibling, saves both, then moves that sibling
                // below. With siblings [U, A(1), B(2)] and B selected: B gets 1, A gets 2; A is
                // removed, giving [U, B], and reinserted at 2, giving [U, B, A].
                TreeNode pNode = this.tvLiteratureTake.SelectedNode.Parent.Nodes[index - 1];
                // The ungrouped folder always stays first; nothing moves above it.
                if (pNode.Name == LiteratureTake.NoSetAlert.ToString())
                {
                    return;
                }
                int order = group.Order;
                AlertGroup pGroup = pNode.Tag as AlertGroup;
                AlertGroup nGroup = node.Tag as AlertGroup;
                TreeNode nodex = pNode;
                group.Order = pGroup.Order;
                pGroup.Order = order;
                node.Tag = nGroup;
                pNode.Tag = pGroup;
                alertGroupBll.Move(group);
                alertGroupBll.Move(pGroup);
                pNode.Remove();
                // Inserting the removed sibling at the selected node's old index places it
                // directly after the selected node.
                node.Parent.Nodes.Insert(index, nodex);
            }
        }

        private void 下移ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlertGroup group = this.tvLiteratureTake.SelectedNode.Tag as AlertGroup;
            if (group != null && alertGroupBll.MaxOrder(group) != group.Order)
            {
                TreeNode node = this.tvLiteratureTake.SelectedNode;
                int index = node.Index;
                // Mirror of the move up: swaps Order with the next sibling and puts a copy of that
                // sibling in front. With [U, A(1), B(2)] and A selected: A gets 2, B gets 1; B is
                // removed and its clone inserted at 1, giving [U, B', A].
                TreeNode nNode = this.tvLiteratureTake.SelectedNode.Parent.Nodes[index + 1];
                if (nNode.Name == LiteratureTake.NoSetAlert.ToString())
                {
                    return;
                }
                int order = group.Order;
                AlertGroup pGroup = nNode.Tag as AlertGroup;
                AlertGroup nGroup = node.Tag as AlertGroup;
                // TreeNode.Clone copies the node with its children; the clone, not the removed
                // node, ends up in the tree and gets the updated group as Tag.
                TreeNode nodex = nNode.Clone() as TreeNode;
                group.Order = pGroup.Order;
                pGroup.Order = order;
                nodex.Tag = pGroup;
                node.Tag = nGroup;
                alertGroupBll.Move(group);
                alertGroupBll.Move(pGroup);
                nNode.Remove();
                node.Parent.Nodes.Insert(index, nodex);
            }
        }

        private void 移动到ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvLiteratureTake.SelectedNode;
            if (node != null)
            {
                Alert alert = node.Tag as Alert;
                if (alert != null)
                {
                    AlertMove alertMove = new AlertMove(alert);
                    // The AlertMove dialog returns the target group; the alert's GroupId is
                    // changed in memory before the position is saved.
                    if (alertMove.ShowDialog() == DialogResult.OK)
                    {
                        AlertGroup g = alertMove.Group;
                        alert.GroupId = g.GroupId;
                        // A copy of the node is taken now so it can be attached under the new
                        // parent once the original is removed.
                        TreeNode nodex = node.Clone() as TreeNode;
                        int result = alertBll.UpdateAlertPosition(alert);
                        if (result == 0)
                        {
                            MessageBox.Show("未知异常，移动订阅失败。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else if (result == 1)
                        {
                            MessageBox.Show("移动成功。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            TreeNode[] nodes = this.tvLiteratureTake.Nodes.Find(LiteratureTake.AlertGroup.ToString(), true);
                            TreeNode[] ngNodes = this.tvLiteratureTake.Nodes.Find(LiteratureTake.NoSetAlert.ToString(), true);
                            // The target is the ungrouped folder when the new GroupId equals that
                            // folder's group id, otherwise each group node with the same GroupId.
                            if ((ngNodes[0].Tag as AlertGroup).GroupId == alert.GroupId)
                            {
                                ngNodes[0].Nodes.Add(nodex);
                                node.Remove();
                                ngNodes[0].Expand();
                            }
                            foreach (TreeNode n in nodes)
                            {
                                AlertGroup group = n.Tag as AlertGroup;
                                if (group != null && group.GroupId == alert.GroupId)
                                {
                                    n.Nodes.Add(nodex);
                                    node.Remove();
                                    n.Expand();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void tvLiteratureTake_Move(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds an alert node the same way GetAllAlert does, so nodes added during
        /// synchronization look and behave like loaded ones.
        /// </summary>
        public TreeNode createAlertNode(Alert alert)
        {
            return new TreeNode()
            {
                Name = LiteratureTake.AlertItem.ToString(),
                Text = alert.AlertName,
                Tag = alert,
                ImageKey = "collectImg",
                SelectedImageKey = "collectImg",
                ContextMenuStrip = ctmsAlertItem
            };
        }

        /// <summary>
        /// Builds a group node like GetAllAlert's, except that SelectedImageKey is left unset.
        /// </summary>
        public TreeNode createAlertGroupNode(AlertGroup group)
        {
            return new TreeNode()
            {
                Name = LiteratureTake.AlertGroup.ToString(),
                Text = group.GroupName,
                Tag = group,
                ContextMenuStrip = ctmsGroup,
                ImageKey = "folder"
            };
        }

        /// <summary>
        /// 同步订阅关键词
        /// </summary>
        /// <param name="alert"></param>
        public void SynchronizeAlert(Alert alert)
        {
            // Called with data from other threads: once the handle exists the update runs on the
            // UI thread through Invoke; otherwise it runs on the caller's thread. Any exception
            // from InitAlert is caught and dropped.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        InitAlert(alert);
                    }
                    catch (Exception)
                    { }
                });
            }
            else
            {
                try
                {
                    InitAlert(alert);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Merges one alert into the tree. An existing node is removed (IsDeleted "Del"), moved to
        /// another folder, or renamed; a missing node is created when its folder node exists;
        /// otherwise the alert is parked in dicAlter until the folder appears.
        /// </summary>
        public void InitAlert(Alert alert)
        {
            if (alert != null)
            {
                List<Alert> alerts = alertBll.SelectAlertByGroup(alert.GroupId);//新的订阅列表
                AlertGroup alertGroup = alertGroupBll.GetGroupByGroupID(alert.GroupId);
                TreeNode pNode = null;
                TreeNode node = getNodeByAlert(alert);
                if (alertGroup != null)
                {
                    // The parent is the node of the alert's stored group; when the group lookup
                    // finds nothing, the ungrouped folder is used.
                    pNode = getAlertGroupNode(alertGroup);
                }
                else
                {
                    pNode = this.tvLiteratureTake.Nodes.Find(LiteratureTake.NoSetAlert.ToString(), true)[0];
                }
                if (node != null)
                {
                    if (alert.IsDeleted == "Del")
                    {
                        if (node != null && pNode != null)
                        {
                            pNode.Nodes.Remove(node);
                        }
                        return;
                    }
                    // A changed GroupId means the alert moved: the old folder node is found from
                    // the group id still held in the node's Tag, and the node is moved under the
                    // new parent.
                    if (alert.GroupId != ((node.Tag as Alert).GroupId))
                    {
                        AlertGroup pGroup = alertGroupBll.GetGroupByGroupID((node.Tag as Alert).GroupId);
                        TreeNode ppNode = null;
                        if (pGroup != null)
                        {
                            ppNode = getAlertGroupNode(pGroup);
                        }
                        // Same value as noSetGuid; alerts from the ungrouped folder are looked up
                        // under the Alert root by the folder's Name.
                        if ((node.Tag as Alert).GroupId == new Guid("8888888c-1c5f-4fa5-851f-827ac63a04cb"))
                        {
                            ppNode = this.tvLiteratureTake.Nodes["Alert"].Nodes[LiteratureTake.NoSetAlert.ToString()];
                        }
                        if (ppNode != null)
                        {
                            ppNode.Nodes.Remove(node);
                            pNode.Nodes.Add(node);
                            return;
                        }
                    }
                    if (node.Text == alert.AlertName)
                    {
                        node.Tag = alert;
                    }
                    else
                    {
                        node.Text = alert.AlertName;
                        node.Tag = alert;
                    }
                    // Monitor.Enter with a ref flag sets locked only if the lock was taken, so the
                    // finally block exits only a lock that is held.
                    bool locked = false;
                    try
                    {
                        System.Threading.Monitor.Enter(dicAlter, ref locked);
                        if (dicAlterGroup.ContainsKey(alert.GroupId))
                        {
                            // Parked alerts of the same group, if any, are added under the parent
                            // node.
                            LoadSynAlertTreeNode(pNode, alert);
                        }
                    }
                    finally
                    {
                        if (locked)
                        {
                            System.Threading.Monitor.Exit(dicAlter);
                        }
                    }
                }
                else if (pNode != null && alert.IsDeleted != "Del")
                {
                    // The folder node exists but the alert's node does not: create it, then add
                    // parked alerts of the same group.
                    node = createAlertNode(alert);
                    pNode.Nodes.Add(node);
                    bool locked = false;
                    try
                    {
                        System.Threading.Monitor.Enter(dicAlterGroup, ref locked);
                        if (dicAlterGroup.ContainsKey(alert.GroupId))
                        {
                            LoadSynAlertTreeNode(node, alert);
                        }
                    }
                    finally
                    {
                        if (locked)
                        {
                            System.Threading.Monitor.Exit(dicAlterGroup);
                        }
                    }
                }
                else
                {
                    bool locked = false;
                    try
                    {
                        // Parked under its group id and alert id; a second arrival of the same
                        // alert id keeps the first object.
                        System.Threading.Monitor.Enter(dicAlter, ref locked);
                        if (!dicAlter.ContainsKey(alert.GroupId))
                        {
                            dicAlter.Add(alert.GroupId, new Dictionary<Guid, Alert>());
                        }
                        if (!dicAlter[alert.GroupId].ContainsKey(alert.AlertId))
                        {
                            dicAlter[alert.GroupId].Add(alert.AlertId, alert);
                        }
                    }
                    finally
                    {
                        if (locked)
                        {
                            System.Threading.Monitor.Exit(dicAlter);
                        }
                    }
                }
            }
        }

        public TreeNode getNodeByAlert(Alert alert)
        {
            // Searches every descendant of the Alert root named AlertItem and compares AlertId;
            // Nodes["Alert"] must exist or this throws.
            TreeNode[] nodes = this.tvLiteratureTake.Nodes["Alert"].Nodes.Find(LiteratureTake.AlertItem.ToString(), true);
            foreach (TreeNode node in nodes)
            {
                if ((node.Tag as Alert != null) && (node.Tag as Alert).AlertId == alert.AlertId)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds under ParentNode every parked alert of the given alert's group that has no node
        /// yet, then drops that group's parked entry. Monitor locks are re-entrant, so calling this
        /// while InitAlert already holds the lock on dicAlter does not block.
        /// </summary>
        public void LoadSynAlertTreeNode(TreeNode ParentNode, Alert alert)
        {
            if (ParentNode == null || alert == null)
            {
                return;
            }
            bool locked = false;
            try
            {
                System.Threading.Monitor.Enter(dicAlter, ref locked);
                if (dicAlter.ContainsKey(alert.GroupId))
                {
                    foreach (var keyValue in dicAlter[alert.GroupId])
                    {
                        Alert group = keyValue.Value;
                        TreeNode node = getNodeByAlert(group);
                        if (node == null)
                        {
                            node = createAlertNode(group);
                            ParentNode.Nodes.Add(node);
                        }
                    }
                    dicAlter.Remove(alert.GroupId);
                }
            }
            finally
            {
                if (locked)
                {
                    System.Threading.Monitor.Exit(dicAlter);
                }
            }
        }

        /// <summary>
        /// 同步订阅分组
        /// </summary>
        /// <param name="alertGroup"></param>
        public void SynchronizeAlertGroup(AlertGroup alertGroup)
        {
            // Same threading and exception handling as SynchronizeAlert, for groups.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        InitTree(alertGroup);
                    }
                    catch (Exception)
                    { }
                });
            }
            else
            {
                try
                {
                    InitTree(alertGroup);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Merges one group into the tree: existing nodes are removed, repositioned or renamed;
        /// missing ones are created under their parent's node, or parked in dicAlterGroup under the
        /// parent id when that node is not in the tree.
        /// </summary>
        public void InitTree(AlertGroup alertGroup)
        {
            if (alertGroup != null)
            {
                AlertGroup pGroup = alertGroupBll.GetGroupByGroupID(alertGroup.ParentGroupId);
                TreeNode pNode = null;
                // The parent is the node of the parent group; when the parent lookup finds
                // nothing, the Alert root is used.
                TreeNode node = getAlertGroupNode(alertGroup);
                if (pGroup != null)
                {
                    pNode = getAlertGroupNode(pGroup);
                }
                else
                {
                    if (alertGroup.ParentGroupId == System.Guid.Empty)
                    {
                        pNode = this.tvLiteratureTake.Nodes["Alert"];
                    }
                    else
                    {
                        pNode = this.tvLiteratureTake.Nodes["Alert"];
                    }
                }
                if (node != null)
                {
                    if (alertGroup.IsDelete == "Del")
                    {
                        if (node != null && pNode != null)
                        {
                            pNode.Nodes.Remove(node);
                        }
                        return;
                    }
                    // A changed Order repositions the node using the Count taken before removal:
                    // with 4 children and Order 2 it is reinserted at index 2, with 4 children and
                    // Order 4 or more it is appended.
                    if ((node.Tag as AlertGroup).Order != alertGroup.Order)
                    {
                        if (pNode != null)
                        {
                            if (pNode.Nodes.Count > alertGroup.Order)
                            {
                                pNode.Nodes.Remove(node);
                                node.Text = alertGroup.GroupName;
                                node.Tag = alertGroup;
                                pNode.Nodes.Insert(alertGroup.Order, node);
                            }
                            else
                            {
                                pNode.Nodes.Remove(node);
                                node.Text = alertGroup.GroupName;
                                node.Tag = alertGroup;
                                pNode.Nodes.Add(node);
                            }
                        }
                    }
                    else
                    {
                        // With the same Order only the caption and Tag are refreshed.
                        if (node.Text == alertGroup.GroupName)
                        {
                            node.Tag = alertGroup;
                        }
                        else
                        {
                            node.Text = alertGroup.GroupName;
                            node.Tag = alertGroup;
                        }
                    }
                    bool locked = false;
                    try
                    {
                        System.Threading.Monitor.Enter(dicAlterGroup, ref locked);
                        if (dicAlterGroup.ContainsKey(alertGroup.ParentGroupId))
                        {
                            LoadSynAlertGroupTreeNode(node, alertGroup);
                        }
                    }
                    finally
                    {
                        if (locked)
                        {
                            System.Threading.Monitor.Exit(dicAlterGroup);
                        }
                    }
                }
                else if (pNode != null && alertGroup.IsDelete != "Del")
                {
                    // New group node; parked child groups and their alerts are then attached
                    // beneath it.
                    node = createAlertGroupNode(alertGroup);
                    pNode.Nodes.Add(node);
                    bool locked = false;
                    try
                    {
                        System.Threading.Monitor.Enter(dicAlterGroup, ref locked);
                        if (dicAlterGroup.ContainsKey(alertGroup.GroupId))
                        {
                            LoadSynAlertGroupTreeNode(node, alertGroup);
                        }
                    }
                    finally
                    {
                        if (locked)
                        {
                            System.Threading.Monitor.Exit(dicAlterGroup);
                        }
                    }
                }
                else
                {
                    bool locked = false;
                    try
                    {
                        System.Threading.Monitor.Enter(dicAlterGroup, ref locked);
                        // Parked under the parent id so LoadSynAlertGroupTreeNode can attach it
                        // when the parent's node is created.
                        if (!dicAlterGroup.ContainsKey(alertGroup.ParentGroupId))
                        {
                            dicAlterGroup.Add(alertGroup.ParentGroupId, new Dictionary<Guid, AlertGroup>());
                        }
                        if (!dicAlterGroup[alertGroup.ParentGroupId].ContainsKey(alertGroup.GroupId))
                        {
                            dicAlterGroup[alertGroup.ParentGroupId].Add(alertGroup.GroupId, alertGroup);
                        }
                    }
                    finally
                    {
                        if (locked)
                        {
                            System.Threading.Monitor.Exit(dicAlterGroup);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursively drains parked groups below alertGroup. For parked {P: {C}}, {C: {G}} and
        /// alerts {C: {x}}, when P's node arrives, C's node is created under it with alert x, then
        /// the recursion creates G under C, and the entries for C and P are removed.
        /// </summary>
        public void LoadSynAlertGroupTreeNode(TreeNode ParentNode, AlertGroup alertGroup)
        {
            if (ParentNode == null || alertGroup == null)
            {
                return;
            }
            bool locked = false;
            try
            {
                System.Threading.Monitor.Enter(dicAlterGroup, ref locked);
                if (dicAlterGroup.ContainsKey(alertGroup.GroupId))
                {
                    foreach (var keyValue in dicAlterGroup[alertGroup.GroupId])
                    {
                        AlertGroup group = keyValue.Value;
                        // Children already in the tree are not duplicated, but the recursion below
                        // still runs for them to drain their own parked children.
                        TreeNode node = getAlertGroupNode(group);
                        if (node == null)
                        {
                            node = createAlertGroupNode(group);
                            ParentNode.Nodes.Add(node);
                            if (dicAlter.ContainsKey((node.Tag as AlertGroup).GroupId))
                            {
                                foreach (var alterKeyValue in dicAlter[(node.Tag as AlertGroup).GroupId])
                                {
                                    Alert alert = alterKeyValue.Value;
                                    TreeNode nodex = createAlertNode(alert);
                                    node.Nodes.Add(nodex);
                                }
                                dicAlter.Remove((node.Tag as AlertGroup).GroupId);
                            }
                        }
                        // Re-entering the same Monitor on this thread is allowed, so the nested
                        // call takes the lock again without blocking.
                        LoadSynAlertGroupTreeNode(node, keyValue.Value);
                    }
                    dicAlterGroup.Remove(alertGroup.GroupId);
                }
            }
            finally
            {
                if (locked)
                {
                    System.Threading.Monitor.Exit(dicAlterGroup);
                }
            }
        }

        public TreeNode getAlertGroupNode(AlertGroup group)
        {
            // Searches all descendants of the Alert root named AlertGroup and compares GroupId;
            // nodes without an AlertGroup Tag are skipped.
            TreeNode[] nodes = this.tvLiteratureTake.Nodes["Alert"].Nodes.Find(LiteratureTake.AlertGroup.ToString(), true);
            foreach (TreeNode node in nodes)
            {
                if ((node.Tag as AlertGroup != null) && (node.Tag as AlertGroup).GroupId == group.GroupId)
                {
                    return node;
                }
            }
            return null;
        }

        public void SynchronizeSourceType(Model.RSSSourceType sourceType)
        {
            // Same threading and exception handling as SynchronizeAlert, for RSS source types.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        InitSourceType(sourceType);
                    }
                    catch (Exception)
                    { }

                });
            }
            else
            {
                try
                {
                    InitSourceType(sourceType);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Converts the model type into the business RSSSourceType field by field, then removes,
        /// repositions, renames or inserts its node. Types whose parent is the fixed RSS root id
        /// are handled as root-level groups, whose inserts keep the last child of the RSS root at
        /// the end.
        /// </summary>
        public void InitSourceType(Model.RSSSourceType sourceType1)
        {
            if (sourceType1 != null)
            {
                bool IsRoot = false;
                RSSSourceType sourceType = new RSSSourceType(sourceType1.ID, sourceType1.Name);
                sourceType.ID = sourceType1.ID;
                sourceType.LastUpdate = sourceType1.LastUpdate;
                sourceType.Name = sourceType1.Name;
                sourceType.Order = sourceType1.Order;
                sourceType.ParentID = sourceType1.ParentID;
                sourceType.DateCreate = sourceType1.DateCreate;
                sourceType.Deleted = sourceType1.Deleted;
                sourceType.ExtInt = sourceType1.ExtInt;
                sourceType.ExtString = sourceType1.ExtString;
                TreeNode pNode = null;
                RssTypeTreeNode node = getNodeByType(sourceType.ID);

                if (sourceType.ParentID == System.Guid.Empty)
                {
                    // Find with false only checks the root-level collection, and [0] requires a
                    // root-level node named "RSSSourceType".
                    pNode = this.tvLiteratureTake.Nodes.Find("RSSSourceType", false)[0];
                }
                else if (sourceType.ParentID == new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"))
                {
                    pNode = this.tvLiteratureTake.Nodes.Find(LiteratureTake.RssDingYue.ToString(), false)[0];
                    IsRoot = true;
                }
                else
                {
                    pNode = getNodeByType(sourceType.ParentID);
                }
                if (node != null)
                {
                    if (sourceType.Deleted)
                    {
                        if (node != null && pNode != null)
                        {
                            pNode.Nodes.Remove(node);
                        }
                        return;
                    }
                    // MoveTo repositions the node when Order changed and updates its caption and
                    // Tag.
                    this.MoveTo(sourceType, pNode, node, IsRoot);
                    if (node.Text == sourceType.Name)
                    {
                        node.Tag = sourceType;
                    }
                    else
                    {
                        node.Text = sourceType.Name;
                        node.Tag = sourceType;
                    }
                }
                else if (pNode != null && !sourceType.Deleted)
                {
                    if (!IsRoot)
                    {
                        // Non-root insert: Order 0 goes before the parent's last child, other
                        // in-range orders go at their index, orders past the end are appended.
                        if (pNode.Nodes.Count > sourceType.Order)
                        {
                            if (sourceType.Order == 0)
                            {
                                pNode.Nodes.Insert(pNode.Nodes.Count - 1, new RssTypeTreeNode(sourceType, true));
                            }
                            else
                            {
                                pNode.Nodes.Insert(sourceType.Order, new RssTypeTreeNode(sourceType, true));
                            }
                        }
                        else
                        {
                            pNode.Nodes.Add(new RssTypeTreeNode(sourceType, true));
                        }
                    }
                    else
                    {
                        // Root insert: with root children [SoucesType, T1, T2, favourites], Order
                        // 2 goes to index 2, while Order 0 or Order 7 goes to index 3, in front of
                        // the favourites node.
                        if (pNode.Nodes.Count > sourceType.Order)
                        {
                            if (sourceType.Order == 0)
                            {
                                pNode.Nodes.Insert(this.tvLiteratureTake.Nodes[0].Nodes.Count - 1, new RssTypeTreeNode(sourceType, true));
                            }
                            else
                            {
                                pNode.Nodes.Insert(sourceType.Order, new RssTypeTreeNode(sourceType, true));
                            }
                        }
                        else
                        {
                            pNode.Nodes.Insert(this.tvLiteratureTake.Nodes[0].Nodes.Count - 1, new RssTypeTreeNode(sourceType, true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Variant of MoveTo whose non-root branch, when Order is past the end, inserts a new
        /// RssTypeTreeNode built from sourceType at Count - 1 of the RSS root's children instead of
        /// re-adding currentNode.
        /// </summary>
        private void MoveToNull(RSSSourceType sourceType, TreeNode ParentNode, RssTypeTreeNode currentNode, bool isRoot)
        {
            if (!isRoot)
            {
                if ((currentNode.Tag as RSSSourceType).Order != sourceType.Order)
                {
                    if (ParentNode != null)
                    {
                        if (ParentNode.Nodes.Count > sourceType.Order)
                        {
                            ParentNode.Nodes.Remove(currentNode);
                            currentNode.Text = sourceType.Name;
                            currentNode.Tag = sourceType;
                            ParentNode.Nodes.Insert(sourceType.Order, currentNode);
                            return;
                        }
                        ParentNode.Nodes.Remove(currentNode);
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                        ParentNode.Nodes.Insert(this.tvLiteratureTake.Nodes[0].Nodes.Count - 1, new RssTypeTreeNode(sourceType, true));
                    }
                }
                else
                {
                    if (currentNode.Text == sourceType.Name)
                    {
                        currentNode.Tag = sourceType;
                    }
                    else
                    {
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                    }
                }
            }
            else
            {
                if ((currentNode.Tag as RSSSourceType).Order != sourceType.Order)
                {
                    if (ParentNode != null)
                    {
                        if (ParentNode.Nodes.Count - 1 > sourceType.Order)
                        {
                            ParentNode.Nodes.Remove(currentNode);
                            currentNode.Text = sourceType.Name;
                            currentNode.Tag = sourceType;
                            ParentNode.Nodes.Insert(sourceType.Order, currentNode);
                            return;
                        }
                        ParentNode.Nodes.Remove(currentNode);
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                        ParentNode.Nodes.Add(currentNode);
                        return;
                    }
                }
                else
                {
                    if (currentNode.Text == sourceType.Name)
                    {
                        currentNode.Tag = sourceType;
                        return;
                    }
                    else
                    {
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Places currentNode according to sourceType.Order, comparing against the Order held in
        /// the node's current Tag. Counts are taken before the node is removed.
        /// </summary>
        private void MoveTo(RSSSourceType sourceType, TreeNode ParentNode, RssTypeTreeNode currentNode, bool isRoot)
        {
            if (!isRoot)//非根节点下移动
            {
                if ((currentNode.Tag as RSSSourceType).Order != sourceType.Order)//排序发生变化
                {
                    if (ParentNode != null)//如果父节点存在
                    {
                        // With 3 children, Order 1 reinserts at index 1; Order 3 appends it at the
                        // end.
                        if (ParentNode.Nodes.Count > sourceType.Order)//如果排序位置Id小于现有节点数，则插入排序位置
                        {
                            ParentNode.Nodes.Remove(currentNode);
                            currentNode.Text = sourceType.Name;
                            currentNode.Tag = sourceType;
                            ParentNode.Nodes.Insert(sourceType.Order, currentNode);
                            return;
                        }
                        ParentNode.Nodes.Remove(currentNode);
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                        //排在排序位置的最后
                        ParentNode.Nodes.Add(currentNode);
                    }
                }
                else
                {
                    if (currentNode.Text == sourceType.Name)
                    {
                        currentNode.Tag = sourceType;
                    }
                    else
                    {
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                    }
                }
            }
            else//根节点
            {
                if ((currentNode.Tag as RSSSourceType).Order != sourceType.Order)
                {
                    if (ParentNode != null)
                    {
                        // At root level the last slot is excluded: with 4 children, Order 2
                        // reinserts at index 2 but Order 3 appends after the last child.
                        if (ParentNode.Nodes.Count - 1 > sourceType.Order)
                        {
                            ParentNode.Nodes.Remove(currentNode);
                            currentNode.Text = sourceType.Name;
                            currentNode.Tag = sourceType;
                            ParentNode.Nodes.Insert(sourceType.Order, currentNode);
                            return;
                        }
                        ParentNode.Nodes.Remove(currentNode);
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                        ParentNode.Nodes.Add(currentNode);
                        return;
                    }
                }
                else
                {
                    if (currentNode.Text == sourceType.Name)
                    {
                        currentNode.Tag = sourceType;
                        return;
                    }
                    else
                    {
                        currentNode.Text = sourceType.Name;
                        currentNode.Tag = sourceType;
                        return;
                    }
                }
            }
        }


        public RssTypeTreeNode getNodeByType(Guid typeId)
        {
            // Searches the whole tree for nodes named "RSSSourceType" and returns the one whose
            // RSSSourceType Tag has the given ID; type nodes with another Name are not found.
            TreeNode[] nodes = this.tvLiteratureTake.Nodes.Find("RSSSourceType", true);
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null)
                {
                    if (node.Tag is RSSSourceType)
                    {
                        RSSSourceType t = node.Tag as RSSSourceType;
                        if (t.ID == typeId)
                        {
                            return (RssTypeTreeNode)node;
                        }
                    }
                }
            }
            return null;
        }

        public void SynchronizeSource(Model.RSSSource source)
        {
            // Same threading and exception handling as SynchronizeAlert, for RSS sources.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    try
                    {
                        InitSource(source);
                    }
                    catch (Exception)
                    { }
                });
            }
            else
            {
                try
                {
                    InitSource(source);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Converts the model source into the business RSSSource, then removes, moves, renames or
        /// adds its node; a newly added source is also queued on RssManage.SoucesType.
        /// </summary>
        public void InitSource(Model.RSSSource source1)
        {
            if (source1 != null)
            {
                RSSSource source = new RSSSource(source1.SourceUrl, source1.ID);
                source.ID = source1.ID;
                source.LastUpdate = source1.LastUpdate;
                source.SourceName = source1.SourceName;
                source.SourceUrl = source1.SourceUrl;
                source.TTL = source1.TTL;
                source.TypeID = source1.TypeID;
                source.DateCreate = source1.DateCreate;
                source.DefaultBibligraphyType = source1.DefaultBibligraphyType;
                source.DefaultMediaName = source1.DefaultMediaName;
                source.Unread = source1.Unread;
                source.Deleted = source1.Deleted;
                source.ExtInt = source1.ExtInt; ;
                source.ExtString = source1.ExtString;
                TreeNode pNode = null;
                RssSourceTreeNode node = getNodeBySource(source);
                if (source.TypeID == System.Guid.Empty)
                {
                    // Sources without a type go under the first child of the RSS root, the
                    // RssManage.SoucesType node added first by InitSouceData.
                    pNode = this.tvLiteratureTake.Nodes["RssDingYue"].Nodes[0];
                }
                else
                {
                    pNode = getNodeByType(source.TypeID);
                }
                if (node != null)
                {
                    if (source.Deleted)
                    {
                        if (node != null && pNode != null)
                        {
                            pNode.Nodes.Remove(node);
                        }
                        return;
                    }
                    //跨类转移
                    if (source.TypeID != ((node.Tag as RSSSource)).TypeID)
                    {
                        TreeNode oldRssTypeNode = getNodeByType((node.Tag as RSSSource).TypeID);
                        if (oldRssTypeNode != null)
                        {
                            oldRssTypeNode.Nodes.Remove(node);
                        }
                        if (pNode != null)
                        {
                            pNode.Nodes.Add(node);
                            node.Tag = source;
                        }
                    }
                    string text = node.Text;
                    // The caption may end with a parenthesized part; it is cut at the last "("
                    // before comparing with SourceName, so "Feed(12)" compares as "Feed" and
                    // "A(b)(3)" as "A(b)".
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@".*\(.*\)");
                    if (r.IsMatch(text))
                    {
                        text = text.Substring(0, text.LastIndexOf('('));
                    }
                    if (text == source.SourceName)
                    {
                        node.Tag = source;
                    }
                    else
                    {
                        // When the names differ the caption is replaced by the plain SourceName,
                        // without the parenthesized part.
                        node.Text = source.SourceName;
                        node.Tag = source;
                    }
                }
                else if (pNode != null && !source.Deleted)
                {
                    pNode.Nodes.Add(new RssSourceTreeNode(source));
                    RssManage.SoucesType.QueueRSSSource(source);
                }
            }
        }

        public RssSourceTreeNode getNodeBySource(Model.RSSSource source)
        {
            // Searches the whole tree for nodes named "RSSSource" and matches by source ID.
            TreeNode[] nodes = this.tvLiteratureTake.Nodes.Find("RSSSource", true);
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null)
                {
                    if (node.Tag is RSSSource)
                    {
                        RSSSource t = node.Tag as RSSSource;
                        if (t.ID == source.ID)
                        {
                            return (RssSourceTreeNode)node;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// RSSTree的右键菜单
        /// 添加分组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 添加分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RSSSourceType rootSourceType = new RSSSourceType(new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"), "");
            // The default caption numbers the group with GetMaxNumber of the fixed RSS root type.
            RSSSourceType newSourceType = new RSSSourceType(Guid.NewGuid(), "新建RSS分组(" + rootSourceType.GetMaxNumber().ToString() + ")");

            RssTypeTreeNode newSourceTypeNode = new RssTypeTreeNode(newSourceType);
            // Inserted at Count - 1, in front of the RSS root's last child; its Order is its
            // resulting index.
            this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Insert(this.tvLiteratureTake.Nodes["RssDingYue"].Nodes.Count - 1, newSourceTypeNode);
            newSourceType.Order = newSourceTypeNode.Index;
            this.tvLiteratureTake.Nodes["RssDingYue"].Expand();
            newSourceTypeNode.TreeView.LabelEdit = true;
            newSourceTypeNode.BeginEdit();
            // BeginEdit returns before the user finishes typing, so setting mode 3 afterwards
            // still precedes AfterLabelEdit, which saves the group.
            insertOrUpdate = 3;
        }

        private void tvLiteratureTake_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void tvLiteratureTake_AfterExpand(object sender, TreeViewEventArgs e)
        {
        }

        private void tvLiteratureTake_AfterCollapse(object sender, TreeViewEventArgs e)
        {
        }

        private void tvLiteratureTake_MouseMove(object sender, MouseEventArgs e)
        {
            // Group and ungrouped folders with children get the "double-click to expand/collapse"
            // tooltip once the mouse passes over them; the text stays set afterwards.
            TreeNode node = this.tvLiteratureTake.GetNodeAt(e.Location);
            if (node != null)
            {
                if (node.Name == LiteratureTake.NoSetAlert.ToString() || node.Name == LiteratureTake.AlertGroup.ToString())
                {
                    if (node.Nodes.Count != 0)
                    {
                        node.ToolTipText = "双击展开/收缩";
                    }
                }
            }
        }

        private void tvLiteratureTake_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// RSS源节点添加新的RSS源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 新建RSSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode rssTypeNode = null;
            // The target is the first type node whose RssType.ID is Guid.Empty; without one the
            // command does nothing.
            TreeNode[] nodes = this.tvLiteratureTake.Nodes.Find("RSSSourceType", true);
            if (nodes.Length == 0)
            {
                return;
            }
            foreach (TreeNode node in nodes)
            {
                // Nodes named "RSSSourceType" are expected to be RssTypeTreeNode instances here.
                RssTypeTreeNode NFNode = node as RssTypeTreeNode;
                if (NFNode.RssType.ID == Guid.Empty)
                {
                    rssTypeNode = NFNode;
                    break;
                }
            }
            if (rssTypeNode == null)
            {
                return;
            }
            RSSSourceType rssType = rssTypeNode.Tag as RSSSourceType;
            // The create form returns null when no source was made; the property dialog is opened
            // with "Two", and any result other than Cancel adds the source node under the found
            // type node.
            RSSSource source = CreateRSSFrm.UICreateRSS(rssType);
            if (source != null)
            {
                RSSPropertyFrm frm = new RSSPropertyFrm(source, "Two");
                if (frm.ShowDialog() != DialogResult.Cancel)
                {
                    rssTypeNode.Nodes.Add(new RssSourceTreeNode(source));
                }
            }
        }

        /// <summary>
        /// 导出OPML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportOPML_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvLiteratureTake.SelectedNode;
            if (node != null)
            {
                // The selected node is handed to the export dialog, which decides what to write.
                ExportOPML export = new ExportOPML(node);
                export.ShowDialog();
            }
        }


        /// <summary>
        /// 创建XML结构的递归方法
        /// </summary>
        /// <param name="parNode"></param>
        /// <param name="xw"></param>
        private void CreateXML(TreeNode parNode, XmlWriter xw)
        {
            // Two levels only: one outline per child tagged RSSSourceType, each holding one
            // outline per child tagged RSSSource; nodes with other Tags and deeper levels are not
            // written.
            foreach (TreeNode pnode in parNode.Nodes)
            {
                if (pnode.Tag is RSSSourceType)
                {
                    //输出XML
                    xw.WriteStartElement("outline");
                    xw.WriteAttributeString("text", pnode.Text);
                    xw.WriteAttributeString("title", pnode.Text);
                    foreach (TreeNode cnode in pnode.Nodes)
                    {
                        if (cnode.Tag is RSSSource)
                        {
                            RSSSource cSource = (RSSSource)cnode.Tag;
                            // A feed outline carries the source name in two attributes, type
                            // "rss", and SourceUrl as both xmlUrl and htmlUrl.
                            xw.WriteStartElement("outline");
                            xw.WriteAttributeString("test", cSource.SourceName);
                            xw.WriteAttributeString("title", cSource.SourceName);
                            xw.WriteAttributeString("type", "rss");
                            xw.WriteAttributeString("xmlUrl", cSource.SourceUrl);
                            xw.WriteAttributeString("htmlUrl", cSource.SourceUrl);
                            xw.WriteEndElement();
                        }
                    }
                    xw.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// 导入OPML实现方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportOPML_Click(object sender, EventArgs e)
        {
            // The import target is a type with ID Guid.Empty and the fixed RSS root as parent, the
            // same empty ID that 新建RSSToolStripMenuItem_Click looks for when picking the default
            // type node.
            RSSSourceType ImportRss = new RSSSourceType(new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb"), "Rss订阅");
            ImportRss.ID = Guid.Empty;
            ImportRss.ParentID = new Guid("6688888c-1c5f-4fa5-851f-827ac63a04cb");
            RssTypeTreeNode iTreeNode = new RssTypeTreeNode(ImportRss);
            ImportOPML im = new ImportOPML(iTreeNode);
            im.ShowDialog();
        }

        /// <summary>
        /// 历史数据清理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 历史数据清理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The cleanup runs inside the modal WaittingForm; this handler only shows it.
            WaittingForm fm = new WaittingForm();
            fm.ShowDialog();
        }

        /// <summary>
        /// Progress counters written by DelRSS: items processed so far and items whose removal
        /// threw.
        /// </summary>
        int index;
        int failCount = 0;
        /// <summary>
        /// Receives the progress messages sent by DelRSS.
        /// </summary>
        private EvleVo.KMS.Clients.Controls.ProgressBar bar;

        /// <summary>
        /// Takes a plain object so it fits ParameterizedThreadStart; the object must be a
        /// List&lt;RSSSourceItem&gt;. Counters are reset at the start of each run.
        /// </summary>
        private void DelRSS(object obj)
        {
            List<RSSSourceItem> items = (List<RSSSourceItem>)obj;
            index = 0;
            failCount = 0;
            foreach (RSSSourceItem item in items)
            {
                try
                {
                    index++;
                    // The cast to float avoids integer division: with 4 items, after the second
                    // the fraction is 2/4 = 0.5 and the text reads "deleted 2, 2 left".
                    bar.SendMessage(((float)index) / items.Count, string.Format("已经删除{0}源，剩余{1}源", index, items.Count - index));
                    // Unread items are first marked read and their source's Unread counter is
                    // lowered by one and saved, so counts stay right after the item is removed.
                    if ((item.Status & EnumItemStatus.Readed) != EnumItemStatus.Readed)
                    {
                        item.Status = item.Status | EnumItemStatus.Readed;
                        RSSSource s = RSSSource.dicRssSource[item.SourceID];
                        s.Unread -= 1;
                        s.Save();
                    }
                    item.Remove();
                }
                catch (Exception)
                {
                    // A failing item is counted and skipped; the loop continues with the next one.
                    failCount++;
                }
            }
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Container for the image list and context menus; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView tvLiteratureTake;
        private System.Windows.Forms.ContextMenuStrip ctmsUsedDataSetCount;
        private System.Windows.Forms.ToolStripMenuItem 设定显示条数ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ContextMenuStrip ctmsCollect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip ctmsCollectSet;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem 添加ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip ctmsDelete;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ContextMenuStrip ctmsRootNewGroup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        /// <summary>
        /// Shared by all group nodes and the ungrouped folder; the right-click branch of
        /// NodeMouseClick sets which of its items are enabled for each.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctmsGroup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 新建子分组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 重命名ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 上移ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 下移ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip ctmsAlertItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem 移动到ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 重命名ToolStripMenuItem1;
        private System.Windows.Forms.ImageList imgList;
        /// <summary>
        /// Menu of the RSS root node, attached in InitSouceData.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 添加分组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 新建RSSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ImportOPML;
        private System.Windows.Forms.ToolStripMenuItem ExportOPML;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 历史数据清理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;

        /// <summary>
        /// Disposes the components container when disposing is true, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tree with two root nodes, "RssDingYue" (RSS) first and "Alert" (topic
        /// subscriptions) second, the context menus and their click handlers. imgList is left empty
        /// here; the constructor adds its images afterwards, and the tree's ImageIndex and
        /// SelectedImageIndex of 0 then point to the first image added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("RSS订阅");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("主题订阅");
            this.ctmsRootNewGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.tvLiteratureTake = new System.Windows.Forms.TreeView();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.ctmsUsedDataSetCount = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.设定显示条数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmsCollect = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmsCollectSet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmsDelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmsGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.新建子分组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重命名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.上移ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.下移ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmsAlertItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.移动到ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重命名ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.新建RSSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.添加分组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportOPML = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportOPML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.历史数据清理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmsRootNewGroup.SuspendLayout();
            this.ctmsUsedDataSetCount.SuspendLayout();
            this.ctmsCollect.SuspendLayout();
            this.ctmsCollectSet.SuspendLayout();
            this.ctmsDelete.SuspendLayout();
            this.ctmsGroup.SuspendLayout();
            this.ctmsAlertItem.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctmsRootNewGroup
            // 
            this.ctmsRootNewGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem8});
            this.ctmsRootNewGroup.Name = "contextMenuStrip1";
            this.ctmsRootNewGroup.Size = new System.Drawing.Size(137, 26);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem8.Text = "新建分组(&W)";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // tvLiteratureTake
            // 
            this.tvLiteratureTake.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLiteratureTake.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvLiteratureTake.HideSelection = false;
            this.tvLiteratureTake.ImageIndex = 0;
            this.tvLiteratureTake.ImageList = this.imgList;
            this.tvLiteratureTake.Location = new System.Drawing.Point(0, 0);
            this.tvLiteratureTake.Name = "tvLiteratureTake";
            treeNode1.Name = "RssDingYue";
            treeNode1.Text = "RSS订阅";
            treeNode2.ContextMenuStrip = this.ctmsRootNewGroup;
            treeNode2.Name = "Alert";
            treeNode2.Text = "主题订阅";
            treeNode2.ToolTipText = "双击展开/收缩";
            this.tvLiteratureTake.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.tvLiteratureTake.SelectedImageIndex = 0;
            this.tvLiteratureTake.ShowNodeToolTips = true;
            this.tvLiteratureTake.Size = new System.Drawing.Size(271, 411);
            this.tvLiteratureTake.TabIndex = 0;
            this.tvLiteratureTake.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvLiteratureTake_AfterLabelEdit);
            this.tvLiteratureTake.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvLiteratureTake_AfterCollapse);
            this.tvLiteratureTake.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvLiteratureTake_AfterExpand);
            this.tvLiteratureTake.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLiteratureTake_AfterSelect);
            this.tvLiteratureTake.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvLiteratureTake_NodeMouseClick);
            this.tvLiteratureTake.Leave += new System.EventHandler(this.tvLiteratureTake_Leave);
            this.tvLiteratureTake.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvLiteratureTake_MouseClick);
            this.tvLiteratureTake.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvLiteratureTake_MouseMove);
            this.tvLiteratureTake.Move += new System.EventHandler(this.tvLiteratureTake_Move);
            // 
            // imgList
            // 
            this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgList.ImageSize = new System.Drawing.Size(18, 18);
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ctmsUsedDataSetCount
            // 
            this.ctmsUsedDataSetCount.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.设定显示条数ToolStripMenuItem});
            this.ctmsUsedDataSetCount.Name = "contextMenuStrip1";
            this.ctmsUsedDataSetCount.Size = new System.Drawing.Size(143, 26);
            // 
            // 设定显示条数ToolStripMenuItem
            // 
            this.设定显示条数ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.设定显示条数ToolStripMenuItem.Name = "设定显示条数ToolStripMenuItem";
            this.设定显示条数ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.设定显示条数ToolStripMenuItem.Text = "设定显示条数";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(82, 22);
            this.toolStripMenuItem2.Text = "5";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(82, 22);
            this.toolStripMenuItem3.Text = "10";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // ctmsCollect
            // 
            this.ctmsCollect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.ctmsCollect.Name = "contextMenuStrip1";
            this.ctmsCollect.Size = new System.Drawing.Size(113, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItem1.Text = "收藏(&C)";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // ctmsCollectSet
            // 
            this.ctmsCollectSet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.添加ToolStripMenuItem});
            this.ctmsCollectSet.Name = "contextMenuStrip1";
            this.ctmsCollectSet.Size = new System.Drawing.Size(143, 48);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem4.Text = "设定显示条数";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(82, 22);
            this.toolStripMenuItem5.Text = "5";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(82, 22);
            this.toolStripMenuItem6.Text = "10";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // 添加ToolStripMenuItem
            // 
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.添加ToolStripMenuItem.Text = "添加(&A)";
            this.添加ToolStripMenuItem.Click += new System.EventHandler(this.添加ToolStripMenuItem_Click);
            // 
            // ctmsDelete
            // 
            this.ctmsDelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7});
            this.ctmsDelete.Name = "contextMenuStrip1";
            this.ctmsDelete.Size = new System.Drawing.Size(113, 26);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItem7.Text = "删除(&D)";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // ctmsGroup
            // 
            this.ctmsGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripSeparator1,
            this.新建子分组ToolStripMenuItem,
            this.重命名ToolStripMenuItem,
            this.删除ToolStripMenuItem,
            this.toolStripSeparator2,
            this.上移ToolStripMenuItem,
            this.下移ToolStripMenuItem});
            this.ctmsGroup.Name = "contextMenuStrip1";
            this.ctmsGroup.Size = new System.Drawing.Size(149, 148);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem9.Text = "新建订阅(&A)";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // 新建子分组ToolStripMenuItem
            // 
            this.新建子分组ToolStripMenuItem.Name = "新建子分组ToolStripMenuItem";
            this.新建子分组ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.新建子分组ToolStripMenuItem.Text = "新建子分组(&W)";
            this.新建子分组ToolStripMenuItem.Click += new System.EventHandler(this.新建子分组ToolStripMenuItem_Click);
            // 
            // 重命名ToolStripMenuItem
            // 
            this.重命名ToolStripMenuItem.Name = "重命名ToolStripMenuItem";
            this.重命名ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.重命名ToolStripMenuItem.Text = "重命名(&R)";
            this.重命名ToolStripMenuItem.Click += new System.EventHandler(this.重命名ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.删除ToolStripMenuItem.Text = "删除(&D)";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // 上移ToolStripMenuItem
            // 
            this.上移ToolStripMenuItem.Name = "上移ToolStripMenuItem";
            this.上移ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.上移ToolStripMenuItem.Text = "上移(&U)";
            this.上移ToolStripMenuItem.Click += new System.EventHandler(this.上移ToolStripMenuItem_Click);
            // 
            // 下移ToolStripMenuItem
            // 
            this.下移ToolStripMenuItem.Name = "下移ToolStripMenuItem";
            this.下移ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.下移ToolStripMenuItem.Text = "下移(&B)";
            this.下移ToolStripMenuItem.Click += new System.EventHandler(this.下移ToolStripMenuItem_Click);
            // 
            // ctmsAlertItem
            // 
            this.ctmsAlertItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10,
            this.移动到ToolStripMenuItem,
            this.重命名ToolStripMenuItem1});
            this.ctmsAlertItem.Name = "contextMenuStrip1";
            this.ctmsAlertItem.Size = new System.Drawing.Size(125, 70);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem10.Text = "删除(&D)";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.toolStripMenuItem10_Click);
            // 
            // 移动到ToolStripMenuItem
            // 
            this.移动到ToolStripMenuItem.Name = "移动到ToolStripMenuItem";
            this.移动到ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.移动到ToolStripMenuItem.Text = "移动到(&M)";
            this.移动到ToolStripMenuItem.Click += new System.EventHandler(this.移动到ToolStripMenuItem_Click);
            // 
            // 重命名ToolStripMenuItem1
            // 
            this.重命名ToolStripMenuItem1.Name = "重命名ToolStripMenuItem1";
            this.重命名ToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.重命名ToolStripMenuItem1.Text = "重命名(&R)";
            this.重命名ToolStripMenuItem1.Click += new System.EventHandler(this.重命名ToolStripMenuItem1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新建RSSToolStripMenuItem,
            this.toolStripSeparator4,
            this.添加分组ToolStripMenuItem,
            this.toolStripSeparator3,
            this.ImportOPML,
            this.ExportOPML,
            this.toolStripSeparator5,
            this.历史数据清理ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(161, 154);
            // 
            // 新建RSSToolStripMenuItem
            // 
            this.新建RSSToolStripMenuItem.Name = "新建RSSToolStripMenuItem";
            this.新建RSSToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.新建RSSToolStripMenuItem.Text = "添加RSS源";
            this.新建RSSToolStripMenuItem.Click += new System.EventHandler(this.新建RSSToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // 添加分组ToolStripMenuItem
            // 
            this.添加分组ToolStripMenuItem.Name = "添加分组ToolStripMenuItem";
            this.添加分组ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.添加分组ToolStripMenuItem.Text = "新建分组";
            this.添加分组ToolStripMenuItem.Click += new System.EventHandler(this.添加分组ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(157, 6);
            // 
            // ImportOPML
            // 
            this.ImportOPML.Name = "ImportOPML";
            this.ImportOPML.Size = new System.Drawing.Size(160, 22);
            this.ImportOPML.Text = "导入OPML";
            this.ImportOPML.Click += new System.EventHandler(this.ImportOPML_Click);
            // 
            // ExportOPML
            // 
            this.ExportOPML.Name = "ExportOPML";
            this.ExportOPML.Size = new System.Drawing.Size(160, 22);
            this.ExportOPML.Text = "导出OPML";
            this.ExportOPML.Click += new System.EventHandler(this.ExportOPML_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(157, 6);
            // 
            // 历史数据清理ToolStripMenuItem
            // 
            this.历史数据清理ToolStripMenuItem.Name = "历史数据清理ToolStripMenuItem";
            this.历史数据清理ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.历史数据清理ToolStripMenuItem.Text = "RSS历史数据清理";
            this.历史数据清理ToolStripMenuItem.Click += new System.EventHandler(this.历史数据清理ToolStripMenuItem_Click);
            // 
            // LiteratureTakeTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvLiteratureTake);
            this.Name = "LiteratureTakeTree";
            this.Size = new System.Drawing.Size(271, 411);
            this.ctmsRootNewGroup.ResumeLayout(false);
            this.ctmsUsedDataSetCount.ResumeLayout(false);
            this.ctmsCollect.ResumeLayout(false);
            this.ctmsCollectSet.ResumeLayout(false);
            this.ctmsDelete.ResumeLayout(false);
            this.ctmsGroup.ResumeLayout(false);
            this.ctmsAlertItem.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
