/*
 * Keeps an in-memory table of Bibliography lists keyed by document name, with add, remove, update
 * and lookup by BibliographyId. Add creates a document's list on first use and refuses an id that
 * is already listed, so ids in a list stay distinct as long as entries go in only through Add.
 * Remove, Update and the lookups return false or null for an unknown document instead of throwing.
 * The two-argument Update is a Remove followed by an Add, so the entry moves to the end of its
 * list. The three-argument Update replaces the entry in place and keeps its position.
 */
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 记录题录字典
    /// </summary>
    public class BibTableAccessor
    {
        /// <summary>
        /// 记录题录字典
        /// </summary>
        public Dictionary<string, List<Bibliography>> _dictBibs;

        /// <summary>
        /// 记录题录字典构造函数
        /// </summary>
        public BibTableAccessor()
        {
            // Starts empty; Add creates each document's list when it is first needed.
            _dictBibs = new Dictionary<string, List<Bibliography>>();
        }

        /// <summary>
        /// 记录题录字典构造函数
        /// </summary>
        /// <param name="dic"></param>
        public BibTableAccessor(Dictionary<string, List<Bibliography>> dic)
        {
            // Stores the given dictionary itself rather than a copy, so changes made through this
            // accessor show up for anyone else holding dic.
            _dictBibs = dic;
        }

        /// <summary>
        /// 添加题录
        /// </summary>
        /// <param name="docName">题录所在文档</param>
        /// <param name="bibliography">题录</param>
        /// <returns></returns>
        public bool Add(string docName, Bibliography bibliography)
        {
            // The first entry for a document creates its list, so the indexer on the next line
            // finds the key.
            if (!_dictBibs.ContainsKey(docName))
            {
                _dictBibs.Add(docName, new List<Bibliography>());
            }

            var dicBibItem = _dictBibs[docName];

            // Duplicate check by BibliographyId: if an entry with the same id is already listed,
            // nothing is added and false is returned. For example, adding id A twice to document X
            // leaves one entry.
            if (dicBibItem.Find(bibItem => bibliography != null && bibliography.BibliographyId.Equals(bibItem.BibliographyId)) != null)
            {
                return false;
            }

            dicBibItem.Add(bibliography);
            return true;
        }

        /// <summary>
        /// 移除一项题录
        /// </summary>
        /// <param name="docName">题录所在文档</param>
        /// <param name="bibId">题录Id</param>
        /// <returns>true表示移除成功，false表示移除失败</returns>
        public bool Remove(string docName, Guid bibId)
        {
            if (!_dictBibs.ContainsKey(docName))
            {
                return false;
            }

            // Guid.Empty is treated as no id and returns false before any removal, even if a
            // listed entry carries it.
            if (bibId == Guid.Empty)
            {
                return false;
            }
            var dicBibItem = _dictBibs[docName];

            // RemoveAll drops every entry with this id, not only the first, and the result is true
            // only if at least one entry was removed.
            return dicBibItem.RemoveAll(bibItem => bibItem.BibliographyId.Equals(bibId)) > 0;
        }

        /// <summary>
        /// 清除所有题录
        /// </summary>
        public void Clear()
        {
            // Drops the lists of every document, not just the active one.
            _dictBibs.Clear();
        }

        /// <summary>
        /// 更新题录
        /// </summary>
        /// <param name="docName">题录所在文档</param>
        /// <param name="bibliography">题录</param>
        /// <returns>true表示更新成功，false表示更新失败</returns>
        public bool Update(string docName, Bibliography bibliography)
        {
            if (!_dictBibs.ContainsKey(docName))
            {
                return false;
            }

            if (bibliography == null)
            {
                return false;
            }
            // Remove must succeed first, so an id that is not yet listed is not added and false is
            // returned. After a successful Remove, Add finds no duplicate and appends the new
            // object at the end of the list.
            return Remove(docName, bibliography.BibliographyId) && Add(docName, bibliography);
        }

        /// <summary>
        /// 获得一项题录
        /// </summary>
        /// <param name="docName">题录所在文档</param>
        /// <param name="bibliographyId">题录Id</param>
        /// <returns>题录</returns>
        public Bibliography GetBibById(string docName, Guid bibliographyId)
        {
            Bibliography bibliography = null;

            if (!_dictBibs.ContainsKey(docName))
            {
                return bibliography;
            }

            var dicBibItem = _dictBibs[docName];
            // Returns the first match, or null when the document is listed but holds no entry with
            // this id.
            bibliography = dicBibItem.Find(bibItem => bibItem.BibliographyId.Equals(bibliographyId));
            return bibliography;
        }

        /// <summary>
        /// 获得一个文档全部题录
        /// </summary>
        /// <param name="docName">题录所在文档</param>
        /// <returns>题录列表</returns>
        public List<Bibliography> GetDocumentBibliographies(string docName)
        {
            if (!_dictBibs.ContainsKey(docName))
            {
                return null;
            }

            // Returns the live list, not a copy, so a caller that changes it changes the table.
            return _dictBibs[docName];
        }

        /// <summary>
        /// 更新题录
        /// </summary>
        /// <param name="docName">题录所在文档</param>
        /// <param name="bibliography">题录</param>
        /// <param name="bibId">题录Id</param>
        /// <returns></returns>
        public bool Update(string docName, Bibliography bibliography, Guid bibId)
        {
            if (!_dictBibs.ContainsKey(docName))
            {
                return false;
            }

            if (bibId == Guid.Empty)
            {
                return false;
            }
            var dicBibItem = _dictBibs[docName];

            // Linear search for the first position with this id; index stays -1 when nothing
            // matches.
            int index = -1;
            for (int i = 0; i < dicBibItem.Count; i++)
            {
                if (dicBibItem[i].BibliographyId == bibId)
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                return false;
            }

            // Removing and then inserting at the same index keeps the entry's position. The new
            // object is stored as given, even if its own BibliographyId differs from bibId.
            dicBibItem.RemoveAt(index);
            dicBibItem.Insert(index, bibliography);

            return true;
        }
    }
}
