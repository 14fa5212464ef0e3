namespace pdfResearch
{
    /// <summary>The style a font's base name tells (e.g. "ABCDEF+Times-BoldItalic").</summary>
    public static class PrintTextLocatins2
    {
        public static bool IsBold(string baseFont)
        {
            // The tests are case-sensitive, so "bold" in lower case gives false. Null gives false
            // for both tests.
            return baseFont != null && (baseFont.Contains("Bold") || baseFont.Contains("Black") || baseFont.Contains("Heavy"));
        }

        public static bool IsItalic(string baseFont)
        {
            return baseFont != null && (baseFont.Contains("Italic") || baseFont.Contains("Oblique"));
        }
    }
}
