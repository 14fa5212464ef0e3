/*
 * Maintains the journal-name table together with JournalHash entries that index each journal by
 * its alternative names. AddJournalName and UpdateJournalName write the row and, in the same
 * transaction, one hash entry for each non-empty name among FullName, ForeignName, APAName,
 * ISO4Name and SCIName. InsertJournalName and UpdateJournalNameOnly write the row alone, and
 * DeleteJournalName removes the row and its entries together. Lookups build QueryTerms against the
 * journal store, as exact matches on one field or Contains matches across the five name fields,
 * and return the first hit or a sorted list. Three private helpers strip, locate or mark
 * punctuation in text, and nameProcess prepares the search text for GetJournalNameByFullName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using System.Transactions;

namespace EvleVo.KMS.Clients.Business
{
    public class JournalNameBLL 
    {
        /// <summary>
        /// Data access is resolved from the user id current at each use; a later user change in
        /// the same process uses that user's store.
        /// </summary>
        private static PhysicalData<JournalName> journalNameDAL { get { return PhysicalData<JournalName>.GetInstance(UserContext.Current.UserId); } }
        /// <summary>
        /// This is shared by all instances, and every JournalHash change in this class goes through
        /// it.
        /// </summary>
        private static JournalHashBLL journalHashBll = new JournalHashBLL();

        /// <summary>
        /// 中文期刊名与缩写期刊名
        /// </summary>
        /// <param name="journalFullName">期刊的全称</param>
        /// <returns></returns>
        public JournalName CheckJournalName(string journalFullName)
        {
            // Matches the whole value of FullName exactly. When several journals share the name,
            // the first one returned is used; no match gives null. A null name is not checked
            // before the query runs.
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(EvleVo.KMS.Clients.Model.JournalName), "FullName", journalFullName, MatchMode.Equals));

            List<JournalName> items = journalNameDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (items.Count > 0)
            {
                return items[0];
            }
            return null;
        }

        /// <summary>
        /// 被调用方没有Transaction
        /// </summary>
        /// <param name="journal"></param>
         public void UpdateJournalNameOnly(JournalName journal)
        {
            if (journal == null)
            {
                throw new ArgumentNullException("journal");
            }

            // JournalHash entries are not touched, so after a name change they still carry the old
            // names until UpdateJournalName runs for the journal.
            journalNameDAL.Update(journal);
        }

        /// <summary>
        /// 修改期刊名时调用，HashJournal同时做修改操作
        /// </summary>
        /// <param name="journal"></param>
        public void UpdateJournalName(JournalName journal)
        {
            if (journal == null)
            {
                throw new ArgumentNullException("journal");
            }

            // The row update, the hash deletion and the hash re-adds commit together. If any step
            // throws, Complete is not reached and disposing the scope rolls the transaction back.
            using (TransactionScope scope = new TransactionScope())
            {
                journalNameDAL.Update(journal);

                // update hash table
                journalHashBll.DeleteJournalHash(journal.JournalId);

                // All old entries for the id were deleted just above, and one entry is re-added
                // per non-empty name. Example: a journal with only FullName and ISO4Name set ends
                // with two entries, both carrying its JournalId. Empty-string names add nothing.
                if (!String.IsNullOrEmpty(journal.FullName))
                {
                    JournalHash hash = new JournalHash();
                    hash.JournalID = journal.JournalId;
                    hash.JournalName = journal.FullName;
                    journalHashBll.AddJournalHash(hash);
                }
                if (!String.IsNullOrEmpty(journal.ForeignName))
                {
                    JournalHash hash = new JournalHash();
                    hash.JournalID = journal.JournalId;
                    hash.JournalName = journal.ForeignName;
                    journalHashBll.AddJournalHash(hash);
                }
                if (!String.IsNullOrEmpty(journal.APAName))
                {
                    JournalHash hash = new JournalHash();
                    hash.JournalID = journal.JournalId;
                    hash.JournalName = journal.APAName;
                    journalHashBll.AddJournalHash(hash);
                }
                if (!String.IsNullOrEmpty(journal.ISO4Name))
                {
                    JournalHash hash = new JournalHash();
                    hash.JournalID = journal.JournalId;
                    hash.JournalName = journal.ISO4Name;
                    journalHashBll.AddJournalHash(hash);
                }
                if (!String.IsNullOrEmpty(journal.SCIName))
                {
                    JournalHash hash = new JournalHash();
                    hash.JournalID = journal.JournalId;
                    hash.JournalName = journal.SCIName;
                    journalHashBll.AddJournalHash(hash);
                }
                scope.Complete();
            }
        }
        

        /// <summary>
        /// 被同步调用，同步操作需求并未修改HashJournal，这个部分应该暂时没有问题
        /// </summary>
        /// <param name="journal"></param>
        public void InsertJournalName(JournalName journal)
        {
            if (journal == null)
            {
                throw new ArgumentNullException("journal");
            }

            // Writes the row only. Unlike AddJournalName, no JournalHash entries are created, so
            // this journal is not indexed by its names.
            journalNameDAL.Insert(journal);
        }
        /// <summary>
        /// 临时期刊不在期刊检索列表中时，添加期刊
        /// </summary>
        /// <param name="journal"></param>
        public void AddJournalName(JournalName journal)
        {
            if (journal == null)
            {
                throw new ArgumentNullException("journal");
            }

            // Any failure, including an argument error raised inside the scope, is passed on to
            // the caller; the transaction has then rolled back and nothing is stored.
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    // The hash entries read journal.JournalId after Insert, so they carry whatever
                    // id the object holds at that point.
                    journalNameDAL.Insert(journal);
                    // Follows the same per-name rule as UpdateJournalName, but with no prior
                    // delete because the journal is new. Example: a journal with FullName, APAName
                    // and SCIName set gives three entries.
                    if (!String.IsNullOrEmpty(journal.FullName))
                    {
                        JournalHash hash = new JournalHash();
                        hash.JournalID = journal.JournalId;
                        hash.JournalName = journal.FullName;
                        journalHashBll.AddJournalHash(hash);
                    }
                    if (!String.IsNullOrEmpty(journal.ForeignName))
                    {
                        JournalHash hash = new JournalHash();
                        hash.JournalID = journal.JournalId;
                        hash.JournalName = journal.ForeignName;
                        journalHashBll.AddJournalHash(hash);
                    }
                    if (!String.IsNullOrEmpty(journal.APAName))
                    {
                        JournalHash hash = new JournalHash();
                        hash.JournalID = journal.JournalId;
                        hash.JournalName = journal.APAName;
                        journalHashBll.AddJournalHash(hash);
                    }
                    if (!String.IsNullOrEmpty(journal.ISO4Name))
                    {
                        JournalHash hash = new JournalHash();
                        hash.JournalID = journal.JournalId;
                        hash.JournalName = journal.ISO4Name;
                        journalHashBll.AddJournalHash(hash);
                    }
                    if (!String.IsNullOrEmpty(journal.SCIName))
                    {
                        JournalHash hash = new JournalHash();
                        hash.JournalID = journal.JournalId;
                        hash.JournalName = journal.SCIName;
                        journalHashBll.AddJournalHash(hash);
                    }
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        //去掉字符串中所有的特殊字符
        private string DeleteSpecialChar(string str)
        {
            // Each punctuation or symbol character is first turned into '*', and then every '*' is
            // removed, including any '*' already in the input. Example: "A+B, C" becomes "A*B* C"
            // and then "AB C"; spaces are kept. A null str throws on ToCharArray.
            StringBuilder sb = new StringBuilder();
            char[] charArray = null;
            charArray = str.ToCharArray();
            for (int j = 0; j < charArray.Length; j++)
            {
                if (Char.IsPunctuation(charArray[j]))
                {
                    charArray[j] = '*';
                }
                if (Char.IsSymbol(charArray[j]))
                {
                    charArray[j] = '*';
                }
                sb.Append(charArray[j]);
            }
            return sb.ToString().Replace("*","");
        }

        //返回字符串中第一个特殊字符的序号
        private int FirstSpecialCharIndex(string str)
        {
            // Returns the index of the first punctuation or symbol character. When none is found
            // it also returns 0, so a result of 0 alone does not tell whether position 0 was
            // special. Example: "Nature: X" gives 6.
            int index=0;
            char[] charArray = null;
            charArray = str.ToCharArray();
            for (int j = 0; j < charArray.Length; j++)
            {
                if (Char.IsPunctuation(charArray[j]))
                {
                    index = j;
                    break;
                }
                if (Char.IsSymbol(charArray[j]))
                {
                    index = j;
                    break;
                }
            }
            return index;
        }

        //处理用户输入字符
        private string nameProcess(string name)
        {
            // Each space or punctuation character becomes '%', one for one, so the length is
            // unchanged; symbols and all other characters pass through. Example: "J. Biol" gives
            // "J%%Biol".
            StringBuilder sb = new StringBuilder();
            char[] charArray = null;
            charArray = name.ToCharArray();
            for (int j = 0; j < charArray.Length; j++)
            {
                if ((charArray[j].Equals(' ')) || Char.IsPunctuation(charArray[j]))
                {
                    sb.Append('%');
                }
                else
                {
                    sb.Append(charArray[j]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 业务里面加入获取期刊名列表信息的方法
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public JournalName GetJournalNameByFullName(string name)
        {
            // Null or empty input returns null before any query or processing.
            if (string.IsNullOrEmpty(name))
                return null;

            name = nameProcess(name);

            QueryTerms queryTerms = new QueryTerms();
            // The processed text is matched with Contains against all five name fields, not
            // FullName alone. The first term is added without the flag that the other four pass as
            // true, and QueryTerms decides how the terms combine.
            queryTerms.Add(new Term(typeof(JournalName), "FullName", name, MatchMode.Contains));
            queryTerms.Add(new Term(typeof(JournalName), "ForeignName", name, MatchMode.Contains), true);
            queryTerms.Add(new Term(typeof(JournalName), "APAName", name, MatchMode.Contains), true);
            queryTerms.Add(new Term(typeof(JournalName), "ISO4Name", name, MatchMode.Contains), true);
            queryTerms.Add(new Term(typeof(JournalName), "SCIName", name, MatchMode.Contains), true);
            // An empty SortOrder is passed, so which of several matches comes first depends on the
            // order the store returns.
            List<JournalName> items = journalNameDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (items.Count > 0)
            {
                return items[0];
            }
            return null;
        }
        /// <summary>
        /// Get JournalName By NFID
        /// </summary>
        /// <param name="NFID">NFID</param>
        /// <returns>JournalName</returns>
        public JournalName GetJournalNameByNFID(Guid NFID)
        {
            // Matches NFJournalId exactly and returns the first hit or null. There is no guard on
            // Guid.Empty, so it is queried like any other value.
            JournalName journalName = null;
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(JournalName), "NFJournalId", NFID, MatchMode.Equals));
            List<JournalName> items = journalNameDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (items.Count > 0)
            {
                journalName = items[0];
            }
            return journalName;
        } 
        /// <summary>
        /// 获取全部期刊
        /// </summary>
        /// <returns></returns>
        public List<JournalName> GetAllJournalNames()
        {
            // Empty QueryTerms selects every journal, and the results are ordered by FullName
            // ascending.
            SortOrder sortOrder = new SortOrder(new SortField(typeof(JournalName), "FullName", SortDirection.Ascending));
            return journalNameDAL.SelectItemSetByQueryTerms(new QueryTerms(), sortOrder);
        }

        public void DeleteJournalName(Guid journalNameId)
        {
            // Guid.Empty is refused with ArgumentNullException before anything is deleted.
            if (journalNameId == Guid.Empty)
            {
                throw new ArgumentNullException("journalNameId");
            }

            // The row and all of its JournalHash entries are deleted in one transaction, so a
            // failure in either step leaves both in place.
            using (TransactionScope scope = new TransactionScope())
            {
                journalNameDAL.Delete(journalNameId);

                journalHashBll.DeleteJournalHash(journalNameId);
                scope.Complete();
            }
        }


        /// <summary>
        /// Passes keyWord unchanged to Contains on all five name fields, each term added with true,
        /// and sorts by FullName ascending. Unlike GetJournalNameByFullName, it does no null check
        /// or punctuation processing and returns the whole list.
        /// </summary>
        public List<JournalName> GetJournalNamesByKeyWord(string keyWord)
        {
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(JournalName), "FullName", keyWord, MatchMode.Contains), true);
            queryTerms.Add(new Term(typeof(JournalName), "ForeignName", keyWord, MatchMode.Contains), true);
            queryTerms.Add(new Term(typeof(JournalName), "ISO4Name", keyWord, MatchMode.Contains), true);
            queryTerms.Add(new Term(typeof(JournalName), "SCIName", keyWord, MatchMode.Contains), true);
            queryTerms.Add(new Term(typeof(JournalName), "APAName", keyWord, MatchMode.Contains), true);

            SortOrder sortOrder = new SortOrder();
            sortOrder.Add(new SortField(typeof(JournalName), "FullName", SortDirection.Ascending));
            return journalNameDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
         
        }

        public JournalName GetJournalNamesById(Guid journlaId)
        {
            QueryTerms queryTerms = new QueryTerms();
            // Matches JournalId exactly, with results sorted by JournalId.
            queryTerms.Add(new Term(typeof(JournalName), "JournalId", journlaId, MatchMode.Equals), true);

            SortOrder sortOrder = new SortOrder();
            sortOrder.Add(new SortField(typeof(JournalName), "JournalId", SortDirection.Ascending));
            // The query runs once to test for any result and a second time to take its first item.
            // Null is returned when nothing matches.
            if (journalNameDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder).Count > 0)
            {
                return journalNameDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder)[0];
            }
            else
                return null;
            
        }

    }
}
