// Stand-in for the PDF-viewer interop types that projects/EvvaVan names but does not declare; members as the project calls them.
namespace EvvaVan
{
    /// <summary>An annotation's review state, named by EvvaVan's PDFAnnotClass; the project uses no value of it.</summary>
    public enum ReviewState
    {
    }

    /// <summary>GetRect gives left, top, right, bottom in page units, with top above bottom.</summary>
    public interface IPDFAnnot
    {
        string Subject { get; }
        string Author { get; set; }
        string GetContents();
        int GetRect(ref float pLeft, ref float pTop, ref float pRight, ref float pBottom);
        int SetPopupOpen(bool Open);
    }

    public interface PDFAnnot : IPDFAnnot
    {
    }

    /// <summary>The annotations of one page, indexed from 0.</summary>
    public interface PDFPageAnnots
    {
        int GetAnnotsCount();
        PDFAnnot GetAnnot(int index);
        /// <summary>Adds after pAnnotAfter, or at the end when it is null; the subtype becomes the subject.</summary>
        PDFAnnot AddAnnot(PDFAnnot pAnnotAfter, string subType, float left, float top, float right, float bottom);
        void RemoveAnnot(PDFAnnot annot);
    }

    public interface IFindResult
    {
    }

    public interface FindResult : IFindResult
    {
    }

    public interface IPDFForm
    {
    }

    public interface PDFForm : IPDFForm
    {
    }

    public interface IPDFFormField
    {
    }

    public interface PDFFormField : IPDFFormField
    {
    }

    public interface IPDFOutline
    {
    }

    public interface PDFOutline : IPDFOutline
    {
    }
}
