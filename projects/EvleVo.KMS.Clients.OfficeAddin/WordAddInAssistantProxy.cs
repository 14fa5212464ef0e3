/*
 * Implements IWordAddInAssistant by forwarding each call, with the same arguments, to the
 * assistant given to the constructor and returning its result unchanged. It adds no behaviour of
 * its own.
 */
using System;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WordAddInAssistantProxy : IWordAddInAssistant
    {
        /// <summary>
        /// The wrapped target. It is set once in the constructor and never replaced, so a null
        /// passed there makes every call throw NullReferenceException.
        /// </summary>
        IWordAddInAssistant wordAssistant;

        public WordAddInAssistantProxy(IWordAddInAssistant wordAssistant)
        {
            this.wordAssistant = wordAssistant;            
        }
        public void Connection(object Application)
        {
            // The Application object is passed through as received; the proxy does not inspect it.
            wordAssistant.Connection(Application);
        }
        public void GoToEvleVo()
        {
            wordAssistant.GoToEvleVo();
        }
        public void InsertBibilography()
        {
            wordAssistant.InsertBibilography();
        }
        public void EditBibilography()
        {
            wordAssistant.EditBibilography();
        }
        public void ClearFieldCode()
        {
            wordAssistant.ClearFieldCode();
        }
        public void InDBSearch()
        {
            wordAssistant.InDBSearch();
        }
        public void FormatBibilography()
        {
            wordAssistant.FormatBibilography();
        }
        public void ReferenceFormatBibilography()
        {
            wordAssistant.ReferenceFormatBibilography();
        }
        public void NoFormat()
        {
            wordAssistant.NoFormat();
        }
        public void ImportToDB()
        {
            wordAssistant.ImportToDB();
        }
        public void IndexBibilography()
        {
            wordAssistant.IndexBibilography();
        }
        public void SearchBibilography()
        {
            wordAssistant.SearchBibilography();
        }
        public void SearchForPre()
        {
            wordAssistant.SearchForPre();
        }
        public void SearchForNext()
        {
            wordAssistant.SearchForNext();
        }
        public void ProofJusttime()
        {
            wordAssistant.ProofJusttime();
        }
        public void ProofBackground()
        {
            wordAssistant.ProofBackground();
        }
        public void StartUp(object application)
        {
            wordAssistant.StartUp(application);
        }
        public void ChangeCurrentStyle()
        {
            wordAssistant.ChangeCurrentStyle();
        }
        public string GetCurrtenStyle()
        {
            // Returns whatever the wrapped assistant reports, with no caching.
            return wordAssistant.GetCurrtenStyle();
        }
        public void SubscibeChangeStyleEvent(Action e)
        {
            // The action is handed straight to the wrapped assistant, so subscribing through the
            // proxy registers it there.
            wordAssistant.SubscibeChangeStyleEvent(e);
        }
    }
}
