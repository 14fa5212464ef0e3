/*
 * Turns FDF annotation bytes carried in a Note's AttachInfo into Note objects whose Content is RTF
 * text. GetNoteList passes the first note's AttachInfo to ReplaseContent. ReplaseContent rewrites
 * the text of every /Contents(...) entry into a numbered placeholder "#k#" and decodes the
 * original text into a side list at index k. ParserFDF then cuts out each text annotation
 * dictionary and reads its fields with a regular expression, leaving k in Content. GetNoteList
 * looks up entry k and wraps it with ParseTextToRTF. The static bibliographyId is set by
 * GetNoteList(Guid) and read by ParserFDF, which links the two steps.
 */
using System;
using System.Collections.Generic;

using System.Text;
using Ixririo.EvleVo.Model;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// FDF文件解析器
    /// </summary>
    public class FDFParser
    {
        /// <summary>
        /// Marks the start of a note's text. ReplaseContent scans the raw bytes for it and treats
        /// the byte after '(' as the first content byte.
        /// </summary>
        static byte[] PrefixData = Encoding.ASCII.GetBytes("/Contents(");
        //类型	对象类型:Annot；子类型:Text
        //最近修改时间（LastUpdate）/M(D:20130219203128+08’00’)
        //标志	/F 28
        //Rect[761.5 743.4 780.7 764.9]
        //创建时间（DateCreated）/CreationDate(D:20080531142814+08'00')
        //摘要	/Subj(Note)
        //备注内容	/Contents(XXXXXX)
        //页码	/Page 1
        static byte EndPrefixData = 0x29;
        /// <summary>
        /// Backslash. While ReplaseContent looks for the closing ')' held in EndPrefixData, the
        /// byte after a backslash is skipped, so an escaped ')' does not end the text.
        /// </summary>
        static byte ZYPrefixData = 0x5c;
        /// <summary>
        /// Opening of a text annotation dictionary. ParserFDF cuts a segment from each occurrence
        /// to the next "&gt;&gt;".
        /// </summary>
        static byte[] PrefixNote = Encoding.ASCII.GetBytes("<</Type/Annot/Subtype/Text");

        /// <summary>
        /// Shared between calls. GetNoteList(Guid) sets it and both ParserFDF overloads copy it
        /// into every note. The list overload of GetNoteList does not set it, so its notes carry
        /// the last value set, or Guid.Empty before any set.
        /// </summary>
        static Guid bibliographyId=Guid.Empty;
        /// <summary>
        /// 获取属于某个文献的笔记列表
        /// </summary>
        /// <param name="bibId">文献ID</param>
        /// <returns>笔记列表</returns>
        public static List<Note> GetNoteList(Guid bibId)
        {
            // Must be set before ReplaseContent runs, because ParserFDF reads it while building
            // each note.
            bibliographyId = bibId;
            List<Note> noteList = new List<Note>();
            try
            {
                // RTF header declaring code page 936 and two fonts. The escaped body from
                // ParseTextToRTF goes after it, and suffix ends the paragraph and closes the
                // group.
                string prefix = "{\\rtf1\\ansi\\ansicpg936\\deff0\\deflang1033\\deflangfe2052{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}{\\f1\\fnil\\fcharset134 \\'cb\\'ce\\'cc\\'e5;}}" +
                    "\\viewkind4\\uc1\\pard\\lang2052\\f0\\fs21 ";
                string suffix = "\\f1\\par}";

                List<string> listRealContent;
                NoteBLL noteBLL = new NoteBLL();
                List<Note> allNoteList = noteBLL.GetPDFNotes(bibId);
                // Only the first returned note's AttachInfo is parsed; the other notes in the list
                // are not read. An empty list or a null AttachInfo gives an empty result.
                if (allNoteList.Count > 0 && allNoteList[0].AttachInfo != null)
                {
                    // Every note parsed here gets the first note's NoteId. listRealContent
                    // receives the decoded text of each non-empty /Contents entry in file order.
                    noteList = ReplaseContent(allNoteList[0].AttachInfo, out listRealContent,allNoteList[0].NoteId);
                    foreach (Note n in noteList)
                    {
                        // Content comes back from ParserFDF as the placeholder index: "#2#" is
                        // stripped to "2" and selects the third decoded text. A non-numeric value
                        // or an index past the list throws, and the catch then returns the notes
                        // with only the contents converted so far.
                        n.Content = prefix + ParseTextToRTF(listRealContent[int.Parse(n.Content)]) + suffix;
                    }
                    
                }
            }
            catch
            { 
                
            }
            // Empty when nothing matched, or when an exception came before ReplaseContent
            // returned.
            return noteList;
        }

        /// <summary>
        /// 获取属于某个文献的笔记列表
        /// </summary>
        /// <param name="pdfNoteList">PDF笔记列表</param>
        /// <returns>笔记列表</returns>
        public static List<Note> GetNoteList(List<Note>  pdfNoteList)
        {
            List<Note> noteList = new List<Note>();
            try
            {
                string prefix = "{\\rtf1\\ansi\\ansicpg936\\deff0\\deflang1033\\deflangfe2052{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}{\\f1\\fnil\\fcharset134 \\'cb\\'ce\\'cc\\'e5;}}" +
                    "\\viewkind4\\uc1\\pard\\lang2052\\f0\\fs21 ";
                string suffix = "\\f1\\par}";

                List<string> listRealContent;
                // Same steps as the Guid overload, on a list the caller already holds. A null list
                // throws inside the try and yields an empty result, and bibliographyId keeps its
                // previous value.
                if (pdfNoteList.Count > 0 && pdfNoteList[0].AttachInfo != null)
                {
                    noteList = ReplaseContent(pdfNoteList[0].AttachInfo, out listRealContent, pdfNoteList[0].NoteId);
                    foreach (Note n in noteList)
                    {
                        n.Content = prefix + ParseTextToRTF(listRealContent[int.Parse(n.Content)]) + suffix;
                    }

                }
            }
            catch
            {

            }
            return noteList;
        }

        /// <summary>
        /// 解析文本到RTF格式，帮助FastReport正确解析中文
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ParseTextToRTF(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            // Each CRLF pair becomes a single vertical tab before encoding, so a line break is
            // written as the one escape \'0B.
            if (text.Contains("\r\n"))
                text = text.Replace("\r\n", "\v");
            // GB2312 matches the code page 936 that the RTF header from GetNoteList declares.
            byte[] b = Encoding.GetEncoding("GB2312").GetBytes(text);

          
             string strZero;
                foreach(byte bb in b)
                {
                    // Every byte, ASCII included, is written as \'hh with uppercase hex.
                    // ToString("X") drops a leading zero, so byte 0x0A gives "A" and is padded to
                    // \'0A, while 0xB0 gives \'B0.
                    strZero=bb.ToString("X");
                    if ( strZero.Length<2)
                    {
                        sb.AppendFormat( "\\'0{0}",strZero);
                    }
                    else
                    {
                        sb.AppendFormat("\\'{0}", strZero);
                    }
                }
                
           

            return sb.ToString();
        }

        #region 笔记处理
        /// <summary>
        /// 替换笔记标题
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<Note> ReplaseContent(byte[] data, out List<string> realContentList)
        {
            // Decoded note texts in scan order. Index k matches the placeholder #k# written into
            // data.
            List<string> listRealContent = new List<string>();
            realContentList = new List<string>();
            // Null data returns an empty list and leaves realContentList empty.
            if (data == null)
            {
                return new List<Note>();
            }
            // data is rewritten in place while scanning. Each /Contents text is replaced by its
            // placeholder, and later bytes are shifted so the rest of the file stays intact for
            // ParserFDF. i is moved after each rewrite so the scan resumes past the entry.
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == PrefixData[0])
                {
                    int reasonStart = 0;
                    int reasonEnd = 0;
                    bool isStart = true;
                    for (int j = 1; j < PrefixData.Length; j++)
                    {
                        if (PrefixData[j] != data[i + j])
                        {
                            isStart = false;
                            break;
                        }
                    }
                    if (isStart)
                    {
                        reasonStart = i + PrefixData.Length;
                        // Finds the first ')' that does not follow a backslash. On a backslash,
                        // the j++ here and the loop's own j++ together skip the escaped byte, so
                        // "a\)b)" ends at the second ')'.
                        for (int j = reasonStart; j < data.Length; j++)
                        {
                            if (data[j] == ZYPrefixData)
                            {
                                j++;
                                continue;
                            }
                            else if (data[j] == EndPrefixData)
                            {
                                reasonEnd = j;
                                int reasonContentCount = reasonEnd - reasonStart;
                                // Empty text "()" is left as is and gets neither a placeholder nor
                                // a list entry, so the indexes stay aligned with the placeholders
                                // actually written.
                                if (reasonContentCount == 0)
                                {
                                    break;
                                }
                                byte[] bytes = new byte[reasonContentCount];
                                Array.Copy(data, reasonStart, bytes, 0, reasonContentCount);
                                bytes = ByteDataProcess(bytes);
                                // The placeholder uses the index the decoded text is about to
                                // take, e.g. "#0#" for the first entry. The regex in ParserFDF
                                // reads Contents with [^)]* and other fields with [^>]*, so a
                                // plain index keeps ')' or '>' in note text from cutting a match
                                // short.
                                string replaseStr = string.Format("#{0}#", listRealContent.Count);
                                // An even-length text starting with bytes FE FF is UTF-16 with a
                                // byte order mark. This StreamReader constructor also detects
                                // marks, so FE FF reads as big-endian.
                                if (bytes.Length > 1 && bytes.Length % 2 == 0 && bytes[0] == 0xfe && bytes[1] == 0xff)
                                {
                                    using (MemoryStream ms = new MemoryStream(bytes))
                                    {
                                        using (StreamReader sr = new StreamReader(ms, Encoding.GetEncoding("UTF-16")))
                                        {
                                            listRealContent.Add(sr.ReadToEnd());
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other text is read with byte order mark detection, which
                                    // falls back to UTF-8 when no mark is present.
                                    using (MemoryStream ms = new MemoryStream(bytes))
                                    {
                                        using (StreamReader sr = new StreamReader(ms, true))
                                        {
                                            listRealContent.Add(sr.ReadToEnd());
                                        }
                                    }
                                }
                                // dLenth is how many bytes shorter the entry gets. i is set to
                                // where ')' will sit after the shift, so the placeholder starts at
                                // i minus its length, which equals reasonStart. Example: text at
                                // 10..14 with ')' at 15 and "#0#" give dLenth 2 and i 13; the
                                // placeholder goes to 10..12 and ')' moves to 13.
                                byte[] replaseBytes = Encoding.ASCII.GetBytes(replaseStr);
                                int dLenth = reasonContentCount - replaseBytes.Length;
                                i = reasonEnd - dLenth;
                                // The placeholder is longer than the text: one byte "a" against
                                // "#0#" gives dLenth -2. The array grows by 50 bytes, every byte
                                // from ')' on moves right by 2, and the placeholder is written at
                                // reasonStart.
                                if (dLenth < 0)
                                {
                                    byte[] newBytes = new byte[data.Length + 50];
                                    Array.Copy(data, newBytes, data.Length);
                                    data = newBytes;
                                    for (int m = data.Length + dLenth - 1; m >= reasonEnd; m--)
                                    {
                                        data[m - dLenth] = data[m];
                                    }
                                    for (int m = i - replaseBytes.Length; m < i; m++)
                                    {
                                        data[m] = replaseBytes[m - (i - replaseBytes.Length)];
                                    }
                                    break;
                                }
                                // Shrinking case: the placeholder is written at reasonStart, then
                                // every byte from ')' on moves left by dLenth.
                                for (int m = i - replaseBytes.Length; m < i; m++)
                                {
                                    data[m] = replaseBytes[m - (i - replaseBytes.Length)];
                                }
                                for (int m = reasonEnd; (m < data.Length) && m - dLenth > 0 && (m - dLenth) < data.Length; m++)
                                {
                                    data[m - dLenth] = data[m];
                                }
                                // Clears the tail left behind by the left shift.
                                for (int m = data.Length - 1 - dLenth; m < data.Length; m++)
                                {
                                    data[m] = 0;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            realContentList = listRealContent;
            // ParserFDF reads the rewritten bytes, so each matched note's Content is its
            // placeholder.
            return ParserFDF(data);
        }

        /// <summary>
        /// Same rewriting as the overload above, but data must be non-null here, and every parsed
        /// note receives noteId.
        /// </summary>
        public static List<Note> ReplaseContent(byte[] data, out List<string> realContentList,Guid noteId)
        {
            List<string> listRealContent = new List<string>();
            
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == PrefixData[0])
                {
                    int reasonStart = 0;
                    int reasonEnd = 0;
                    bool isStart = true;
                    for (int j = 1; j < PrefixData.Length; j++)
                    {
                        if (PrefixData[j] != data[i + j])
                        {
                            isStart = false;
                            break;
                        }
                    }
                    if (isStart)
                    {
                        reasonStart = i + PrefixData.Length;
                        for (int j = reasonStart; j < data.Length; j++)
                        {
                            if (data[j] == ZYPrefixData)
                            {
                                j++;
                                continue;
                            }
                            else if (data[j] == EndPrefixData)
                            {
                                reasonEnd = j;
                                int reasonContentCount = reasonEnd - reasonStart;
                                if (reasonContentCount == 0)
                                {
                                    break;
                                }
                                byte[] bytes = new byte[reasonContentCount];
                                Array.Copy(data, reasonStart, bytes, 0, reasonContentCount);
                                bytes = ByteDataProcess(bytes);
                                string replaseStr = string.Format("#{0}#", listRealContent.Count);
                                if (bytes.Length > 1 && bytes.Length % 2 == 0 && bytes[0] == 0xfe && bytes[1] == 0xff)
                                {
                                    using (MemoryStream ms = new MemoryStream(bytes))
                                    {
                                        using (StreamReader sr = new StreamReader(ms, Encoding.GetEncoding("UTF-16")))
                                        {
                                            listRealContent.Add(sr.ReadToEnd());
                                        }
                                    }
                                }
                                else
                                {
                                    using (MemoryStream ms = new MemoryStream(bytes))
                                    {
                                        using (StreamReader sr = new StreamReader(ms, true))
                                        {
                                            listRealContent.Add(sr.ReadToEnd());
                                        }
                                    }
                                }
                                byte[] replaseBytes = Encoding.ASCII.GetBytes(replaseStr);
                                int dLenth = reasonContentCount - replaseBytes.Length;
                                i = reasonEnd - dLenth;
                                if (dLenth < 0)
                                {
                                    byte[] newBytes = new byte[data.Length + 50];
                                    Array.Copy(data, newBytes, data.Length);
                                    data = newBytes;
                                    for (int m = data.Length + dLenth - 1; m >= reasonEnd; m--)
                                    {
                                        data[m - dLenth] = data[m];
                                    }
                                    for (int m = i - replaseBytes.Length; m < i; m++)
                                    {
                                        data[m] = replaseBytes[m - (i - replaseBytes.Length)];
                                    }
                                    break;
                                }
                                for (int m = i - replaseBytes.Length; m < i; m++)
                                {
                                    data[m] = replaseBytes[m - (i - replaseBytes.Length)];
                                }
                                for (int m = reasonEnd; (m < data.Length) && m - dLenth > 0 && (m - dLenth) < data.Length; m++)
                                {
                                    data[m - dLenth] = data[m];
                                }
                                for (int m = data.Length - 1 - dLenth; m < data.Length; m++)
                                {
                                    data[m] = 0;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            realContentList = listRealContent;
            return ParserFDF(data,noteId);
        }
        /// <summary>
        /// 处理字节数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] ByteDataProcess(byte[] data)
        {
            // Resolves backslash escapes in raw note text. \n, \r, \t and \b become control bytes.
            // A backslash before any other byte that is no octal digit yields that byte, so "\("
            // gives '(' and "\\" gives '\'.
            List<byte> listData = new List<byte>();
            for (int i = 0; i < data.Length; i++)
            {
                //判断是不是有实际内容
                if (i + 1 < data.Length)
                {
                    // A backslash is treated as an escape only when a byte follows it; a backslash
                    // as the last byte is copied unchanged.
                    if (data[i] == (byte)'\\')
                    {
                        switch (data[i + 1])
                        {
                            case (byte)'n'://换行
                                listData.Add(0x0a);
                                i++;
                                continue;
                            case (byte)'r':
                                listData.Add(0x0d);
                                i++;
                                continue;
                            case (byte)'t':
                                listData.Add(0x09);
                                i++;
                                continue;
                            case (byte)'b':
                                listData.Add(0x08);
                                i++;
                                continue;
                            default:
                                // One to three octal digits after the backslash give one byte,
                                // as in PDF strings. Example: "\101" gives 0x41 and "\000" a
                                // zero byte.
                                if (data[i + 1] >= (byte)'0' && data[i + 1] <= (byte)'7')
                                {
                                    int count = 0;
                                    StringBuilder sbNumber = new StringBuilder();
                                    count = i + 1;
                                    while (count < data.Length && count <= i + 3)
                                    {
                                        if (data[count] < (byte)'0' || data[count] > (byte)'7')
                                        {
                                            break;
                                        }
                                        sbNumber.Append((char)data[count]);
                                        count++;
                                    }
                                    if (sbNumber.Length > 0)
                                    {
                                        listData.Add((byte)Convert.ToInt32(sbNumber.ToString(), 8));
                                        // i is left on the last digit so the loop's i++ continues
                                        // after it. For "\1234", "\123" gives byte 0x53 and '4' is
                                        // copied next.
                                        i = count - 1;
                                    }
                                    continue;
                                }
                                listData.Add(data[i + 1]);
                                i++;
                                continue;
                        }
                    }
                    else if (data[i] == (byte)'\\' && data[i + 1] == (byte)'\\')
                    {
                        listData.Add((byte)'\\');
                        i++;
                        continue;
                    }
                }
                listData.Add(data[i]);
            }
            return listData.ToArray();
        }
        /// <summary>
        /// 解析笔记
        /// </summary>
        /// <returns></returns>
        static List<Note> ParserFDF(byte[] fdfBytes)
        {
            List<Note> noteList = new List<Note>();

            int fdfBytesCount = fdfBytes.Length;
            List<string> listNoteInfo = new List<string>();
            //首先进行片段查询
            for (int i = 0; i < fdfBytesCount; i++)
            {
                // Each pass finds the next annotation start at or after i and cuts up to the first
                // ">>" after it, then resumes after that ">>". When no start is left, the scan
                // stops. A start with no ">>" after it adds no segment.
                int start = FindPrefix(PrefixNote, fdfBytes, i);
                if (start == -1)
                {
                    break;
                }
                for (int n = start; n < fdfBytesCount; n++)
                {
                    if (fdfBytes[n] == 0x3e && fdfBytes[n + 1] == 0x3e)
                    {
                        // Backslashes are dropped from the segment text before matching. The
                        // contents are placeholders by now, so note text is not changed by this.
                        listNoteInfo.Add(Encoding.ASCII.GetString(fdfBytes, start, n - start + 2).Replace("\\", ""));
                        i = n + 2;
                        break;
                    }
                }
            }
            // Matches only when the fields appear in this order: /M, /F 28, /Rect, /CreationDate,
            // /Subj(Note), /Contents, /Page. An annotation with other flags, another subject or
            // another order produces no note. Groups capture the date text before '+', the Rect
            // numbers, the placeholder and the page number, and case is ignored.
            string PARRERN_FDF_ITEM = @"<<[^>]*/Type/Annot[^>]*/Subtype/Text[^>]*/M\(D:(?<update>[^>]*)\+[^>]*\)[^>]*/F 28[^>]*/Rect\[(?<Pos>[^>]*)\][^>]*/CreationDate\(D:(?<date>[^>]*)\+[^>]*\)[^>]*/Subj\(Note\)[^>]*/Contents\((?<content>[^)]*)\)[^>]*/Page\s(?<pageIndex>\d*)[^>]*>>";
            Regex itemRegex = new Regex(PARRERN_FDF_ITEM, RegexOptions.IgnoreCase);
            
            
            //获得内容信息
            foreach (string sNode in listNoteInfo)
            {
                MatchCollection mallNode = itemRegex.Matches(sNode);//所有的匹配结果
                Note note = null;
                foreach (Match rNode in mallNode)
                {
                    note = new Note();
                    // Each note gets a new id here; the overload below uses the caller's id
                    // instead.
                    note.NoteId = Guid.NewGuid();
                    note.BibliographyId = bibliographyId;
                    // "#k#" becomes "k", which GetNoteList uses as an index into the decoded
                    // texts.
                    note.Content = rNode.Groups["content"].Value.Replace("#","");
                    note.DateCreated = DateParser(rNode.Groups["date"].Value);
                    note.LastUpdate = DateParser(rNode.Groups["update"].Value);
                    int pageindex = 0;
                    // The page stays 0 when the number is missing, since \d* can match nothing.
                    int.TryParse(rNode.Groups["pageIndex"].Value, out pageindex);
                    note.PageIndex = pageindex;//新增笔记时添加页码,以后笔记跳转都将以此为准
                    //拆解XY坐标
                    string[] pos = rNode.Groups["Pos"].Value.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                    float x, y;
                    float.TryParse(pos[0], out x);
                    float.TryParse(pos[1], out y);
                    note.CoordX = (int)x;
                    note.CoordY = (int)y;
                    note.IsPDFNote = true;
                    noteList.Add(note);
                }
            }
            return noteList;
        }

        /// <summary>
        /// Same parsing as the overload above, except that every note's NoteId is noteId.
        /// </summary>
        static List<Note> ParserFDF(byte[] fdfBytes,Guid noteId)
        {
            List<Note> noteList = new List<Note>();

            int fdfBytesCount = fdfBytes.Length;
            List<string> listNoteInfo = new List<string>();
            //首先进行片段查询
            for (int i = 0; i < fdfBytesCount; i++)
            {
                int start = FindPrefix(PrefixNote, fdfBytes, i);
                if (start == -1)
                {
                    break;
                }
                for (int n = start; n < fdfBytesCount; n++)
                {
                    if (fdfBytes[n] == 0x3e && fdfBytes[n + 1] == 0x3e)
                    {
                        listNoteInfo.Add(Encoding.ASCII.GetString(fdfBytes, start, n - start + 2).Replace("\\", ""));
                        i = n + 2;
                        break;
                    }
                }
            }
            string PARRERN_FDF_ITEM = @"<<[^>]*/Type/Annot[^>]*/Subtype/Text[^>]*/M\(D:(?<update>[^>]*)\+[^>]*\)[^>]*/F 28[^>]*/Rect\[(?<Pos>[^>]*)\][^>]*/CreationDate\(D:(?<date>[^>]*)\+[^>]*\)[^>]*/Subj\(Note\)[^>]*/Contents\((?<content>[^)]*)\)[^>]*/Page\s(?<pageIndex>\d*)[^>]*>>";
            Regex itemRegex = new Regex(PARRERN_FDF_ITEM, RegexOptions.IgnoreCase);


            //获得内容信息
            foreach (string sNode in listNoteInfo)
            {
                MatchCollection mallNode = itemRegex.Matches(sNode);//所有的匹配结果
                Note note = null;
                foreach (Match rNode in mallNode)
                {
                    note = new Note();
                    note.NoteId = noteId;
                    note.BibliographyId = bibliographyId;
                    note.Content = rNode.Groups["content"].Value.Replace("#", "");
                    note.DateCreated = DateParser(rNode.Groups["date"].Value);
                    note.LastUpdate = DateParser(rNode.Groups["update"].Value);
                    int pageindex = 0;
                    int.TryParse(rNode.Groups["pageIndex"].Value, out pageindex);
                    note.PageIndex = pageindex;//新增笔记时添加页码,以后笔记跳转都将以此为准
                    //拆解XY坐标
                    string[] pos = rNode.Groups["Pos"].Value.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                    float x, y;
                    float.TryParse(pos[0], out x);
                    float.TryParse(pos[1], out y);
                    note.CoordX = (int)x;
                    note.CoordY = (int)y;
                    note.IsPDFNote = true;
                    noteList.Add(note);
                }
            }
            return noteList;
        }

        /// <summary>
        /// 查找前缀
        /// </summary>
        /// <param name="prefixBytes"></param>
        /// <param name="dataBytes"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        public static int FindPrefix(byte[] prefixBytes, byte[] dataBytes, int startIndex)
        {
            int prefixStart = -1;
            // Returns the index of the first byte-for-byte match at or after startIndex, or -1
            // when there is none.
            for (int i = startIndex; i < dataBytes.Length; i++)
            {
                if (dataBytes[i] == prefixBytes[0])
                {
                    bool isPrefix = true;
                    for (int j = 1; j < prefixBytes.Length; j++)
                    {
                        if (prefixBytes[j] != dataBytes[i + j])
                        {
                            isPrefix = false;
                            break;
                        }
                    }
                    if (isPrefix)
                    {
                        prefixStart = i;
                        break;
                    }
                }
            }
            return prefixStart;
        }

        /// <summary>
        /// Reads the first 14 characters as year (4 digits), then month, day, hour, minute and
        /// second (2 each); anything after them is ignored. Text under 14 characters throws from
        /// Substring. A part that fails to parse becomes 0, which DateTime rejects for year, month
        /// or day.
        /// </summary>
        public static DateTime DateParser(string dateText)
        {
            int year;
            int.TryParse(dateText.Substring(0, 4), out year);
            int month;
            int.TryParse(dateText.Substring(4, 2), out month);
            int day;
            int.TryParse(dateText.Substring(6, 2), out day);

            int hour;
            int.TryParse(dateText.Substring(8, 2), out hour);
            int minute;
            int.TryParse(dateText.Substring(10, 2), out minute);
            int second;
            int.TryParse(dateText.Substring(12, 2), out second);

            return new DateTime(year, month, day, hour, minute, second);
        }
        #endregion
    }
}
