using System.IO;
using System.Windows.Forms;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// Which area the main window shows: the navigation tab on the left picks the content on the
    /// right and its toolbar (references, knowledge cards, team work, literature gain); a full text
    /// opened in the home tab bar shows the PDF reader in place of both.
    /// </summary>
    public partial class MainForm_New
    {
        /// <summary>Holds the page of the selected knowledge card tab.</summary>
        private readonly Panel knowledgeCardHost = new Panel { Dock = DockStyle.Fill };

        /// <summary>Holds the page of the selected literature gain tab.</summary>
        private readonly Panel literatureGainHost = new Panel { Dock = DockStyle.Fill };

        private bool fullTextShown;

        private void RegisterViews()
        {
            knowledgeCardPanel.Padding = Padding.Empty;
            knowledgeCardPanel.Controls.Add(knowledgeCardHost);
            knowledgeCardPanel.Controls.Add(knowledgeCardBar);
            LiteratureGainPanel.Padding = Padding.Empty;
            LiteratureGainPanel.Controls.Add(literatureGainHost);
            LiteratureGainPanel.Controls.Add(LiteratureGainBar);
            pdfReaderControl.Visible = false;
            contentPanel.Controls.Add(pdfReaderControl);
            knowledgeCardBar.PageHost = knowledgeCardHost;
            KnowledgeCardPages.TabBar = knowledgeCardBar;
            LiteratureGainBar.PageHost = literatureGainHost;

            EvleVoApplication.Application.CurrentTreeTabChange += delegate { ShowTreeTabArea(); };
            EvleVoApplication.Application.CurrentSelectedOptionChange += Application_CurrentSelectedOptionChange_View;
            EvleVoApplication.Application.AddView += delegate(ViewType viewType, object source)
            {
                ScrollBarItem item = source as ScrollBarItem;
                if (viewType == ViewType.FullTextView && item != null && File.Exists(item.FullTextPath))
                    ShowFullText(true);
            };
            // Back on the home tab from a full text (also one reopened from its attachment, whose tab
            // the bar reselects without a new selected option): the reader keeps its notes and closes.
            EvleVoApplication.Application.FullTextViewTypeChange += delegate(ViewType old, ViewType viewType)
            {
                if (viewType == ViewType.DefaultKnowledgeCard && fullTextShown)
                {
                    pdfReaderControl.SavaNoteChanges();
                    ShowFullText(false);
                }
            };
            ShowTreeTabArea();
        }

        /// <summary>A full-text tab shows the reader; the home tab (only the home bar's can be clicked while the reader shows) hides it; a card or literature tab shows its page.</summary>
        private void Application_CurrentSelectedOptionChange_View(object oldObj, object newObj)
        {
            ScrollBarItem item = newObj as ScrollBarItem;
            if (item == null)
                return;
            if (item.BarType == ViewType.FullTextView)
                ShowFullText(true);
            else if (item.BarType == ViewType.HomeView && fullTextShown)
                ShowFullText(false);
            else if (EvleVoApplication.Application.CurrentTreeTab == TreeTab.KnowledgeCard)
                knowledgeCardBar.ShowPage(item);
            else if (EvleVoApplication.Application.CurrentTreeTab == TreeTab.LiteratureGain)
                LiteratureGainBar.ShowPage(item);
        }

        private void ShowFullText(bool show)
        {
            fullTextShown = show;
            pdfReaderControl.Visible = show;
            leftRightPanel.Visible = !show;
            if (show)
            {
                pdfReaderControl.BringToFront();
                ShowTool(fullTextToolBar1);
            }
            else
            {
                ShowTreeTabArea();
            }
        }

        /// <summary>Shows the content and toolbar of the navigation tab selected on the left.</summary>
        private void ShowTreeTabArea()
        {
            Control content, tool;
            switch (EvleVoApplication.Application.CurrentTreeTab)
            {
                case TreeTab.KnowledgeCard:
                    content = knowledgeCardPanel;
                    tool = userKnowledgeCardTool;
                    break;
                case TreeTab.Teamwork:
                    content = groupContentArea;
                    tool = userTeamworkTool;
                    break;
                case TreeTab.LiteratureGain:
                    content = LiteratureGainPanel;
                    tool = alertToolStrip;
                    break;
                default:
                    content = bibAndMetadataPanel;
                    tool = cusToolMenu;
                    break;
            }
            if (fullTextShown)
                return;
            if (!leftRightPanel.Panel2.Controls.Contains(content))
            {
                leftRightPanel.Panel2.Controls.Clear();
                leftRightPanel.Panel2.Controls.Add(content);
            }
            ShowTool(tool);
        }

        private void ShowTool(Control tool)
        {
            foreach (Control control in toolsPanel.Controls)
                control.Visible = control == tool;
        }
    }
}
