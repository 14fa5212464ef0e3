/*
 * Flags result where ContinueAndCancle equals Continue OR Cancle (1|2=3).
 */
using System;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	[Flags]
	public enum EventProcessResult
	{
		Continue = 1,
		Cancle = 2,
		ContinueAndCancle = 3
	}
}
