/*
 * Resolves a language name or code found in a reference to a three-letter ISO 639-3 code by
 * scanning a fixed table. Each row holds one language's Chinese and English names and four codes.
 * ConvertToISO_639_3 compares the trimmed input with every column of each row in turn and returns
 * the code of the first row that matches.
 */
using System;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Maps a language as a reference names it (Chinese or English name, GB/T 4880.2 or ISO 639 code)
    /// to its ISO 639-3 code.
    /// </summary>
    public static class GBXISOTool
    {
        /// <summary>
        /// Row order settles ties. Because every code column is compared, "ger" and "deu" both land
        /// on the German row and give "deu".
        /// </summary>
        private static readonly GBXISO[] languages = new GBXISO[]
        {
            New("中文", "Chinese", "chi", "zho", "chi", "zho"),
            New("英文", "English", "eng", "eng", "eng", "eng"),
            New("日文", "Japanese", "jpn", "jpn", "jpn", "jpn"),
            New("俄文", "Russian", "rus", "rus", "rus", "rus"),
            New("德文", "German", "ger", "deu", "ger", "deu"),
            New("法文", "French", "fre", "fra", "fre", "fra"),
            New("朝鲜文", "Korean", "kor", "kor", "kor", "kor"),
            New("西班牙文", "Spanish", "spa", "spa", "spa", "spa"),
            New("意大利文", "Italian", "ita", "ita", "ita", "ita"),
            New("葡萄牙文", "Portuguese", "por", "por", "por", "por"),
            New("阿拉伯文", "Arabic", "ara", "ara", "ara", "ara"),
            New("拉丁文", "Latin", "lat", "lat", "lat", "lat"),
        };

        private static GBXISO New(string name, string nameEn, string gbB, string gbT, string iso2, string iso3)
        {
            return new GBXISO { ISOLanguageName = name, ISOLanguageNameEn = nameEn, GBT40082_B = gbB, GBT40082_T = gbT, ISO639_2 = iso2, ISO639_3 = iso3 };
        }

        /// <summary>False when the value names no known language; iso639_3 is then empty.</summary>
        public static bool ConvertToISO_639_3(string value, out string iso639_3)
        {
            // Cleared first so that every false return, including one for null or empty input,
            // leaves the caller an empty code.
            iso639_3 = string.Empty;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            string v = value.Trim();
            foreach (GBXISO l in languages)
            {
                // English names and codes match without regard to case, so " English " (trimmed to
                // "English") or "ENG" both give "eng". The Chinese name must match exactly.
                if (v.Equals(l.ISOLanguageNameEn, StringComparison.OrdinalIgnoreCase) || v.Equals(l.GBT40082_B, StringComparison.OrdinalIgnoreCase)
                    || v.Equals(l.GBT40082_T, StringComparison.OrdinalIgnoreCase) || v.Equals(l.ISO639_2, StringComparison.OrdinalIgnoreCase)
                    || v.Equals(l.ISO639_3, StringComparison.OrdinalIgnoreCase) || v == l.ISOLanguageName)
                {
                    iso639_3 = l.ISO639_3;
                    return true;
                }
            }
            return false;
        }
    }
}
