/*
 * Looks up journal records by any of their names. On first use, the static constructor runs Bind,
 * which loads every JournalName from JournalNameBLL and indexes it in six dictionaries, one per
 * name form. Each dictionary is keyed by the text ProcessJournalName produces. GetJournalName
 * normalizes its argument the same way and checks the dictionaries in a fixed order, so a stored
 * name and a lookup meet only through the same normalization. Bind can be called again to rebuild
 * every dictionary from a fresh load.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.Business;

namespace EvleVo.KMS.Clients.Business
{
    public class JournalNameSouce
    {
        /// <summary>
        /// Full list from the last Bind; the dictionaries hold references to its items.
        /// </summary>
        private static List<JournalName> JournalNameDataSouce = null;

        /// <summary>
        /// Keyed by normalized name. Each key maps to the first journal loaded that produced it.
        /// </summary>
        private static Dictionary<string, JournalName> fullNameNameSouce = null;
        private static Dictionary<string, JournalName> foreignNameSouce = null;
        private static Dictionary<string, JournalName> APANameSouce = null;
        private static Dictionary<string, JournalName> ISO4NameSouce = null;
        private static Dictionary<string, JournalName> SCINameSouce = null;
        private static Dictionary<string, JournalName> PubMedNameSouce = null;
        private static JournalNameBLL journalNameBll = new JournalNameBLL();

        /// <summary>
        /// Shared compiled pattern that ProcessJournalName uses to collapse whitespace runs to one
        /// space.
        /// </summary>
        private static readonly Regex regex = new Regex(@"\s+", RegexOptions.Compiled);

        static JournalNameSouce()
        {
            // If Bind throws here, the first use of the class fails with
            // TypeInitializationException, and the type stays unusable for the rest of the
            // application domain.
            Bind();
        }

      

        /// <summary>
        /// 加载数据源
        /// </summary>
        public static void Bind()
        {
            try
            {
                // The catch rethrows every exception to the caller, so a failed load does not
                // leave the call looking successful.
                JournalNameDataSouce = journalNameBll.GetAllJournalNames();
                //绑定数据
                fullNameNameSouce = new Dictionary<string, JournalName>();
                foreignNameSouce = new Dictionary<string, JournalName>();
                APANameSouce = new Dictionary<string, JournalName>();
                ISO4NameSouce = new Dictionary<string, JournalName>();
                SCINameSouce = new Dictionary<string, JournalName>();
                PubMedNameSouce = new Dictionary<string, JournalName>();
                string name = string.Empty;
                foreach (JournalName j in JournalNameDataSouce)
                {
                    // Null or empty names are not indexed. When two journals normalize to the same
                    // key, such as "J. Am. Chem." and "J Am Chem", the first one loaded keeps it.
                    if (!string.IsNullOrEmpty(j.FullName))
                    {
                        name = ProcessJournalName(j.FullName);
                        if (!fullNameNameSouce.ContainsKey(name))
                            fullNameNameSouce.Add(name,j);
                    }

                    if (!string.IsNullOrEmpty(j.ForeignName))
                    {
                        name = ProcessJournalName(j.ForeignName);
                        if (!foreignNameSouce.ContainsKey(name))
                            foreignNameSouce.Add(name,j);
                    }

                    if (!string.IsNullOrEmpty(j.APAName))
                    {
                        name = ProcessJournalName(j.APAName);
                        if (!APANameSouce.ContainsKey(name))
                            APANameSouce.Add(name,j);
                    }

                    if (!string.IsNullOrEmpty(j.ISO4Name))
                    {
                        name = ProcessJournalName(j.ISO4Name);
                        if (!ISO4NameSouce.ContainsKey(name))
                            ISO4NameSouce.Add(name,j);
                    }

                    if (!string.IsNullOrEmpty(j.SCIName))
                    {
                        name = ProcessJournalName(j.SCIName);
                        if (!SCINameSouce.ContainsKey(name))
                            SCINameSouce.Add(name,j);
                    }

                    if (!string.IsNullOrEmpty(j.PubMedName))
                    {
                        name = ProcessJournalName(j.PubMedName);
                        if (!PubMedNameSouce.ContainsKey(name))
                            PubMedNameSouce.Add(name,j);
                    }
                }
            }
            catch (Exception ex) { throw ex; }
           
        }

        /// <summary>
        /// 格式化期刊名称
        /// </summary>
        /// <param name="orgString"></param>
        /// <returns></returns>
        public static string ProcessJournalName(string orgString)
        {
            // Lowercases with the current culture, turns '.', '-' and ',' into spaces,
            // collapses whitespace runs and trims. Example: "J. Am. Chem. Soc." gives "j am
            // chem soc", which matches the key for "J Am Chem Soc".
            orgString=orgString.ToLower();
            if (orgString.Contains("."))
                orgString = orgString.Replace(".", " ");
            if (orgString.Contains("-"))
                orgString = orgString.Replace("-", " ");
            if (orgString.Contains(","))
                orgString = orgString.Replace(",", " ");
            orgString = regex.Replace(orgString," ");
            return orgString.Trim();
        }

        /// <summary>
        /// 根据缩写或全名获取期刊名
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public static JournalName GetJournalName(string keyword)
        {
            // A null keyword throws from ToLower inside ProcessJournalName.
            string nameKey = ProcessJournalName(keyword);
            // Checks run in this order: full, foreign, PubMed, SCI, ISO4, APA. The first
            // dictionary holding the key decides, so text that is one journal's full name and
            // another's abbreviation returns the full-name match.
            if (fullNameNameSouce.ContainsKey(nameKey))
                return fullNameNameSouce[nameKey];

            if (foreignNameSouce.ContainsKey(nameKey))
                return foreignNameSouce[nameKey];

            if (PubMedNameSouce.ContainsKey(nameKey))
                return PubMedNameSouce[nameKey];

            if (SCINameSouce.ContainsKey(nameKey))
                return SCINameSouce[nameKey];

            if (ISO4NameSouce.ContainsKey(nameKey))
                return ISO4NameSouce[nameKey];

            if (APANameSouce.ContainsKey(nameKey))
                return APANameSouce[nameKey];

            // Null when the key is found in none of the six dictionaries.
            return null;
        }
    }
}
