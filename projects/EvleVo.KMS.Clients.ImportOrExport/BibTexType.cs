namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// The BibTeX entry types (the lower-case word after '@') that BibTex_ maps to reference types.
    /// </summary>
    public static class BibTexType
    {
        public const string Journal = "article";
        public const string Book = "book";
        public const string Book2 = "booklet";
        public const string Conference = "inproceedings";
        public const string Report = "techreport";
        public const string Collection = "incollection";
        public const string Degree = "phdthesis";
        public const string Patent = "patent";
        public const string General = "misc";
    }
}
