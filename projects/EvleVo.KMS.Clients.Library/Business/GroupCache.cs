/*
 * Keeps an in-memory, three-level map from group ID to share-folder ID to the bibliography IDs
 * filed there. The map is loaded once from GroupBLL and then kept current by change handlers. Init
 * must run before any query or handler, because every other method dereferences
 * shareFolderBibMapping, which stays null until then. After Init, ShareFolderXBibliography add,
 * delete and update events reach DataAddHandle, DataDeleteHandle and DataUpdateHandle. These
 * handlers edit the same shared lists that BibInFolder and GetFolderBibs read.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class GroupCache
    {
        private static object lockObject = new object();
        private static GroupBLL groupBLL = new GroupBLL(); 
        public static Dictionary<Guid, Dictionary<Guid, List<Guid>>> shareFolderBibMapping = null;//groupID --> folderID --> bibID

        /// <summary>
        /// Set only after the map is loaded and all three handlers are registered; once it is true,
        /// later Init calls do nothing.
        /// </summary>
        private static bool IsInit = false;
        public static void Init()
        {
            if (!IsInit) {
                lock (lockObject) {
                    shareFolderBibMapping = groupBLL.GetFolderBibMapping();
                    DataChangeEvent<ShareFolderXBibliography>.RegisterAddEvent(DataAddHandle);
                    DataChangeEvent<ShareFolderXBibliography>.RegisterDataDeleteHandleEvent(DataDeleteHandle);
                    DataChangeEvent<ShareFolderXBibliography>.RegisterDataUpdateEvent(DataUpdateHandle);
                    IsInit = true;
                }
            }
        }

        /// <summary>
        /// Scans the folder's list one entry at a time; an unknown group or folder gives false
        /// rather than an error.
        /// </summary>
        public static bool BibInFolder(Guid bibID, Guid groupID, Guid folderID) {
            if (shareFolderBibMapping.ContainsKey(groupID) &&
                shareFolderBibMapping[groupID].ContainsKey(folderID)) {
                    List<Guid> bibList = shareFolderBibMapping[groupID][folderID];
                    for (int i = 0; i < bibList.Count; i++) {
                        if (bibList[i] == bibID) {
                            return true;
                        }
                    }
            }
            return false;
        }

        /// <summary>
        /// Returns the cached list itself, so a caller that edits it edits the cache; for an
        /// unknown group or folder a new empty list is returned and nothing is stored.
        /// </summary>
        public static List<Guid> GetFolderBibs(Guid groupID, Guid folderID) {
            if (shareFolderBibMapping.ContainsKey(groupID) &&
                shareFolderBibMapping[groupID].ContainsKey(folderID)) {
                    return shareFolderBibMapping[groupID][folderID];
            }
            return new List<Guid>();
        }

        /// <summary>
        /// An update is handled as removing the old link and then adding the new one, so a link
        /// moved to another folder or group ends up only in the new list.
        /// </summary>
        public static void DataUpdateHandle(ShareFolderXBibliography oldObj, ShareFolderXBibliography newObj) {
            if (shareFolderBibMapping.ContainsKey(oldObj.GroupId) &&
                shareFolderBibMapping[oldObj.GroupId].ContainsKey(oldObj.ShareFolderId)) {
                List<Guid> bibList = shareFolderBibMapping[oldObj.GroupId][oldObj.ShareFolderId];
                for (int i = 0; i < bibList.Count; i++) {
                    if (bibList[i] == oldObj.BibliographyId) {
                        bibList.RemoveAt(i);
                        // Steps back after RemoveAt so that the element shifted into slot i is
                        // checked too: in [A, A, B], removing A at 0 moves the second A to 0, and
                        // i-- followed by i++ revisits it.
                        i--;
                    }
                }
            }
            DataAddHandle(newObj);
        }

        public static void DataDeleteHandle(ShareFolderXBibliography oldObj) {
            if (shareFolderBibMapping.ContainsKey(oldObj.GroupId) &&
                shareFolderBibMapping[oldObj.GroupId].ContainsKey(oldObj.ShareFolderId)) {
                List<Guid> bibList = shareFolderBibMapping[oldObj.GroupId][oldObj.ShareFolderId];
                for (int i = 0; i < bibList.Count; i++) {
                    if (bibList[i] == oldObj.BibliographyId) {
                        bibList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the group and folder entries on first use and appends without checking for
        /// duplicates, so the same ID can appear twice; the delete loop removes every copy.
        /// </summary>
        public static void DataAddHandle(ShareFolderXBibliography newObj) {
            if (!shareFolderBibMapping.ContainsKey(newObj.GroupId)) {
                shareFolderBibMapping.Add(newObj.GroupId, new Dictionary<Guid, List<Guid>>());
            }

            if (!shareFolderBibMapping[newObj.GroupId].ContainsKey(newObj.ShareFolderId)) {
                shareFolderBibMapping[newObj.GroupId].Add(newObj.ShareFolderId, new List<Guid>());
            }
            shareFolderBibMapping[newObj.GroupId][newObj.ShareFolderId].Add(newObj.BibliographyId);
        }
    }
}
