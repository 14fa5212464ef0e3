// Stand-in for the viewer's note annotations: kept in memory per page, exported to and imported from FDF files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EvvaVan;

namespace AxEvvaVan
{
    internal class Annot : PDFAnnot
    {
        private readonly AxFoxitReaderSDK viewer;
        internal int Page;
        internal float Left, Top, Right, Bottom;
        internal string Contents = string.Empty;
        internal DateTime Created = DateTime.Now;
        internal DateTime Modified = DateTime.Now;
        internal string AuthorText = string.Empty;

        internal Annot(AxFoxitReaderSDK viewer, int page, string subject, float x0, float y0, float x1, float y1)
        {
            this.viewer = viewer;
            Page = page;
            Subject = subject;
            Left = Math.Min(x0, x1);
            Right = Math.Max(x0, x1);
            Bottom = Math.Min(y0, y1);
            Top = Math.Max(y0, y1);
        }

        public string Subject { get; private set; }

        public string Author
        {
            get { return AuthorText; }
            set
            {
                AuthorText = value ?? string.Empty;
                viewer.Changed();
            }
        }

        public string GetContents()
        {
            return Contents;
        }

        public int GetRect(ref float pLeft, ref float pTop, ref float pRight, ref float pBottom)
        {
            pLeft = Left;
            pTop = Top;
            pRight = Right;
            pBottom = Bottom;
            return 0;
        }

        /// <summary>Opening shows a small window to edit the note's text; a changed text changes the document.</summary>
        public int SetPopupOpen(bool Open)
        {
            if (Open)
            {
                Form popup = new Form { Text = Subject, Width = 320, Height = 200, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false };
                TextBox text = new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = Contents, ScrollBars = ScrollBars.Vertical };
                popup.Controls.Add(text);
                // Like the viewer's note pop-ups, it closes when the reader clicks elsewhere.
                popup.Deactivate += (sender, e) => popup.Close();
                viewer.OpenPopup = popup;
                popup.FormClosed += (sender, e) =>
                {
                    if (text.Text != Contents)
                    {
                        Contents = text.Text;
                        Modified = DateTime.Now;
                        viewer.Changed();
                    }
                };
                popup.Show(viewer.FindForm());
            }
            return 0;
        }
    }

    internal class PageAnnots : PDFPageAnnots
    {
        private readonly AxFoxitReaderSDK viewer;
        private readonly int page;

        internal PageAnnots(AxFoxitReaderSDK viewer, int page)
        {
            this.viewer = viewer;
            this.page = page;
        }

        private List<Annot> Items => viewer.Annots.Where(a => a.Page == page).ToList();

        public int GetAnnotsCount()
        {
            return Items.Count;
        }

        public PDFAnnot GetAnnot(int index)
        {
            return Items[index];
        }

        public PDFAnnot AddAnnot(PDFAnnot pAnnotAfter, string subType, float left, float top, float right, float bottom)
        {
            Annot annot = new Annot(viewer, page, subType, left, top, right, bottom);
            int at = viewer.Annots.IndexOf(pAnnotAfter as Annot);
            viewer.Annots.Insert(at < 0 ? viewer.Annots.Count : at + 1, annot);
            viewer.Changed();
            return annot;
        }

        public void RemoveAnnot(PDFAnnot annot)
        {
            if (viewer.Annots.Remove(annot as Annot))
            {
                viewer.Changed();
            }
        }
    }

    /// <summary>
    /// FDF files of text annotations, one object each:
    /// &lt;&lt;/Type/Annot/Subtype/Text/M(D:...)/F 28/Name(Note)/Rect[x0 y0 x1 y1]/CreationDate(D:...)/Subj(...)/T(...)/Contents(...)/Page n&gt;&gt;.
    /// Text that is not plain ASCII is written as UTF-16BE with its byte order mark.
    /// </summary>
    internal static class Fdf
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        internal static void Export(string path, string pdfPath, IList<Annot> annots)
        {
            StringBuilder sb = new StringBuilder("%FDF-1.2\n1 0 obj\n<</FDF<</Annots[");
            sb.Append(string.Join(" ", annots.Select((a, i) => (i + 2) + " 0 R")));
            sb.Append("]/F").Append(Literal(Path.GetFileName(pdfPath ?? string.Empty), true)).Append(">>>>\nendobj\n");
            for (int i = 0; i < annots.Count; i++)
            {
                Annot a = annots[i];
                sb.Append(i + 2).Append(" 0 obj\n<</Type/Annot/Subtype/Text/M(").Append(Date(a.Modified)).Append(")/F 28/Name(Note)/Rect[")
                    .Append(string.Join(" ", new[] { a.Left, a.Bottom, a.Right, a.Top }.Select(v => v.ToString("0.000000", CultureInfo.InvariantCulture))))
                    .Append("]/CreationDate(").Append(Date(a.Created)).Append(")/Subj").Append(Literal(a.Subject, true))
                    .Append("/T").Append(Literal(a.Author, true)).Append("/Contents").Append(Literal(a.Contents, false))
                    .Append("/Page ").Append(a.Page).Append(">>\nendobj\n");
            }
            sb.Append("trailer\n<</Root 1 0 R>>\n%%EOF\n");
            File.WriteAllBytes(path, Latin1.GetBytes(sb.ToString()));
        }

        /// <summary>D:yyyyMMddHHmmss+HH'mm' in local time.</summary>
        private static string Date(DateTime time)
        {
            TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(time);
            return "D:" + time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + (offset < TimeSpan.Zero ? "-" : "+")
                + Math.Abs(offset.Hours).ToString("00") + "'" + Math.Abs(offset.Minutes).ToString("00") + "'";
        }

        /// <summary>
        /// A PDF literal string. With octal, every byte but printable ASCII other than ( ) \ &gt; is
        /// written as \ddd; otherwise ( ) \ CR LF are escaped with a backslash and other bytes stay.
        /// </summary>
        private static string Literal(string text, bool octal)
        {
            text = text ?? string.Empty;
            byte[] bytes = text.All(c => c >= 32 && c < 127) ? Latin1.GetBytes(text) : new byte[] { 0xFE, 0xFF }.Concat(Encoding.BigEndianUnicode.GetBytes(text)).ToArray();
            StringBuilder sb = new StringBuilder("(");
            foreach (byte b in bytes)
            {
                char c = (char)b;
                if (octal)
                {
                    sb.Append(b >= 32 && b < 127 && c != '(' && c != ')' && c != '\\' && c != '>' ? c.ToString() : "\\" + Convert.ToString(b, 8).PadLeft(3, '0'));
                }
                else
                {
                    sb.Append(c == '(' || c == ')' || c == '\\' ? "\\" + c : c == '\r' ? "\\r" : c == '\n' ? "\\n" : c.ToString());
                }
            }
            return sb.Append(')').ToString();
        }

        /// <summary>Reads the text annotations of an FDF file.</summary>
        internal static List<Annot> Import(string path, AxFoxitReaderSDK viewer)
        {
            string fdf = Latin1.GetString(File.ReadAllBytes(path));
            List<Annot> result = new List<Annot>();
            foreach (Match obj in Regex.Matches(fdf, @"\d+\s+\d+\s+obj\s*<<(.*?)>>\s*endobj", RegexOptions.Singleline))
            {
                string body = obj.Groups[1].Value;
                Match rect = Regex.Match(body, @"/Rect\s*\[([^\]]*)\]");
                Match page = Regex.Match(body, @"/Page\s+(\d+)");
                if (!Regex.IsMatch(body, @"/Type\s*/Annot") || !rect.Success)
                {
                    continue;
                }
                float[] r = rect.Groups[1].Value.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Annot annot = new Annot(viewer, page.Success ? int.Parse(page.Groups[1].Value) : 0, Text(body, "Subj") ?? "Note", r[0], r[1], r[2], r[3]);
                annot.Contents = Text(body, "Contents") ?? string.Empty;
                annot.Created = ParseDate(Text(body, "CreationDate")) ?? annot.Created;
                annot.Modified = ParseDate(Text(body, "M")) ?? annot.Modified;
                annot.AuthorText = Text(body, "T") ?? string.Empty;
                result.Add(annot);
            }
            return result;
        }

        private static DateTime? ParseDate(string text)
        {
            DateTime time;
            return text != null && text.Length >= 16 && DateTime.TryParseExact(text.Substring(2, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) ? time : null;
        }

        /// <summary>The literal string after /key, unescaped and decoded; null when there is none.</summary>
        private static string Text(string body, string key)
        {
            Match m = Regex.Match(body, "/" + key + @"\s*\(");
            if (!m.Success)
            {
                return null;
            }
            List<byte> bytes = new List<byte>();
            int depth = 0;
            for (int i = m.Index + m.Length; i < body.Length; i++)
            {
                char c = body[i];
                if (c == '\\' && i + 1 < body.Length)
                {
                    char n = body[++i];
                    int digits = 0;
                    while (digits < 3 && i + digits < body.Length && body[i + digits] >= '0' && body[i + digits] <= '7')
                    {
                        digits++;
                    }
                    if (digits > 0)
                    {
                        bytes.Add((byte)Convert.ToInt32(body.Substring(i, digits), 8));
                        i += digits - 1;
                    }
                    else
                    {
                        bytes.Add((byte)(n == 'n' ? '\n' : n == 'r' ? '\r' : n == 't' ? '\t' : n == 'b' ? '\b' : n == 'f' ? '\f' : n));
                    }
                    continue;
                }
                if (c == ')' && depth-- == 0)
                {
                    break;
                }
                if (c == '(')
                {
                    depth++;
                }
                bytes.Add((byte)c);
            }
            byte[] data = bytes.ToArray();
            return data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF
                ? Encoding.BigEndianUnicode.GetString(data, 2, data.Length - 2)
                : Latin1.GetString(data);
        }
    }
}
