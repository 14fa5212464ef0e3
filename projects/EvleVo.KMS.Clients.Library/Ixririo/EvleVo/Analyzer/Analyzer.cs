using System;
using System.Collections.Generic;
using System.Text;

namespace Ixririo.EvleVo.Analyzer
{
    // Written for the build from its callers (duplicate finder, meta search, extractors): a text's
    // terms for similarity, and a guess of a title's language.

    /// <summary>
    /// A text as a bag of terms: each CJK character is a term, and each run of letters or digits
    /// (lower case) is a term.
    /// </summary>
    public class Document
    {
        private readonly Dictionary<string, int> terms = new Dictionary<string, int>();

        public Document(string text)
        {
            StringBuilder word = new StringBuilder();
            foreach (char c in (text ?? string.Empty) + " ")
            {
                if (global::EvleVo.KMS.Clients.Recognizer.IsCjk(c))
                {
                    Add(word.ToString());
                    word.Length = 0;
                    Add(c.ToString());
                }
                else if (char.IsLetterOrDigit(c))
                {
                    word.Append(char.ToLowerInvariant(c));
                }
                else
                {
                    Add(word.ToString());
                    word.Length = 0;
                }
            }
        }

        private void Add(string term)
        {
            if (term.Length > 0)
            {
                int count;
                terms.TryGetValue(term, out count);
                terms[term] = count + 1;
            }
        }

        /// <summary>
        /// Generalized Jaccard coefficient of the two term counts: the sum of the smaller counts
        /// over the sum of the larger ones (1 for the same terms, 0 for none shared). The
        /// threshold is the score the caller looks for; the value is returned in any case.
        /// </summary>
        public double SimilitudeValueToDocumentUsingGeneralizedJaccardCoefficient(Document other, double threshold)
        {
            double min = 0, max = 0;
            foreach (KeyValuePair<string, int> term in terms)
            {
                int count;
                other.terms.TryGetValue(term.Key, out count);
                min += Math.Min(term.Value, count);
                max += Math.Max(term.Value, count);
            }
            foreach (KeyValuePair<string, int> term in other.terms)
            {
                if (!terms.ContainsKey(term.Key))
                {
                    max += term.Value;
                }
            }
            return max == 0 ? 0 : min / max;
        }
    }
}

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Guesses the language of a text from its script.
    /// </summary>
    public class Recognizer
    {
        private readonly string text;

        public Recognizer(string text)
        {
            this.text = text ?? string.Empty;
        }

        public Result Analyzing()
        {
            string language = "en";
            foreach (char c in text)
            {
                if ((c >= '\u3040' && c <= '\u30ff'))
                {
                    return new Result("ja");
                }
                if (c >= '\uac00' && c <= '\ud7af')
                {
                    return new Result("ko");
                }
                if (IsCjk(c))
                {
                    language = "zh-CHS";
                }
                else if (c >= '\u0400' && c <= '\u04ff' && language == "en")
                {
                    language = "ru";
                }
            }
            return new Result(language);
        }

        internal static bool IsCjk(char c)
        {
            return (c >= '\u4e00' && c <= '\u9fff') || (c >= '\u3400' && c <= '\u4dbf') || (c >= '\u3040' && c <= '\u30ff') || (c >= '\uac00' && c <= '\ud7af');
        }
    }

    public class Result
    {
        public Result(string language)
        {
            Language = language;
        }

        /// <summary>The culture name of the language, e.g. "zh-CHS" or "en".</summary>
        public string Language { get; private set; }
    }
}
