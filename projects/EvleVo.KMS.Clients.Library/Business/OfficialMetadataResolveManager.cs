/*
 * Looks up a reference by title through resolver plug-ins loaded from assembly bytes. It returns
 * either the first matching official record or the first full-text file it can download. Both
 * public methods pick their resolvers the same way and call Find on each in order. Find loads and
 * initialises the plug-in, signs in through Login, searches, and adds one visit entry per resolver
 * to the shared datas list. Login raises the static handlers when an account is refused or a
 * validation code is needed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using EvleVo.KMS.Clients.Delegates;
using EvleVo.KMS.Clients.Model;
using EvleVo.Proofread.Server.Common.Interface;
using EvleVo.Proofread.Server.Common.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using SearchResult = EvleVo.Proofread.Server.Common.Model.SearchResult;
using SearchResults = EvleVo.Proofread.Server.Common.Model.SearchResults;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its callers (BibliographyAutoUpdateProcess, FullTextSearch): asks
    // the resolver plug-ins (the model's IDatabaseProcess* interfaces) for the official record or the full text of
    // a reference, found by its title, signing in where the resolver needs it.
    public class OfficialMetadataResolveManager
    {
        /// <summary>Raised (sender: the resolver) when the stored account is refused.</summary>
        public static LoginFailureItemHandler LoginFailure;

        /// <summary>Raised (sender: the resolver) when the site asks for a validation code.</summary>
        public static LoginValidateItemHandler LoginValidate;

        /// <summary>Raised (sender: the resolver) when the login with a validation code did not succeed.</summary>
        public static LoginValidateItemHandler LoginValidateError;

        /// <summary>
        /// Maps each known resolver to the configuration passed to its plug-in's Initilization.
        /// Login reads the "username" and "password" entries from that configuration.
        /// </summary>
        private Dictionary<Resolvers, NameValueCollection> resolves;

        public OfficialMetadataResolveManager(Dictionary<Resolvers, NameValueCollection> resolves)
        {
            this.resolves = resolves;
        }

        /// <summary>
        /// The official record of the first chosen resolver (all that renew references when none
        /// is chosen) that finds the title; null when none does.
        /// </summary>
        public Bibliography Extractor(string title, string language, BibliographyType type, List<Resolvers> resolvers, Guid bibliographyId,
            out List<OfficalMetaProcessData> datas, out string url, string[] searchWords, out BibliographyAutoUpdateState errorType)
        {
            datas = new List<OfficalMetaProcessData>();
            url = string.Empty;
            errorType = BibliographyAutoUpdateState.B_NotFound;
            // Each Find overwrites errorType, so when nothing is found the caller sees the state
            // left by the last resolver tried.
            foreach (Resolvers resolver in GetResolvers(resolvers, false))
            {
                IDatabaseProcess process;
                SearchResult result = Find(resolver, title, type, searchWords, bibliographyId, datas, out process, out errorType);
                // A resolver that finds the title but whose plug-in cannot renew records is passed
                // over; the loop moves on to the next resolver.
                IDatabaseProcessBiblioraphyUpdateEx update = process as IDatabaseProcessBiblioraphyUpdateEx;
                if (result == null || update == null)
                {
                    continue;
                }
                Bibliography bibliography = ModelConvertor.ConvertBibliography(update.GetBibliographyBiblioraphyUpdate(result));
                if (bibliography != null)
                {
                    url = result.Uri;
                    // The record keeps its own link when it has one; the result's address fills
                    // the link only when it is empty. Either way, url reports the result's
                    // address.
                    if (string.IsNullOrEmpty(bibliography.Url))
                    {
                        bibliography.Url = result.Uri;
                    }
                    bibliography.CustomString1 = resolver.ResolverName;
                    return bibliography;
                }
            }
            return null;
        }

        /// <summary>
        /// The full text from the first chosen resolver (all that download full text when none is
        /// chosen) that finds the title and gives the file; null when none does. fileName is the
        /// resolver's name, saveFileName and fileExtension the name and type to save the file under.
        /// </summary>
        public byte[] ExtractorFullFile(string title, string language, out string fileName, BibliographyType type, List<Resolvers> resolvers,
            Guid bibliographyId, out List<OfficalMetaProcessData> datas, out string remark, string[] searchWords,
            out string fileExtension, out string saveFileName, out DownLoadFullFileState state)
        {
            datas = new List<OfficalMetaProcessData>();
            fileName = string.Empty;
            remark = string.Empty;
            fileExtension = string.Empty;
            saveFileName = title;
            state = DownLoadFullFileState.F_NotFound;
            foreach (Resolvers resolver in GetResolvers(resolvers, true))
            {
                IDatabaseProcess process;
                BibliographyAutoUpdateState findState;
                SearchResult result = Find(resolver, title, type, searchWords, bibliographyId, datas, out process, out findState);
                // Sign-in failures are recorded, but the loop goes on. A later resolver that fails
                // to download replaces the state with F_DownloadError, and one that succeeds
                // replaces it with F_Download.
                if (findState == BibliographyAutoUpdateState.B_UserNameOrPassError)
                {
                    state = DownLoadFullFileState.F_UserNameOrPassError;
                }
                else if (findState == BibliographyAutoUpdateState.B_IPError)
                {
                    state = DownLoadFullFileState.F_IPError;
                }
                IDatabaseProcessFulltextEx fulltext = process as IDatabaseProcessFulltextEx;
                // Skipped when nothing matched, when the plug-in offers no full text, or when the
                // plug-in reports that the found item is not accessible.
                if (result == null || fulltext == null || !fulltext.IsFullTextAccess(result))
                {
                    continue;
                }
                fileName = resolver.ResolverName;
                string path, fileType, name;
                byte[] data = fulltext.GetFulltextFileData(result, out path, out fileType, out name);
                if (data != null && data.Length > 0)
                {
                    // The plug-in's file type wins. Without it, the extension of the returned name
                    // is used: a name of "paper.pdf" gives "pdf", and a type of ".caj" gives
                    // "caj".
                    fileExtension = string.IsNullOrEmpty(fileType) ? System.IO.Path.GetExtension(name ?? string.Empty).TrimStart('.') : fileType.TrimStart('.');
                    state = DownLoadFullFileState.F_Download;
                    return data;
                }
                // A null or empty file counts as a failed download. The plug-in's last error
                // message, when it exposes one, becomes remark, and the next resolver is tried.
                state = DownLoadFullFileState.F_DownloadError;
                IDatabaseProcessSearch search = process as IDatabaseProcessSearch;
                if (search != null)
                {
                    remark = search.LastErrorMessag;
                }
            }
            return null;
        }

        private List<Resolvers> GetResolvers(List<Resolvers> chosen, bool fullText)
        {
            // An explicit choice is used as given, without the capability filter below.
            if (chosen != null && chosen.Count > 0)
            {
                return chosen;
            }
            List<Resolvers> result = new List<Resolvers>();
            foreach (Resolvers resolver in resolves.Keys)
            {
                if (fullText ? resolver.IsSupportFullFileDownload : resolver.IsSupportBibRenew)
                {
                    result.Add(resolver);
                }
            }
            return result;
        }

        /// <summary>
        /// Searches the resolver for the title and gives the result whose title matches it,
        /// noting the visit in datas.
        /// </summary>
        private SearchResult Find(Resolvers resolver, string title, BibliographyType type, string[] searchWords, Guid bibliographyId,
            List<OfficalMetaProcessData> datas, out IDatabaseProcess process, out BibliographyAutoUpdateState errorType)
        {
            errorType = BibliographyAutoUpdateState.B_NotFound;
            // The visit entry is added before any work, so every resolver tried leaves a record,
            // even one that throws. Its state starts as NotFind and changes only on the paths
            // below.
            OfficalMetaProcessData data = new OfficalMetaProcessData()
            {
                DatabaseName = resolver.ResolverName,
                DatabaseUrl = resolver.DatabaseAddress,
                DateCreated = DateTime.Now,
                BibliographyId = bibliographyId,
                State = VisitResult.NotFind
            };
            datas.Add(data);
            process = null;
            try
            {
                if (resolver.AssemblyData == null || resolver.AssemblyData.Length == 0)
                {
                    data.State = VisitResult.NotLinkServer;
                    return null;
                }
                process = Assembly.Load(resolver.AssemblyData).CreateInstance(resolver.ClassType) as IDatabaseProcess;
                if (process == null)
                {
                    data.State = VisitResult.NotLinkServer;
                    return null;
                }
                NameValueCollection configure;
                // configure stays null for a resolver absent from the map, and Initilization and
                // Login then receive null.
                resolves.TryGetValue(resolver, out configure);
                process.Initilization(configure);
                if (!Login(resolver, process as IDatabaseProcessLoginEx, configure))
                {
                    // A refused sign-in is reported as a bad account for resolvers that approve
                    // users, and as an address restriction otherwise.
                    errorType = resolver.IsSupportUserApprove ? BibliographyAutoUpdateState.B_UserNameOrPassError : BibliographyAutoUpdateState.B_IPError;
                    data.ReultState = errorType.ToString();
                    return null;
                }
                // Only the first search word is passed, as the author. With no search words, the
                // author is empty and the search rests on the title.
                string author = searchWords != null && searchWords.Length > 0 ? searchWords[0] : string.Empty;
                if (!process.Search(title, author, type.ToString()))
                {
                    return null;
                }
                // Titles are compared after ProcessTitle, so "Deep Learning: A Review" matches
                // "deep learning – a review", since both reduce to "deeplearningareview".
                string wanted = DataFormat.ProcessTitle(title);
                SearchResults results = process.GetResult();
                if (results != null)
                {
                    foreach (SearchResult result in results)
                    {
                        if (DataFormat.ProcessTitle(result.Title) == wanted)
                        {
                            data.State = VisitResult.Available;
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading, signing in or searching is logged and gives this
                // resolver ServerError; the caller then moves on to the next resolver.
                data.State = VisitResult.ServerError;
                data.ReultState = ex.Message;
                EventLogProcess.Write(ex);
            }
            return null;
        }

        /// <summary>
        /// Signs in where the resolver needs it: with the stored account, then through the
        /// handlers when the account is refused or a validation code is asked for.
        /// </summary>
        private static bool Login(Resolvers resolver, IDatabaseProcessLoginEx login, NameValueCollection configure)
        {
            // Nothing to do when the plug-in has no login interface, when the resolver neither
            // requires a login nor has IsAutoBibLogin set to 1, or when the session is already
            // signed in.
            if (login == null || (!resolver.IsLogin && resolver.IsAutoBibLogin != 1) || login.IsLogined())
            {
                return true;
            }
            // Starting at 1 means a resolver with no stored user name is treated like a refused
            // account and raises LoginFailure.
            int result = 1;
            if (configure != null && configure["username"] != null)
            {
                result = login.Login(configure["username"], configure["password"]);
            }
            // A result of 0 means success and 1 a refused account. Any other value is treated as a
            // request for a validation code.
            if (result == 0)
            {
                return true;
            }
            LoginEventArgs args = new LoginEventArgs() { LoginExProcess = login };
            if (result == 1)
            {
                if (LoginFailure != null)
                {
                    LoginFailure(resolver, args);
                }
                // The handler receives the login process in args. The sign-in counts only if the
                // handler did not cancel and the process now reports that it is logged in.
                return !args.Cancle && login.IsLogined();
            }
            if (LoginValidate != null)
            {
                LoginValidate(resolver, args);
            }
            if (!args.Cancle && login.IsLogined())
            {
                return true;
            }
            // Raised after a validation attempt that was cancelled or did not sign in; the login
            // fails whatever this handler does.
            if (LoginValidateError != null)
            {
                LoginValidateError(resolver, args);
            }
            return false;
        }
    }
}
