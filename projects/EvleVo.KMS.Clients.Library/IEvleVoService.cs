using System;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// What the client serves to its helper programs (browser extension, import handler, Word
    /// add-in) over loopback Remoting at ClientService.ServiceUrl. Objects travel as XML strings
    /// made by EvleVoConvert.
    /// </summary>
    public interface IEvleVoService
    {
        bool TestConnection();

        /// <summary>EvleVoRunstate[] as XML.</summary>
        string GetStateList();

        WindowHandle GetMainWindowHandle();

        string GetVersion();

        string GetProduct();

        bool CreateBibliography(string browserNameXVersion, string cookieValue, string url, string htmlString);

        /// <summary>A base64 BinaryFormatter SavePageInfo.</summary>
        bool GetSourceFileBySaveType(string savePageInfo);

        void ImportBibFile(string filePath);

        /// <summary>Takes Bibliography[] as XML.</summary>
        int ImportBibliographies(string bibliographies);

        /// <summary>Takes and returns Bibliography[] as XML.</summary>
        string AutoImportBibliographies(string bibliographies, string wordName);

        string GetBibliography(Guid bibliographyId);

        string EditBibliographyByBibliographyId(Guid bibliographyId);

        string GetSelectedBibliographies();

        string GetProperNounList();

        string GetJournalName(string journalName, JournalNameType type);

        bool IsFindAbbr(string journalName, JournalNameType type);

        string GetCountryEnName(string countryName);

        string GetCityEnName(string cityName);

        string GetPublisherEnName(string publisherName);

        string GetGrantDrgreeUnitEnName(string grantDrgreeUnitName);

        string GetStyle(GetStyleMode mode);

        string GetStyleByName(string styleName);

        string GetProofReadSetting();

        int ProofReadNumber();

        int AddInNumber();

        bool IsProofRead();

        bool BackgroundProofRead();

        void Proofread(string document, ProofreadMapping[] templetes, string[] argument, ProofreadMapping[] reports);

        void IsShowInformaion(bool isShowInformation);

        bool DownLoad();

        /// <summary>Takes List&lt;DocumentStyle&gt; as XML.</summary>
        void ActiveDocument(string documentStyles);
    }

    /// <summary>
    /// A window handle as it travels over Remoting (Mono's SOAP formatter can't carry an IntPtr);
    /// it converts to and from IntPtr.
    /// </summary>
    [Serializable]
    public struct WindowHandle
    {
        public long Value;

        public static implicit operator IntPtr(WindowHandle handle)
        {
            return new IntPtr(handle.Value);
        }

        public static implicit operator WindowHandle(IntPtr handle)
        {
            return new WindowHandle { Value = handle.ToInt64() };
        }
    }
}
