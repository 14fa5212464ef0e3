/*
 * Text alignment options numbered 0 to 5, with None as zero.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum HTMLTextAlign
	{
		None = 0,
		Left = 1,
		Center = 2,
		Right = 3,
		Full = 4,
		General = 5
	}
}
