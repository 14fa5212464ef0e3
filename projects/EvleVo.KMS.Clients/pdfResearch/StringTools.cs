/*
 * Static helpers that pull article metadata (DOI, keywords, publish date, ISSN) out of extracted
 * text lines, plus general string, hashing, file and network utilities. Each IsFind* method tests
 * text against one of the public pattern arrays through IsFind, which lower-cases the text. The
 * matching Get* method searches the original text case-sensitively, in array order, so a line one
 * accepts can still give an empty result from the other. The only shared state is those public
 * static pattern fields. Other helpers normalize text, compare strings by Levenshtein distance,
 * measure and cut strings by character width, sniff file type and text encoding from leading
 * bytes, and pick the next free "(n)" file-name suffix.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

namespace pdfResearch
{
  public class StringTools
  {
    /// <summary>
    /// 是否匹配 DOI
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool IsFindDoi(string text)
    {
      // IsFind lower-cases the text, so the lower-case entries of DOIPatterns accept "DOI:",
      // "Doi:" and "doi:" alike.
      return IsFind(DOIPatterns, text);
    }
    /// <summary>
    /// 从字符串中获的 DOI
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string GetDoi(string text, int index, string[] sentences)
    {
      string doi = text;

      // Patterns are tried case-sensitively in array order, and the first one present decides the
      // result; text holding none of them gives an empty string.
      foreach (string pattern in DOIPatterns)
      {

        if (text.IndexOf(pattern) >= 0)
        {

          string str = text.Substring(text.IndexOf(pattern));

          // Every copy of the pattern is removed from the tail, and the first non-blank
          // space-separated token is taken. "See DOI: 10.1000/xyz more" splits into "",
          // "10.1000/xyz", "more" and yields "10.1000/xyz"; tabs and line breaks are not split on.
          string[] temparry = str.Replace(pattern, "").Split(' ');

          foreach (string s in temparry)
          {
            if (s.Trim() != "")
            {
              doi = s;
              break;
            }
          }

          if (doi.TrimEnd('\r') == "")
          {
            if (sentences.Length > index + 1)
              doi = sentences[index + 1];

          }

          return doi;
        }
      }
      return "";
    }
    /// <summary>
    /// 是否匹配关键词
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool IsFindKeywords(string text)
    {
      return IsFind(KeywordPatterns, text);
    }
    /// <summary>
    /// 获得关键词
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string GetKeyWords(string text)
    {

      // Returns everything after the first label found in array order, with all copies of that
      // label removed. "Keywords: pdf, doi" misses "Keywords " and hits "Keywords:", giving " pdf,
      // doi" with its leading space.
      foreach (string pattern in KeywordPatterns)
      {
        if (text.IndexOf(pattern) >= 0)
        {
          if (text.IndexOf(pattern) > -1)
          {
            text = text.Substring(text.IndexOf(pattern));
            return text.Replace(pattern, "");
          }
        }
      }

      return "";
    }
    /// <summary>
    /// 是否匹配
    /// </summary>
    /// <param name="patterns"></param>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool IsFind(string[] patterns, string text)
    {
      // Returns true on the first pattern found anywhere in the lower-cased text, not only at a
      // word start. An empty pattern array gives false. Patterns are compared as written, so only
      // lower-case entries can match.
      foreach (string item in patterns)
      {
        if (text.ToLower().Contains(item))
        {
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// 是否匹配 出版时间
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool IsFindPublishDate(string text)
    {
      return IsFind(DatePatterns, text);
    }

    /// <summary>
    /// 从字符串中获的出版时间
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string GetPublishDate(string text)
    {
      if (!string.IsNullOrEmpty(text))
      {
        // The text is cut at the first label found in array order, or kept whole if none is found.
        // The result is the part between the first and second colon after that point, so "x
        // Published: 3 May 2020" yields " 3 May 2020".
        foreach (string pattern in DatePatterns)
        {
          if (text.IndexOf(pattern) > -1)
          {

            text = text.Substring(text.IndexOf(pattern));

            break;
          }
        }

        return text.Split(':')[1];

      }
      return "";
    }


    //获得ISSN
    public static string GetISSN(string text)
    {
      // Only the first match is used: "ISSN" is removed and trailing whitespace trimmed, so "ISSN
      // 1234-5678" gives " 1234-5678" with its leading space.
      MatchCollection matches = Regex.Matches(text, ISSNPattern, RegexOptions.IgnoreCase);

      for (int i = 0; i < matches.Count; i++)
      {
        if (matches[i].Success)
        {
          return matches[i].Value.Replace("ISSN", "").TrimEnd();
        }
      }
      return "";
    }

    /// <summary>
    /// 判定是否全角字符
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsSBC(char c)
    {
      int ascii = c;
      if (ascii >= 65281 && ascii <= 65374)
      {
        return true;
      }
      // Every code at or above 12288 returns true here, so CJK ideographs count as well as the
      // range in the first test; everything below 12288 gives false.
      if (ascii >= 12288 || c == '。' || c == '、')
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// 去除未知的空格
    /// </summary>
    /// <param name="str"></param>
    public static void TrimEmptyByIsSymbol(ref string str)
    {
      StringBuilder sb = new StringBuilder(str);

      string text = sb.ToString();

      // isfind is both the loop condition and a marker that a whitespace char was dropped since
      // the last non-whitespace char. Each non-whitespace char clears it, so another pass runs
      // only if no non-whitespace char followed the last dropped whitespace.
      bool isfind = true;

      while (isfind == true)
      {
        isfind = false;

        text = sb.ToString();

        sb = new StringBuilder();

        for (int i = 0; i < text.Length; i++)
        {

          char c = text[i];
          // A whitespace char is dropped if the next char is a symbol, separator, punctuation or
          // control char. Otherwise it is dropped if the previous char is one, unless a whitespace
          // was already dropped since the last non-whitespace char. Space is a separator, so "a
          // b" becomes "a b" and "a , b" becomes "a,b".
          if (Char.IsWhiteSpace(c) || c == ' ')
          {
            if (i + 1 < text.Length)
            {
              if (Char.IsSymbol(text[i + 1]) || Char.IsSeparator(text[i + 1]) || Char.IsPunctuation(text[i + 1]) || Char.IsControl(text[i + 1]))
              {
                isfind = true;
                continue;
              }
            }
            if (!isfind && i - 1 > -1)
            {
              if (Char.IsSymbol(text[i - 1]) || Char.IsSeparator(text[i - 1]) || Char.IsPunctuation(text[i - 1]) || Char.IsControl(text[i - 1]))
              {
                isfind = true;
                continue;
              }
            }
            sb.Append(c);
          }
          else
          {
            sb.Append(c);
            isfind = false;
          }
        }
      }
      str = sb.ToString();
    }

    /// <summary>
    /// 获得MD5
    /// 有可能会产生重复
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string ConverMD5(string input)
    {
      if (!string.IsNullOrEmpty(input))
      {
        // The hash is taken over Encoding.Default bytes, so the same string can hash differently
        // where the default encoding differs. The 16-byte digest comes back as 24-character
        // Base64; null or empty input gives an empty string.
        var md5 = MD5.Create();
        //加密Byte[]数组
        byte[] bytes = Encoding.Default.GetBytes(input);
        //计算加密的Byte[]数组
        byte[] outputBuffer = md5.ComputeHash(bytes);
        return Convert.ToBase64String(outputBuffer);
      }
      return ("");
    }
    /// <summary>
    /// 获得Sha1
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string ConverSHA1(string input)
    {
      if (!string.IsNullOrEmpty(input))
      {
        // Same scheme as ConverMD5 but with SHA-1, giving a 20-byte digest as 28-character Base64.
        var sha1 = new SHA1CryptoServiceProvider();
        //加密Byte[]数组
        byte[] bytes = Encoding.Default.GetBytes(input);
        //计算加密的Byte[]数组
        byte[] outputBuffer = sha1.ComputeHash(bytes);
        return Convert.ToBase64String(outputBuffer);
      }
      return ("");
    }

    /// <summary>
    /// 去掉字符串中的空格和换行符
    /// </summary>
    /// <param name="converStr"></param>
    /// <returns></returns>
    public static string RemovePunctuatorsSpaceAndToLower(string converStr)
    {
      string returnStr = "";
      if (!string.IsNullOrEmpty(converStr))
      {
        // Only the ASCII space and the full-width space are removed; tabs and line breaks stay.
        // Then char.IsPunctuation characters are dropped and the rest lower-cased, so "Hello,
        // World!" becomes "helloworld".
        converStr = converStr.Replace(" ", "").Replace("　", "");
        char[] charArray = converStr.ToCharArray();
        if (charArray != null && charArray.Length > 0)
        {
          foreach (char item in charArray)
          {
            if (!char.IsPunctuation(item))
            {
              returnStr += (item.ToString());
            }
          }
          returnStr = returnStr.ToLower();
        }
      }

      return returnStr;
    }

    /// <summary>
    /// LD uses this to pick the cheapest of deletion, insertion and substitution.
    /// </summary>
    private static int Min(int v1, int v2, int v3)
    {
      int minV = v1;
      if (v2 < minV)
      {
        minV = v2;
      }

      if (v3 < minV)
      {
        minV = v3;
      }

      return minV;
    }

    /// <summary>
    ///  计算Levenshtein Distance,编辑距离
    /// </summary>
    /// <param name="str1"></param>
    /// <param name="str2"></param>
    /// <returns></returns>
    private static int LD(string str1, string str2)
    {
      int n = str1.Length;
      int m = str2.Length;
      int i, j, cost;
      char sc, tc;

      // d[i, j] holds the edit distance between the first i chars of str1 and the first j chars of
      // str2. The first row and column are the cost of building a prefix from nothing. Time and
      // memory grow as (n+1)*(m+1); "kitten" and "sitting" give 3.
      int[,] d = new int[n + 1, m + 1];

      for (i = 0; i <= n; i++)
      {
        d[i, 0] = i;
      }

      for (j = 0; j <= m; j++)
      {
        d[0, j] = j;
      }

      for (i = 1; i <= n; i++)
      {
        sc = str1[i - 1];
        for (j = 1; j <= m; j++)
        {
          tc = str2[j - 1];
          if (sc == tc)
          {
            cost = 0;
          }
          else
          {
            cost = 1;
          }
          d[i, j] = Min(d[i - 1, j] + 1, d[i, j - 1] + 1, d[i - 1, j - 1] + cost);
        }
      }

      return d[n, m];
    }
    /// <summary>
    ///
    ///  比较两个字符串的相似度，并将相似度转为百分比
    ///  null,""  默认相似度为0
    /// </summary>
    /// <param name="str1"></param>
    /// <param name="str2"></param>
    /// <returns></returns>
    public static int GetSimilarity(string str1, string str2)
    {

      int result = 0;
      if (!string.IsNullOrEmpty(str1) && !string.IsNullOrEmpty(str2))
      {
        // The distance is scaled by the longer length and the percentage truncated. "kitten" and
        // "sitting" give (1 - 3/7) * 100 = 57.14, returned as 57. Both sides null or empty give
        // 100.
        result = (int)((1 - (double)LD(str1, str2) / Math.Max(str1.Length, str2.Length)) * 100);
      }
      else if (string.IsNullOrEmpty(str1) && string.IsNullOrEmpty(str2))
      {
        result = 100;
      }
      return result;
    }
    /// <summary>
    /// 获得字符串中字节数
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int GetStringLength(string str)
    {
      if (string.IsNullOrEmpty(str))
      {
        return 0;
      }
      int returnLength = 0;

      foreach (char value in str)
      {

        // Chars above 255 count as two and others as one, so "ab中" gives 4; each half of a
        // surrogate pair counts two.
        returnLength += value > Convert.ToChar(255) ? 2 : 1;

      }
      return returnLength;
    }

    /// <summary>
    /// 截取字符串
    /// </summary>
    /// <param name="str"></param>
    /// <param name="maxStrBytes">截取的字节数</param>
    /// <returns></returns>
    public static string SubString(string str, int maxStrBytes)
    {
      if (string.IsNullOrEmpty(str))
      {
        return string.Empty;
      }
      // With fewer chars than half the limit, even all two-unit chars stay under it, so the string
      // is returned whole.
      if (str.Length < (maxStrBytes) / 2)
      {
        return str;
      }
      StringBuilder sub = new StringBuilder(maxStrBytes);
      int length = 0;
      foreach (char value in str)
      {
        int thisStrBytesLength = value > Convert.ToChar(255) ? 2 : 1;

        // A char is kept only while the running width plus its own stays strictly below
        // maxStrBytes, so the result is at most maxStrBytes - 1 wide. "abcdef" with 4 gives "abc".
        if ((length + thisStrBytesLength) < maxStrBytes)
        {
          sub.Append(value);
        }
        else
        {
          return sub.ToString();
        }
        length += thisStrBytesLength;

      }
      return sub.ToString();
    }

    /// <summary>
    /// 格式化成文件名
    /// 替换掉操作系统不支持字符
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToFileNameFormat(string str)
    {

      // Each of the nine listed characters becomes a space, one for one, so the length is kept and
      // no other character changes.
      return str.Replace('\\', ' ').Replace('/', ' ').Replace(':', ' ').Replace('*', ' ').Replace('"', ' ').Replace('<', ' ').Replace('>', ' ').Replace('|', ' ').Replace('?', ' ');
    }
    /// <summary>
    /// 扫描字节判定文件类型
    /// </summary>
    /// <param name="fileContent"></param>
    /// <returns></returns>
    public static string GetFileType(byte[] fileContent)
    {
      string fileType = string.Empty;

      if (fileContent != null && fileContent.Length > 0)
      {
        // Signatures are checked in order against the leading bytes, and the first match decides.
        // Null, empty or unmatched content gives an empty string. Any content whose first two
        // bytes match the last check is reported as docx.
        if (fileContent.Length > 7 && fileContent[0] == 0xD0 && fileContent[1] == 0xCF && fileContent[2] == 0x11 && fileContent[3] == 0xE0 && fileContent[4] == 0xA1 && fileContent[5] == 0xB1 && fileContent[6] == 0x1A && fileContent[7] == 0xE1)
          return "doc";
        if (fileContent.Length > 4 && fileContent[0] == 0x25 && fileContent[1] == 0x50 && fileContent[2] == 0x44 && fileContent[3] == 0x46)
          return "pdf";
        if (fileContent.Length > 2 && fileContent[0] == 0x50 && fileContent[1] == 0x4B)
          return "docx";
      }

      return fileType;
    }

    /// <summary>
    /// 读取文章的编码格式
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public static System.Text.Encoding GetFileEncodeType(string filename)
    {

      // The stream is opened outside the try, so a missing or locked file throws to the caller.
      // Once open, the finally closes it on every path.
      FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
      BinaryReader r = new BinaryReader(fs);
      try
      {
        // Only two bytes are read. An empty file, or a one-byte file whose byte is at least 0xEF,
        // makes the indexing throw; the empty catch then leads to Encoding.Default at the end.
        Byte[] buffer = r.ReadBytes(2);
        if (buffer[0] >= 0xEF)
        {
          if (buffer[0] == 0xEF && buffer[1] == 0xBB)
          {
            return System.Text.Encoding.UTF8;
          }
          else if (buffer[0] == 0xFE && buffer[1] == 0xFF)
          {
            return System.Text.Encoding.BigEndianUnicode;
          }
          else if (buffer[0] == 0xFF && buffer[1] == 0xFE)
          {
            return System.Text.Encoding.Unicode;
          }
          else
          {
            return System.Text.Encoding.Default;
          }
        }
        else
        {
          return System.Text.Encoding.Default;
        }
      }
      catch
      {

      }
      finally
      {
        fs.Close();
      }

      return System.Text.Encoding.Default;

    }


    /// <summary>
    /// 创建令牌
    /// </summary>
    /// <returns></returns>
    public static string CreateNewToken()
    {
      // A 36-character GUID in its default format, followed by the current millisecond (0 to 999,
      // unpadded), so token length varies.
      return Guid.NewGuid().ToString() + DateTime.Now.Millisecond.ToString();

    }
    /// <summary>
    /// 正则匹配
    /// </summary>
    /// <param name="value"></param>
    /// <param name="pattern"></param>
    /// <returns></returns>

    public static bool RegexMatch(string value, string pattern)
    {
      // Multiline makes ^ and $ match at every line break as well as at the ends of value.
      return Regex.IsMatch(value, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }

    /// <summary>
    /// 重命名下载过来的文件
    /// 当文件名称已经已存在的情况
    /// 
    /// </summary>
    /// <param name="listFileName"></param>
    /// <returns></returns>
    public static int GetMaxNum(List<string> listFileName)
    {
      List<int> listInt = new List<int>();
      // Only a parenthesized number at the very end of the name, after the extension is stripped,
      // is read, as in "report(2).pdf".
      Regex reg = new Regex(@"\(\d+\)$");
      foreach (string filename in listFileName)
      {
        string name = Path.GetFileNameWithoutExtension(filename);

        var match = reg.Match(name);

        // Regex.Match returns a failed Match rather than null. A name with no suffix therefore
        // reaches int.Parse with an empty string, and the catch records 0; a number too large for
        // int also ends up as 0.
        if (match != null)
        {
          try
          {
            listInt.Add(int.Parse(match.Value.Replace("(", "").Replace(")", "")));
          }
          catch {
            listInt.Add(0);
          }
        }
      }
      //如果没有查找到
      //初始化返回当前值 从1开始自动配
      if (listInt.Count == 0)
      {
        return 1;
      }
      //排序
      int[] intArry = listInt.ToArray();
      int temp, innerLoop, outterLoop;
      // Ascending sort that swaps each later, smaller value into place, quadratic in the number of
      // names.
      for (outterLoop = 0; outterLoop < intArry.Length; outterLoop++)
      {
        for (innerLoop = outterLoop; innerLoop < intArry.Length; innerLoop++)
        {
          if (intArry[outterLoop] > intArry[innerLoop])
          {
            temp = intArry[innerLoop];
            intArry[innerLoop] = intArry[outterLoop];
            intArry[outterLoop] = temp;
          }
        }
      }
      //取出最大的下一个值
      int max = 0;
      // Returns one more than the first value followed by a gap larger than one, or else one more
      // than the largest; duplicates are passed over. "a.pdf", "a(1).pdf", "a(3).pdf" give sorted
      // 0, 1, 3 and return 2; "a.pdf" alone returns 1.
      for (int i = 0; i < intArry.Length; i++)
      {
        if (i + 1 == intArry.Length)
        {
          max = intArry[i] + 1;
          break;
        }
        if (intArry[i + 1] - intArry[i] > 1)
        {
          max = intArry[i] + 1;
          break;
        }
      }

      return max == 0 ? 1 : max;

    }


    /// <summary>
    /// Ping服务器
    /// </summary>
    /// <returns></returns>
    public static bool CheckServer(string host = "")
    {
      bool reachable = false;
      try
      {
        // An empty host falls back to a fixed public host name. Any exception, such as an
        // unresolvable name, yields false, as does any status other than Success.
        host = host == "" ? "www.baidu.com" : host;
        Ping ping = new Ping();
        PingReply pr = ping.Send(host);
        reachable = pr.Status == IPStatus.Success ? true : false;
      }
      catch
      {
        reachable = false;
      }
      return reachable;
    }

    /// <summary>
    /// 判定是否汉字
    /// 中文和符合检测
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static bool IsChineseLetter(string input)
    {
      //utf16编码范围 0x4e00~0x9fff 
      int codeperSigon = 0;
      int startval = Convert.ToInt32("4e00", 16);
      int endval=Convert.ToInt32("9fff", 16);;

      if (!String.IsNullOrEmpty(input))
      {
        for (int i = 0; i < input.Length; i++)
        {
          // Surrogate halves are skipped, so characters outside the Basic Multilingual Plane never
          // count. For any other char, ConvertToUtf32 returns its own code, and the first char in
          // range returns true.
          if (Char.IsSurrogate(input[i]))
            continue;
          codeperSigon = Char.ConvertToUtf32(input, i);
          if (codeperSigon >= startval && codeperSigon <= endval)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// 超过指定长度出现“...”
    /// </summary>
    /// <param name="str">要切割的字符串</param>
    /// <param name="n">指定的长度</param>
    /// <returns></returns>
    public static string CutStr(string str, int n = 100)
    {
      string tempStr = String.Empty;
      // Only text wider than n in Encoding.Default bytes is cut. The loop counts chars in a fixed
      // range as two and all others as one, appending while the count is below n, so the kept part
      // can reach n + 1. "abcdefg" with n = 5 gives "abcde...".
      if (System.Text.Encoding.Default.GetByteCount(str) <= n)
        return str;
      int nowCount = 0;
      char[] sArry = str.ToCharArray();
      for (int i = 0; i < sArry.Length && nowCount < n; i++)
      {
        if (sArry[i] >= 19968 && sArry[i] <= 40869)
        {
          tempStr += sArry[i];
          nowCount += 2;
        }
        else
        {
          tempStr += sArry[i];
          nowCount++;
        }
      }
      return (tempStr + "...");
    }
    /// <summary>
    /// 转半角的函数(DBC case)
    /// 全角空格为12288，半角空格为32
    /// 其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248
    /// </summary>
    /// <param name="input">输入字符串</param>
    /// <returns>转换后字符串</returns>
    public static string ToDBC(string input)
    {
      char[] c = input.ToCharArray();
      for (int i = 0; i < c.Length; i++)
      {
        if (c[i] == 12288)
        {
          c[i] = (char)32;
          continue;
        }
        // Codes 65281 to 65374 move down by 65248, so 65313 becomes 65; ordinary ASCII and
        // everything else stay as they are.
        if (c[i] > 65280 && c[i] < 65375)
          c[i] = (char)(c[i] - 65248);
      }
      return new string(c);
    }

    //关键词
    public static string[] DOIPatterns = new string[] { "DOI:", "DOI ", "doi:", "doi " };
    /// <summary>
    /// The Get* methods try these arrays case-sensitively in order and stop at the first hit, so
    /// "Keywords " is tested before "Keywords:". The fields are public and mutable, so any change
    /// to them affects every lookup.
    /// </summary>
    public static string[] KeywordPatterns = new string[] { "Keywords ", "Keywords:", "keywords:", "keywords ", "key words:", "Key words:" };
    public static string[] DatePatterns = new string[] { "published online:", "Published online:", "Published:", "published:" };
    /// <summary>
    /// Matches text that starts with optional word chars, an optional period, optional whitespace
    /// and then "introduction", as in "1. introduction". It is case-sensitive unless applied with
    /// IgnoreCase, as RegexMatch does.
    /// </summary>
    public static string Introductionpattern = @"^\w*\.?\s*introduction";
    public static string[] months = new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

    /// <summary>
    /// "ISSN", optional whitespace, then four digits, a hyphen and four digits; GetISSN applies it
    /// case-insensitively.
    /// </summary>
    public static string ISSNPattern = @"ISSN\s*\d{4}-\d{4}";
  }
}
