/*
 * Win32 keystroke flags from the high word of lParam; each is a single bit.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum KeyFlagslParam
	{
		KF_EXTENDED = 0x100,
		KF_DLGMODE = 0x800,
		KF_MENUMODE = 0x1000,
		KF_ALTDOWN = 0x2000,
		KF_REPEAT = 0x4000,
		KF_UP = 0x8000
	}
}
