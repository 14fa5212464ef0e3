/*
 * Connects the Word add-in's requests, which arrive through EvleVoService, to this window.
 * ServiceDelegateRegister hands each handler to the service, wires the proofreading, auto-update
 * and full-text search jobs to the window's notices, and then starts the proofreading job.
 * Handlers pass objects as strings through EvleVoConvert and read or write through the BLL
 * classes. Work that touches the window, such as dialogs and the list refresh, goes through
 * Invoke: it runs on the window's thread while the calling thread waits. StateList is shared
 * state: it holds Running from registration on, plus a Dialog entry while an add-in dialog is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Business;
using System.IO;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Folder = Ixririo.EvleVo.Model.Folder;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using ProofRead = EvleVo.KMS.Clients.Model.ProofRead;
using Synchronization = EvleVo.KMS.Clients.Business.Synchronization;
using ReadState = EvleVo.KMS.Clients.Model.ReadState;


namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// What the Word add-in asks of the window over the client service (EvleVoService): the
    /// selected references, styles, name lists, editing and saving references, proofreading.
    /// The proofread entry and run state came from the older MainForm (MainForm.Proofread.cs).
    /// </summary>
    public partial class MainForm_New : Form
    {
        /// <summary>
        /// Static, so every window instance adds to one list. EditBibliography and GetStyle add
        /// Dialog before their dialog and then remove one Dialog entry, so nested dialogs leave the
        /// count balanced.
        /// </summary>
        public static List<EvleVoRunstate> StateList = new List<EvleVoRunstate>();

        /// <summary>Hands the window's methods to the client service and the background jobs that call back into it.</summary>
        private void ServiceDelegateRegister()
        {
            // The first entry of the state list tells the add-in the window is up.
            StateList.Add(EvleVoRunstate.Running);
            // Until these assignments run, the service has no handler to call. OnGetStateList gets
            // the list already serialized by GetStateListService, not the array itself.
            EvleVoService.OnGetStateList = new GetStateListHandler(GetStateListService);
            EvleVoService.OnGetSelectionBibliograhies = new GetSelectionBibliographiesHandler(GetSelectedBibliographies);   //查寻插入书目
            EvleVoService.OnImportBibliographies = new ImportBibliographiesHandler(ImportBibliographies);  //插入文件书目
            EvleVoService.OnAutoImportBibliographies = new AutoImportBibliographiesHandler(AutoImportBibliographies);
            EvleVoService.OnEditBibliography = new EditBibliographyHandler(EditBibliography);    //编辑插入书目信息
            EvleVoService.OnGetStyle = new GetStyleHandler(GetStyle);
            EvleVoService.OnGetJournalName = new GetJournalNameHandler(GetJournalName);
            EvleVoService.OnIsFindAbbr = new IsFindAbbrHandler(IsFindAbbr);
            EvleVoService.OnGetCountryEnName = new GetCountryEnNameHandler(GetCountryEnName);
            EvleVoService.OnGetCityEnName = new GetCityEnNameHandler(GetCityEnName);
            EvleVoService.OnGetPublisherEnName = new GetPublisherEnNameHandler(GetPublisherEnName);
            EvleVoService.OnGetGrantDrgreeUnitEnName = new GetGrantDrgreeUnitEnNameHandler(GetGrantDrgreeUnitEnName);
            EvleVoService.OnGetBibliography = new GetBibliographyHandler(GetBibliography);
            EvleVoService.OnGetStyleByName = new GetStyleByNameHandler(GetStyleByName);
            EvleVoService.OnGetProperNounList = new GetProperNounList(GetProperNounList);
            EvleVoService.OnProofReadNumber = new ProofReadNumberHandler(ProofReadNumber);
            EvleVoService.OnGetProofSetting = new GetProofReadSettingHandler(GetProofReadSetting);
            EvleVoService.OnAddInNumber = new AddInNumberHandler(AddInNumber);
            EvleVoService.OnProofread = new ProofreadHandler(Proofread); //校对
            // OnBackgroundProofRead and OnIsProofRead both answer with the same IsProofRead
            // method.
            EvleVoService.OnBackgroundProofRead = new BackgroundProofReadHandler(IsProofRead);
            EvleVoService.OnIsDownLoad = new IsDownLoad(IsAutoBibliography);
            EvleVoService.OnIsShowInformation = new IsShowInfor(IsShowInformation);
            EvleVoService.OnIsProofRead = new IsProofRead(IsProofRead);
            EvleVoService.OnActiveDocument = ActiveDocument;

            //检测文献自动更新
            BackgroundProofRead.OnCheckHost = new CheckHostHandler(CheckWebURL);
            // The lambda only forwards the call, so the notice runs on whatever thread the job
            // calls it from, and ShowNotifyProofRead then holds that thread for three seconds.
            BackgroundProofRead.ShowNotify = delegate(string title, string text) { ShowNotifyProofRead(title, text); };
            SiteSearch.OnGetInnerHtml += new GetInnerHtmlHanlder(SiteSearch_OnGetInnerHtml);
            // The three login outcomes all reach OnlineDatabaseLoginFailure, told apart by a code:
            // 1 for failure, 2 for validate, 3 for a validation error.
            BibliographyAutoUpdateProcess.LoginFailure = delegate(object sender, LoginEventArgs e) { OnlineDatabaseLoginFailure(sender, e, 1); };
            BibliographyAutoUpdateProcess.LoginValidate = delegate(object sender, LoginEventArgs e) { OnlineDatabaseLoginFailure(sender, e, 2); };
            BibliographyAutoUpdateProcess.LoginValidateError = delegate(object sender, LoginEventArgs e) { OnlineDatabaseLoginFailure(sender, e, 3); };
            // Full-text search reuses the same three delegates, so both jobs report logins the
            // same way.
            FullTextSearch.LoginFailure = BibliographyAutoUpdateProcess.LoginFailure;
            FullTextSearch.LoginValidate = BibliographyAutoUpdateProcess.LoginValidate;
            FullTextSearch.LoginValidateError = BibliographyAutoUpdateProcess.LoginValidateError;
            // This call comes last, after OnCheckHost and ShowNotify are set, so both callbacks
            // are in place when the job starts.
            BackgroundProofRead.BackgroundProofReadStart();
        }

        /// <summary>
        /// Files a proofreading job for the document. Each id_templete entry is deserialized into
        /// EditorGroups and each report kept as text, both keyed by Id, and ProofReadBLL stores a
        /// new record marked Doing and unread.
        /// </summary>
        public void Proofread(string document, ProofreadMapping[] id_templete, string[] argument, ProofreadMapping[] reports)
        {
            // An empty or null path files nothing and returns quietly.
            if (string.IsNullOrEmpty(document))
            {
                return;
            }
            // Both arrays must be non-null, because foreach over null throws. An Id repeated in
            // either array makes Dictionary.Add throw before CreateProofRead is reached.
            Dictionary<Guid, Ixririo.EvleVo.Model.RefStyle.EditorGroups> groups = new Dictionary<Guid, Ixririo.EvleVo.Model.RefStyle.EditorGroups>();
            foreach (var item in id_templete)
            {
                // A template that does not convert yields null through as, and that null is stored
                // under its Id.
                Ixririo.EvleVo.Model.RefStyle.EditorGroups temp = EvleVoConvert.ConvertToObject(item.Templete, typeof(Ixririo.EvleVo.Model.RefStyle.EditorGroups)) as Ixririo.EvleVo.Model.RefStyle.EditorGroups;
                groups.Add(item.Id, temp);
            }
            Dictionary<Guid, string> reportList = new Dictionary<Guid, string>();
            foreach (var item in reports)
            {
                reportList.Add(item.Id, item.Templete);
            }
            // Only the first argument is used, as the offhand report; a null or empty array gives
            // an empty report.
            string audualReport = argument == null || argument.Length <= 0 ? string.Empty : argument[0];
            EvleVo.KMS.Clients.Model.ProofRead proofRead = new EvleVo.KMS.Clients.Model.ProofRead()
            {
                ProofReadId = Guid.NewGuid(),
                FilePath = document,
                OffhandReport = audualReport,
                ProofReadState = ProofReadState.Doing,
                ReadState = ReadState.Notread,
                SubmitDate = DateTime.Now,
                FileName = this.GetFileName(document)
            };
            ProofReadBLL proofReadBLL = new ProofReadBLL();
            proofReadBLL.CreateProofRead(proofRead, groups, reportList);
        }

        public EvleVoRunstate[] GetStateList()
        {
            return StateList.ToArray();
        }

        /// <summary>
        /// Gives the file name without its extension, e.g. C:\docs\paper.docx gives paper. If
        /// FileInfo rejects the path, the catch gives an empty string.
        /// </summary>
        public string GetFileName(string filePath)
        {
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                return fi.Name.Replace(fi.Extension, "");
            }
            catch { return string.Empty; }
        }

        public bool IsAutoBibliography()
        {
            return Synchronization.Download;
        }

        public void IsShowInformation(bool isShowInformation)
        {
            Synchronization.IsShowInformation = isShowInformation;
        }

        /// <summary>
        /// Proofreading is a right of the licensed editions; the licence server grants none here
        /// (Popedom has no proofreading right to read).
        /// </summary>
        public bool IsProofRead()
        {
            return Popedom.UrlValidate;
        }

        public void ActiveDocument(string documents)
        {
        }

        #region 客户端服务

        /// <summary>
        /// The add-in gets a serialized snapshot; later changes to StateList do not alter a string
        /// already returned.
        /// </summary>
        private string GetStateListService()
        {
            return EvleVoConvert.ConvertObject(GetStateList(), typeof(EvleVoRunstate[]));
        }

        /// <summary>The references selected in the list, with their authors and keywords.</summary>
        private string GetSelectedBibliographies()
        {
            // With nothing selected, the result is an empty string rather than a serialized empty
            // array.
            List<Bibliography> selected = EvleVoApplication.Application.SelectedBibliographies;
            if (selected == null || selected.Count == 0)
            {
                return string.Empty;
            }
            List<Bibliography> bibliographies = new List<Bibliography>();
            foreach (Bibliography bibliography in selected)
            {
                // Each reference is read again from the store with details. The selected object is
                // used when the store has no such id.
                bibliographies.Add(BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliography.BibliographyId, true) ?? bibliography);
            }
            return EvleVoConvert.ConvertObject(bibliographies.ToArray(), typeof(Bibliography[]));
        }

        private string GetBibliography(Guid bibliographyId)
        {
            return EvleVoConvert.ConvertObject(BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliographyId, true), typeof(Bibliography));
        }

        /// <summary>
        /// Saves the document's citations into the library (into the folder chosen in the tree):
        /// those the library lacks are created. Gives how many are in the library now.
        /// </summary>
        private int ImportBibliographies(string bibliographies)
        {
            // -1 means the text did not convert. 0 means it converted but none of the references
            // ended up in the library.
            Bibliography[] list = EvleVoConvert.ConvertToObject(bibliographies, typeof(Bibliography[])) as Bibliography[];
            if (list == null)
            {
                return -1;
            }
            // If the tree's current node is not a folder, a new empty Folder object is passed on
            // to Create.
            Folder folder = EvleVoApplication.Application.SelectedCurrentNode as Folder ?? new Folder();
            return SaveBibliographies(list, folder).Count;
        }

        /// <summary>The proofreading edition keeps a document's citations in a folder named after the document.</summary>
        private string AutoImportBibliographies(string bibliographies, string document)
        {
            Bibliography[] list = EvleVoConvert.ConvertToObject(bibliographies, typeof(Bibliography[])) as Bibliography[];
            if (list == null)
            {
                return string.Empty;
            }
            // Only top-level folders (children of Guid.Empty) are searched, for an exact match
            // with the document name; the first match wins.
            Folder folder = BuinessSpace.BLLFolder.GetChildren(Guid.Empty).FirstOrDefault(f => f.Name == document);
            if (folder == null)
            {
                folder = new Folder { FolderId = Guid.NewGuid(), Name = document };
                // The new folder goes at the end of the top level: its position is the count of
                // existing top-level folders, e.g. 4 folders give position 4.
                BuinessSpace.BLLFolder.CreatFolder(folder, BuinessSpace.BLLFolder.GetChildren(Guid.Empty).Count, null);
            }
            // Gives back the saved references serialized, not a count; the result is empty only
            // when the input did not convert.
            return EvleVoConvert.ConvertObject(SaveBibliographies(list, folder).ToArray(), typeof(Bibliography[]));
        }

        /// <summary>
        /// A reference already stored is kept as it is and still counted. A missing one is created
        /// in the folder and read back. Only references found after this step go into the result.
        /// </summary>
        private List<Bibliography> SaveBibliographies(Bibliography[] list, Folder folder)
        {
            List<Bibliography> saved = new List<Bibliography>();
            foreach (Bibliography bibliography in list)
            {
                Bibliography stored = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliography.BibliographyId);
                if (stored == null)
                {
                    BuinessSpace.BLLBibliography.Create(bibliography, folder);
                    stored = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliography.BibliographyId);
                }
                if (stored != null)
                {
                    // The incoming object goes into the result, not the stored copy.
                    saved.Add(bibliography);
                }
            }
            // Invoke runs the refresh on the window's thread and blocks until it ends, so the list
            // is updated before the add-in gets its answer. The refresh runs even when saved is
            // empty.
            Invoke(new MethodInvoker(delegate
            {
                EvleVoApplication.Application.OnRefreshBibliographyChange(saved, RefreshBibOperation.Create);
            }));
            return saved;
        }

        /// <summary>Opens the reference for editing and hands back what was saved.</summary>
        private string EditBibliography(Guid bibliographyId)
        {
            Bibliography bibliography = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliographyId, true);
            if (bibliography == null)
            {
                return string.Empty;
            }
            StateList.Add(EvleVoRunstate.Dialog);
            try
            {
                // ShowDialog runs on the window's thread and Invoke waits for the dialog to close,
                // so the read below sees what was saved.
                Invoke(new MethodInvoker(delegate { new BibliographyEditDialog(bibliography).ShowDialog(this); }));
            }
            finally
            {
                // The finally removes the entry even if the dialog throws, so a failed edit does
                // not leave Dialog in the list.
                StateList.Remove(EvleVoRunstate.Dialog);
            }
            return GetBibliography(bibliographyId);
        }

        /// <summary>The default style, or (Selected) the one the user picks in the style manager.</summary>
        private string GetStyle(GetStyleMode mode)
        {
            // The default style answers Default mode and is also the style the manager opens with
            // in Selected mode.
            string styleName = Setting.DefaultStyle;
            if (mode == GetStyleMode.Selected)
            {
                StyleManager manager = null;
                DialogResult result = DialogResult.Cancel;
                StateList.Add(EvleVoRunstate.Dialog);
                try
                {
                    Invoke(new MethodInvoker(delegate
                    {
                        // manager and result are captured variables set inside the delegate;
                        // because Invoke waits, both hold their values once it returns.
                        manager = new StyleManager(DisplayFormat.Selected, styleName);
                        result = manager.ShowDialog(this);
                    }));
                }
                finally
                {
                    StateList.Remove(EvleVoRunstate.Dialog);
                }
                // Cancel, or OK with no style chosen, gives an empty string, not the default
                // style.
                if (result != DialogResult.OK || manager.SelectedStyle == null)
                {
                    return string.Empty;
                }
                styleName = manager.SelectedStyle.Name;
            }
            return GetStyleByName(styleName);
        }

        private string GetStyleByName(string styleName)
        {
            // A null or empty name gives a null Journal without deserializing any style, and that
            // null is what gets serialized.
            Journal journal = string.IsNullOrEmpty(styleName) ? null : new StyleSerializationBLL().StyleDeserialization(styleName);
            return EvleVoConvert.ConvertObject(journal, typeof(Journal));
        }

        private string GetProofReadSetting()
        {
            return EvleVoConvert.ConvertObject(new ProofReadStyleSerializationBLL().ProofReadSettingDeserialization(), typeof(ProofReadStyleSetting));
        }

        private string GetProperNounList()
        {
            return EvleVoConvert.ConvertObject(new ProperNounBLL().GetAllProperNounItems().ToArray(), typeof(ProperNoun[]));
        }

        /// <summary>The journal's name in the form asked for; the name itself when the dictionary lacks it.</summary>
        private string GetJournalName(string journalName, JournalNameType type)
        {
            // Example: if the dictionary has the journal but its ISO4 form is empty, ISO4Name
            // gives back the name passed in, and IsFindAbbr gives false.
            string name = JournalNameOf(journalName, type);
            return string.IsNullOrEmpty(name) ? journalName : name;
        }

        private bool IsFindAbbr(string journalName, JournalNameType type)
        {
            return !string.IsNullOrEmpty(JournalNameOf(journalName, type));
        }

        private static string JournalNameOf(string journalName, JournalNameType type)
        {
            // The lookup is by full name only, so an abbreviated name passed in finds nothing and
            // gives null.
            JournalName journal = new JournalNameBLL().GetJournalNameByFullName(journalName);
            if (journal == null)
            {
                return null;
            }
            switch (type)
            {
                case JournalNameType.ForeignName: return journal.ForeignName;
                case JournalNameType.APAName: return journal.APAName;
                case JournalNameType.ISO4Name: return journal.ISO4Name;
                case JournalNameType.SCIName: return journal.SCIName;
                case JournalNameType.PubMedName: return journal.PubMedName;
                default: return journal.FullName;
            }
        }

        private string GetCountryEnName(string countryName)
        {
            // Returns the first item whose name equals the argument exactly; no match serializes
            // null. The city, publisher and GrantDrgreeUnit lookups below work the same way.
            return EvleVoConvert.ConvertObject(new CountryBLL().GetAllCountryItems().FirstOrDefault(c => c.CountryName == countryName), typeof(Country));
        }

        private string GetCityEnName(string cityName)
        {
            return EvleVoConvert.ConvertObject(new CityBLL().GetAllCityItems().FirstOrDefault(c => c.CityName == cityName), typeof(City));
        }

        private string GetPublisherEnName(string publisherName)
        {
            return EvleVoConvert.ConvertObject(new PublisherBLL().GetAllPublisherItems().FirstOrDefault(p => p.PublisherName == publisherName), typeof(Publisher));
        }

        private string GetGrantDrgreeUnitEnName(string grantDrgreeUnitName)
        {
            return EvleVoConvert.ConvertObject(new GrantDrgreeUnitBLL().GetAllGrantDrgreeUnitItems().FirstOrDefault(g => g.GrantDrgreeUnitName == grantDrgreeUnitName), typeof(GrantDrgreeUnit));
        }

        /// <summary>How many proofreading notes the edition shows (-1: no limit; the licences carry none).</summary>
        private int ProofReadNumber()
        {
            return -1;
        }

        /// <summary>How many references the edition lets the add-in insert (-1: no limit; the licences carry none).</summary>
        private int AddInNumber()
        {
            return -1;
        }

        /// <summary>
        /// Whether the address answers: up to retryCount requests, each given timeout
        /// milliseconds, tryTimeout milliseconds apart.
        /// </summary>
        private CheckUrlMode CheckWebURL(string url, int retryCount, int timeout, int tryTimeout)
        {
            // A retryCount of zero or less gives Error without any request. Example: 3 tries, a
            // 5000 ms timeout and a 1000 ms pause take up to 18000 ms when all fail, because the
            // pause follows every failure, including the last.
            for (int i = 0; i < retryCount; i++)
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Timeout = timeout;
                    // Any response counts as success and is closed at once. GetResponse throws
                    // WebException for error statuses and timeouts, and that counts as a failed
                    // try.
                    using (request.GetResponse())
                    {
                        return CheckUrlMode.Success;
                    }
                }
                catch (Exception)
                {
                    Thread.Sleep(tryTimeout);
                }
            }
            return CheckUrlMode.Error;
        }

        /// <summary>
        /// 显示校对提示气泡
        /// </summary>
        private void ShowNotifyProofRead(string title, string text)
        {
            notifyIcon.Visible = true;
            // 20000 ms is the display time asked of the balloon; Windows may show it for a
            // different time.
            notifyIcon.ShowBalloonTip(20000, title, text, ToolTipIcon.Info);
            // The Tag marks this balloon as a proofreading notice, while Text shows the message as
            // the tray tooltip when it fits.
            notifyIcon.Tag = "ShowNotifyProofRead";
            try
            {
                // NotifyIcon.Text throws ArgumentException when the text is too long for the
                // tooltip; the catch then keeps the previous tooltip text.
                notifyIcon.Text = text;
            }
            catch (ArgumentException)
            {
            }
            // Holds the calling thread for three seconds, so notices sent one after another from
            // the same thread arrive at least that far apart.
            Thread.Sleep(3000);
        }

        /// <summary>
        /// The page's text for the online search (SiteSearch), read in the encoding the page
        /// names (UTF-8 otherwise).
        /// </summary>
        private string SiteSearch_OnGetInnerHtml(string url)
        {
            using (WebClient client = new WebClient())
            {
                // DownloadData throws WebException when the download fails; nothing here catches
                // it, so the caller gets it.
                byte[] data = client.DownloadData(url);
                // A missing Content-Type header becomes an empty string, so no charset is found
                // and UTF-8 stays.
                string contentType = client.ResponseHeaders[HttpResponseHeader.ContentType] ?? string.Empty;
                int charset = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                if (charset >= 0)
                {
                    // Takes everything after charset=, e.g. text/html; charset=gb2312 gives
                    // gb2312. An unknown name, or one followed by more parameters, makes
                    // GetEncoding throw, and UTF-8 stays.
                    try { encoding = System.Text.Encoding.GetEncoding(contentType.Substring(charset + 8).Trim()); }
                    catch (ArgumentException) { }
                }
                return encoding.GetString(data);
            }
        }

        #endregion
    }
}
