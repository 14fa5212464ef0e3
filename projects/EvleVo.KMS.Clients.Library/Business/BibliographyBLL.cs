/*
 * Business operations for bibliography records: creating, copying, updating, removing from folders
 * and deleting, along with their authors, keywords, foreign keywords, tags, notes, attachments and
 * folder links. Each write runs inside a TransactionScope, and nested calls join the caller's
 * ambient transaction through the Required option (the default) instead of committing alone;
 * Create from CopyBibliography and Update from Delete are examples. After the database changes,
 * most operations report the bibliography to Synchronization with an OperationType. Several then
 * update the CacheData singleton once their scope has been disposed. Keyword rows are shared
 * between bibliographies through BibliographyXKeyword links, so removing a link deletes the
 * keyword only when no other link to it remains.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Tool;
using System.Transactions;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    using Resources = EvleVo.KMS.Clients.Resources.Resources;
	/// <summary>
	/// 文献数据的业务实现类。
	/// </summary>
	public partial class BibliographyBLL
	{
        private static Comparison<string> stringComparison = null;

		#region --delegate										委托

        /// <summary>
        /// Both delegate fields are static, so they are shared by every instance of this class.
        /// </summary>
        private static UpdateBibliography updateBibliographyHandler;
        private static UpdateBibliography updateBibliographyCallback;

		#endregion

		/// <summary>
		/// 构造函数。
		/// </summary>
		public BibliographyBLL()
		{
		}

		#region --create methond											创建

		/// <summary>
		/// 创建文献。
		/// </summary>
		/// <param name="bibliography"></param>
		/// <param name="folder"></param>
		/// <param name="isShow"></param>
		public void Create(Bibliography bibliography, Folder folder, bool isShow)
		{
			// Core creation path: it validates, fills a default title, then inserts the
			// bibliography, authors, keywords, tags, folder link and URL attachment in one
			// transaction. When isShow is false, synchronization and the cache are skipped, and
			// isShow is passed on to the author and keyword creators.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");
			if (null == folder)
				throw new ArgumentNullException("folder");

			#region 数据处理

			// The default title is applied before CheckData runs, so an empty title never reaches
			// the check.
			if (string.IsNullOrEmpty(bibliography.Title))
				bibliography.Title = Resources.Str_Temp_DefaultBibliographyTitle;

			#endregion

			try
			{
				// CheckData runs outside the transaction. A TitleNotFoundException is rethrown
				// without logging; any other exception is written to the event log and rethrown.
				CheckData(bibliography);

				// Required joins an ambient transaction if one exists; the timeout here is two
				// minutes (0 h, 2 min, 0 s).
				using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required,
					new TimeSpan(0, 2, 0)))
				{
					Attachment atta = null;
					// A non-empty Url marks a web page: the access date is stamped and a URL
					// attachment is built now, but it is only stored after the folder link, near
					// the end of the scope. It copies BibliographyId as it stands at this point.
					if (!string.IsNullOrEmpty(bibliography.Url))
					{
						//如果是网页
						bibliography.AccessedDate = DateTime.Now;

						atta = new Attachment()
						{
							AttachmentId = Guid.NewGuid(),
							Address = bibliography.Url,
							BibliographyId = bibliography.BibliographyId,
							DateCreated = DateTime.Now,
							Deleted = ItemDeleted.None,
							LastUpdate = DateTime.Now,
							Title = "网页",
							Type = AttachmentType.URL
						};
					}
					// The owner is always the current user, overriding any UserId the caller set.
					bibliography.UserId = UserContext.Current.UserId;
					bibliographyDAL.Insert(bibliography);

					if (null != bibliography.Authors && 0 < bibliography.Authors.Length)
					{
						foreach (Author author in bibliography.Authors)
						{
							// Each author receives a fresh id here, replacing whatever id it
							// carried before insertion.
							author.AuthorId = Guid.NewGuid();
							authorBLL.Create(author, bibliography.BibliographyId, isShow);
						}
					}

					if (null != bibliography.Keywords && 0 < bibliography.Keywords.Length)
					{
						// Order counts only non-empty entries, so Keywords = {"a", "", "b"} gives
						// "a" order 1 and "b" order 2. A new KeywordId is generated for every
						// stored entry.
						int order = 0;
						foreach (string keyword in bibliography.Keywords)
						{
							if (!string.IsNullOrEmpty(keyword))
							{
								order++;
								Keyword keywords = new Keyword()
								{
									KeywordId = Guid.NewGuid(),
									Name = keyword
								};
								BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword()
								{
									BibliographyId = bibliography.BibliographyId,
									KeywordId = keywords.KeywordId,
									IsForeign = false,
									Order = order
								};
								keywordBLL.Insert(keywords, bibliographyXKeyword, isShow);
							}
						}
					}
					if (null != bibliography.ForeignKeywords && 0 < bibliography.ForeignKeywords.Length)
					{
						// Foreign keywords are numbered separately from 1 and flagged IsForeign =
						// true, so the two lists keep independent orders.
						int fkOrder = 0;
						foreach (string keyword in bibliography.ForeignKeywords)
						{
							if (!string.IsNullOrEmpty(keyword))
							{
								fkOrder++;
								Keyword keywords = new Keyword()
								{
									KeywordId = Guid.NewGuid(),
									Name = keyword
								};
								BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword()
								{
									BibliographyId = bibliography.BibliographyId,
									KeywordId = keywords.KeywordId,
									IsForeign = true,
									Order = fkOrder
								};
								keywordBLL.Insert(keywords, bibliographyXKeyword, isShow);
							}
						}
					}

					//新增标签。
					if (null != bibliography.Tags && bibliography.Tags.Length > 0)
					{
						foreach (string name in bibliography.Tags)
						{
							// Tags are created whatever the value of isShow.
							bibTagBLL.CreateTag(name, bibliography);
						}
					}

					if (isShow)
					{
						// The new bibliography is reported as an Insert before its folder link and
						// attachment are written.
						SynchronizationBibliography(OperationType.Insert, bibliography.BibliographyId);
					}

					// An empty FolderId means no folder, and the bibliography is created without a
					// folder link.
					if (folder.FolderId != Guid.Empty)
					{
						BibliographyXFolder bibliographyXfolder = new BibliographyXFolder();
						bibliographyXfolder.BibliographyId = bibliography.BibliographyId;
						bibliographyXfolder.FolderId = folder.FolderId;

						// Contains prevents a second link for the same bibliography and folder.
						// The new link is synchronized as an Update of the bibliography.
						if (!Contains(bibliography.BibliographyId, folder.FolderId))
						{
							bibliographyXFolderDAL.Add(bibliographyXfolder);

							if (isShow)
							{
								SynchronBibliographyXFolder(OperationType.Update,
									bibliography.BibliographyId);
							}

						}
					}
					if (null != atta)
					{
						attachmentBLL.Create(atta, bibliography);
					}
					// Nothing is committed unless this line is reached; an exception before it
					// rolls back every insert above.
					ts.Complete();
				}

				if (isShow)
				{
					// The cache changes only after the scope is disposed, and only when isShow is
					// true.
					CacheData.GetInstance().AddBibliography(bibliography, folder.FolderId);
				}
			}
			catch (TitleNotFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				EventLogProcess.Write(ex);
				throw;
			}
		}

		/// <summary>
		/// 获取文献列表。
		/// </summary>
		/// <param name="queryTerms"></param>
		/// <param name="sortOrder"></param>
		/// <returns></returns>
		public List<Bibliography> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
		{
			// Both arguments are required; the query is passed straight to the data layer.
			if (null == queryTerms)
				throw new ArgumentNullException("QueryTerms");
			if (null == sortOrder)
				throw new ArgumentNullException("SortOrder");

			return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
		}

		/// <summary>
		/// 创建文献。
		/// </summary>
		/// <param name="bibliography"></param>
		/// <param name="folder"></param>
		public void Create(Bibliography bibliography, Folder folder)
		{
			// Public entry for new bibliographies. It resets creation and update times, makes the
			// current user the owner, sets Creator to Guid.Empty and Shared to false, and runs
			// JudgeBibliographyIntegrality. It then creates with isShow true, so the result is
			// synchronized and cached.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");
			if (null == folder)
				throw new ArgumentNullException("folder");

			bibliography.DateCreated = DateTime.Now;
			bibliography.LastUpdate = DateTime.Now;
			bibliography.UserId = UserContext.Current.UserId;
			bibliography.Creator = Guid.Empty;

			bibliography.Shared = false;

			JudgeBibliographyIntegrality(bibliography);
			Create(bibliography, folder, true);
		}

		#endregion

		#region --copy methond										文献拷贝

		/// <summary>
		/// 拷贝文献到指定文件夹下。
		/// </summary>
		/// <param name="bibliography"></param>
		/// <param name="folder"></param>
		/// <returns></returns>
		public bool CopyBibliography(Bibliography bibliography, Folder folder)
		{
			// Copying starts with the stored file: CopyUserFile receives the session, the file id
			// and the original owner's UserId. Database records are copied only when it returns
			// true; on false the method returns false and writes nothing.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");
			if (null == folder)
				throw new ArgumentNullException("folder");

			bool result = synchronizeProcess.CopyUserFile(UserContext.SessionId, bibliography.FileId, bibliography.UserId);
			if (result)
			{
				// Notes and attachments are read from the original before the clone exists, so the
				// lists hold only the source's items.
				using (TransactionScope ts = new TransactionScope())
				{
					//原始文献的笔记列表
					List<Note> noteList = noteBLL.GetNotesByBibliographyId(bibliography.BibliographyId);
					//原始文献的附件列表
					List<Attachment> attachList = attachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);

					Bibliography bibliographyNew = new Bibliography();
					// The clone gets a new id and ShareBib as its source type. Create then stamps
					// it as owned by the current user with Creator empty.
					bibliographyNew = bibliography.Clone() as Bibliography;
					bibliographyNew.BibliographyId = Guid.NewGuid();
					bibliographyNew.SourceType = BibSourceType.ShareBib;
					Create(bibliographyNew, folder);

					// Each note and attachment read from the original is reused with only a new id
					// and is attached to the clone.
					foreach (Note note in noteList)
					{
						note.NoteId = Guid.NewGuid();
						noteBLL.Create(note, bibliographyNew);
					}

					foreach (Attachment attach in attachList)
					{
						attach.AttachmentId = Guid.NewGuid();
						attachmentBLL.Create(attach, bibliographyNew);
					}
					ts.Complete();
				}
				// After the copy commits, the refresh event is raised with the original
				// bibliography and 1, if a handler is attached.
				if (null != RefurbishBibliography)
					RefurbishBibliography(bibliography, 1);
			}

			return result;
		}

		#endregion

		#region --update method										更新

		/// <summary>
		/// 更新文献。
		/// </summary>
		/// <param name="bibliography"></param>
		public void Update(Bibliography bibliography)
		{
			// Full update: every author, keyword link and tag link of the bibliography is removed
			// and rebuilt from the object's arrays in one transaction. The cached copy is replaced
			// afterwards.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");

			bibliography.LastUpdate = DateTime.Now;

			// Validation and JudgeBibliographyIntegrality run before the transaction opens, so a
			// failure there changes nothing stored.
			CheckData(bibliography);

			JudgeBibliographyIntegrality(bibliography);

			using (TransactionScope ts = new TransactionScope())
			{
				bibliographyDAL.Update(bibliography);

				SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);

				// ToArray takes a snapshot of the authors, which are then deleted directly through
				// authorDAL.
				Author[] existingAuthors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId).ToArray();
				foreach (Author author in existingAuthors)
				{
					authorDAL.Delete(author.AuthorId);
				}

				// Each link is removed before the keyword's remaining links are counted, so the
				// Keyword row is deleted only when this bibliography alone used it. A keyword
				// linked to two bibliographies keeps its row after one link goes.
				List<BibliographyXKeyword> list = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
				foreach (BibliographyXKeyword item in list)
				{
					bibliographyXKeywordDAL.Remove(item);
					List<BibliographyXKeyword> remainingLinks = keywordBLL.GetBibliographyXKeywordsByKeywordId(item.KeywordId);
					if (0 >= remainingLinks.Count)
					{
						keywordDAL.Delete(item.KeywordId);
					}
				}

				// Only the bibliography–tag links are removed; the tag rows themselves are not
				// deleted here.
				List<BibliographyXBibTag> tagLinks = bibTagBLL.GetBibliographyXTagsByBibliographyId(bibliography.BibliographyId);
				foreach (BibliographyXBibTag item in tagLinks)
				{
					bibliographyXTagDAL.Remove(item);
				}

				// Authors are recreated with the ids they carry; unlike the three-argument Create,
				// no new AuthorId is generated.
				if (null != bibliography.Authors && 0 < bibliography.Authors.Length)
				{
					foreach (Author author in bibliography.Authors)
					{
						authorBLL.Create(author, bibliography.BibliographyId);
					}
				}

				if (null != bibliography.Keywords && 0 < bibliography.Keywords.Length)
				{
					// Here order counts every entry, empty strings included, so {"a", "", "b"}
					// yields orders 1, 2 and 3 with an empty-named keyword at 2.
					int order = 0;
					foreach (string keyword in bibliography.Keywords)
					{
						order++;
						Keyword keywords = new Keyword()
						{
							KeywordId = Guid.NewGuid(),
							Name = keyword
						};
						BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword()
						{
							BibliographyId = bibliography.BibliographyId,
							IsForeign = false,
							Order = order,
							KeywordId = keywords.KeywordId
						};
						keywordBLL.Insert(keywords, bibliographyXKeyword);
					}
				}
				if (null != bibliography.ForeignKeywords && 0 < bibliography.ForeignKeywords.Length)
				{
					int fkOrder = 0;
					foreach (string keyword in bibliography.ForeignKeywords)
					{
						fkOrder++;
						Keyword keywords = new Keyword()
						{
							KeywordId = Guid.NewGuid(),
							Name = keyword
						};
						BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword()
						{
							BibliographyId = bibliography.BibliographyId,
							KeywordId = keywords.KeywordId,
							IsForeign = true,
							Order = fkOrder
						};
						keywordBLL.Insert(keywords, bibliographyXKeyword);
					}
				}

				//新增标签。
				if (null != bibliography.Tags && bibliography.Tags.Length > 0)
				{
					foreach (string name in bibliography.Tags)
					{
						bibTagBLL.CreateTag(name, bibliography);
					}
				}
				ts.Complete();
			}
			// The cache is refreshed after the scope is disposed.
			CacheData.GetInstance().UpdateBibliography(bibliography);
		}

		/// <summary>
		/// 更新文献基本信息。
		/// </summary>
		/// <param name="bibliography"></param>
		public void UpdateBibliography(Bibliography bibliography)
		{
			// Writes only the bibliography row and LastUpdate. Authors, keywords and tags stay as
			// stored, and CheckData is not run.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");

			bibliography.LastUpdate = DateTime.Now;

			using (TransactionScope ts = new TransactionScope())
			{
				bibliographyDAL.Update(bibliography);

				SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
				ts.Complete();
			}
			CacheData.GetInstance().UpdateBibliography(bibliography);
		}

		/// <summary>
		/// 更新文献基本信息（带是否同步标志）。
		/// </summary>
		/// <param name="bibliography"></param>
		/// <param name="isSyn"></param>
		public void UpdateBibliography(Bibliography bibliography, bool isSyn)
		{
			// Same as the single-argument overload, except that synchronization happens only when
			// isSyn is true; the cache is updated either way.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");

			bibliography.LastUpdate = DateTime.Now;
			using (TransactionScope ts = new TransactionScope())
			{
				bibliographyDAL.Update(bibliography);
				if (isSyn)
				{
					SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
				}
				ts.Complete();
			}
			CacheData.GetInstance().UpdateBibliography(bibliography);
		}

		/// <summary>
		/// 更新文献的作者信息。
		/// </summary>
		/// <param name="bibliography"></param>
		public void UpdateBibliographyAndAuthor(Bibliography bibliography)
		{
			// Replaces the authors only: existing ones are deleted, the object's Authors are
			// recreated, and the bibliography is synchronized as an Update. LastUpdate and the
			// cache are not touched.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");

			using (TransactionScope ts = new TransactionScope())
			{
				Author[] existingAuthors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId).ToArray();
				foreach (Author author in existingAuthors)
				{
					authorDAL.Delete(author.AuthorId);
				}

				if (null != bibliography.Authors && 0 < bibliography.Authors.Length)
				{
					foreach (Author author in bibliography.Authors)
					{
						authorBLL.Create(author, bibliography.BibliographyId);
					}
				}

				SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
				ts.Complete();
			}
		}

		/// <summary>
		/// 更新文献的关键词信息。
		/// </summary>
		/// <param name="bibliography"></param>
		public void UpdateBibliographyAndKeyword(Bibliography bibliography)
		{
			// Replaces only the ordinary keywords. Links whose IsForeign is not true are removed,
			// so foreign keywords survive.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");
			using (TransactionScope ts = new TransactionScope())
			{
				List<BibliographyXKeyword> list = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
				foreach (BibliographyXKeyword item in list)
				{
					if (true != item.IsForeign)
					{
						bibliographyXKeywordDAL.Remove(item);
						List<BibliographyXKeyword> remainingLinks = keywordBLL.GetBibliographyXKeywordsByKeywordId(item.KeywordId);
						if (0 >= remainingLinks.Count)
						{
							keywordDAL.Delete(item.KeywordId);
						}
					}
				}
				// New keywords are numbered from 1 in array order, empty entries included.
				if (null != bibliography.Keywords && 0 < bibliography.Keywords.Length)
				{
					int order = 0;
					foreach (string keyword in bibliography.Keywords)
					{
						order++;
						Keyword keywords = new Keyword()
						{
							KeywordId = Guid.NewGuid(),
							Name = keyword
						};
						BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword()
						{
							BibliographyId = bibliography.BibliographyId,
							IsForeign = false,
							Order = order,
							KeywordId = keywords.KeywordId
						};
						keywordBLL.Insert(keywords, bibliographyXKeyword);
					}
				}
				SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
				ts.Complete();
			}
		}

		/// <summary>
		/// 更新文献的外文关键词信息。
		/// </summary>
		/// <param name="bibliography"></param>
		public void UpdateBibliographyAndForeignKeyword(Bibliography bibliography)
		{
			// Counterpart of UpdateBibliographyAndKeyword for foreign keywords: only links with
			// IsForeign true are removed and rebuilt, numbered from 1.
			if (null == bibliography)
				throw new ArgumentNullException("bibliography");

			using (TransactionScope ts = new TransactionScope())
			{
				List<BibliographyXKeyword> list = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
				foreach (BibliographyXKeyword item in list)
				{
					if (true == item.IsForeign)
					{
						bibliographyXKeywordDAL.Remove(item);
						List<BibliographyXKeyword> remainingLinks = keywordBLL.GetBibliographyXKeywordsByKeywordId(item.KeywordId);
						if (0 >= remainingLinks.Count)
						{
							keywordDAL.Delete(item.KeywordId);
						}
					}
				}
				if (null != bibliography.ForeignKeywords && 0 < bibliography.ForeignKeywords.Length)
				{
					int order = 0;
					foreach (string keyword in bibliography.ForeignKeywords)
					{
						order++;
						Keyword keywords = new Keyword()
						{
							KeywordId = Guid.NewGuid(),
							Name = keyword
						};
						BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword()
						{
							BibliographyId = bibliography.BibliographyId,
							KeywordId = keywords.KeywordId,
							IsForeign = true,
							Order = order
						};
						keywordBLL.Insert(keywords, bibliographyXKeyword);
					}
				}
				SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
				ts.Complete();
			}
		}

		/// <summary>
		/// 加载用户信息。
		/// </summary>
		public void UpdateLoadBibliographies()
		{
			// For each i from 1 to 5, one new Guid is generated and passed with i to UpdateId on
			// the bibliography, author, keyword and attachment stores. All four therefore receive
			// the same Guid for a given i. Any exception is logged and not rethrown, and nothing
			// is committed in that case.
			try
			{
				using (TransactionScope ts = new TransactionScope())
				{
					for (int i = 1; i < 6; i++)
					{
						Guid g = Guid.NewGuid();
						bibliographyDAL.UpdateId(g, i);
						authorDAL.UpdateId(g, i);
						keywordDAL.UpdateId(g, i);
						attachmentDAL.UpdateId(g, i);
					}
					ts.Complete();
				}
			}
			catch (Exception ex)
			{
				EventLogProcess.Write(ex);
			}
		}

		/// <summary>
		/// 更新fileID
		/// </summary>
		/// <param name="item"></param>
		public void UpdateBibliographyFileId(Bibliography item)
		{
			// Runs only when the data object implements IBibliographyDAL; otherwise the call does
			// nothing. No transaction, synchronization or cache update is involved.
			if (bibliographyDAL is IBibliographyDAL)
			{
				(bibliographyDAL as IBibliographyDAL).UpdateBibliography(item);
			}
		}

		#endregion

		#region delete method											删除

		/// <summary>
		/// 从指定的文件夹中移除文献。
		/// </summary>
		/// <param name="bibliographyId"></param>
		/// <param name="folderId"></param>
		public void RemoveFolder(Guid bibliographyId, Guid folderId)
		{
			// Removes just this folder's link; links to other folders and the bibliography itself
			// remain. The current-folder cache entry is dropped after commit.
			using (TransactionScope ts = new TransactionScope())
			{
				//从文献-文件夹中间表中删除记录.
				bibliographyXFolderDAL.Remove(new BibliographyXFolder()
				{
					BibliographyId = bibliographyId,
					FolderId = folderId
				});

				Synchronization.Synchronize(ItemType.Bibliography, bibliographyId, OperationType.Update);

				ts.Complete();
			}

			CacheData.GetInstance().DelBibliographyFromCurrnt(bibliographyId, folderId);
		}

		/// <summary>
		/// 删除指定文献。
		/// </summary>
		/// <param name="bibliography"></param>
		public void Delete(Bibliography bibliography)
		{
			// Defaults to a soft delete.
			Delete(bibliography, false);
		}

		/// <summary>
		/// 删除指定文献（带是否永久删除标志）。
		/// </summary>
		/// <param name="bibliography"></param>
		/// <param name="permanent"></param>
		public void Delete(Bibliography bibliography, bool permanent)
		{
			// The timeout is ten minutes (0 h, 10 min, 0 s). The scope also encloses the nested
			// Update or RemoveKeyword calls, which join it.
			using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required
				, new TimeSpan(0, 10, 0)))
			{
				QueryTerms queryTerms = new QueryTerms(

					new Term(typeof(BibliographyXFolder), "BibliographyId",
						bibliography.BibliographyId, MatchMode.Equals)
				);
				SortOrder sortOrder = new SortOrder();

				// Every folder link is removed, in both the permanent and the soft case.
				List<BibliographyXFolder> list =
					bibliographyXFolderDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);

				foreach (BibliographyXFolder link in list)
				{
					bibliographyXFolderDAL.Remove(link);
				}
				if (permanent)
				{
					// Permanent deletion removes dependants first and the bibliography row last,
					// then reports a Delete.
					List<Note> notes = noteBLL.GetNotesByBibliographyId(bibliography.BibliographyId);
					foreach (Note note in notes)
					{
						noteBLL.Delete(note, bibliography);
					}

					List<Attachment> attachments = attachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
					foreach (Attachment attachment in attachments)
					{
						attachmentBLL.Delete(attachment, bibliography);
					}

					List<Author> authors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
					foreach (Author author in authors)
					{
						authorBLL.Delete(author);
					}

					List<BibliographyXBibTag> bibliographyXBibTags = bibTagBLL.GetBibliographyXTagsByBibliographyId(bibliography.BibliographyId);
					foreach (BibliographyXBibTag data in bibliographyXBibTags)
					{
						bibliographyXTagDAL.Remove(data);
					}

					List<BibliographyXKeyword> keywordLinks =
						keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
					foreach (BibliographyXKeyword item in keywordLinks)
					{
						// RemoveKeyword drops each link, deletes orphaned keywords and reports an
						// Update for each keyword before the final Delete report.
						RemoveKeyword(bibliography.BibliographyId, item.KeywordId);
					}
					bibliographyDAL.Delete(bibliography.BibliographyId);
					Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Delete);
				}
				else
				{
					#region 取消文献分享.
					// A non-empty Creator marks a shared bibliography, and sharing is cleared.
					// Each share-folder link is removed only when the remote
					// DeleteShareBibliography for its group returns 0; other results leave that
					// link in place.
					if (bibliography.Creator != Guid.Empty)
					{
						bibliography.Creator = Guid.Empty;
						bibliography.ShareCreator = String.Empty;

						QueryTerms queryTermsBibliographyXShareFolder = new QueryTerms(

						new Term(typeof(ShareFolderXBibliography), "BibliographyId",
							bibliography.BibliographyId, MatchMode.Equals));

						List<ShareFolderXBibliography> listBibliographyXShareFolder =
							bibliographyXShareFolderDAL.SelectItemSetByQueryTerms(queryTermsBibliographyXShareFolder, new SortOrder());

						foreach (ShareFolderXBibliography item in listBibliographyXShareFolder)
						{
							int result = synchronizeProcess.DeleteShareBibliography(UserContext.SessionId, bibliography.BibliographyId, item.GroupId);
							if (0 == result)
							{
								bibliographyXShareFolderDAL.Remove(item);
							}
						}
					}
					#endregion

					// A soft delete sets only the Deleted flag and goes through Update. Update
					// runs its checks and rebuilds authors, keywords and tags within this
					// transaction.
					bibliography.Deleted = ItemDeleted.Deleted;
					Update(bibliography);
				}
				ts.Complete();
			}
			// Both delete modes drop the bibliography from every cached list once the scope is
			// disposed.
			CacheData.GetInstance().DelBibliographyFromAll(bibliography.BibliographyId);
		}

		/// <summary>
		/// 移除指定文献的关键词。
		/// </summary>
		/// <param name="bibliographyId"></param>
		/// <param name="keywordId"></param>
		public void RemoveKeyword(Guid bibliographyId, Guid keywordId)
		{
			// Removes one bibliography–keyword link, deletes the keyword when no link to it
			// remains, and reports the bibliography as updated.
			using (TransactionScope ts = new TransactionScope())
			{
				bibliographyXKeywordDAL.Remove(new BibliographyXKeyword()
				{
					BibliographyId = bibliographyId,
					KeywordId = keywordId
				});

				if (0 >= keywordBLL.GetBibliographyXKeywordsByKeywordId(keywordId).Count)
				{
					keywordDAL.Delete(keywordId);
				}
				Synchronization.Synchronize(ItemType.Bibliography, bibliographyId, OperationType.Update);

				ts.Complete();
			}
		}

		#endregion
	}
}
