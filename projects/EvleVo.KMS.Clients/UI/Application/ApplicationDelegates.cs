using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    public delegate void SelectedBibliographyChangeHandle(List<Bibliography> selectedBibs, params object[] objs);

    public delegate void RefreshBibliographyChangeHandle(List<Bibliography> bibliographies, RefreshBibOperation operation, params object[] objs);

    public delegate void RefreshNoteHandle(Ixririo.EvleVo.Model.Note note, RefreshBibOperation operation, params object[] objs);

    public delegate void RefreshKnowledgeCardFolderHandle(List<KnowledgeCardFolder> folders, RefreshBibOperation operation, params object[] objs);

    public delegate void RefreshRSSSource(EvleVo.KMS.Clients.Business.RSSSource source);

    public delegate void RefreshAlertNodeHandle(Alert alert, RefreshBibOperation operation, params object[] objs);

    public delegate void RefreshRssTree();

    public delegate bool MouseMessageHandle(IntPtr handle, MouseMessage message, MouseButton buttons, Point point, Message m);

    public delegate void ExecCommandHandle(ExecCommandEnum command, bool show, params object[] objs);

    public delegate void LiteratureGainNodeHandle(object tag);

    /// <summary>What happened to the references, notes or folders an event carries.</summary>
    public enum RefreshBibOperation
    {
        Create,
        Update,
        Delete,
        Recycle,
        Refresh
    }

    /// <summary>Commands a control asks the main window to carry out.</summary>
    public enum ExecCommandEnum
    {
        /// <summary>Open a page of the group web site in the group content area.</summary>
        TeamworkNavigating
    }

    /// <summary>The mouse messages passed to MouseMessage handlers.</summary>
    public enum MouseMessage
    {
        WM_MOUSEWHEEL = 0x020A
    }

    public enum MouseButton
    {
    }

    /// <summary>The shape of the reference list.</summary>
    public enum ListViewType
    {
    }
}
