using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Normalizes field text read from import files (written from its callers: the importers and the BLLs).
    /// </summary>
    public static class DataFormat
    {
        /// <summary>Whether the text holds a common CJK ideograph.</summary>
        public static bool IsChineseCharacters(string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "[\u4e00-\u9fa5]");
        }

        /// <summary>Splits a keyword field on ';', ',' and their full-width forms; empty items are dropped.</summary>
        public static string[] KeyWordDispose(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[0];
            }
            List<string> list = new List<string>();
            foreach (string s in str.Split(new char[] { ';', '；', ',', '，', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (s.Trim().Length > 0)
                {
                    list.Add(s.Trim());
                }
            }
            return list.ToArray();
        }

        /// <summary>Issue number without its words: "第3期", "No. 3" give "3".</summary>
        public static string IssueDispose(this string str)
        {
            return StripNumberWords(str, "^(第|no\\.?|n\\.)\\s*", "\\s*期$");
        }

        /// <summary>Volume without its words: "第12卷", "Vol. 12" give "12".</summary>
        public static string VolumeDispose(this string str)
        {
            return StripNumberWords(str, "^(第|vol\\.?|v\\.)\\s*", "\\s*卷$");
        }

        /// <summary>Page range with one kind of dash and no "pp."/"P": "pp. 12－15" gives "12-15".</summary>
        public static string PageScopeDispose(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            string s = ToHalfWidth(str).Trim();
            s = Regex.Replace(s, "^(pp?\\.?|第)\\s*", "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, "\\s*页$", "");
            s = Regex.Replace(s, "\\s*(--|[–—~～－])\\s*", "-");
            return s.Trim();
        }

        /// <summary>Edition number from text such as "第2版" or "2nd ed."; 0 when it holds no digit.</summary>
        public static int VersionDispose(this string str)
        {
            Match m = Regex.Match(ToHalfWidth(str ?? string.Empty), "\\d+");
            return m.Success ? int.Parse(m.Value) : 0;
        }

        /// <summary>Whether the text is digits only.</summary>
        public static bool IsNumber(string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "^[0-9]+$");
        }

        /// <summary>Full-width characters to half-width ones.</summary>
        public static string SbcConvertDbc(string str)
        {
            return string.IsNullOrEmpty(str) ? str : ToHalfWidth(str);
        }

        /// <summary>A title reduced for duplicate lookup: half-width, lower case, letters and digits only.</summary>
        public static string ProcessTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                return title;
            }
            return Regex.Replace(ToHalfWidth(title).ToLower(), "[^\\p{L}\\p{N}]", "");
        }

        /// <summary>The start of today: references created after it count as new.</summary>
        public static DateTime ConvertTime()
        {
            return DateTime.Today;
        }

        /// <summary>Time taken between start and completion, as h:mm:ss.</summary>
        public static string ConvertTime(DateTime completeDate, DateTime startDate)
        {
            TimeSpan span = completeDate - startDate;
            return string.Format("{0}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
        }

        /// <summary>An author's name from its parts (see AuthorNameProcess).</summary>
        public static string GetAuthorFullName(Author author, bool isDefault)
        {
            return AuthorNameProcess.GetAuthorFullName(author, isDefault);
        }

        /// <summary>An author's name from its pinyin parts, else its English full name.</summary>
        public static string GetAuthorFullNameByPinyin(Author author)
        {
            List<string> parts = new List<string>();
            foreach (string part in new string[] { author.Spell_LastName, author.Spell_MiddleName, author.Spell_FirstName })
            {
                if (!string.IsNullOrEmpty(part))
                {
                    parts.Add(part);
                }
            }
            return parts.Count > 0 ? string.Join(" ", parts.ToArray()) : author.FullNameEn;
        }

        /// <summary>The role and licenses the permission server sent (a serialized RoleDataModel); null when unreadable.</summary>
        public static RoleDataModel StrTranslateLicense(string str)
        {
            try
            {
                using (StringReader reader = new StringReader(str))
                {
                    return (RoleDataModel)new XmlSerializer(typeof(RoleDataModel)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private static string StripNumberWords(string str, string prefix, string suffix)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            string s = ToHalfWidth(str).Trim();
            s = Regex.Replace(s, prefix, "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, suffix, "");
            return s.Trim();
        }

        private static string ToHalfWidth(string str)
        {
            StringBuilder sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                sb.Append(c >= '\uFF01' && c <= '\uFF5E' ? (char)(c - 0xFEE0) : c == '\u3000' ? ' ' : c);
            }
            return sb.ToString();
        }
    }
}
