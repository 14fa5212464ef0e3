using System.Text;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// A collection (book section) record is written in the book layout under the Book Section
        /// ref-type, which ImportBibs reads back as a collection.
        /// </summary>
        private static void ExportBibToString_Collection(global::EvleVo.KMS.Clients.Model.Bibliography bib, StringBuilder sb)
        {
            StringBuilder book = new StringBuilder();
            ExportBibToString_Book(bib, book);
            sb.Append(book.Replace("<ref-type name=\"Book\">6</ref-type>", "<ref-type name=\"Book Section\">5</ref-type>"));
        }
    }
}
