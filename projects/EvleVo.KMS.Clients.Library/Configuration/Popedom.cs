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

        /// <summary>The licences of the roles set last that carry this name.</summary>
        private static NFLicense[] Licenses(string name)
        {
            List<NFLicense> licenses = new List<NFLicense>();
            foreach (RoleDataModel role in roleModels)
                if (role != null && role.Licenses != null)
                    licenses.AddRange(System.Array.FindAll(role.Licenses, l => l != null && l.Name == name));
            return licenses.ToArray();
        }

        private static int Number(string name)
        {
            NFLicense[] licenses = Licenses(name);
            int value;
            return licenses.Length > 0 && int.TryParse(licenses[0].Values, out value) ? value : 0;
        }

        /// <summary>How many computers the licence may be activated on (0: no activations).</summary>
        public static int LicenseMaxNumber { get { return Number("LicenseMaxNumber"); } }

        /// <summary>The prompt offering the activation ({0} the maximum, {1} the activations used).</summary>
        public static string LicenseTip
        {
            get { NFLicense[] l = Licenses("LicenseMaxNumber"); return l.Length > 0 ? l[0].Description : string.Empty; }
        }

        /// <summary>The expiry reminders: Values the days before expiry, Description the text.</summary>
        public static NFLicense[] RemindLicense { get { return Licenses("RemindLicense"); } }

        /// <summary>How many folders the edition allows (0: no limit).</summary>
        public static int FolderNumber { get { return Number("FolderNumber"); } }

        /// <summary>The name of the edition granted.</summary>
        public static string VersionName
        {
            get { NFLicense[] l = Licenses("VersionName"); return l.Length > 0 ? l[0].Values : string.Empty; }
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
