// Written for the add-in (the rest of partial class WpsFieldProcessor, which no file held): puts an add-in field over a span of the active WPS document.
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class WpsFieldProcessor
    {
        /// <summary>
        /// 在文档的 [start, end) 处创建域，并记入当前文档的域列表
        /// </summary>
        private bool CreateField(string str_FieldCode, int start, int end, ref Word.Field fd_Field)
        {
            object objStart = start, objEnd = end;
            Word.Range range = WpsGlobals.ActiveDocument.Range(ref objStart, ref objEnd);
            object type = Word.WdFieldType.wdFieldAddin, text = str_FieldCode, preserve = false;
            fd_Field = WpsGlobals.ActiveDocument.Fields.Add(range, ref type, ref text, ref preserve);
            if (!WpsGlobals.Fields.ContainsKey(WpsGlobals.MemoryDataKey))
            {
                WpsGlobals.Fields.Add(WpsGlobals.MemoryDataKey, new System.Collections.Generic.List<Word.Field>());
            }
            WpsGlobals.Fields[WpsGlobals.MemoryDataKey].Add(fd_Field);
            return fd_Field != null;
        }
    }
}
