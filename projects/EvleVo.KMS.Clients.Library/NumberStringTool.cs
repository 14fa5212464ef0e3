/*
 * Static helpers for report text and numbering. They scale a paragraph measurement by its unit,
 * detect single Latin letters or CJK ideographs in a string, and merge two reports clause by
 * clause. They also format list numbers as letters, Roman numerals or circled digits, and read
 * values from Setting.xml in the application's base directory. MappingFromNumber chooses the
 * format and delegates to the private letter and Roman helpers; the setting readers reload the
 * file on every call, and the class keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model.RefStyle;
using System.Xml;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 字符串处理工具，如转换数字为字母或罗马数字
    /// </summary>
    public class NumberStringTool
    {
        /// <summary>
        /// Scales a value by a fixed factor for its unit: 1.5 Millimeter or 1.5 Character gives 150, 2 Line
        /// gives 40, 2 Pt gives 114. Any other unit is returned unchanged.
        /// </summary>
        public static float ConvertUnit(ParagraphUnit paraUnit, float i_number)
        {
            float converValue = 0;
            switch (paraUnit)
            {
                case ParagraphUnit.Millimeter:
                    converValue = i_number * 100;
                    break;
                case ParagraphUnit.Character:
                    converValue = i_number * 100;
                    break;
                case ParagraphUnit.Line:
                    converValue = i_number * 20;
                    break;
                case ParagraphUnit.Points:
                    converValue = i_number * 57f;
                    break;
                default:
                    converValue = i_number;
                    break;
            }
            return converValue;
        }

        /// <summary>
        /// 判断是否包含单个英文字母
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static bool IsMonocase(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            // Tokens are split on spaces only. For example, "a, b" yields "a," and "b" and returns
            // true because of "b", while "ab c1" returns false.
            string[] strResults = content.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Only ASCII letters count; a lone digit or accented letter does not.
            Regex zimuReg = new Regex("^[A-Za-z]$");
            foreach (string result in strResults)
            {
                if (result.Length == 1)
                {
                    if (zimuReg.IsMatch(result))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否包含中文
        /// </summary>
        /// <param name="chrStr"></param>
        /// <returns></returns>
        public static bool IsChineseCharacters(string chrStr)
        {
            // Matches any character from U+4E00 to U+9FA5, a range of CJK unified ideographs; a
            // single such character anywhere is enough.
            Regex regex = new Regex("[\u4e00-\u9fa5]");

            return regex.IsMatch(chrStr);
        }

        /// <summary>
        /// 合并报告
        /// </summary>
        /// <param name="report1">报告1</param>
        /// <param name="report2">报告2</param>
        /// <returns></returns>
        public static string CombinReport(string report1, string report2)
        {
            // The result starts as report1 unchanged. Each clause of report2, split on the
            // full-width semicolon and full stop, is appended with a full-width semicolon unless
            // an identical clause occurs in report1.
            StringBuilder sb = new StringBuilder(report1);
            string[] rs1 = report1.Split(new char[] { '；', '。' }, StringSplitOptions.RemoveEmptyEntries);
            string[] rs2 = report2.Split(new char[] { '；', '。' }, StringSplitOptions.RemoveEmptyEntries);
            bool b = false;
            foreach (string result in rs2)
            {
                b = false;
                foreach (string result1 in rs1)
                {
                    if (result1.Equals(result))
                    {
                        b = true;
                        break;
                    }
                }
                if (!b)
                {
                    sb.AppendFormat("{0}；", result);
                }
            }
            // A trailing semicolon becomes a full stop. Example: report1 "A；B。" and report2 "B；C"
            // give clauses {A, B} and {B, C}; only C is new, so "A；B。C；" becomes "A；B。C。". If
            // nothing is new and report1 ends with a full stop, report1 is returned unchanged.
            string reportStr = sb.ToString();
            if (reportStr.EndsWith("；"))
            {
                reportStr = reportStr.Substring(0, reportStr.Length - 1) + "。";
            }
            return reportStr;
        }

        /// <summary>
        /// 获取字母表
        /// </summary>
        /// <param name="type">0 小写字母 1 大写字母</param>
        /// <returns></returns>
        private static List<char> Getletters(int type = 0)
        {
            // Returns the 26 letters a to z, or A to Z when type is 1; any other type gives
            // lowercase.
            List<char> letters = new List<char>();
            int ascii_s = 'a';
            int ascii_e = 'z';
            if (type == 1)
            {
                ascii_s = 'A';
                ascii_e = 'Z';
            }
            while (ascii_s <= ascii_e)
            {
                letters.Add((char)ascii_s);
                ascii_s++;
            }
            return letters;
        }

        /// <summary>
        /// 数字转换成字母
        /// </summary>
        /// <param name="number"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string MappingLetter(int number, int type)
        {
            List<char> letters = Getletters(type);
            int length = 0;
            char c = 'a';
            if (type == 1)
            {
                c = 'A';
            }
            // Letters repeat rather than combine: the letter cycles every 26 numbers and the
            // repeat count grows by one per cycle. Example: 26 gives "z"; 28 gives letters[27 %
            // 26] = 'b' repeated 28 / 26 + 1 = 2 times, "bb"; 52 gives "zz".
            if (number % letters.Count == 0)
            {
                length = number / letters.Count;
            }
            else
            {
                length = number / letters.Count + 1;
            }
            c = letters[(number - 1) % letters.Count];
            return new string(c, length);
        }


        /// <summary>
        /// 转换为罗马数字
        /// </summary>
        /// <param name="number"></param>
        /// <param name="c1"></param>
        /// <param name="c2"></param>
        /// <param name="c3"></param>
        /// <param name="c4"></param>
        /// <returns></returns>
        private static string MappingLuoMa(int number, string[] c1, string[] c2, string[] c3, string[] c4)
        {
            StringBuilder mappingResult = new StringBuilder();
            // Each decimal digit indexes its own table, thousands first, and a zero digit takes
            // the empty first entry. Example: 1994 gives c4[1], c3[9], c2[9], c1[4], that is M,
            // CM, XC, IV, producing "MCMXCIV".
            mappingResult.Append(c4[(number / 1000) % 10]);
            mappingResult.Append(c3[(number / 100) % 10]);
            mappingResult.Append(c2[(number / 10) % 10]);
            mappingResult.Append(c1[(number) % 10]);
            return mappingResult.ToString();
        }

        /// <summary>
        ///  数字转换为图特殊类型数字
        /// </summary>
        /// <param name="number"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        public static string MappingFromNumber(int number, NumberFormat ft)
        {
            string result = string.Empty;
            switch (ft)
            {
                case NumberFormat.LowerLetter:
                    {
                        result = MappingLetter(number, 0);
                        break;
                    }
                case NumberFormat.LargeLetter:
                    {
                        result = MappingLetter(number, 1);
                        break;
                    }
                case NumberFormat.CapitalRome:
                    {
                        string[] c1 = new string[] { "", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX" };
                        string[] c2 = new string[] { "", "X", "XX", "XXX", "XL", "L", "LX", "LXX", "LXXX", "XC" };
                        string[] c3 = new string[] { "", "C", "CC", "CCC", "CD", "D", "DC", "DCC", "DCCC", "CM" };
                        string[] c4 = new string[] { "", "M", "MM", "MMM" };
                        result = MappingLuoMa(number, c1, c2, c3, c4);
                        break;
                    }
                case NumberFormat.LowerRome:
                    {
                        string[] c1 = new string[] { "", "i", "ii", "iii", "iv", "v", "vi", "vii", "viii", "ix" };
                        string[] c2 = new string[] { "", "x", "xx", "xxx", "xl", "l", "lx", "lxx", "lxxx", "xc" };
                        string[] c3 = new string[] { "", "c", "cc", "ccc", "cd", "d", "dc", "dcc", "dccc", "cm" };
                        string[] c4 = new string[] { "", "m", "mm", "mmm" };
                        result = MappingLuoMa(number, c1, c2, c3, c4);
                        break;
                    }

                case NumberFormat.RoundNum:
                    {
                        string[] chars = new string[] { "", "①", "②", "③", "④", "⑤", "⑥", "⑦", "⑧", "⑨", "⑩", "⑪", "⑫", "⑬", "⑭", "⑮", "⑯", "⑰", "⑱", "⑲", "⑳" };
                        // Numbers 1 to 20 map to the circled digits; larger numbers fall back to
                        // plain decimal.
                        if (number <= 20)
                        {
                            result = chars[number];
                        }
                        else
                        {
                            result = number.ToString();
                        }
                        break;
                    }
                default:
                    {
                        // Any other format produces plain decimal.
                        result = number.ToString();
                        break;
                    }
            }
            return result;
        }

        //读取Setting
        public static bool ReadSettingByName(string name)
        {
            // Each call loads Setting.xml afresh. The result is true only when the text of
            // /footnote/name is exactly "1".
            XmlDocument doc = new XmlDocument();
            string path = AppDomain.CurrentDomain.BaseDirectory;
            doc.Load(path + "/Setting.xml");
            XmlNode node = doc.SelectSingleNode(("/footnote/" + name) + "/text()");
            if (node.Value != "1")
                return false;
            return true;
        }

        public static string ReadSettingByName(string name, string attribute)
        {
            XmlDocument doc = new XmlDocument();
            string path = AppDomain.CurrentDomain.BaseDirectory;
            doc.Load(path + "/Setting.xml");
            // Reads the named attribute of the /footnote/name element and returns its raw text.
            XmlNode node = doc.SelectSingleNode(("/footnote/" + name + "/@" + attribute));
            return node.Value;
        }
        public static int ReadMaxMemCount(string memCount)
        {

            XmlDocument doc = new XmlDocument();
            string path = AppDomain.CurrentDomain.BaseDirectory;
            doc.Load(path + "/Setting.xml");
            // The element's text must parse as an integer; int.Parse throws FormatException
            // otherwise.
            XmlNode node = doc.SelectSingleNode(("/footnote/" + memCount) + "/text()");
            return int.Parse(node.Value);
        }
    }
}
