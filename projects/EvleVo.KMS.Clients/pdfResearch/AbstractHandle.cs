namespace pdfResearch
{
    /// <summary>A way of reading a PDF file into blocks of text (LineByHandle reads it line by line).</summary>
    public abstract class AbstractHandle
    {
        protected AbstractHandle(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }

        public abstract Block GetBlock();
    }
}
