using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The folder tree's start: its layout, the loading of the user's folders under the library
    /// root and the folders the sync brings.
    /// </summary>
    public partial class Tree
    {
        public Tree()
        {
            InitializeComponent();
        }

        /// <summary>Opens on the library root, so the reference list shows the whole library.</summary>
        private void Tree_Load(object sender, EventArgs e)
        {
            TreeNode root = Navigate.Nodes["NodeBibliography"];
            root.Expand();
            Navigate.SelectedNode = root;
        }

        /// <summary>Loads the parts of the tree the status names: the folders, and with All the tags and shared folders too.</summary>
        public void Load_Tree(TreeStatus treeStatus)
        {
            Load_Folder(treeStatus);
            if (treeStatus == TreeStatus.All)
            {
                Load_BibTag();
                Load_ShareFolder(treeStatus);
            }
        }

        /// <summary>Puts the user's folders under the library root, each under its parent, in their order.</summary>
        public void Load_Folder(TreeStatus treeStatus)
        {
            TreeNode root = Navigate.Nodes["NodeBibliography"];
            // The root stands for the folder with the empty id, the parent of the top folders
            // (a folder moved left to the top goes under it).
            root.Tag = new Folder();
            root.Nodes.Clear();
            List<Folder> folders = BuinessSpace.BLLFolder.Display();
            Dictionary<Guid, TreeNode> nodes = new Dictionary<Guid, TreeNode>();
            foreach (Folder folder in folders)
            {
                TreeNode node = CreateNode(folder, false);
                if (treeStatus == TreeStatus.OnlyFolders)
                    node.ContextMenuStrip = null;
                nodes[folder.FolderId] = node;
            }
            foreach (Folder folder in folders)
            {
                TreeNode parent;
                if (!nodes.TryGetValue(folder.ParentId, out parent))
                    parent = root;
                parent.Nodes.Add(nodes[folder.FolderId]);
            }
        }

        /// <summary>Shows a folder the sync brought: added under its parent, renamed, or removed when deleted.</summary>
        public void SynchronizeFolder_New(Folder folder)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { SynchronizeFolder_New(folder); });
                return;
            }
            TreeNode root = Navigate.Nodes["NodeBibliography"];
            TreeNode node = FindFolderNode(root, folder.FolderId);
            if (folder.Deleted != ItemDeleted.None)
            {
                if (node != null)
                    node.Remove();
                return;
            }
            if (node == null)
            {
                TreeNode parent = FindFolderNode(root, folder.ParentId) ?? root;
                parent.Nodes.Add(CreateNode(folder, false));
                return;
            }
            node.Text = folder.Name;
            node.Tag = folder;
        }

        private TreeNode FindFolderNode(TreeNode parent, Guid folderId)
        {
            foreach (TreeNode node in parent.Nodes)
            {
                Folder folder = node.Tag as Folder;
                if (folder != null && folder.FolderId == folderId)
                    return node;
                TreeNode found = FindFolderNode(node, folderId);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
