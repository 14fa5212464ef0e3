namespace pdfResearch
{
    /// <summary>
    /// One character of a PDF page as LineStripper reads it: its position (Y is the baseline from
    /// the top of the page), its size and its font.
    /// </summary>
    public class CharInfo
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float XDirAdj { get; set; }
        public float YDirAdj { get; set; }
        public float FontSize { get; set; }
        public float Xscale { get; set; }
        public float Yscale { get; set; }
        public float Height { get; set; }
        public float Space { get; set; }
        public float Width { get; set; }
        public string Subfont { get; set; }
        public string Basefont { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        /// <summary>The size drawn: the font size times the scale.</summary>
        public int XSize { get; set; }
        public int YSize { get; set; }
        public string Word { get; set; }
    }
}
