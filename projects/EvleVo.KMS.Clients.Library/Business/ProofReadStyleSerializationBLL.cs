/*
 * Saves and loads proof-reading style settings as XML in a per-user folder under the Personal
 * special folder, and reports which background checks are enabled. The static styleSetting is a
 * cache shared by every instance: saving and loading both replace it, and GetCheckUrl and
 * GetCheckData load it on first use before scanning its semicolon-separated
 * ProofReadBackGroundCheck list. When the file is missing or loading fails, a fixed set of
 * defaults is built and cached instead of reporting an error.
 */
using System;
using System.IO;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients;
using System.Xml.Serialization;
using System.Xml;

namespace EvleVo.KMS.Clients.Business
{
    public class ProofReadStyleSerializationBLL
    {
        private static ProofReadStyleSetting styleSetting;
        XmlSerializer ser = new XmlSerializer(typeof(ProofReadStyleSetting));

        public bool ProofReadSettingSerialization(ProofReadStyleSetting style)
        {
            try
            {
                if (style == null)
                {
                    return false;
                }
                // The cache is replaced before the write, so it holds the new style even when the
                // file write then fails and false is returned.
                styleSetting = style;
                string SettingFullName = string.Format("{0}\\{1}\\Settings\\{2}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), Productes.EvleVo, UserContext.Current.UserId);
                // 如果文件夹不存在，创建
                if (!Directory.Exists(SettingFullName))
                {
                    Directory.CreateDirectory(SettingFullName);
                }
                // FileMode.Create overwrites any existing ProofReadStyle.xml.
                using (FileStream fs = new FileStream(SettingFullName + "\\ProofReadStyle.xml", FileMode.Create))
                {
                    ser.Serialize(fs, style);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public ProofReadStyleSetting ProofReadSettingDeserialization()
        {
            try
            {
                string SettingFullName = string.Format("{0}\\{1}\\Settings\\{2}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), Productes.EvleVo, UserContext.Current.UserId) + "\\ProofReadStyle.xml";
                // A missing file is not an error: defaults are cached and returned without being
                // written to disk.
                if (!File.Exists(SettingFullName))
                {
                    styleSetting = new ProofReadStyleSetting();
                    styleSetting.ProofReadTitleStyle.RefTitle = "校对报告";
                    styleSetting.ProofReadBackGroundCheck = string.Empty;
                    styleSetting.ProofReadJustInTimeCheck = "Other;Punctuate;Title;NameCase;NameSpell;AuhorNameOrder;Nameabbreviation;MissingItem;Style;Version";
                    styleSetting.ProofReadTitleStyle.Font.Size = 16;
                    styleSetting.ProofReadTitleStyle.Font.Name = "宋体";
                    styleSetting.ProofReadTitleStyle.Font.Bold = 1;

                    styleSetting.UseStyle = Setting.DefaultStyle;
                    styleSetting.AsianFontName = "宋体";
                    styleSetting.FontSize = 10.5F;
                    styleSetting.WesternFontName = "Times New Roman";
                    // This final assignment sets the default background checks, so with defaults
                    // GetCheckUrl returns true and GetCheckData false.
                    styleSetting.ProofReadBackGroundCheck = "Links";
                    return styleSetting;
                }
                using (XmlTextReader reader = new XmlTextReader(SettingFullName))
                {
                    // A null resolver stops the reader from fetching external resources, such as
                    // DTDs, referenced by the file.
                    reader.XmlResolver = null;
                    styleSetting = ser.Deserialize(reader) as ProofReadStyleSetting;
                }
            }
            catch
            {
                // Any failure, including malformed XML or a missing user context, falls back to
                // the same defaults as a missing file.
                styleSetting = new ProofReadStyleSetting();
                styleSetting.ProofReadTitleStyle.RefTitle = "校对报告";
                styleSetting.ProofReadBackGroundCheck = string.Empty;
                styleSetting.ProofReadJustInTimeCheck = "Other;Punctuate;Title;NameCase;NameSpell;AuhorNameOrder;Nameabbreviation;MissingItem;Style;Version";
                styleSetting.ProofReadTitleStyle.Font.Size = 16;
                styleSetting.ProofReadTitleStyle.Font.Name = "宋体";
                styleSetting.ProofReadTitleStyle.Font.Bold = 1;

                styleSetting.UseStyle = Setting.DefaultStyle;
                styleSetting.AsianFontName = "宋体";
                styleSetting.FontSize = 10.5F;
                styleSetting.WesternFontName = "Times New Roman";
                styleSetting.ProofReadBackGroundCheck = "Links";
            }
            return styleSetting;
        }
        public bool GetCheckUrl()
        {
            // Loads only when nothing is cached yet, so a later change to the file is not seen
            // until a save or load replaces the cache.
            if (styleSetting == null)
            {
                styleSetting = ProofReadSettingDeserialization();
            }

            string str = styleSetting.ProofReadBackGroundCheck;
            // Entries are matched exactly and case-sensitively after splitting on ';'. For
            // example, "Links;Data" makes both checks true, while "links" or " Links" match
            // nothing.
            string[] temp = str.Split(';');
            foreach (string isUrl in temp)
            {
                switch (isUrl)
                {
                    case "Links":
                        return true;
                }
            }
            return false;
        }
        public bool GetCheckData()
        {
            if (styleSetting == null)
            {
                styleSetting = ProofReadSettingDeserialization();
            }

            // Same exact-match rule as GetCheckUrl, looking for "Data".
            string str = styleSetting.ProofReadBackGroundCheck;
            string[] temp = str.Split(';');
            foreach (string isData in temp)
            {
                switch (isData)
                {
                    case "Data":
                        return true;
                }
            }
            return false;
        }
    }
}
