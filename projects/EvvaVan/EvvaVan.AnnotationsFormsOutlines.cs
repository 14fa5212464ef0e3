/*
 * Declares managed COM interop wrappers for a PDF component: two enums, four creatable coclasses
 * for annotations, forms, form fields and outlines, and one dispatch-only formatting interface.
 * Every class member is an extern InternalCall stub, so the runtime forwards each call to the
 * underlying COM object, marshalling strings as BSTR and object parameters as VARIANT. The classes
 * hold no managed state; everything lives in the native object. A PDFFormField handed back by
 * PDFFormClass.AddField or GetFieldByIndex is therefore driven through its own wrapper, not
 * through the form. Most annotation methods return a plain int that the caller is left to inspect.
 */
namespace EvvaVan
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Enum values cross the COM boundary as their integers, so the numbers must not change.
    /// Because MARKED is 0, default(MarkState) or an unassigned field reads as marked, not
    /// unmarked.
    /// </summary>
    [Guid("67EF47DC-B7F3-4934-A3C8-2357B0EF4C52")]
    public enum MarkState
    {
        MARKED = 0,
        UNMARKED = 1
    }

    /// <summary>
    /// ABORT is 0, so default(MigrationState) means ABORT. SetMigrationState takes this enum but
    /// GetMigrationState returns a plain int, so a caller compares the result with a cast value
    /// such as (int)MigrationState.CONFIRMED, which is 2.
    /// </summary>
    [Guid("10F977B2-61D0-4A57-825A-83A20A970622")]
    public enum MigrationState
    {
        ABORT = 0,
        NOTCONFIRMED = 1,
        CONFIRMED = 2
    }

    /// <summary>
    /// Because of ComImport with this Guid, new PDFAnnotClass() activates the COM class.
    /// ClassInterface None means no class interface is generated, so late-bound callers reach it
    /// only through IPDFAnnot and PDFAnnot. The DispId values must match the native type library,
    /// since a changed DispId routes the call to another member.
    /// </summary>
    [ComImport, Guid("E49C6BE8-F176-4491-A31A-A869356D5571"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class PDFAnnotClass : IPDFAnnot, PDFAnnot
    {
        /// <summary>
        /// PreserveSig keeps the native signature exactly as declared, so the int comes back as an
        /// ordinary value rather than as an exception. Here and in the other int-returning methods,
        /// the caller must read that value to learn the outcome.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2a)]
        public virtual extern int AttachFile([MarshalAs(UnmanagedType.BStr)] string FilePath);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x19)]
        public virtual extern int DoAction();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern string GetContents();
        /// <summary>
        /// The native side writes the point into the ref floats. C# requires them to be assigned
        /// before the call, so pass initialised locals, for example 0f, and read them together with
        /// the returned int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x24)]
        public virtual extern int GetEndingPoint(ref float PointX, ref float PointY);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1b)]
        public virtual extern MarkState GetMarkedState();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1f)]
        public virtual extern int GetMigrationState();
        /// <summary>
        /// All four edges come back through ref arguments in one call, unlike PDFFormFieldClass,
        /// which needs a separate call per edge.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x17)]
        public virtual extern int GetRect(ref float pLeft, ref float pTop, ref float pRight, ref float pBottom);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1d)]
        public virtual extern ReviewState GetReviewState();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x22)]
        public virtual extern int GetStartingPoint(ref float PointX, ref float PointY);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x11)]
        public virtual extern string GetSubType();
        /// <summary>
        /// This declaration hides object.GetType with a different return type. Called on a
        /// PDFAnnotClass variable it returns the native string; called through an object or
        /// interface reference it returns System.Type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern string GetType();
        /// <summary>
        /// The bool results of HasAction, HasPopup and IsPopupOpen are marshalled from the COM
        /// boolean type, so they arrive as ordinary true or false.
        /// </summary>
        [DispId(0x1a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool HasAction();
        [DispId(0x16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool HasPopup();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern bool IsPopupOpen();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x13)]
        public virtual extern int SetContents([MarshalAs(UnmanagedType.BStr)] string Contents);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x23)]
        public virtual extern int SetEndingPoint(float PointX, float PointY);
        /// <summary>
        /// SetLinkGoToAction and SetLinkURLAction return void, unlike the neighbouring setters, so
        /// they give no status value to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2b)]
        public virtual extern void SetLinkGoToAction(int nPageIndex, float left, float top, float zoom);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x27)]
        public virtual extern int SetLinkQuadPoints(int PointsArray, int PointsCount);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2c)]
        public virtual extern void SetLinkURLAction([MarshalAs(UnmanagedType.BStr)] string sURL);
        /// <summary>
        /// Takes the MarkState enum directly, and GetMarkedState returns the same enum, so no
        /// casting is needed for this pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1c)]
        public virtual extern int SetMarkedState(MarkState state);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x25)]
        public virtual extern int SetMediaPoster([MarshalAs(UnmanagedType.BStr)] string ImageFilePath);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20)]
        public virtual extern int SetMigrationState(MigrationState state);
        /// <summary>
        /// Both file path and content type cross as BSTRs, and the two flags are marshalled as COM
        /// booleans.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x26)]
        public virtual extern int SetMultimedia([MarshalAs(UnmanagedType.BStr)] string FilePath, [MarshalAs(UnmanagedType.BStr)] string ContentType, bool Embed, bool bShowCtrlBar);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
        public virtual extern int SetPencilVertices(int PointsArray, int PointsCount);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(40)]
        public virtual extern int SetPolygonVertices(int PointsArray, int PointsCount);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x15)]
        public virtual extern int SetPopupOpen(bool Open);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x18)]
        public virtual extern int SetRect(float left, float top, float right, float bottom);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(30)]
        public virtual extern int SetReviewState(ReviewState state);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x21)]
        public virtual extern int SetStartingPoint(float PointX, float PointY);
        /// <summary>
        /// Subject has only a getter while Author can also be set. Neither property carries a
        /// DispId, so late-bound callers depend on the type library's own numbering for them.
        /// </summary>
        public virtual extern string Subject { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string Author { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Another creatable coclass with no class interface. It manages the form's fields as a
    /// collection of PDFFormField objects, which it creates, counts, returns by index and removes.
    /// </summary>
    [ComImport, Guid("A77B6A1B-AD49-4625-B2C5-D3304607CC21"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class PDFFormClass : IPDFForm, PDFForm
    {
        /// <summary>
        /// Returns the new field as a PDFFormField interface. Further setup, such as colours,
        /// captions or actions, goes through that returned object's own wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern PDFFormField AddField([MarshalAs(UnmanagedType.BStr)] string bstrFieldName, [MarshalAs(UnmanagedType.BStr)] string bstrFieldType, int pageIndex, float left, float top, float right, float bottom);
        /// <summary>
        /// arrFields is marshalled as a VARIANT (UnmanagedType.Struct on object). A managed array
        /// passed here travels inside that VARIANT, so the native side decides how to read it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void ExportToFDF([MarshalAs(UnmanagedType.BStr)] string bstrFullPath, bool bEmptyFields, [MarshalAs(UnmanagedType.Struct)] object arrFields);
        /// <summary>
        /// Pairs with GetFieldsCount. Enumeration reads the count once and then asks for each index
        /// below it, since the wrapper exposes no enumerator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern PDFFormField GetFieldByIndex(int index);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetFieldsCount();
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ImportFromFDF([MarshalAs(UnmanagedType.BStr)] string bstrFullPath);
        /// <summary>
        /// RemoveField takes the field object itself, while RemoveFieldsByName matches on a name
        /// string. Pick the overload by what the caller holds.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RemoveField([MarshalAs(UnmanagedType.Interface)] PDFFormField pFormField);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void RemoveFieldsByName([MarshalAs(UnmanagedType.BStr)] string bstrFieldName);
    }

    /// <summary>
    /// Wrapper for a single form field. Its getters report page and position, and its setters
    /// change appearance, list contents and the actions run on a trigger string.
    /// </summary>
    [ComImport, Guid("596C02A8-1FDC-4B3C-BCDE-E69AAB87FE44"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class PDFFormFieldClass : IPDFFormField, PDFFormField
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x23)]
        public virtual extern int GetPageIndex();
        /// <summary>
        /// Each edge of the field's rectangle is a separate COM call. Reading the whole rectangle
        /// takes four round trips, which can interleave with other changes to the field.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x27)]
        public virtual extern float GetRectBottom();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x25)]
        public virtual extern float GetRectLeft();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x26)]
        public virtual extern float GetRectRight();
        [DispId(0x24), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float GetRectTop();
        /// <summary>
        /// Both arguments are marshalled as VARIANTs, so arrays for item text and export values are
        /// wrapped rather than passed as typed arrays.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x19)]
        public virtual extern void PopulateListOrComboBox([MarshalAs(UnmanagedType.Struct)] object arrItems, [MarshalAs(UnmanagedType.Struct)] object arrExportVal);
        /// <summary>
        /// The background, border and foreground setters share one shape: a colour space string
        /// followed by four floats. The same argument pattern applies to all three.
        /// </summary>
        [DispId(0x1a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetBackgroundColor([MarshalAs(UnmanagedType.BStr)] string bstrColorSpace, float redC, float greenM, float blueY, float AlphaK);
        [DispId(0x1b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetBorderColor([MarshalAs(UnmanagedType.BStr)] string bstrColorSpace, float redC, float greenM, float blueY, float AlphaK);
        [DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetButtonCaption([MarshalAs(UnmanagedType.BStr)] string bstrFace, [MarshalAs(UnmanagedType.BStr)] string bstrCaption);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(30)]
        public virtual extern void SetButtonIcon([MarshalAs(UnmanagedType.BStr)] string bstrFace, [MarshalAs(UnmanagedType.BStr)] string bstrFilePath);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1f)]
        public virtual extern void SetExportValues([MarshalAs(UnmanagedType.Struct)] object arrExportVal);
        [DispId(0x1c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetForegroundColor([MarshalAs(UnmanagedType.BStr)] string bstrColorSpace, float redC, float greenM, float blueY, float AlphaK);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20)]
        public virtual extern void SetJavaScriptAction([MarshalAs(UnmanagedType.BStr)] string bstrTrigger, [MarshalAs(UnmanagedType.BStr)] string bstrJavaScript);
        /// <summary>
        /// The reset action takes its flags as a short, while SetSubmitFormAction takes an int.
        /// Callers must match each width when passing flag values.
        /// </summary>
        [DispId(0x21), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetResetFormAction([MarshalAs(UnmanagedType.BStr)] string bstrTrigger, short bFlags, [MarshalAs(UnmanagedType.Struct)] object arrFields);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x22)]
        public virtual extern void SetSubmitFormAction([MarshalAs(UnmanagedType.BStr)] string bstrTrigger, [MarshalAs(UnmanagedType.BStr)] string bstrURL, int bFlags, [MarshalAs(UnmanagedType.Struct)] object arrFields);
    }

    /// <summary>
    /// Wrapper for an outline entry. It can navigate to its target and return its title in two
    /// forms.
    /// </summary>
    [ComImport, Guid("C5F47FB6-7587-4633-8D82-1791F6DD06A8"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class PDFOutlineClass : IPDFOutline, PDFOutline
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void NavigateOutline();
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern string GetOutlineTitle();
        /// <summary>
        /// Returns the title as a VARIANT-backed object rather than a string. Callers must test its
        /// runtime type before using it, unlike GetOutlineTitle, which always yields a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern object GetOutLineTitle2();
    }

    /// <summary>
    /// InterfaceIsIDispatch makes every call go through IDispatch by DispId, so the DispId values,
    /// not the order of declaration, identify each member. Changing one breaks the binding even if
    /// the name stays.
    /// </summary>
    [ComImport, Guid("7BEA6F23-7D41-4595-A68F-BBA2DF12EFBC"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPDFormatTool
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void SetFontName([MarshalAs(UnmanagedType.BStr)] string FontName);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        string GetFontName();
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetFontSize(float FontSize);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        float GetFontSize();
        /// <summary>
        /// OLE_COLOR travels as a uint. For a plain RGB colour the low byte is red, then green,
        /// then blue, so 0x000000FF is red and 0x00FF0000 is blue.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetFontColor([ComAliasName("stdole.OLE_COLOR")] uint FontColor);
        [return: ComAliasName("stdole.OLE_COLOR")]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        uint GetFontColor();
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetBorderColor([ComAliasName("stdole.OLE_COLOR")] uint Color);
        [return: ComAliasName("stdole.OLE_COLOR")]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        uint GetBorderColor();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
        void SetFillColor([ComAliasName("stdole.OLE_COLOR")] uint FillColor);
        [DispId(10)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        uint GetFillColor();
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetFontBold(bool FontBold);
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool GetFontBold();
        /// <summary>
        /// GetFontBoldEnable and GetFontItalicEnable have no matching setters. They only report
        /// state and sit beside the get and set pairs for the bold and italic values.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool GetFontBoldEnable();
        [DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetFontItalic(bool FontItalic);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
        bool GetFontItalic();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10)]
        bool GetFontItalicEnable();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x11)]
        void SetAlign(AlignStyle Style);
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        AlignStyle GetAlign();
        /// <summary>
        /// Here the getter has the lower DispId (0x13) and the setter the next one (20), the
        /// reverse of the set-then-get order used by the other pairs. Keep each number paired with
        /// its own member.
        /// </summary>
        [DispId(0x13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float GetCharSpace();
        [DispId(20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetCharSpace(float CharSpace);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x15)]
        void SetCharHorzScale(float CharHorzScale);
        [DispId(0x16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        float GetCharHorzScale();
    }
}
