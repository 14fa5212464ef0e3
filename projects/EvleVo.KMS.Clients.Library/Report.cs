/*
 * Builds short user-facing notes about a bibliography field, named by the display name for the
 * entry's type in the editor group's context. Both methods return an empty string when the lookup
 * throws or gives no name. MissFieldReport also returns an empty string unless the group is marked
 * necessary.
 */
using System;

using EvleVo.KMS.Clients.Model;

using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 报表
    /// </summary>
    public class Report
    {
        /// <summary>
        /// 缺失字段提示
        /// </summary>
        /// <param name="bib">文章</param>
        /// <param name="editorGroup">编辑组</param>
        /// <returns>缺失字段提示</returns>
        public static string PromptFieldReport(EvleVo.KMS.Clients.Model.Bibliography bib, EditorGroup editorGroup)
        {
            string reults = string.Empty;

            string fieldName = string.Empty;
            try
            {
                // Any exception from the lookup is swallowed. fieldName then stays empty, and the
                // check below turns that into an empty result.
                fieldName = BibliographyFieldTools.GetDisplayName(bib.Type, editorGroup.Context);
            }
            catch { ;}

            // The message names the field and ends with a full-width semicolon.
            if (!string.IsNullOrEmpty(fieldName))
                reults = string.Format("原题录无{0}，已自动补充；", fieldName);

            return reults;
        }

        /// <summary>
        /// 文章缺失字段提示
        /// </summary>
        /// <param name="bib">文章</param>
        /// <param name="editorGroup">编辑组</param>
        /// <returns>缺失字段提示</returns>
        public static string MissFieldReport(EvleVo.KMS.Clients.Model.Bibliography bib, EditorGroup editorGroup)
        {
            string results = string.Empty;

            // For a group that is not marked necessary, no lookup is made and the empty string is
            // returned.
            if (editorGroup.IsNecessary)
            {
                string fieldName = string.Empty;
                try
                {
                    fieldName = BibliographyFieldTools.GetDisplayName(bib.Type, editorGroup.Context);
                }
                catch { ;}

                if (!string.IsNullOrEmpty(fieldName))
                    results = string.Format("未发现{0}；", fieldName);

                return results;
            }

            return results;
        }
    }
}
