// Stand-in for the Word object model (Microsoft.Office.Interop.Word): ranges over a story's text, the selection, Find and going to pages, lines and fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal readonly Story Story;
        int start, end;

        internal Range(Story story, int start, int end)
        {
            Story = story;
            SetRange(start, end);
            story.Track(this);
        }

        public int Start { get { return start; } set { SetRange(value, Math.Max(value, end)); } }
        public int End { get { return end; } set { SetRange(Math.Min(start, value), value); } }
        /// <summary>The text as shown (field results, no codes); setting it replaces the range, which then spans the new text.</summary>
        public string Text
        {
            get { return Story.Visible(start, end, null); }
            set
            {
                int s = start;
                Story.Replace(start, end, value ?? "");
                SetRange(s, s + (value ?? "").Length);
            }
        }

        public Fields Fields { get { return new Fields(this); } }
        public Footnotes Footnotes { get { return new Footnotes(Story.Document, this); } }
        public Paragraphs Paragraphs { get { return new Paragraphs(this); } }
        public Font Font { get; } = new Font();
        public Find Find { get { return new Find(this); } }

        public void SetRange(int Start, int End)
        {
            start = Math.Max(0, Math.Min(Start, Story.Length));
            end = Math.Max(start, Math.Min(End, Story.Length));
        }

        /// <summary>
        /// Follows an edit that put n characters in place of [s, e): text inserted at or before the
        /// start pushes the range on, a range spanning the edit spans the new text, and a range whose
        /// text was all removed is left empty.
        /// </summary>
        internal void Shift(int s, int e, int n)
        {
            int delta = n - (e - s), ns, ne;
            if (s == e)
            {
                ns = start >= s ? start + n : start;
                ne = end > s ? end + n : end;
            }
            else
            {
                ns = start >= e ? start + delta : (start > s ? s + n : start);
                ne = end >= e ? end + delta : (end > s ? s : end);
            }
            start = ns;
            end = Math.Max(ns, ne);
        }

        public void Select()
        {
            Story.Document.ActiveWindow.Selection.Place(Story, start, end);
        }

        /// <summary>Adds a paragraph mark after the range, which then takes it in.</summary>
        public void InsertParagraphAfter()
        {
            int s = start, e = end;
            Story.Replace(e, e, "\r");
            SetRange(s, e + 1);
        }

        /// <summary>Deletes the range, or Count characters after it when it is collapsed; returns how many units went.</summary>
        public int Delete(ref object Unit, ref object Count)
        {
            if (end > start)
            {
                Story.Replace(start, end, "");
                return 1;
            }
            int n = Math.Min(Count is IConvertible ? Convert.ToInt32(Count) : 1, Story.Length - start);
            Story.Replace(start, start + n, "");
            return n;
        }

        /// <summary>Puts the clipboard's rich text (or plain text) in place of the range; RTF bookmarks become document bookmarks.</summary>
        public void Paste()
        {
            System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
            string rtf = data == null ? null : data.GetData(System.Windows.Forms.DataFormats.Rtf) as string;
            var marks = new List<KeyValuePair<string, int[]>>();
            string text = rtf != null ? RtfText.Read(rtf, marks) : System.Windows.Forms.Clipboard.GetText();
            int s = start;
            Story.Replace(start, end, text);
            SetRange(s, s + text.Length);
            foreach (var m in marks) Story.Document.Bookmarks.Set(m.Key, new Range(Story, s + m.Value[0], s + m.Value[1]));
        }

        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            return Navigate.GoTo(Story, start, What, Which, Count, Name);
        }
    }

    /// <summary>Formatting asked of a range; the stand-in keeps the values but no character formatting.</summary>
    public class Font
    {
        public int Superscript { get; set; }
        public float Size { get; set; }
    }

    /// <summary>Finds Text in the range's shown text; when found the range becomes the match.</summary>
    public class Find
    {
        readonly Range range;
        internal Find(Range range) { this.range = range; }

        public string Text { get; set; }
        public bool MatchCase { get; set; }
        public bool Found { get; private set; }

        public bool Execute()
        {
            var map = new List<int>();
            string shown = range.Story.Visible(range.Start, range.End, map);
            int i = string.IsNullOrEmpty(Text) ? -1 : shown.IndexOf(Text, MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            Found = i >= 0;
            if (Found) range.SetRange(map[i], map[i + Text.Length - 1] + 1);
            return Found;
        }
    }

    /// <summary>The insertion point or selected span of a document window.</summary>
    public class Selection
    {
        Range r;

        internal Selection(Document doc) { r = new Range(doc.Main, 0, 0); }

        internal Story Story { get { return r.Story; } }

        internal void Place(Story story, int start, int end)
        {
            r = story == r.Story ? r : new Range(story, 0, 0);
            r.SetRange(start, end);
        }

        public int Start { get { return r.Start; } set { r.Start = value; } }
        public int End { get { return r.End; } set { r.End = value; } }
        public Range Range { get { return new Range(r.Story, r.Start, r.End); } }
        public Fields Fields { get { return r.Fields; } }

        /// <summary>Information[type], as callers write it for Word's indexed property.</summary>
        public Information Information { get { return new Information(this); } }

        /// <summary>Pages end at page breaks (\f), lines at \r or \v.</summary>
        public dynamic this[WdInformation Type]
        {
            get
            {
                Story s = r.Story;
                switch (Type)
                {
                    case WdInformation.wdInFootnoteEndnotePane: return s.IsNotes;
                    case WdInformation.wdFirstCharacterLineNumber:
                        List<int> lines = s.UnitStarts(false);
                        int page = s.UnitStarts(true)[s.UnitOf(true, r.Start) - 1];
                        return s.UnitOf(false, r.Start) - lines.Count(p => p <= page) + 1;
                    case WdInformation.wdFirstCharacterColumnNumber:
                        return r.Start - s.UnitStarts(false)[s.UnitOf(false, r.Start) - 1] + 1;
                    default: return s.UnitOf(true, r.End);
                }
            }
        }

        public Range GoTo(ref object What, ref object Which, ref object Count, ref object Name)
        {
            Range to = Navigate.GoTo(r.Story, r.Start, What, Which, Count, Name);
            r.SetRange(to.Start, to.End);
            return to;
        }

        public Range GoToNext(WdGoToItem What)
        {
            object what = What, which = WdGoToDirection.wdGoToNext, none = System.Reflection.Missing.Value;
            return GoTo(ref what, ref which, ref none, ref none);
        }

        public int MoveLeft(ref object Unit, ref object Count, ref object Extend) { return Move(Unit, Count, Extend, -1); }
        public int MoveRight(ref object Unit, ref object Count, ref object Extend) { return Move(Unit, Count, Extend, 1); }

        /// <summary>Moves (or with wdExtend widens) the selection by characters or words.</summary>
        int Move(object unit, object count, object extend, int dir)
        {
            bool words = unit is IConvertible && Convert.ToInt32(unit) == (int)WdUnits.wdWord;
            int n = count is IConvertible ? Convert.ToInt32(count) : 1;
            bool widen = extend is IConvertible && Convert.ToInt32(extend) == (int)WdMovementType.wdExtend;
            var t = r.Story.Text;
            int p = dir < 0 ? r.Start : r.End, moved = 0;
            for (; moved < n && (dir < 0 ? p > 0 : p < t.Length); moved++)
            {
                if (!words) { p += dir; continue; }
                if (dir < 0)
                {
                    while (p > 0 && t[p - 1] == ' ') p--;
                    if (p > 0 && char.IsLetterOrDigit(t[p - 1])) while (p > 0 && char.IsLetterOrDigit(t[p - 1])) p--;
                    else if (p > 0) p--;
                }
                else
                {
                    if (char.IsLetterOrDigit(t[p])) while (p < t.Length && char.IsLetterOrDigit(t[p])) p++;
                    else p++;
                    while (p < t.Length && t[p] == ' ') p++;
                }
            }
            if (!widen) r.SetRange(p, p);
            else if (dir < 0) r.Start = p;
            else r.End = p;
            return moved;
        }
    }

    public class Information
    {
        readonly Selection selection;
        internal Information(Selection selection) { this.selection = selection; }
        public dynamic this[WdInformation Type] { get { return selection[Type]; } }
    }

    /// <summary>GoTo of ranges, the selection and documents over a story.</summary>
    internal static class Navigate
    {
        internal static Range GoTo(Story story, int pos, object What, object Which, object Count, object Name)
        {
            var what = (WdGoToItem)Convert.ToInt32(What);
            var which = Which is IConvertible ? (WdGoToDirection)Convert.ToInt32(Which) : WdGoToDirection.wdGoToNext;
            int count = Count is IConvertible ? Convert.ToInt32(Count) : 1;
            string name = Name as string;
            if (what == WdGoToItem.wdGoToField)
            {
                // A name picks fields whose code starts with it ("ADDIN", or a whole code).
                List<Field> fields = story.Fields(0, story.Length)
                    .Where(f => name == null || f.Code.Text.Trim().StartsWith(name.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
                Field hit;
                switch (which)
                {
                    case WdGoToDirection.wdGoToFirst: hit = fields.FirstOrDefault(); break;
                    case WdGoToDirection.wdGoToLast: hit = fields.LastOrDefault(); break;
                    case WdGoToDirection.wdGoToPrevious: hit = fields.Where(f => f.Whole.Start < pos).Reverse().Skip(count - 1).FirstOrDefault(); break;
                    default: hit = fields.Where(f => f.Whole.Start > pos).Skip(count - 1).FirstOrDefault(); break;
                }
                return hit != null ? new Range(story, hit.Whole.Start, hit.Whole.End) : new Range(story, pos, pos);
            }
            // Pages and lines; a number given as Name is the page or line to go to.
            List<int> starts = story.UnitStarts(what == WdGoToItem.wdGoToPage);
            int current = story.UnitOf(what == WdGoToItem.wdGoToPage, pos), target, number;
            if (name != null && int.TryParse(name, out number)) target = number;
            else if (which == WdGoToDirection.wdGoToFirst) target = count;
            else if (which == WdGoToDirection.wdGoToLast) target = starts.Count;
            else if (which == WdGoToDirection.wdGoToPrevious) target = current - count;
            else target = current + count;
            target = Math.Max(1, Math.Min(target, starts.Count));
            return new Range(story, starts[target - 1], starts[target - 1]);
        }
    }

    public enum WdGoToItem
    {
        wdGoToPage = 1,
        wdGoToLine = 3,
        wdGoToField = 7
    }

    public enum WdGoToDirection
    {
        wdGoToFirst = 1,
        wdGoToAbsolute = 1,
        wdGoToLast = -1,
        wdGoToNext = 2,
        wdGoToRelative = 2,
        wdGoToPrevious = 3
    }

    public enum WdUnits
    {
        wdCharacter = 1,
        wdWord = 2
    }

    public enum WdMovementType
    {
        wdMove = 0,
        wdExtend = 1
    }

    public enum WdInformation
    {
        wdActiveEndAdjustedPageNumber = 1,
        wdActiveEndPageNumber = 3,
        wdFirstCharacterColumnNumber = 9,
        wdFirstCharacterLineNumber = 10,
        wdInFootnoteEndnotePane = 25
    }
}
