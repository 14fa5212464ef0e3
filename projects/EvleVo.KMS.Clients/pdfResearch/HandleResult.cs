/*
 * Carries a title, a list of candidate titles and a garbled flag.
 */
using System.Collections.Generic;

namespace pdfResearch
{
    public class HandleResult
    {
        public string Title { get; set; }

        public List<string> TitleCandidateList { get; set; }

        public bool IsGarbled { get; set; }
    }
}
