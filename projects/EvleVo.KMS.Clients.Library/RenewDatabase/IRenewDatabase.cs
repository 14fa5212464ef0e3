using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RenewDatabase
{
    /// <summary>
    /// Database updated interface
    /// </summary>
    public interface IRenewDatabase
    {
        /// <summary>
        /// User database updated interface
        /// </summary>
        void UserDBRenew(string userFilePath, params object[] parameters);

        /// <summary>
        /// System database updated interface
        /// </summary>
        void SystemDBRenew(string systemFilePath, params object[] parameters);
    }
}
