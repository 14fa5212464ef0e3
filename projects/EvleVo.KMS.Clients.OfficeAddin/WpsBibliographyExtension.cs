/*
 * Bibliography-list helpers for the WPS side, which read document state from WpsGlobals.
 * GetUniqueBibliographies removes repeated BibliographyIds. IsSpillReferencesCount uses it to
 * check an insertion against the number of references the connection says the installed edition
 * allows, returning true with a message when the limit would be exceeded.
 */
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using Trace = System.Diagnostics.Trace;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsBibliographyExtension
    {
        public static List<Bibliography> GetUniqueBibliographies(List<Bibliography> bibliographies)
        {
            List<Bibliography> uniqueBibliographies = new List<Bibliography>();
            List<Guid> guids = new List<Guid>();
            // The first occurrence of each BibliographyId is kept, and the input order is
            // preserved.
            foreach (var item in bibliographies)
            {
                if (!guids.Contains(item.BibliographyId))
                {
                    uniqueBibliographies.Add(item);
                    guids.Add(item.BibliographyId);
                }
            }
            return uniqueBibliographies;
        }
        /// <summary>
        /// 获取插入题录数量,插入题录的总数不能大于版本允许的题录数量(版本权限控制)
        /// </summary>
        /// <param name="bibliographies"></param>
        /// <returns></returns>
        public static bool IsSpillReferencesCount(RemotingClient Connection, Bibliography[] bibliographies, ref string message)
        {
            //获取当前版本允许的最大题录数量
            int maxNumber = Connection.AddInNumber();
            // First check: the new batch alone must not exceed the limit, where -1 means no limit.
            if (maxNumber != -1)//如果为-1则不限制题录数量
            {
                if (bibliographies.Length > maxNumber)
                {
                    message = string.Format("您采用的EvleVo版本为{0}，只能插入{1}条题录，如需提升权限，请访问：http://www.reference-tool.example 。", Connection.GetVersion(), maxNumber);
                    return true;
                }
            }
            //获取重复数量
            int num = 0;
            // num counts new items already present in this document's list, so the check below
            // does not count them twice. If the document key has no list yet, an empty one is
            // added, which the final lookup relies on.
            foreach (var bibliography in bibliographies)
            {
                if (WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(WpsGlobals.MemoryDataKey))
                {
                    foreach (var _bibliography in WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey])
                    {
                        if (bibliography.BibliographyId.Equals(_bibliography.BibliographyId))
                        {
                            num++; break;
                        }
                    }
                }
                else
                {
                    WpsGlobals.BibTableAccessor._dictBibs.Add(WpsGlobals.MemoryDataKey, new List<Bibliography>());
                }
            }
            if (maxNumber != -1)//如果为-1则不限制题录数量
            {
                // Distinct existing works plus new ones, minus those already present, must not
                // exceed the limit. With a limit of 10, 8 existing works and 3 new ones of which 1
                // is present, the total is 10, which passes.
                if (GetUniqueBibliographies(WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey]).Count + bibliographies.Length - num > maxNumber)
                {
                    message = string.Format("您采用的EvleVo版本为{0}，只能插入{1}条题录，如需提升权限，请访问：http://www.reference-tool.example 。", Connection.GetVersion(), maxNumber);
                    return true;
                }
            }
            return false;
        }
    }
}
