/*
 * Stores and reads InviteUserInfos rows for the current user. The store is looked up on every use,
 * so a change of current user is picked up. CreateInviteUserInfo acts as an upsert keyed on
 * UserId.
 */
using System;
using System.Collections.Generic;

using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    public class InviteUserInfosBLL
    {
        /// <summary>
        /// The store is resolved for the current user on each access.
        /// </summary>
        private static PhysicalData<InviteUserInfos> InviteUserInfosDAL
        {
            get { return PhysicalData<InviteUserInfos>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId); }
        }
        public void CreateInviteUserInfo(InviteUserInfos user)
        {
            // A null argument throws ArgumentNullException.
            if (user == null)
            {
                throw new ArgumentNullException("InviteUserInfos");
            }
            // Inserts when no row has this UserId yet; otherwise replaces the existing row with
            // the given one.
            if (InviteUserInfosDAL.SelectItemByItemId(user.UserId) == null)
            {
                InviteUserInfosDAL.Insert(user);
            }
            else
            {
                InviteUserInfosDAL.Update(user);
            }

        }

        public InviteUserInfos SelectItemByItemId(Guid itemId)
        {
            return InviteUserInfosDAL.SelectItemByItemId(itemId);
        }

        public List<InviteUserInfos> GetAllInviteUserInfos()
        {
            return InviteUserInfosDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
        }
    }
}
