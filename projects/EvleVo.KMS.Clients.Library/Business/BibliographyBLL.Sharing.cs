/*
 * Decides how complete a bibliography record is and shares records into share folders, applying
 * remote share changes back to the local store. JudgeBibliographyIntegrality reads the benchmark
 * citation style's mandatory fields by reflection and writes an Integerity code, which
 * GetBibliographyDispalyIntegerity turns into text. The two ShareBibToShareFolder methods pair
 * each bibliography with each folder: BibliographyRepeat screens duplicates, CreateBibXShareFolder
 * clears the record's earlier link in the folder's group, synchronizeProcess uploads it, and a
 * local link row follows. SynchronizeShareBib and SynchronizeShareFolderXBib apply incoming
 * changes, both through MergeBibliography, which rewrites the record with its authors, tags and
 * keywords in one transaction and fills the shared inviteUserInfos cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System.Transactions;
using System.Reflection;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using ItemType = Ixririo.EvleVo.Model.RefStyle.ItemType;

namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {
        #region all public methods
        /// <summary>
        /// 状态
        /// Display bibliography isintegrity.
        /// </summary>
        /// <param name="integerity">0：无效数据 1：引用数据完整 2：数据完整 11：引用数据完整且有入库次数 12：数据完整且有入库次数 </param>
        /// <returns>状态文字，或 true / false.</returns>
        public string GetBibliographyDispalyIntegerity(int integerity, bool isIntegerity)
        {
            // Codes outside the listed set, such as 3 or 10, fall through both switches and return
            // this empty string.
            string strIntegerity = string.Empty;
            // With isIntegerity false, the result only says whether the code carries the ten
            // offset that JudgeBibliographyIntegrality keeps: 11 and 12 give "true", and 0, 1 and
            // 2 give "false".
            if (isIntegerity)
            {
                switch (integerity)
                {
                    case 0:
                        strIntegerity = "不完整";
                        break;
                    case 1:
                        strIntegerity = "引用数据完整";
                        break;
                    case 2:
                        strIntegerity = "数据完整";
                        break;
                    case 11:
                        strIntegerity = "引用数据完整";
                        break;
                    case 12:
                        strIntegerity = "完整";
                        break;
                }
            }
            else
            {
                switch (integerity)
                {
                    case 0:
                        strIntegerity = "false";
                        break;
                    case 1:
                        strIntegerity = "false";
                        break;
                    case 2:
                        strIntegerity = "false";
                        break;
                    case 11:
                        strIntegerity = "true";
                        break;
                    case 12:
                        strIntegerity = "true";
                        break;
                }
            }
            return strIntegerity;
        }

        /// <summary>
        /// Writes the result into bibliography.Integerity and returns nothing. The possible results
        /// are 0, 1, 2, 11 and 12, and a stored value above 10 keeps its ten offset whenever the
        /// mandatory-field check passes.
        /// </summary>
        public void JudgeBibliographyIntegrality(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw new ArgumentNullException("bibliography");
            }
            // If the benchmark style or its ReferenceList is missing, isOK stays false and the
            // record drops to 0 further down.
            Ixririo.EvleVo.Model.RefStyle.Journal benchmarkSy = styleSerializationBll.GetBenchmarkStyle();
            bool isOK = false;
            if (benchmarkSy != null && benchmarkSy.ReferenceList != null)
            {
                string title = string.IsNullOrEmpty(bibliography.Title) ? string.Empty : bibliography.Title;
                // Only CTSystem selects the "zh-CHS" reference list. Every other detected
                // language, including whatever an empty title yields, selects "en".
                KMS.Clients.LanguageSystemEnum bibLanguage = StringTool.GetLanguage(title);
                string languageName = string.Empty;
                switch (bibLanguage)
                { 
                    case KMS.Clients.LanguageSystemEnum.CTSystem:
                        languageName = "zh-CHS";
                        break;
                    default:
                        languageName = "en";
                        break;
                }
                ReferenceList reference = benchmarkSy.ReferenceList[languageName];
                // The template must exist for the style's RefSystem and for the chosen language
                // before the per-type editor groups can be read.
                if (reference != null && reference.CitationTempleate[benchmarkSy.General.RefSystem] != null && reference.CitationTempleate[benchmarkSy.General.RefSystem][languageName] != null)
                {
                    // Looks up the editor groups for this bibliography's Type. A null result
                    // leaves the record at 0.
                    EditorGroups editors = reference.CitationTempleate[benchmarkSy.General.RefSystem][languageName][bibliography.Type];
                    if (editors != null)
                    {
                        Type type = bibliography.GetType();
                        bool isCite = true;
                        // Only groups of type Field are tested. Each one names, in Context, a
                        // public property of the client Bibliography, and that property's value is
                        // read by reflection.
                        foreach (EditorGroup editor in editors)
                        {
                            if (editor.Type == ItemType.Field)    // all mandatories should be included.
                            {
                                // Any exception is swallowed and the loop moves on. This covers a
                                // Context with no matching property, where GetProperty returns
                                // null and GetValue then throws. Such a field is therefore passed
                                // over instead of marking the record incomplete.
                                try
                                {
                                    PropertyInfo pi = type.GetProperty(editor.Context);
                                    object piValue = pi.GetValue(bibliography, null);
                                    // If there is a null mandatory item, the reference is not complete.
                                    if (piValue == null)
                                    {
                                        isCite = false;
                                        break;
                                    }
                                    // An empty string and an int of 0 count as absent, just like
                                    // null. For example, an int property still at its default of 0
                                    // fails the check.
                                    if ((piValue is string && string.IsNullOrEmpty(piValue.ToString())) || (piValue is int && ((int)piValue == 0)))
                                    {
                                        isCite = false;
                                        break;
                                    }
                                    // An Author array also has to hold at least one element for
                                    // the field to count as present.
                                    if (piValue is Author[])
                                    {
                                        if (!(piValue is Author[]) || (piValue as Author[]).Length <= 0)
                                        {
                                            isCite = false;
                                            break;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        // An empty editor list fails the check even though no field was found
                        // missing, so a type whose template has no groups always ends at 0.
                        if (isCite && editors.Count > 0)
                        {
                            isOK = true;
                        }
                    }
                }
            }
            if (isOK)
            {
                // Abstract and keywords together raise the level from 1 to 2. Traced through:
                // stored 11 with an abstract and keywords gives 12, stored 11 with an abstract but
                // no keywords gives 11, and stored 0 with both gives 2.
                bool keywordGood = bibliography.Keywords == null ? false : bibliography.Keywords.Length > 0;
                if (!string.IsNullOrEmpty(bibliography.Abstract))
                {
                    if (keywordGood)
                    {
                        if (bibliography.Integerity > 10)
                        {
                            bibliography.Integerity = 12;
                            return;
                        }
                        bibliography.Integerity = 2;
                        return;
                    }
                }
                if (bibliography.Integerity > 10)
                {
                    bibliography.Integerity = 11;
                    return;
                }
                bibliography.Integerity = 1;
                return;
            }
            // A failed field check resets the code to 0 even if it was 11 or 12 before, so the ten
            // offset is lost.
            bibliography.Integerity = 0;
        }

        /// <summary>
        /// 共享题录到共享文件夹,题录Integerity不分私有和共享比较.
        /// </summary>
        public List<string> ShareBibToShareFolder(List<Bibliography> bibliographies, List<ShareFolder> shareFolders, out int count, out int repeatCount, out int sample)
        {
            // The Chinese text is passed as the exception's parameter name, not as its message.
            if (bibliographies == null || shareFolders == null)
            {
                throw new ArgumentNullException("题录共享到出错");
            }
            // ret holds the names of folders that were skipped, either as a duplicate or because
            // the old group link could not be removed. sfRepeat, keyed by ShareFolderId, ensures
            // each folder name appears only once.
            List<string> ret = new List<string>();
            Dictionary<Guid, string> sfRepeat = new Dictionary<Guid, string>();
            // count is the number of bibliographies shared to at least one folder. repeatCount
            // counts bibliography-folder pairs skipped as duplicates, and sample counts skipped
            // sample records. Example: three records, one of them a sample, two folders, and one
            // duplicate pair give sample 1 and repeatCount 1.
            count = 0;
            repeatCount = 0;
            sample = 0;
            // Complete is called only after the whole loop. Leaving early through the return
            // disposes the scope uncompleted, so the ambient transaction rolls back everything
            // enlisted in it, including link rows added for earlier records.
            using (TransactionScope ts = new TransactionScope())
            {
                foreach (Bibliography bibliography in bibliographies)
                {
                    if (bibliography.IsSample == true)//判断是否为示例题录 示例题录不能进行共享
                    {
                        sample++;
                        continue;
                    }
                    bool isSynchronized = false;                 
                    // These are stamped before conversion so the uploaded model carries the
                    // current user. They are saved locally only if at least one folder upload
                    // succeeds.
                    bibliography.ShareCreator = UserContext.Current.Username;
                    bibliography.Creator = UserContext.Current.UserId;
                    // Converted once per bibliography and reused for every folder.
                    Ixririo.EvleVo.Model.Bibliography bib = ModelConvertor.ConvertClientsBibliography(bibliography);
                    foreach (ShareFolder folder in shareFolders)
                    {
                        // BibliographyRepeat returns true when no live record with the same Title,
                        // Type and MediaType is linked to this folder yet, so true here means the
                        // pair may be shared.
                        if (BibliographyRepeat(bibliography, folder.ShareFolderId))
                        {
                            // CreateBibXShareFolder removes any existing link of this record
                            // within the folder's group. It returns false only when the remote
                            // delete fails, and then the folder is reported and skipped.
                            if (!CreateBibXShareFolder(bibliography.BibliographyId, folder.GroupId))
                            {
                                if (!sfRepeat.Keys.Contains(folder.ShareFolderId))
                                {
                                    sfRepeat.Add(folder.ShareFolderId, folder.ShareFolderName);
                                    ret.Add(folder.ShareFolderName); 
                                }                               
                                continue;
                            }                           
                            // A status of 0 means the upload succeeded. Any other value ends the
                            // whole call at once.
                            Int32 statusCode = synchronizeProcess.UpdateShareBibliography(UserContext.SessionId, bib, folder.GroupId, new ShareFolder[] { folder });
                            if (statusCode == 0)
                            {
                                // A new scope with default options joins the outer ambient
                                // transaction. The link row is therefore committed only when the
                                // outer scope completes.
                                using (TransactionScope ts1 = new TransactionScope())
                                {
                                    ShareFolderXBibliography folderXBib = new ShareFolderXBibliography() { BibliographyId = bibliography.BibliographyId, ShareFolderId = folder.ShareFolderId, GroupId = folder.GroupId };
                                    bibliographyXShareFolderDAL.Add(folderXBib);
                                    ts1.Complete();
                                }
                                isSynchronized = true;
                            }
                            else
                            {
                                // Callers receive null here, while the full-text variant returns
                                // an empty list in the same case.
                                return null;
                            }                          
                        }
                        else
                        {
                            repeatCount++;
                            if (!sfRepeat.Keys.Contains(folder.ShareFolderId))
                            {
                                sfRepeat.Add(folder.ShareFolderId, folder.ShareFolderName);
                                ret.Add(folder.ShareFolderName);
                            }
                        }
                    }

                    // The local update, the SynchronizationBibliography call and the count
                    // increment happen once per bibliography, after all of its folders, and only
                    // if some upload returned 0.
                    if (isSynchronized)
                    {
                        bibliographyDAL.Update(bibliography);
                        SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
                        count++;
                    }
                }
                ts.Complete();
            }
            return ret;
        }

        /// <summary>
        /// Follows the same flow as ShareBibToShareFolder, but also skips records with no
        /// LocalFulltext, counting them in noFullTextCount. On a failed upload it returns an empty
        /// list instead of null.
        /// </summary>
        public List<string> ShareBibToShareFolderFullText(List<Bibliography> bibliographies, List<ShareFolder> shareFolders, out int count, out int repeatCount, out int sample, out int noFullTextCount)
        {
            if (bibliographies == null || shareFolders == null)
            {
                throw new ArgumentNullException("题录共享到出错");
            }
            List<string> ret = new List<string>();
            Dictionary<Guid, string> sfRepeat = new Dictionary<Guid, string>();
            count = 0;
             noFullTextCount = 0;
            repeatCount = 0;
            sample = 0;
            using (TransactionScope ts = new TransactionScope())
            {
                foreach (Bibliography bibliography in bibliographies)
                {
                    if (bibliography.IsSample == true)//判断是否为示例题录 示例题录不能进行共享
                    {
                        sample++;
                        continue;
                    }
                    // The sample test runs first, so a sample record without full text is counted
                    // only in sample.
                    if (string.IsNullOrEmpty(bibliography.LocalFulltext))
                    {
                        noFullTextCount++;
                        continue;
                    }
                    bool isSynchronized = false;
                    bibliography.ShareCreator = UserContext.Current.Username;
                    bibliography.Creator = UserContext.Current.UserId;
                    Ixririo.EvleVo.Model.Bibliography bib = ModelConvertor.ConvertClientsBibliography(bibliography);
                    foreach (ShareFolder folder in shareFolders)
                    {
                        if (BibliographyRepeat(bibliography, folder.ShareFolderId))
                        {
                            if (!CreateBibXShareFolder(bibliography.BibliographyId, folder.GroupId))
                            {
                                if (!sfRepeat.Keys.Contains(folder.ShareFolderId))
                                {
                                    sfRepeat.Add(folder.ShareFolderId, folder.ShareFolderName);
                                    ret.Add(folder.ShareFolderName);
                                }
                                continue;
                            }
                            Int32 statusCode = synchronizeProcess.UpdateShareBibliography(UserContext.SessionId, bib, folder.GroupId, new ShareFolder[] { folder });
                            if (statusCode == 0)
                            {
                                using (TransactionScope ts1 = new TransactionScope())
                                {
                                    ShareFolderXBibliography folderXBib = new ShareFolderXBibliography() { BibliographyId = bibliography.BibliographyId, ShareFolderId = folder.ShareFolderId, GroupId = folder.GroupId };
                                    bibliographyXShareFolderDAL.Add(folderXBib);
                                    ts1.Complete();
                                }
                                isSynchronized = true;
                            }
                            else
                            {
                                // This empty list looks the same as a run with no reported
                                // folders. The out counters keep the values reached before the
                                // failure, and the uncompleted scope rolls back.
                                return new List<string>();
                            }
                        }
                        else
                        {
                            repeatCount++;
                            if (!sfRepeat.Keys.Contains(folder.ShareFolderId))
                            {
                                sfRepeat.Add(folder.ShareFolderId, folder.ShareFolderName);
                                ret.Add(folder.ShareFolderName);
                            }
                        }
                    }

                    if (isSynchronized)
                    {
                        bibliographyDAL.Update(bibliography);
                        SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
                        count++;
                    }
                }
                ts.Complete();
            }
            return ret;
        }

        /// <summary>
        /// Queries the links of this bibliography across the whole group, not one folder. With no
        /// links it succeeds straight away; otherwise the shared copy is deleted remotely before
        /// the local links are removed. As a result, sharing into a folder moves the record out of
        /// any other folder of the same group.
        /// </summary>
        public bool CreateBibXShareFolder(Guid bibId, Guid groupId)
        {
            QueryTerms query = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibId, MatchMode.Equals));
            query.Add(new Term(typeof(ShareFolderXBibliography), "GroupId", groupId, MatchMode.Equals));
            List<ShareFolderXBibliography> folderXBibs = bibliographyXShareFolderDAL.SelectItemSetByQueryTerms(query, new SortOrder());
            Int32 statusCode = -1;
            if (folderXBibs != null && folderXBibs.Count > 0)
            {
                // Local links are removed only after the remote delete returns 0. Any other status
                // leaves them in place and returns false.
                statusCode = synchronizeProcess.DeleteShareBibliography(UserContext.SessionId, bibId, groupId);
                if (statusCode == 0)
                {
                    foreach (ShareFolderXBibliography folderXBib in folderXBibs)
                    {
                        bibliographyXShareFolderDAL.Remove(folderXBib);
                    }
                }
            }
            else
            {
                statusCode = 0;
            }
            if (statusCode == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when a matching record is already linked to the given folder, and true
        /// otherwise, including when no candidates exist. Candidates need the same Title, Type and
        /// MediaType, no deletion mark, Reserve 0 and a non-empty Creator. The record being shared
        /// can match itself.
        /// </summary>
        public bool BibliographyRepeat(Bibliography bibliography, Guid shareFolderId)
        {
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "Title", bibliography.Title, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Type", bibliography.Type, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "MediaType", bibliography.MediaType, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // Records whose Creator was reset to Guid.Empty, as SynchronizeShareFolderXBib does
            // for the current user's unshared data, are left out of the duplicate search.
            query.Add(new Term(typeof(Bibliography), "Creator", Guid.Empty, MatchMode.Unequals));

            List<Bibliography> bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(query, new SortOrder());
            // Each candidate is checked for a link to this exact folder, and the first hit returns
            // false. Example: two records with the same title, one of them linked here, give
            // false.
            foreach (Bibliography temp in bibliographyList)
            {
                QueryTerms q = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", temp.BibliographyId, MatchMode.Equals));
                q.Add(new Term(typeof(ShareFolderXBibliography), "ShareFolderId", shareFolderId, MatchMode.Equals));
                List<ShareFolderXBibliography> folderXBibList = bibliographyXShareFolderDAL.SelectItemSetByQueryTerms(q, new SortOrder());

                if (folderXBibList != null && folderXBibList.Count > 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only Update is handled, and every other change type does nothing. If the remote copy
        /// cannot be fetched, nothing changes and no event is raised.
        /// </summary>
        public void SynchronizeShareBib(Guid bibliographyId, Guid groupId, Ixririo.EvleVo.Model.ChangeType changeType)
        {
            switch (changeType)
            {
                case Ixririo.EvleVo.Model.ChangeType.Update:
                    Ixririo.EvleVo.Model.Bibliography bibliography1 = synchronizeProcess.GetShareBibliography(UserContext.SessionId, bibliographyId, groupId);
                    if (bibliography1 == null) return;
                    Bibliography bibliography = bibliographyDAL.SelectItemByItemId(bibliographyId);
                    // The local record may be null. Passing it by ref lets MergeBibliography
                    // replace it with the newly inserted record, so the event receives the merged
                    // data.
                    MergeBibliography(bibliography1, ref bibliography);
                    if (RefurbishShareBibliography != null)
                    {
                        RefurbishShareBibliography.Invoke(bibliography, 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Overwrites or creates the local record from the remote model, then rebuilds its authors,
        /// tag links and keyword links from the merged client record. All writes happen inside one
        /// TransactionScope.
        /// </summary>
        private void MergeBibliography(Ixririo.EvleVo.Model.Bibliography bibliography, ref Bibliography Clientbibliography)
        {
            string ShareCreatorUserName = string.Empty;

            //跟新用户默认缓存
            if (inviteUserInfos.Count <= 0)
            {
                // The inviteUserInfos cache is loaded in bulk only while empty. After that, users
                // are added one at a time as they are looked up below.
                foreach (InviteUserInfos invite in InviteUserInfosBLL.GetAllInviteUserInfos())
                {
                    if (!inviteUserInfos.ContainsKey(invite.UserId))
                    {
                        inviteUserInfos.Add(invite.UserId, invite);
                    }
                }
            }
            //跟新用户默认缓存

            #region 先保存用户信息
            if (bibliography.Creator != Guid.Empty)
            {
                // Resolves the creator's username from the cache first, then from the remote
                // service. A user found remotely is saved through InviteUserInfosBLL and cached.
                // When Creator is Guid.Empty or no user is found, ShareCreator ends up as an empty
                // string.
                InviteUserInfos createUserInfo = null;
                if (inviteUserInfos.ContainsKey(bibliography.Creator))
                {
                    createUserInfo = inviteUserInfos[bibliography.Creator];
                }
                if (createUserInfo == null)
                {
                    Ixririo.EvleVo.Model.User ShareUser = synchronizeProcess.GetUserBaseMessage(UserContext.SessionId, bibliography.Creator);
                    if (ShareUser != null)
                    {
                        createUserInfo = new InviteUserInfos()
                        {
                            UserId = ShareUser.UserId,
                            Email = ShareUser.Email,
                            RealName = ShareUser.FullName,
                            Unit = ShareUser.Department,
                            UserName = ShareUser.Username
                        };
                        InviteUserInfosBLL.CreateInviteUserInfo(createUserInfo);
                        if (!inviteUserInfos.ContainsKey(ShareUser.UserId))
                        {
                            inviteUserInfos.Add(ShareUser.UserId, createUserInfo);
                        }
                        ShareCreatorUserName = ShareUser.Username;
                    }
                }
                else
                {
                    ShareCreatorUserName = createUserInfo.UserName;
                }
            } 
            #endregion  
            using (TransactionScope scope = new TransactionScope())
            {           
                if (Clientbibliography == null) //当前题录服务中没有，所以新建
                {
                    // The record is absent locally, so it is built from the remote model and
                    // inserted.
                    Clientbibliography = ModelConvertor.ConvertBibliography(bibliography);
                    Clientbibliography.ShareCreator = ShareCreatorUserName;
                    if (Clientbibliography != null)
                    {
                        bibliographyDAL.Insert(Clientbibliography);
                    }
                }
                else//当前题录服务瑾和中已存在该题录，执行修改操作 
                {                  
                    Clientbibliography.ShareCreator = ShareCreatorUserName;
                    // The record already exists locally, so it is updated in place from the remote
                    // model and saved.
                    ModelConvertor.ConvertBibliography(bibliography, ref Clientbibliography);
                    bibliographyDAL.Update(Clientbibliography);
                }
                // Every author row found for this bibliography id is deleted. Each author on the
                // merged record is then inserted, or updated if a row with its AuthorId still
                // exists.
                List<Author> list = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
                foreach (Author author in list)
                {
                    authorDAL.Delete(author.AuthorId);
                }
                if (Clientbibliography.Authors != null && Clientbibliography.Authors.Length > 0)
                {
                    foreach (Author author in Clientbibliography.Authors)
                    {
                        if (authorDAL.SelectItemByItemId(author.AuthorId) == null)
                        {
                            authorDAL.Insert(author);
                        }
                        else
                        {
                            authorDAL.Update(author);
                        }
                    }
                }

                // Tag links are rebuilt by removing all of them and calling CreateTag once for
                // each tag name.
                List<BibliographyXBibTag> bibTagList = bibTagBLL.GetBibliographyXTagsByBibliographyId(bibliography.BibliographyId);
                foreach (BibliographyXBibTag bibTag in bibTagList)
                {
                    bibliographyXTagDAL.Remove(bibTag);
                }
                if (Clientbibliography.Tags != null && Clientbibliography.Tags.Length > 0)
                {
                    foreach (string tagName in Clientbibliography.Tags)
                    {
                        bibTagBLL.CreateTag(tagName, Clientbibliography);
                    }
                }

                // Each keyword link is removed before the remaining links of that keyword are
                // counted, so this record's own link is not counted. A keyword row is deleted only
                // when no other bibliography still links to it.
                List<BibliographyXKeyword> bibKeywordList = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
                foreach (BibliographyXKeyword bibKeyword in bibKeywordList)
                {
                    bibliographyXKeywordDAL.Remove(bibKeyword);
                    List<BibliographyXKeyword> res = keywordBLL.GetBibliographyXKeywordsByKeywordId(bibKeyword.KeywordId);
                    if (res.Count <= 0)
                    {
                        keywordDAL.Delete(bibKeyword.KeywordId);
                    }
                }

                if (Clientbibliography.Keywords != null && Clientbibliography.Keywords.Length > 0)
                {
                    // i records each name's position in the array as Order and increases even when
                    // no link is added. For example, ["a","b"] gives Order 0 and 1.
                    int i = 0;
                    foreach(string keywordName in Clientbibliography.Keywords)
                    {
                        QueryTerms query = new QueryTerms(new Term(typeof(Keyword), "Name", keywordName, MatchMode.Equals));
                        Keyword keyword = null;
                        List<Keyword> keywordSet = keywordDAL.SelectItemSetByQueryTerms(query, new SortOrder());
                        // Keywords are reused by exact Name match, taking the first row found. A
                        // new Keyword row is created only when none matches.
                        if (keywordSet.Count > 0)
                        {
                            keyword = keywordSet[0];
                        }
                        if (keyword == null)
                        {
                            keyword = new Keyword() { KeywordId = Guid.NewGuid(), Name = keywordName };
                            keywordDAL.Insert(keyword);
                            BibliographyXKeyword bibKeyword = new BibliographyXKeyword() { BibliographyId = Clientbibliography.BibliographyId,IsForeign=false, KeywordId = keyword.KeywordId, Order = i };
                            bibliographyXKeywordDAL.Add(bibKeyword);
                        }
                        else
                        {
                            // When GetBibliographyXkeyword finds a link for this bibliography and
                            // keyword, no second link is added. This covers a name repeated within
                            // the list.
                            if (keywordBLL.GetBibliographyXkeyword(Clientbibliography.BibliographyId, keyword.KeywordId) == null)
                            {
                                BibliographyXKeyword bibKeyword = new BibliographyXKeyword() { BibliographyId = Clientbibliography.BibliographyId, KeywordId = keyword.KeywordId, IsForeign = false, Order = i };
                                bibliographyXKeywordDAL.Add(bibKeyword);
                            }                            
                        }
                        i++;
                    }
                }

                // Foreign keywords follow the same path but are marked IsForeign true. Their Order
                // restarts at 0, so Order is counted per list.
                if (Clientbibliography.ForeignKeywords != null && Clientbibliography.ForeignKeywords.Length > 0)
                {
                    int i = 0;
                    foreach (string keywordName in Clientbibliography.ForeignKeywords)
                    {
                        QueryTerms query = new QueryTerms(new Term(typeof(Keyword), "Name", keywordName, MatchMode.Equals));
                        Keyword keyword = null;
                        List<Keyword> keywordSet = keywordDAL.SelectItemSetByQueryTerms(query, new SortOrder());
                        if (keywordSet.Count > 0)
                            keyword = keywordSet[0];

                        if (keyword == null)
                        {
                            keyword = new Keyword() { KeywordId = Guid.NewGuid(), Name = keywordName };
                            keywordDAL.Insert(keyword);
                            BibliographyXKeyword bibKeyword = new BibliographyXKeyword() { BibliographyId = Clientbibliography.BibliographyId, KeywordId = keyword.KeywordId, IsForeign = true, Order = i };
                            bibliographyXKeywordDAL.Add(bibKeyword);
                        }
                        else
                        {
                            if (keywordBLL.GetBibliographyXkeyword(Clientbibliography.BibliographyId, keyword.KeywordId) == null)
                            {
                                BibliographyXKeyword bibKeyword = new BibliographyXKeyword() { BibliographyId = Clientbibliography.BibliographyId, KeywordId = keyword.KeywordId, IsForeign = true, Order = i };
                                bibliographyXKeywordDAL.Add(bibKeyword);
                            }
                        }
                        i++;
                    }
                }
                scope.Complete();
            }      

        }

        /// <summary>
        /// Insert adds the local folder link, first merging the remote record if it is missing
        /// locally. Delete handles the local record when IsOtherExists returns false, then removes
        /// the link. Other change types are ignored.
        /// </summary>
        public void SynchronizeShareFolderXBib(Guid bibliographyId, Guid shareFolderId, Guid groupId, Ixririo.EvleVo.Model.ChangeType changeType)
        {
            switch (changeType)
            {
                case Ixririo.EvleVo.Model.ChangeType.Insert:
                    Bibliography bibliography = bibliographyDAL.SelectItemByItemId(bibliographyId);
                    bool IsDataUpdate1=false;
                    // If the record is missing locally and cannot be fetched remotely,
                    // IsDataUpdate1 stays false and no link is written.
                    if (bibliography == null)
                    {
                        Ixririo.EvleVo.Model.Bibliography bib = synchronizeProcess.GetShareBibliography(UserContext.SessionId, bibliographyId, groupId);
                        if (bib != null)
                        {
                            MergeBibliography(bib, ref bibliography);
                            IsDataUpdate1 = true;
                        }                      
                    }
                    else
                    {
                        IsDataUpdate1 = true;
                    }
                    if (IsDataUpdate1)
                    {
                        ShareFolderXBibliography sharefolderXBib = new ShareFolderXBibliography() { BibliographyId = bibliographyId, ShareFolderId = shareFolderId, GroupId = groupId };
                        // The link is added only if no row with the same bibliography, group and
                        // folder exists, so a repeated Insert notification adds nothing new.
                        if (!IsExistsShareFolderXBib(sharefolderXBib))
                        {
                            ShareFolderXBibliographyDAL.Add(sharefolderXBib);
                        }
                    }
                    break;
                case Ixririo.EvleVo.Model.ChangeType.Delete:
                    bool IsOtherExists = this.IsOtherExists(bibliographyId);
                    if (!IsOtherExists)
                    {
                        Bibliography bibDelSyn;
                        bool IsCurrentData = this.IsCurrentData(bibliographyId, out bibDelSyn);//根据创建ID是否当前用户判断，不用判断标记删除
                        // A record owned by the current user is kept, but its Creator is cleared
                        // to Guid.Empty, which removes it from BibliographyRepeat's candidate
                        // query. Anyone else's record goes to DeleteSyn instead.
                        if (IsCurrentData)
                        {
                            if (bibDelSyn != null)
                            {
                                bibDelSyn.Creator = Guid.Empty;
                                bibliographyDAL.Update(bibDelSyn);
                            }
                        }
                        else
                        {
                            if (bibDelSyn != null)
                            {
                                this.DeleteSyn(bibDelSyn);
                            }
                        }
                    }
                    // The folder link is removed whether or not the record itself was touched
                    // above.
                    ShareFolderXBibliography sharefolderXBib2 = new ShareFolderXBibliography() { BibliographyId = bibliographyId, ShareFolderId = shareFolderId, GroupId = groupId };
                    if (IsExistsShareFolderXBib(sharefolderXBib2))
                    {
                        ShareFolderXBibliographyDAL.Remove(sharefolderXBib2);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only when a link row matches all three ids: bibliography, group and share
        /// folder. A null or empty result gives false.
        /// </summary>
        private bool IsExistsShareFolderXBib(ShareFolderXBibliography shareFolderXBib)
        {
            QueryTerms query = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", shareFolderXBib.BibliographyId, MatchMode.Equals));
            query.Add(new Term(typeof(ShareFolderXBibliography), "GroupId", shareFolderXBib.GroupId, MatchMode.Equals));
            query.Add(new Term(typeof(ShareFolderXBibliography), "ShareFolderId", shareFolderXBib.ShareFolderId, MatchMode.Equals));
            List<ShareFolderXBibliography> folderXBibs = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(query, new SortOrder());
            if (folderXBibs != null && folderXBibs.Count > 0)
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// The out value is the first record with the id, whoever owns it, so callers get it even
        /// when the result is false. The result is true if any matching record's UserId equals the
        /// current user. With no match, the out value is null and the result is false.
        /// </summary>
        public bool IsCurrentData(Guid bibliographyId, out Bibliography bibliography)
        {
            bibliography = null;
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "BibliographyId", bibliographyId, MatchMode.Equals));
            List<Bibliography> bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(query, new SortOrder());
            if (bibliographyList.Count > 0)
            {
                bibliography = bibliographyList[0];
            }
            foreach (Bibliography temp in bibliographyList)
            {
                if (temp.UserId == UserContext.Current.UserId)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
