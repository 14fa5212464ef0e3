/*
 * Collects string helpers: full-width to half-width conversion, removal of whitespace next to
 * punctuation, MD5 and SHA-1 digests as Base64, detection of Chinese ideographs, removal of
 * characters by code range or punctuation, Levenshtein similarity, XML node lookup, length
 * counting and cutting where characters above 255 weigh two, and cutting text to a pixel width for
 * a WinForms control. The static constructor loads a character map from the embedded sbctodbc
 * resource, which SBCToDBC applies through SBCToDBCOther after its fixed mapping.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing;

namespace Ixririo.EvleVo.Tool
{
    
    /// <summary>
    /// 类名：StringTool 
    /// 功能：
    ///      1、操作字符串类
    /// </summary>
    public class StringTool
    {
        #region 全角/半角 判断处理

        private static Hashtable SBCToDBCtable;

        /// <summary>
        /// Reads the resource as UTF-8 text line by line; a line of exactly two characters maps its
        /// first character to its second, the earliest line wins when a first character repeats,
        /// and other lines are ignored.
        /// </summary>
        static StringTool()
        {
            SBCToDBCtable = new Hashtable();
            var encode = Encoding.UTF8;
            using (
                var sr =
                    new StreamReader(new MemoryStream(Resource1.sbctodbc, false), encode))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    line.Trim();
                    if (!string.IsNullOrEmpty(line) && (line.Length == 2))
                    {
                        if (!SBCToDBCtable.ContainsKey(line[0]))
                        {
                            SBCToDBCtable.Add(line[0], line[1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for U+FF01 to U+FF5E (full-width forms of ASCII '!' to '~'), for every code from
        /// 12288 (U+3000) upward, which also covers ideographs such as '中', and for '。' and '、';
        /// 'Ａ' (65313) is true, 'A' (65) is false.
        /// </summary>
        public static bool IsSBC(char c)
        {
            var code = (int)c;
            return ((code >= 65281 && code <= 65374) || (code >= 12288) || (c == '。') || (c == '、'));
        }

        /// <summary>
        /// Removes whitespace that touches a symbol, separator, punctuation or control character,
        /// rebuilding the string in passes. Because a space is itself a separator, runs of spaces
        /// shrink: in "a  b" the first space goes and the second stays, giving "a b", while "a , b"
        /// becomes "a,b".
        /// </summary>
        public static void TrimEmptyByIsSymbol(ref string str)
        {
            var result = new StringBuilder(str);
            string resultStr = result.ToString();
            bool isTrim = true;
            while (isTrim)
            {
                // isTrim is set when a character is dropped and cleared when a non-whitespace
                // character is kept, so another pass runs only if a drop happened after the last
                // kept non-whitespace character.
                isTrim = false;
                resultStr = result.ToString();
                result = new StringBuilder();
                for (int i = 0; i < resultStr.Length; i++)
                {
                    char tc = resultStr[i];
                    if (char.IsWhiteSpace(tc) || (tc == ' '))
                    {
                        if (i + 1 < resultStr.Length)
                        {
                            if (char.IsSymbol(resultStr[i + 1]) || char.IsSeparator(resultStr[i + 1]) ||
                                char.IsPunctuation(resultStr[i + 1]) || char.IsControl(resultStr[i + 1]))
                            {
                                isTrim = true;
                                continue;
                            }
                        }
                        // The previous-character check is skipped once whitespace has been dropped
                        // since the last non-whitespace character, which is what keeps one space
                        // of a run.
                        if (!isTrim && (i - 1 > -1))
                        {
                            if (char.IsSymbol(resultStr[i - 1]) || char.IsSeparator(resultStr[i - 1]) ||
                                char.IsPunctuation(resultStr[i - 1]) || char.IsControl(resultStr[i - 1]))
                            {
                                isTrim = true;
                                continue;
                            }
                        }
                        result.Append(tc);
                    }
                    else
                    {
                        result.Append(tc);
                        isTrim = false;
                    }
                }
            }
            str = result.ToString();
        }

        /// <summary>
        /// 将字符中的特殊SBC转换为DBC
        /// </summary>
        /// <param name="str"></param>
        public static unsafe void SBCToDBCOther(ref string str)
        {
            // Copies the string first so writing through the fixed pointer changes only this new
            // instance, not the caller's original string or an interned literal.
            str = new string(str.ToCharArray());
            fixed (char* pStr = str)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (SBCToDBCtable.ContainsKey(pStr[i]))
                    {
                        pStr[i] = (char)SBCToDBCtable[pStr[i]];
                    }
                }
            }
        }

        public static unsafe void SBCToDBC(ref string str)
        {
            str = new string(str.ToCharArray());
            fixed (char* pStr = str)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    // Full-width ASCII forms move down by 65248: 'Ａ' 65313 becomes 'A' 65, '！'
                    // 65281 becomes '!' 33.
                    if ((pStr[i] >= 65281) && (pStr[i] <= 65374))
                    {
                        *((ushort*)(pStr + i)) = (ushort)(pStr[i] - 65248);
                    }
                    else if (pStr[i] == 12288)
                    {
                        pStr[i] = ' ';
                    }
                    else if (pStr[i] == 12290)
                    {
                        pStr[i] = '.';
                    }
                    else if (pStr[i] == 12289)
                    {
                        pStr[i] = ',';
                    }
                }
            }
            SBCToDBCOther(ref str);
        }

        #endregion

        #region MD5加密算法
		
		/// <summary>
		/// MD5效验资源文件
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
        public static string ConverMD5(string input)
        {
            // Null or empty input gives an empty string; otherwise the 16-byte digest becomes 24
            // Base64 characters. Encoding.Default follows the platform's default code page, so
            // non-ASCII input can hash differently between machines.
            if (!string.IsNullOrEmpty(input))
            {
                
                MD5 md5Hash = MD5.Create();
                
                //计算MD5哈希值
                byte[] data = md5Hash.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
                return System.Convert.ToBase64String(data);
            }
            return "";
        }

        public static string ConverSHA1(string input)
        {
            // Works like ConverMD5 but with SHA-1, whose 20-byte digest becomes 28 Base64
            // characters.
            if (!string.IsNullOrEmpty(input))
            {
                //庞大的SHA1算法
                SHA1 sha1 = new SHA1CryptoServiceProvider();

                //计算sha1哈希值
                byte[] data = sha1.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
                return System.Convert.ToBase64String(data);
            }

            return "";
        }
        #endregion
		
		#region 字符串语言判断
        public static LanguageSystemEnum GetLanguage(string str)
        {
            // The class [一-龥] spans U+4E00 to U+9FA5, the common CJK unified ideographs; one such
            // character anywhere makes the text CTSystem, so "abc中" counts as Chinese.
            var m = System.Text.RegularExpressions.Regex.Match(str, @"[一-龥]+");
            if (m.Success)
            {
                //中文
                return LanguageSystemEnum.CTSystem;
            }
            else
            {
                //非中文
                return LanguageSystemEnum.NonCTStstem;
            }
        }
		#endregion
		
		#region  字符串处理
		#region 去除关键字并保留关键字 前后两数为字节范围
        public static unsafe string TrimChars(string souces, int start, int end)
        {
            // The unmanaged buffer holds one 2-byte slot per source character, enough when nothing
            // is removed; kept characters are written in order and pArrayIndex counts them.
            var pArry = (char*)System.Runtime.InteropServices.Marshal.AllocHGlobal(souces.Length * 2).ToPointer();

            int pArrayIndex = 0;
            int strIndex = 0;
            int pStrValue;
            fixed (char* pStr = souces)
            {
                for (; strIndex < souces.Length; strIndex++)
                {
                    pStrValue = pStr[strIndex];
                    // Characters whose code lies in the inclusive range start to end are dropped:
                    // TrimChars("a1b2", 48, 57) returns "ab".
                    if (pStrValue < start || pStrValue > end)
                    {
                        *((ushort*)(pArry + pArrayIndex)) = (ushort)pStrValue;
                        pArrayIndex++;
                    }
                }
            }
            var str = System.Runtime.InteropServices.Marshal.PtrToStringUni(new IntPtr(pArry), pArrayIndex);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new IntPtr(pArry));
            return str;
        }
        /// <summary>
        /// Removes ASCII spaces and ideographic spaces (U+3000), drops every char.IsPunctuation
        /// character and lowercases with the current culture: "Hello, World!" gives "helloworld".
        /// Symbols such as '+' or '$' are not punctuation and stay; null or empty input gives an
        /// empty string.
        /// </summary>
        public static string RemovePunctuatorsSpaceAndToLower(string converStr)
        {
            string resultStr = "";

            if (!string.IsNullOrEmpty(converStr))
            {
                //去掉空格
                converStr = converStr.Replace(" ", "").Replace("　", "");

                //转换大写为小写
                char[] chArr = converStr.ToCharArray();

                if (chArr != null && chArr.Length > 0)
                {
                    foreach (char ch in chArr)
                    {
                        //根据标点符号埋小坑
                        if (!char.IsPunctuation(ch))
                            resultStr += ch.ToString();
                    }

                    resultStr = resultStr.ToLower();
                }
            }
            return resultStr;
        }
        #endregion
		#endregion
		
		#region 文本相似度计算
        /// <summary>
        /// Return minimum between 3 integers
        /// </summary>
        /// <param name="v1">The first number</param>
        /// <param name="v2">The second number</param>
        /// <param name="v3">The third number</param>
        /// <returns>The minimum between v1, v2, and v3</returns>
        private static int Min(int v1, int v2, int v3)
        {
            int min = v1;
            if (v2 < min)
                min = v2;
            if (v3 < min)
                min = v3;
            return min;
        }

        /// <summary>
        /// Calculate the Levenshtein distance of two strings 
        /// </summary>
        /// <param name="str1">The first string</param>
        /// <param name="str2">The second string</param>
        /// <returns>the Levenshtein distance of two strings</returns>
        private static int LD(string str1, string str2)
        {
            // LD[i, j] holds the edit distance between the first i characters of str1 and the
            // first j of str2; the first row and column count inserting or deleting everything.
            // "kitten" and "sitting" give 3.
            int m = str1.Length;
            int n = str2.Length;
            int[,] LD = new int[m + 1, n + 1]; //Initialize the matrix with m+1 rows and n + 1 rows 
            int i, j, cost;
            char chI, chJ;

            for (i = 0; i <= m; i++)
            { LD[i, 0] = i; }

            for (j = 0; j <= n; j++)
            { LD[0, j] = j; }

            for (i = 1; i <= m; i++)
            {
                chI = str1[i - 1];

                for (j = 1; j <= n; j++)
                {
                    chJ = str2[j - 1];

                    if (chI == chJ)
                        cost = 0;
                    else
                        cost = 1;

                    LD[i, j] = Min(LD[i - 1, j] + 1, LD[i, j - 1] + 1, LD[i - 1, j - 1] + cost);
                }
            }

            return LD[m, n]; //return the last element, which is the Levenshtein distance
        }

        /// <summary>
        /// Turns the distance into a percentage of the longer length, truncated: "kitten" and
        /// "sitting" give (1 - 3/7) * 100 = 57.14, returned as 57. Two null or empty strings give
        /// 100, exactly one gives 0.
        /// </summary>
        public static int GetSimilarity(string str1, string str2)
        {
            int similarity = 0;

            if (!String.IsNullOrEmpty(str1) && (!String.IsNullOrEmpty(str2)))
            {
                similarity = ((int)((1.0 - LD(str1, str2) / (double)Math.Max(str1.Length, str2.Length)) * 100));
            }
            else if (String.IsNullOrEmpty(str1) && String.IsNullOrEmpty(str2))
            {
                similarity = 100;
            }

            return similarity;
        }
        #endregion

        public static string GetXmlNodeText(XmlDocument document, string xmlNodeName)
        {
            // xmlNodeName is an XPath expression, and InnerXml returns the node's child markup,
            // not only its text.
            XmlNode node = document.SelectSingleNode(xmlNodeName);
            if (node == null)
                return string.Empty;
            return node.InnerXml;
        }

        /// <summary>
        /// 获得字符串实际长度，中文、日文、朝鲜文算两个字节
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int GetStringLength(string str)
        {
            if (string.IsNullOrEmpty(str))
                return 0;
            int length = 0;
            foreach (char ch in str)
            {
                // Every char above 255 weighs 2 and the rest 1, so "ab中" gives 4; this covers any
                // char beyond Latin-1, not only CJK.
                length += ch > 255 ? 2 : 1;
            }
            return length;
        }

        /// <summary>
        /// 根据限制的长度截取字符串,返回截取后的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="maxStrBytes"></param>
        /// <returns></returns>
        public static string SubString(string str, int maxStrBytes)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            // Each char weighs at most 2, so fewer than maxStrBytes / 2 characters cannot reach
            // the limit and are returned unchanged.
            if (str.Length < maxStrBytes / 2)//字符串长度小于限制的|一半字符串，直接返回
                return str;

            StringBuilder retStr = new StringBuilder(maxStrBytes);
            int length = 0;
            foreach (char ch in str)
            {
                var t = ch > 255 ? 2 : 1;
                // A character is kept only while the running weight stays strictly below
                // maxStrBytes: "ab中文" with 5 keeps 'a', 'b', '中' (weight 4) and stops at '文' (4 +
                // 2 = 6).
                if ((length + t) < maxStrBytes)
                {
                    retStr.Append(ch);
                }
                else
                    return retStr.ToString();
                length += t;
            }

            return retStr.ToString();
        }

        /// <summary>
        /// 计算出字符串在指定控件绘制的长度是否超过设定的长度，超过则省略，未超过则显示
        /// </summary>
        /// <param name="originalStr"></param>
        /// <param name="width"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        public static string CutStrBaseWidth(string originalStr,float width,Control control)
        {
            string source = originalStr;
            string cellText = string.Empty;  

            using (Graphics grfx = control.CreateGraphics())
            {
                SizeF textSize = grfx.MeasureString(source, control.Font);
                float textwidth = textSize.Width;//字符串用字体绘制的像素长度

                //如果字符串的像素长度大于控件中的指定列的长度则将字符串挨个截取
                if (textwidth > width)
                {
                    // The first guess scales the length by the width ratio: 100 characters
                    // measuring 400 px against a width of 200 give 50.
                    int strLen = Convert.ToInt32(source.Length * width / textwidth);//截取长度

                    cellText = source.Substring(0, strLen);//截取出的字符串,这个字符串是根据截取长度直接截取的

                    float cellwidth = grfx.MeasureString(cellText,control.Font).Width;

                    //如果通过截取长度截取的字符串的像素长度大于指定宽度,则通过减小截取长度的方式进行循环截取，知道其小于等于指定宽度
                    if (cellwidth > width)
                    {
                        while (cellwidth > width)
                        {
                            strLen--;
                            cellText = source.Substring(0, strLen);
                            cellwidth = grfx.MeasureString(cellText,control.Font).Width;
                        }
                    }
                    else//如果通过截取长度截取的字符串小于指定宽度则表明还能再多截取一个字符
                    {
                        // The width of the character at the first guess is measured once and
                        // reused for every step of the loop below.
                        float addwidth = grfx.MeasureString(source[strLen].ToString(),control.Font).Width;//再多截取一个字符的像素长度
                        while (cellwidth + addwidth < width)//如果长度+下一个的字符的像素长度小于指定宽度则循环截取
                        {
                            strLen++;
                            cellText = source.Substring(0, strLen);
                            cellwidth = grfx.MeasureString(cellText,control.Font).Width;
                        }
                    }
                    cellText = cellText + "..";//在显示的字符串后添加两个句点表明未显示完全
                }
                else
                {
                    cellText = source;
                }
            }

            return cellText;
        }
    }

    [Serializable]
    public enum LanguageSystemEnum
    {
        /// <summary>
        /// 中文文字体系
        /// </summary>
        CTSystem=0,
        /// <summary>
        /// 非中文文字体系
        /// </summary>
        NonCTStstem=1
    }
}
