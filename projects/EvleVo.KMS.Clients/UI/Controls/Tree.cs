/*
 * Fills the navigation TreeView Navigate with child nodes under fixed parent nodes that are looked
 * up by key: bibliography types, recent and saved searches, authors, organizations, keywords,
 * proof-reading folders, a sample entry, document styles and shared folders. Most loaders follow
 * the same path: look up the parent, clear it, fetch rows from a BuinessSpace business object on
 * the calling thread, turn each row into a TreeNode through CreateNode, and attach it. Outside
 * Load_Tree_Document and Load_ShareFolder, every change to a node already in the tree goes through
 * one test. When the control is created and the caller is off its UI thread, the change is sent
 * through Invoke, which blocks until the UI thread has run it. Otherwise it runs in place.
 * Load_ShareFolder moves its own fetch onto a thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.UI.Controls;
using System.Runtime.InteropServices;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using Ixririo.EvleVo.Tool;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
	public partial class Tree : UserControl
	{
        #region 加载类型树节点

        #region 加载文献类型节点

        /// <summary>
        /// 加载文献类型节点
        /// </summary>
        public void Load_Tree_BibliographyType()
        {
            // The work is marshalled with Invoke only when the control is created and the caller
            // is off its UI thread; otherwise the same steps run directly on the calling thread.
            // Both branches build the same 16 nodes in the same order, so any change to the list
            // has to be made in both of them.
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    // Nodes[key] finds a node by its Name, so a top-level node named
                    // BibliographyType must exist before this runs. The Clear makes a repeated
                    // call rebuild the list instead of appending a second copy of all 16 nodes.
                    TreeNode bibliographyType = this.Navigate.Nodes["BibliographyType"];
                    bibliographyType.Nodes.Clear();  //查询所有数据前先清空已有数据

                    //定义节点
                    TreeNode nodejournalandmagazines = new TreeNode();
                    // Every type node gets the same Name, so a key lookup on NodeBibliographyType
                    // returns only the first child. The BibliographyType value stored in Tag is
                    // what tells the nodes apart. The order on screen is the order of the Add
                    // calls below, starting with Journal and ending with General.
                    nodejournalandmagazines.Text = "期刊文章";
                    nodejournalandmagazines.Tag = BibliographyType.Journal;
                    nodejournalandmagazines.ImageKey = "Build";
                    nodejournalandmagazines.SelectedImageKey = "Build";
                    nodejournalandmagazines.Name = "NodeBibliographyType";
                    // All type nodes share the folder context menu, the same menu that CreateNode
                    // gives to ordinary folders.
                    nodejournalandmagazines.ContextMenuStrip =this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodejournalandmagazines);

                    TreeNode nodebook = new TreeNode();
                    nodebook.Text = "图书";
                    nodebook.Tag = BibliographyType.Book;
                    nodebook.ImageKey = "Build";
                    nodebook.SelectedImageKey = "Build";
                    nodebook.Name = "NodeBibliographyType";
                    nodebook.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodebook);

                    TreeNode nodeconferenceporceedings = new TreeNode();
                    nodeconferenceporceedings.Text = "会议文章";
                    nodeconferenceporceedings.Tag = BibliographyType.Conference;
                    nodeconferenceporceedings.ImageKey = "Build";
                    nodeconferenceporceedings.SelectedImageKey = "Build";
                    nodeconferenceporceedings.Name = "NodeBibliographyType";
                    nodeconferenceporceedings.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodeconferenceporceedings);

                    TreeNode nodeznancientbook = new TreeNode();
                    nodeznancientbook.Text = "古籍";
                    nodeznancientbook.Tag = BibliographyType.Ancient;
                    nodeznancientbook.ImageKey = "Build";
                    nodeznancientbook.SelectedImageKey = "Build";
                    nodeznancientbook.Name = "NodeBibliographyType";
                    nodeznancientbook.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodeznancientbook);

                    TreeNode nodenzfile = new TreeNode();
                    nodenzfile.Text = "档案";
                    nodenzfile.Tag = BibliographyType.Archive;
                    nodenzfile.ImageKey = "Build";
                    nodenzfile.SelectedImageKey = "Build";
                    nodenzfile.Name = "NodeBibliographyType";
                    nodenzfile.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzfile);

                    TreeNode nodenzcompile = new TreeNode();
                    nodenzcompile.Text = "汇编";
                    nodenzcompile.Tag = BibliographyType.Collection;
                    nodenzcompile.ImageKey = "Build";
                    nodenzcompile.SelectedImageKey = "Build";
                    nodenzcompile.Name = "NodeBibliographyType";
                    nodenzcompile.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzcompile);

                    TreeNode nodenzdatabase = new TreeNode();
                    nodenzdatabase.Text = "数据库";
                    nodenzdatabase.Tag = BibliographyType.Database;
                    nodenzdatabase.ImageKey = "Build";
                    nodenzdatabase.SelectedImageKey = "Build";
                    nodenzdatabase.Name = "NodeBibliographyType";
                    nodenzdatabase.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzdatabase);

                    TreeNode nodenzThesis = new TreeNode();
                    nodenzThesis.Text = "学位论文";
                    nodenzThesis.Tag = BibliographyType.Degree;
                    nodenzThesis.ImageKey = "Build";
                    nodenzThesis.SelectedImageKey = "Build";
                    nodenzThesis.ContextMenuStrip = this.ContextMenuFolder;
                    nodenzThesis.Name = "NodeBibliographyType";
                    bibliographyType.Nodes.Add(nodenzThesis);

                    TreeNode nodencelectroniBulletin = new TreeNode();
                    nodencelectroniBulletin.Text = "电子公告";
                    nodencelectroniBulletin.Tag = BibliographyType.EBulletin;
                    nodencelectroniBulletin.ImageKey = "Build";
                    nodencelectroniBulletin.SelectedImageKey = "Build";
                    nodencelectroniBulletin.ContextMenuStrip = this.ContextMenuFolder;
                    nodencelectroniBulletin.Name = "NodeBibliographyType";
                    bibliographyType.Nodes.Add(nodencelectroniBulletin);

                    TreeNode nodenznewspapers = new TreeNode();
                    nodenznewspapers.Text = "报纸文章";
                    nodenznewspapers.Tag = BibliographyType.Newspaper;
                    nodenznewspapers.ImageKey = "Build";
                    nodenznewspapers.SelectedImageKey = "Build";
                    nodenznewspapers.ContextMenuStrip = this.ContextMenuFolder;
                    nodenznewspapers.Name = "NodeBibliographyType";
                    bibliographyType.Nodes.Add(nodenznewspapers);

                    TreeNode nodenzPatent = new TreeNode();
                    nodenzPatent.Text = "专利";
                    nodenzPatent.Tag = BibliographyType.Patent;
                    nodenzPatent.ImageKey = "Build";
                    nodenzPatent.SelectedImageKey = "Build";
                    nodenzPatent.ContextMenuStrip = this.ContextMenuFolder;
                    nodenzPatent.Name = "NodeBibliographyType";
                    bibliographyType.Nodes.Add(nodenzPatent);

                    TreeNode nodenzReferenceTools = new TreeNode();
                    nodenzReferenceTools.Text = "参考工具";
                    nodenzReferenceTools.Tag = BibliographyType.Reference;
                    nodenzReferenceTools.ImageKey = "Build";
                    nodenzReferenceTools.SelectedImageKey = "Build";
                    nodenzReferenceTools.Name = "NodeBibliographyType";
                    nodenzReferenceTools.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzReferenceTools);

                    TreeNode nodenzReport = new TreeNode();
                    nodenzReport.Text = "报告";
                    nodenzReport.Tag = BibliographyType.Report;
                    nodenzReport.ImageKey = "Build";
                    nodenzReport.SelectedImageKey = "Build";
                    nodenzReport.Name = "NodeBibliographyType";
                    nodenzReport.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzReport);

                    TreeNode nodenzSoftware = new TreeNode();
                    nodenzSoftware.Text = "软件";
                    nodenzSoftware.Tag = BibliographyType.Software;
                    nodenzSoftware.ImageKey = "Build";
                    nodenzSoftware.SelectedImageKey = "Build";
                    nodenzSoftware.Name = "NodeBibliographyType";
                    nodenzSoftware.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzSoftware);

                    TreeNode nodenzStandard = new TreeNode();
                    nodenzStandard.Text = "标准";
                    nodenzStandard.Tag = BibliographyType.Standard;
                    nodenzStandard.ImageKey = "Build";
                    nodenzStandard.SelectedImageKey = "Build";
                    nodenzStandard.Name = "NodeBibliographyType";
                    nodenzStandard.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzStandard);

                    TreeNode nodenzGeneral = new TreeNode();
                    nodenzGeneral.Text = "通用";
                    nodenzGeneral.Tag = BibliographyType.General;
                    nodenzGeneral.Name = "NodeBibliographyType";
                    nodenzGeneral.ImageKey = "Build";
                    nodenzGeneral.SelectedImageKey = "Build";
                    nodenzGeneral.ContextMenuStrip = this.ContextMenuFolder;
                    bibliographyType.Nodes.Add(nodenzGeneral);
                }));
            }
            else
            {

                // Same 16 nodes in the same order as the Invoke branch, built and attached
                // directly on the current thread.
                TreeNode bibliographyType = this.Navigate.Nodes["BibliographyType"];
                bibliographyType.Nodes.Clear();  //查询所有数据前先清空已有数据

                //定义节点
                TreeNode nodejournalandmagazines = new TreeNode();
                nodejournalandmagazines.Text = "期刊文章";
                nodejournalandmagazines.Tag = BibliographyType.Journal;
                nodejournalandmagazines.ImageKey = "Build";
                nodejournalandmagazines.SelectedImageKey = "Build";
                nodejournalandmagazines.Name = "NodeBibliographyType";
                nodejournalandmagazines.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodejournalandmagazines);

                TreeNode nodebook = new TreeNode();
                nodebook.Text = "图书";
                nodebook.Tag = BibliographyType.Book;
                nodebook.ImageKey = "Build";
                nodebook.SelectedImageKey = "Build";
                nodebook.Name = "NodeBibliographyType";
                nodebook.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodebook);

                TreeNode nodeconferenceporceedings = new TreeNode();
                nodeconferenceporceedings.Text = "会议文章";
                nodeconferenceporceedings.Tag = BibliographyType.Conference;
                nodeconferenceporceedings.ImageKey = "Build";
                nodeconferenceporceedings.SelectedImageKey = "Build";
                nodeconferenceporceedings.Name = "NodeBibliographyType";
                nodeconferenceporceedings.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodeconferenceporceedings);

                TreeNode nodeznancientbook = new TreeNode();
                nodeznancientbook.Text = "古籍";
                nodeznancientbook.Tag = BibliographyType.Ancient;
                nodeznancientbook.ImageKey = "Build";
                nodeznancientbook.SelectedImageKey = "Build";
                nodeznancientbook.Name = "NodeBibliographyType";
                nodeznancientbook.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodeznancientbook);

                TreeNode nodenzfile = new TreeNode();
                nodenzfile.Text = "档案";
                nodenzfile.Tag = BibliographyType.Archive;
                nodenzfile.ImageKey = "Build";
                nodenzfile.SelectedImageKey = "Build";
                nodenzfile.Name = "NodeBibliographyType";
                nodenzfile.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzfile);

                TreeNode nodenzcompile = new TreeNode();
                nodenzcompile.Text = "汇编";
                nodenzcompile.Tag = BibliographyType.Collection;
                nodenzcompile.ImageKey = "Build";
                nodenzcompile.SelectedImageKey = "Build";
                nodenzcompile.Name = "NodeBibliographyType";
                nodenzcompile.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzcompile);

                TreeNode nodenzdatabase = new TreeNode();
                nodenzdatabase.Text = "数据库";
                nodenzdatabase.Tag = BibliographyType.Database;
                nodenzdatabase.ImageKey = "Build";
                nodenzdatabase.SelectedImageKey = "Build";
                nodenzdatabase.Name = "NodeBibliographyType";
                nodenzdatabase.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzdatabase);

                TreeNode nodenzThesis = new TreeNode();
                nodenzThesis.Text = "学位论文";
                nodenzThesis.Tag = BibliographyType.Degree;
                nodenzThesis.ImageKey = "Build";
                nodenzThesis.SelectedImageKey = "Build";
                nodenzThesis.ContextMenuStrip = this.ContextMenuFolder;
                nodenzThesis.Name = "NodeBibliographyType";
                bibliographyType.Nodes.Add(nodenzThesis);

                TreeNode nodencelectroniBulletin = new TreeNode();
                nodencelectroniBulletin.Text = "电子公告";
                nodencelectroniBulletin.Tag = BibliographyType.EBulletin;
                nodencelectroniBulletin.ImageKey = "Build";
                nodencelectroniBulletin.SelectedImageKey = "Build";
                nodencelectroniBulletin.ContextMenuStrip = this.ContextMenuFolder;
                nodencelectroniBulletin.Name = "NodeBibliographyType";
                bibliographyType.Nodes.Add(nodencelectroniBulletin);

                TreeNode nodenznewspapers = new TreeNode();
                nodenznewspapers.Text = "报纸文章";
                nodenznewspapers.Tag = BibliographyType.Newspaper;
                nodenznewspapers.ImageKey = "Build";
                nodenznewspapers.SelectedImageKey = "Build";
                nodenznewspapers.ContextMenuStrip = this.ContextMenuFolder;
                nodenznewspapers.Name = "NodeBibliographyType";
                bibliographyType.Nodes.Add(nodenznewspapers);
                
                TreeNode nodenzPatent = new TreeNode();
                nodenzPatent.Text = "专利";
                nodenzPatent.Tag = BibliographyType.Patent;
                nodenzPatent.ImageKey = "Build";
                nodenzPatent.SelectedImageKey = "Build";
                nodenzPatent.ContextMenuStrip = this.ContextMenuFolder;
                nodenzPatent.Name = "NodeBibliographyType";
                bibliographyType.Nodes.Add(nodenzPatent);

                TreeNode nodenzReferenceTools = new TreeNode();
                nodenzReferenceTools.Text = "参考工具";
                nodenzReferenceTools.Tag = BibliographyType.Reference;
                nodenzReferenceTools.ImageKey = "Build";
                nodenzReferenceTools.SelectedImageKey = "Build";
                nodenzReferenceTools.Name = "NodeBibliographyType";
                nodenzReferenceTools.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzReferenceTools);

                TreeNode nodenzReport = new TreeNode();
                nodenzReport.Text = "报告";
                nodenzReport.Tag = BibliographyType.Report;
                nodenzReport.ImageKey = "Build";
                nodenzReport.SelectedImageKey = "Build";
                nodenzReport.Name = "NodeBibliographyType";
                nodenzReport.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzReport);

                TreeNode nodenzSoftware = new TreeNode();
                nodenzSoftware.Text = "软件";
                nodenzSoftware.Tag = BibliographyType.Software;
                nodenzSoftware.ImageKey = "Build";
                nodenzSoftware.SelectedImageKey = "Build";
                nodenzSoftware.Name = "NodeBibliographyType";
                nodenzSoftware.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzSoftware);

                TreeNode nodenzStandard = new TreeNode();
                nodenzStandard.Text = "标准";
                nodenzStandard.Tag = BibliographyType.Standard;
                nodenzStandard.ImageKey = "Build";
                nodenzStandard.SelectedImageKey = "Build";
                nodenzStandard.Name = "NodeBibliographyType";
                nodenzStandard.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzStandard);

                TreeNode nodenzGeneral = new TreeNode();
                nodenzGeneral.Text = "通用";
                nodenzGeneral.Tag = BibliographyType.General;
                nodenzGeneral.Name = "NodeBibliographyType";
                nodenzGeneral.ImageKey = "Build";
                nodenzGeneral.SelectedImageKey = "Build";
                nodenzGeneral.ContextMenuStrip = this.ContextMenuFolder;
                bibliographyType.Nodes.Add(nodenzGeneral);
            }
        }
        #endregion

        #region 加载最近检索节点
        /// <summary>
        /// 加载最近检索
        /// </summary>
        public void Load_Tree_SearchLately()
        {
            // The chained lookup needs both NodeSearch and its child NodeSearchLately to exist. If
            // either key is missing, the indexer yields null and the next member access throws.
            TreeNode lately = this.Navigate.Nodes["NodeSearch"].Nodes["NodeSearchLately"];
            // The group is emptied before the fetch, so a null or empty result leaves an empty
            // group rather than stale entries. The same holds if the fetch throws.
            ClearNodes(lately);
            // The data is fetched on the calling thread, and the Clear above and each Add are
            // marshalled to the UI thread.
            List<LocalSearched> listLately = BuinessSpace.BLLLocalSearched.GetLatelySearch();

            if (listLately == null || listLately.Count == 0)
            {
                return;
            }
            // addedCount counts only non-null entries. Because the check is addedCount > 50, the loop stops
            // after 51 nodes have been added, not 50.
            int addedCount = 0;
            foreach (LocalSearched localSearched in listLately)
            {
                if (addedCount > 50)
                {
                    break;
                }
                if (localSearched != null)
                {
                    // Passing true makes CreateNode name the node NodeSearchLately. For a
                    // LocalSearched the flag changes only the Name, and the search context menu is
                    // attached either way.
                    TreeNode node = this.CreateNode(localSearched, true);
                    // node is declared inside the loop body, so each delegate captures its own
                    // node. Each row is attached with its own Invoke, so a full list costs up to
                    // 51 blocking round trips to the UI thread.
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            lately.Nodes.Add(node);
                        }));
                    }
                    else
                    {
                        lately.Nodes.Add(node);
                    }
                    addedCount++;
                }
            }
        }
        #endregion

        #region  增加检索记录

        /// <summary>
        /// 增加检索记录
        /// </summary>
        /// <param name="localSearched"></param>
        public void load_Tree_SearchLately(LocalSearched localSearched)
        {
            // Adds a single search without clearing the group and without the 51-node cap of
            // Load_Tree_SearchLately, so the group can grow past that size until the next full
            // reload. A null localSearched matches no branch in CreateNode, which then returns a
            // blank node, so node is not null even in that case.
            TreeNode node = CreateNode(localSearched, true);
            if (node != null)
            {
                // The lookup is repeated here rather than cached, so it always targets whichever
                // NodeSearchLately node is in the tree now.
                TreeNode parentNode = this.Navigate.Nodes["NodeSearch"].Nodes["NodeSearchLately"];
                if (parentNode != null)
                {
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            // Index 0 puts the newest search at the top of the group, above every
                            // node loaded earlier.
                            parentNode.Nodes.Insert(0, node);
                        }));
                    }
                    else
                    {
                        parentNode.Nodes.Insert(0, node);
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Clears parent's children, marshalled to the UI thread when needed. The loaders call it
        /// before fetching, so old children are gone even when the fetch then returns nothing.
        /// </summary>
        private void ClearNodes(TreeNode parent)
        {
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => parent.Nodes.Clear()));
            }
            else
            {
                parent.Nodes.Clear();
            }
        }

        #region 保存检索
        /// <summary>
        /// 保存检索
        /// </summary>
        public void Load_Tree_SearchSave()
        {
            // Saved searches follow the same path as recent ones, with two differences. CreateNode
            // gets false, so nodes are named NodeSearchSave. There is also no cap, so every
            // non-null row becomes a node.
            TreeNode save = this.Navigate.Nodes["NodeSearch"].Nodes["NodeSearchSave"];
            ClearNodes(save);
            List<LocalSearched> listSave = BuinessSpace.BLLLocalSearched.GetSaveSearch();
            if (listSave == null || listSave.Count <= 0)
            {
                return;
            }
            // Null rows are skipped silently. Rows keep the order in which GetSaveSearch returns
            // them.
            foreach (var localSearched in listSave)
            {
                if (localSearched != null)
                {
                    TreeNode node = this.CreateNode(localSearched, false);
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            save.Nodes.Add(node);
                        }));
                    }
                    else
                    {
                        save.Nodes.Add(node);
                    }
                }
            }
        }
        #endregion

        #region 加载作者节点

        /// <summary>
        /// 加载作者节点
        /// </summary>
        public void Load_Tree_Author()
        {
            // Authors come from DisplayAuthors(false). The organization loader below calls the
            // same method with true.
            TreeNode authorNode = this.Navigate.Nodes["NodeBuild"].Nodes["NodeAuthor"];
            ClearNodes(authorNode);
            List<Author> listAuthors = BuinessSpace.BLLAuthor.DisplayAuthors(false);
            if (listAuthors == null)
            {
                return;
            }
            if (listAuthors.Count == 0)
            {
                return;
            }
            for (int i = 0; i < listAuthors.Count; i++)
            {
                Author author = listAuthors[i];
                if (author != null)
                {
                    // A row is skipped only when its FullName equals the row just before it in the
                    // list, so the list order decides what is merged. For example, FullName values
                    // Li, Li, Wang, Li give three nodes: Li, Wang, Li.
                    if (i > 0 && author.FullName == listAuthors[i - 1].FullName)
                    {
                        continue;
                    }
                    TreeNode node = null;
                    // The Author overload branch of CreateNode names the node NodeAuthor and keeps
                    // the whole Author in Tag. No context menu is attached.
                    node = this.CreateNode(author, false);
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            authorNode.Nodes.Add(node);

                        }));
                    }
                    else
                    {
                        authorNode.Nodes.Add(node);
                    }

                }
            }
        }
        #endregion

        #region 加载机构节点

        /// <summary>
        /// 加载机构节点
        /// </summary>
        public void Load_Tree_Organ()
        {
            // Organizations are read through the same Author list type, from DisplayAuthors(true).
            // Only each entry's FullName is used.
            TreeNode organizationNode = this.Navigate.Nodes["NodeBuild"].Nodes["NodeOrganization"];
            ClearNodes(organizationNode);
            List<Author> listAuthors = BuinessSpace.BLLAuthor.DisplayAuthors(true);
            if (listAuthors == null)
            {
                return;
            }
            if (listAuthors.Count == 0)
            {
                return;
            }
            // item holds the FullName most recently added, so only back-to-back repeats are
            // dropped. For example, A, A, B, A yields the nodes A, B, A.
            string item = "";
            foreach (Author author in listAuthors)
            {
                if (author != null && item != author.FullName)
                {
                    item = author.FullName;
                    if (string.IsNullOrEmpty(item))
                    {
                        item = author.FullName;
                    }
                    TreeNode node = null;
                    // Passing the string rather than the Author sends CreateNode into its string
                    // branch. The node is named NodeOrganization, and its Tag holds the name text
                    // alone, not the Author object.
                    node = this.CreateNode(author.FullName, false);
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            organizationNode.Nodes.Add(node);
                        }));
                    }
                    else
                    {
                        organizationNode.Nodes.Add(node);
                    }
                }
            }
        }
        #endregion

        #region 加载关键字
        /// <summary>
        /// 加载关键字
        /// </summary>
        public void Load_Tree_Keyword()
        {
            // Keywords are added in the order GetKeywords returns them. Unlike authors and
            // organizations, repeated names are not filtered.
            TreeNode keywordNode = this.Navigate.Nodes["NodeBuild"].Nodes["NodeKeyword"];
            ClearNodes(keywordNode);
            List<Keyword> listKeywords = BuinessSpace.BLLKeyword.GetKeywords();
            if (listKeywords == null)
            {
                return;
            }
            if (listKeywords.Count == 0)
            {
                return;
            }
            foreach (Keyword keyword in listKeywords)
            {
                if (keyword != null)
                {
                    // The Keyword branch of CreateNode names the node NodeKeyword, keeps the
                    // Keyword in Tag, and attaches no context menu.
                    TreeNode node = this.CreateNode(keyword, false);
                    if (this.Created && this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            keywordNode.Nodes.Add(node);
                        }));
                    }
                    else
                    {
                        keywordNode.Nodes.Add(node);
                    }
                }
            }
        }
        #endregion

        #region  加载校对报告
        /// <summary>
        /// 加载校对报告
        /// </summary>
        public void Load_Tree_ProofRead()
        {
            // The method returns without changing anything when NodeEvleVo is missing or already
            // has a child named ProofRead. The group is therefore built once, and later calls do
            // nothing.
            TreeNode prantNode = this.Navigate.Nodes["NodeEvleVo"];
            if (prantNode == null)
            {
                return;
            }
            if (prantNode.Nodes.ContainsKey("ProofRead"))
            {
                return;
            }
            // The group and its three children are built on the calling thread before they are
            // attached; only the attach below needs the UI thread. The group and its third child
            // show the same text, but their Names differ (ProofRead and ProofReadRecord), and key
            // lookups go by Name.
            TreeNode nodeProofRead = new TreeNode("校对记录");
            nodeProofRead.Name = "ProofRead";
            nodeProofRead.SelectedImageKey = "PublicFolder";
            nodeProofRead.ImageKey = "PublicFolder";
            TreeNode nodeProofRead0 = new TreeNode("未读校对报告");
            nodeProofRead0.Name = "ProofReadNoRead";
            nodeProofRead0.SelectedImageKey = "PublicFolder";
            nodeProofRead0.ImageKey = "PublicFolder";
            TreeNode nodeProofRead1 = new TreeNode("正在校对文献");
            nodeProofRead1.Name = "ProofReadDoing";
            nodeProofRead1.SelectedImageKey = "PublicFolder";
            nodeProofRead1.ImageKey = "PublicFolder";
            TreeNode nodeProofRead2 = new TreeNode("校对记录");
            nodeProofRead2.Name = "ProofReadRecord";
            nodeProofRead2.SelectedImageKey = "PublicFolder";
            nodeProofRead2.ImageKey = "PublicFolder";
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    // Inserting at 0, 1 and 2 into the empty collection leaves the children in
                    // that order: unread reports, in progress, then records.
                    nodeProofRead.Nodes.Insert(0, nodeProofRead0);
                    nodeProofRead.Nodes.Insert(1, nodeProofRead1);
                    nodeProofRead.Nodes.Insert(2, nodeProofRead2);
                    // Index 1 places the group just after the first child of "NodeEvleVo". That
                    // parent must already have at least one child, or Insert throws.
                    prantNode.Nodes.Insert(1, nodeProofRead);
                }));
            }
            else
            {
                nodeProofRead.Nodes.Insert(0, nodeProofRead0);
                nodeProofRead.Nodes.Insert(1, nodeProofRead1);
                nodeProofRead.Nodes.Insert(2, nodeProofRead2);
                prantNode.Nodes.Insert(1, nodeProofRead);
            }
        }
        #endregion

        #region  加载样例
        /// <summary>
        /// 加载样例
        /// </summary>
        public void Load_Tree_Sample()
        {
            // Nothing checks for an existing SampleNode, so each call inserts one more sample node
            // at the top of FastClassificationNode.
            TreeNode prantNode = this.Navigate.Nodes["FastClassificationNode"];
            if (prantNode == null)
            {
                return;
            }
            TreeNode node = new TreeNode("样例文献");
            node.Name = "SampleNode";
            node.SelectedImageKey = "Build";
            node.ImageKey = "Build";
            // Tag is the plain string SampleBib, not a model object, so code reading this node's
            // Tag gets that string.
            node.Tag = "SampleBib";
            if (this.Created && this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    prantNode.Nodes.Insert(0, node);
                }));
            }
            else
            {
                prantNode.Nodes.Insert(0, node);
            }

        }
        #endregion
        #endregion
        #region 加载文档

        /// <summary>
        /// 加载文档
        /// </summary>
        public void Load_Tree_Document()
        {
            // Unlike the other loaders, this one touches the tree with no Invoke test, so it acts
            // on whatever thread calls it.
            List<DocumentStyle> documentStyles = DocAndStyleInfoDeserialization();
            TreeNode documentStyle = Navigate.Nodes["DocumentStyle"];
            // With no styles, the group is emptied and the current style is reset to null.
            if (documentStyles == null || documentStyles.Count <= 0)
            {
                documentStyle.Nodes.Clear();
                SetCurrentStyle(null);
                return;
            }
            // SetCurrentStyle runs once for each entry flagged IsCurrentDocument, so with several
            // flagged the last one wins. With none flagged it is not called, and the style set
            // earlier stays in place.
            foreach (var item in documentStyles)
            {
                if (item.IsCurrentDocument)
                {
                    SetCurrentStyle(item);                    
                }
            }
            
            if (documentStyle != null)
            {
                // There are three cases. An empty group is filled. A group with the same count as
                // the list is rebuilt only when IsRefurbish returns true. Any other count is
                // cleared and rebuilt. For example, 3 nodes and 5 styles take the last branch,
                // while 4 nodes and 4 styles go to IsRefurbish.
                if (documentStyle.Nodes == null || documentStyle.Nodes.Count <= 0)
                {
                    foreach (DocumentStyle documentStyleItem in documentStyles)
                    {
                        documentStyle.Nodes.Add(CreateNode(documentStyleItem));
                    }
                }
                else if (documentStyle.Nodes.Count == documentStyles.Count)
                {
                    // When IsRefurbish returns false, the existing nodes, with their text and Tag,
                    // are kept as they are.
                    if (IsRefurbish(documentStyles, documentStyle))
                    {
                        documentStyle.Nodes.Clear();
                        foreach (DocumentStyle documentStyleItem in documentStyles)
                        {
                            documentStyle.Nodes.Add(CreateNode(documentStyleItem));
                        }
                    }
                }
                else
                {
                    documentStyle.Nodes.Clear();
                    foreach (DocumentStyle documentStyleItem in documentStyles)
                    {
                        documentStyle.Nodes.Add(CreateNode(documentStyleItem));
                    }                   
                }
            }
        }
        #endregion

        #region 创建节点

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="obj">文件夹、保存的搜索、关键字、作者、机构、共享文件夹</param>
        /// <returns>返回一个树节点</returns>
        public TreeNode CreateNode(object obj, bool isLately)
        {
            // The runtime type of obj picks one branch. A null obj, or a type with no branch, gets
            // this node back with no Text, Name, Tag or image, so the result is never null.
            TreeNode node = new TreeNode();
            // Folder is tested before ShareFolder, so an object matching both tests would take the
            // Folder branch.
            if (obj is Folder)   //如果为文件夹
            {
                Folder folder = obj as Folder;
                node.Text = folder.Name;
                node.Name = "BibliographyFolderNode";
                // Shared folders get the ShareFolder icon and all other folders the PublicFolder
                // icon. The menu below does not depend on this choice.
                if (folder.Shared)
                {
                    node.ImageKey = "ShareFolder";
                    node.SelectedImageKey = "ShareFolder";
                }
                else 
                {
                    node.ImageKey = "PublicFolder";
                    node.SelectedImageKey = "PublicFolder";
                }
               
                node.Tag = folder;
                // isLately suppresses the folder menu, so a folder node built with true gets no
                // right-click menu. For ShareFolder below the flag works the same way with the
                // share menu.
                if (!isLately)
                {
                    node.ContextMenuStrip = this.ContextMenuFolder;
                }
            }
            else if (obj is ShareFolder)   //如果为共享文件夹
            {
                ShareFolder shareFolder = obj as ShareFolder;
                node.Text = shareFolder.ShareFolderName;
                node.Name = "ShareBibliographyFolderNode";
                node.ImageKey = "ShareFolder";
                node.SelectedImageKey = "ShareFolder";
                node.Tag = shareFolder;
                if (!isLately)
                {
                    node.ContextMenuStrip = this.contextMenuShareFolder;
                }
            }
            else if (obj is LocalSearched)  //如果为已保存的搜索
            {
                LocalSearched localSearched = obj as LocalSearched;
                // The text always gets the search prefix. isLately only decides the Name, which
                // tells recent searches from saved ones when code checks a node by Name.
                node.Text = "检索: " + localSearched.Name;
                if (isLately)
                {
                    node.Name = "NodeSearchLately";    //最近搜索
                }
                else
                {
                    node.Name = "NodeSearchSave";    //保存的搜索
                }
                node.Tag = localSearched;
                node.ImageKey = "Search";
                node.SelectedImageKey = "Search";
                node.ContextMenuStrip = this.ContextMenuSearch;
            }
            else if (obj is Keyword) //如果为关键字
            {
                Keyword keyword = obj as Keyword;
                node.Text = keyword.Name;
                node.Name = "NodeKeyword";
                node.Tag = keyword;
                node.ImageKey = "Build";
                node.SelectedImageKey = "Build";
            }
            else if (obj is string)  //如果为机构
            {
                node.Text = obj.ToString();
                node.Name = "NodeOrganization";
                node.Tag = obj.ToString();
                node.ImageKey = "Build";
                node.SelectedImageKey = "Build";
            }
            else if (obj is Author)  //如果为作者
            {
                Author author = obj as Author;
                node.Text = author.FullName;
                node.Name = "NodeAuthor";
                node.Tag = author;
                node.ImageKey = "Build";
                node.SelectedImageKey = "Build";
            }
            else if (obj is BibTag)  //如果为标签
            {
                BibTag bibTag = obj as BibTag;
                node.Text = bibTag.Name;
                node.Name = "TagChildNode";
                node.Tag = bibTag;
                // BibTag nodes use the image key Build1.png rather than Build, so that key has to
                // be in the image list for the icon to show.
                node.ImageKey = "Build1.png";
                node.SelectedImageKey = "Build1.png";
            }
            return node;
        }
        
        /// <summary>
        /// Overload for document styles. The other overload takes two arguments, so a one-argument
        /// call always lands here.
        /// </summary>
        public TreeNode CreateNode(DocumentStyle documentStyle)
        {
            TreeNode node = new TreeNode();
            // The text is the document name, then the current style in full-width brackets, then a
            // line break and a double-click hint. For example, name A with an empty CurrentStyle
            // gives A（暂无使用的样式） and then the hint line.
            node.Text = documentStyle.DocumentName + "（" + (((string.IsNullOrEmpty(documentStyle.CurrentStyle)) ? "暂无使用的样式" : documentStyle.CurrentStyle)) + "）" + "\r\n" + "双击转到指定文档";
            // The whole DocumentStyle is kept in Tag. All document nodes share the Name Document,
            // so they are told apart by Tag.
            node.Tag = documentStyle;
            node.Name = "Document";
            node.ImageKey = "Build";
            node.SelectedImageKey = "Build";
            return node;
        }
        #endregion

        #region 加载共享文件夹
        public void Load_ShareFolder(TreeStatus treeStatues)
        {
            // The chained lookup needs NodeEvleVoShare and its child NodeShareBibliography.
            TreeNode ShareBibliograpyFolder = Navigate.Nodes["NodeEvleVoShare"].Nodes["NodeShareBibliography"];

            // The root node's Tag is replaced on every call with a new ShareFolder whose
            // ShareFolderId is Guid.Empty, before its children are cleared.
            Ixririo.EvleVo.Model.ShareFolder shareFolder = new Ixririo.EvleVo.Model.ShareFolder();
            shareFolder.ShareFolderId = System.Guid.Empty;
            ShareBibliograpyFolder.Tag = shareFolder;

            if (ShareBibliograpyFolder == null) return;
            // Clearing runs at once on the caller's thread with no Invoke test. The folders arrive
            // later, so the group stays empty until the background work finishes.
            ShareBibliograpyFolder.Nodes.Clear();
            // Display runs on a thread-pool thread, so Load_ShareFolder returns before any folder
            // appears. The result, the root node and treeStatues go to Load_Tree_ShareFolders
            // through Invoke. If the control is not created by then, that call runs on the pool
            // thread instead.
            ThreadPool.QueueUserWorkItem(delegate
            {
                var listFolders = BuinessSpace.BLLShareFolder.Display();
                if (this.Created && this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Load_Tree_ShareFolders(listFolders, ShareBibliograpyFolder, treeStatues);
                    }));
                }
                else
                {
                    Load_Tree_ShareFolders(listFolders, ShareBibliograpyFolder, treeStatues);
                }
            });
        }
        #endregion


    }
}
