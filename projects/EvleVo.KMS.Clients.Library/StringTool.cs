/*
 * Provides static text helpers for a client library: full-width to half-width conversion,
 * whitespace and punctuation stripping, hashing, language detection, edit-distance similarity,
 * width-weighted length and truncation, file-name cleanup, and file type and encoding sniffing.
 * The static constructor loads a character map from an embedded resource, and both conversion
 * methods read that shared table. SBCToDBC applies fixed code-point rules first and then passes
 * the string to SBCToDBCOther for the table lookups. The edit-distance region builds GetSimilarity
 * on the private LD and Min helpers. GetStringLength and SubString share one width rule:
 * characters above 255 count as two units.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 字符串、内存共用处理工具类
    /// </summary>
    public class StringTool
    {
        /// <summary>
        /// Maps one character to its replacement. It is filled once by the static constructor and
        /// only read afterwards, so a lookup sees every entry before the first call.
        /// </summary>
        private static Hashtable SBCToDBCtable = null;

        static StringTool()
        {

            SBCToDBCtable = new Hashtable();
            Encoding encoding = Encoding.UTF8;
        
            // The resource is read as UTF-8, one mapping per line.
            using (StreamReader sr = new StreamReader(new MemoryStream(Resources.Resources.sbctodbc, false), encoding))
            {
                while (!sr.EndOfStream)
                {
                    string val = sr.ReadLine();
                    val.Trim();
                    // Only lines of exactly two characters count: the first is the key and the
                    // second its replacement. For a duplicated key the first line wins, because
                    // later ones are skipped.
                    if (!string.IsNullOrEmpty(val) && val.Length == 2 && !SBCToDBCtable.ContainsKey(val[0]))
                    {
                        SBCToDBCtable.Add(val[0], val[1]);
                    }
                }
            }
        }
         /// <summary>
        /// 判断是否全角
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsSBC(char c)
        {
           
            int ascII = c;
            //【全角】：ascII从65281到-65374,
            if (ascII >= 65281 && ascII <= 65374)
                return true;
            // Any code point from 12288 upward returns true, so ordinary CJK characters count as
            // well, e.g. '中' (20013).
            if (ascII >= 12288 || c == '。' || c == '、')
                return true;
            return false;
        }

        /// <summary>
        /// 去除多余的带符号空格
        /// eg:ab "我" cd -> ab"我"cd
        /// this->is a | test. -> this->is a|test.
        /// </summary>
        /// <param name="str"></param>
        public static void TrimEmptyByIsSymbol(ref string str)
        {
            //将原字符串转换为可变字符串
            var strBui = new StringBuilder(str);
            string tempStr = strBui.ToString();
            bool tBl = true;
            // Each pass rebuilds the string. tBl is set when a whitespace is dropped and cleared
            // by every kept non-whitespace character, so another pass runs only if a drop happened
            // after the last non-whitespace character.
            while (tBl) {
                tBl = false;
                tempStr = strBui.ToString();
                strBui = new StringBuilder();
                for (int i = 0; i < tempStr.Length; i++) {
                    char c = tempStr[i];
                    if (Char.IsWhiteSpace(c)||c == ' ') {
                        if ((i + 1) < tempStr.Length) {
                            // A whitespace is dropped when the next character is a symbol,
                            // separator, punctuation or control character. Since a plain space is
                            // itself a separator, this also thins runs of spaces. In "ab \"我\" cd"
                            // the space before the quote goes here.
                            if (Char.IsSymbol(tempStr[i + 1]) || Char.IsSeparator(tempStr[i + 1]) || Char.IsPunctuation(tempStr[i+1])||Char.IsControl(tempStr[i+1])) {
                                tBl=true;
                                continue;
                            }
                        }
                        // The check on the previous character applies only when no drop has
                        // happened since the last kept character. In the same example, the space
                        // after the closing quote is removed here, giving ab"我"cd.
                        if (!tBl && (i - 1) > -1) {
                            if (Char.IsSymbol(tempStr[i - 1]) || Char.IsSeparator(tempStr[i - 1]) || Char.IsPunctuation(tempStr[i -1])||Char.IsControl(tempStr[i-1])) {
                                tBl=true;
                                continue;
                            }
                        }

                        strBui.Append(c);
                    }
                    else
                    {
                        strBui.Append(c);
                        tBl = false;

                    }
                }
            }
            //输出比较字符串
            str = strBui.ToString();
        }

        /// <summary>
        /// Rewrites the characters of a copy of the string passed in, through a pinned pointer, and
        /// hands the copy back in str; other references to the original string are not changed.
        /// </summary>
        public static unsafe void SBCToDBCOther(ref string str) {
            // The string is copied first, so the pinned writes below only touch this copy.
            str = new string(str.ToCharArray());
            fixed (char* pOldchar = str)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    // Characters with no table entry stay as they are.
                    if (SBCToDBCtable.ContainsKey(*(pOldchar + i)))
                        *(pOldchar + i) = (char)SBCToDBCtable[*(pOldchar + i)];
                }
            }
        }
        /// <summary>
        /// Fixed rule first: U+FF01..U+FF5E shift down by 65248 to ASCII 0x21..0x7E (e.g. 65313 'Ａ'
        /// becomes 65 'A'), the ideographic space becomes ' ', '。' becomes '.', '、' becomes ','.
        /// The table pass then handles the remaining characters. Like SBCToDBCOther, it writes into
        /// a copy of the caller's string.
        /// </summary>
        public static unsafe void SBCToDBC(ref string str)
        {
            str = new string(str.ToCharArray());
            fixed (char* pOldchar = str)
            {
				for (int i = 0; i < str.Length; i++)
                {
					if(*(pOldchar + i) >= 65281 && *(pOldchar + i) <= 65374) {
					      (*(ushort*)(pOldchar + i)) = (ushort)(*(pOldchar + i) - 65248);
					}
					else if (*(pOldchar + i) == 12288) {
					     *(pOldchar + i) = ' ';
					}
					else if (*(pOldchar + i) == 12290) {
						 *(pOldchar + i) = '.';
					}
					else if (*(pOldchar + i) == 12289) {
						 *(pOldchar + i) = ',';
					}
				}
			}
            // The table runs after the fixed rules, so it sees characters already shifted to
            // ASCII.
            SBCToDBCOther(ref str);
		}

        /// <summary>
        /// MD5转换
        /// </summary>
        /// <param name="input">转换前的字符</param>
        /// <returns>MD5后的值</returns>
        public static string ConverMD5(string input)
        {
            // Null or empty input gives "" rather than a hash. Otherwise the bytes come from
            // Encoding.Default, so the result depends on the system code page. The 16-byte digest
            // becomes a 24-character Base64 string.
            if (!string.IsNullOrEmpty(input))
            {
                MD5 md5 = MD5.Create();
                return Convert.ToBase64String(md5.ComputeHash(Encoding.Default.GetBytes(input)));
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// SHA1转换
        /// </summary>
        /// <param name="input">转换前的字符</param>
        /// <returns>SHA1后的值</returns>
        public static string ConverSHA1(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // The 20-byte digest becomes a 28-character Base64 string. Null or empty input
                // gives "", as in ConverMD5.
                SHA1 sha = new SHA1CryptoServiceProvider();
                return Convert.ToBase64String(sha.ComputeHash(Encoding.Default.GetBytes(input)));
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// 判断输入的字符串是否属于中文系统还是英文系统
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static LanguageSystemEnum GetLanguage(string str) {
           // One character in U+4E00..U+9FA5 anywhere in the string is enough for CTSystem. A null
           // string makes Regex.Match throw.
           Match m = Regex.Match(str, @"[\u4e00-\u9fa5]+");
            if (m.Success)
            {
                return LanguageSystemEnum.CTSystem;
            }
            else {
                return LanguageSystemEnum.NonCTStstem;
            }
        }

        //将不为start和end之间的字符串都去掉
        public static unsafe string TrimChars(string souces,int start,int end) {
                // The unmanaged buffer holds Length*2 bytes, one UTF-16 unit per source character,
                // which is the most the filter can keep.
                char* bytes = (char*)Marshal.AllocHGlobal(souces.Length * 2).ToPointer();
                int index = 0;
                int i = 0;
                fixed (char* pOld = souces)
                {
	                while (i < souces.Length) {
		                int temp=pOld[i];
		                // Characters inside the inclusive range [start, end] are removed and all
		                // others kept. For example, start 48 and end 57 turn "a1b2" into "ab".
		                if (temp < start || temp > end) {
			                *(ushort*)(bytes + index) = (ushort)temp;
			                index++;
		                }
		                i++;
	                }
                }
                // Exactly index characters are copied into a managed string before the buffer is
                // freed, so nothing past the kept characters is read.
                string hide = Marshal.PtrToStringUni(new IntPtr(bytes), index);
	            Marshal.FreeHGlobal(new IntPtr(bytes));
	            return hide;
        }

        /// <summary>
        /// 去掉无用的词条标点空格全角和半角转
        /// </summary>
        /// <param name="converStr"></param>
        /// <returns></returns>
        public static string RemovePunctuatorsSpaceAndToLower(string converStr)
        {
            string tempStr = "";
            if (!string.IsNullOrEmpty(converStr))
            {
                // Both the ASCII space and the ideographic space U+3000 are removed before the
                // punctuation filter.
                converStr = converStr.Replace(" ", "").Replace("　", "");
                char[] tempchars = converStr.ToCharArray();
                if (tempchars != null && tempchars.Length > 0)
                {
                    foreach (char item in tempchars)
                    {
                        //不是标点符号执行下面操作
                        if ((!char.IsPunctuation(item)))
                        {
                            // The result is built by repeated concatenation, then lowercased with
                            // the current culture. Null or empty input gives "".
                            tempStr += item;
                        }
                    }
                    tempStr = tempStr.ToLower();
                }
            }
            return tempStr;
        }

        /// <summary>
        /// 去掉传入的全角半角字符
        /// </summary>
        /// <param name="converStr"></param>
        /// <param name="specials"></param>
        /// <returns></returns>
        public static string RemovePunctuatorsSpaceAndToLower(string converStr, string[] specials)
        {
            StringBuilder tempStr = new StringBuilder();
            if (!string.IsNullOrEmpty(converStr))
            {
                converStr = converStr.Replace(" ", "").Replace("　", "");
                char[] tempchars = converStr.ToCharArray();
                if (tempchars != null && tempchars.Length > 0)
                {
                    foreach (char item in tempchars)
                    {
                        //不是标点符号执行下面操作
                        if ((!char.IsPunctuation(item)))
                        {
                            //不是集合中标点符号
                            if (specials == null || Array.IndexOf(specials, item.ToString()) <= -1)
                            {
                                tempStr.Append(item.ToString());
                            }
                        }
                    }
                }
            }
            return tempStr.ToString().ToLower();
        }

        #region 编辑距离
        /// <summary>
        /// Returns the smallest of three values, used for the three edit choices in LD.
        /// </summary>
        private static int Min(int v1, int v2, int v3)
        {
            int m = v1;
            if (v2 < m) m = v2;
            if (v3 < m) m = v3;
            return m;
        }
        /// <summary>
        /// Computes the Levenshtein distance. distance[i, j] holds the edits needed to turn the
        /// first i characters of str1 into the first j of str2. For example, "were" vs "we" gives
        /// 2.
        /// </summary>
        private static int LD(string str1, string str2)
        {
            int n = str1.Length;
            int m = str2.Length;
            int i, j, cost;
            char c, d;
            int[,] distance = new int[n + 1, m + 1];
            for (i = 0; i <= n; i++)//将矩阵第一列元素赋值为：0,1,...,n
            {
                distance[i, 0] = i;
            }
            for (j = 0; j <= m; j++)// 将矩阵第一行元素赋值为：0,1,...,m
            {
                distance[0, j] = j;
            }

            for (i = 1; i <= n; i++)
            {
                c = str1[i - 1];
                for (j = 1; j <= m; j++)
                {
                    d = str2[j - 1];
                    if (c == d)
                    {
                        cost = 0;
                    }
                    else
                    {
                        cost = 1;
                    }
                    // The three options are deleting from str1, inserting from str2, or keeping or
                    // substituting the current pair.
                    distance[i, j] = Min((distance[i - 1, j] + 1),//对应were--we
                                         (distance[i, j - 1] + 1),//对应we--wer
                                       (distance[i - 1, j - 1] + cost));//对应(We--We),(s-n)
                }
            }
            return distance[n, m];
        }
        /// <summary>
        /// Returns a score from 0 to 100, truncated toward zero. For "kitten" vs "sitting", LD is 3
        /// and the longer length is 7, so (1 - 3/7) * 100 = 57.14 gives 57.
        /// </summary>
        public static int GetSimilarity(string str1, string str2)
        {
            int result = 0;
            if (!string.IsNullOrEmpty(str1) && !string.IsNullOrEmpty(str2))
            {
                int Framesize;
                int ld;

                ld = LD(str1, str2);
                Framesize = Math.Max(str1.Length, str2.Length);

                result = (int)((1 - (double)ld / Framesize) * 100);
            }
            else if ((string.IsNullOrEmpty(str1) && string.IsNullOrEmpty(str2)))
            {
                result = 100;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Counts characters above 255 as 2 and all others as 1, so "ab中" gives 4. Null or empty
        /// gives 0.
        /// </summary>
        public static int GetStringLength(string str)
        {
            if (string.IsNullOrEmpty(str))
                return 0;

            int len = 0;
            char c;
            foreach (char item in str)
            {
                c = item;

                len += c > 255 ? 2 : 1;

            }

            return len;
        }

        public static string SubString(string str, int maxStrBytes)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            // When Length < maxStrBytes/2, even an all-wide string stays under the limit, so it is
            // returned unchanged.
            if (str.Length < maxStrBytes / 2)
            {
                return str;
            }
            StringBuilder reStr = new StringBuilder(maxStrBytes);
            int len = 0;
            char c;
            foreach (char item in str)
            {
                c = item;
                int itemLen = c > 255 ? 2 : 1;
                // The comparison is strict, so the kept text weighs at most maxStrBytes - 1. For
                // "中文ab" with a limit of 5: 中 brings it to 2, 文 to 4, then 'a' would make 5 and
                // the loop stops, returning "中文".
                if ((len + itemLen) < maxStrBytes)
                {
                    reStr.Append(item);
                }
                else
                {
                    return reStr.ToString();
                }
                len += itemLen;
            }
            return reStr.ToString();
        }

        public static string ToFileNameFormat(string str) {
            // Each of the nine characters \ / : * " < > | ? becomes a space, so the length stays
            // the same. A null string throws.
            return str.Replace('\\',' ').Replace('/',' ').Replace(':',' ').Replace('*',' ').Replace('\"',' ').Replace('<',' ').Replace('>',' ').Replace('|',' ').Replace('?',' ');
        }

        public static string GetFileType(byte[] fileContent) {
            string fileType = string.Empty;
            if(fileContent !=null && fileContent.Length>0){
                // The leading bytes decide the type. Each length check asks for strictly more
                // bytes than are compared, and any content that matches none of the patterns gives
                // the empty string.
                if(fileContent.Length>(7) &&
                    fileContent[0] == 0xD0
                    && fileContent[1] == 0xCF
                    && fileContent[2] == 0x11
                    && fileContent[3] == 0xE0
                    && fileContent[4] == 0xA1
                    && fileContent[5] == 0xB1
                    && fileContent[6] == 0x1A
                    && fileContent[7] == 0xE1
                    ){
                    
                        return "doc";
                }
                else if(fileContent.Length > 4 &&  
                           fileContent[0] == 0x25
                            && fileContent[1] == 0x50
                            && fileContent[2] == 0x44
                            && fileContent[3] == 0x46){
                        return "pdf";
                }
                else if(fileContent.Length > 2 &&  
                           fileContent[0] == 0x50
                            && fileContent[1] == 0x4B){
                        return "docx";
                }
            }
            return fileType;
        }     

        public static Encoding GetFileEncodeType(string filename)  
        {  
            // The file is opened outside the try, so an error from opening it reaches the caller
            // instead of giving Default.
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);  
            BinaryReader br = new BinaryReader(fs);  
            try
            {
                // A file shorter than two bytes makes the indexing below throw. The empty catch
                // handles that, and the method then returns Default after the finally block.
                byte[] buffer = br.ReadBytes(2);  
                //这里通过读取文件的前两个字节来判断使用的编码类型
                if (buffer[0] >= 0xEF)  
                {              
                    if (buffer[0] == 0xEF && buffer[1] == 0xBB)  
                    {  
                        return Encoding.UTF8;
                    }  
                    else if (buffer[0] == 0xFE && buffer[1] == 0xFF)  
                    {  
                        return Encoding.BigEndianUnicode;
                    }  
                    else if (buffer[0] == 0xFF && buffer[1] == 0xFE)  
                    {  
                        return Encoding.Unicode;
                    }  
                    else  
                    {  
                        return Encoding.Default;
                    }  
                }  
                else  
                {  
                    return Encoding.Default;
                }  
            }
            catch
            { }
            finally
            {
                // This runs on every path, including the returns inside the try, so the stream is
                // always closed once it has been opened.
                fs.Close();  
            }
            return Encoding.Default;
        }  
    }
}
