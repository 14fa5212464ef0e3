/*
 * Lists the references behind a mark node. When the current node changes, a tag sender gets its
 * references from BLLBibTag, and a TreeViewIndex sender gets the matching BLLBibliography query
 * for that view. The result has its extra data loaded, becomes the list's data source, and the
 * application's selection is reset to empty.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using BibTag = Ixririo.EvleVo.Model.BibTag;
using static EvleVo.KMS.Clients.UI.BuinessSpace;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The reference list's views of the marks: a tag, the untagged, the unread, the starred, the user's own, the lately read, the to-check, the noted and the deleted references.</summary>
    public partial class ListBibliographies
    {
        /// <summary>
        /// This handler shares CurrentNodeChange with Application_CurrentNodeChange, so both run
        /// for every node. A sender that is neither a tag nor one of these indexes leaves list
        /// null, and the list stays as it was.
        /// </summary>
        private void Application_MarkNodeChange(object sender, params object[] objs)
        {
            List<Bibliography> list = null;
            if (sender is BibTag)
                list = BLLBibTag.GetBibModelByTagId(((BibTag)sender).TagId);
            else if (sender is TreeViewIndex)
                switch ((TreeViewIndex)sender)
                {
                    case TreeViewIndex.NoTag: list = BLLBibliography.SearchBibliographiesByNoTag(UserContext.Current.UserId); break;
                    case TreeViewIndex.NoReadLiterature: list = BLLBibliography.SearchBibliographiesByNoRead(UserContext.Current.UserId); break;
                    case TreeViewIndex.GreatWorthBib: list = BLLBibliography.SearchBibliographiesByStar(UserContext.Current.UserId); break;
                    case TreeViewIndex.OwnerLiterature: list = BLLBibliography.GetBibliographiesByGreenOA(); break;
                    case TreeViewIndex.LatestRead: list = BLLBibliography.SearchBibliographiesByLatestRead(UserContext.Current.UserId); break;
                    case TreeViewIndex.AuditingLiterature: list = BLLBibliography.SearchBibliographiesByAuditing(UserContext.Current.UserId); break;
                    case TreeViewIndex.NoteLiterature: list = BLLBibliography.SearchBibliographiesByNote(UserContext.Current.UserId); break;
                    case TreeViewIndex.Recycle: list = BLLBibliography.GetBibliographiesByDelete(); break;
                }
            if (list == null)
                return;
            BLLBibliography.LoadExtraDatas(list);
            SetDataSource(list);
            // The previous selection is cleared because its rows may not be in the new list.
            EvleVoApplication.Application.OnSelectedBibliographyChange(new List<Bibliography>());
        }
    }
}
