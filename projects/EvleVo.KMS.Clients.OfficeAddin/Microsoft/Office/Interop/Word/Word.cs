#pragma warning disable 1591

namespace Microsoft.Office.Interop.Word
{
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    /// <summary>
    /// A Bookmark is reached from Word rather than constructed, because a ComImport interface can
    /// only describe an object that Word supplies; its Range gives the text the bookmark spans.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.GuidAttribute("00020968-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Bookmark {
        
        /// <summary>
        /// The Range comes back as a COM interface pointer to a live Word object, so its Start, End
        /// and Text describe the document when they are read, not when the Range was fetched.
        /// </summary>
        Microsoft.Office.Interop.Word.Range Range {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// Select moves the user's visible selection to the bookmark, which also changes what
        /// Selection.Start and Selection.End report afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(65535)]
        void Select();
        
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void Delete();
    }
    
    /// <summary>
    /// ContentControl exposes one member here: Range, the text inside the control, which is how a
    /// caller reads or replaces the control's content.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("EE95AFE3-3026-4172-B078-0E79DAB5CC3D")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ContentControl {
        
        Microsoft.Office.Interop.Word.Range Range {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
    
    /// <summary>
    /// ContentControls derives from IEnumerable, so besides Count and the indexer a foreach loop
    /// over the collection compiles.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("804CD967-F83B-432D-9446-C61A45CFEFF0")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ContentControls : System.Collections.IEnumerable {
        
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            get;
        }
        
        /// <summary>
        /// The key is a VARIANT passed by reference, so a boxed int position or another key value
        /// is accepted; numeric positions start at 1, so when Count is 3 the valid positions are 1,
        /// 2 and 3 and 0 is out of range.
        /// </summary>
        Microsoft.Office.Interop.Word.ContentControl this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Index] {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
    }
    
    /// <summary>
    /// DispId 0 on Code matches DefaultMember("Code"), so late-bound callers that ask for the
    /// field's default value get its code range.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("Code")]
    [System.Runtime.InteropServices.GuidAttribute("0002092F-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Field {
        
        /// <summary>
        /// Code is the range holding the field's instruction text; the setter takes a Range object
        /// rather than a string, so changing the instruction is usually done by setting Code.Text
        /// instead.
        /// </summary>
        Microsoft.Office.Interop.Word.Range Code {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Type has no setter here, so a field's kind can be read but not assigned through this
        /// property.
        /// </summary>
        Microsoft.Office.Interop.Word.WdFieldType Type {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// Result is the range holding what the field currently displays; after Update runs, this
        /// range holds the recalculated text.
        /// </summary>
        Microsoft.Office.Interop.Word.Range Result {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Data travels as a BSTR both ways, and a managed null string goes to Word as a null BSTR.
        /// </summary>
        string Data {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Next and Previous chain the fields in document order, so a loop can start at one field
        /// and keep following Next; past the last field Word returns no object, which arrives as
        /// null.
        /// </summary>
        Microsoft.Office.Interop.Word.Field Next {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
        }
        
        Microsoft.Office.Interop.Word.Field Previous {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
        }
        
        /// <summary>
        /// ShowCodes switches what the document shows for this field, its code or its result; it
        /// alters the display, not the Code or Result text.
        /// </summary>
        bool ShowCodes {
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(65535)]
        void Select();
        
        /// <summary>
        /// Update recalculates the field and returns whether Word managed to; on false the Result
        /// range can still hold the earlier text.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        bool Update();
        
        /// <summary>
        /// Unlink replaces the field with its most recent result, leaving plain text where the
        /// field was.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        void Unlink();
        
        /// <summary>
        /// UpdateSource writes changes made in the field's result back to the source the field
        /// draws its content from.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        void UpdateSource();
        
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void Delete();
    }
    
    /// <summary>
    /// Fields is what Range.Fields and Selection.Fields return, so its contents are limited to the
    /// fields inside that range or selection.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020930-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Fields : System.Collections.IEnumerable {
        
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// DispId -4 is the standard COM identifier for a new enumerator; the custom marshaler
        /// wraps the IEnumVARIANT Word returns in a managed IEnumerator, which is what makes
        /// foreach (Field f in fields) work, and new hides the inherited IEnumerable.GetEnumerator
        /// with this marshalled one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Here the index is a plain int rather than a VARIANT; positions start at 1, so with Count
        /// 4 the last field is fields[4] and fields[0] is out of range.
        /// </summary>
        Microsoft.Office.Interop.Word.Field this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
        
        /// <summary>
        /// Add inserts a field at Range and returns it; a range that is not collapsed is replaced
        /// by the field. Type, Text and PreserveFormatting are optional VARIANTs by reference, and
        /// any of them can be left as Type.Missing, which C# passes for an omitted optional object
        /// argument on a COM import method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Field Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Range Range, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Text, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object PreserveFormatting);
    }
    
    /// <summary>
    /// For a footnote, Reference is the mark in the main text and Range is the footnote's own text,
    /// so reading a footnote's content uses Range, not Reference.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0002093F-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Footnote {
        
        Microsoft.Office.Interop.Word.Range Range {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
        }
        
        Microsoft.Office.Interop.Word.Range Reference {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            get;
        }
        
        /// <summary>
        /// Delete removes the footnote, and Word renumbers the automatically numbered footnotes
        /// that follow.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void Delete();
    }
    
    /// <summary>
    /// Footnotes is reached through Range.Footnotes, so it lists the footnotes whose reference
    /// marks lie in that range.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020942-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Footnotes : System.Collections.IEnumerable {
        
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
        
        /// <summary>
        /// Positions start at 1, so with Count 2 the valid indexes are 1 and 2.
        /// </summary>
        Microsoft.Office.Interop.Word.Footnote this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
        
        /// <summary>
        /// Add creates a footnote with its mark at Range; when Reference is left as Missing Word
        /// inserts an automatically numbered mark, and Text, if given, becomes the footnote's
        /// content.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Footnote Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Range Range, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Reference, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Text);
    }
    
    /// <summary>
    /// Pane's only member here is its View, the path from a window pane to the SeekView setting.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020960-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Pane {
        
        Microsoft.Office.Interop.Word.View View {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }
    }
    
    /// <summary>
    /// Range has DispId 0 and is the declared default member, so a late-bound read of a paragraph
    /// yields its range.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("Range")]
    [System.Runtime.InteropServices.GuidAttribute("00020957-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Paragraph {
        
        Microsoft.Office.Interop.Word.Range Range {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
        
        /// <summary>
        /// ID is read and written as a BSTR under dispatch id 204 in both directions.
        /// </summary>
        string ID {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
    
    /// <summary>
    /// Paragraphs comes from Range.Paragraphs, so it holds the paragraphs touching that range.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020958-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Paragraphs : System.Collections.IEnumerable {
        
        /// <summary>
        /// This enumerator uses the same mapping as Fields.GetEnumerator, so foreach (Paragraph p
        /// in range.Paragraphs) visits each paragraph in order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        new System.Collections.IEnumerator GetEnumerator();
        
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
        
        /// <summary>
        /// Indexes start at 1, so the first paragraph of the range is paragraphs[1].
        /// </summary>
        Microsoft.Office.Interop.Word.Paragraph this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
    }
    
    /// <summary>
    /// Text has DispId 0 and is the declared default member, so a late-bound read of a Range yields
    /// its text.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("Text")]
    [System.Runtime.InteropServices.GuidAttribute("0002095E-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Range {
        
        /// <summary>
        /// Reading Text returns the characters of the range with paragraph marks as carriage
        /// returns; setting it replaces the whole content of the range with the new string.
        /// </summary>
        string Text {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Start and End are character positions from the start of the story, with End just past
        /// the last character: a range with Start 10 and End 15 covers five characters, and one
        /// with Start equal to End is an empty insertion point.
        /// </summary>
        int Start {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        int End {
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Font is a COM interface in both directions, so assigning it applies another Font
        /// object's formatting to the range.
        /// </summary>
        Microsoft.Office.Interop.Word.Font Font {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Footnotes, Paragraphs and Fields each return a collection limited to this range, the way
        /// the other types here are reached from a range.
        /// </summary>
        Microsoft.Office.Interop.Word.Footnotes Footnotes {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(54)]
            get;
        }
        
        Microsoft.Office.Interop.Word.Paragraphs Paragraphs {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(59)]
            get;
        }
        
        Microsoft.Office.Interop.Word.Fields Fields {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(64)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(65535)]
        void Select();
        
        /// <summary>
        /// SetRange moves both ends in one call; moving a range from 10..15 to 20..25 by setting
        /// Start first would pass through Start 20 with End 15, a state this call does not go
        /// through.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        void SetRange([System.Runtime.InteropServices.InAttribute()] int Start, [System.Runtime.InteropServices.InAttribute()] int End);
        
        /// <summary>
        /// Paste inserts the clipboard contents at the range, replacing the range's text when the
        /// range is not collapsed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(121)]
        void Paste();
        
        /// <summary>
        /// Unit and Count are optional VARIANTs; left as Missing on a range that is not collapsed,
        /// the whole range is deleted. The int result is the number of units deleted, and 0 means
        /// nothing was removed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(127)]
        int Delete([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Unit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Count);
        
        /// <summary>
        /// After InsertParagraphAfter the range expands to include the new paragraph, so Range.End
        /// moves past the inserted paragraph mark.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(161)]
        void InsertParagraphAfter();
        
        /// <summary>
        /// Range.GoTo returns a Range at the target and leaves this range where it was; What names
        /// the kind of item, Which takes a WdGoToDirection, and Count and Name pick the item.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(173)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Range GoTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object What, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Which, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Count, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Name);
    }
    
    /// <summary>
    /// Selection is the user's visible selection; moving it changes what the user sees, unlike
    /// working on a Range.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020975-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Selection {
        
        /// <summary>
        /// Start and End use the same character positions as Range, so a selection from 10 to 15
        /// covers the same five characters as a Range from 10 to 15.
        /// </summary>
        int Start {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }

        int End {
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        Microsoft.Office.Interop.Word.Fields Fields {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(64)]
            get;
        }
        
        /// <summary>
        /// Range returns a Range covering the selected text, which can then be worked on without
        /// moving the selection.
        /// </summary>
        Microsoft.Office.Interop.Word.Range Range {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            get;
        }
        
        /// <summary>
        /// IndexerName only changes the indexer's metadata name to Information; C# still calls it
        /// as selection[WdInformation...]. The result is a VARIANT boxed as object, so the caller
        /// casts it to the type that the requested information comes back as.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Information")]
        object this[[System.Runtime.InteropServices.InAttribute()] Microsoft.Office.Interop.Word.WdInformation Type] {
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            get;
        }
        
        /// <summary>
        /// Unlike Range.GoTo, this call moves the selection itself to the target and also returns
        /// the range there.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(173)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Range GoTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object What, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Which, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Count, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Name);

        /// <summary>
        /// GoToNext takes a WdGoToItem directly instead of a VARIANT, moves the selection to the
        /// next item of that kind and returns a Range at its start.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(174)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Range GoToNext([System.Runtime.InteropServices.In()] Microsoft.Office.Interop.Word.WdGoToItem What);

        /// <summary>
        /// Unit, Count and Extend are optional VARIANTs, and Extend decides whether the selection
        /// grows or collapses while moving. The result is the number of units actually moved: with
        /// Count 3 in characters it is 3, or fewer when the start of the story is reached first.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        int MoveLeft([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Unit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Count, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Extend);

        /// <summary>
        /// MoveRight mirrors MoveLeft toward the end of the story, and its result also counts the
        /// units moved, stopping short at the story's end.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        int MoveRight([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Unit, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Count, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Extend);
    }
    
    /// <summary>
    /// View is reached through Pane.View; the member declared here is SeekView.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("Type")]
    [System.Runtime.InteropServices.GuidAttribute("000209A5-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface View {
        
        /// <summary>
        /// SeekView selects which part of the document the view edits, such as the main text or a
        /// header or footer, so work done through the selection afterwards lands in that part.
        /// </summary>
        Microsoft.Office.Interop.Word.WdSeekView SeekView {
            [System.Runtime.InteropServices.DispIdAttribute(28)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(28)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }
    
    /// <summary>
    /// TypeIdentifier here carries a scope GUID and a full type name, and the runtime matches the
    /// enum with other definitions through those two values.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("A1D2A478-67C7-3491-9E7E-64C6E8D43738")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.WdGoToDirection")]
    public enum WdGoToDirection {
        
        /// <summary>
        /// wdGoToFirst and wdGoToAbsolute share the value 1, so Word receives the same number for
        /// both and cannot tell them apart.
        /// </summary>
        wdGoToFirst = 1,
        
        /// <summary>
        /// -1 is the one negative member and asks for the last item of the kind given by What.
        /// </summary>
        wdGoToLast = -1,
        
        wdGoToNext = 2,
        
        /// <summary>
        /// wdGoToRelative shares 2 with wdGoToNext, so converting (WdGoToDirection)2 back to a name
        /// through Enum.GetName or ToString can yield either name.
        /// </summary>
        wdGoToRelative = 2,
        
        /// <summary>
        /// wdGoToPrevious is the only member with the value 3, so it converts back to its own name.
        /// </summary>
        wdGoToPrevious = 3,
        
        /// <summary>
        /// Shares 1 with wdGoToFirst, with the same ambiguity when the value is converted back to a
        /// name.
        /// </summary>
        wdGoToAbsolute = 1,
    }
    
    /// <summary>
    /// DocumentChange handlers take no arguments, so a handler that needs the affected document has
    /// to look it up itself.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentChangeEventHandler")]
    public delegate void ApplicationEvents4_DocumentChangeEventHandler();
    
    /// <summary>
    /// The opened document arrives as a COM interface pointer marshalled into the Doc parameter.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentOpenEventHandler")]
    public delegate void ApplicationEvents4_DocumentOpenEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Document Doc);
    
    /// <summary>
    /// Cancel is passed by reference with In and Out, so the value a handler leaves in it goes back
    /// to Word: it arrives false, and setting it to true keeps the document open.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeCloseEventHandler")]
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Document Doc, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool Cancel);
    
    /// <summary>
    /// ComEventInterface ties these events to the dispatch source interface ApplicationEvents4, so
    /// adding a handler with += lets the runtime connect it to Word's event source and removing it
    /// with -= disconnects it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020905-0000-0000-C000-000000000046", "Microsoft.Office.Interop.Word.ApplicationEvents4_Event")]
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(Microsoft.Office.Interop.Word.ApplicationEvents4), typeof(Microsoft.Office.Interop.Word.ApplicationEvents4))]
    public interface ApplicationEvents4_Event {
        
        /// <summary>
        /// DocumentChange is raised when a document is created or opened, or when another document
        /// becomes the active one.
        /// </summary>
        event Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentChangeEventHandler DocumentChange;
        
        /// <summary>
        /// DocumentOpen is raised for an existing document being opened, with that document passed
        /// to the handler.
        /// </summary>
        event Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        
        /// <summary>
        /// DocumentBeforeClose is raised before a document closes, while the handler can still veto
        /// the close through Cancel.
        /// </summary>
        event Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
    }
    
    /// <summary>
    /// InterfaceIsIDispatch means Word calls these methods through IDispatch by dispatch id, so the
    /// DispId values must match Word's and the order of declaration does not matter.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020A01-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ApplicationEvents4 {
        
        /// <summary>
        /// PreserveSig keeps each method's signature as written, with no HRESULT mapped to an
        /// exception; DispId 3 is the identifier Word raises DocumentChange under.
        /// </summary>
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void DocumentChange();
        
        /// <summary>
        /// DocumentOpen receives the opened document under dispatch id 4.
        /// </summary>
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void DocumentOpen([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Document Doc);
        
        /// <summary>
        /// DocumentBeforeClose is dispatched under id 6, and its by-reference Cancel flag is the
        /// value Word reads back after the call.
        /// </summary>
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void DocumentBeforeClose([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Microsoft.Office.Interop.Word.Document Doc, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool Cancel);
    }
}
