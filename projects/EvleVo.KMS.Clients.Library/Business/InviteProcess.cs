/*
 * Looks up invite users and invitations through a shared remote synchronization service and keeps
 * copies in a local store for the current user. Each method first calls the service with the
 * session id, then writes to the local store, all inside a TransactionScope that is completed only
 * after every step has run; an exception earlier leaves the scope uncompleted. Users go into the
 * invite-user table and invitations into the invite table, so later reads can be served locally.
 * Every local write first checks whether the record already exists, so records are added but not
 * refreshed.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Transactions;
namespace EvleVo.KMS.Clients.Business
{
    public class InviteProcess
    {
        /// <summary>
        /// 根据关键字获取用户名或邮箱相关的用户
        /// </summary>
        /// <param name="keyWord">关键字</param>
        /// <param name="isEmail">是否为邮箱（是：keyWord为邮箱地址；否：keyWord为用户名或姓名）</param>
        /// <returns>相关用户集合</returns>
        /// <remarks>通过网络查询</remarks>
        public List<InviteUserInfos> GetUsers(string keyWord, bool isEmail)
        {
            List<InviteUserInfos> inviteUserList = new List<InviteUserInfos>();
            // The scope is completed only after the remote lookup and all local inserts have
            // finished, so a failure in any step leaves it uncompleted.
            using (TransactionScope scope = new TransactionScope())
            {
                // The service does the search; isEmail tells it whether keyWord is an email
                // address or a user name.
                User[] userArray = synchronizeProcess.GetInviteUsers(UserContext.SessionId, keyWord, isEmail);
                InviteUserInfos inviteUser = null;
                for (int i = 0; i < userArray.Length; i++)
                {
                    // Null entries in the service's array are skipped and do not reach the result.
                    if (userArray[i] != null)
                    {
                        inviteUser = GetInviteUser(userArray[i]);
                        // A user already stored locally is not overwritten, but it is still added
                        // to the returned list.
                        if (inviteUserInfosDAL.SelectItemByItemId(inviteUser.UserId) == null)
                        {
                            inviteUserInfosDAL.Insert(inviteUser);
                        }
                        inviteUserList.Add(inviteUser);
                    }
                }
                scope.Complete();
            }
            return inviteUserList;
        }

        /// <summary>
        /// 邀请
        /// </summary>
        /// <param name="inviteInfos">将邀请指定用户加入群组的邀请信息</param>
        /// <returns>批数据响应集合</returns>
        public List<InviteInfos> Invite(List<InviteInfos> inviteInfos)
        {
            // Collects the invitations the service sends back; only this list is returned to the
            // caller.
            List<InviteInfos> railList = new List<InviteInfos>();
            using (TransactionScope scope = new TransactionScope())
            {
                // The service's reply decides the local writes. For example, if A, B and C are
                // sent and the reply holds only B, then A and C are stored locally and the method
                // returns [B].
                InviteInfos[] tempInvite = synchronizeProcess.Invite(UserContext.SessionId, inviteInfos.ToArray());
                bool isRail = false;
                foreach (InviteInfos item in inviteInfos)
                {
                    isRail = false;
                    // Matching is done only by InviteID, with a linear scan of the reply for each
                    // sent item.
                    foreach (InviteInfos ritem in tempInvite)
                    {
                        if (item.InviteID == ritem.InviteID)
                        {
                            isRail = true;
                            break;
                        }
                    }
                    // Only invitations whose InviteID is absent from the reply are inserted
                    // locally.
                    if (!isRail)
                    {
                        inviteInfosDal.Insert(item);
                    }
                }
                foreach (InviteInfos item in tempInvite)
                {
                    railList.Add(item);
                }
                scope.Complete();
            }
            return railList;
        }

        /// <summary>
        /// 根据邀请信息获取集合
        /// </summary>
        /// <param name="groupID">群ID</param>
        /// <returns>邀请信息集合</returns>
        public List<InviteInfos> GetInviteInfoBaseGroup(Guid groupID)
        {
            List<InviteInfos> inviteInfosList = new List<InviteInfos>();
            // The remote fetch runs before any scope is opened; an empty reply returns an empty
            // list with no local work.
            InviteInfos[] inviteInfosArray = synchronizeProcess.GetInviteInfos(UserContext.SessionId, groupID);
            if (inviteInfosArray.Length > 0)
            {
                User tempUser = null;
                using (TransactionScope scope = new TransactionScope())
                {
                    for (int i = 0; i < inviteInfosArray.Length; i++)
                    {
                        if (inviteInfosDal.SelectItemByItemId(inviteInfosArray[i].InviteID) == null)
                        {
                            inviteInfosDal.Insert(inviteInfosArray[i]);
                        }
                        // The inviter's details are fetched from the service only when that user
                        // is not yet stored locally, so each call adds at most one round trip per
                        // invitation.
                        if (inviteUserInfosDAL.SelectItemByItemId(inviteInfosArray[i].InviteUserId) == null)
                        {
                            tempUser = synchronizeProcess.GetUserBaseMessage(UserContext.SessionId, inviteInfosArray[i].InviteUserId);
                            inviteUserInfosDAL.Insert(GetInviteUser(tempUser));
                        }
                        inviteInfosList.Add(inviteInfosArray[i]);
                    }
                    scope.Complete();
                }
            }
            return inviteInfosList;
        }

        /// <summary>
        /// 邀请提醒中删除邀请信息
        /// </summary>
        /// <param name="inviteID">删除邀请对象ID</param>
        /// <returns>删除状态</returns>
        public int DeleteInviteInfo(Guid inviteID)
        {
            int result = 0;
            using (TransactionScope scope = new TransactionScope())
            {
                // The method returns the service's status. The local record is deleted afterwards
                // whatever that status is.
                result = synchronizeProcess.DeleteInviteInfo(UserContext.SessionId, inviteID);
                inviteInfosDal.Delete(inviteID);
                scope.Complete();
            }
            return result;
        }

        /// <summary>
        /// 接受或拒绝邀请消息
        /// </summary>
        /// <param name="operate">邀请状态</param>
        /// <returns>操作状态</returns>
        public int InviteOperate(Guid inviteID, AcceptState operate)
        {
            // The service's result always replaces this starting value unless the call throws.
            int result = 10;
            using (TransactionScope scope = new TransactionScope())
            {
                result = synchronizeProcess.InviteOperate(UserContext.SessionId, inviteID, operate);
                // Only an invitation already stored locally gets its State changed; a missing one
                // is not created.
                InviteInfos inviteInfo = inviteInfosDal.SelectItemByItemId(inviteID);
                if (inviteInfo != null)
                {
                    inviteInfo.State = operate;
                    inviteInfosDal.Update(inviteInfo);
                }
                scope.Complete();
            }
            return result;
        }

        /// <summary>
        /// Copies Username to UserName, FullName to RealName and Department to Unit; a null user
        /// throws NullReferenceException.
        /// </summary>
        private InviteUserInfos GetInviteUser(User user)
        {
            return new InviteUserInfos()
            {
                UserId = user.UserId,
                UserName = user.Username,
                RealName = user.FullName,
                Email = user.Email,
                Unit = user.Department
            };
        }

        /// <summary>
        /// 获取阅读状态筛选邀请消息
        /// </summary>
        /// <param name="readState">阅读状态：T：已读；F:未读</param>
        /// <returns>筛选后的邀请消息</returns>
        public List<InviteInfos> GetInviteInfosByReadState(bool readState)
        {
            // The boolean is stored as 1 or 0 in the ReadState field, so true matches 1 and false
            // matches 0.
            QueryTerms qTerms = new QueryTerms(new Term(typeof(InviteInfos), "ReadState", readState ? 1 : 0, MatchMode.Equals));
            return inviteInfosDal.SelectItemSetByQueryTerms(qTerms, new SortOrder());
        }
        #region 私有对象

        /// <summary>
        /// 用户信息数据源对象
        /// </summary>
        private static PhysicalData<InviteUserInfos> inviteUserInfosDAL
        {
            // Each access asks for the instance for the current user id, so a change of
            // UserContext.Current applies to the next call.
            get { return PhysicalData<InviteUserInfos>.GetInstance(UserContext.Current.UserId); }
        }

        /// <summary>
        /// 邀请消息数据源对象
        /// </summary>
        private static PhysicalData<InviteInfos> inviteInfosDal
        {
            get { return PhysicalData<InviteInfos>.GetInstance(UserContext.Current.UserId); }
        }

        /// <summary>
        /// 同步服务对象
        /// </summary>
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
        #endregion
    }
}
