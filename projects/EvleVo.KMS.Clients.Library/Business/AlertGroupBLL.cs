/*
 * Keeps a tree of alert groups, where each group points to its parent through ParentGroupId and
 * siblings are ordered by an integer Order. Create, Update and Move write the group and then
 * report the change through SynchronizationAlertGroup. Delete walks the subtree, removing its
 * alerts and groups. The name and order helpers all work on the sibling list from
 * GetGroupByParent. SynchronizeAlterGroup goes the other way, fetching a group from the server and
 * writing it locally.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 通知分组业务类
    /// 用于处理通知分组的相关业务
    /// </summary>
    public class AlertGroupBLL
    {

        /// <summary>
        /// 一个通知分组数据库操作对象
        /// </summary>
        private static PhysicalData<AlertGroup> alertGroupDal { get { return PhysicalData<AlertGroup>.GetInstance(UserContext.Current.UserId); } }

        /// <summary>
        /// 一个通知数据访问对象
        /// </summary>
        private static PhysicalData<Alert> alertDal { get { return PhysicalData<Alert>.GetInstance(UserContext.Current.UserId); } }

        /// <summary>
        /// 一个通知业务操作对象
        /// </summary>
        private AlertBLL alertBll = new AlertBLL();
        /// <summary>
        /// Shared by all instances; only SynchronizeAlterGroup uses it, to read the server copy of
        /// a group.
        /// </summary>
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();

        /// <summary>
        /// 创建通知分组
        /// </summary>
        /// <param name="alertGroup"></param>
        /// <returns></returns>
        public int Create(AlertGroup alertGroup)
        {
            //查找父分组下的所有子分组.
            List<AlertGroup> list = GetGroupByParent(alertGroup.ParentGroupId);
            // Returns 2 when a sibling under the same parent has exactly the same GroupName
            // (case-sensitive ==), 0 when the insert or synchronization throws, and 1 on success.
            foreach (AlertGroup group in list)
            {
                if (group.GroupName == alertGroup.GroupName)
                {
                    return 2;
                }
            }
            try
            {
                // With sibling orders 0, 1 and 4 the new group gets 5; the first child under a
                // parent keeps whatever Order the caller set.
                if (list.Count > 0)
                {
                    alertGroup.Order = GetOrder(list);
                }
                alertGroupDal.Insert(alertGroup);
                // Runs only after Insert succeeds; if it throws, the group stays stored but Create
                // returns 0.
                SynchronizationAlertGroup(OperationType.Insert, alertGroup.GroupId);
            }
            catch
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 获取顺序
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int GetOrder(List<AlertGroup> list)
        {
            // Needs a non-empty list, because indexing Count - 1 on an empty list throws; Create
            // checks Count first. Orders 2, 2 and 7 give 8.
            List<int> orderList = new List<int>();
            foreach (AlertGroup group in list)
            {
                orderList.Add(group.Order);
            }
            orderList.Sort();
            return orderList[orderList.Count - 1] + 1;
        }
        /// <summary>
        /// 修改分组
        /// </summary>
        /// <param name="alertGroup"></param>
        /// <returns></returns>
        public int Update(AlertGroup alertGroup)
        {
            // Siblings come from the ParentGroupId the object carries, so a group moved to another
            // parent is checked against that parent's children.
            List<AlertGroup> list = GetGroupByParent(alertGroup.ParentGroupId);
            // The group being updated is one of its own siblings, so it is skipped when checking
            // for a name clash.
            foreach (AlertGroup group in list)
            {
                if (group.GroupId != alertGroup.GroupId && group.GroupName == alertGroup.GroupName)
                {
                    return 2;
                }
            }
            try
            {
                alertGroupDal.Update(alertGroup);
                SynchronizationAlertGroup(OperationType.Update, alertGroup.GroupId);
            }
            catch
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 修改分组
        /// </summary>
        /// <param name="alertGroup"></param>
        /// <returns></returns>
        public int Move(AlertGroup alertGroup)
        {
            // Runs no name check, unlike Update; it writes whatever ParentGroupId and Order the
            // object holds, with the same 0 or 1 results.
            try
            {
                alertGroupDal.Update(alertGroup);
                SynchronizationAlertGroup(OperationType.Update, alertGroup.GroupId);
            }
            catch
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 删除分组
        /// </summary>
        /// <param name="groupId"></param>
        public void Delete(Guid groupId)
        {
            // The children are read before this group is deleted, so the recursion below can still
            // reach them; each child call removes its own alerts, itself and its own children in
            // turn.
            List<AlertGroup> list = GetGroupByParent(groupId);
            List<Alert> alertList = alertBll.SelectAlertByGroup(groupId);
            //先用来删除通知
            foreach (Alert alert in alertList)
            {
                alertDal.Delete(alert.AlertId);
            }

            //然后在删除此分组
            alertGroupDal.Delete(groupId);
            SynchronizationAlertGroup(OperationType.Delete, groupId);
            //递归删除分组
            foreach (AlertGroup group in list)
            {
                Delete(group.GroupId);
            }
        }

        /// <summary>
        /// 最大顺序编号
        /// </summary>
        /// <param name="alertGroup"></param>
        /// <returns></returns>
        public int MaxOrder(AlertGroup alertGroup)
        {
            // The siblings include the group itself once it is stored; orders 1, 3 and 6 give 6,
            // and an empty list falls back to the group's own Order.
            List<AlertGroup> list = GetGroupByParent(alertGroup.ParentGroupId);
            List<int> orderList = new List<int>();
            foreach (AlertGroup group in list)
            {
                orderList.Add(group.Order);
            }
            orderList.Sort();
            if (orderList.Count == 0)
            {
                return alertGroup.Order;
            }
            return orderList[orderList.Count - 1];
        }
        /// <summary>
        /// 最小顺序编号
        /// </summary>
        /// <param name="alertGroup"></param>
        /// <returns></returns>
        public int MinOrder(AlertGroup alertGroup)
        {
            List<AlertGroup> list = GetGroupByParent(alertGroup.ParentGroupId);
            List<int> orderList = new List<int>();
            foreach (AlertGroup group in list)
            {
                orderList.Add(group.Order);
            }
            orderList.Sort();
            if (orderList.Count == 0)
            {
                return alertGroup.Order;
            }
            return orderList[0];
        }

        /// <summary>
        /// 获取分组名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetGroupName(Guid GroupId, string name)
        {
            List<AlertGroup> list = GetGroupByParent(GroupId);
            List<string> nameList = new List<string>();
            foreach (AlertGroup group in list)
            {
                if (group.GroupName.Contains(name))
                {
                    nameList.Add(group.GroupName);
                }
            }

            // Escaping makes characters such as "(" in name match literally; the digits inside the
            // brackets are captured as Content.
            Regex regex = new Regex(Regex.Escape(name) + @"\((?<Content>(\d+))\)", RegexOptions.IgnoreCase);
            List<int> numberList = new List<int>();
            foreach (string groupName in nameList)
            {
                // A bare name counts as 0. For siblings "New" and "New(2)" the numbers are 0 and
                // 2, so "New(3)" is returned; with no matching sibling, name comes back unchanged.
                if (groupName.Trim() == name)
                {
                    numberList.Add(0);
                }
                else if (regex.IsMatch(groupName))
                {
                    numberList.Add(Convert.ToInt32(regex.Match(groupName).Groups["Content"].Value));
                }
            }
            numberList.Sort();
            if (numberList.Count > 0)
            {
                return name + "(" + (numberList[numberList.Count - 1] + 1) + ")";
            }
            return name;
        }

        /// <summary>
        /// 通过分组ID获取分组
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public List<AlertGroup> GetGroupByParent(Guid groupId)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(AlertGroup), "ParentGroupId", groupId, MatchMode.Equals));
            SortOrder order = new SortOrder(new SortField(typeof(AlertGroup), "Order", SortDirection.Ascending));
            return alertGroupDal.SelectItemSetByQueryTerms(terms, order);
        }


        /// <summary>
        /// 通过分组ID获分组对象
        /// </summary>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public AlertGroup GetGroupByGroupID(Guid GroupID)
        {
            return alertGroupDal.SelectItemByItemId(GroupID);
        }

        public static void SynchronizationAlertGroup(OperationType operationType, Guid groupId)
        {
            // Each of Create, Update, Move and Delete calls this after its own write succeeds.
            Synchronization.Synchronize(ItemType.AlertGroup, groupId, operationType);
        }

        public AlertGroup SynchronizeAlterGroup(UserDataChangeLog userDataChangeLog)
        {
            // For inserts and updates the server copy wins: it is inserted when missing locally,
            // otherwise it overwrites the local row, and it is returned. If the server has no such
            // group, nothing is written and null is returned.
            if (userDataChangeLog.Operation != ChangeOperationType.Delete)
            {

                AlertGroup groupLocal = GetGroupByGroupID(userDataChangeLog.DataId1);
                AlertGroup groupServer = synchronizeProcess.GetAlertGroupById(UserContext.SessionId, userDataChangeLog.DataId1);
                if (groupServer != null)
                {
                    if (groupLocal == null)
                    {
                        alertGroupDal.Insert(groupServer);
                    }
                    else
                    {
                        alertGroupDal.Update(groupServer);
                    }
                    return groupServer;
                }

            }
            else
            {
                // A delete is applied only when the server no longer returns the group; a group
                // that still exists there keeps its local copy.
                AlertGroup groupServer = synchronizeProcess.GetAlertGroupById(UserContext.SessionId, userDataChangeLog.DataId1);
                if (groupServer == null)
                {
                    alertGroupDal.Delete(userDataChangeLog.DataId1);
                }
            }
            return null;
        }
    }
}
