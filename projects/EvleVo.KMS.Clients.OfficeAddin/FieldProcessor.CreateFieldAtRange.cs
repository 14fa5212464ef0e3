// Written for the add-in (the rest of partial class FieldProcessor, which no file held): puts an add-in field over a span of the active document.
using Microsoft.Office.Interop.Word;
using Field = Microsoft.Office.Interop.Word.Field;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class FieldProcessor
    {
        /// <summary>
        /// 在文档的 [start, end) 处创建域，并记入当前文档的域列表
        /// </summary>
        private bool CreateField(string str_FieldCode, int start, int end, ref Field fd_Field)
        {
            object objStart = start, objEnd = end;
            Range range = Globals.ActiveDocument.Range(ref objStart, ref objEnd);
            object type = WdFieldType.wdFieldAddin, text = str_FieldCode, preserve = false;
            fd_Field = Globals.ActiveDocument.Fields.Add(range, ref type, ref text, ref preserve);
            if (!Globals.Fields.ContainsKey(Globals.MemoryDataKey))
            {
                Globals.Fields.Add(Globals.MemoryDataKey, new System.Collections.Generic.List<Field>());
            }
            Globals.Fields[Globals.MemoryDataKey].Add(fd_Field);
            return fd_Field != null;
        }
    }
}
