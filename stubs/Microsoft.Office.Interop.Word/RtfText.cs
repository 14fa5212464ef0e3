// Stand-in for the Word object model (Microsoft.Office.Interop.Word): reads pasted RTF into plain text and bookmarks, as Word's paste would.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Unlike Word's paste, which keeps character formatting, pictures and fields, this stub keeps
    /// only plain text and bookmarks: picture groups are dropped, and a field's code group
    /// (fldinst) is skipped, so a pasted field arrives as its result text alone.
    /// </summary>
    internal static class RtfText
    {
        /// <summary>Groups whose text is not document text.</summary>
        static readonly HashSet<string> Skipped = new HashSet<string> { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "listtable", "listoverridetable", "rsidtbl", "generator", "themedata", "latentstyles", "datastore", "xmlnstbl", "fldinst" };

        /// <summary>The text of rtf (\par as \r); each \bkmkstart/\bkmkend pair adds name -> {start, end} to marks.</summary>
        internal static string Read(string rtf, List<KeyValuePair<string, int[]>> marks)
        {
            var text = new StringBuilder();
            var skip = new Stack<bool>();
            bool skipping = false, ignorable = false;
            string capture = null;            // "bkmkstart" or "bkmkend" while reading a bookmark name
            var name = new StringBuilder();
            var starts = new Dictionary<string, int>();
            var bytes = new List<byte>();
            Encoding enc = Encoding.GetEncoding(1252);
            int uc = 1, fallback = 0;

            Action flush = () =>
            {
                if (bytes.Count == 0) return;
                if (!skipping) text.Append(enc.GetString(bytes.ToArray()));
                bytes.Clear();
            };
            Action<char> put = c =>
            {
                if (fallback > 0) { fallback--; return; }
                if (capture != null) name.Append(c);
                else if (!skipping) text.Append(c);
            };

            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{' || c == '}')
                {
                    flush();
                    if (c == '{') { skip.Push(skipping); ignorable = false; continue; }
                    if (capture != null)
                    {
                        string n = name.ToString().Trim();
                        if (capture == "bkmkstart") starts[n] = text.Length;
                        else if (starts.ContainsKey(n)) marks.Add(new KeyValuePair<string, int[]>(n, new[] { starts[n], text.Length }));
                        capture = null;
                        name.Clear();
                    }
                    skipping = skip.Count > 0 ? skip.Pop() : false;
                    continue;
                }
                if (c == '\r' || c == '\n') continue;
                if (c != '\\') { flush(); put(c); continue; }
                if (++i >= rtf.Length) break;
                c = rtf[i];
                if (c == '\'')
                {
                    byte b = Convert.ToByte(rtf.Substring(i + 1, 2), 16);
                    i += 2;
                    if (fallback > 0) fallback--; else bytes.Add(b);
                    continue;
                }
                flush();
                if (!char.IsLetter(c))
                {
                    if (c == '*') ignorable = true;
                    else if (c == '~') put('\u00a0');
                    else if (c == '\r' || c == '\n') put('\r');
                    else if (c == '\\' || c == '{' || c == '}') put(c);
                    continue;
                }
                int at = i;
                while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                string word = rtf.Substring(at, i - at);
                int numAt = i;
                if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i]))) { i++; while (i < rtf.Length && char.IsDigit(rtf[i])) i++; }
                int? arg = i > numAt ? int.Parse(rtf.Substring(numAt, i - numAt)) : null;
                if (i >= rtf.Length || rtf[i] != ' ') i--;
                if (fallback > 0) { fallback--; continue; }
                switch (word)
                {
                    // A section break becomes a plain paragraph mark here, whereas Word pastes a
                    // real section break.
                    case "par": case "sect": put('\r'); break;
                    case "line": put('\v'); break;
                    case "page": put('\f'); break;
                    case "tab": put('\t'); break;
                    case "emdash": put('\u2014'); break;
                    case "endash": put('\u2013'); break;
                    case "lquote": put('\u2018'); break;
                    case "rquote": put('\u2019'); break;
                    case "ldblquote": put('\u201c'); break;
                    case "rdblquote": put('\u201d'); break;
                    case "uc": uc = arg ?? 1; break;
                    case "u":
                        if (arg != null) { put((char)(arg < 0 ? arg + 65536 : arg)); fallback = uc; }
                        break;
                    case "ansicpg":
                        try { enc = Encoding.GetEncoding(arg ?? 1252); } catch (Exception) { }
                        break;
                    case "bkmkstart": case "bkmkend": capture = word; skipping = true; break;
                    default:
                        if (Skipped.Contains(word) || ignorable) skipping = true;
                        break;
                }
                ignorable = false;
            }
            flush();
            return text.ToString();
        }
    }
}
