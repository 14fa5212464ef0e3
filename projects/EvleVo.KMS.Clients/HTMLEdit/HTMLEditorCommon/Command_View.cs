/*
 * Scroll command IDs, numbered consecutively from 2380, so scroll_right is 2392, just below the
 * editing commands.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum Command_View
	{
		scroll_here = 2380,
		scroll_top,
		scroll_bottom,
		scroll_pageup,
		scroll_pagedown,
		scroll_up,
		scroll_down,
		scroll_leftedge,
		scroll_rightedge,
		scroll_pageleft,
		scroll_pageright,
		scroll_left,
		scroll_right
	}
}
