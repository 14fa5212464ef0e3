/*
 * Text direction command IDs, numbered consecutively from 2350 to 2355.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum Command_Text
	{
		dirltr = 2350,
		dirrtl,
		blockdirltr,
		blockdirrtl,
		inlinedirltr,
		inlinedirrtl
	}
}
