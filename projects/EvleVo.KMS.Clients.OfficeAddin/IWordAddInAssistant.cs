/*
 * Declares the callback delegates and the command surface of the Word add-in: attaching to the
 * host application, bibliography commands, style switching and a style-change subscription.
 */
using Microsoft.Office.Interop.Word;
using System;
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// The field is passed by ref, so an implementation can replace the caller's reference as well
    /// as return its verdict.
    /// </summary>
    internal delegate bool ValidateNFField(ref Microsoft.Office.Interop.Word.Field fd_Field);

    internal delegate bool WpsValidateNFField(ref Word.Field fd_Field);

    internal delegate void IndexToRefList(Guid guid_BibId);

    public interface IWordAddInAssistant
    {
        /// <summary>
        /// The host application arrives as an untyped object, so an implementation must cast it to
        /// the interop type it works with.
        /// </summary>
        void Connection(object Application);

        void StartUp(object application);

        void GoToEvleVo();

        void InsertBibilography();

        void EditBibilography();

        void ClearFieldCode();

        void InDBSearch();

        void FormatBibilography();

        void ReferenceFormatBibilography();

        void NoFormat();

        void ImportToDB();

        void IndexBibilography();

        void SearchBibilography();

        void SearchForPre();

        void SearchForNext();

        void ProofJusttime();
        void ProofBackground();

        void ChangeCurrentStyle();

        String GetCurrtenStyle();

        void SubscibeChangeStyleEvent(Action e);
    }
}
