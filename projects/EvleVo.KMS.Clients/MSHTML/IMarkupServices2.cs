/*
 * COM interop view of an MSHTML markup services interface, matched to the native interface by GUID
 * with an IUnknown-based layout and marked as an embedded interop type.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace MSHTML
{
	[ComImport]
	[Guid("3050F682-98B5-11CF-BB82-00AA00BDCE0B")]
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMarkupServices2 : IMarkupServices
	{
		/// <summary>
		/// Declared with new, so it hides the inherited member that has the same signature.
		/// </summary>
		new void CreateMarkupPointer([MarshalAs(UnmanagedType.Interface)] out IMarkupPointer ppPointer);

		/// <summary>
		/// The attribute text is passed as ref ushort, so native code receives a pointer to a
		/// UTF-16 character.
		/// </summary>
		void createElement([In] _ELEMENT_TAG_ID tagID, [In] ref ushort pchAttributes, [MarshalAs(UnmanagedType.Interface)] out IHTMLElement ppElement);

		void InsertElement([In] [MarshalAs(UnmanagedType.Interface)] IHTMLElement pElementInsert, [In] [MarshalAs(UnmanagedType.Interface)] IMarkupPointer pPointerStart, [In] [MarshalAs(UnmanagedType.Interface)] IMarkupPointer pPointerFinish);

		void MovePointersToRange([In] [MarshalAs(UnmanagedType.Interface)] IHTMLTxtRange pIRange, [In] [MarshalAs(UnmanagedType.Interface)] IMarkupPointer pPointerStart, [In] [MarshalAs(UnmanagedType.Interface)] IMarkupPointer pPointerFinish);
	}
}
