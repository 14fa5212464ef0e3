using System;
using System.Collections.Generic;

namespace pdfResearch
{
    /// <summary>The runs of a text in reading order, and the test whether two characters stand on one line.</summary>
    public class Word
    {
        public List<WordMeta> Words = new List<WordMeta>();

        /// <summary>Two characters stand on one line when their baselines lie within half the larger size drawn.</summary>
        public static bool IsSameLine(CharInfo last, CharInfo next)
        {
            float size = Math.Max(last.FontSize * last.Yscale, next.FontSize * next.Yscale);
            return Math.Abs(last.Y - next.Y) < Math.Max(1f, size / 2);
        }
    }
}
