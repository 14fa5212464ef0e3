/*
 * COM interface, bound by GUID with IUnknown layout, that fills a caller-supplied buffer of given
 * size and returns the record length.
 */
using System;
using System.Runtime.InteropServices;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
	[Guid("3050F649-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHTMLEditChangeLog
	{
		void GetNextChange(IntPtr buffer, int nBufferSize, out int pnRecordLength);
	}
}
