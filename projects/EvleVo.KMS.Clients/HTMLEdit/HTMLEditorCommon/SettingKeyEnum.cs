/*
 * Keys naming settings, numbered implicitly from zero in declared order.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum SettingKeyEnum
	{
		DefaultCharSet,
		MaxImageWidth,
		MaxImageHeight,
		UseUnicode,
		Title,
		MaxImageCount
	}
}
