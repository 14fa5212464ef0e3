using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The pages of the knowledge card area: the home tab lists the cards of the folder selected in
    /// the card tree; a card opens in its own tab, a picture in ImageCardShow, any other file in
    /// KnowledgeCard_Other, each with the card's properties.
    /// </summary>
    public static class KnowledgeCardPages
    {
        /// <summary>The card area's tab bar; set by the main window.</summary>
        public static KnowledgeTabBar TabBar;

        /// <summary>Lists the cards under the folder node on the home tab; a double click opens one.</summary>
        public static void List(TreeNode folderNode)
        {
            if (TabBar == null)
                return;
            ListView list = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            list.Columns.Add("卡片", 260);
            list.Columns.Add("类型", 60);
            list.Columns.Add("标签", 160);
            list.Columns.Add("创建时间", 140);
            foreach (TreeNode node in folderNode.Nodes)
            {
                KnowledgeCard card = node.Tag as KnowledgeCard;
                if (card != null)
                    list.Items.Add(new ListViewItem(new[] { card.CardName, card.FileType, card.Tags, card.CreatedDate.ToString("yyyy-MM-dd HH:mm") }) { Tag = node });
            }
            list.DoubleClick += delegate
            {
                if (list.SelectedItems.Count > 0)
                    ((TreeNode)list.SelectedItems[0].Tag).TreeView.SelectedNode = (TreeNode)list.SelectedItems[0].Tag;
            };
            TabBar.HomePage = list;
            TabBar.PageHost.Controls.Clear();
            TabBar.PageHost.Controls.Add(list);
        }

        /// <summary>Opens the card in a tab of its own.</summary>
        public static void Open(KnowledgeCard card, TreeNode node)
        {
            if (TabBar == null)
                return;
            string filePath = string.Format("{0}.{1}", BuinessSpace.BLLKnowledgeCard.GetFilePath(card.CardId), card.FileType);
            Control page;
            if (card.CardType == (int)KnowledgeCardFileTypeEnum.Pic && File.Exists(filePath))
            {
                Panel panel = new Panel();
                ImageCardShow image = new ImageCardShow { Dock = DockStyle.Fill };
                using (MemoryStream file = new MemoryStream(File.ReadAllBytes(filePath)))
                    image.SourceImage = new Bitmap(file);
                KnowledgeCardDetail detail = new KnowledgeCardDetail { Dock = DockStyle.Bottom, Height = 155, KnowledgeCardSouce = card, CardFileNode = node };
                panel.Controls.Add(image);
                panel.Controls.Add(detail);
                page = panel;
            }
            else
            {
                page = new KnowledgeCard_Other { KnowledgeCardSource = card, CardFileNode = node };
            }
            TabBar.AddTabBar(card, page);
        }
    }
}
