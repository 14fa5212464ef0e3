using System.Collections.Generic;
using System.Text;

namespace pdfResearch
{
    /// <summary>A run of text the stripper hands over, with its characters; Index is the number of its line.</summary>
    public class WordMeta
    {
        public int Index { get; set; }
        public StringBuilder Text { get; set; }
        public List<CharInfo> WordChars { get; set; }
    }
}
