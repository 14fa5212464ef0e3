using System;
using System.Configuration;
using System.IO;
using Microsoft.Win32;

namespace EvleVo.KMS.Clients.Configuration
{
    /// <summary>
    /// Program-wide settings: read from the program's .config file (appSettings), with the
    /// install path defaulting to the program's folder.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// The database version this program works with; RenewDatabase upgrades to it. It is the
        /// version Program.IsExistsSystemData keeps the system database at.
        /// </summary>
        public const string DBVersion = "4.1.2015.0929";

        public static string InstallPath
        {
            get
            {
                string path = ConfigurationManager.AppSettings["InstallPath"];
                if (string.IsNullOrEmpty(path))
                {
                    path = AppDomain.CurrentDomain.BaseDirectory;
                }
                return path.TrimEnd('\\', '/');
            }
        }

        public static bool IsArmy
        {
            get
            {
                bool army;
                return bool.TryParse(ConfigurationManager.AppSettings["IsArmy"], out army) && army;
            }
        }

        /// <summary>
        /// Version of the journal-name data last applied; AddinUpdateBLL stores it in the registry.
        /// </summary>
        public static string JournalNameVersion
        {
            get { return ReadKmsKey("JournalNameVersion"); }
        }

        /// <summary>
        /// Version of the online-database data last applied; AddinUpdateBLL stores it in the registry.
        /// </summary>
        public static string OnlineDatabaseVersion
        {
            get { return ReadKmsKey("OnlineDatabaseVersion"); }
        }

        public static Upgrade GetUpgrade(Productes product)
        {
            return new Upgrade(product);
        }

        private static string ReadKmsKey(string name)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\EvleVo\KMS", false))
                {
                    if (key != null && key.GetValue(name) != null)
                    {
                        return key.GetValue(name).ToString();
                    }
                }
            }
            catch { }
            return string.Empty;
        }
    }

    /// <summary>
    /// Update settings of one product, kept in the system settings.
    /// </summary>
    public class Upgrade
    {
        private readonly string prefix;

        public Upgrade(Productes product)
        {
            prefix = "Upgrade." + product + ".";
        }

        /// <summary>"Autorun" or "Manual".</summary>
        public string UpdateType
        {
            get { return Read("UpdateType", "Manual"); }
            set { ConfigurationTools.InsertOrUpdateSystemSetting(prefix + "UpdateType", value); }
        }

        /// <summary>"Login" or "Application".</summary>
        public string UpdateOn
        {
            get { return Read("UpdateOn", "Login"); }
            set { ConfigurationTools.InsertOrUpdateSystemSetting(prefix + "UpdateOn", value); }
        }

        /// <summary>Days between two automatic updates.</summary>
        public string FrequencyOfUpdate
        {
            get { return Read("FrequencyOfUpdate", "7"); }
            set { ConfigurationTools.InsertOrUpdateSystemSetting(prefix + "FrequencyOfUpdate", value); }
        }

        public DateTime LastUpdate
        {
            get
            {
                DateTime date;
                return DateTime.TryParse(Read("LastUpdate", null), null, System.Globalization.DateTimeStyles.RoundtripKind, out date) ? date : DateTime.MinValue;
            }
            set { ConfigurationTools.InsertOrUpdateSystemSetting(prefix + "LastUpdate", value.ToString("o")); }
        }

        private string Read(string name, string defaultValue)
        {
            string value = ConfigurationTools.ReadSystemSetting(prefix + name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }

    public enum Productes
    {
        NF,
        EvleVo,
        IE
    }

    public enum LicenseType
    {
        Open,
        Free,
        Single,
        Official,
        Organization,
        Education
    }
}
