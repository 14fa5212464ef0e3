using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Chinese characters to pinyin (without tones), from the embedded table Resources/PinYin.txt:
    /// one line a syllable, followed by the characters read so.
    /// </summary>
    public static class PinYin
    {
        private static readonly Dictionary<char, string> spells = new Dictionary<char, string>();
        private static readonly Dictionary<string, string> hanZis = new Dictionary<string, string>();

        static PinYin()
        {
            using (Stream stream = typeof(PinYin).Assembly.GetManifestResourceStream("EvleVo.KMS.Clients.Resources.PinYin.txt"))
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int space = line.IndexOf(' ');
                    if (space < 1) continue;
                    string spell = line.Substring(0, space);
                    string chars = line.Substring(space + 1);
                    hanZis[spell] = chars;
                    foreach (char c in chars) spells[c] = spell;
                }
            }
        }

        /// <summary>Pinyin of the text, each syllable capitalised, other characters kept.</summary>
        public static string GetChinesePY(string str)
        {
            return GetChinesePY(str, "");
        }

        /// <summary>Pinyin of the text with the syllables joined by separator.</summary>
        public static string GetChinesePY(string str, string separator)
        {
            if (string.IsNullOrEmpty(str)) return str;
            StringBuilder result = new StringBuilder();
            bool lastSpell = false;
            foreach (char c in str)
            {
                string spell;
                if (spells.TryGetValue(c, out spell))
                {
                    if (lastSpell) result.Append(separator);
                    result.Append(char.ToUpper(spell[0])).Append(spell.Substring(1));
                    lastSpell = true;
                }
                else
                {
                    result.Append(c);
                    lastSpell = false;
                }
            }
            return result.ToString();
        }

        /// <summary>Pinyin of the text; with shortSpell only the first letter of each syllable.</summary>
        public static string GetChinesePY(string str, bool shortSpell)
        {
            if (!shortSpell || string.IsNullOrEmpty(str)) return GetChinesePY(str);
            StringBuilder result = new StringBuilder();
            foreach (char c in str)
            {
                string spell;
                result.Append(spells.TryGetValue(c, out spell) ? char.ToUpper(spell[0]) : c);
            }
            return result.ToString();
        }

        /// <summary>The characters read like the given one (itself included); empty when unknown.</summary>
        public static string GetSamePinYinHanZiFromHanZi(char hanZi)
        {
            string spell;
            return spells.TryGetValue(hanZi, out spell) ? hanZis[spell] : string.Empty;
        }

        /// <summary>Whether the word is made of pinyin syllables only.</summary>
        public static bool IsPinyin(string word)
        {
            return GetManyCompositePinYin(word).Count > 0;
        }

        /// <summary>Whether every word of the name (split at spaces and hyphens) is pinyin.</summary>
        public static bool IsManyPinyin(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            string[] words = name.Split(new char[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return false;
            foreach (string word in words)
            {
                if (!IsPinyin(word)) return false;
            }
            return true;
        }

        /// <summary>
        /// All ways to split the word into pinyin syllables, numbered from 0; shorter first
        /// syllables come first, so the last way takes the longest syllables.
        /// </summary>
        public static Dictionary<int, string[]> GetManyCompositePinYin(string word)
        {
            Dictionary<int, string[]> composite = new Dictionary<int, string[]>();
            if (!string.IsNullOrEmpty(word))
            {
                Composite(word.Trim(), 0, new List<string>(), composite);
            }
            return composite;
        }

        private static void Composite(string word, int start, List<string> syllables, Dictionary<int, string[]> composite)
        {
            if (start == word.Length)
            {
                if (syllables.Count > 0) composite.Add(composite.Count, syllables.ToArray());
                return;
            }
            for (int length = 1; length <= 6 && start + length <= word.Length; length++)
            {
                string syllable = word.Substring(start, length);
                if (hanZis.ContainsKey(syllable.ToLower()))
                {
                    syllables.Add(syllable);
                    Composite(word, start + length, syllables, composite);
                    syllables.RemoveAt(syllables.Count - 1);
                }
            }
        }
    }
}
