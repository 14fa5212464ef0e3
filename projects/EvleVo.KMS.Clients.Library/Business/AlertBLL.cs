/*
 * Keeps alerts in a per-user local store and reports each local write made by the create, rename,
 * move and delete methods to the synchronization layer straight after that write. Name uniqueness
 * is checked by loading every stored alert and comparing names in memory before a create or
 * rename. SynchronizeAlter works in the other direction: it applies one server-side change log
 * entry to the local store by fetching the server's copy of the alert.
 */
using System;
using System.Collections.Generic;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients;
using System.Security.Permissions;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Business
{
    public class AlertBLL
    {
        /// <summary>
        /// Static initializers run once, so this store is bound to the user id that is current when
        /// the class is first used, and nothing here rebinds it later.
        /// </summary>
        private static PhysicalData<Alert> alertDal = PhysicalData<Alert>.GetInstance(UserContext.Current.UserId);
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();

        #region AlertBLL Members

        /// <summary>
        /// 创建预警逻辑
        /// </summary>
        /// <param name="alert"></param>
        public int Create(Alert alert)
        {
            //查询所有的预警
            List<Alert> a_listAlert = SelectAllAlert();
            // Names are compared with exact, case-sensitive string equality, and the first match
            // returns 2 without touching the store.
            foreach (Alert item in a_listAlert)
            {
                if (item.AlertName == alert.AlertName)
                {
                    return 2;//预警名字重复
                }
            }
            // An exception from either the insert or the sync call returns 0, and an insert that
            // succeeded before a failed sync is not undone here; 1 means both steps completed.
            try
            {
                alertDal.Insert(alert);
                SynchronizationAlert(OperationType.Insert, alert.AlertId);
            }
            catch
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// 检查 名字是否重复
        /// </summary>
        public bool CheckName(Alert alert)
        {
            // Returns true as soon as any stored alert has the same name, and false for an empty
            // store.
            List<Alert> a_listAlert = SelectAllAlert();
            foreach (Alert item in a_listAlert)
            {
                if (item.AlertName == alert.AlertName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 查询出指定 buGoupId 下的所有预警
        /// </summary>
        /// <returns></returns>
        public List<Alert> SelectAlertByGroup(Guid groupId)
        {
            QueryTerms a_queryTerms = new QueryTerms(new Term(typeof(Alert), "GroupId", groupId, MatchMode.Equals));
            return alertDal.SelectItemSetByQueryTerms(a_queryTerms, null);
        }

        public List<Alert> SelectAllAlert()
        {
            return alertDal.SelectItemSetByQueryTerms(null, null);
        }

        public void Delete(Guid alertId)
        {
            // Exceptions are not caught here, unlike in the create and update methods, so they
            // reach the caller; the sync call runs only if the local delete returned normally.
            alertDal.Delete(alertId);
            SynchronizationAlert(OperationType.Delete, alertId);
        }
        /// <summary>
        /// 更新预警名字
        /// </summary>
        public int UpdateAlertName(Alert alert)
        {

            //查询所有的预警
            List<Alert> a_listAlert = SelectAllAlert();
            // Any stored alert with the requested name, including the alert being renamed, returns
            // 2 before the store is written.
            foreach (Alert item in a_listAlert)
            {
                if (item.AlertName == alert.AlertName)
                {
                    return 2;//预警名字重复
                }
            }

            try
            {
                alertDal.Update(alert);
                SynchronizationAlert(OperationType.Update, alert.AlertId);
            }
            catch
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// 更新预警坐标
        /// </summary>
        public int UpdateAlertPosition(Alert alert)
        {
            // There is no name check here, so moving an alert is never rejected because of its
            // name; the method returns 0 on an exception and 1 on success.
            try
            {
                alertDal.Update(alert);
                SynchronizationAlert(OperationType.Update, alert.AlertId);
            }
            catch
            {
                return 0;
            }
            return 1;
        }
        public bool IsSame(Alert alertA, Alert alertB)
        {
            return false;
        }
        #endregion
        /// <summary>
        /// 根据预警ID查询出预警信息
        /// </summary>
        public Alert getAlertByAlertID(Guid alertID)
        {
            return alertDal.SelectItemByItemId(alertID);
        }
        /// <summary>
        /// 同步
        /// </summary>
        /// <param name="operationType"></param>
        /// <param name="alertId"></param>
        public static void SynchronizationAlert(OperationType operationType, Guid alertId)
        {
            // Static so that other code can report an alert change without an AlertBLL instance;
            // it only forwards the item kind, the id and the operation.
            Synchronization.Synchronize(ItemType.Alert, alertId, operationType);
        }
        /// <summary>
        /// 根据传回来的信息，本地删除本地修改服务器的数据
        /// </summary>
        /// <param name="userDataChangeLog"></param>
        /// <returns></returns>
        public Alert SynchronizeAlter(UserDataChangeLog userDataChangeLog)
        {
            // For inserts and updates the server copy wins: it is fetched by DataId1 and written
            // locally, as an insert when no local row exists and as an update otherwise. If the
            // server returns nothing, the local store is left unchanged and null is returned.
            if (userDataChangeLog.Operation != ChangeOperationType.Delete)
            {
                Alert alert = getAlertByAlertID(userDataChangeLog.DataId1);
                Alert alertE = synchronizeProcess.GetAlertById(UserContext.SessionId, userDataChangeLog.DataId1);
                if (alertE != null)
                {
                    if (alert == null)
                    {
                        alertDal.Insert(alertE);
                    }
                    else
                    {
                        alertDal.Update(alertE);
                    }
                    return alertE;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // A delete entry is applied only when the server no longer returns the alert; if
                // the server still has it, the local row is kept. This branch always returns null.
                Alert alertE = synchronizeProcess.GetAlertById(UserContext.SessionId, userDataChangeLog.DataId1);
                if(alertE == null)
                {
                    alertDal.Delete(userDataChangeLog.DataId1);
                }
                return null;
            }
        }
    }
}
