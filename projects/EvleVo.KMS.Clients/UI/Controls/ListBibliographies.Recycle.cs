using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using static EvleVo.KMS.Clients.UI.BuinessSpace;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The recycle bin commands of the folder tree, registered by the reference list: they act on the deleted references it lists or has selected.</summary>
    public partial class ListBibliographies
    {
        private void RegisterRecycle()
        {
            Tree.RevertAll = delegate { Recycle(BibliographiesSouce, false); };
            Tree.RevertSelect = delegate { Recycle(EvleVoApplication.Application.SelectedBibliographies, false); };
            Tree.DeleteAll = delegate { Recycle(BibliographiesSouce, true); };
            Tree.DeleteSelect = delegate { Recycle(EvleVoApplication.Application.SelectedBibliographies, true); };
        }

        /// <summary>Puts the references back into the library or deletes them for good, then lists the recycle bin again.</summary>
        private void Recycle(List<Bibliography> bibliographies, bool delete)
        {
            foreach (Bibliography bibliography in new List<Bibliography>(bibliographies))
            {
                if (bibliography.Deleted != ItemDeleted.Deleted)
                    continue;
                if (delete)
                    BLLBibliography.Delete(bibliography, true);
                else
                    BLLBibliography.RevertToFolder(bibliography, Guid.Empty);
            }
            Application_MarkNodeChange(TreeViewIndex.Recycle);
        }
    }
}
