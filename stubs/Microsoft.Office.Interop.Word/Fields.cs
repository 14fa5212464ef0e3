// Stand-in for the Word object model (Microsoft.Office.Interop.Word): fields, bookmarks, footnotes and paragraphs of an in-memory document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>A field: \u0013 code \u0014 result \u0015 in its story, with Data kept beside it.</summary>
    public class Field
    {
        internal readonly Range Whole;

        internal Field(Range whole) { Whole = whole; }

        internal bool Alive
        {
            get
            {
                var t = Whole.Story.Text;
                return Whole.End - Whole.Start >= 3 && t[Whole.Start] == Story.FieldBegin && t[Whole.End - 1] == Story.FieldEnd;
            }
        }

        /// <summary>Position of the \u0014 between code and result.</summary>
        int Separator
        {
            get
            {
                var t = Whole.Story.Text;
                int depth = 0;
                for (int p = Whole.Start + 1; p < Whole.End - 1; p++)
                {
                    if (t[p] == Story.FieldBegin) depth++;
                    else if (t[p] == Story.FieldEnd) depth--;
                    else if (t[p] == Story.FieldSeparator && depth == 0) return p;
                }
                return Whole.End - 1;
            }
        }

        public Range Code { get { return new Range(Whole.Story, Whole.Start + 1, Separator); } }
        public Range Result { get { return new Range(Whole.Story, Math.Min(Separator + 1, Whole.End - 1), Whole.End - 1); } }
        public string Data { get; set; }

        /// <summary>The type named by the code's first word (ADDIN ...), wdFieldEmpty for others.</summary>
        public WdFieldType Type
        {
            get
            {
                string word = Code.Text.Trim().Split(' ')[0];
                WdFieldType type;
                return Enum.TryParse("wdField" + word, true, out type) && type != WdFieldType.wdFieldEmpty ? type : WdFieldType.wdFieldEmpty;
            }
        }

        /// <summary>The next and previous fields of the story; null past either end.</summary>
        public Field Next { get { return Whole.Story.Fields(0, Whole.Story.Length).FirstOrDefault(f => f.Whole.Start > Whole.Start); } }
        public Field Previous { get { return Whole.Story.Fields(0, Whole.Story.Length).LastOrDefault(f => f.Whole.Start < Whole.Start); } }

        public void Select() { Whole.Select(); }

        /// <summary>Leaves the result as plain text where the field was.</summary>
        public void Unlink()
        {
            Range result = Result;
            string text = Whole.Story.Text.ToString(result.Start, result.End - result.Start);
            Whole.Story.Replace(Whole.Start, Whole.End, text);
        }

        public void Delete() { Whole.Story.Replace(Whole.Start, Whole.End, ""); }
    }

    public enum WdFieldType
    {
        wdFieldEmpty = -1,
        wdFieldAddin = 81
    }

    /// <summary>The fields of a range (those overlapping it), 1-based, in document order.</summary>
    public class Fields : IEnumerable
    {
        readonly Range range;
        internal Fields(Range range) { this.range = range; }

        List<Field> List { get { return range.Story.Fields(range.Start, range.End); } }

        public int Count { get { return List.Count; } }

        [System.Runtime.CompilerServices.IndexerName("Index")]
        public Field this[int Index]
        {
            get
            {
                List<Field> list = List;
                if (Index < 1 || Index > list.Count) throw new COMException("The requested member of the collection does not exist.");
                return list[Index - 1];
            }
        }

        public Field Item(int Index) { return this[Index]; }

        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }

        /// <summary>
        /// Puts a field in place of Range. Text is the code; with a Type other than wdFieldEmpty the
        /// type's keyword (ADDIN) leads the code unless Text already starts with it.
        /// </summary>
        public Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting)
        {
            string code = Text as string ?? "";
            if (Type is WdFieldType && (WdFieldType)Type != WdFieldType.wdFieldEmpty)
            {
                string keyword = Type.ToString().Substring("wdField".Length).ToUpperInvariant();
                if (!code.TrimStart().StartsWith(keyword, StringComparison.OrdinalIgnoreCase)) code = (keyword + " " + code).TrimEnd();
            }
            Story story = Range.Story;
            int s = Range.Start;
            story.Replace(s, Range.End, Story.FieldBegin + code + Story.FieldSeparator + Story.FieldEnd);
            var field = new Field(new Range(story, s, s + code.Length + 3));
            story.FieldList.Add(field);
            Range.SetRange(s, s + code.Length + 3);
            return field;
        }
    }

    public class Bookmark
    {
        internal readonly Range Span;
        internal readonly Bookmarks Owner;
        internal Bookmark(Bookmarks owner, string name, Range span) { Owner = owner; Name = name; Span = span; }

        internal readonly string Name;
        public Range Range { get { return new Range(Span.Story, Span.Start, Span.End); } }
        public void Select() { Span.Select(); }
        public void Delete() { Owner.List.Remove(this); }
    }

    public class Bookmarks
    {
        internal readonly List<Bookmark> List = new List<Bookmark>();

        public bool Exists(string Name) { return List.Exists(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase)); }

        /// <summary>A bookmark by name or 1-based number.</summary>
        public Bookmark Item(ref object Index)
        {
            string name = Index as string;
            Bookmark b = name != null ? List.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase))
                : (Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= List.Count ? List[Convert.ToInt32(Index) - 1] : null);
            if (b == null) throw new COMException("The requested member of the collection does not exist.");
            return b;
        }

        /// <summary>Adds a bookmark, or moves the one of that name.</summary>
        internal void Set(string name, Range span)
        {
            List.RemoveAll(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
            List.Add(new Bookmark(this, name, span));
        }
    }

    /// <summary>
    /// A footnote: its reference mark in the main text and its text in the document's footnote story,
    /// where each note stands as \u0002 text \r in the order of the marks.
    /// </summary>
    public class Footnote
    {
        internal readonly Range Mark, Head;     // Head: the note's \u0002 in the footnote story
        internal Footnote(Range mark, Range head) { Mark = mark; Head = head; }

        internal bool Alive { get { return Mark.End > Mark.Start; } }
        public Range Reference { get { return new Range(Mark.Story, Mark.Start, Mark.End); } }

        /// <summary>The note's text: from after its \u0002 to before the \r ending it.</summary>
        public Range Range { get { return new Range(Head.Story, Head.End, End - 1); } }

        /// <summary>Where the next note starts, or the end of the footnote story.</summary>
        int End
        {
            get
            {
                Footnote next = Mark.Story.Document.FootnoteList.Where(f => f.Head.Start > Head.Start).OrderBy(f => f.Head.Start).FirstOrDefault();
                return next != null ? next.Head.Start : Head.Story.Length;
            }
        }

        public void Delete()
        {
            Mark.Story.Replace(Mark.Start, Mark.End, "");
            Drop();
        }

        /// <summary>Takes the note out of the document with its text.</summary>
        internal void Drop()
        {
            int end = End;
            Mark.Story.Document.FootnoteList.Remove(this);
            Head.Story.Replace(Head.Start, end, "");
        }
    }

    /// <summary>The footnotes whose marks lie in a range (or the whole document), 1-based, in order.</summary>
    public class Footnotes : IEnumerable
    {
        readonly Document doc;
        readonly Range range;
        internal Footnotes(Document doc, Range range) { this.doc = doc; this.range = range; }

        List<Footnote> List
        {
            get
            {
                foreach (Footnote gone in doc.FootnoteList.Where(f => !f.Alive).ToList()) gone.Drop();
                return doc.FootnoteList.Where(f => range == null || (f.Mark.Story == range.Story && f.Mark.Start >= range.Start && f.Mark.End <= range.End))
                    .OrderBy(f => f.Mark.Start).ToList();
            }
        }

        public int Count { get { return List.Count; } }
        public Footnote this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }

        /// <summary>Adds a note whose mark (Reference text, or the auto number \u0002) goes at the end of Range.</summary>
        public Footnote Add(Range Range, ref object Reference, ref object Text)
        {
            string mark = Reference as string;
            if (string.IsNullOrEmpty(mark)) mark = "\u0002";
            string text = Text as string ?? "";
            Story main = Range.Story, notes = doc.Notes;
            int at = Range.End;
            Footnote next = List.FirstOrDefault(f => f.Mark.Start >= at);
            int head = next != null ? next.Head.Start : notes.Length;
            main.Replace(at, at, mark);
            notes.Replace(head, head, "\u0002" + text + "\r");
            var note = new Footnote(new Range(main, at, at + mark.Length), new Range(notes, head, head + 1));
            doc.FootnoteList.Add(note);
            return note;
        }
    }

    public class Paragraph
    {
        internal Paragraph(Range range) { Range = range; }
        public Range Range { get; private set; }
        public string ID { get; set; }
    }

    /// <summary>The paragraphs (each ending in \r) that a range touches.</summary>
    public class Paragraphs : IEnumerable
    {
        readonly Range range;
        internal Paragraphs(Range range) { this.range = range; }

        List<Paragraph> List
        {
            get
            {
                var list = new List<Paragraph>();
                var t = range.Story.Text;
                int s = 0;
                for (int p = 0; p < t.Length; p++)
                {
                    if (t[p] != '\r' && p != t.Length - 1) continue;
                    if (p + 1 > range.Start && s <= Math.Max(range.End - 1, range.Start)) list.Add(new Paragraph(new Range(range.Story, s, p + 1)));
                    s = p + 1;
                }
                return list;
            }
        }

        public int Count { get { return List.Count; } }
        public Paragraph this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }
}
