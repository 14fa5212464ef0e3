/*
 * Keeps bibliography records within field length limits and fills in the related data shown with
 * them. CheckData(Bibliography) shortens a whole record in place and rejects one with a blank
 * title. CheckData(string, string) applies the same kind of cut to a single named property value
 * and returns the result. LoadExtraData and LoadExtraData_New fill one record's authors, keywords,
 * foreign keywords and tags through per-record calls, then set status flags and mark the record
 * complete. LoadExtraDatas does the same for a batch: it fetches each related table once, groups
 * the rows into dictionaries keyed by bibliography id, and copies the groups onto each record.
 * CopyBIBTEXTReferences and GetDisplayName are standalone helpers that turn records or type names
 * into text.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Transactions;

using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.IDataAccess;
using Ixririo.EvleVo.Analyzer;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 文献理论层
    /// </summary>
    public partial class BibliographyBLL
    {
        /// <summary>
        /// 检查对象数据
        /// </summary>
        /// <param name="bibliography">文献对象</param>
        private void CheckData(Bibliography bibliography)
        {
            // 强制使文献标题的字符长度不超过255
            if (bibliography.Title == null || bibliography.Title.Trim() == string.Empty)
            {
                // A null, empty or whitespace-only title stops validation here, before any other
                // field is touched, so a rejected record is left exactly as the caller passed it.
                throw new TitleNotFoundException("题录标题不能为空");
            }
            else if (bibliography.Title.Length > 255)
            {
                // Each over-long field is cut by keeping its leading characters, and the record is
                // changed in place, so the caller sees the shortened values after the call; for
                // example a 300-character title keeps its first 255 characters.
                bibliography.Title = bibliography.Title.Substring(0, 255);
            }

            // ISSN is capped at 20 characters; null or empty values are skipped so Length is never
            // read on null.
            if (!string.IsNullOrEmpty(bibliography.ISSN) && bibliography.ISSN.Length > 20)
            {
                bibliography.ISSN = bibliography.ISSN.Substring(0, 20);
            }

            // Language is capped at 10 characters, so a 12-character code keeps only its first 10.
            if (!string.IsNullOrEmpty(bibliography.Language) && bibliography.Language.Length > 10)
            {
                bibliography.Language = bibliography.Language.Substring(0, 10);
            }

            // The test is on the decimal text of the year, so any year of five or more digits is
            // cut back to its first four digits.
            if (bibliography.Year.ToString().Length > 4)
            {
                try
                {
                    // Example: a Year of 20231 has the text "20231", which is cut to "2023" and
                    // parsed back to 2023.
                    bibliography.Year = int.Parse(bibliography.Year.ToString().Substring(0, 4));
                }
                catch
                {
                    bibliography.Year = 0;
                }
            }
            // ForeignTitle gets the same 255-character cap as Title, but an empty ForeignTitle is
            // allowed.
            if (!string.IsNullOrEmpty(bibliography.ForeignTitle))
            {
                if (bibliography.ForeignTitle.Length > 255)
                {
                    bibliography.ForeignTitle = bibliography.ForeignTitle.Substring(0, 255);
                }
            }
            // Media may be up to 500 characters in this overload.
            if (!string.IsNullOrEmpty(bibliography.Media))
            {
                if (bibliography.Media.Length > 500)
                {
                    bibliography.Media = bibliography.Media.Substring(0, 500);
                }
            }
            // DOI is capped at 128 characters.
            if (!string.IsNullOrEmpty(bibliography.DOI))
            {
                if (bibliography.DOI.Length > 128)
                {
                    bibliography.DOI = bibliography.DOI.Substring(0, 128);
                }
            }
            // After this step Source is never null or empty: a missing value becomes a single
            // space.
            if (string.IsNullOrEmpty(bibliography.Source))
            {
                bibliography.Source = " ";
            }
            // DutyPerson is capped at 50 characters.
            if (!string.IsNullOrEmpty(bibliography.DutyPerson))
            {
                if (bibliography.DutyPerson.Length > 50)
                {
                    bibliography.DutyPerson = bibliography.DutyPerson.Substring(0, 50);
                }
            }
            if (!string.IsNullOrEmpty(bibliography.Country))
            {
                // Country keeps only two characters, so "CHN" becomes "CH".
                if (bibliography.Country.Length > 2)
                {
                    bibliography.Country = bibliography.Country.Substring(0, 2);
                }
            }
            if (!string.IsNullOrEmpty(bibliography.Url))
            {
                if (bibliography.Url.Contains("http://"))
                {
                    if (bibliography.Url.Trim().ToLower().IndexOf("http://") < 0 ||
                        !bibliography.Url.Trim().ToLower().Contains("http://") ||
                        bibliography.Url.Trim().ToLower().IndexOf("http://") > 0)
                {
                    bibliography.Url = "http://" + bibliography.Url;
                }
                }
                // The length cap is applied after any prefix above has been added, so the stored
                // Url never exceeds 255 characters.
                if (bibliography.Url.Length > 255)
                {
                    bibliography.Url = bibliography.Url.Substring(0, 255);
                }
            }
            // CLC is capped at 20 characters.
            if (!string.IsNullOrEmpty(bibliography.CLC))
            {
                if (bibliography.CLC.Length > 20)
                {
                    bibliography.CLC = bibliography.CLC.Substring(0, 20);
                }
            }
            // PageScope is capped at 50 characters.
            if (!string.IsNullOrEmpty(bibliography.PageScope))
            {
                if (bibliography.PageScope.Length > 50)
                {
                    bibliography.PageScope = bibliography.PageScope.Substring(0, 50);
                }
            }
            // Place is capped at 200 characters and Press at 100.
            if (!string.IsNullOrEmpty(bibliography.Place))
            {
                if (bibliography.Place.Length > 200)
                {
                    bibliography.Place = bibliography.Place.Substring(0, 200);
                }
            }
            if (!string.IsNullOrEmpty(bibliography.Press))
            {
                if (bibliography.Press.Length > 100)
                {
                    bibliography.Press = bibliography.Press.Substring(0, 100);
                }
            }
            // Each of the five custom string fields is capped at 255 characters, one block per
            // field.
            if (!string.IsNullOrEmpty(bibliography.CustomString1))
            {
                if (bibliography.CustomString1.Length > 255)
                {
                    bibliography.CustomString1 = bibliography.CustomString1.Substring(0, 255);
                }
            }
            if (!string.IsNullOrEmpty(bibliography.CustomString2))
            {
                if (bibliography.CustomString2.Length > 255)
                {
                    bibliography.CustomString2 = bibliography.CustomString2.Substring(0, 255);
                }
            }
            if (!string.IsNullOrEmpty(bibliography.CustomString3))
            {
                if (bibliography.CustomString3.Length > 255)
                {
                    bibliography.CustomString3 = bibliography.CustomString3.Substring(0, 255);
                }
            }
            if (!string.IsNullOrEmpty(bibliography.CustomString4))
            {
                if (bibliography.CustomString4.Length > 255)
                {
                    bibliography.CustomString4 = bibliography.CustomString4.Substring(0, 255);
                }
            }
            if (!string.IsNullOrEmpty(bibliography.CustomString5))
            {
                if (bibliography.CustomString5.Length > 255)
                {
                    bibliography.CustomString5 = bibliography.CustomString5.Substring(0, 255);
                }
            }
        }

        /// <summary>
        /// 校验数据
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">属性值</param>
        /// <returns>返回校正后的值</returns>
        private string CheckData(string propertyName, string value)
        {
            // A value that is empty or only whitespace is returned untouched, so "   " comes back
            // as "   " rather than trimmed.
            if (string.IsNullOrEmpty(value.Trim()))
            {
                return value;
            }

            // Property names are matched exactly and case-sensitively; a name with no case here,
            // such as "Url" or "title", falls through and its value is returned unchanged.
            switch (propertyName)
            {
                // 强制使文献标题的字符长度不超过255
                case "Title":
                    // Each case cuts to a fixed maximum by keeping the leading characters; the
                    // caller must store the returned string, since strings are immutable and the
                    // argument itself is not changed.
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
                case "Language":
                    if (value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    break;
                case "ForeignTitle":
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
                // Media is cut at 255 characters in this overload.
                case "Media":
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
                case "DOI":
                    if (value.Length > 128)
                    {
                        value = value.Substring(0, 128);
                    }
                    break;
                case "DutyPerson":
                    if (value.Length > 50)
                    {
                        value = value.Substring(0, 50);
                    }
                    break;
                // Country keeps two characters, so "CHN" becomes "CH".
                case "Country":
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value.Length > 2)
                        {
                            value = value.Substring(0, 2);
                        }
                    }
                    break;
                case "CLC":
                    if (value.Length > 20)
                    {
                        value = value.Substring(0, 20);
                    }
                    break;
                case "Place":
                    if (value.Length > 200)
                    {
                        value = value.Substring(0, 200);
                    }
                    break;
                case "Press":
                    if (value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    break;
                case "CustomString1":
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
                case "CustomString2":
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
                case "CustomString3":
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
                case "CustomString4":
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
                case "CustomString5":
                    if (value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    break;
            }

            // The value is returned whether or not a case matched or a cut happened.
            return value;
        }

        /// <summary>
        /// 复制文献BIGTEXT格式引用
        /// </summary>
        /// <param name="bibliographies">当前文献数据</param>
        /// <returns>复制的文献BIGTEXT格式引用</returns>
        public string CopyBIBTEXTReferences(List<Bibliography> bibliographies)
        {
            // A null list is rejected, while an empty list is accepted and produces an empty
            // citation.
            if (bibliographies == null)
            {
                throw new ArgumentNullException("bibliography");
            }
            
            string bibtexts = "";
            // Ids are appended in list order, each followed by a comma; null entries are skipped
            // and leave no empty slot.
            foreach (Bibliography item in bibliographies)
            {
                if (item != null)
                {     
                    string noteName = item.BibliographyId.ToString();
                    bibtexts = bibtexts + noteName + ",";
                }
            }

            // TrimEnd removes the trailing separator, so ids a and b give "a,b" and not "a,b,".
            if (bibtexts.EndsWith(","))
            {
                bibtexts = bibtexts.TrimEnd(new char[] { ',' });
            }
            // The joined ids are wrapped as \cit{...}; for an empty or all-null list the result is
            // "\cit{}".
            bibtexts = "\\cit{" + bibtexts + "}";

            return bibtexts;
        }

        /// <summary>
        /// 无缓存下加载附加数据
        /// </summary>
        /// <param name="bibliography">文献</param>
        public void LoadExtraData(ref Bibliography bibliography)
        {
            // Each related set is fetched with its own call keyed by BibliographyId, so one record
            // costs four lookups before status flags are added.
            bibliography.Authors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId).ToArray();
            // The boolean selects which keyword set is read: false fills Keywords and true fills
            // ForeignKeywords, matching the IsForeign split used in LoadExtraDatas.
            bibliography.Keywords = KeywordBLL.GetKeywordContextByBibliographyId(bibliography.BibliographyId, false);
            bibliography.ForeignKeywords = KeywordBLL.GetKeywordContextByBibliographyId(bibliography.BibliographyId, true);
            bibliography.Tags = bibTagBLL.GetTagsByBibliographyId(bibliography.BibliographyId).ToArray();

            // The single record is wrapped in a one-element list so the batch status-flag method
            // can be reused for it.
            AddBibliographyStatusFlags(new List<Bibliography> {bibliography});
            
            // A record that has a FileId but no local full-text path is also flagged as having an
            // attachment; flags are only OR-ed in, so flags already set stay set.
            if (string.IsNullOrEmpty(bibliography.LocalFulltext) && bibliography.FileId != Guid.Empty)
            {
                bibliography.StatusFlags = bibliography.StatusFlags | BibliographyStatusFlag.Attachment;
            }
            // ReadyState is set to Complete only after all the related data and flags above have
            // been filled.
            bibliography.ReadyState = BibliographyReadyState.Complete;
        }

        /// <summary>
        /// 无缓存下加载附加数据
        /// </summary>
        /// <param name="bibliography">文献</param>
        public void LoadExtraData_New(Bibliography bibliography)
        {
            // Loads the same four related sets as LoadExtraData, but computes status flags inline
            // from notes, attachments, FileId and Url.
            bibliography.Authors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId).ToArray();
            bibliography.Keywords = KeywordBLL.GetKeywordContextByBibliographyId(bibliography.BibliographyId, false);
            bibliography.ForeignKeywords = KeywordBLL.GetKeywordContextByBibliographyId(bibliography.BibliographyId, true);
            bibliography.Tags = bibTagBLL.GetTagsByBibliographyId(bibliography.BibliographyId).ToArray();

            // The note check runs only when noteDAL implements INoteDAL; otherwise the Note flag
            // is neither set nor cleared here.
            if ((noteDAL is INoteDAL) && (noteDAL as INoteDAL).GetNoteNumCountByBibliographyId(bibliography.BibliographyId) > 0)
            {
                bibliography.StatusFlags |= BibliographyStatusFlag.Note;
            }

            // The list starts empty so that, when attachmentDAL does not implement IAttachmentDAL,
            // the loop below simply runs zero times.
            List<Attachment> attachments = new List<Attachment>();
            if (attachmentDAL is IAttachmentDAL)
            {
                attachments = (attachmentDAL as IAttachmentDAL).GetAttachmentsByBibliographyId(bibliography.BibliographyId);
            }          
            
            foreach (Attachment attachment in attachments)
            {
                // Attachment types are tested as bit flags in a fixed order: PDF, then Word, then
                // File. A PDF or Word attachment sets Attachment, and LocalLink is set only for an
                // attachment that has the File bit but neither of the other two.
                if ((attachment.Type & AttachmentType.PDF) == AttachmentType.PDF)
                {
                    if ((bibliography.StatusFlags & BibliographyStatusFlag.Attachment) == BibliographyStatusFlag.Attachment)
                    {
                        bibliography.StatusFlags |= BibliographyStatusFlag.Attachment;
                    }

                    bibliography.StatusFlags |= BibliographyStatusFlag.Attachment;
                }
                else if ((attachment.Type & AttachmentType.Word) == AttachmentType.Word)
                {
                    if ((bibliography.StatusFlags & BibliographyStatusFlag.Attachment) == BibliographyStatusFlag.Attachment)
                    {
                        bibliography.StatusFlags |= BibliographyStatusFlag.Attachment;
                    }
                    else
                    {
                        bibliography.StatusFlags |= BibliographyStatusFlag.Attachment;
                    }
                }
                else if ((attachment.Type & AttachmentType.File) == AttachmentType.File)
                {
                    // Flags are only added with |=, so one PDF and one linked file on the same
                    // record give both Attachment and LocalLink.
                    bibliography.StatusFlags |= BibliographyStatusFlag.LocalLink;
                }
            }

            // 兼容原先的逻辑
            if (string.IsNullOrEmpty(bibliography.LocalFulltext) && bibliography.FileId != Guid.Empty)
            {
                // This test looks only at FileId and LocalFulltext, so it can set Attachment even
                // when the attachment list was empty.
                bibliography.StatusFlags = bibliography.StatusFlags | BibliographyStatusFlag.Attachment;
            }

            if (!string.IsNullOrEmpty(bibliography.Url))
            {
                // A non-empty Url adds the Url flag; an empty Url leaves any existing flag in
                // place, because flags are never cleared here.
                bibliography.StatusFlags |= BibliographyStatusFlag.Url;
            }
            
            // ReadyState is set last, after every flag has been applied.
            bibliography.ReadyState = BibliographyReadyState.Complete;
        }

        /// <summary>
        /// Fills related data for many records at once: each related table is read once for the
        /// whole batch instead of once per record, the rows are grouped by bibliography id, and the
        /// groups are then copied onto each record.
        /// </summary>
        public void LoadExtraDatas(List<Bibliography> bibliographies)
        {
            // A null or empty batch returns at once, before any data access.
            if (bibliographies == null || bibliographies.Count < 1)
            {
                return;
            }

            // Each dictionary maps a bibliography id to its grouped rows, except dicInviteUsers,
            // which is keyed by user id.
            Dictionary<Guid, List<Author>> dicAuthors = new Dictionary<Guid, List<Author>>();
            Dictionary<Guid, List<string>> dicKeywords = new Dictionary<Guid, List<string>>();
            Dictionary<Guid, List<string>> dicForeignKeywords = new Dictionary<Guid, List<string>>();
            Dictionary<Guid, List<string>> dicBibtag = new Dictionary<Guid, List<string>>();
            Dictionary<Guid, List<Note>> dicNotes = new Dictionary<Guid, List<Note>>();
            Dictionary<Guid, List<Attachment>> dicAttachments = new Dictionary<Guid, List<Attachment>>();
            Dictionary<Guid, InviteUserInfos> dicInviteUsers = new Dictionary<Guid, InviteUserInfos>();
            // All the fetches below run once per call, with default QueryTerms and SortOrder, and
            // none depend on which bibliographies were passed in.
            List<InviteUserInfos> inviteUsers = InviteUserInfosBLL.GetAllInviteUserInfos();                                                       // 邀请小组
            List<Author> authors = authorDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            List<Keyword> keywords = keywordDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());                                     // 关键词
            List<BibliographyXKeyword> rkbs = bibliographyXKeywordDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());              // 文献关键词关联
            List<BibTag>  bibtags = bibTagDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            List<BibliographyXBibTag> relations = bibliographyXTagDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            List<Note> notes = new List<Note>();
            List<Attachment> attachments = new List<Attachment>();
            // Attachments and notes stay as empty lists when the data-access objects do not
            // implement the expected interfaces, so no attachment or note flags are set in that
            // case.
            if(attachmentDAL is IAttachmentDAL)
            {
                attachments = (attachmentDAL as IAttachmentDAL).GetAttachments();
            }
            if (noteDAL is INoteDAL)
            {
                notes = (noteDAL as INoteDAL).GetNotesAll();                                                                                       // 笔记
            }
         

            // Only the first entry for each UserId is kept; later duplicates are ignored.
            foreach (InviteUserInfos item in inviteUsers)
            {
                if (!dicInviteUsers.ContainsKey(item.UserId))
                {
                    dicInviteUsers.Add(item.UserId, item);
                }
            }

            // Keywords are joined to their bibliographies with a nested loop over both lists, so
            // the cost grows with keywords times relation rows. Names come out in keyword-list
            // order, and a duplicate relation row adds the same name twice.
            foreach (Keyword keyword in keywords)
            {
                foreach (BibliographyXKeyword rkb in rkbs)
                {
                    if (keyword.KeywordId == rkb.KeywordId)
                    {
                        if (rkb.IsForeign)
                        {
                            if (!dicForeignKeywords.ContainsKey(rkb.BibliographyId))
                            {
                                dicForeignKeywords.Add(rkb.BibliographyId, new List<string>());
                            }
                            dicForeignKeywords[rkb.BibliographyId].Add(keyword.Name);
                        }
                        else
                        {
                            if (!dicKeywords.ContainsKey(rkb.BibliographyId))
                            {
                                dicKeywords.Add(rkb.BibliographyId, new List<string>());
                            }
                            dicKeywords[rkb.BibliographyId].Add(keyword.Name);
                        }
                    }
                }
            }

            // Authors are grouped by their own BibliographyId, keeping the order in which they
            // were fetched.
            foreach (Author author in authors)
            {
                if (!dicAuthors.ContainsKey(author.BibliographyId))
                {
                    dicAuthors.Add(author.BibliographyId, new List<Author>());
                }
                dicAuthors[author.BibliographyId].Add(author);
            }

            // Tags are joined to relations the same way keywords are, and each record gets tag
            // names rather than tag objects.
            foreach (BibTag tag in bibtags)
            {
                foreach (BibliographyXBibTag relation in relations)
                {
                    if (relation.BibTagId == tag.TagId)
                    {
                        if (!dicBibtag.ContainsKey(relation.BibliographyId))
                        {
                            dicBibtag.Add(relation.BibliographyId, new List<string>());
                        }
                        dicBibtag[relation.BibliographyId].Add(tag.Name);
                    }
                }
            }
 
            // A dictionary entry is created for every note's bibliography, even when a PDF note
            // below adds nothing to it; this is why the Note flag later checks Count as well as
            // presence.
            foreach (Note note in notes)
            {
                if (!dicNotes.ContainsKey(note.BibliographyId))
                {
                    dicNotes.Add(note.BibliographyId, new List<Note>());
                }
                if (note.IsPDFNote)
                {
                    // A PDF note row is replaced by the notes the FDF parser returns for that
                    // bibliography. For example, if a bibliography has only one PDF note row and
                    // the parser returns an empty list, its entry stays at zero notes and it gets
                    // no Note flag.
                    List<Note> noteList = FDFParser.GetNoteList(note.BibliographyId);
                    if (noteList != null && noteList.Count > 0)
                    {
                        dicNotes[note.BibliographyId].AddRange(noteList);
                    }
                }
                else
                {
                    dicNotes[note.BibliographyId].Add(note);
                }
            }

            // Attachments are grouped by bibliography id so the per-record loop below can test
            // their types.
            foreach (Attachment item in attachments)
            {
                if (!dicAttachments.ContainsKey(item.BibliographyId))
                {
                    dicAttachments.Add(item.BibliographyId, new List<Attachment>());
                }
                dicAttachments[item.BibliographyId].Add(item);
            }

            // Records with no rows in a dictionary are skipped for that field, so their existing
            // Authors, Keywords, ForeignKeywords and Tags values are kept.
            foreach (Bibliography item in bibliographies)
            {
                // The share creator comes from the record's Creator first and falls back to its
                // UserId. An empty Guid never matches, and UserName is preferred over RealName; if
                // neither id matches, ShareCreator is left unchanged.
                if (dicInviteUsers.ContainsKey(item.Creator) && item.Creator != Guid.Empty)
                {
                    if (!string.IsNullOrEmpty(dicInviteUsers[item.Creator].UserName))
                    {
                        item.ShareCreator = dicInviteUsers[item.Creator].UserName;
                    }
                    else
                    {
                        item.ShareCreator = dicInviteUsers[item.Creator].RealName;
                    }
                }
                else if (dicInviteUsers.ContainsKey(item.UserId) && item.UserId != Guid.Empty)
                {
                    if (!string.IsNullOrEmpty(dicInviteUsers[item.UserId].UserName))
                    {
                        item.ShareCreator = dicInviteUsers[item.UserId].UserName;
                    }
                    else
                    {
                        item.ShareCreator = dicInviteUsers[item.UserId].RealName;
                    }
                }
                     
                if (dicAuthors.ContainsKey(item.BibliographyId))
                {
                    // Dictionary lists are copied to arrays, so later changes to the dictionaries
                    // do not affect the record.
                    item.Authors = dicAuthors[item.BibliographyId].ToArray();
                }
                if (dicForeignKeywords.ContainsKey(item.BibliographyId))
                {
                    item.ForeignKeywords = dicForeignKeywords[item.BibliographyId].ToArray();
                }
                if (dicKeywords.ContainsKey(item.BibliographyId))
                {
                    item.Keywords = dicKeywords[item.BibliographyId].ToArray();
                }
                if (dicBibtag.ContainsKey(item.BibliographyId))
                {
                    item.Tags = dicBibtag[item.BibliographyId].ToArray();
                }
                
                // Attachment flags follow the same type order as LoadExtraData_New: PDF or Word
                // sets Attachment, and File alone sets LocalLink.
                if (dicAttachments.ContainsKey(item.BibliographyId) && dicAttachments[item.BibliographyId].Count > 0)
                {
                    foreach (Attachment attachment in dicAttachments[item.BibliographyId])
                    {
                        if ((attachment.Type & AttachmentType.PDF) == AttachmentType.PDF)
                        {
                            if ((item.StatusFlags & BibliographyStatusFlag.Attachment) == BibliographyStatusFlag.Attachment)
                            {
                                item.StatusFlags |= BibliographyStatusFlag.Attachment;
                            }
                            item.StatusFlags |= BibliographyStatusFlag.Attachment;
                        }
                        else if ((attachment.Type & AttachmentType.Word) == AttachmentType.Word)
                        {
                            if ((item.StatusFlags & BibliographyStatusFlag.Attachment) == BibliographyStatusFlag.Attachment)
                            {
                                item.StatusFlags |= BibliographyStatusFlag.Attachment;
                            }
                            else
                            {
                                item.StatusFlags |= BibliographyStatusFlag.Attachment;
                            }
                        }
                        else if ((attachment.Type & AttachmentType.File) == AttachmentType.File)
                        {
                            item.StatusFlags |= BibliographyStatusFlag.LocalLink;
                        }
                    }
                }

                // The Count test matters because PDF notes can leave an entry that exists but is
                // empty.
                if (dicNotes.ContainsKey(item.BibliographyId) && dicNotes[item.BibliographyId].Count > 0)
                {
                    item.StatusFlags |= BibliographyStatusFlag.Note;
                }

                // 兼容原先的逻辑
                if (string.IsNullOrEmpty(item.LocalFulltext) && item.FileId != Guid.Empty)
                {
                    // The FileId rule is applied regardless of the attachment rows, as in the
                    // single-record loaders.
                    item.StatusFlags = item.StatusFlags | BibliographyStatusFlag.Attachment;
                }

                if (!string.IsNullOrEmpty(item.Url))
                {
                    // A non-empty Url adds the Url flag; as elsewhere, flags are only added and
                    // never removed.
                    item.StatusFlags |= BibliographyStatusFlag.Url;
                }
            }
        }

        /// <summary>
        /// 获取文献类型显示名
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public string GetDisplayName(string typeName)
        {
            // Type names are matched exactly and case-sensitively; any unknown value, including
            // null or "journal" in lower case, falls to the default and gets the same display name
            // as "General".
            switch (typeName)
            {
                case "Journal":
                    return "期刊文章";
                case "Newspaper":
                    return "报纸文章";
                case "Conference":
                    return "会议文章";
                case "Degree":
                    return "学位论文";
                case "Book":
                    return "图书";
                case "Report":
                    return "报告";
                case "Standard":
                    return "标准";
                case "Patent":
                    return "专利";
                case "Collection":
                    return "汇编";
                case "Archive":
                    return "档案";
                case "Ancient":
                    return "古籍";
                case "Reference":
                    return "参考工具";
                case "Database":
                    return "数据库";
                case "Software":
                    return "软件";
                case "EBulletin":
                    return "电子公告";
                case "General":
                    return "通用";
                default:
                    return "通用";
            }
        }
    }
}
