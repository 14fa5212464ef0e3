/*
 * Turns a number into in-text citation text, using the number format from the coded order of the
 * journal stored under the current memory key.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    using Ixririo.EvleVo.Model.RefStyle;

    public class CorrectIntextBibId : CorrectIntextBibIdBase
    {
        public override string MappingFromNumber(int number)
        {
            Journal journal = Globals.Journals[Globals.MemoryDataKey];
            NumberFormat numberFormatType = journal.CodedOrder.NumberFormatType;
            return NumberStringTool.MappingFromNumber(number, numberFormatType);
        }
    }
}
