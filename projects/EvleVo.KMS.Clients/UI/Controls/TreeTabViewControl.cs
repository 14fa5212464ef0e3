/*
 * Creates the four navigation trees and registers each on EvleVoApplication.Application, which is
 * how other controls such as the card toolbar and StartControl reach them. Each tree becomes the
 * inner control of a button in a bottom-aligned TreeTabCustomControl. Selecting a button records
 * the matching TreeTab as the application's current tab.
 */
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using Res = EvleVo.KMS.Clients.Resources.Resources;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The navigation area on the left of the main window: the reference folder tree, the
    /// knowledge card tree, the group tree and the literature-gain tree, one at a time, chosen by
    /// the buttons stacked under them.
    /// </summary>
    public class TreeTabViewControl : UserControl
    {
        private readonly TreeTabCustomControl tabs = new TreeTabCustomControl();
        /// <summary>
        /// Indexed by button position, so it must follow the order of the AddButton calls below.
        /// </summary>
        private static readonly TreeTab[] order = { TreeTab.DocumentManagement, TreeTab.KnowledgeCard, TreeTab.Teamwork, TreeTab.LiteratureGain };

        public TreeTabViewControl()
        {
            BackColor = SystemColors.Window;
            tabs.Dock = DockStyle.Fill;
            tabs.ButtonHeight = 26;
            tabs.BackColor = SystemColors.Window;
            Controls.Add(tabs);

            Tree tree = new Tree();
            KnowledgeCardTree cardTree = new KnowledgeCardTree { BorderStyle = BorderStyle.None };
            GroupTree groupTree = new GroupTree();
            LiteratureTakeTree literatureTree = new LiteratureTakeTree();
            // The trees are registered before any is shown, so code they trigger can already find
            // them through the application object.
            EvleVoApplication.Application.HomeTree = tree;
            EvleVoApplication.Application.EvleVoKnowledgeCardTree = cardTree;
            EvleVoApplication.Application.HomeGroupTree = groupTree;
            EvleVoApplication.Application.HomeLiteratureTakeTree = literatureTree;

            AddButton("文献管理", tree, Res.Folders, TreeTab.DocumentManagement);
            AddButton("知识卡片", cardTree, Res.Note, TreeTab.KnowledgeCard);
            AddButton("团队协作", groupTree, Res.ShareFolder, TreeTab.Teamwork);
            AddButton("文献获取", literatureTree, Res.RssSource, TreeTab.LiteratureGain);
            // Set after all buttons are added, so SetPadding counts the four rows and reserves 4 ×
            // 26 = 104 pixels.
            tabs.DisplayAlignment = TabAlignment.Bottom;
            tabs.OnSelectIndexChange += tabs_OnSelectIndexChange;
            // The handler is attached before this first selection, so CurrentTreeTab starts as
            // DocumentManagement.
            tabs.SelectButtonIndex = 0;
        }

        private void AddButton(string title, Control inner, Image image, TreeTab treeTab)
        {
            // The same image is used for the normal, selected and hover states, so the icon does
            // not change with state.
            tabs.Buttons.Add(new MyButton { Text = title, InnerControl = inner, ButtonImage = image, SelectedButtonImage = image, MouseOnButtonImage = image, ButtonTreeTab = treeTab });
        }

        private void tabs_OnSelectIndexChange(int newIndex, int oldIndex)
        {
            // Indices outside the table, such as -1, leave CurrentTreeTab unchanged.
            if (newIndex >= 0 && newIndex < order.Length)
                EvleVoApplication.Application.CurrentTreeTab = order[newIndex];
        }
    }
}
