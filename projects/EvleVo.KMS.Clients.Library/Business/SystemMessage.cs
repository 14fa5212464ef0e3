/*
 * Pulls new system messages from the sync service and stores locally only those tied to an
 * invitation that is new to this client or whose state changed on the server; only those stored
 * messages are returned. Each message is handled in its own transaction that covers the invitation
 * and message writes, and the inviting user's profile is cached afterward, outside that
 * transaction. The read-state and delete methods call the server first and then change the local
 * copy, returning the server's result code, or 10 when the server call failed.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Transactions;
using EvleVo.KMS.Clients.Model;
using ReadState = Ixririo.EvleVo.Model.ReadState;

namespace EvleVo.KMS.Clients.Business
{
    public class SystemMessage
    {
        /// <summary>
        /// Static initializers run once, so all three stores are bound to the user id that is
        /// current when the class is first used.
        /// </summary>
        private static PhysicalData<Ixririo.EvleVo.Model.SystemMessage> systemMessageDAL = PhysicalData<Ixririo.EvleVo.Model.SystemMessage>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<Ixririo.EvleVo.Model.InviteInfos> inviteInfosDAL = PhysicalData<Ixririo.EvleVo.Model.InviteInfos>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<InviteUserInfos> inviteUserInfosDAL = PhysicalData<InviteUserInfos>.GetInstance(UserContext.Current.UserId);

        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
        /// <summary>
        /// 获得新的系统消息
        /// </summary>
        public static List<Ixririo.EvleVo.Model.SystemMessage> GetNewMessages()
        {
            List<Ixririo.EvleVo.Model.SystemMessage> messageList = new List<Ixririo.EvleVo.Model.SystemMessage>();
            Ixririo.EvleVo.Model.SystemMessage[] message = synchronizeProcess.GetSystemMessage(UserContext.SessionId);
            if (message.Length > 0)
            {
                //邀请信息Id
                Guid inviteInfosId = Guid.Empty;
                Ixririo.EvleVo.Model.SystemMessage sysMessage = null;
                Ixririo.EvleVo.Model.InviteInfos inviteInfos = null;
                for (int i = 0; i < message.Length; i++)
                {

                    using (TransactionScope scope = new TransactionScope())
                    {
                        sysMessage = message[i];
                        // The server message gets a fresh local id, so it is stored as a new row
                        // rather than matched to an existing one.
                        sysMessage.SystemMessageID = Guid.NewGuid();
                        // RelateData must hold a Guid string. On anything else new Guid throws,
                        // and the exception leaves this method, which rolls back the current
                        // transaction and skips the remaining messages.
                        inviteInfosId = new Guid(message[i].RelateData);
                        //查出是否在本地有这条邀请信息
                        inviteInfos = inviteInfosDAL.SelectItemByItemId(inviteInfosId);
                        // When the invitation is unknown locally it is fetched from the server. A
                        // server error is swallowed and treated as not found, and in that case
                        // neither the invitation nor the message is stored.
                        if (inviteInfos == null)
                        {
                            try
                            {
                                inviteInfos = synchronizeProcess.GetInviteInfosBaseID(UserContext.SessionId, inviteInfosId);
                            }
                            catch { }
                            if (inviteInfos != null)
                            {
                                inviteInfosDAL.Insert(inviteInfos);
                                systemMessageDAL.Insert(sysMessage);
                                messageList.Add(sysMessage);
                            }
                        }
                        else
                        {
                            Ixririo.EvleVo.Model.InviteInfos inviteInfosServer = null;
                            try
                            {
                                inviteInfosServer = synchronizeProcess.GetInviteInfosBaseID(UserContext.SessionId, inviteInfosId);
                            }
                            catch { }
                            //更新本地已存的邀请信息
                            if (inviteInfosServer != null && inviteInfos.State != inviteInfosServer.State)
                            {
                                inviteInfosDAL.Update(inviteInfosServer);
                                systemMessageDAL.Insert(sysMessage);
                                messageList.Add(sysMessage);
                            }
                        }
                        // The scope is completed even when nothing was written, so only exceptions
                        // thrown outside the try blocks keep it from committing.
                        scope.Complete();
                    }
                    // Inviter details are fetched and cached once. The check uses InviteUserId
                    // from whichever invitation is held, and any failure during the fetch or the
                    // insert is ignored.
                    if (inviteInfos != null)
                    {
                        if (inviteUserInfosDAL.SelectItemByItemId(inviteInfos.InviteUserId) == null)
                        {
                            try
                            {
                                User user = synchronizeProcess.GetUserBaseMessage(UserContext.SessionId, inviteInfos.InviteUserId);
                                inviteUserInfosDAL.Insert(GetInviteUser(user));
                            }
                            catch { }
                        }
                    }
                }
            }
            return messageList;
        }


        /// <summary>
        /// 设置消息已读状态
        /// </summary>
        /// <param name="itemID">消息id</param>
        /// <returns></returns>
        public static int ReadStateOperate(Guid itemID, long version)
        {
            // 10 is returned when the server call throws, because the catch leaves this initial
            // value in place.
            int result = 10;
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    // The server is updated by version while the local row is found by itemID, and
                    // the local step runs only if the server call returned normally.
                    result = synchronizeProcess.UpdateSystemMessageState(UserContext.SessionId, version);
                    Ixririo.EvleVo.Model.SystemMessage systeMessage = systemMessageDAL.SelectItemByItemId(itemID);
                    if (systeMessage != null)
                    {
                        systeMessage.ReadState = ReadState.Readed;
                        systemMessageDAL.Update(systeMessage);
                    }
                }
                catch { }

                // The scope completes even after an exception, so any local write that succeeded
                // before the exception is kept.
                scope.Complete();
            }
            return result;
        }
        /// <summary>
        /// 消息删除
        /// </summary>
        /// <param name="itemID">消息id</param>
        public static int DeleteSystemMessage(Guid itemID, long version)
        {
            int result = 10;
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    // Same pattern as the read-state call: the server first, then the local
                    // delete, with 10 as the failure code and exceptions swallowed.
                    result = synchronizeProcess.DeleteSystemMessage(UserContext.SessionId, version);
                    systemMessageDAL.Delete(itemID);
                }
                catch { }

                scope.Complete();
            }
            return result;
        }
        /// <summary>
        /// 得到未读条数
        /// </summary>
        /// <returns></returns>
        public static int GetUnReadCount()
        {
            int count = 0;
            QueryTerms terms = new QueryTerms();
            // Counts only unread messages of the invite type; a failed query counts as zero.
            Term termState = new Term(typeof(Ixririo.EvleVo.Model.SystemMessage), "ReadState", (int)ReadState.unRead, MatchMode.Equals);
            Term termType = new Term(typeof(Ixririo.EvleVo.Model.SystemMessage), "MessageType", (int)MessageType.Invite, MatchMode.Equals);
            terms.Add(termState);
            terms.Add(termType);
            List<Ixririo.EvleVo.Model.SystemMessage> list = null;
            try
            {
                list = systemMessageDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            }
            catch { }
            if (list != null)
            {
                count = list.Count;
            }
            return count;
        }
        /// <summary>
        /// 将用户转化为邀请用户
        /// </summary>
        /// <param name="user">用户信息</param>
        /// <returns>邀请用户</returns>
        private static InviteUserInfos GetInviteUser(Ixririo.EvleVo.Model.User user)
        {
            // Maps Username to UserName, FullName to RealName and Department to Unit, keeping the
            // same UserId.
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
        /// 根据消息RelateData值（邀请消息表中的非主键）得到邀请信息
        /// </summary>
        /// <param name="id">RelateData的值（string类型）</param>
        /// <returns>邀请消息</returns>
        public static Ixririo.EvleVo.Model.InviteInfos GetInviteInforById(string id)
        {
            // The id must parse as a Guid, or new Guid throws.
            return inviteInfosDAL.SelectItemByItemId(new Guid(id));
        }
    }
}
