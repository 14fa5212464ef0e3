/*
 * Holds the single shared state of the client: the hosted controls, the current selections and the
 * events that carry changes between controls. A control raises a change through an On… or
 * Show/Hide method, and every subscriber of the matching event is called synchronously on the
 * caller's thread. Several raisers first store the new value (selected node, selected references,
 * current view), so handlers that read the property back already see it. The selection setters
 * raise their events only when the stored reference actually changes. The On… raisers for those
 * values raise their events unconditionally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI.Controls;
using EvleVo.KMS.Clients.OfficeAddin;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// The running client: the main window and the controls it hosts, what is selected in them,
    /// and the events through which the controls tell each other about a change.
    /// </summary>
    public class EvleVoApplication
    {
        /// <summary>
        /// Built when the type is first used. Every control reaches the same instance through
        /// Application.
        /// </summary>
        private static readonly EvleVoApplication application = new EvleVoApplication();

        public static EvleVoApplication Application { get { return application; } }

        public EZLogger Logger { get; set; }

        public Form EvleVoMainForm { get; set; }

        /// <summary>True on the start that created the user's data files.</summary>
        public bool IsFirstLogin { get; set; }

        /// <summary>
        /// These start null. The class only keeps what a creator assigns, so a reader must cope
        /// with a control that has not been set yet.
        /// </summary>
        public Tree HomeTree { get; set; }
        public GroupTree HomeGroupTree { get; set; }
        public KnowledgeCardTree EvleVoKnowledgeCardTree { get; set; }
        public LiteratureTakeTree HomeLiteratureTakeTree { get; set; }
        public GroupContentControl HomeGroupContentArea { get; set; }
        public PDFReaderControl HomePDFReaderControl { get; set; }
        public TabBar HomeTabBar { get; set; }
        public LiteratureFetchTabBar LiteratureGainTabBar { get; set; }

        public ViewType CurrentView { get; set; }
        private object currentSelectedOption;
        private TreeTab currentTreeTab;

        /// <summary>The tab of the home tab bar that is shown; setting another one raises CurrentSelectedOptionChange.</summary>
        public object CurrentSelectedOption
        {
            get { return currentSelectedOption; }
            set
            {
                // The field is stored before the event is raised, so a handler reading
                // CurrentSelectedOption gets the new value. Handlers receive the old and new value
                // in that order.
                object old = currentSelectedOption;
                currentSelectedOption = value;
                // For object, != compares references, so assigning the same instance raises
                // nothing, while an equal but distinct instance does raise.
                if (old != value && CurrentSelectedOptionChange != null)
                    CurrentSelectedOptionChange(old, value);
            }
        }

        /// <summary>The navigation tab on the left; setting another one raises CurrentTreeTabChange.</summary>
        public TreeTab CurrentTreeTab
        {
            get { return currentTreeTab; }
            set
            {
                TreeTab old = currentTreeTab;
                currentTreeTab = value;
                // The same old/new rule as CurrentSelectedOption: no event when the same tab is
                // set again.
                if (old != value && CurrentTreeTabChange != null)
                    CurrentTreeTabChange(old, value);
            }
        }

        public event CurrentTreeTabChangeHandle CurrentTreeTabChange;
        public object SelectedCurrentNode { get; set; }
        public object SelectedCardNode { get; set; }
        public object TeamWordCurrentNode { get; set; }
        public TreeNode LiteratureGainSelectedNode { get; set; }
        public bool IsEditBibliography { get; set; }

        private List<Bibliography> selectedBibliographies = new List<Bibliography>();

        /// <summary>The references selected in the reference list.</summary>
        public List<Bibliography> SelectedBibliographies
        {
            get { return selectedBibliographies; }
            // Null is turned into an empty list, so readers of SelectedBibliographies never get
            // null.
            set { selectedBibliographies = value ?? new List<Bibliography>(); }
        }

        /// <summary>Gives the references the reference list shows; set by the list.</summary>
        public Func<List<Bibliography>> DisplayAllBibliographies { get; set; }

        public List<Bibliography> GetdisplayAllBibliographies
        {
            // Calls the delegate on every read, so each access gives the list's current content.
            // It gives an empty list while no list has registered.
            get { return DisplayAllBibliographies == null ? new List<Bibliography>() : DisplayAllBibliographies(); }
        }

        public event AddViewHandle AddView;
        public event CurrentSelectedOptionChangeHandle CurrentSelectedOptionChange;
        public event CurrentNodeChangeHandle CurrentNodeChange;
        public event CurrentNodeChangeHandle CrrentGroupNodeChange;
        public event SelectedBibliographyChangeHandle SelectedBibliographyChange;
        public event RefreshBibliographyChangeHandle RefreshBibliographyChange;
        public event RefreshNoteHandle RefreshNote;
        public event RefreshKnowledgeCardFolderHandle LoadKnowledgeCardFolder;
        public event ChangeInMessage changeInMessageImg;
        public event RefreshRSSSource RefreshRssSoruce;
        public event RefreshAlertNodeHandle RefreshAlert;
        public event RefreshRssTree ReLoadRssTree;
        public event MouseMessageHandle MouseMessage;
        public event ViewTypeChangeHandle FullTextViewTypeChange;
        public event ExecCommandHandle ExecCommand;
        public event LiteratureGainNodeHandle LiteratureGainNode;
        public event MethodInvoker LiteratureGainStartShowing;
        public event MethodInvoker TabBarShowing;
        public event MethodInvoker TabBarHiding;
        public event MethodInvoker NoteEditHiding;

        public void OnAddView(ViewType viewType, object source)
        {
            if (AddView != null)
                AddView(viewType, source);
        }

        public void OnCurrentSelectedOptionChange(object oldObj, object newObj)
        {
            // Writes the field directly, bypassing the setter's comparison. The event fires even
            // when oldObj and newObj are the same, and the caller supplies the old value.
            currentSelectedOption = newObj;
            if (CurrentSelectedOptionChange != null)
                CurrentSelectedOptionChange(oldObj, newObj);
        }

        public void OnCurrentNodeChange(object sender, params object[] objs)
        {
            // The sender is recorded before the event fires. SaveHits in the search page reads
            // this value as the target folder.
            SelectedCurrentNode = sender;
            if (CurrentNodeChange != null)
                CurrentNodeChange(sender, objs);
        }

        public void OnCrrentGroupNodeChange(object sender, params object[] objs)
        {
            // The first extra argument wins. For example, OnCrrentGroupNodeChange(tree, node)
            // stores node, while with no extra arguments the sender itself is stored.
            TeamWordCurrentNode = objs != null && objs.Length > 0 ? objs[0] : sender;
            if (CrrentGroupNodeChange != null)
                CrrentGroupNodeChange(sender, objs);
        }

        public void OnSelectedBibliographyChange(List<Bibliography> selectedBibs, params object[] objs)
        {
            // A null selection is stored as an empty list through the setter, but handlers receive
            // selectedBibs exactly as passed, null included.
            SelectedBibliographies = selectedBibs;
            if (SelectedBibliographyChange != null)
                SelectedBibliographyChange(selectedBibs, objs);
        }

        public void OnRefreshBibliographyChange(List<Bibliography> bibliographies, RefreshBibOperation operation, params object[] objs)
        {
            if (RefreshBibliographyChange != null)
                RefreshBibliographyChange(bibliographies, operation, objs);
        }

        public void OnRefreshNote(Ixririo.EvleVo.Model.Note note, RefreshBibOperation operation, params object[] objs)
        {
            if (RefreshNote != null)
                RefreshNote(note, operation, objs);
        }

        public void OnLoadKnowledgeCardFolder(List<KnowledgeCardFolder> folders, RefreshBibOperation operation, params object[] objs)
        {
            if (LoadKnowledgeCardFolder != null)
                LoadKnowledgeCardFolder(folders, operation, objs);
        }

        public void OnChangeInMessageImg(int mesCount)
        {
            if (changeInMessageImg != null)
                changeInMessageImg(mesCount);
        }

        public void onRefreshRssSoruce(EvleVo.KMS.Clients.Business.RSSSource source)
        {
            if (RefreshRssSoruce != null)
                RefreshRssSoruce(source);
        }

        /// <summary>Builds the RSS part of the literature tree again (after feeds were subscribed elsewhere).</summary>
        public void OnReLoadRssTree()
        {
            if (ReLoadRssTree != null)
                ReLoadRssTree();
        }

        public void OnFullTextViewTypeChange(ViewType viewType)
        {
            // Handlers receive the previous view and the new one. CurrentView is already updated
            // when they run.
            ViewType old = CurrentView;
            CurrentView = viewType;
            if (FullTextViewTypeChange != null)
                FullTextViewTypeChange(old, viewType);
        }

        public void OnExecCommand(ExecCommandEnum command, bool show, params object[] objs)
        {
            if (ExecCommand != null)
                ExecCommand(command, show, objs);
        }

        public void OnLiteratureGainNode(object tag)
        {
            if (LiteratureGainNode != null)
                LiteratureGainNode(tag);
        }

        public void ShowLiteratureGainStart()
        {
            if (LiteratureGainStartShowing != null)
                LiteratureGainStartShowing();
        }

        public void ShowTabBar()
        {
            if (TabBarShowing != null)
                TabBarShowing();
        }

        public void HideTabBar()
        {
            if (TabBarHiding != null)
                TabBarHiding();
        }

        public void OnHideNoteEidt()
        {
            if (NoteEditHiding != null)
                NoteEditHiding();
        }

        /// <summary>Passes a mouse message of the main window on; true when a handler took it.</summary>
        public bool OnMouseMessage(IntPtr handle, MouseMessage message, MouseButton buttons, Point point, Message m)
        {
            if (MouseMessage == null)
                return false;
            // Handlers are asked in subscription order. The first one returning true stops the
            // walk, so later handlers never see that message.
            foreach (MouseMessageHandle handler in MouseMessage.GetInvocationList())
                if (handler(handle, message, buttons, point, m))
                    return true;
            return false;
        }

        /// <summary>The Word add-in's service (the add-in listens on loopback).</summary>
        public IOfficeService GetOfficeService()
        {
            // Activator.GetObject only builds a .NET Remoting proxy for the port read from
            // ShareDataRW. No connection is made until a method of the service is called.
            return Activator.GetObject(typeof(IOfficeService), string.Format(OfficeService.ServiceUrl, ShareDataRW.OfficeAddinServicesPort)) as IOfficeService;
        }
    }
}
