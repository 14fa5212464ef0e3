/*
 * Serves the invitation screen: it lists sent or received invitations by joining locally stored
 * system messages with invitation records, falling back to the synchronization service when a
 * record is missing locally, and decorates each for display. Accepting or refusing goes to the
 * server first, and acceptance then adds the membership row locally. GetNewMessages pulls
 * invitations from the server, stores or updates them locally and caches each inviter's user
 * details, which the received list later uses for names. All data accessors and service clients
 * are static fields created once, bound to the user id current when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using ReadState = Ixririo.EvleVo.Model.ReadState;

namespace EvleVo.KMS.Clients.Business
{
    using Resources = EvleVo.KMS.Clients.Resources.Resources;
    public class InviteSystemInformationBLL
    {

        #region 共用变量
        /// <summary>
        /// These static accessors are created once at type initialization with the user id current
        /// then, and are shared by every instance and by the static GetNewMessages.
        /// </summary>
        private static PhysicalData<InviteInfos> InviteInfosDAL = PhysicalData<InviteInfos>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<InviteUserInfos> InviteUserInfosDAL = PhysicalData<InviteUserInfos>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<Group> GroupDAL = PhysicalData<Group>.GetInstance(UserContext.Current.UserId);
        private static RelationshipData<GroupXUserRole> GroupXUserRoleDAL = RelationshipData<GroupXUserRole>.GetInstance(UserContext.Current.UserId);
        private static InviteProcess temp_InviteProcess = new InviteProcess();
        private static PhysicalData<Ixririo.EvleVo.Model.SystemMessage> systemMessageDAL = PhysicalData<Ixririo.EvleVo.Model.SystemMessage>.GetInstance(UserContext.Current.UserId);
        private static EvleVo.KMS.Clients.SynchronizeProcess temp_SynchronizeProcess = new EvleVo.KMS.Clients.SynchronizeProcess();
        #endregion

        #region  获取数据
        /// <summary>
        ///   获得所有InviteInfos
        /// </summary>
        /// <returns>List<InviteInfos>用来填充TreeView</returns>
        public List<InviteInfos> GetInviteInfos(string inviteType)
        {
            // A null or empty type throws; an unrecognized non-empty type falls through the switch
            // below and yields an empty list.
            if (string.IsNullOrEmpty(inviteType))
            {
                throw new ArgumentNullException("inviteType");
            }
            List<InviteInfos> inforObject = new List<InviteInfos>();
           
            QueryTerms queryterms = new QueryTerms();

            // Messages of type 0 and 1 are both loaded; which invitations are kept is then decided
            // by the inviter or invitee check, not by the message type.
            queryterms.Add(new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.SystemMessage), "MessageType", 0, MatchMode.Equals)), true);
            queryterms.Add(new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.SystemMessage), "MessageType", 1, MatchMode.Equals)), true);

            List<Ixririo.EvleVo.Model.SystemMessage> systemMessageItem = systemMessageDAL.SelectItemSetByQueryTerms(queryterms, new SortOrder());


            // No messages means no invitations, so the empty list returns without contacting the
            // server.
            if (systemMessageItem.Count == 0)
            {
                return inforObject;
            }


            switch (inviteType)
            {
                case "invite":

                    for (int i = 0; i < systemMessageItem.Count; i++)
                    {
                        queryterms = new QueryTerms();

                        // RelateData holds the invitation id as a string; the Guid constructor
                        // throws FormatException if it is not a valid GUID.
                        InviteInfos inviteinfo = InviteInfosDAL.SelectItemByItemId(new Guid(systemMessageItem[i].RelateData));//本地获取邀请缺
                        if (inviteinfo == null)
                        {
                            // A record missing locally is fetched from the server; it is shown but
                            // not saved here.
                            inviteinfo = temp_SynchronizeProcess.GetInviteInfosBaseID(UserContext.SessionId, new Guid((systemMessageItem[i].RelateData)));//联网获取邀请
                        }
                        // The sent list keeps only invitations the signed-in user made; a record
                        // found neither locally nor remotely is skipped.
                        if (inviteinfo != null && inviteinfo.InviteUserId == UserContext.Current.UserId)
                        {
                            inviteinfo = GetInviteInfosItem(inviteinfo, systemMessageItem[i], "invite");


                            bool same1 = false;

                            // Several messages can reference one invitation and only the first is
                            // kept, so messages pointing at invitations A, A and B yield two
                            // entries.
                            foreach (InviteInfos child in inforObject)
                            {
                                if (inviteinfo.InviteID == child.InviteID)
                                {
                                    same1 = true;
                                    break;
                                }

                            }
                            if (!same1)
                            {
                                inforObject.Add(inviteinfo);
                            }


                        }
                    }
                    break;
                case "invited":
                    for (int i = 0; i < systemMessageItem.Count; i++)
                    {
                        queryterms = new QueryTerms();

                        InviteInfos inviteinfo = InviteInfosDAL.SelectItemByItemId(new Guid(systemMessageItem[i].RelateData));//本地获取邀请缺
                        if (inviteinfo == null)
                        {
                            inviteinfo = temp_SynchronizeProcess.GetInviteInfosBaseID(UserContext.SessionId, new Guid((systemMessageItem[i].RelateData)));//联网获取邀请
                        }
                        // The received list keeps only invitations addressed to the signed-in
                        // user, with repeats dropped the same way as for the sent list.
                        if (inviteinfo != null && inviteinfo.InviteeUserId == UserContext.Current.UserId)
                        {
                            inviteinfo = GetInviteInfosItem(inviteinfo, systemMessageItem[i], "invited");

                            bool same = false;
                            foreach (InviteInfos child in inforObject)
                            {
                                if (inviteinfo.InviteID == child.InviteID)
                                {
                                    same = true;
                                    break;
                                }

                            }
                            if (!same)
                            {
                                inforObject.Add(inviteinfo);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Numbering runs after repeats are removed, so Index is 1-based and gapless across the
            // returned list.
            for (int i = 0; i < inforObject.Count; i++)
            {
                inforObject[i].Index = i + 1;
                // The enum name selects the state label; other states leave ShowState as it was.
                switch (inforObject[i].State.ToString())
                {
                    case "AcceptInvite":
                        inforObject[i].ShowState = "接受邀请";
                        break;
                    case "RejectInvite":
                        inforObject[i].ShowState = "拒绝邀请";
                        break;
                    case "NoDispose":
                        inforObject[i].ShowState = "未处理";
                        break;
                    case "NoRegister":
                        inforObject[i].ShowState = "未注册";
                        break;

                    default:
                        break;
                }

                // Accept and refuse get their active images only for a received, still unprocessed
                // invitation addressed to the signed-in user; every other row gets the same
                // neutral image in both columns.
                if (inforObject[i].InviteeUserId == UserContext.Current.UserId && inforObject[i].State == AcceptState.NoDispose && inviteType == "invited")
                {
                    inforObject[i].Accept = Resources.Complete;
                    inforObject[i].Refuse = Resources.DeleteAll;
                }
                else
                {
                    inforObject[i].Accept = Resources.BibliographyStatusFlags_Image_0;
                    inforObject[i].Refuse = Resources.BibliographyStatusFlags_Image_0;
                }
            }
            return inforObject;
        }


        /// <summary>
        /// Fills display fields on the given invitation in place and returns the same object. The
        /// name shown is the other party's: the invitee for a sent invitation, the inviter for a
        /// received one. A non-empty cached RealName wins over UserName, so a record with empty
        /// RealName and UserName "tom" shows "tom".
        /// </summary>
        private InviteInfos GetInviteInfosItem(InviteInfos InviteInfosItem, Ixririo.EvleVo.Model.SystemMessage systemMessageItem, string inviteType)
        {
            InviteUserInfos userInforForShow = new InviteUserInfos();

            switch (inviteType)
            {
                case "invite":
                    userInforForShow = InviteUserInfosDAL.SelectItemByItemId(InviteInfosItem.InviteeUserId);
                    if (userInforForShow == null)
                    {
                        // An invitee with no cached record is shown by the email the invitation
                        // was sent to.
                        InviteInfosItem.ShowName = InviteInfosItem.Email;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(userInforForShow.RealName))
                        {
                            InviteInfosItem.ShowName = userInforForShow.UserName;
                        }
                        else
                        {
                            InviteInfosItem.ShowName = userInforForShow.RealName;
                        }
                    }
                    //邀请对方的时Email
                    break;
                case "invited":
                    userInforForShow = InviteUserInfosDAL.SelectItemByItemId(InviteInfosItem.InviteUserId);
                    // For received invites the inviter's user record is expected to exist locally,
                    // saved by GetNewMessages. When its look-up failed there, the name is left empty.
                    if (userInforForShow == null)
                    {
                        InviteInfosItem.ShowName = string.Empty;
                    }
                    else if (string.IsNullOrEmpty(userInforForShow.RealName))
                    {
                        InviteInfosItem.ShowName = userInforForShow.UserName;
                    }
                    else
                    {
                        InviteInfosItem.ShowName = userInforForShow.RealName;
                    }

                    break;
                default:
                    break;
            }




            // Message read state is copied as a boolean; any other enum value leaves ReadState
            // unchanged.
            switch (systemMessageItem.ReadState)
            {
                case ReadState.unRead:
                    InviteInfosItem.ReadState = false;
                    break;
                case ReadState.Readed:
                    InviteInfosItem.ReadState = true;
                    break;
                default:
                    break;

            }

            // These fields tie the row back to its system message; RelateData is parsed again into
            // a Guid for the row.
            InviteInfosItem.SystemMessageID = systemMessageItem.SystemMessageID;
            InviteInfosItem.Version = systemMessageItem.Version;
            InviteInfosItem.RelateData = new Guid(systemMessageItem.RelateData);
            return InviteInfosItem;
        }
        #endregion

        #region 搜索
        /// <summary>
        /// 按关键字查询  姓名 Email  
        /// </summary> 
        /// <param name="keyWords">当前关键字</param>
        /// <param name="inviteInfos_List">邀请信息集合</param>
        /// <returns></returns>
        public List<InviteInfos> SearchInviteInfos(string keyWords, List<InviteInfos> inviteInfos_List)
        {
            // The result depends on the inputs: an empty list with a keyword gives null; an empty
            // keyword gives the input list itself, empty or not; otherwise a new list of entries
            // whose ShowName or Email contains the keyword, case-sensitively.
            List<InviteInfos> infoObject = new List<InviteInfos>();
            if (inviteInfos_List.Count == 0)
            {
                infoObject = null;
            }
            if (string.IsNullOrEmpty(keyWords))
            {
                infoObject = inviteInfos_List;
            }
            if (inviteInfos_List.Count != 0 && !string.IsNullOrEmpty(keyWords))
            {
                List<InviteInfos> newlist = new List<InviteInfos>();
                for (int i = 0; i < inviteInfos_List.Count; i++)
                {
                    if (inviteInfos_List[i].ShowName.Contains(keyWords) || inviteInfos_List[i].Email.Contains(keyWords))
                    {
                        newlist.Add(inviteInfos_List[i]);
                    }
                }
                infoObject = newlist;
            }
            return infoObject;
        }
        #endregion

        #region 根据邀请获取groupItem


        public Group GetGroupItemByGroupId(Guid groupId)
        {
            if (groupId == Guid.Empty)
            {
                throw new ArgumentNullException("groupId");
            }
            // Reads the group from the local store only.
            return GroupDAL.SelectItemByItemId(groupId);
        }
        #endregion

        #region 操作InviteInfos
        /// <summary>
        /// 先操作ClientDB的InviteInfos中的AcceptState entity state == modified, 
        /// 再操作GroupXUserRole表  entity state == add
        /// </summary>
        /// <param name="invitID">当前操作邀请ID</param>
        /// <returns>Error</returns>
        public bool AcceptInvite(Guid InviteID, Guid RelateData)
        {
            bool result = true;

            if (InviteID == Guid.Empty)
            {
                throw new ArgumentNullException("InviteID");
            }

            // One transaction scope covers every step and is completed on every path, including
            // those returning false; only a thrown exception leaves it uncompleted.
            using (TransactionScope scope = new TransactionScope())
            {

                // The invitation is looked up locally by its id, or on the server by RelateData
                // when absent locally.
                InviteInfos Temp_InviteInfos_Item = InviteInfosDAL.SelectItemByItemId(InviteID);

                if (Temp_InviteInfos_Item == null)
                {
                    Temp_InviteInfos_Item = temp_SynchronizeProcess.GetInviteInfosBaseID(UserContext.SessionId, RelateData);
                }

                if (Temp_InviteInfos_Item != null)
                {
                    QueryTerms roleQueryTerm = new QueryTerms();

                    // Prepared before the remote calls and used afterwards to check whether this
                    // user already has a row for the group.
                    roleQueryTerm.Add(new QueryTerms(new Term(typeof(GroupXUserRole), "UserId", Temp_InviteInfos_Item.InviteeUserId, MatchMode.Equals)));
                    roleQueryTerm.Add(new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", Temp_InviteInfos_Item.GroupId, MatchMode.Equals)));

                    // The new membership makes the invitee a Member, recorded with the inviter as
                    // CreatorID.
                    GroupXUserRole Temp_GroupXUserRole_Item = new GroupXUserRole();
                    Temp_GroupXUserRole_Item.UserId = Temp_InviteInfos_Item.InviteeUserId;
                    Temp_GroupXUserRole_Item.CreatorID = Temp_InviteInfos_Item.InviteUserId;
                    Temp_GroupXUserRole_Item.GroupId = Temp_InviteInfos_Item.GroupId;
                    Temp_GroupXUserRole_Item.UserRole = UserRole.Member;

                    // The server membership is written first, then the invitation is marked
                    // accepted; a non-zero code from either stops the sequence and returns false,
                    // and nothing is written locally in that case.
                    if (temp_SynchronizeProcess.UpdateGroupXUserRole(UserContext.SessionId, Temp_GroupXUserRole_Item) == 0)
                    {
                        if (temp_InviteProcess.InviteOperate(InviteID, AcceptState.AcceptInvite) == 0)
                        {
                            // The local row is added only when none exists for this user and
                            // group, so accepting twice does not create a second row.
                            if (GroupXUserRoleDAL.SelectItemSetByQueryTerms(roleQueryTerm, new SortOrder()).Count == 0)
                            {
                                GroupXUserRoleDAL.Add(Temp_GroupXUserRole_Item);
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
                scope.Complete();
            }
            return result;
        }

        /// <summary>
        ///  InviteInfos表拒绝邀请 AcceptState变为 RejectInvite
        /// </summary>
        /// <param name="invitID">当前操作邀请ID</param>
        /// <returns>Error</returns>
        public bool RefuseInvite(Guid InviteID, Guid RelateData)
        {
            // Refusal only changes the invitation state to RejectInvite through the invite process
            // and touches no membership; a non-zero code from that call gives false.
            bool result = true;

            if (InviteID == Guid.Empty)
            {
                throw new ArgumentNullException("InviteID");
            }
            //修改AcceptState的状态
            if (temp_InviteProcess.InviteOperate(InviteID, AcceptState.RejectInvite) != 0)
            {
                result = false;
            }
            return result;
        }
        #endregion

        #region 删除邀请信息

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="list"></param>
        public void DeleteInviteInfosItemByInviteID(List<Guid> list)
        {
            // An empty list throws ArgumentNullException; otherwise each id is deleted in list
            // order.
            if (list.Count == 0)
            {
                throw new ArgumentNullException("list");
            }
            for (int i = 0; i < list.Count; i++)
            {
                temp_InviteProcess.DeleteInviteInfo(list[i]);
            }


        }
        #endregion



        #region 瞬间修改
        /// <summary>
        /// 获取从上次更新到目前登录邀请的信息,并保存到本地数据库
        /// </summary>
        /// <param name="lastCheck"></param>
        /// <returns></returns>
        public static List<InviteInfos> GetNewMessages(System.DateTime lastCheck)
        {
            List<InviteInfos> result = new List<InviteInfos>();
            // Asks the server for the invitations tied to lastCheck.
            InviteInfos[] systemMessageItems = temp_SynchronizeProcess.GetInviteInfos(UserContext.SessionId, lastCheck);
            // An empty answer returns an empty list without opening a transaction.
            if (systemMessageItems.Length > 0)
            {
                // All local writes for the batch are made inside one scope, completed only after
                // the whole batch is stored.
                using (TransactionScope scope = new TransactionScope())
                {
                    for (int i = 0; i < systemMessageItems.Length; i++)
                    {
                        // Upsert by InviteID: a new invitation is inserted, a known one is
                        // overwritten with the server copy.
                        if (InviteInfosDAL.SelectItemByItemId(systemMessageItems[i].InviteID) == null)
                        {
                            //InviteInfos 保存操作
                            InviteInfosDAL.Insert(systemMessageItems[i]);
                        }
                        else
                        {
                            InviteInfosDAL.Update(systemMessageItems[i]);
                        }

                        // The inviter's user record is cached locally once, so the received-invite
                        // list can later resolve a name.
                        if (InviteUserInfosDAL.SelectItemByItemId(systemMessageItems[i].InviteUserId) == null)
                        {


                            //邀请人保存
                            User user = temp_SynchronizeProcess.GetUserBaseMessage(UserContext.SessionId, systemMessageItems[i].InviteUserId);

                            // The fetched server user is mapped into a local cache record, so
                            // later lists can show the inviter's name.
                            InviteUserInfosDAL.Insert(GetInviteUser(user));
                        }
                        // Every fetched invitation is returned in server order, whether it was
                        // inserted or updated.
                        result.Add(systemMessageItems[i]);
                    }
                    scope.Complete();
                }


            }

            return result;
        }


        #region 修改邀请阅读状态
        /// <summary>
        /// 修改邀请readState为已阅读
        /// </summary>
        /// <param name="inviteID"></param>
        /// <returns></returns>
        public int ReadStateOperate(Guid inviteID)
        {
            // 10 stays as the result when the remote call throws before assigning. Exceptions are
            // swallowed and the scope is still completed, so a failure in the local update keeps
            // the remote code while the read flag is not stored locally.
            int result = 10;
            using (TransactionScope scope = new TransactionScope())
            {

                try
                {
                    result = temp_SynchronizeProcess.SystemMessageOperate(UserContext.SessionId, inviteID);

                    // The local invitation, when present, is marked read whatever code the server
                    // returned.
                    InviteInfos tempInviteInfos = InviteInfosDAL.SelectItemByItemId(inviteID);

                    if (tempInviteInfos != null)
                    {
                        tempInviteInfos.ReadState = true;

                        //更改读取状态
                        InviteInfosDAL.Update(tempInviteInfos);
                    }
                }
                catch
                { }

                scope.Complete();
            }
            return result;

        }
        #endregion

        #region migrate use


        /// <summary>
        /// Copies the server user onto the local cache shape; Department becomes Unit.
        /// </summary>
        private static InviteUserInfos GetInviteUser(User user)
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

        #endregion

        #endregion

        /// <summary>
        /// 获取未处理的邀请列表
        /// </summary>
        /// <returns></returns>
        public List<InviteInfos> GetNotDisposeInvite()
        {

            //只针对邀请信息查询
            QueryTerms queryterms = new QueryTerms();

            // Only type-0 messages are read here, and only the local store is consulted, with no
            // server fallback.
            queryterms.Add(new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.SystemMessage), "MessageType", 0, MatchMode.Equals)), true);

            List<Ixririo.EvleVo.Model.SystemMessage> systemMessageItem = systemMessageDAL.SelectItemSetByQueryTerms(queryterms, new SortOrder());


            List<InviteInfos> inviteInfosList = new List<InviteInfos>();
            InviteInfos inviteInfoItem;

            foreach (Ixririo.EvleVo.Model.SystemMessage systemMessageItemTemp in systemMessageItem)
            {
                inviteInfoItem = InviteInfosDAL.SelectItemByItemId(new Guid(systemMessageItemTemp.RelateData));
                // Records missing locally, or in any state other than NoDispose, are skipped.
                if (inviteInfoItem != null && (inviteInfoItem.State == AcceptState.NoDispose))
                {
                    inviteInfosList.Add(inviteInfoItem);
                }
            }

            return inviteInfosList;
        }


        /// <summary>
        /// 判断是否已经处理
        /// </summary>
        /// <param name="inviteId"></param>
        /// <returns></returns>
        public bool IsDisposed(Guid inviteId)
        {
            bool result = false;

            InviteInfos inviteInfoItem = InviteInfosDAL.SelectItemByItemId(inviteId);

            // Any state other than NoDispose counts as handled, NoRegister included.
            if (inviteInfoItem.State != AcceptState.NoDispose)
            {
                result = true;
            }


            return result;

        }

    }
}
