/*
 * Lists call kinds, with None as the zero default value.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditor
{
	public enum CallType
	{
		None,
		TranslateAccelerator,
		PreHandleEvent,
		PostHandleEvent,
		PostEditorEventNotify
	}
}
