/*
 * Three consecutive zoom command IDs, from 2344 to 2346.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum Command_Zoom
	{
		ZoomRatio = 2344,
		GetZoomNumeRator = 2345,
		GetZoomDenominator = 2346
	}
}
