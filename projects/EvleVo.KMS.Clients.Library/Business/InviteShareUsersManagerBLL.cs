/*
 * Builds the member list shown for a shared group and applies member deletions and role changes.
 * Each deletion or role change goes to the synchronization service first and is mirrored in the
 * local GroupXUserRole store only when the service returns 0. The listing joins each membership
 * row with the locally cached InviteUserInfos record, falling back to the signed-in user's own
 * session details, then optionally filters by keyword. The data accessors are resolved again for
 * the current user id at each access, so every call works against the store of whoever is signed
 * in at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    using Resources = EvleVo.KMS.Clients.Resources.Resources;
    public class InviteShareUsersManagerBLL
    {
        #region 共用变量

        /// <summary>
        /// One synchronization client per instance carries the remote delete and update calls; a
        /// return of 0 from either is read as success.
        /// </summary>
        private EvleVo.KMS.Clients.SynchronizeProcess temp_SynchronizeProcess = new EvleVo.KMS.Clients.SynchronizeProcess();

        #region 临时
        /// <summary>
        /// The static accessors are obtained for the user id current at each use.
        /// </summary>
        private static RelationshipData<GroupXUserRole> GroupXUserRoleDAL { get { return RelationshipData<GroupXUserRole>.GetInstance(UserContext.Current.UserId); } }
        private static PhysicalData<InviteUserInfos> InviteUserInfosDAL { get { return PhysicalData<InviteUserInfos>.GetInstance(UserContext.Current.UserId); } }
        #endregion

        #endregion

        #region 获取groupXUserRole
        /// <summary>
        /// 获取groupXUserRole 显示数据   List<GroupXUserRole>
        /// </summary>
        /// <param name="GroupId"></param>
        /// <returns></returns>
        public List<GroupXUserRole> GetUserInforByGroupID(Guid groupId, string keyWords)
        {
            if (groupId == Guid.Empty)
            {
                throw new ArgumentNullException("groupId");
            }
            QueryTerms roleQueryTerm = new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", groupId, MatchMode.Equals));

            // Loads every membership row of the group from the local store; the rows are then
            // decorated in place for display.
            List<GroupXUserRole> groupXUserRole_List = GroupXUserRoleDAL.SelectItemSetByQueryTerms(roleQueryTerm, new SortOrder());
            if (groupXUserRole_List.Count > 0)
            {
                for (int i = 0; i < groupXUserRole_List.Count; i++)
                {
                    
                    // The invite-user cache is keyed by user id; a null result means the member's
                    // details are not cached locally.
                    InviteUserInfos userInfo = InviteUserInfosDAL.SelectItemByItemId(groupXUserRole_List[i].UserId);
                    // Index is 1-based and set before any keyword filtering, so filtered results
                    // keep their original numbers: with three members where only the first and
                    // third match, the returned rows carry Index 1 and 3.
                    groupXUserRole_List[i].Index = i + 1;
                    groupXUserRole_List[i].Operation = Resources.RecyleBin;

                    // The enum name chooses the display label; any other role leaves Role as it
                    // was loaded.
                    switch (groupXUserRole_List[i].UserRole.ToString())
                    {
                        case "Creator":
                            groupXUserRole_List[i].Role = "创建人";
                            break;
                        case "Manager":
                            groupXUserRole_List[i].Role = "管理员";
                            break;
                        case "Member":
                            groupXUserRole_List[i].Role = "普通用户";
                            break;
                        default:
                            break;
                    }

                    if (userInfo != null)
                    {
                        groupXUserRole_List[i].UserName = userInfo.UserName;
                        groupXUserRole_List[i].RealName = userInfo.RealName;
                        groupXUserRole_List[i].Email = userInfo.Email;
                    }
                    else
                    {
                        // With no cached record, only the signed-in user's own row can be filled,
                        // from the session context; other members keep their names and email as
                        // loaded.
                        if (groupXUserRole_List[i].UserId == UserContext.Current.UserId)
                        {
                            groupXUserRole_List[i].UserName = UserContext.Current.Username;
                            groupXUserRole_List[i].RealName = UserContext.Current.FullName;
                            groupXUserRole_List[i].Email = UserContext.Current.Email;
                        }
                    }

                }

            }

            // A null or empty keyword skips filtering and returns every row.
            if (!string.IsNullOrEmpty(keyWords))
            {
                if (groupXUserRole_List.Count > 0)
                {
                    List<GroupXUserRole> temp_list = new List<GroupXUserRole>();
                    for (int i = 0; i < groupXUserRole_List.Count; i++)
                    {
                        // A null UserName, RealName or Email, as can happen for unknown members
                        // above, does not match. The match is case-sensitive.
                        if ((groupXUserRole_List[i].UserName != null && groupXUserRole_List[i].UserName.Contains(keyWords)) || (groupXUserRole_List[i].RealName != null && groupXUserRole_List[i].RealName.Contains(keyWords)) || (groupXUserRole_List[i].Email != null && groupXUserRole_List[i].Email.Contains(keyWords)))
                        {
                            // Any one field matching is enough: for keyword "li", a row with
                            // UserName "tom" but RealName "olivia" is kept.
                            temp_list.Add(groupXUserRole_List[i]);
                        }

                    }
                    groupXUserRole_List.Clear();
                    groupXUserRole_List = temp_list;
                }

            }
            return groupXUserRole_List;
        }
        #endregion

        #region  删除分享用户

        /// <summary>
        /// 计算机删除规则： 计算机考虑情况：意外情况对会不会发生，
        /// 比如 1: 用户在本机已经删除该分享用户
        ///      2: 联网删除服务器ClientGroupXUserRole表情况
        ///      3: 删除本地groupXUserRole表数据
        /// </summary>
        /// <param name="groupXUserRole"></param>
        public bool DeleteShareUser(GroupXUserRole groupXUserRole)
        {
            bool result = true;

            if (groupXUserRole == null)
            {
                throw new ArgumentNullException("groupXUserRole");
            }

            // The server-side membership is removed first; the local row is removed only when the
            // call returns 0, and any other code returns false with the local store left as it
            // was.
            if (temp_SynchronizeProcess.DeleteGroupXUserRole(UserContext.SessionId, groupXUserRole.GroupId, groupXUserRole.UserId) == 0)
            {
                GroupXUserRoleDAL.Remove(groupXUserRole);

                //删除GroupXUserRole 操作
            }
            else
            {
                result = false;
            }

            return result;
        }


        #endregion
        #region 修改分享用户权限

        /// <summary>
        /// 保存修改权限操作
        /// </summary>
        /// <param name="groupXUserRole">第6列的RolesType 表示将要修改的权限</param>
        public bool UpdateShareUser(GroupXUserRole groupXUserRole)
        {
            bool result = true;

            if (groupXUserRole == null)
            {
                throw new ArgumentNullException("groupXUserRole");
            }



            // The display label chosen in the grid is mapped back to the enum before sending; only
            // the manager and member labels are mapped, so any other label, the creator one
            // included, sends UserRole unchanged.
            switch (groupXUserRole.Role)
            {
                case "管理员":
                    groupXUserRole.UserRole = UserRole.Manager;
                    break;
                case "普通用户":
                    groupXUserRole.UserRole = UserRole.Member;
                    break;
                default:
                    break;
            }

            // The scope wraps the local remove and re-add so they commit together; it is completed
            // whether or not the server update succeeded, since a failed update makes no local
            // change.
            using (TransactionScope scope = new TransactionScope())
            {
                if (temp_SynchronizeProcess.UpdateGroupXUserRole(UserContext.SessionId, groupXUserRole) == 0)
                {
                    //修改本地groupXUserRole表userrole  不能直接修改 只能先删除再添加

                    GroupXUserRoleDAL.Remove(groupXUserRole);
                    GroupXUserRoleDAL.Add(groupXUserRole);
                }
                else
                {
                    result = false;
                }

                scope.Complete();
            }

            return result;
        }
        #endregion

        #region 获取当前登录用户的权限角色
        /// <summary>
        /// 如果没有，则返回基础规则权限
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public GroupXUserRole GetUserRoleByCurrentUserId(Guid groupId)
        {
            // Rows must match both the GroupId and the signed-in user's id.
            QueryTerms roleQueryTerm = new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", groupId, MatchMode.Equals));

            roleQueryTerm.Add(new QueryTerms(new Term(typeof(GroupXUserRole), "UserId", UserContext.Current.UserId, MatchMode.Equals)));
            List<GroupXUserRole> result_item = GroupXUserRoleDAL.SelectItemSetByQueryTerms(roleQueryTerm, new SortOrder());


            // With no match, a freshly constructed GroupXUserRole with default values is returned
            // instead of null; with several matches only the first is used.
            GroupXUserRole _result = new GroupXUserRole();

            if (result_item.Count > 0)
            {
                _result = result_item[0];
            }
            return _result;
        }
        #endregion



    }
}
