/*
 * Turns a set of citation numbers into in-text citation text such as "[1-3,5,7]".
 * OrderedArrangementBibLogicId sorts the numbers and splits them into stacks, one stack per run of
 * consecutive values. MakeText then renders each run as a single number, a comma list or a dash
 * range, and wraps the result in the brackets that InTextCodedOrder asks for. Subclasses supply
 * only MappingFromNumber, which gives each number its final form, so the grouping and punctuation
 * are shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public abstract class CorrectIntextBibIdBase
    {
        /// <summary>
        /// 将数字转化为相应格式的字符串
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public abstract string MappingFromNumber(int number);
        /// <summary>
        /// 生成引用序号字符串
        /// </summary>
        /// <param name="list">生成的栈的list</param>
        /// <param name="intextCodeOrder">正文编码排序配置信息</param>
        /// <param name="Mapping">将数字转化为相应格式的字符串的委托函数</param>
        /// <returns>引用序号字符串</returns>
        private string MakeText(List<Stack<int>> list, InTextCodedOrder intextCodeOrder, Func<int, string> Mapping)
        {
            StringBuilder sb = new StringBuilder();
            string split = "";
            foreach (Stack<int> item in list)
            {
                if (item.Count == 1)
                {
                    sb.AppendFormat("{0},", Mapping(item.Pop()));
                }
                else
                {
                    // A run at least CitationNumber long becomes a range. With CitationNumber 3,
                    // the run 3,4,5 gives "3-5", while the run 7,8 takes the comma branch and
                    // gives "7,8".
                    if (item.Count >= intextCodeOrder.CitationNumber)
                    { split = "-"; }
                    else if (item.Count > 1)
                    {
                        split = ",";
                        // A stack enumerates from the top down, largest value first, so Reverse
                        // puts the run back in ascending order.
                        sb.AppendFormat("{0},", string.Join(split, item.Reverse().Select(Mapping)));
                        continue;
                    }
                    // The top of the stack holds the run's largest value. Popping down to the
                    // bottom leaves right at the smallest value, so the range prints low to high.
                    int left = item.Pop();
                    int right = 0;
                    while (item.Count > 0)
                    {
                        right = item.Pop();
                    }
                    sb.AppendFormat("{0}{1}{2},", Mapping(right), split, Mapping(left));
                }
            }
            if (sb.Length > 1)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            if (intextCodeOrder.UseQuareBracket)
            {
                // Only Middle and Round add brackets. Any other BracketType leaves the text bare,
                // even when UseQuareBracket is set.
                if (intextCodeOrder.UserBracketType == BracketType.Middle)
                {
                    sb.Insert(0, '[');
                    sb.Append(']');
                }
                if (intextCodeOrder.UserBracketType == BracketType.Round)
                {
                    sb.Insert(0, '(');
                    sb.Append(')');
                }
            }
            return sb.ToString();
        }
        public string OrderedArrangementBibLogicId(List<int> numbers, InTextCodedOrder intextCodeOrder)
        {
            StringBuilder sb = new StringBuilder();
            // Sorts the caller's list in place. Example: 5,1,2,3,7 becomes 1,2,3,5,7 and gives the
            // stacks {1,2,3}, {5} and {7}, which render as "[1-3,5,7]" with CitationNumber 3 and
            // Middle brackets.
            numbers.Sort();
            List<Stack<int>> list = new List<Stack<int>>();
            Stack<int> current = new Stack<int>();
            list.Add(current);
            foreach (int n in numbers)
            {
                if (current.Count == 0)
                {
                    current.Push(n);
                    continue;
                }
                // A value that does not follow the top of the last stack starts a new run. A
                // duplicate also starts one, so 3,3 renders as "3,3".
                if ((n - 1) != list[list.Count - 1].Peek())
                {
                    Stack<int> temp = new Stack<int>();
                    temp.Push(n);
                    list.Add(temp);
                    continue;
                }
                list[list.Count - 1].Push(n);
            }
            // Callers need at least one number. An empty list leaves the first stack empty, and
            // MakeText pops it, which throws InvalidOperationException.
            return MakeText(list, intextCodeOrder, MappingFromNumber);
        }
        #region "连续引用的首尾数字结构体"
        /// <summary>
        /// 连续引用的首尾数字
        /// </summary>
        public struct SerialNum
        {
            /// <summary>
            /// 连续引用的首数字
            /// </summary>
            public int Start { get; set; }

            /// <summary>
            /// 连续引用的尾数字
            /// </summary>
            public int End { get; set; }
        }
        #endregion
    }
}
