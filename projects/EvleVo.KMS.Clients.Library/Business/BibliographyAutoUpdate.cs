/*
 * Runs an endless background job that fills in bibliography records flagged for automatic update.
 * Each pass reads the all-field setting and loads the flagged, non-deleted records, oldest first.
 * For each record it searches by title with MetaSearch and copies values from the result onto the
 * record by reflection. It then clears the flag, saves the record and raises the start and
 * complete events. AutoUpdateStart runs this loop on a background thread.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Analyzer;
using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using EvleVo.KMS.Clients.Configuration;
using System.Reflection;
using System.Threading;

namespace EvleVo.KMS.Clients.Business
{
	/// <summary>
	/// 题录自动补全
	/// </summary>
	public class BibliographyAutoUpdate
	{
		private BibliographyBLL bibliographyBll = new BibliographyBLL();
		
		/// <summary>
		/// Obtained for the user who is current at each use, so later user changes are followed.
		/// </summary>
		private static PhysicalData<Bibliography> bibliographyDAL
		{
			get { return PhysicalData<Bibliography>.GetInstance(UserContext.Current.UserId); }
		}

		/// <summary>
		/// 开始后台任务事件
		/// </summary>
		public static event StartBackMissionItemHandler StartBackMission
			= new StartBackMissionItemHandler(delegate
																				{
																				});

		/// <summary>
		/// 完成后台任务事件
		/// </summary>
		public static event CompleteBackMissionItemHandler CompleteBackMission
			= new CompleteBackMissionItemHandler(delegate
																						{
																						});

		/// <summary>
		/// 更新后台任务事件
		/// </summary>
		public static event UpdateBackMissinItemHandler UpdateBackMission
			= new UpdateBackMissinItemHandler(delegate
																				{
																				});
		
		/// <summary>
		/// The loop never returns. Exceptions from reading the setting, querying or updating one
		/// record are logged, so the thread keeps running.
		/// </summary>
		public void AutoUpdateBibliographies()
		{
			while (true)
			{
				// If the setting cannot be read, this stays false and only empty fields are
				// filled.
				bool allField = false;
				try
				{
					allField = Setting.IsAllFieldUpdate;
				}
				catch (Exception e)
				{
					EventLogProcess.Write(e);
				}
				List<Bibliography> bibliographyList = null;
				try
				{
					// A failed query leaves the list null, which takes the same 60-second wait as
					// an empty result.
					bibliographyList = GetNeedUpdateBibliographies();
				}
				catch (Exception ex)
				{
					EventLogProcess.Write(ex);
				}
				// When every record succeeds there is no wait. The next query finds fewer records
				// because each saved record had its flag cleared.
				if (bibliographyList != null && bibliographyList.Count > 0)
				{
					bool failed = false;
					foreach (Bibliography bibliography in bibliographyList)
					{
						try
						{
							AutoUpdateBibliography(bibliography, allField);
						}
						catch (Exception ex)
						{
							EventLogProcess.Write(ex);
							failed = true;
						}
					}
					// A record that failed keeps its flag, so wait before querying again.
					if (failed)
					{
						Thread.Sleep(60000);
					}
				}
				else
				{
					Thread.Sleep(60000);
				}
			}

		}

		private List<Bibliography> GetNeedUpdateBibliographies()
		{
			// Selects records with AutoUpdate equal to true and Deleted equal to ItemDeleted.None,
			// sorted by DateCreated ascending.
			QueryTerms queryTerms = new QueryTerms(new Term(typeof(Bibliography), "AutoUpdate",
																		 true,
																		 MatchMode.Equals));
			Term deletedTerm = new Term(typeof(Bibliography), "Deleted", ItemDeleted.None,
																		 MatchMode.Equals);
			queryTerms.Add(deletedTerm);
			SortOrder sortOrder=new SortOrder();
			sortOrder.Add(new SortField(typeof(Bibliography), "DateCreated",SortDirection.Ascending));
			return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
		}

		private void AutoUpdateBibliography(Bibliography bibliography, bool isAllFieldUpdate)
		{
			// The same args object goes to both events. If the search or a save throws,
			// CompleteBackMission is not raised and the exception reaches the loop.
			BackMissionEventArgs args = new BackMissionEventArgs();
			args.Type = BackMissionType.AutoUpdate;
			args.Status = BackMissionStatus.Unstarted;
			args.Message = string.Format("题录名称:{0}", bibliography.Title);
			StartBackMission(null, args);

			MetaSearch metaSearch = new MetaSearch(bibliography.Title);
			Ixririo.EvleVo.Model.Bibliography bibliographyWeb = metaSearch.Search();

			// The flag is cleared before saving, so a record with no web match also leaves the
			// queue once it is saved.
			bibliography.AutoUpdate = false;
			if (bibliographyWeb != null)
			{
				if (isAllFieldUpdate)
				{
					UpdateAllField(bibliographyWeb, ref bibliography);
				}
				else
				{
					UpdateField(bibliographyWeb, ref bibliography);
				}
				//author.
				if (bibliographyWeb.Authors!=null && bibliographyWeb.Authors.Length>0)
				{
					bibliographyBll.UpdateBibliographyAndAuthor(bibliography);
				}
				if (bibliographyWeb.Keywords != null && bibliographyWeb.Keywords.Length > 0)
				{
					bibliographyBll.UpdateBibliographyAndKeyword(bibliography);
				}
				if (bibliographyWeb.ForeignKeywords != null && bibliographyWeb.ForeignKeywords.Length > 0)
				{
					bibliographyBll.UpdateBibliographyAndForeignKeyword(bibliography);
				}

				// The main record is saved after the author and keyword updates. Those updates run
				// only when the web result has entries for them.
				bibliographyBll.UpdateBibliography(bibliography);
			}
			else
			{
				// With no match, the only change saved is the cleared flag.
				bibliographyBll.UpdateBibliography(bibliography);
			}

			CompleteBackMission(null, args);
		}

		/// <summary>
		/// 更新所有字段
		/// </summary>
		/// <param name="bibliography"></param>
		/// <param name="clientBibliography"></param>
		public void UpdateAllField(Ixririo.EvleVo.Model.Bibliography bibliography, ref Bibliography clientBibliography)
		{
			if (bibliography == null || clientBibliography == null)
				return;
			// Every non-null value on the web model is copied to the client property with the same
			// name, overwriting what is there. For example, a web Title replaces the client's
			// Title.
			Type clienttype = clientBibliography.GetType();
			foreach (PropertyInfo pi in bibliography.GetType().GetProperties())
			{
				try
				{
					if (pi.Name == "BibliographyId")
						continue;
					object value = pi.GetValue(bibliography, null);
					// Skipping Guid and bool values keeps client ids and flags such as the
					// just-cleared AutoUpdate.
					if (value == null || value is Guid || value is bool)
						continue;
					PropertyInfo pic = clienttype.GetProperty(pi.Name);
					if (pic != null)
						pic.SetValue(clientBibliography, value, null);

				}
				catch (Exception ex)
				{
					// A failure on one property, such as a type mismatch in SetValue, is logged
					// and the copy goes on with the next property.
					EventLogProcess.Write(ex);
				}
			}

		}
		/// <summary>
		/// 更新内容为空的字段
		/// </summary>
		/// <param name="bibliographyWeb"></param>
		/// <param name="clientBibliography"></param>
		public void UpdateField(Ixririo.EvleVo.Model.Bibliography bibliographyWeb, ref Bibliography clientBibliography)
		{
			if (bibliographyWeb == null || clientBibliography == null)
				return;
			// A client property counts as empty when its value is null or its ToString is empty.
			// An empty string qualifies, but an int 0 ("0") or false ("False") does not.
			PropertyInfo[] clientInfoArray = clientBibliography.GetType().GetProperties();
			List<PropertyInfo> fieldNullInfoList = new List<PropertyInfo>();
			
			foreach (PropertyInfo clientInfo in clientInfoArray)
			{
				object value = clientInfo.GetValue(clientBibliography, null);
				if (value == null || string.IsNullOrEmpty(value.ToString()))
				{
					fieldNullInfoList.Add(clientInfo);
				}
			}

			Type type = bibliographyWeb.GetType();
			// Only null web values are skipped, so an empty web string is still copied. There is
			// no try/catch here, so an exception fails the whole record in the loop.
			foreach (PropertyInfo info in fieldNullInfoList)
			{
				PropertyInfo pi = type.GetProperty(info.Name);
				if (pi != null)
				{
					object value = pi.GetValue(bibliographyWeb, null);
					if (value != null)
					{
						info.SetValue(clientBibliography, value, null);
					}
				}
			}
		}

		public static void AutoUpdateStart()
		{
			BibliographyAutoUpdate client = new BibliographyAutoUpdate();
			// Each call starts its own thread with a new instance. IsBackground lets the process
			// exit while the loop is still running.
			Thread backThread = new Thread(client.AutoUpdateBibliographies);
			backThread.Name = "autoUpdate";
			backThread.IsBackground = true;
			backThread.Start();
		}
	}
}
