using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The folder tree's state: the node the commands act on, what kind of node it is, the
    /// pending label edit and the list-column heads, the Word documents' styles, and the
    /// handlers the reference list registers for the recycle bin.
    /// </summary>
    public partial class Tree
    {
        /// <summary>Restores the whole recycle bin; set by the reference list.</summary>
        public static RevertAll RevertAll;
        /// <summary>Restores the references selected in the recycle bin.</summary>
        public static RevertSelect RevertSelect;
        /// <summary>Empties the recycle bin.</summary>
        public static DeleteAll DeleteAll;
        /// <summary>Deletes the references selected in the recycle bin.</summary>
        public static DeleteSelect DeleteSelect;
        /// <summary>Shows the style of the Word document that is current; set by the main window.</summary>
        public static SetCurrentDocumentStyle SetCurrentStyle;

        private bool isRefush = true;

        /// <summary>While false (nodes are being moved), selecting a node changes nothing.</summary>
        public bool IsRefush
        {
            get { return isRefush; }
            set { isRefush = value; }
        }

        /// <summary>The node the tree's commands act on: the node selected last.</summary>
        public TreeNode CurrentNode { get; set; }

        /// <summary>The label edit pending: a new folder, a rename, or none.</summary>
        public FolderOperation FolderOperation { get; set; }

        /// <summary>The name of the list-column head in use.</summary>
        private string currentHeaderName = string.Empty;

        /// <summary>True when the selected node is one of the user's folders.</summary>
        public bool IsSelectedFolder
        {
            get { return Navigate.SelectedNode != null && Navigate.SelectedNode.Tag is Folder && Navigate.SelectedNode.Name == "BibliographyFolderNode"; }
        }

        /// <summary>True when the selected node is a shared folder.</summary>
        public bool IsSelectedShareFolder
        {
            get { return Navigate.SelectedNode != null && Navigate.SelectedNode.Tag is ShareFolder && Navigate.SelectedNode.Name == "ShareBibliographyFolderNode"; }
        }

        /// <summary>True when the library root ("所有文献") is selected.</summary>
        public bool IsBibliographyRootNote
        {
            get { return Navigate.SelectedNode != null && Navigate.SelectedNode == Navigate.Nodes["NodeBibliography"]; }
        }

        /// <summary>True when an author node is selected.</summary>
        public bool IsAuthors
        {
            get { return Navigate.SelectedNode != null && Navigate.SelectedNode.Tag is Author; }
        }

        /// <summary>True when the current node has child nodes.</summary>
        public bool IsExistsChildNodes
        {
            get { return CurrentNode != null && CurrentNode.Nodes.Count > 0; }
        }

        /// <summary>True when the shared-folder root is selected.</summary>
        public bool IsSBTop
        {
            get { return Navigate.SelectedNode != null && Navigate.SelectedNode.Name == "NodeShareBibliography"; }
        }

        /// <summary>True when the menu already holds an item of this text.</summary>
        private bool IsRepeat(ToolStripMenuItem menu, string name)
        {
            foreach (ToolStripItem item in menu.DropDownItems)
                if (item.Text == name)
                    return true;
            return false;
        }

        /// <summary>Adds a head item to the menu; the head in use is checked.</summary>
        private void AddContextHeaderMenu(string name, ToolStripItemCollection items, EventHandler onClick, BibliographyHead head)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(name, null, onClick);
            item.Tag = head;
            item.Checked = name == currentHeaderName;
            items.Add(item);
        }

        /// <summary>The Word documents and their styles, as the Word add-in last wrote them.</summary>
        private List<DocumentStyle> DocAndStyleInfoDeserialization()
        {
            string fullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("EvleVo", Path.Combine("Data", "DocAndStyleInfo.txt")));
            try
            {
                if (File.Exists(fullPath))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<DocumentStyle>));
                    using (XmlTextReader reader = new XmlTextReader(fullPath))
                    {
                        reader.DtdProcessing = DtdProcessing.Prohibit;
                        reader.XmlResolver = null;
                        return xs.Deserialize(reader) as List<DocumentStyle>;
                    }
                }
            }
            catch { }
            return new List<DocumentStyle>();
        }

        /// <summary>True when the documents differ from those the branch shows.</summary>
        private bool IsRefurbish(List<DocumentStyle> documentStyles, TreeNode documentStyle)
        {
            for (int i = 0; i < documentStyles.Count; i++)
            {
                DocumentStyle shown = documentStyle.Nodes[i].Tag as DocumentStyle;
                if (shown == null || shown.DocumentPath != documentStyles[i].DocumentPath || shown.CurrentStyle != documentStyles[i].CurrentStyle
                    || shown.IsCurrentDocument != documentStyles[i].IsCurrentDocument)
                    return true;
            }
            return false;
        }

        /// <summary>Deletes a shared folder at the server and here; false when the server refused.</summary>
        private bool DeleteShareFolder(ShareFolder shareFolder, TreeNode parentNode)
        {
            try
            {
                return shareFolder != null && BuinessSpace.BLLShareFolder.Delete(shareFolder);
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
                return false;
            }
        }

        /// <summary>Leaves the group of the selected shared folder.</summary>
        private void ContextMenuSFQuit_Click(object sender, EventArgs e)
        {
            ShareFolder shareFolder = CurrentNode == null ? null : CurrentNode.Tag as ShareFolder;
            if (shareFolder == null)
                return;
            if (MessageBox.Show("确定要退出该共享群组吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                return;
            if (BuinessSpace.BLLShareFolder.QuitGroup(shareFolder.GroupId, Configuration.UserContext.Current.UserId))
                Load_ShareFolder(TreeStatus.All);
            else
                new ServerErrorInformation().ShowDialog();
        }

        /// <summary>Makes the personal achievements report of the selected folder's references.</summary>
        private void 形成过人成果报表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new OwnerResultChangeToTable().ShowDialog();
        }
    }
}
