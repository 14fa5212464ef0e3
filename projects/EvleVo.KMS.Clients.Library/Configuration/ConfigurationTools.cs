using System;
using System.IO;
using System.Xml;

namespace EvleVo.KMS.Clients.Configuration
{
    /// <summary>
    /// The client's data folders under Documents\EvleVo and the per-user and system settings
    /// kept there as Setting.xml files.
    /// </summary>
    public static class ConfigurationTools
    {
        private static readonly object settingLock = new object();

        /// <summary>
        /// The product this process runs as.
        /// </summary>
        public static Productes SingleProducte { get; set; }

        /// <summary>
        /// Documents\EvleVo\Data: holds SystemData.nfdb and one folder per user id.
        /// </summary>
        public static string GetSystemData()
        {
            return CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("EvleVo", "Data")));
        }

        /// <summary>
        /// The user's folder: Documents\EvleVo\Data\&lt;userId&gt;.
        /// </summary>
        public static string GetUserData(Guid userId)
        {
            return CreateDirectory(Path.Combine(GetSystemData(), userId.ToString()));
        }

        /// <summary>
        /// The folder of the user's note files (.nf).
        /// </summary>
        public static string GetUserNoteData(Guid userId)
        {
            return CreateDirectory(Path.Combine(GetUserData(userId), "Notes"));
        }

        /// <summary>
        /// The file holding the user's own record (encrypted XML).
        /// </summary>
        public static string GetUserInformation(Guid userId)
        {
            return Path.Combine(GetUserData(userId), "User.xml");
        }

        /// <summary>
        /// The folder of the downloaded Word templates.
        /// </summary>
        public static string GetTemplatePath()
        {
            return CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.Combine("EvleVo", "Template")));
        }

        /// <summary>
        /// Returns an empty string when the key is not set.
        /// </summary>
        public static string ReadUserSetting(Guid userId, string key)
        {
            return ReadSetting(Path.Combine(GetUserData(userId), "Setting.xml"), key);
        }

        public static void InsertOrUpdateUserSetting(Guid userId, string key, string value)
        {
            WriteSetting(Path.Combine(GetUserData(userId), "Setting.xml"), key, value);
        }

        public static string ReadSystemSetting(string key)
        {
            return ReadSetting(Path.Combine(GetSystemData(), "Setting.xml"), key);
        }

        public static void InsertOrUpdateSystemSetting(string key, string value)
        {
            WriteSetting(Path.Combine(GetSystemData(), "Setting.xml"), key, value);
        }

        private static string CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        private static string ReadSetting(string file, string key)
        {
            lock (settingLock)
            {
                if (!File.Exists(file))
                {
                    return string.Empty;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                XmlElement setting = Find(doc, key);
                return setting == null ? string.Empty : setting.GetAttribute("Value");
            }
        }

        private static void WriteSetting(string file, string key, string value)
        {
            lock (settingLock)
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(file))
                {
                    doc.Load(file);
                }
                else
                {
                    doc.AppendChild(doc.CreateElement("Settings"));
                }
                XmlElement setting = Find(doc, key);
                if (setting == null)
                {
                    setting = doc.CreateElement("Setting");
                    setting.SetAttribute("Key", key);
                    doc.DocumentElement.AppendChild(setting);
                }
                setting.SetAttribute("Value", value);
                doc.Save(file);
            }
        }

        private static XmlElement Find(XmlDocument doc, string key)
        {
            foreach (XmlElement setting in doc.DocumentElement.GetElementsByTagName("Setting"))
            {
                if (setting.GetAttribute("Key") == key)
                {
                    return setting;
                }
            }
            return null;
        }
    }
}
