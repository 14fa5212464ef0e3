/*
 * A list of Keyword objects that prints as a comma-separated list of names and converts implicitly
 * from Keyword or string arrays and back to a Keyword array.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixririo.EvleVo.Model
{
    public class Keywords : List<Keyword>
    {
        #region Constructors
        public Keywords() { }
        public Keywords(Keyword[] Keywords)
            : base(Keywords)
        { }
        #endregion
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Null entries are skipped and each name gets a trailing comma, the last one removed
            // at the end; names "a", null, "b" give "a,b", and an empty list gives an empty
            // string.
            foreach (Keyword keyword in this)
            {
                if (keyword != null)
                    sb.AppendFormat("{0},", keyword.Name);
            }
            if (sb.Length > 0)
            {
                sb = sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }

        #region 隐式转换
        public static implicit operator Keywords(Keyword[] keywords)
        {
            if (keywords == null || keywords.Length < 1)
                return new Keywords();

            return new Keywords(keywords);
        }
        /// <summary>
        /// Each string becomes both Name and ForeignName of a new Keyword; a null or empty array
        /// gives an empty list, never null.
        /// </summary>
        public static implicit operator Keywords(String[] keywords)
        {
            if (keywords == null || keywords.Length < 1)
                return new Keywords();

            Keywords keywordsOjbect = new Keywords();
            foreach (string keyword in keywords)
            {
                keywordsOjbect.Add(new Keyword() { Name = keyword, ForeignName = keyword });
            }
            return keywordsOjbect;
        }
        /// <summary>
        /// ToArray is called on the argument directly, so converting a null Keywords throws.
        /// </summary>
        public static implicit operator Keyword[](Keywords keywords)
        {
            return keywords.ToArray();
        }
        #endregion
    }
}
