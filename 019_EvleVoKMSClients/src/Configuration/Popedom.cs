using System.Collections.Generic;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Configuration
{
    /// <summary>
    /// The permissions granted by the organization's licence server (none until it answers).
    /// </summary>
    public static class Popedom
    {
        private static List<RoleDataModel> roleModels = new List<RoleDataModel>();
        private static bool urlValidate;

        public static void SetListRoleModel(List<RoleDataModel> listRoleModel)
        {
            roleModels = listRoleModel ?? new List<RoleDataModel>();
        }

        /// <summary>
        /// Applies the licences of the roles set last.
        /// </summary>
        public static void UpdateLicense()
        {
            urlValidate = roleModels.Exists(role => role != null && role.Licenses != null && role.Licenses.Length > 0);
        }

        /// <summary>
        /// URL checking in proofreading belongs to the licensed (official) edition.
        /// </summary>
        public static bool UrlValidate
        {
            get { return urlValidate; }
        }
    }

    public static class Network
    {
        public static bool WorkOffline
        {
            get { return Setting.IsOffline; }
        }
    }

    public static class Synchronize
    {
        /// <summary>
        /// Synchronization runs while the user works online.
        /// </summary>
        public static bool Available
        {
            get { return !Network.WorkOffline; }
        }
    }
}
