/*
 * Collects SortField entries in the order they are added and renders them as an ORDER BY clause
 * through ToString.
 */
using System.Collections.Generic;
using System.Linq;

using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 题录的排序规则
    /// </summary>
    public class SortOrder
    {
        /// <summary>
        /// 生成字段的排序方式
        /// </summary>
        public SortOrder() { }

        /// <summary>
        /// 生成排序的字段及方式
        /// </summary>
        /// <param name="field">需要排序的字段</param>
        public SortOrder(SortField field)
        {
            // This constructor seeds the list with one field, and Add appends more after it.
            list.Add(field);
        }

        /// <summary>
        /// 要排序的字段数量
        /// </summary>
        public int Count
        {
            get
            {
                return list.Count;
            }
        }
        /// <summary>
        /// 添加一个字段的排序信息
        /// </summary>
        /// <param name="field"></param>
        public void Add(SortField field)
        {
            list.Add(field);
        }


        /// <summary>
        /// 重写ToString，生成字段的排序字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (list.Count > 0)
            {
                List<string> res = new List<string>();
                foreach (SortField field in list)
                {
                    res.Add(string.Format("{0}", field.ToString()));
                }
                // Each field contributes its own ToString, joined by a comma and a space, so two
                // fields give "ORDER BY " followed by both texts. With no fields the result is an
                // empty string.
                return string.Format("ORDER BY {0}", string.Join(", ", res.ToArray()));
            }
            return string.Empty;
        }
        private List<SortField> list = new List<SortField>();
    }
}
