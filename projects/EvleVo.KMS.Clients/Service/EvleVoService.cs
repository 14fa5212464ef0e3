using System;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// The handler's result is the result of the remote call; with no handler registered the call
    /// gives false.
    /// </summary>
    public delegate bool CreateBibliographyHandler(string browserNameXVersion, string cookieValue, string url, string htmlString);

    /// <summary>
    /// The client's Remoting service (EvleVoService.rem on loopback) that the Word add-in and the
    /// browser extension call. Each call is handed to the handler the main window registered; a
    /// call with no handler gives the type's default.
    /// </summary>
    public class EvleVoService : MarshalByRefObject, IEvleVoService
    {
        /// <summary>
        /// Static, so whichever service instance Remoting serves a call on reaches the same
        /// handlers. Setting a field back to null makes later calls return the default again.
        /// </summary>
        public static GetStateListHandler OnGetStateList;
        public static GetMainfromHandler OnGetMainWindow;
        public static GetVersionHandler OnGetVersion;
        public static GetProductHandler OnGetProduct;
        public static CreateBibliographyHandler OnCreateBibliography;
        public static GetSourceFileBySaveTypeHandler OnGetSourceFileBySaveType;
        public static ImportBibliographiesHandler OnImportBibliographies;
        public static AutoImportBibliographiesHandler OnAutoImportBibliographies;
        public static GetBibliographyHandler OnGetBibliography;
        public static EditBibliographyHandler OnEditBibliography;
        public static GetSelectionBibliographiesHandler OnGetSelectionBibliograhies;
        public static InsertBibliographyHandler OnInsertBibliograhy;
        public static GetProperNounList OnGetProperNounList;
        public static GetJournalNameHandler OnGetJournalName;
        public static IsFindAbbrHandler OnIsFindAbbr;
        public static GetJournalNamesByIdHandler OnGetJournalNamesById;
        public static GetCountryEnNameHandler OnGetCountryEnName;
        public static GetCityEnNameHandler OnGetCityEnName;
        public static GetPublisherEnNameHandler OnGetPublisherEnName;
        public static GetGrantDrgreeUnitEnNameHandler OnGetGrantDrgreeUnitEnName;
        public static GetStyleHandler OnGetStyle;
        public static GetStyleByNameHandler OnGetStyleByName;
        public static GetProofReadSettingHandler OnGetProofSetting;
        public static ProofReadNumberHandler OnProofReadNumber;
        public static AddInNumberHandler OnAddInNumber;
        public static IsProofRead OnIsProofRead;
        public static BackgroundProofReadHandler OnBackgroundProofRead;
        public static ProofreadHandler OnProofread;
        public static IsShowInfor OnIsShowInformation;
        public static IsDownLoad OnIsDownLoad;
        public static ImportBibFileHandler OnImportBibFile;
        public static Action<string> OnActiveDocument;

        /// <summary>The service lives as long as the client.</summary>
        public override object InitializeLifetimeService()
        {
            // A null lease gives the object an unlimited lifetime, so Remoting never disconnects
            // it while the client runs.
            return null;
        }

        /// <summary>
        /// Always true: when the service cannot be reached, the caller's proxy throws instead of
        /// returning false.
        /// </summary>
        public bool TestConnection() { return true; }
        public string GetStateList() { return OnGetStateList == null ? string.Empty : OnGetStateList(); }
        /// <summary>
        /// With no handler the caller gets a zero handle.
        /// </summary>
        public WindowHandle GetMainWindowHandle() { return OnGetMainWindow == null ? IntPtr.Zero : OnGetMainWindow(); }
        public string GetVersion() { return OnGetVersion == null ? string.Empty : OnGetVersion(); }
        public string GetProduct() { return OnGetProduct == null ? string.Empty : OnGetProduct(); }
        /// <summary>
        /// &amp;&amp; skips the handler when none is registered, so the result is false instead of
        /// an exception.
        /// </summary>
        public bool CreateBibliography(string browserNameXVersion, string cookieValue, string url, string htmlString) { return OnCreateBibliography != null && OnCreateBibliography(browserNameXVersion, cookieValue, url, htmlString); }
        /// <summary>
        /// Gives true once a handler ran, whatever it did; false only when none is registered.
        /// </summary>
        public bool GetSourceFileBySaveType(string savePageInfo) { if (OnGetSourceFileBySaveType == null) return false; OnGetSourceFileBySaveType(savePageInfo); return true; }
        public void ImportBibFile(string filePath) { if (OnImportBibFile != null) OnImportBibFile(filePath); }
        public int ImportBibliographies(string bibliographies) { return OnImportBibliographies == null ? 0 : OnImportBibliographies(bibliographies); }
        public string AutoImportBibliographies(string bibliographies, string wordName) { return OnAutoImportBibliographies == null ? string.Empty : OnAutoImportBibliographies(bibliographies, wordName); }
        public string GetBibliography(Guid bibliographyId) { return OnGetBibliography == null ? string.Empty : OnGetBibliography(bibliographyId); }
        public string EditBibliographyByBibliographyId(Guid bibliographyId) { return OnEditBibliography == null ? string.Empty : OnEditBibliography(bibliographyId); }
        public string GetSelectedBibliographies() { return OnGetSelectionBibliograhies == null ? string.Empty : OnGetSelectionBibliograhies(); }
        public string GetProperNounList() { return OnGetProperNounList == null ? string.Empty : OnGetProperNounList(); }
        /// <summary>
        /// Unlike the text calls above, these lookups return the name they were given when no
        /// handler is registered, so callers still get usable text.
        /// </summary>
        public string GetJournalName(string journalName, JournalNameType type) { return OnGetJournalName == null ? journalName : OnGetJournalName(journalName, type); }
        public bool IsFindAbbr(string journalName, JournalNameType type) { return OnIsFindAbbr != null && OnIsFindAbbr(journalName, type); }
        public string GetCountryEnName(string countryName) { return OnGetCountryEnName == null ? countryName : OnGetCountryEnName(countryName); }
        public string GetCityEnName(string cityName) { return OnGetCityEnName == null ? cityName : OnGetCityEnName(cityName); }
        public string GetPublisherEnName(string publisherName) { return OnGetPublisherEnName == null ? publisherName : OnGetPublisherEnName(publisherName); }
        public string GetGrantDrgreeUnitEnName(string grantDrgreeUnitName) { return OnGetGrantDrgreeUnitEnName == null ? grantDrgreeUnitName : OnGetGrantDrgreeUnitEnName(grantDrgreeUnitName); }
        public string GetStyle(GetStyleMode mode) { return OnGetStyle == null ? string.Empty : OnGetStyle(mode); }
        public string GetStyleByName(string styleName) { return OnGetStyleByName == null ? string.Empty : OnGetStyleByName(styleName); }
        public string GetProofReadSetting() { return OnGetProofSetting == null ? string.Empty : OnGetProofSetting(); }
        public int ProofReadNumber() { return OnProofReadNumber == null ? 0 : OnProofReadNumber(); }
        public int AddInNumber() { return OnAddInNumber == null ? 0 : OnAddInNumber(); }
        public bool IsProofRead() { return OnIsProofRead != null && OnIsProofRead(); }
        public bool BackgroundProofRead() { return OnBackgroundProofRead != null && OnBackgroundProofRead(); }
        /// <summary>
        /// The arrays go to the handler as given and nothing comes back to the caller; with no
        /// handler the call does nothing.
        /// </summary>
        public void Proofread(string document, ProofreadMapping[] templetes, string[] argument, ProofreadMapping[] reports) { if (OnProofread != null) OnProofread(document, templetes, argument, reports); }
        public void IsShowInformaion(bool isShowInformation) { if (OnIsShowInformation != null) OnIsShowInformation(isShowInformation); }
        /// <summary>
        /// Answered by the OnIsDownLoad handler.
        /// </summary>
        public bool DownLoad() { return OnIsDownLoad != null && OnIsDownLoad(); }
        public void ActiveDocument(string documentStyles) { if (OnActiveDocument != null) OnActiveDocument(documentStyles); }
    }
}
