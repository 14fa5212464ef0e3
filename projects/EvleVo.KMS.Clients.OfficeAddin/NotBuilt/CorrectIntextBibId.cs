/*
 * Turns a list of in-text citation numbers into a short string such as [1-3,5]. It sorts the
 * numbers, splits them into runs of consecutive values, and writes a run as first-last when its
 * length reaches intextCodeOrder.CitationNumber and as a comma list when it is shorter. Each
 * written group gets a trailing comma, the last one is removed, and the result is wrapped in
 * square brackets when UseQuareBracket is set.
 */
namespace EvleVo.KMS.Clients.OfficeAddin {
    using Ixririo.EvleVo.Model.RefStyle;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class CorrectIntextBibId {
        /// <summary>
		/// 根据文献的逻辑ID排序后重新组织一下逻辑ID的显示方式,求得对应引用的顺序逻辑ID
		/// </summary>
		/// <param name="numbers">文献逻辑ID</param>
        /// <param name="intextCodeOrder">样式编号顺序</param>
		public string OrderedArrangementBibLogicId(List<int> numbers, InTextCodedOrder intextCodeOrder) {
			StringBuilder spellAfterString = new StringBuilder();

            // List.Sort works in place, so the caller's list comes back sorted as well.
            numbers.Sort();

			// A single number skips grouping: 7 becomes 7, or [7] with brackets.
			if (numbers.Count == 1) {
				spellAfterString.Append(numbers[0]);

				if (intextCodeOrder.UseQuareBracket) {
					spellAfterString.Insert(0, '[');
					spellAfterString.Append(']');
				}

				return spellAfterString.ToString();
			}

			List<List<int>> tempContainList = new List<List<int>>();

			tempContainList.Add(new List<int>());
			// Each step compares a number with the next one: a gap of exactly 1 adds it to the
			// current run, and any other gap closes the run and opens a new one. When x+1 is the
			// last index, the last number is added and the loop stops, so numbers[x + 1] never
			// reads past the end. Example: 1,2,3,5 gives the runs [1,2,3] and [5].
			for (int x = 0; x < numbers.Count; x++) {
                if (numbers[x + 1] - numbers[x] == 1)
                {
                    tempContainList[tempContainList.Count - 1].Add(numbers[x]);

                    if (x + 1 == numbers.Count - 1)
                    {
                        tempContainList[tempContainList.Count - 1].Add(numbers[x + 1]);

                        break;
                    }
                }
                else
                {
                    tempContainList[tempContainList.Count - 1].Add(numbers[x]);

                    tempContainList.Add(new List<int>());

                    if (x + 1 == numbers.Count - 1)
                    {
                        tempContainList[tempContainList.Count - 1].Add(numbers[x + 1]);

                        break;
                    }
                }
			}

			for (int i = 0; i < tempContainList.Count; i++) {
				string delimiter = "";

				// With CitationNumber 3, the run [1,2,3] reaches the threshold and becomes 1-3,
				// while a two-number run such as [4,5] goes to the comma branch and is written as
				// 4,5.
				if (tempContainList[i].Count >= intextCodeOrder.CitationNumber) {
					delimiter = "-";
				}
				else if (tempContainList[i].Count > 1) {
					delimiter = ",";
					spellAfterString.AppendFormat("{0},", string.Join(delimiter, tempContainList[i]));
					continue;
				}
				else {
					if (spellAfterString.ToString().Contains(tempContainList[i][0].ToString())) {
						continue;
					}
					spellAfterString.AppendFormat("{0},", tempContainList[i][0]);
					continue;
				}

				// Only runs that set delimiter to - reach this line; a run is written as its first
				// and last number joined by the dash, followed by a comma.
				spellAfterString.AppendFormat("{0}{1}{2},", tempContainList[i][0], delimiter, tempContainList[i][tempContainList[i].Count - 1]);
			}

			// Drops the trailing comma left by the last group: 1-3,5, becomes 1-3,5, and then
			// [1-3,5] when brackets are on.
			if (spellAfterString.Length > 1) {
				spellAfterString.Remove(spellAfterString.Length - 1, 1);
			}

			if (intextCodeOrder.UseQuareBracket) {
				spellAfterString.Insert(0, '[');
				spellAfterString.Append(']');
			}

			return spellAfterString.ToString();
		}
    }
}
