/*
 * COM interop declarations: two enums whose numeric values cross to the native side, and a class
 * whose instances are COM objects whose extern methods call into that object instead of running
 * managed code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvvaVan
{
    [Guid("34849086-5719-4E2D-9EA0-92E0814A43AA")]
    public enum AlignStyle
    {
        ASLEFT = 0,
        ASMIDDLE = 1,
        ASRIGHT = 2
    }

    [Guid("5C99F0EF-CFCF-4163-906C-68D55CD6041E")]
    public enum BrowseMode
    {
        MODE_SINGLE = 0,
        MODE_CONTINUOUS = 1
    }

    /// <summary>
    /// With ComImport, creating this class activates the COM object registered under its GUID.
    /// </summary>
    [ComImport, Guid("21A21358-7C32-44C7-9E63-0DCB709FE8E5"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class FindResultClass : IFindResult, FindResult
    {
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetFindPageNum();
        /// <summary>
        /// BStr marshaling converts the returned native string into a managed string.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFindFileName();
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFindString();
    }
}
