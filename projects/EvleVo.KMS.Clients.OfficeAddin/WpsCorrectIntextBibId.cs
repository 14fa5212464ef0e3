/*
 * Formats citation numbers using the number format of the journal stored in WpsGlobals under the
 * current memory-data key. CorrectIntextBibIdBase handles the grouping and brackets.
 */
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsCorrectIntextBibId : CorrectIntextBibIdBase
    {

        public override string MappingFromNumber(int number)
        {
            Journal style = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
            NumberFormat t = style.CodedOrder.NumberFormatType;
            return NumberStringTool.MappingFromNumber(number, t);
        }
    }
}
