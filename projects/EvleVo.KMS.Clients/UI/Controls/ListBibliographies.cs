using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Folder = Ixririo.EvleVo.Model.Folder;
using static EvleVo.KMS.Clients.UI.BuinessSpace;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The reference list of the main window (the rest of the class stands in
    /// ListBibliographies.Designer.cs): it lists the references of the folder selected in the
    /// tree and tells the application which of them are selected.
    /// </summary>
    public partial class ListBibliographies : UserControl
    {

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ResetHeader(false);
            EvleVoApplication.Application.DisplayAllBibliographies = delegate { return BibliographiesSouce; };
            EvleVoApplication.Application.CurrentNodeChange += Application_CurrentNodeChange;
            EvleVoApplication.Application.CurrentNodeChange += Application_MarkNodeChange;
            EvleVoApplication.Application.RefreshBibliographyChange += Application_RefreshBibliographyChange;
            virtualObjectListView1.SelectedIndexChanged += virtualObjectListView1_SelectedIndexChanged;
            RegisterRecycle();
        }

        /// <summary>A folder chosen in the tree lists its references, newest first; the library root lists all.</summary>
        private void Application_CurrentNodeChange(object sender, params object[] objs)
        {
            Folder folder = sender as Folder;
            // The references of the personal library (a folder or its root) may be edited.
            EvleVoApplication.Application.IsEditBibliography = folder != null;
            if (folder == null)
                return;
            Dictionary<PropertyInfo, System.Windows.Forms.SortOrder> order = new Dictionary<PropertyInfo, System.Windows.Forms.SortOrder>
            {
                { typeof(Bibliography).GetProperty("DateCreated"), System.Windows.Forms.SortOrder.Descending }
            };
            List<Bibliography> bibliographies = BLLBibliography.SearchBySortField(order, folder.FolderId) ?? new List<Bibliography>();
            // The rows come without their authors, keywords, tags, notes and attachments.
            BLLBibliography.LoadExtraDatas(bibliographies);
            SetDataSource(bibliographies);
            EvleVoApplication.Application.OnSelectedBibliographyChange(new List<Bibliography>());
        }

        private void Application_RefreshBibliographyChange(List<Bibliography> bibliographies, RefreshBibOperation operation, params object[] objs)
        {
            virtualObjectListView1.Invalidate();
        }

        private void virtualObjectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<Bibliography> selected = new List<Bibliography>();
            foreach (int index in virtualObjectListView1.SelectedIndices)
            {
                if (index >= 0 && index < BibliographiesSouce.Count)
                    selected.Add(BibliographiesSouce[index]);
            }
            EvleVoApplication.Application.OnSelectedBibliographyChange(selected);
        }
    }
}
