/*
 * Selection kinds, tied to a type library GUID and name for embedded interop.
 */
using System.Runtime.InteropServices;

namespace MSHTML
{
	[TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "MSHTML._SELECTION_TYPE")]
	public enum _SELECTION_TYPE
	{
		SELECTION_TYPE_None = 0,
		SELECTION_TYPE_Caret = 1,
		SELECTION_TYPE_Text = 2,
		SELECTION_TYPE_Control = 3,
		SELECTION_TYPE_Max = 2147483647
	}
}
