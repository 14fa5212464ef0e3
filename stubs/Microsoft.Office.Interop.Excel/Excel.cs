// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel): the interfaces through which the caller drives an Excel it starts over COM.
// Excel and COM are not on these machines, so nothing here is instantiated; the caller gets its Application from COM activation.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }
        void SaveCopyAs(object Filename);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Sheets
    {
        object Add(object Before, object After, object Count, object Type);
    }

    public interface Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
    }

    public interface Range
    {
        object this[object RowIndex, object ColumnIndex] { get; set; }
        Interior Interior { get; }
        object HorizontalAlignment { get; set; }
        object BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color);
    }

    public interface Interior
    {
        object ColorIndex { get; set; }
    }

    public enum XlWBATemplate { xlWBATExcel4MacroSheet = 3 }
    public enum XlLineStyle { xlContinuous = 1 }
    public enum XlBorderWeight { xlThin = 2 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105 }
    public enum XlHAlign { xlHAlignCenter = -4108 }
}
