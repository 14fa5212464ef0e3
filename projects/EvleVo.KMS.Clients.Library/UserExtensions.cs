using System.IO;
using EvleVo.KMS.Clients.Configuration;
using User = Ixririo.EvleVo.Model.User;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// The members of a user that depend on the client's folders; in this namespace so that all
    /// client code sees them.
    /// </summary>
    public static class UserExtensions
    {
        extension(User user)
        {
            /// <summary>
            /// The user's data folder.
            /// </summary>
            public string Directory
            {
                get { return ConfigurationTools.GetUserData(user.UserId); }
            }
        }

        /// <summary>
        /// True once the user's own database is in place.
        /// </summary>
        public static bool Exists(this User user)
        {
            return File.Exists(Path.Combine(ConfigurationTools.GetUserData(user.UserId), "Database.nfdb"));
        }

        /// <summary>
        /// Makes the user's data files: a copy of the installed empty database.
        /// </summary>
        public static void Create(this User user)
        {
            File.Copy(Path.Combine(Path.Combine(Configuration.Configuration.InstallPath, "Data"), "Database.nfdb"),
                Path.Combine(ConfigurationTools.GetUserData(user.UserId), "Database.nfdb"), true);
        }
    }
}
