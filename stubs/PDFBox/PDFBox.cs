// Stand-in for PDFBox for .NET: PDDocument, PDFTextStripper and TextPosition read the PDF through PdfPig.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Tokens;

namespace java.util
{
    public interface List
    {
        int size();
        object get(int index);
    }

    internal class ReadOnlyList : List
    {
        private readonly IList<object> items;

        internal ReadOnlyList(IList<object> items)
        {
            this.items = items;
        }

        public int size()
        {
            return items.Count;
        }

        public object get(int index)
        {
            return items[index];
        }
    }
}

namespace org.apache.pdfbox.pdmodel
{
    public class PDDocument
    {
        internal readonly PdfDocument Document;

        private PDDocument(PdfDocument document)
        {
            Document = document;
        }

        public static PDDocument load(string fileName)
        {
            return new PDDocument(PdfDocument.Open(fileName));
        }

        public void close()
        {
            Document.Dispose();
        }
    }
}

namespace org.apache.pdfbox.pdmodel.font
{
    public class PDFont
    {
        private readonly string baseFont;
        private readonly string subType;

        internal PDFont(string baseFont, string subType)
        {
            this.baseFont = baseFont;
            this.subType = subType;
        }

        /// <summary>The /BaseFont name, with any subset prefix.</summary>
        public string getBaseFont()
        {
            return baseFont;
        }

        /// <summary>The font dictionary's /Subtype (Type1, TrueType, Type0, ...); null when the font came from no dictionary.</summary>
        public string getSubType()
        {
            return subType;
        }
    }
}

namespace org.apache.pdfbox.util
{
    using org.apache.pdfbox.pdmodel;
    using org.apache.pdfbox.pdmodel.font;

    /// <summary>
    /// getText hands each word of each page, in the order the page draws them, to writeString
    /// with its characters' positions; words on one baseline are separated by a space, lines and
    /// pages end with a line separator.
    /// </summary>
    public class PDFTextStripper
    {
        private StringBuilder output = new StringBuilder();
        private int startPage = 1;
        private int endPage = int.MaxValue;

        /// <summary>The first page read (from 1).</summary>
        public void setStartPage(int page)
        {
            startPage = page;
        }

        /// <summary>The last page read.</summary>
        public void setEndPage(int page)
        {
            endPage = page;
        }

        public virtual string getText(PDDocument doc)
        {
            output = new StringBuilder();
            Dictionary<string, PDFont> fonts = new Dictionary<string, PDFont>();
            int last = Math.Min(endPage, doc.Document.NumberOfPages);
            foreach (Page page in Enumerable.Range(startPage, Math.Max(0, last - startPage + 1)).Select(doc.Document.GetPage))
            {
                // The width of a space is taken from a space the page draws in the same font.
                Dictionary<string, double> spaces = new Dictionary<string, double>();
                foreach (Letter letter in page.Letters.Where(l => l.Value == " "))
                {
                    spaces[letter.FontName ?? string.Empty] = letter.Width;
                }
                Word previous = null;
                foreach (Word word in page.GetWords())
                {
                    if (previous != null)
                    {
                        bool sameLine = Math.Abs(word.Letters[0].StartBaseLine.Y - previous.Letters[0].StartBaseLine.Y) < Math.Max(1, previous.BoundingBox.Height / 2);
                        output.Append(sameLine ? " " : Environment.NewLine);
                    }
                    List<object> positions = new List<object>();
                    foreach (Letter letter in word.Letters)
                    {
                        double space;
                        positions.Add(new TextPosition(letter, page.Height, Font(doc, letter, fonts), spaces.TryGetValue(letter.FontName ?? string.Empty, out space) ? (float)space : float.NaN));
                    }
                    writeString(word.Text, new java.util.ReadOnlyList(positions));
                    previous = word;
                }
                if (previous != null)
                {
                    output.Append(Environment.NewLine);
                }
            }
            return output.ToString();
        }

        private static PDFont Font(PDDocument doc, Letter letter, Dictionary<string, PDFont> fonts)
        {
            string name = letter.FontName ?? string.Empty;
            PDFont font;
            if (!fonts.TryGetValue(name, out font))
            {
                string subType = null;
                var reference = letter.FontDetails?.FontDictionaryReference;
                if (reference.HasValue)
                {
                    DictionaryToken dictionary = doc.Document.Structure.GetObject(reference.Value).Data as DictionaryToken;
                    IToken token;
                    if (dictionary != null && dictionary.TryGet(NameToken.Subtype, out token) && token is NameToken)
                    {
                        subType = ((NameToken)token).Data;
                    }
                }
                fonts[name] = font = new PDFont(name, subType);
            }
            return font;
        }

        protected virtual void writeString(string text, java.util.List textPositions)
        {
            writeString(text);
        }

        protected virtual void writeString(string text)
        {
            output.Append(text);
        }
    }

    /// <summary>
    /// One character. X and Y are in page units from the top left (Y is the baseline); the font
    /// size is the one the PDF sets, and the scales turn it into the size drawn.
    /// </summary>
    public class TextPosition
    {
        private readonly Letter letter;
        private readonly double pageHeight;
        private readonly PDFont font;
        private readonly float widthOfSpace;

        internal TextPosition(Letter letter, double pageHeight, PDFont font, float widthOfSpace)
        {
            this.letter = letter;
            this.pageHeight = pageHeight;
            this.font = font;
            this.widthOfSpace = widthOfSpace;
        }

        public float getX() { return (float)letter.StartBaseLine.X; }
        public float getY() { return (float)(pageHeight - letter.StartBaseLine.Y); }
        public float getXDirAdj() { return getX(); }
        public float getYDirAdj() { return getY(); }
        public float getFontSize() { return (float)letter.FontSize; }
        public float getXScale() { return letter.FontSize > 0 ? (float)(letter.PointSize / letter.FontSize) : 1; }
        public float getYScale() { return getXScale(); }
        public float getHeight() { return (float)letter.GlyphRectangle.Height; }
        public float getWidth() { return (float)letter.Width; }
        /// <summary>NaN when the page draws no space in this font.</summary>
        public float getWidthOfSpace() { return widthOfSpace; }
        public PDFont getFont() { return font; }
        public string getCharacter() { return letter.Value; }
    }
}
