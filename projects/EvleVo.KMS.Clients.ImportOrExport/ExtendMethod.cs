/*
 * Helpers that pull a date or an int out of loosely formatted text by keeping only digit
 * characters. GetDateFromStr turns every other character into '-'. Both return null when parsing
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    public static class ExtendMethod
    {
        public static DateTime? GetDateFromStr(string str)
        {
            DateTime? dt=null;
            StringBuilder sb = new StringBuilder();
            // Example: "2020年5月" becomes "2020-5-", loses its trailing '-', and is parsed as
            // "2020-5". The result depends on the current culture.
            foreach (var c in str)
            {
                if (char.IsNumber(c))
                {
                    sb.Append(c.ToString());
                }
                else
                {
                    sb.Append("-");
                }
            }
            if (sb.ToString().EndsWith("-"))
            {
                sb.Remove(sb.ToString().LastIndexOf("-"), 1);
            }
            DateTime parsed;
            if (DateTime.TryParse(sb.ToString(), out parsed))
            {
                dt = parsed;
            }
            return dt;
        }
        public static int? GetIntFromStr(string str)
        {
            int? num = null;
            StringBuilder sb = new StringBuilder();
            foreach (var c in str)
            {
                if (char.IsNumber(c))
                {
                    sb.Append(c.ToString());
                }
            }
            int parsed;
            if (int.TryParse(sb.ToString(), out parsed))
            {
                num = parsed;
            }
            return num;
        }
    }
}
