using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.Configuration;
using System.Transactions;
using System.Xml.Serialization;
using System.IO;


namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 描述：订阅合集操作
    /// </summary>
    public class RssSourceInstallBLL : RssSourceInstall
    {
        /// <summary>
        /// Resolved on each use, for the user current at that moment.
        /// </summary>
        private static IRSSSourceDAL dal { get { return PhysicalData<RSSSource>.GetInstance(UserContext.Current.UserId) as IRSSSourceDAL; } }

        public RssSourceInstallBLL() { }


        //插入订阅合集
        public void InsertSource(RssSourceInstallBLL source)
        {
            dal.CreateSoucesInstall(source);
            // Runs only after the create call returns, so a failing insert is never queued for
            // synchronisation.
            Synchronization.Synchronize(ItemType.RssSource, source.ID, OperationType.Insert);
        }
    }
}
