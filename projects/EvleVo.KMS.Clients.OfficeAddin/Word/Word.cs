/*
 * Redeclares a subset of Word's automation interfaces, event interfaces, delegates and enums as
 * embedded COM interop types, split between a Word namespace and the Microsoft.Office.Interop.Word
 * namespace. Each interface pairs ComImport with a Guid and TypeIdentifier, so the runtime treats
 * it as equivalent to the Word type with the same identity, and a COM object from Word can be cast
 * to it. Each member carries a DispId that identifies it in Word's dispatch interface. The event
 * interfaces let .NET handlers attach to Word's application events through COM connection points.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections;

namespace Word
{
    // 忽略 Word 的某些命名空间，直接在这里定义需要用到的接口和枚举

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("000209FE-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface ApplicationEvents2
    {
        /// <summary>
        /// PreserveSig stops the runtime from rewriting this signature around an HRESULT return;
        /// Word calls the sink through IDispatch using DispId 2.
        /// </summary>
        [PreserveSig]
        [DispId(2)]
        void Quit();
    }

    /// <summary>
    /// ComEventInterface ties this .NET event interface to the ApplicationEvents2 sink, so a
    /// handler added to Quit is reached when Word invokes the sink's Quit method.
    /// </summary>
    [ComImport]
    [ComEventInterface(typeof(ApplicationEvents2), typeof(ApplicationEvents2))]
    [TypeIdentifier("00020905-0000-4B30-A977-D214852036FF", "Word.ApplicationEvents2_Event")]
    public interface ApplicationEvents2_Event
    {
        event ApplicationEvents2_QuitEventHandler Quit;
    }

    [TypeIdentifier("00020905-0000-4B30-A977-D214852036FF", "Word.ApplicationEvents2_QuitEventHandler")]
    public delegate void ApplicationEvents2_QuitEventHandler();

    /// <summary>
    /// Word calls sink members through IDispatch by DispId, so declaring only these three still
    /// keeps each one reachable by its own id.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("00020A01-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface ApplicationEvents4
    {
        [PreserveSig]
        [DispId(3)]
        void DocumentChange();
        [PreserveSig]
        [DispId(4)]
        void DocumentOpen([In][MarshalAs(UnmanagedType.Interface)] Document Doc);
        /// <summary>
        /// Cancel is marshaled in and out by reference, so a value a handler writes to it is handed
        /// back to Word before the close goes ahead.
        /// </summary>
        [PreserveSig]
        [DispId(6)]
        void DocumentBeforeClose([In][MarshalAs(UnmanagedType.Interface)] Document Doc, [In, Out] ref bool Cancel);
    }

    /// <summary>
    /// Keeps the ref bool Cancel of the sink method, so a handler's change still reaches Word.
    /// </summary>
    [TypeIdentifier("00020905-0000-4B30-A977-D214852036FF", "Word.ApplicationEvents4_DocumentBeforeCloseEventHandler")]
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler([In][MarshalAs(UnmanagedType.Interface)] Document Doc, [In, Out] ref bool Cancel);

    [TypeIdentifier("00020905-0000-4B30-A977-D214852036FF", "Word.ApplicationEvents4_DocumentChangeEventHandler")]
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();

    [TypeIdentifier("00020905-0000-4B30-A977-D214852036FF", "Word.ApplicationEvents4_DocumentOpenEventHandler")]
    public delegate void ApplicationEvents4_DocumentOpenEventHandler([In][MarshalAs(UnmanagedType.Interface)] Document Doc);

    /// <summary>
    /// Exposes the three ApplicationEvents4 sink methods as .NET events; subscribing to any of them
    /// goes through that sink's connection point.
    /// </summary>
    [ComImport]
    [ComEventInterface(typeof(ApplicationEvents4), typeof(ApplicationEvents4))]
    [TypeIdentifier("00020905-0000-4B30-A977-D214852036FF", "Word.ApplicationEvents4_Event")]
    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
    }

    /// <summary>
    /// Without an InterfaceType attribute this interface is treated as dual; it exposes selecting a
    /// bookmark, deleting it and the range it spans.
    /// </summary>
    [ComImport]
    [Guid("00020968-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    [TypeIdentifier]
    public interface Bookmark
    {
        [DispId(65535)]
        void Select();
        [DispId(11)]
        void Delete();
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Range { get; }
    }

    /// <summary>
    /// Range is the footnote's own text, while Reference is the mark in the body text that points
    /// to it.
    /// </summary>
    [ComImport]
    [Guid("0002093F-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Footnote
    {
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Range { get; }
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Reference { get; }
        [DispId(10)]
        void Delete();
    }

    /// <summary>
    /// DefaultMember Range matches the DispId 0 member below, so using the paragraph as a value
    /// yields its range.
    /// </summary>
    [ComImport]
    [Guid("00020957-0000-0000-C000-000000000046")]
    [DefaultMember("Range")]
    [TypeIdentifier]
    public interface Paragraph
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Range { get; }
        /// <summary>
        /// ID is a BSTR in both directions, marshaled as a .NET string on get and set.
        /// </summary>
        [DispId(204)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ID { get; [param: In][MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Count together with the DispId 0 indexer gives indexed access; Word collections count from
    /// 1, not 0.
    /// </summary>
    [ComImport]
    [Guid("00020942-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Footnotes : IEnumerable
    {
        [DispId(2)]
        int Count { get; }
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Footnote this[[In] int Index] { get; }
        /// <summary>
        /// Range is where the mark goes; Reference and Text are optional VARIANTs passed by ref, so
        /// a caller omits them by passing Missing.Value.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Footnote Add([In][MarshalAs(UnmanagedType.Interface)] Range Range, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Reference, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Text);
    }

    [ComImport]
    [Guid("00020930-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Fields : IEnumerable
    {
        [DispId(1)]
        int Count { get; }
        /// <summary>
        /// DispId -4 is the standard COM new-enum id; the custom marshaler turns Word's
        /// IEnumVARIANT into an IEnumerator so foreach can walk the fields, and new hides the
        /// inherited IEnumerable method.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Field this[[In] int Index] { get; }
        /// <summary>
        /// Type, Text and PreserveFormatting are optional VARIANTs by ref; any argument that is not
        /// wanted gets Missing.Value so Word applies its own default.
        /// </summary>
        [DispId(105)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Field Add([In][MarshalAs(UnmanagedType.Interface)] Range Range, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Type, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Text, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object PreserveFormatting);
    }

    /// <summary>
    /// Only the range a content control covers is reachable through this declaration.
    /// </summary>
    [ComImport]
    [Guid("EE95AFE3-3026-4172-B078-0E79DAB5CC3D")]
    [TypeIdentifier]
    public interface ContentControl
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Range { get; }
    }

    [ComImport]
    [Guid("804CD967-F83B-432D-9446-C61A45CFEFF0")]
    [TypeIdentifier]
    public interface ContentControls : IEnumerable
    {
        [DispId(103)]
        int Count { get; }
        /// <summary>
        /// The index is marshaled as a VARIANT, so whatever is passed is boxed and reaches Word
        /// with its own type.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ContentControl this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { get; }
    }

    /// <summary>
    /// Reached from Window.ActivePane, this gives access to the pane's View.
    /// </summary>
    [ComImport]
    [Guid("00020960-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface Pane
    {
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        View View { get; }
    }

    /// <summary>
    /// Code is the DispId 0 property and therefore the default member; Code and Result are both
    /// settable Range objects.
    /// </summary>
    [ComImport]
    [Guid("0002092F-0000-0000-C000-000000000046")]
    [DefaultMember("Code")]
    [TypeIdentifier]
    public interface Field
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Code { get; [param: In][MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1)]
        WdFieldType Type { get; }
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Result { get; [param: In][MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Data { get; [param: In][MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Next and Previous step from one field to its neighbour, allowing a walk without the
        /// Fields indexer.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Field Next { get; }
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Field Previous { get; }
        /// <summary>
        /// ShowCodes switches this field between showing its code and showing its result.
        /// </summary>
        [DispId(9)]
        bool ShowCodes { get; [param: In] set; }
        [DispId(65535)]
        void Select();
        /// <summary>
        /// Update is the only action here that returns a value, a bool from Word.
        /// </summary>
        [DispId(101)]
        bool Update();
        [DispId(102)]
        void Unlink();
        [DispId(103)]
        void UpdateSource();
        [DispId(107)]
        void Delete();
    }
}

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Three properties are declared: the active document, the active window and the current
    /// selection.
    /// </summary>
    [ComImport]
    [Guid("00020970-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    [TypeIdentifier]
    public interface _Application
    {
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Document ActiveDocument { get; }
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Window ActiveWindow { get; }
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Selection Selection { get; }
    }

    /// <summary>
    /// Every optional argument on this interface is a ref object marshaled as a VARIANT, so an
    /// unused one needs Missing.Value passed by ref.
    /// </summary>
    [ComImport]
    [Guid("0002096B-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    [TypeIdentifier]
    public interface _Document
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Name { get; }
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Path { get; }
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Bookmarks Bookmarks { get; }
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Footnotes Footnotes { get; }
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Fields Fields { get; }
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FullName { get; }
        [DispId(41)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Content { get; }
        [DispId(42)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Window ActiveWindow { get; }
        /// <summary>
        /// Start and End are optional character positions; either can be left out with
        /// Missing.Value.
        /// </summary>
        [DispId(2000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Range([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Start, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object End);
        /// <summary>
        /// What, Which, Count and Name are all optional, and a call passes only the ones that
        /// define the target.
        /// </summary>
        [DispId(115)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range GoTo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object What, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Which, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Count, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Name);
        /// <summary>
        /// Statistic goes to Word as its integer, for example wdStatisticPages as 2, and the count
        /// comes back as an int.
        /// </summary>
        [DispId(118)]
        int ComputeStatistics([In] WdStatistic Statistic, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object IncludeFootnotesAndEndnotes);
        [DispId(508)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ContentControls ContentControls { get; }
    }

    /// <summary>
    /// DefaultMember Caption matches the DispId 0 Caption property, the window title, which is
    /// settable.
    /// </summary>
    [ComImport]
    [Guid("00020962-0000-0000-C000-000000000046")]
    [DefaultMember("Caption")]
    [TypeIdentifier]
    public interface Window
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Caption { get; [param: In][MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Pane ActivePane { get; }
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Selection Selection { get; }
    }

    /// <summary>
    /// Superscript is an int rather than a bool, so it carries whatever numeric state Word reports;
    /// Size is a float.
    /// </summary>
    [ComImport]
    [Guid("00020952-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface _Font
    {
        [DispId(139)]
        int Superscript { get; [param: In] set; }
        [DispId(141)]
        float Size { get; [param: In] set; }
    }

    /// <summary>
    /// Members take implicit values from 0, so wdMove is 0 and wdExtend is 1; Word receives the
    /// integer, so reordering or inserting members changes what Word is told.
    /// </summary>
    [Guid("4EDBFF52-62D3-38CC-99D1-0FFEF9BCAD4A")]
    [TypeIdentifier("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.WdMovementType")]
    public enum WdMovementType
    {
        wdMove,
        wdExtend
    }

    /// <summary>
    /// Values count up in declaration order: wdSeekMainDocument is 0, wdSeekFootnotes is 7 and
    /// wdSeekCurrentPageFooter is 10.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.WdSeekView")]
    [Guid("8472D0A9-03EA-3253-8BC8-F66718CF09A6")]
    public enum WdSeekView
    {
        wdSeekMainDocument,
        wdSeekPrimaryHeader,
        wdSeekFirstPageHeader,
        wdSeekEvenPagesHeader,
        wdSeekPrimaryFooter,
        wdSeekFirstPageFooter,
        wdSeekEvenPagesFooter,
        wdSeekFootnotes,
        wdSeekEndnotes,
        wdSeekCurrentPageHeader,
        wdSeekCurrentPageFooter
    }

    /// <summary>
    /// Values count up from 0: wdStatisticWords is 0, wdStatisticPages is 2 and
    /// wdStatisticFarEastCharacters is 6, and these integers are what ComputeStatistics sends to
    /// Word.
    /// </summary>
    [Guid("315154AD-F287-33EE-AEDE-8781545C713F")]
    [TypeIdentifier("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.WdStatistic")]
    public enum WdStatistic
    {
        wdStatisticWords,
        wdStatisticLines,
        wdStatisticPages,
        wdStatisticCharacters,
        wdStatisticParagraphs,
        wdStatisticCharactersWithSpaces,
        wdStatisticFarEastCharacters
    }
}
