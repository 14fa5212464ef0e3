/*
 * Keeps per-user client preferences by turning each static property into a read or write of one
 * string entry in the configuration store. Each entry is keyed by the signed-in user's id and a
 * fixed setting name. Getters call ConfigurationTools.ReadUserSetting and convert the text to the
 * property's type, falling back to a built-in default when the text is empty or does not parse;
 * setters turn the value back into text and call InsertOrUpdateUserSetting. Nothing is cached, so
 * every get or set goes to the store again and sees the latest write. UserContext.Current must be
 * set before any per-user property is used; IsLoadSystemData and IsNewPopedom use system-wide
 * entries instead, and two properties pass their text through a shared SymmetricEncrypt instance.
 */
namespace EvleVo.KMS.Clients
{
    using Configuration;
    using Ixririo.EvleVo.Model;
    using System;
    using System.IO;

    /// <summary>
    /// Has no instance state and only static members, so callers use Setting.X directly; the class
    /// is a typed front over a string key/value store, and the property name is usually, but not
    /// always, the store key.
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// One shared encryptor, created when the class is first used. Reminded and
        /// SortOrderNameCard encrypt on write and decrypt on read through it, so those two keys
        /// hold only the encrypted form, and code that reads the raw key directly gets that form
        /// rather than the plain text.
        /// </summary>
        private static SymmetricEncrypt symmetric = new SymmetricEncrypt();

        public static string BibFolder_GroupID_FolderID
        {
            get
            {
                // The current user's id scopes the read, so two users sharing one store keep
                // separate values under the same setting name.
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "BibFolder_GroupID_FolderID");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // Only a null or empty entry falls back to "F"; any other text is returned
                    // unchanged, whatever its form, because the getter does no validation.
                    return "F";
                }
            }
            set
            {
                // A null value is stored as an empty string, which the getter then reads back as
                // the default "F" rather than as null.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "BibFolder_GroupID_FolderID", value ?? "");
            }
        }

        public static string CardFolder_GroupID_FolderID
        {
            get
            {
                // Same pattern as BibFolder_GroupID_FolderID but with its own key, so the two
                // folder choices are stored and defaulted independently.
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "CardFolder_GroupID_FolderID");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    return "F";
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "CardFolder_GroupID_FolderID", value ?? "");
            }
        }

        public static string IsUpdateBIB
        {
            get
            {
                // The property is spelled IsUpdateBIB but the store key is "IsUpdateBib"; code
                // that reads the key directly must use the key's spelling.
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsUpdateBib");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // Unset falls back to "Y"; the value is free text, so the getter does not
                    // check it against "Y" or any other expected form.
                    return "Y";
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsUpdateBib", value ?? "");
            }
        }

        public static string AttachmentPath
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "AttachmentPath");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // The default is <Personal>/EvleVo/Attachment/<Username>/Attachments, built
                    // per signed-in user so that users on one machine don't share a folder.
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo" + Path.DirectorySeparatorChar + "Attachment" + Path.DirectorySeparatorChar + UserContext.Current.Username + Path.DirectorySeparatorChar + "Attachments");
                }
            }
            set
            {
                // This setter calls value.ToString() instead of the ?? "" used by several setters
                // above, so value must not be null here; an empty string is stored and then reads
                // back as the per-user default path.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "AttachmentPath", value.ToString());
            }
        }

        public static string OwnerCGNexIsMes
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "OwnerCGNexIsMes");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    return "F";
                }
            }
            set
            {
                // A null value is stored as an empty string and so reads back as the default "F".
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "OwnerCGNexIsMes", value ?? "");
            }
        }

        public static bool OnFormClose
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "OnFormClose");
                // Reads true only for the exact text "Close", which is what the setter writes for
                // true; "Hidden", an unset entry, or "close" in another case all read false
                // because the comparison is case-sensitive.
                return !string.IsNullOrEmpty(data) && data == "Close";
            }
            set
            {
                // true is stored as "Close" and false as "Hidden"; only the first of these
                // satisfies the getter's exact comparison.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "OnFormClose", (value ? "Close" : "Hidden").ToString());
            }
        }

        public static int UsedDatabaseCount
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "UsedDatabaseCount");
                if (!string.IsNullOrEmpty(data))
                {
                    // A non-empty entry goes straight to Convert.ToInt32, and an empty or missing
                    // one gives 10; for example a stored "25" reads 25.
                    return Convert.ToInt32(data);
                }
                else
                {
                    return 10;
                }
            }
            set
            {
                // value + "" turns the number into its decimal text, e.g. 7 becomes "7", which is
                // what Convert.ToInt32 reads back.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "UsedDatabaseCount", value + "");
            }
        }

        public static int CollectDatabaseCount
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "CollectDatabaseCount");
                if (!string.IsNullOrEmpty(data))
                {
                    // Same rule as UsedDatabaseCount with its own key: non-empty text is
                    // converted, empty text gives 10.
                    return Convert.ToInt32(data);
                }
                else
                {
                    return 10;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "CollectDatabaseCount", value + "");
            }
        }

        public static int CopyOrMove
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "CopyOrMove");
                if (!string.IsNullOrEmpty(data))
                {
                    // Any non-empty text other than "0" maps to 1, so the getter only ever yields
                    // 0 or 1; for example setting 5 stores "5", which reads back as 1, and an
                    // unset entry reads 0.
                    if (data == "0")
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "CopyOrMove", value + "");
            }
        }

        public static bool IsVisibleMenu
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "VisibleMenu");
                if (!string.IsNullOrEmpty(data))
                {
                    // Only the exact text "VisibleFalse" reads false; an unset entry or any other
                    // text, including the "VisibleTrue" the setter writes for true, reads true.
                    if (data == "VisibleFalse")
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            set
            {
                // true is stored as "VisibleTrue" and false as "VisibleFalse", matching the
                // getter's single exact comparison.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "VisibleMenu", (value ? "VisibleTrue" : "VisibleFalse").ToString());
            }
        }

        public static int getImportBibCountBuRss
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ImportBibCountBuRss");
                if (!string.IsNullOrEmpty(data))
                {
                    // The property name starts with get and differs from the store key
                    // "ImportBibCountBuRss"; non-empty text is converted to an int, and unset
                    // reads 0.
                    return Convert.ToInt32(data);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // ToUpper does not change the digits of an int's text, so the stored text is the
                // plain decimal number that Convert.ToInt32 reads back.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ImportBibCountBuRss", value.ToString().ToUpper());
            }
        }

        public static bool OnFormCloseClew
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "OnFormCloseClew");
                // The comparison is on the upper-cased text, so "TRUE", "True" and "true" all read
                // true, while anything else, including unset, reads false.
                return !string.IsNullOrEmpty(data) && data.ToUpper() == "TRUE";
            }
            set
            {
                // The setter stores "TRUE" or "FALSE", both of which the upper-casing getter
                // matches.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "OnFormCloseClew", value.ToString().ToUpper());
            }
        }

        public static bool IsEditAuthornameFormat
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsEditAuthornameFormat");
                // Same case-insensitive test as OnFormCloseClew; an unset entry reads false.
                return !string.IsNullOrEmpty(data) && data.ToUpper() == "TRUE";
            }
            set
            {
                // bool.ToString writes "True" or "False"; the getter upper-cases before comparing,
                // so this mixed-case text still reads back correctly.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsEditAuthornameFormat", value.ToString());
            }
        }

        public static int MaxSearchedCount
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "MaxSearchedCount");
                    // int.Parse throws on null, empty or non-numeric text, and the catch turns
                    // each of those into the 10 below; for example "abc" and an unset key both
                    // read 10, while "25" reads 25.
                    return int.Parse(data);
                }
                catch (Exception)
                {
                }
                return 10;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "MaxSearchedCount", value.ToString());
            }
        }

        public static bool IsAllFieldUpdate
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsAllFieldUpdate");
                // Case-insensitive test against "TRUE"; the setter's "True"/"False" round-trips,
                // and an unset entry reads false.
                return !string.IsNullOrEmpty(data) && data.ToUpper() == "TRUE";
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsAllFieldUpdate", value.ToString());
            }
        }

        public static BibliographyType LastInsertBibliographyType
        {
            get
            {
                string data1 = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "LastInsertBibliographyType");
                try
                {
                    // An unset or unknown name makes the parse throw, and General is
                    // returned instead.
                    return Ixririo.EvleVo.Model.Enum<BibliographyType>.Parse(data1);
                }
                catch
                {
                    return BibliographyType.General;
                }
            }
            set
            {
                // The enum is stored by its member name through ToString, the text the getter
                // hands to Enum<BibliographyType>.Parse.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "LastInsertBibliographyType", value.ToString());
            }
        }

        public static DateTime BibliographyVersion
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "BibliographyVersion");
                    // DateTime.Parse throws on null or unreadable text, and the catch turns that
                    // into a fixed early date, so an unset version compares earlier than any later
                    // stored timestamp.
                    return DateTime.Parse(data);
                }
                catch (Exception)
                {
                }
                return new DateTime(2000, 1, 1);
            }
            set
            {
                // The "o" round-trip format writes a culture-independent text with date, time and
                // offset or kind marker, so DateTime.Parse can read it back under any current
                // culture.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "BibliographyVersion", value.ToString("o"));
            }
        }

        public static DateTime FolderVersion
        {
            get
            {
                try
                {
                    // Works like BibliographyVersion with its own key; each version property here
                    // is stored separately, so updating one leaves the others at their stored or
                    // default values.
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "FolderVersion");
                    return DateTime.Parse(data);
                }
                catch (Exception)
                {
                }
                return new DateTime(2000, 1, 1);
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "FolderVersion", value.ToString("o"));
            }
        }

        public static bool DefaultIsStart
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "DefaultIsStart");
                    // bool.Parse accepts "True" or "False" in any case, with surrounding white
                    // space; anything else, including an unset entry, throws and the property
                    // reads false.
                    return bool.Parse(data);
                }
                catch (Exception)
                {
                }
                return false;
            }
            set
            {
                // bool.ToString writes "True" or "False", which bool.Parse in the getter accepts.
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "DefaultIsStart", value.ToString());
            }
        }

        public static DateTime GroupVersion
        {
            get
            {
                try
                {
                    // Same parse-or-fixed-date rule as the other version properties, under the key
                    // "GroupVersion".
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "GroupVersion");
                    return DateTime.Parse(data);
                }
                catch (Exception)
                {
                }
                return new DateTime(2000, 1, 1);
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "GroupVersion", value.ToString("o"));
            }
        }

        public static DateTime GroupXUserRoleVersion
        {
            get
            {
                try
                {
                    // Separate key from GroupVersion; unset or unreadable text reads the same
                    // fixed early date.
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "GroupXUserRoleVersion");
                    return DateTime.Parse(data);
                }
                catch (Exception)
                {
                }
                return new DateTime(2000, 1, 1);
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "GroupXUserRoleVersion", value.ToString("o"));
            }
        }

        public static DateTime ShareBibliographyVersion
        {
            get
            {
                try
                {
                    // Same parse-or-fixed-date rule as the other version properties, here for
                    // shared bibliography data.
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ShareBibliographyVersion");
                    return DateTime.Parse(data);
                }
                catch (Exception)
                {
                }
                return new DateTime(2000, 1, 1);
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ShareBibliographyVersion", value.ToString("o"));
            }
        }

        public static DateTime ShareFolderVersion
        {
            get
            {
                try
                {
                    // Unset or unreadable text reads the fixed early date, independently of
                    // ShareBibliographyVersion.
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ShareFolderVersion");
                    return DateTime.Parse(data);
                }
                catch (Exception)
                {
                }
                return new DateTime(2000, 1, 1);
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ShareFolderVersion", value.ToString("o"));
            }
        }

        public static string DefaultStyle
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "DefaultStyle");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // Used when the entry is empty; ProofReadStyle falls back to this getter too,
                    // so changing this default changes what both properties return when unset.
                    return "国标7714-2005顺序编码制";
                }
            }
            set
            {
                // value.ToString() on a string needs a non-null value; an empty string stored here
                // reads back as the built-in default.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "DefaultStyle", value.ToString());
            }
        }

        public static string BType
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "BType");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // The default is one semicolon-separated string of 16 type names; the getter
                    // returns the raw text and does not split it.
                    return "General;EBulletin;Software;Database;Reference;Ancient;Archive;Collection;Patent;Standard;Report;Newspaper;Degree;Conference;Journal;Book";
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "BType", value.ToString());
            }
        }

        public static string BSearchFields
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "BSearchFields");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // Like BType, the default is semicolon-separated text, here two field names.
                    return "Title;Authors";
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "BSearchFields", value.ToString());
            }
        }

        public static string BSearchScopes
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "BSearchScopes");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // A single scope name; stored text is returned as is without checking it
                    // against known scopes.
                    return "CurrentFolder";
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "BSearchScopes", value.ToString());
            }
        }

        public static int RightWidth
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "RightWidth");
                    // int.Parse throws on unset or non-numeric text, which reads 300 here and 400
                    // for DownHeight; the parsed value is not range-checked, so a stored negative
                    // number comes back as is.
                    return int.Parse(data);
                }
                catch (Exception)
                {
                }
                return 300;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "RightWidth", value.ToString());
            }
        }

        public static int DownHeight
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "DownHeight");
                    // Same parse-or-default rule as RightWidth, defaulting to 400.
                    return int.Parse(data);
                }
                catch (Exception)
                {
                }
                return 400;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "DownHeight", value.ToString());
            }
        }

        public static int TreeWidth
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "TreeWidth");
                    return int.Parse(data);
                }
                catch (Exception)
                {
                }
                // TreeWidth, MetadataWidth and FullTextWidth all fall back to 0 rather than to a
                // size, so a caller sees 0 both when 0 was saved and when nothing was.
                return 0;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "TreeWidth", value.ToString());
            }
        }

        public static int MetadataWidth
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "MetadataWidth");
                    return int.Parse(data);
                }
                catch (Exception)
                {
                }
                return 0;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "MetadataWidth", value.ToString());
            }
        }

        public static int FullTextWidth
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "FullTextWidth");
                    return int.Parse(data);
                }
                catch (Exception)
                {
                }
                return 0;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "FullTextWidth", value.ToString());
            }
        }

        public static bool IsOffline
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsOffline");
                    // bool.Parse throws on unset or non-boolean text.
                    return bool.Parse(data);
                }
                catch (Exception)
                {
                }
                // Unlike most flags in this class, an unset or unparsable entry reads true.
                return true;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsOffline", value.ToString());
            }
        }

        public static bool IsRepeatRSS
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsRepeatRSS");
                // Same upper-cased comparison as OnFormCloseClew; the setter writes "True" or
                // "False", which it matches, and unset reads false.
                return !string.IsNullOrEmpty(data) && data.ToUpper() == "TRUE";
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsRepeatRSS", value.ToString());
            }
        }

        public static string ProofReadStyle
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadStyle");
                if (string.IsNullOrEmpty(data))
                {
                    // An unset proofreading style defers to the DefaultStyle getter, which reads
                    // its own entry and only then falls back to the built-in style name; e.g. if
                    // only DefaultStyle is stored, both properties return that stored name.
                    return DefaultStyle;
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadStyle", value.ToString());
            }
        }

        public static string ProofReadTitle
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitle");
                if (string.IsNullOrEmpty(data))
                {
                    // Returned only when the entry is null or empty; any stored text comes back
                    // unchanged.
                    return "校对报告";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitle", value.ToString());
            }
        }

        public static string ProofReadTitleFont
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleFont");
                if (string.IsNullOrEmpty(data))
                {
                    return "宋体";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleFont", value.ToString());
            }
        }

        public static string ProofReadTitleSize
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleSize");
                if (string.IsNullOrEmpty(data))
                {
                    // The size is kept and returned as text, e.g. "16", so callers receive a
                    // string and do any numeric conversion themselves.
                    return "16";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleSize", value.ToString());
            }
        }

        public static bool ProofReadTitleBold
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleBold");
                    return bool.Parse(data);
                }
                catch (Exception)
                {
                }
                // The title defaults to bold, while italic and underline below default to false;
                // all three treat unparsable text the same as unset.
                return true;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleBold", value.ToString());
            }
        }

        public static bool ProofReadTitleItalic
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleItalic");
                    return bool.Parse(data);
                }
                catch (Exception)
                {
                }
                return false;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleItalic", value.ToString());
            }
        }

        public static bool ProofReadTitleUnderLine
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleUnderLine");
                    return bool.Parse(data);
                }
                catch (Exception)
                {
                }
                return false;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleUnderLine", value.ToString());
            }
        }

        public static string ProofReadTitleAlignment
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleAlignment");
                if (string.IsNullOrEmpty(data))
                {
                    // Alignment is free text; the getter returns the stored value without checking
                    // it against "Left" or any other name.
                    return "Left";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleAlignment", value.ToString());
            }
        }

        public static float ProofReadTitleLineIndent
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleLineIndent");
                    // float.Parse and the setter's float.ToString both follow the current culture,
                    // so a value written and read under the same culture round-trips, e.g. 1.5
                    // stored as "1.5" reads 1.5; text that does not parse reads 0.
                    return float.Parse(data);
                }
                catch (Exception)
                {
                    // Here the fallback is returned inside the catch instead of after it; the
                    // result is the same as the other parse-or-default getters.
                    return 0;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleLineIndent", value.ToString());
            }
        }

        public static string ProofReadTitleLineIndentUnit
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleLineIndentUnit");
                if (string.IsNullOrEmpty(data))
                {
                    // Each numeric proofreading spacing has a companion unit property; all of them
                    // fall back to the same fixed unit text, and nothing ties a stored number to a
                    // stored unit.
                    return "字符";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleLineIndentUnit", value.ToString());
            }
        }

        public static float ProofReadTitleParagraphBefore
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphBefore");
                    return float.Parse(data);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphBefore", value.ToString());
            }
        }

        public static string ProofReadTitleParagraphBeforeUnit
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphBeforeUnit");
                if (string.IsNullOrEmpty(data))
                {
                    // Same fixed unit fallback as ProofReadTitleLineIndentUnit.
                    return "字符";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphBeforeUnit", value.ToString());
            }
        }

        public static float ProofReadTitleParagraphAfter
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphAfter");
                    // Unset or unparsable text reads 0, so a stored 0 and a missing entry look the
                    // same.
                    return float.Parse(data);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphAfter", value.ToString());
            }
        }

        public static string ProofReadTitleParagraphAfterUnit
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphAfterUnit");
                if (string.IsNullOrEmpty(data))
                {
                    return "字符";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadTitleParagraphAfterUnit", value.ToString());
            }
        }

        public static string ProofReadJustInTimeCheck
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadJustInTimeCheck");
                if (string.IsNullOrEmpty(data))
                {
                    // The default is a semicolon-separated list of ten check names, returned as
                    // one string.
                    return "Other;Punctuate;Title;NameCase;NameSpell;AuhorNameOrder;Nameabbreviation;MissingItem;Style;Version";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadJustInTimeCheck", value.ToString());
            }
        }

        public static string ProofReadBackGroundCheck
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadBackGroundCheck");
                if (string.IsNullOrEmpty(data))
                {
                    // Unset reads as the empty string rather than null, so callers always get a
                    // string; unlike ProofReadJustInTimeCheck there is no built-in list.
                    return "";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadBackGroundCheck", value.ToString());
            }
        }

        public static string ProofReadAsianFont
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadAsianFont");
                if (string.IsNullOrEmpty(data))
                {
                    return "宋体";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadAsianFont", value.ToString());
            }
        }

        public static string ProofReadWesternFont
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadWesternFont");
                if (string.IsNullOrEmpty(data))
                {
                    // The Western font defaults to "Times New Roman", while ProofReadAsianFont
                    // above falls back to a separate fixed font name, so the two are stored and
                    // changed independently.
                    return "Times New Roman";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadWesternFont", value.ToString());
            }
        }

        public static string ProofReadFontSize
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadFontSize");
                if (string.IsNullOrEmpty(data))
                {
                    // Returned as the text "10.5", keeping the decimal as written instead of
                    // converting it to a number.
                    return "10.5";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadFontSize", value.ToString());
            }
        }

        public static float ProofReadParagraphBefore
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadParagraphBefore");
                    // Same culture-dependent float round trip as the title spacing; unparsable
                    // text reads 0.
                    return float.Parse(data);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadParagraphBefore", value.ToString());
            }
        }

        public static string ProofReadParagraphBeforeUnit
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadParagraphBeforeUnit");
                if (string.IsNullOrEmpty(data))
                {
                    return "字符";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadParagraphBeforeUnit", value.ToString());
            }
        }

        public static float ProofReadParagraphAfter
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadParagraphAfter");
                    // Unset or unparsable text reads 0, independent of ProofReadParagraphBefore.
                    return float.Parse(data);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadParagraphAfter", value.ToString());
            }
        }

        public static string ProofReadParagraphAfterUnit
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadParagraphAfterUnit");
                if (string.IsNullOrEmpty(data))
                {
                    return "字符";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadParagraphAfterUnit", value.ToString());
            }
        }

        public static float ProofReadLineSpacing
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadLineSpacing");
                    // Line spacing reads 0 when unset; its unit is stored separately under
                    // ProofReadLineSpacingUnit.
                    return float.Parse(data);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadLineSpacing", value.ToString());
            }
        }

        public static string ProofReadLineSpacingUnit
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ProofReadLineSpacingUnit");
                if (string.IsNullOrEmpty(data))
                {
                    return "字符";
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ProofReadLineSpacingUnit", value.ToString());
            }
        }

        public static string RemmindDay
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "RemmindDay");
                    // The read text is returned with no empty check; the fixed fallback below is
                    // reached only when the read itself throws, so an unset entry yields whatever
                    // ReadUserSetting returns for a missing key.
                    return data;
                }
                catch (Exception)
                {
                }
                return "30天-20天";
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "RemmindDay", value.ToString());
            }
        }

        public static bool IsShowHelp
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsShowHelp");
                    // bool.Parse throws on unset or non-boolean text, which reads false.
                    return bool.Parse(data);
                }
                catch (Exception)
                {
                }
                return false;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsShowHelp", value.ToString());
            }
        }

        public static bool IsLoadSystemData
        {
            get
            {
                try
                {
                    // Reads a system-wide entry with no user id, so the value is shared by every
                    // user of the store; unset or unparsable text reads false.
                    return bool.Parse(ConfigurationTools.ReadSystemSetting("IsLoadSystemData"));
                }
                catch (Exception)
                {
                }
                return false;
            }
            set
            {
                // Writes the system-wide entry, so a change here is seen by all users, not only
                // the current one.
                ConfigurationTools.InsertOrUpdateSystemSetting("IsLoadSystemData", value.ToString());
            }
        }

        public static string NewRemindDate
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "NewRemindDate");
                    // An empty entry and a failed read both give the same fixed default text.
                    if (string.IsNullOrEmpty(data))
                    {
                        return "一周";
                    }
                    return data;
                }
                catch (Exception)
                {
                }
                return "一周";
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "NewRemindDate", value.ToString());
            }
        }

        public static DateTime SystemMessageLastCheck
        {
            get
            {
                try
                {
                    string data1 = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "SystemMessageLastCheck");
                    // Empty text skips the parse and falls through to the fallback, as does text
                    // that fails to parse.
                    if (!string.IsNullOrEmpty(data1))
                        return DateTime.Parse(data1);
                }
                catch (Exception)
                {
                }
                // The fallback is a fixed date parsed from a literal under the current culture's
                // rules.
                return DateTime.Parse("2010-11-1");
            }
            set
            {
                // Written with the default ToString, the current culture's general date and time
                // format, not the "o" format the version properties use; reading it back relies on
                // DateTime.Parse accepting that same culture's format.
                ConfigurationTools.InsertOrUpdateUserSetting(
                UserContext.Current.UserId,
                "SystemMessageLastCheck",
                value.ToString());
            }
        }

        public static long GroupChangeLogVersion
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "GroupChangeLogVersion");
                    // long.Parse keeps the full 64-bit range, e.g. "123456789012" reads
                    // 123456789012; empty or unparsable text reads 0.
                    if (!string.IsNullOrEmpty(data))
                        return long.Parse(data);
                }
                catch (Exception)
                {
                }
                return 0;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "GroupChangeLogVersion", value.ToString());
            }
        }

        public static long TeamWorkGroupChangeLogVersion
        {
            get
            {
                try
                {
                    // A separate key from GroupChangeLogVersion, with the same
                    // empty-or-unparsable-reads-0 rule.
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "TeamWorkGroupChangeLogVersion");
                    if (!string.IsNullOrEmpty(data))
                        return long.Parse(data);
                }
                catch (Exception)
                {
                }
                return 0;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "TeamWorkGroupChangeLogVersion", value.ToString());
            }
        }

        public static long GroupChangeLogMinVersion
        {
            get
            {
                try
                {
                    // Stored independently of GroupChangeLogVersion; nothing in this class keeps
                    // the two in any order relative to each other.
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "GroupChangeLogMinVersion");
                    if (!string.IsNullOrEmpty(data))
                        return long.Parse(data);
                }
                catch (Exception)
                {
                }
                return 0;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "GroupChangeLogMinVersion", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the style last update.
        /// </summary>
        /// <value>
        /// The style last update.
        /// </value>
        public static DateTime StyleLastUpdate
        {
            get
            {
                try
                {
                    // Unlike the version properties, the fallback here is DateTime.MinValue,
                    // reached for empty text or text that fails to parse.
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "StyleLastUpdate");
                    if (!string.IsNullOrEmpty(data))
                        return DateTime.Parse(data);
                }
                catch (Exception)
                {
                }
                return DateTime.MinValue;
            }
            set
            {
                // Uses the default culture-dependent ToString, like SystemMessageLastCheck, so it
                // round-trips only while DateTime.Parse accepts that format.
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "StyleLastUpdate", value.ToString());
            }
        }

        public static bool IsNewPopedom
        {
            get
            {
                try
                {
                    // A system-wide entry like IsLoadSystemData; unset or unparsable text reads
                    // false for every user.
                    return bool.Parse(ConfigurationTools.ReadSystemSetting("IsNewPopedom"));
                }
                catch (Exception)
                {
                }
                return false;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateSystemSetting("IsNewPopedom", value.ToString());
            }
        }

        public static string Reminded
        {
            get
            {
                try
                {
                    // The stored text is decrypted before it is returned; any exception from the
                    // read or the decryption falls through to the empty-string result below.
                    return symmetric.DecryptString(
                        ConfigurationTools.ReadUserSetting(
                        UserContext.Current.UserId,
                        "Reminded"));
                }
                catch (Exception)
                {
                }
                return string.Empty;
            }
            set
            {
                // The value is encrypted before storing, so the entry under "Reminded" holds only
                // the encrypted text.
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "Reminded", symmetric.EncryptString(value));
            }
        }

        public static int UserDataChangeLogVersion
        {
            get
            {
                int data = 0;
                try
                {
                    string userDataChangeLogVersion = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "UserDataChangeLogVersion");
                    // int.TryParse sets data to 0 when it fails, so unparsable text also returns 0
                    // through the final return, the same as the initial value.
                    if (int.TryParse(userDataChangeLogVersion, out data))
                    {
                        return data;
                    }
                }
                catch (Exception)
                {
                }
                return data;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "UserDataChangeLogVersion", value.ToString());
            }
        }

        public static int ShowListView
        {
            get
            {
                int showMode = 2;
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ShowListView");
                    // On failure int.TryParse writes 0 into showMode, overwriting the default set
                    // above.
                    if (int.TryParse(data, out showMode))
                    {
                        return showMode;
                    }
                    else
                    {
                        // Needed because the failed TryParse has already set showMode to 0;
                        // without this reset an unparsable entry such as "x" would read 0 instead
                        // of the default 2.
                        showMode = 2;
                    }
                }
                catch (Exception)
                {
                }
                return showMode;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ShowListView", value.ToString());
            }
        }

        public static string SortOrderNameCard
        {
            get
            {
                try
                {
                    // The entry is decrypted first; an empty result after decryption gives the
                    // default "CreatedDate".
                    string orderName = symmetric.DecryptString(ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "SortOrderName"));
                    if (string.IsNullOrEmpty(orderName))
                    {
                        return "CreatedDate";
                    }
                    return orderName;
                }
                catch (Exception)
                {
                }
                // Also reached when the read or the decryption throws, so every failure path gives
                // the same default.
                return "CreatedDate";
            }
            set
            {
                // The property is SortOrderNameCard but the key is "SortOrderName", and the text
                // is encrypted before storing.
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "SortOrderName", symmetric.EncryptString(value));
            }
        }

        public static int SortDirectionCard
        {
            get
            {
                int type = 1;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "SortDirectionCard");
                    if (int.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                    else
                    {
                        // Same reason as in ShowListView: a failed TryParse has zeroed type, so it
                        // is reset to 1; e.g. "desc" reads 1.
                        type = 1;
                    }
                }
                catch (Exception)
                {
                }
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "SortDirectionCard", value.ToString());
            }
        }

        public static Guid SaveKnowledgeCardPath
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "SaveKnowledgeCardPath");
                    if (string.IsNullOrEmpty(data))
                    {
                        return Guid.Empty;
                    }
                    // The Guid constructor throws FormatException on text that is not a Guid, and
                    // the catch maps that to Guid.Empty, the same as an unset entry.
                    return new Guid(data);
                }
                catch (Exception)
                {
                }
                return Guid.Empty;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "SaveKnowledgeCardPath", value.ToString());
            }
        }

        public static string SortBibliographyFieldName
        {
            get
            {
                try
                {
                    // Returned with no empty check, so "DateCreated" is given only when the read
                    // throws.
                    return ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "SortBibliographyFieldName");
                }
                catch
                {
                }
                return "DateCreated";
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "SortBibliographyFieldName", value.ToString());
            }
        }

        public static bool SortDirectionBib
        {
            get
            {
                bool type = false;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "SortDirectionBib");
                    // bool.TryParse leaves type false on failure, equal to its initial value, so
                    // unset or unparsable text reads false and "True" reads true.
                    if (bool.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                }
                catch
                {
                }
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "SortDirectionBib", value.ToString());
            }
        }

        public static string RssDataPath
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "RssDataPath");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    // Falls back to the same per-user folder as AttachmentPath, so until one of
                    // them is set both properties return the same path.
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo" + Path.DirectorySeparatorChar + "Attachment" + Path.DirectorySeparatorChar + UserContext.Current.Username + Path.DirectorySeparatorChar + "Attachments");
                }
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "RssDataPath", value.ToString());
            }
        }

        public static bool IsAutoDownloadFullFile
        {
            get
            {
                bool type = false;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsAutoDownloadFullFile");
                    if (bool.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                }
                catch
                {
                }
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsAutoDownloadFullFile", value.ToString());
            }
        }

        public static string IsDownLoadFullText
        {
            get
            {
                string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsDownLoadFullText");
                if (!string.IsNullOrEmpty(data))
                {
                    return data;
                }
                else
                {
                    return "Y";
                }
            }
            set
            {
                // A null value is stored as an empty string, which reads back as "Y".
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsDownLoadFullText", value ?? "");
            }
        }

        public static bool IsSynFullText
        {
            get
            {
                bool type = false;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsSynFullText");
                    // An empty entry reads true before any parse; this check comes first because
                    // bool.TryParse on empty text would give false.
                    if (string.IsNullOrEmpty(typeStr))
                    {
                        return true;
                    }
                    if (bool.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                }
                catch
                {
                }
                // Reached when the text is non-empty but not a boolean; TryParse has set type to
                // false, so e.g. "yes" reads false while unset reads true.
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsSynFullText", value.ToString());
            }
        }

        public static bool IsSynBib
        {
            get
            {
                bool type = false;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsSynBib");
                    // Same rule as IsSynFullText: unset reads true, unparsable text reads false.
                    if (string.IsNullOrEmpty(typeStr))
                    {
                        return true;
                    }
                    if (bool.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                }
                catch
                {
                }
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsSynBib", value.ToString());
            }
        }

        public static bool IsBackTaskAutoBib
        {
            get
            {
                bool type = false;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsBackTaskAutoBib");

                    // There is no empty check here, unlike IsSynBib, so an unset entry reads
                    // false.
                    if (bool.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                }
                catch
                {
                }
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsBackTaskAutoBib", value.ToString());
            }
        }

        public static bool IsBackTaskAutoFullText
        {
            get
            {
                bool type = false;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsBackTaskAutoFullText");

                    if (bool.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                }
                catch
                {
                }
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsBackTaskAutoFullText", value.ToString());
            }
        }

        public static string ScreeningKeywords
        {
            get
            {
                // Returned as read, with no default and no null handling.
                return ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "ScreeningKeywords");
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "ScreeningKeywords", value.ToString());
                // This runs only after the keyword write succeeds, so each new keyword value
                // clears the sync flag, and a throwing write leaves the flag untouched; the flag
                // then reads false until something sets it again.
                IsSynScreeningKeywords = false;
            }
        }

        public static bool IsSynScreeningKeywords
        {
            get
            {
                bool type = false;
                try
                {
                    string typeStr = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsSynScreeningKeywords");

                    // TryParse leaves type false on failure, so unset or unparsable text reads
                    // false.
                    if (bool.TryParse(typeStr, out type))
                    {
                        return type;
                    }
                }
                catch
                {
                }
                return type;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(UserContext.Current.UserId, "IsSynScreeningKeywords", value.ToString());
            }
        }

        /// <summary>
        /// 首次打开知识卡片,是否加载知识卡片库
        /// </summary>
        public static bool IsNoteLoad
        {
            get
            {
                try
                {
                    string data = ConfigurationTools.ReadUserSetting(UserContext.Current.UserId, "IsNoteLoad");
                    // bool.Parse throws on unset or non-boolean text, which the catch turns into
                    // false.
                    return bool.Parse(data);
                }
                catch (Exception)
                {
                }
                return false;
            }
            set
            {
                ConfigurationTools.InsertOrUpdateUserSetting(
                    UserContext.Current.UserId,
                    "IsNoteLoad", value.ToString());
            }
        }
    }
}
