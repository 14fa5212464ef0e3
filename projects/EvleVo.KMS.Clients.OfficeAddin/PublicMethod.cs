// Written for the add-in (no file held it): small helpers the reference list and its parameters share.
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.OfficeAddin;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public class PublicMethod
    {
        /// <summary>
        /// 判断文本是否为西文（不含中日韩文字）
        /// </summary>
        public static bool IsEnglish(string text)
        {
            // Null or empty text counts as Western. For example, Language falls back to "en" for a
            // bibliography with an empty title.
            if (string.IsNullOrEmpty(text))
            {
                return true;
            }
            foreach (char c in text)
            {
                // The ranges are CJK radicals through unified ideographs (this includes kana and
                // CJK punctuation), Hangul syllables, CJK compatibility ideographs, and
                // halfwidth/fullwidth forms. A single such character makes the whole text
                // non-Western.
                if (c >= 0x2E80 && c <= 0x9FFF || c >= 0xAC00 && c <= 0xD7AF || c >= 0xF900 && c <= 0xFAFF || c >= 0xFF00 && c <= 0xFFEF)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 题录语言在样式中对应的语言：样式有该语言的设置则用之，中日韩蒙藏用中文，其余用英文
        /// </summary>
        public static string JudgeBibLang(string language, Journal journal)
        {
            // A null from the indexer means the style has no settings for that language. A null
            // journal would throw here.
            if (!string.IsNullOrEmpty(language) && journal.ReferenceList[language] != null)
            {
                return language;
            }
            // With no matching settings, "ja" maps to "zh-CHS" and "fr" maps to "en". Null or
            // empty input also gives "en".
            return language == "zh-CHS" || language == "zh-CHT" || language == "ja" || language == "ko" || language == "mn" || language == "bo" ? "zh-CHS" : "en";
        }

        /// <summary>
        /// 按引文在文档中首次出现的先后排列题录
        /// </summary>
        public static List<Bibliography> GetOrderlyBibList(List<Bibliography> bibliographies, List<MemoryData> memoryDatas, Journal journal)
        {
            // Citations are sorted by field and then by position inside the field. Distinct keeps
            // each bibliography's first occurrence, so the list follows order of first appearance.
            List<System.Guid> order = memoryDatas.OrderBy(m => m.FieldLogicID).ThenBy(m => m.BOrderInField)
                .Select(m => m.BibliographyID).Distinct().ToList();
            // Bibliographies that are never cited get int.MaxValue and go last. OrderBy is stable,
            // so they keep their input order.
            return bibliographies.OrderBy(b => order.IndexOf(b.BibliographyId) < 0 ? int.MaxValue : order.IndexOf(b.BibliographyId)).ToList();
        }

        /// <summary>
        /// 去掉重复的题录
        /// </summary>
        public static List<Bibliography> GetBibliographies(List<Bibliography> bibliographies)
        {
            return bibliographies.GetUniqueBibliographies();
        }
    }
}
