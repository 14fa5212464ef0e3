/*
 * Win32 message codes; WM_COPY to WM_UNDO follow WM_CUT as 0x301 to 0x304.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum WindowsMessageEnum
	{
		WM_KEYDOWN = 0x100,
		WM_KEYUP = 0x101,
		WM_CUT = 0x300,
		WM_COPY,
		WM_PASTE,
		WM_CLEAR,
		WM_UNDO
	}
}
