// Stand-in for the Word object model (Microsoft.Office.Interop.Word): a document and the stories (text runs) it keeps in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// One story of a document (its main text, or its footnote text) as one string. As in Word a field
    /// stands in the text as \u0013 code \u0014 result \u0015, and each paragraph ends in \r.
    /// Every Range made over the story is kept (weakly) so that its Start and End follow edits before it.
    /// </summary>
    internal sealed class Story
    {
        internal const char FieldBegin = '\u0013', FieldSeparator = '\u0014', FieldEnd = '\u0015';
        internal readonly Document Document;
        internal readonly bool IsNotes;
        internal readonly StringBuilder Text;
        internal readonly List<Field> FieldList = new List<Field>();
        readonly List<WeakReference> ranges = new List<WeakReference>();

        internal Story(Document doc, bool isNotes)
        {
            Document = doc;
            IsNotes = isNotes;
            Text = new StringBuilder(isNotes ? "" : "\r");
        }

        internal int Length { get { return Text.Length; } }

        internal void Track(Range range) { ranges.Add(new WeakReference(range)); }

        /// <summary>Puts text in place of [start, end) and moves every range that lies after it.</summary>
        internal void Replace(int start, int end, string text)
        {
            Text.Remove(start, end - start).Insert(start, text);
            if (!IsNotes && (Text.Length == 0 || Text[Text.Length - 1] != '\r')) Text.Append('\r');   // the last paragraph mark stays
            ranges.RemoveAll(w => !(w.Target is Range));
            foreach (WeakReference w in ranges.ToArray())
            {
                var r = w.Target as Range;
                if (r != null) r.Shift(start, end, text.Length);
            }
            FieldList.RemoveAll(f => !f.Alive);
        }

        internal List<Field> Fields(int start, int end)
        {
            return FieldList.Where(f => f.Alive && f.Whole.Start < end && f.Whole.End > start).OrderBy(f => f.Whole.Start).ToList();
        }

        /// <summary>
        /// The text of [start, end) as Word shows it: field markers and the codes of fields that begin in
        /// the span are left out (a span inside a field code, such as Field.Code, shows the code).
        /// map receives the story position of each character returned.
        /// </summary>
        internal string Visible(int start, int end, List<int> map)
        {
            var sb = new StringBuilder();
            var inCode = new Stack<bool>();
            for (int p = start; p < end; p++)
            {
                char c = Text[p];
                if (c == FieldBegin) { inCode.Push(true); continue; }
                if (c == FieldSeparator) { if (inCode.Count > 0) { inCode.Pop(); inCode.Push(false); } continue; }
                if (c == FieldEnd) { if (inCode.Count > 0) inCode.Pop(); continue; }
                if (inCode.Contains(true)) continue;
                sb.Append(c);
                if (map != null) map.Add(p);
            }
            return sb.ToString();
        }

        /// <summary>Start positions of the lines (after \r, \v or a page break) or of the pages (after a page break \f).</summary>
        internal List<int> UnitStarts(bool pages)
        {
            var starts = new List<int> { 0 };
            for (int p = 0; p < Text.Length - 1; p++)
            {
                char c = Text[p];
                if (c == '\f' || (!pages && (c == '\r' || c == '\v'))) starts.Add(p + 1);
            }
            return starts;
        }

        /// <summary>1-based number of the line or page holding pos.</summary>
        internal int UnitOf(bool pages, int pos)
        {
            return UnitStarts(pages).Count(s => s <= pos);
        }
    }

    public interface _Document
    {
        string FullName { get; }
    }

    public class Document : _Document
    {
        internal readonly Application App;
        internal readonly Story Main, Notes;
        internal readonly List<Footnote> FootnoteList = new List<Footnote>();
        readonly Window window;

        internal Document(Application app, string name, string path)
        {
            App = app;
            Name = name;
            Path = path;
            Main = new Story(this, false);
            Notes = new Story(this, true);
            Bookmarks = new Bookmarks();
            window = new Window(this);
        }

        public string Name { get; private set; }
        public string Path { get; private set; }
        public string FullName { get { return Path == "" ? Name : System.IO.Path.Combine(Path, Name); } }
        public Window ActiveWindow { get { return window; } }
        public Bookmarks Bookmarks { get; private set; }
        public Range Content { get { return new Range(Main, 0, Main.Length); } }
        public Fields Fields { get { return new Fields(Content); } }
        public Footnotes Footnotes { get { return new Footnotes(this, null); } }

        public Range Range() { return Content; }

        public Range Range(ref object Start, ref object End)
        {
            int s = Start is IConvertible ? Convert.ToInt32(Start) : 0;
            int e = End is IConvertible ? Convert.ToInt32(End) : Main.Length;
            return new Range(Main, s, e);
        }

        /// <summary>Goes to a page, line or field: First/Last count from the document, Next/Previous from the selection.</summary>
        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            Selection sel = window.Selection;
            return Navigate.GoTo(Main, sel.Story == Main ? sel.Start : 0, What, Which, Count, Name);
        }

        /// <summary>Counts pages (the one statistic asked for): page breaks + 1.</summary>
        public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
        {
            if (Statistic != WdStatistic.wdStatisticPages) throw new NotSupportedException(Statistic.ToString());
            return Main.UnitStarts(true).Count;
        }

        /// <summary>Makes this the application's active document.</summary>
        public void Activate()
        {
            App.Documents.Active = this;
            App.OnDocumentChange();
        }

        /// <summary>Closes the document unless a DocumentBeforeClose handler cancels.</summary>
        public void Close()
        {
            if (App.OnDocumentBeforeClose(this)) return;
            Documents docs = App.Documents;
            docs.List.Remove(this);
            if (docs.Active == this)
            {
                docs.Active = docs.List.LastOrDefault();
                App.OnDocumentChange();
            }
        }
    }

    public enum WdStatistic
    {
        wdStatisticPages = 2
    }
}
