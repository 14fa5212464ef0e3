/*
 * Formats the titles of reference entries, using a lowercase table of familiar words to tell
 * ordinary short words apart from acronyms. The table is filled once from an embedded resource.
 * ContentWordToUpper and FirstWordToUpper each map fullwidth characters to ASCII, split the title
 * on spaces, and send every token through the same checks. Tokens with digits, slashes or hyphens
 * stay as they are, short unknown letter-only tokens are upper-cased, and the rest go to
 * FormatWord, or to SplitWordsBySpecialChar and FormatWordIncludeSpecialChar when they carry
 * punctuation. GetTitleStringList, GetWordList, IsSpecialWord and IsAbbreviationWord split a title
 * into runs or classify single words with the same table and function-word list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 对每篇中外文参考文献的题录中的题名进行处理
    /// </summary>
    public static class TitleProcesser
    {
        #region Field
        /// <summary>
        /// 建立常用缩略词的姓名-值对
        /// </summary>
        private static System.Collections.Hashtable tempHashtable;
        #endregion


        #region Constructors
        /// <summary>
        /// Runs once, before any member of the class is first used, so the table is filled before
        /// any lookup reads it; if loading the resource throws, the type cannot be used at all.
        /// </summary>
        static TitleProcesser()
        {
            // Keys are lower-cased resource lines; only key membership is ever read, by the two
            // title methods and IsAbbreviationWord.
            tempHashtable = new System.Collections.Hashtable();
            //从资源文件中得到一组数据,存储了常用缩略词的词条
            GetFamiliarWords();
        }
        #endregion


        #region Method
        /// <summary>
        /// 题名首字母不考虑缩略词，除首字母外的其他字母均考虑缩略词
        /// </summary>
        /// <param name="str">题名的字符串</param>
        /// <returns>处理之后的题名字符串</returns>
        public static string ContentWordToUpper(string str)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            string tempString = string.Empty;
            string[] strs = null;

            #region 将全角字母全部转换为半角
            // Fullwidth letters and punctuation are mapped to ASCII first, because every later
            // check tests plain ASCII ranges; a fullwidth 'Ｃ' would otherwise count as a special
            // character.
            tempString = ChangeSBCToDBC(str.Trim());
            #endregion
        
            //按照空格分离为单词
            strs = tempString.Split(' ');
            for (int i = 0; i < strs.Length; i++)
            {
                // Runs of spaces leave empty entries after Split; skipping them collapses the gap
                // to a single space in the output.
                if (strs[i] == "")
                {
                    continue;
                }

                //如果字符串全部是数字或者是特殊词组
                else if (CheckIsNumber(strs[i]) || IsSpecialPhrase(strs[i]))
                {
                    // CheckIsNumber is true when any digit appears and IsSpecialPhrase when a '-',
                    // '/' or '\' appears, so tokens such as "3D", "2010" or "X-ray" are copied
                    // unchanged.
                    builder.Append(strs[i]);
                    builder.Append(" ");
                }

                //如果在常用缩略词里找不到，并且长度不大于四，并且也不是常用的空词
                //考虑作为缩略词处理，把这个单词全部大写，比如CPU等属于实体缩略词
                else if (!tempHashtable.Contains(strs[i].ToLower()) && strs[i].Length <= 4 && !IsExistsEmptyWord(strs[i].ToLower()) && !IsExistsSpecialChar(strs[i].ToLower()))
                {
                    // Reached for ASCII-letter-only tokens of at most four characters that are
                    // neither in the familiar-word table nor a function word, so "cpu" becomes
                    // "CPU"; this test comes before the first-word branch, so a leading token is
                    // upper-cased the same way.
                    builder.Append(strs[i].ToUpper());
                    builder.Append(" ");
                }
                else
                {
                    //如果这个单词是首字母，并且包含了特殊字符，分别处理
                    //对于特殊字符的首字母，一般是以括号、引号、@以及其他特殊字符开头
                    if (i == 0)
                    {
                        // Only tokens that failed the checks above get here: longer words,
                        // familiar words, function words, or tokens with punctuation or non-ASCII
                        // letters. A leading function word such as "the" becomes "The" here.
                        if (IsExistsSpecialChar(strs[i]))
                        {
                            // FormatWordIncludeSpecialChar appends its own trailing space, so none
                            // is added here; with false, a function-word piece is capitalised, so
                            // "(the" becomes "(The".
                            builder.Append(FormatWordIncludeSpecialChar(SplitWordsBySpecialChar(strs[i]), false));
                        }
                        //纯字母首字母
                        else
                        {
                            builder.Append(FormatWord(strs[i]));
                            builder.Append(" ");
                        }
                    }

                    else if (IsExistsSpecialChar(strs[i]))
                    {
                        // Later tokens with punctuation are passed true, so function-word pieces
                        // are lower-cased, e.g. "(The" becomes "(the", while other letter pieces
                        // are capitalised.
                        builder.Append(FormatWordIncludeSpecialChar(SplitWordsBySpecialChar(strs[i]), true));
                    }
                    else if (IsExistsEmptyWord(strs[i].ToLower()))
                    {
                        // Function words after the first token are lower-cased, so "Of" in
                        // mid-title becomes "of".
                        builder.Append(strs[i].ToLower());
                        builder.Append(" ");
                    }
                    else
                    {
                        //其他单词首字母大写
                        builder.Append(FormatWord(strs[i]));
                        builder.Append(" ");
                    }
                }
            }
            if (builder.Length == 0)
            {
                return string.Empty;
            }
            // Each appended token ends with a space, so the last character is dropped: "neural
            // networks" builds "Neural Networks " and returns "Neural Networks". A title of only
            // spaces leaves the builder empty and returns an empty string.
            return builder.ToString().Substring(0, builder.ToString().Length - 1);
        }
        /// <summary>
        /// 题名首字母考虑缩略词，除首字母外的其他字母均不考虑缩略词
        /// </summary>
        /// <param name="str">题名的字符串</param>
        /// <returns>处理之后的题名字符串</returns>
        public static string FirstWordToUpper(string str)
        {
            // Follows the same steps as ContentWordToUpper up to the first-word branch; only the
            // handling of later words differs.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            string tempString = string.Empty;
            string[] strs = null;

            #region 将全角字母全部转换为半角
            tempString = ChangeSBCToDBC(str.Trim());
            #endregion

            //按照空格分离为单词
            strs = tempString.Split(' ');
            // Unlike ContentWordToUpper, any later token that is not kept verbatim or upper-cased
            // as an acronym is lower-cased whole, punctuation or not, so "Neural Networks" comes
            // out as "Neural networks".
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i] == "")
                {
                    continue;
                }

                //如果字符串全部是数字或者是特殊词组
                else if (CheckIsNumber(strs[i]) || IsSpecialPhrase(strs[i]))
                {
                    builder.Append(strs[i]);
                    builder.Append(" ");
                }

                //如果在常用缩略词里找不到，并且长度不大于四，并且也不是常用的空词
                //考虑作为缩略词处理，把这个单词全部大写，比如CPU等属于实体缩略词
                else if (!tempHashtable.Contains(strs[i].ToLower()) && strs[i].Length <= 4 && !IsExistsEmptyWord(strs[i].ToLower()) && !IsExistsSpecialChar(strs[i].ToLower()))
                {
                    builder.Append(strs[i].ToUpper());
                    builder.Append(" ");
                }
                else
                {
                    //若这个单词是首字母，并且包含了特殊字符，分别处理
                    //对于特殊字符的首字母，一般是以括号、引号、@以及其他特殊字符开头
                    if (i == 0)
                    {
                        if (IsExistsSpecialChar(strs[i]))
                        {
                            builder.Append(FormatWordIncludeSpecialChar(SplitWordsBySpecialChar(strs[i]), false));
                        }
                        //纯字母首字母
                        else
                        {
                            builder.Append(FormatWord(strs[i]));
                            builder.Append(" ");
                        }
                    }
                    else
                    {
                        //除了缩略词和首字母外，其他的都是小字处理
                        builder.Append(strs[i].ToLower());
                        builder.Append(" ");
                    }
                }
            }
            if (builder.Length == 0)
            {
                return string.Empty;
            }
            return builder.ToString().Substring(0, builder.ToString().Length - 1);
        }
        /// <summary>
        /// 判断是不是常用空词
        /// </summary>
        /// <param name="str">将要需要判断的字符串</param>
        /// <returns>true或者false</returns>
        public static bool IsExistsEmptyWord(string str)
        {
            // The match is exact and case-sensitive, so callers lower-case first; "The" passed as
            // is returns false.
            bool result = false;
            switch (str)
            {
                case "a":
                case "an":
                case "and":
                case "as":
                case "at":
                case "by":
                case "but":
                case "for":
                case "in":
                case "if":
                case "of":
                case "on":
                case "off":
                case "out":
                case "or":
                case "the":
                case "to":
                case "up":
                case "yet":
                case "so":
                case "nor":
                    result = true; break;
                default:
                    break;
            }
            return result;
        }
        #endregion
        #region Helper

        /// <summary>
        /// 判断是否存在特殊字符
        /// </summary>
        /// <param name="str">需要判断的字符串</param>
        /// <returns>真和假的判断值</returns>
        private static bool IsExistsSpecialChar(string str)
        {
            bool result = false;
            char[] temps = null;
            temps = str.ToCharArray();

            for (int i = 0; i < temps.Length; i++)
            {
                // True for any character outside ASCII A–Z and a–z, including digits, spaces,
                // apostrophes and accented letters such as 'é'; an empty string gives false.
                if (((temps[i] < 'A') || (temps[i] > 'Z')) && ((temps[i] < 'a') || (temps[i] > 'z')))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 将包含特殊字符的字符串拆分成多个部分
        /// </summary>
        /// <param name="str">需要拆分的字符串</param>
        /// <returns>拆分好的字符串list</returns>
        private static List<string> SplitWordsBySpecialChar(string str)
        {
            // Splits into runs of letters and single non-letter characters, keeping their order,
            // e.g. "(theory)" gives "(", "theory", ")". Char.IsLetter accepts non-ASCII letters,
            // so "café" stays one piece.
            List<string> list = new List<string>();

            //存储没有包含特殊字符的字符串
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
                //如果读到的字符是字母
                if (Char.IsLetter(str[i]))
                {
                    //加入字符串
                    builder.Append(str[i].ToString());
                }
                else
                {
                    //如果包含有词语，则加入list
                    if (builder.ToString().Length != 0)
                    {
                        list.Add(builder.ToString());
                        builder.Remove(0, builder.Length);
                    }
                    // Every non-letter becomes its own entry, so "((" yields two entries, not one.
                    list.Add(new string(str[i], 1));
                }
            }

            //读完字符串最后一位有可能是有词语这种情况的处理
            if (builder.ToString().Length != 0)
            {
                list.Add(builder.ToString());
                builder.Remove(0, builder.Length);
            }

            return list;
        }

        /// <summary>
        /// 格式化一个给定的单词
        /// </summary>
        /// <param name="str">需要格式化的单词</param>
        /// <returns>格式化后的单词</returns>
        private static string FormatWord(string str)
        {
            // Upper-cases the first character if it is an ASCII lowercase letter and lower-cases
            // ASCII capitals after it, so "iPHONE" becomes "Iphone"; other characters pass through
            // unchanged.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            char[] chars = null;

            chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (i == 0)
                {
                    if (chars[i] >= 'a' && chars[i] <= 'z')
                    {
                        chars[i] = char.Parse(chars[i].ToString().ToUpper());
                    }
                }
                else if (chars[i] >= 'A' && chars[i] <= 'Z')
                {
                    chars[i] = char.Parse(chars[i].ToString().ToLower());
                }
                builder.Append(chars[i].ToString());

                if (i == chars.Length - 1)
                {
                    // By operator precedence the condition reads c < 'A' || (c > 'Z' && c is not
                    // a–z), which is true exactly when the last character is not an ASCII letter;
                    // such a word, for example one ending in 'é', gets an extra space.
                    if ((chars[chars.Length - 1] < 'A') || (chars[chars.Length - 1] > 'Z') &&
                       ((chars[chars.Length - 1] < 'a') || (chars[chars.Length - 1] > 'z')))
                    {
                        builder.Append(" ");
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// 格式化包含特殊字符的单词
        /// </summary>
        /// <param name="list">单词的词语list</param>
        /// <returns>格式化后的字符串</returns>
        private static string FormatWordIncludeSpecialChar(List<string> list, bool result)
        {
            // Rebuilds a split word piece by piece. The flag decides function-word pieces: true
            // lower-cases them, false capitalises the first one found and ends the loop. Other
            // letter pieces are lower-cased and then capitalised.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            for (int i = 0; i < list.Count; i++)
            {
                //如果是单个字符
                if (list[i].Length == 1 && !Char.IsLetter(Char.Parse(list[i])))
                {
                    // Single non-letter pieces are copied as they are; the length test runs first,
                    // so Char.Parse only sees one-character strings.
                    builder.Append(list[i]);
                }
                else if (IsExistsEmptyWord(list[i].ToLower()))
                {
                    // Trace with false: "(the" splits into "(" and "the"; "(" is copied, "the"
                    // becomes "The", the loop ends, and the result is "(The ".
                    if (!result)
                    {
                        builder.Append(FormatWord(list[i]));
                        break;
                    }
                    builder.Append(list[i].ToLower());
                }
                else
                {
                    //formats sentence such as x.23m-57
                    builder.Append(FormatWord(list[i].ToLower()));
                }
            }
            // Always ends with one space, which is why callers of this method add none.
            builder.Append(" ");
            return builder.ToString();
        }

        /// <summary>
        /// 把全角字符转换为半角字符的方法
        /// </summary>
        /// <param name="str">需要转换的字符串</param>
        /// <returns>转换后的字符串</returns>
        private static string ChangeSBCToDBC(string str)
        {
            // Maps fullwidth forms to ASCII; everything else, CJK text included, is copied
            // unchanged.
            char[] chars = str.ToCharArray();
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= '！' && chars[i] <= '｝')
                {
                    // 65248 is 0xFEE0, the distance from the fullwidth block U+FF01–U+FF5D to
                    // ASCII '!'–'}', so '！' (U+FF01) becomes '!' (U+0021) and 'Ａ' (U+FF21) becomes
                    // 'A'.
                    int j = (short)(chars[i] - 65248);
                    builder.Append((char)j);
                }
                else if (chars[i] == '\u3000')
                {
                    // U+3000 is the ideographic space; mapping it to ' ' lets Split(' ') treat it
                    // as a word break.
                    builder.Append(' ');
                }
                else if (chars[i] == '“' || chars[i] == '”')
                {
                    // Both curly double quotes become the ASCII '"', which IsExistsSpecialChar
                    // then counts as a special character.
                    builder.Append('"');
                }
                else
                {
                    builder.Append(chars[i]);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 获取常用缩略词
        /// </summary>
        private static void GetFamiliarWords()
        {
            // Each resource line becomes one entry: CRLF is turned into '*' and split on, so a
            // blank line becomes an empty key, and a resource without CRLF line ends stays a
            // single entry.
            string _txt = Resources.Resources.FamiliarWords;
            _txt = _txt.Replace("\r\n", "*");
            string[] _temp = _txt.Split('*');

            for (int i = 0; i < _temp.Length; i++)
            {
                // Keys are lower-cased and a repeated word keeps its first line index; the stored
                // index itself is never read in this class.
                if (!tempHashtable.Contains(_temp[i].ToLower()))
                {
                    tempHashtable.Add(_temp[i].ToLower(), i);
                }
            }
        }

        /// <summary>
        /// 判断一个串是不是数字串
        /// </summary>
        /// <param name="str">需要判断的串</param>
        /// <returns>判断值</returns>
        private static bool CheckIsNumber(string str)
        {
            // True when any character is an ASCII digit, so "3D" and "2010" both qualify; an empty
            // string gives false.
            bool result = false;

            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= '0' && chars[i] <= '9')
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 检查是否是特殊词组
        /// </summary>
        /// <param name="str">需要检查的字符串</param>
        /// <returns>检查之后的真假值</returns>
        private static bool IsSpecialPhrase(string str)
        {
            // True when the token contains a hyphen or a forward or back slash anywhere, e.g.
            // "X-ray" or "and/or".
            bool result = false;
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '-' || chars[i] == '/' || chars[i] == '\\')
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion


       
        #region 获取题名的子字符窜
        /// <summary>
        /// 按照特殊字符和正常是字符分开
        /// </summary>
        ///<param name="str">字符窜</param>
        /// <returns>解析之后的题名的List</returns>
        public static List<string> GetTitleStringList(string str)
        { 
         // Splits the converted, trimmed title into alternating runs: letters and hyphens form one
         // kind, all other characters, spaces included, the other. E.g. "C-type (new)" gives
         // "C-type", " (", "new", ")".
         List<string> list=new  List<string>();
         char[] chars = ChangeSBCToDBC(str.Trim()).ToCharArray() ;
         System.Text.StringBuilder stringBuilderCharacter = new System.Text.StringBuilder();         
         System.Text.StringBuilder stringBuilderSpecialCharacter = new System.Text.StringBuilder();
         for (int i = 0; i < chars.Length; i++)
	    {
            //如果读到的字符是字母或者-X(C-type,\bJIS-type等)
            if (Char.IsLetter(chars[i]) || chars[i] == '-' )
            {
                // A letter after a run of other characters closes that run first, so the two kinds
                // never share an entry.
                if (stringBuilderSpecialCharacter.ToString().Length > 0)
                {
                    list.Add(stringBuilderSpecialCharacter.ToString());
                    stringBuilderSpecialCharacter = new System.Text.StringBuilder();
                }
                //加入字符串
                stringBuilderCharacter.Append(chars[i]);

                //如果剩下的是最后一位，则也直接加入
                if (i == chars.Length - 1)
                {
                    // The run still open at the last character is added here, as there is no flush
                    // after the loop; an empty title gives an empty list.
                    list.Add(stringBuilderCharacter.ToString());
                    
                }
            }
            else
            {
                //如果包含有词语，则加入list
                if (stringBuilderCharacter.ToString().Length > 0)
                {
                    list.Add(stringBuilderCharacter.ToString());
                    stringBuilderCharacter = new System.Text.StringBuilder();
                }
                stringBuilderSpecialCharacter.Append(chars[i]);                
                //如果剩下的是最后一位，则也直接加入
                if (i == chars.Length - 1)
                {
                    list.Add(stringBuilderSpecialCharacter.ToString());
                   
                }
            }
	    }

        //处理撇号这种情况
         for (int i = 0; i < list.Count-2; i++) 
	    {
            //xi'an
            if(list[i].ToLower()== "xi" & list[i+1]=="'" & list[i+2].ToLower()=="an")
	              {
                  // After each RemoveAt the next item moves into index i, so three calls at the
                  // same index remove "xi", "'" and "an"; the merged entry is built from literals,
                  // so "Xi'an" becomes "xi'an".
                  list.RemoveAt(i);
                  list.RemoveAt(i);
                  list.RemoveAt(i);
                  list.Insert(i,string.Format("{0}{1}{2}","xi","'","an"));
	              }
	    }
         return list; 
        }
        #endregion

        #region 特殊字词判断
        /// <summary>
        /// 判断是不是C-type,\bJIS-type等这样的特殊格式
        /// xi'an这种情况也需要考虑，用引用含数来判断这个情况
        /// </summary>
        /// <param name="str">需要判断的字符串</param>
        /// <returns>是否为特殊格式</returns>
        public static bool IsSpecialWord(string str)
        {
            // Returns true when any character is neither a letter nor a hyphen, so runs from
            // GetTitleStringList such as " (" count as special and "C-type" does not; "xi'an" in
            // any letter case is excepted.
            if (str.ToLower() == "xi'an") 
            {
                return false;
            }
            
            bool result = false;
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (!Char.IsLetter(chars[i]) && chars[i] != '-' )
                {
                    result = true;
                    break;
                }
            }

            return result;
        
        
        }

       #endregion

        #region  获取题名中每一个单词元素的list
        /// <summary>
        /// 获取字符串中的单词元素集合
        /// </summary>
        /// <param name="str">文献题名</param>
        /// <returns>字符串中的单词元素集合</returns>
        public static List<string> GetWordList(string str)
        {
            // Returns only the letter runs; digits, hyphens, spaces and punctuation all end a word
            // and are dropped, e.g. "C-type 2" gives "C" and "type".
            List<string> list=new List<string>();
            char[] chars = ChangeSBCToDBC(str.Trim()).ToCharArray();
            System.Text.StringBuilder stringBuilderCharacter = new System.Text.StringBuilder();         
           
            for (int i = 0; i < chars.Length ; i++)
            {
                //如果读到的字符是字母
                if (Char.IsLetter(chars[i]))
                {                   
                    //加入字符串
                    stringBuilderCharacter.Append(chars[i]);                   
                    //如果剩下的是最后一位，则也直接加入
                    if (i == chars.Length - 1)
                    {
                        // The last run is added here when the title ends on a letter, since
                        // nothing is flushed after the loop.
                        list.Add(stringBuilderCharacter.ToString());
                    }
                }
                else
                {
                    //如果包含有词语，则加入list
                    if (stringBuilderCharacter.ToString().Length > 0)
                    {                       
                        list.Add(stringBuilderCharacter.ToString());
                        stringBuilderCharacter = new System.Text.StringBuilder();
                    }              
                  
                }
            }
            
            return list;
        }
        #endregion
        /// <summary>
        /// 判断单词是否是缩略词,两种情况的缩略词:
        /// 一种是包含了大写字母的缩略词，
        /// 一种是除首字母基本都是大写字母的词语
        /// 如CaNc(Canada)
        /// </summary>
        /// <param name="str">需要判断的字符串</param>
        /// <param name="isAbbreviationBefore">前一个单词是否为缩略词</param>
        /// <returns>是否为缩略词</returns>
        public static bool IsAbbreviationWord(string str, bool isAbbreviationBefore)
        {
            // Two tests in turn; the second only runs when the first finds nothing.
            bool result = false;

            //判断所有单词，只要包含大写就为缩略词（少数情况存在例外）
            if (!result)
            {
                // Compares the word after its first character with its lower-cased form; any
                // difference means an uppercase letter there, so "CaNc" is caught by 'N' and
                // "Paper" is not. One-character words skip this test.
                if (str.Length > 1)
                {
                    string strLower = str.ToLower();
                    char[] strTemp = str.Substring(1).ToCharArray();
                    char[] strLowerTemp = strLower.Substring(1).ToCharArray();


                    for (int i = 0; i < strTemp.Length; i++)
                    {

                        if (strTemp[i] != strLowerTemp[i])
                        {
                            result = true;
                        }
                    }
                }
            }

            //判断实体缩略词
            if (!result && !tempHashtable.Contains(str.ToLower()) && str.Length <= 4)
            {
                // A word of at most four characters that is neither in the familiar-word table nor
                // a function word counts as an acronym, the same rule the title methods use for
                // upper-casing.
                if (!IsExistsEmptyWord(str.ToLower()))
                {
                    result = true;
                }
                else if (str.ToLower() == "a")
                {
                    // A lone "a" or "A" that is not in the table counts only when the caller
                    // reports the previous word as an acronym; any other function word gives
                    // false.
                    if (isAbbreviationBefore)
                    {
                        result = true;
                    }
                }
            }


            return result;
        }

    }
}
