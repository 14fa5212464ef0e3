using System;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 关于JournalHash相关的业务方法
    /// </summary>
    public class JournalHashBLL
    {
        /// <summary>
        /// The data access object is obtained for the user who is current at each use,
        /// so it follows later user changes.
        /// </summary>
        private static PhysicalData<JournalHash> journalHashDAL
        {
            get { return PhysicalData<JournalHash>.GetInstance(UserContext.Current.UserId); }
        }

        /// <summary>
        /// 增加JournalHash数据
        /// </summary>
        /// <param name="journalHash">新的JournalHash数据对象</param>
        public void AddJournalHash(JournalHash journalHash)
        {
            if (journalHash == null)
            {
                throw new ArgumentNullException("JournalHash");
            }
            journalHashDAL.Insert(journalHash);
        }      

        /// <summary>
        /// 删除JournalHash的数据
        /// </summary>
        /// <param name="journalId">期刊Id</param>
        public void DeleteJournalHash(Guid journalId) {
            // An empty Guid is rejected here, before the data layer is called.
            if (journalId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException("journalId");
            }
            journalHashDAL.Delete(journalId);
        }
    }
}
