/*
 * Resolves the updater's settings from three sources: service address templates come from
 * appSettings with built-in fallbacks, install values come from the HKLM Software\EvleVo\KMS key,
 * and working folders sit under the user's Personal folder. Each getter recomputes its value on
 * every read. The URL getters return composite format strings that callers fill in with
 * string.Format. The Version and AutoUpdate setters store nothing; each one launches Updating.exe
 * with the value as its argument. SPFullname and BackupPath create their folders as a side effect
 * of being read.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
namespace EvleVo.KMS.Clients.Updating
{
    /// <summary>
    /// 更新程序配置文件
    /// </summary>
    public class Configuration
    {

        /// <summary>
        /// Fallback base address for UpdateUrl, used when the UpdateUrl app setting is missing or
        /// empty; the next two defaults do the same job for DownloadUrl and UpdateSetup.
        /// </summary>
        private static string defaultUpdateUrl = "http://update.vendor.example/GetVersion.ashx";
        private static string defaultDownloadUrl = "http://update.vendor.example/GetUpdate.ashx";
        private static string defaultUpdateSetupUrl = "http://update.vendor.example/GetUpdateSetup.ashx";

        private static string updateUrl = string.Empty;
        /// <summary>
        /// 获取更新地址 返回结果 为字符串
        /// </summary>
        public static string UpdateUrl
        {
            // Both a missing key and an empty value fall back to the default. Placeholders: {0}
            // version, {1} product, {2} system version; for example, Format(UpdateUrl, "1.2",
            // "KMS", "6.1") ends in "?Version=1.2&Product=KMS&sysVersion=6.1". Nothing is
            // URL-encoded here, so arguments must already be query-safe.
            get
            {
                string url = string.Empty;
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["UpdateUrl"]))
                {
                    url = defaultUpdateUrl;
                }
                else
                {
                    url = ConfigurationManager.AppSettings["UpdateUrl"];
                }

                return url + "?Version={0}&Product={1}&sysVersion={2}";
            }
        }

        private static string downloadUrl = string.Empty;

        /// <summary>
        /// 获取下载地址 返回 内存流
        /// </summary>
        public static string DownloadUrl
        {
            // Same fallback rule as UpdateUrl; {0} fills Uri and {1} fills Product.
            get
            {
                string url = string.Empty;
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["DownloadUrl"]))
                {
                    url = defaultDownloadUrl;
                }
                else
                {
                    url = ConfigurationManager.AppSettings["DownloadUrl"];
                }

                return url + "?Uri={0}&Product={1}";
            }
        }

        private static string updateSetup = string.Empty;
        /// <summary>
        /// 获取升级程序地址
        /// </summary>
        public static string UpdateSetup
        {
            // Same fallback rule; {0} fills MD5 and {1} fills SHA1.
            get
            {
                string url = string.Empty;
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["UpdateSetup"]))
                {
                    url = defaultUpdateSetupUrl;
                }
                else
                {
                    url = ConfigurationManager.AppSettings["UpdateSetup"];
                }

                return url + "?MD5={0}&SHA1={1}";
            }
        }

        /// <summary>
        /// 更新程序版本
        /// </summary>
        public static string Version
        {
            // Opens the key read-only and yields three distinct results: null if the key is
            // missing or any exception is swallowed, empty if the key exists without a Version
            // value, otherwise the value's text.
            get
            {
                string version = null;
                try
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\EvleVo\KMS", false);
                    if (key != null)
                        version = key.GetValue("Version") == null ? string.Empty : key.GetValue("Version").ToString();
                }
                catch { }
                return version;
            }
            // Does not write the registry; a later get still reads the stored value rather than
            // this one.
            set
            {
                Process.Start("Updating.exe", value);
            }
        }

        #region 

        /// <summary>
        /// 补丁存放位置文件全称
        /// </summary>
        public static string SPFullname
        {
            get
            {
                // Creates Personal\EvleVo\UpdatePakcage if it is missing, so reading this property
                // can throw I/O or permission exceptions. Only the folder is created; the
                // EvleVo.SP file is not.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("EvleVo", "UpdatePakcage"));
                if (Directory.Exists(path))
                { }
                else
                {
                    Directory.CreateDirectory(path);
                }
                return Path.Combine(path, "EvleVo.SP");
            }
         }

        /// <summary>
        /// 获取软件自动更新启动项
        /// </summary>
        public static bool AutoUpdate
        {
            get
            {
                // Falls back to false for a missing key, a missing value, or text that
                // bool.TryParse rejects (such as "1"), because TryParse sets the out value to
                // false on failure. There is no try/catch here, so registry errors propagate to
                // the caller.
                bool update = false;
                Microsoft.Win32.RegistryKey rkSoftWareKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\EvleVo\KMS",
                   Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);
                if (rkSoftWareKey != null)
                {
                    object objauotupdate=rkSoftWareKey.GetValue("AutoUpdate");
                    if (objauotupdate!=null)
                    {
                        bool.TryParse(objauotupdate.ToString(),out update);
                    }
                   
                }
                return  update;
            }
            set
            {
                // Passes "True" or "False", the bool.ToString form, as the argument.
                Process.Start("Updating.exe", value.ToString());
            }
        }

        /// <summary>
        /// 软件目录
        /// </summary>
        public static string InstallPath
        {
            get
            {
                // Uses the same null/empty/value contract as Version, but reads ApplicationPath.
                string path = null;
                try
                {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\EvleVo\KMS", false);
                    if (key != null)
                        path = key.GetValue("ApplicationPath") == null ? string.Empty : key.GetValue("ApplicationPath").ToString();
                }
                catch { }
                return path;
            }
        }

        /// <summary>
        /// 备份目录
        /// </summary>
        public static string BackupPath
        {
            get
            {
                // The format produces the nested path EvleVo\Backup\Assembly; both levels are
                // created if missing before the path is returned.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo");
                if (Directory.Exists(path))
                { }
                else
                {
                    Directory.CreateDirectory(path);
                }
                string backuppath = Path.Combine(path, string.Format("Backup{0}Assembly", Path.DirectorySeparatorChar));
                if (Directory.Exists(backuppath))
                { }
                else
                {
                    Directory.CreateDirectory(backuppath);
                }
                return backuppath;
            }
        }

        public static string DataLocation
        {
            get
            {
               // Unlike SPFullname and BackupPath, this does not create the directory.
               return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("EvleVo", "Data"));
            }
        }
        #endregion


    }
}
