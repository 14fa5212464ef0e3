using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its caller (DownLoad): the queue of full texts to download.
    public class AutoDownloadFileBLL
    {
        private static PhysicalData<AutoDownloadFile> autoDownloadFileDAL = PhysicalData<AutoDownloadFile>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// The queued downloads, oldest first.
        /// </summary>
        public List<AutoDownloadFile> GetDisportAutoDownFiles()
        {
            return autoDownloadFileDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder(new SortField(typeof(AutoDownloadFile), "DateCreated", SortDirection.Ascending)));
        }

        public void DeleteAutoDownloadFile(Guid autoDownloadFileId)
        {
            autoDownloadFileDAL.Delete(autoDownloadFileId);
        }
    }
}
