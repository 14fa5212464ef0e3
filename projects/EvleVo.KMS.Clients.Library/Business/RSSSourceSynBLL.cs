/*
 * Applies server change-log entries for RSS sources and source types to the current user's local
 * store, and fetches RSS catalogue data from the server. For a create or update entry, the record
 * comes from the XML in AdditionalData, or from the server when that is empty or fails to
 * deserialize. It is inserted when no local record has the same id and updated otherwise. A delete
 * entry removes the local record if one exists. Local access goes through static data-access
 * objects, and server calls go through one shared SynchronizeProcess.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace EvleVo.KMS.Clients.Business
{
    public class RSSSourceSynBLL
    {
        /// <summary>
        /// A static initializer runs once, when the class is first used, so these instances stay
        /// bound to the user id current at that moment. The as cast leaves the field null if the
        /// instance lacks the interface.
        /// </summary>
        private static IRSSSourceTypeDAL typeDal = PhysicalData<Model.RSSSourceType>.GetInstance(UserContext.Current.UserId) as IRSSSourceTypeDAL;

        private static IRSSSourceDAL sourceDal = PhysicalData<Model.RSSSource>.GetInstance(UserContext.Current.UserId) as IRSSSourceDAL;

        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();

        public static Model.RSSSource GetRssSourceById(Guid id)
        {
            return sourceDal.GetSourceByID(id);
        }

        public static Model.RSSSourceType GetRssSourceTypeById(Guid id)
        {
            return typeDal.GetSourceTypeByTypeID(id);
        }

        /// <summary>
        /// Returns the synchronized source, the deleted source, or null when the server returned
        /// nothing to apply.
        /// </summary>
        public static Model.RSSSource SynchronizeRSSSource(UserDataChangeLog userDataChangeLog)
        {
            if (userDataChangeLog.Operation != ChangeOperationType.Delete)
            {
                Model.RSSSource oldRssSouce = GetRssSourceById(userDataChangeLog.DataId1);

                Model.RSSSource rssSouce = null;

                if (string.IsNullOrEmpty(userDataChangeLog.AdditionalData))
                {
                    rssSouce = synchronizeProcess.GetRSSSourse(UserContext.SessionId, userDataChangeLog.DataId1);
                }
                else
                {
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Model.RSSSource));
                        using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(userDataChangeLog.AdditionalData)))
                        {
                            stream.Position = 0;
                            rssSouce = serializer.Deserialize(stream) as Model.RSSSource;
                        }
                    }
                    catch
                    {
                        // Any deserialization failure falls back to the server copy.
                        rssSouce = synchronizeProcess.GetRSSSourse(UserContext.SessionId, userDataChangeLog.DataId1);
                    }
                }
                if (rssSouce != null)
                {
                    if (oldRssSouce == null)
                    {
                        // A new source starts with Unread 0 and is stored only when isRepeatURL
                        // reports its URL as not yet present. The source is returned either way.
                        rssSouce.Unread = 0;
                        if (!(new RSSSourceType().isRepeatURL(rssSouce.SourceUrl.ToString())))
                        {
                            sourceDal.CreateSouces(rssSouce);
                        }
                    }
                    else
                    {
                        sourceDal.UpdateSoucesByNoRead(rssSouce);
                    }

                    return rssSouce;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // For a delete, the local copy is looked up and returned, so the caller gets the
                // removed record, or null if none existed.
                Model.RSSSource rssSouce = GetRssSourceById(userDataChangeLog.DataId1);
                if (rssSouce != null)
                    sourceDal.DeleteSouces(rssSouce);
                return rssSouce;
            }
        }

        /// <summary>
        /// Follows the same flow as SynchronizeRSSSource for source types, without the unread reset
        /// or the duplicate-URL check.
        /// </summary>
        public static Model.RSSSourceType SynchronizeRSSSourceType(UserDataChangeLog userDataChangeLog)
        {
            if (userDataChangeLog.Operation != ChangeOperationType.Delete)
            {
                Model.RSSSourceType oldRssSouceType = GetRssSourceTypeById(userDataChangeLog.DataId1);
                Model.RSSSourceType rssSouceType = null;

                if (string.IsNullOrEmpty(userDataChangeLog.AdditionalData))
                {
                    rssSouceType = synchronizeProcess.GetRSSSourceType(UserContext.SessionId, userDataChangeLog.DataId1);
                }
                else
                {
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Model.RSSSourceType));
                        using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(userDataChangeLog.AdditionalData)))
                        {
                            stream.Position = 0;
                            rssSouceType = serializer.Deserialize(stream) as Model.RSSSourceType;
                        }
                    }
                    catch
                    {
                        rssSouceType = synchronizeProcess.GetRSSSourceType(UserContext.SessionId, userDataChangeLog.DataId1);
                    }
                }
                if (rssSouceType != null)
                {
                    if (oldRssSouceType == null)
                    {
                        typeDal.CreateSouceType(rssSouceType);
                    }
                    else
                    {
                        typeDal.UpdateSouceType(rssSouceType);
                    }

                    return rssSouceType;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                Model.RSSSourceType rssSouceType = GetRssSourceTypeById(userDataChangeLog.DataId1);
                if (rssSouceType != null)
                    typeDal.DeleteSouceType(rssSouceType);
                return rssSouceType;
            }
        }

        public delegate void GetRssInfo();

        /// <summary>
        /// Maps each server RssInfo to a new RssSourceInstallBLL with a fresh ID and an empty
        /// TypeID. Type must name a BibliographyType member, because Enum.Parse throws otherwise
        /// and ends the whole call.
        /// </summary>
        public static List<RssSourceInstallBLL> GetRssInfoProcess(int installtion)
        {
            RssInfo[] rssInfoList = synchronizeProcess.GetRssInfo(UserContext.SessionId, installtion);
            List<RssSourceInstallBLL> rssSourceList = new List<RssSourceInstallBLL>();
            for (int i = 0; i < rssInfoList.Length; i++)
            {
                RssSourceInstallBLL rssInfo = new RssSourceInstallBLL();
                rssInfo.ID = Guid.NewGuid();
                rssInfo.TypeID = Guid.Empty;
                rssInfo.SourceName = rssInfoList[i].RssName;
                rssInfo.SourceUrl = rssInfoList[i].RssUrl;
                rssInfo.DefaultBibligraphyType = (BibliographyType)Enum.Parse(typeof(BibliographyType), rssInfoList[i].Type);
                rssInfo.TTL = rssInfoList[i].UpdateCycle;
                rssInfo.DefaultMediaName = rssInfoList[i].InformatioName;
                rssInfo.ExtInt = 0;
                rssInfo.DateCreate = rssInfoList[i].CreateDate;
                rssInfo.LastUpdate = rssInfoList[i].LastUpdateDate;
                rssSourceList.Add(rssInfo);
            }

            return rssSourceList;
        }

        /// <summary>
        /// Asks the server, under the current session id, for the count belonging to the given
        /// user.
        /// </summary>
        public static int GetRssCountByUserID(Guid userID)
        {
            return synchronizeProcess.GetRssCountByUserID(UserContext.SessionId, userID);
        }
    }
}
