using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace pdfResearch
{
    /// <summary>
    /// The text of a page in blocks: lines that follow each other closely in the same size of
    /// type make one block (a title, an author line, a paragraph).
    /// </summary>
    public class Block
    {
        public List<BlockItem> Items = new List<BlockItem>();

        public void MakeBlock(Dictionary<int, List<WordMeta>> lineDic)
        {
            BlockItem current = null;
            foreach (KeyValuePair<int, List<WordMeta>> pair in lineDic.OrderBy(p => p.Key))
            {
                List<CharInfo> chars = pair.Value.SelectMany(w => w.WordChars).ToList();
                string text = Join(pair.Value.Select(w => w.Text.ToString().Trim()));
                if (chars.Count == 0 || text.Length == 0)
                    continue;
                // The size of most of the line's characters.
                float size = chars.GroupBy(c => (float)Math.Round(c.FontSize * c.Yscale, 1)).OrderByDescending(g => g.Count()).First().Key;
                float top = chars.Min(c => c.Y);
                if (current != null && Math.Abs(current.Size - size) < 0.5f && top > current.Bottom && top - current.Bottom < size * 2)
                {
                    current.Lines.Add(text);
                }
                else
                {
                    current = new BlockItem { Size = size, Top = top };
                    current.Lines.Add(text);
                    Items.Add(current);
                }
                current.Bottom = top;
            }
        }

        /// <summary>Pieces joined with a space, but none between two Chinese characters.</summary>
        internal static string Join(IEnumerable<string> pieces)
        {
            StringBuilder text = new StringBuilder();
            foreach (string piece in pieces)
            {
                if (piece.Length == 0)
                    continue;
                if (text.Length > 0 && !(IsChinese(text[text.Length - 1]) && IsChinese(piece[0])))
                    text.Append(' ');
                text.Append(piece);
            }
            return text.ToString();
        }

        private static bool IsChinese(char c)
        {
            return c >= '\u4e00' && c <= '\u9fa5';
        }
    }

    /// <summary>One block: its lines, the size of its type and where it stands on the page.</summary>
    public class BlockItem
    {
        public List<string> Lines = new List<string>();
        public float Size { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }

        public string Text
        {
            get { return Block.Join(Lines); }
        }
    }
}
