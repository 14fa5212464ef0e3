/*
 * Groups a Word's WordMeta items into lines keyed by Index, starting a new list whenever Index
 * changes between consecutive items, so Index values 3, 3, 5 give {3: [a, b], 5: [c]}.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pdfResearch
{
    public class Line
    {
        /// <summary>
        /// Results accumulate here across calls, so adding a key that is already present makes
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, List<WordMeta>> lineDic = new Dictionary<int, List<WordMeta>>();

        public Dictionary<int, List<WordMeta>> GetLines(Word w)
        {
            List<WordMeta> lines = new List<WordMeta>();
            int index = 0;
            foreach (WordMeta m in w.Words)
            {
                // An index of zero marks that no line has been started yet.
                if (index == 0)
                {
                    index = m.Index;
                    lines.Add(m);
                    lineDic.Add(index, lines);
                    continue;
                }
                if (m.Index == index)
                {
                    lineDic[index].Add(m);
                }
                else
                {
                    lines = new List<WordMeta>();
                    lines.Add(m);
                    index = m.Index;
                    lineDic.Add(m.Index, lines);
                }
            }
            return lineDic;
        }

    }
}
