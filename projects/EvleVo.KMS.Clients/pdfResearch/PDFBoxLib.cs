using org.apache.pdfbox.pdmodel;
using org.apache.pdfbox.util;

namespace pdfResearch
{
    /// <summary>Reads the first page of a PDF file through PDFBox: its text, or its lines with the position and font of each character.</summary>
    public static class PDFBoxLib
    {
        public static Line HandleContentByLine(string filePath)
        {
            LineStripper stripper = new LineStripper();
            GetText(filePath, stripper);
            return stripper.line;
        }

        public static string GetText(string filePath)
        {
            return GetText(filePath, new PDFTextStripper());
        }

        private static string GetText(string filePath, PDFTextStripper stripper)
        {
            PDDocument document = PDDocument.load(filePath);
            try
            {
                stripper.setEndPage(1);
                return stripper.getText(document);
            }
            finally
            {
                document.close();
            }
        }
    }
}
