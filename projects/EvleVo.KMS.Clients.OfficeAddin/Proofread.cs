/*
 * Builds a proofreading report for the current document and stores it in a document field.
 * MakeProofread loads the document's style name, the proofreading setting and the journal style
 * that setting names. It then points the static ReferenceListGenerator.VirtualCache at the
 * document's citation records and runs RTFBuilder over the unique bibliographies, which fills the
 * report text through a ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;
using Microsoft.Office.Interop.Word;
using System.Linq;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class Proofread
    {
        /// <summary>
        /// Own connection, used for the style lookups; the proofreading setting comes from the
        /// shared ButtonEventController connection instead.
        /// </summary>
        private RemotingClient Connection = new RemotingClient();

        /// <summary>
        /// Builds the proofreading report with the proofread setting's style, or the server default
        /// if that style is not found. Non-empty report text is written to the "ADDIN
        /// EvleVo.Proofread" field.
        /// </summary>
        public void MakeProofread()
        {
            ProofReadStyleSetting styleSetting = null;
            Journal usedJournalStyle = null;

            string usedStyleName = string.Empty;
            try
            {
                WordStyle WS = new WordStyle();
                usedStyleName = WS.UsingStyleName;
                styleSetting = ButtonEventController.Connection.GetProofReadSetting();

                usedJournalStyle = Connection.GetStyleByName(styleSetting.UseStyle);
                if (usedJournalStyle == null)
                {
                    usedJournalStyle = Connection.GetStyle(GetStyleMode.Default);
                }
            }
            catch (Exception ex)
            {
                // A failure in any lookup is shown and the method carries on; values not reached
                // by then stay null or empty and are still passed to RTFBuilder.
                MessageBox.Show(Globals.ActiveWindow, string.Format("应用样式出错，详细信息。\n {0}", ex.Message), "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            #region 调用本地客户端校对报告的方式

            ProofreadSetting setting = new ProofreadSetting();
            string checkString = string.Empty;
            ReferenceListGenerator referenceListGenerator = new ReferenceListGenerator();

            // VirtualCache is static and is set to this document's records before the report is
            // built.
            ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];

            // Each work is passed once even if it is cited many times.
            List<Bibliography> lstSource = Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].GetUniqueBibliographies();
            referenceListGenerator.RTFBuilder(lstSource.ToArray<Bibliography>(), usedJournalStyle, styleSetting, false, true, ref checkString, usedStyleName, null, false);


            // An empty report leaves the proofreading field untouched.
            if (!string.IsNullOrEmpty(checkString))
            {
                FieldProcessor wfProc = new FieldProcessor();
                wfProc.SetTextToNFRefField(checkString, "ADDIN EvleVo.Proofread");
            }
            #endregion
        }
    }
}
