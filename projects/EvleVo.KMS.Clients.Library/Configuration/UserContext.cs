using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Configuration
{
    /// <summary>
    /// The signed-in user and the session the server gave it.
    /// </summary>
    public static class UserContext
    {
        public static User Current { get; set; }

        public static string SessionId { get; set; }

        public static string CookieValue { get; set; }

        public static List<string> OrganizationName { get; set; }

        /// <summary>
        /// Set once the organization permission server has answered.
        /// </summary>
        public static bool IsAramy { get; set; }

        /// <summary>
        /// The current user when the id is his, otherwise a user carrying just that id.
        /// </summary>
        public static User GetUser(Guid userId)
        {
            if (Current != null && Current.UserId == userId)
            {
                return Current;
            }
            return new User { UserId = userId };
        }
    }
}
