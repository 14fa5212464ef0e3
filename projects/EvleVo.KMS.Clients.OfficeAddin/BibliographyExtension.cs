/*
 * Helpers that check citation insertions against a limit reported by the server connection.
 * GetUniqueBibliographies keeps the first entry for each BibliographyId, in order.
 * IsSpillReferencesCount uses it to count what the active document already holds in
 * Globals.BibTableAccessor, and adds the incoming items that are not yet stored.
 */
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 题录扩展类
    /// </summary>
    public static class BibliographyExtension
    {
        /// <summary>
        /// 得到不重复的题录
        /// </summary>
        /// <param name="bibliographies">题录列表</param>
        /// <returns>去除重复后的题录</returns>
        public static List<Bibliography> GetUniqueBibliographies(this List<Bibliography> bibliographies)
        {
            var returnBibliographies = new List<Bibliography>();
            var bibIds = new List<Guid>();
            // Order is kept and later entries with an already-seen id are dropped; for example,
            // ids A, B, A give A, B.
            foreach (var bibliography in bibliographies)
            {
                if (!bibIds.Contains(bibliography.BibliographyId))
                {
                    returnBibliographies.Add(bibliography);
                    bibIds.Add(bibliography.BibliographyId);
                }
            }

            return returnBibliographies;
        }

        /// <summary>
        /// 判断题录引用个数与插入题录的个数是否超出限制
        /// </summary>
        /// <param name="Connection">连接Server工具</param>
        /// <param name="bibliographies">插入的题录</param>
        /// <param name="message">限制时提示的消息</param>
        /// <returns>true代表已超出限制,false代表没有超出</returns>
        public static bool IsSpillReferencesCount(RemotingClient Connection, Bibliography[] bibliographies,ref string message)
        {
            // A value of -1 turns off both limit checks below.
            int addInNumber = Connection.AddInNumber();

            //题录个数限制
            if (addInNumber != -1 && bibliographies.Length > addInNumber)
            {
                // First check: the batch alone is larger than the limit, for example 12 selected
                // items against a limit of 10. The message carries the server-reported version and
                // the limit.
                message = string.Format("您采用的EvleVo版本为{0}，只能插入{1}条题录，如需提升权限，请访问：http://www.citation-tool.example 。", Connection.GetVersion(), addInNumber);
                return true;
            }

            // Counts incoming items whose id is already stored for the active document. Because of
            // the break, each incoming item adds at most one.
            int sameCount = 0;
            foreach (var bibliography in bibliographies)
            {
                if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                {   
                    foreach (var b in Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey])
                    {
                        if (bibliography.BibliographyId.Equals(b.BibliographyId))
                        {
                            sameCount++;
                            break;
                        }
                    }
                }
                else
                {
                    // Creates an empty list for the active document the first time it is seen, and
                    // the second check reads that list back.
                    Globals.BibTableAccessor._dictBibs.Add(Globals.MemoryDataKey, new List<Bibliography>());
                }
                
            }

            //题录个数限制
            if (addInNumber != -1 && BibliographyExtension.GetUniqueBibliographies(Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]).Count + (bibliographies.Length - sameCount) > addInNumber)
            {
                // Reached when stored unique entries plus new items exceed the limit. With a limit
                // of 10 and 8 stored, 3 incoming with 1 already stored gives 8 + 2 = 10, which
                // passes. 4 incoming with 1 stored gives 11, which lands here.
                message = string.Format("您采用的EvleVo版本为{0}，只能插入{1}条题录，如需提升权限，请访问：http://www.citation-tool.example 。", Connection.GetVersion(), addInNumber);
                return true;
            }

            // False means both checks passed or the limit is -1; message is left untouched.
            return false;
        }
    }
}
