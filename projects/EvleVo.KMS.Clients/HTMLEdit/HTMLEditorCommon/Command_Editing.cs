/*
 * Editing command IDs, numbered consecutively from 2393 to 2399.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum Command_Editing
	{
		MULTIPLESELECTION = 2393,
		_2D_POSITION = 2394,
		_2D_ELEMENT = 2395,
		_1D_ELEMENT = 2396,
		ABSOLUTE_POSITION = 2397,
		LIVERESIZE = 2398,
		ATOMICSELECTION = 2399
	}
}
