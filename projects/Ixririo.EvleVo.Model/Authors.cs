/*
 * A list of Author objects that converts implicitly to and from Author[] and prints as a
 * comma-separated list of full names.
 */
using System.Collections.Generic;
using System.Text;

namespace Ixririo.EvleVo.Model
{
    public class Authors : List<Author>
    {
        public Authors() { }

        /// <summary>
        /// A null array gives an empty list instead of throwing.
        /// </summary>
        public Authors(Author[] authors)
        {
            if (authors != null)
            {
                AddRange(authors);
            }
        }

        /// <summary>
        /// Null entries are skipped. For example, authors with FullName "Li", null and "Wang" build
        /// "Li,Wang,", and the trailing comma is then removed to return "Li,Wang". An empty list
        /// returns "".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Author author in this)
            {
                if (author == null)
                    continue;
                sb.AppendFormat("{0},", author.FullName);
            }

            if (sb.Length > 0)
                sb = sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
        /// <summary>
        /// A null array is turned into an empty Authors, so converting from a null Author[] never
        /// yields a null list.
        /// </summary>
        public static implicit operator Authors(Author[] authors)
        {
            if (authors == null)
            {
                authors = new Author[0];
            }
            return new Authors(authors);
        }

        /// <summary>
        /// ToArray builds a new array, so changing it does not touch the list.
        /// </summary>
        public static implicit operator Author[](Authors authors)
        {
            return authors.ToArray();
        }
    }
}
