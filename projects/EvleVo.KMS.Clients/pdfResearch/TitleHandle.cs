using System.Linq;

namespace pdfResearch
{
    /// <summary>
    /// Finds the title of a paper on its first page: the block in the largest type that holds
    /// some words (the topmost of equal ones); the next largest blocks are the other candidates.
    /// </summary>
    public static class TitleHandle
    {
        public static HandleResult GetTitle(Block block, bool firstLineOnly)
        {
            var candidates = block.Items.Where(i => i.Text.Count(char.IsLetter) >= 4)
                .OrderByDescending(i => i.Size).ThenBy(i => i.Top).ToList();
            HandleResult result = new HandleResult { TitleCandidateList = candidates.Take(3).Select(i => i.Text).ToList() };
            if (candidates.Count > 0)
            {
                result.Title = firstLineOnly ? candidates[0].Lines[0] : candidates[0].Text;
                result.IsGarbled = IsGarbled(result.Title);
            }
            return result;
        }

        /// <summary>A text read without its font's character map: mostly control, private-use or replacement characters.</summary>
        private static bool IsGarbled(string text)
        {
            int bad = text.Count(c => char.IsControl(c) || (c >= '\uE000' && c <= '\uF8FF') || c == '\uFFFD');
            return bad * 3 > text.Count(c => !char.IsWhiteSpace(c));
        }
    }
}
