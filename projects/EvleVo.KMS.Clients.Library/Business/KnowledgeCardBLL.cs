/*
 * Keeps knowledge cards for the current user. Each write goes to a per-user PhysicalData store
 * inside a TransactionScope, and local edits are then reported to Synchronization.Synchronize as
 * an insert, update or delete. Reads either query the store directly or go through the static
 * cacheKnowledgeCards Hashtable, which is keyed by CardId and shared by every instance.
 * GetKnowledgeCardsByNoDel and GetKnowledgeCardsByRecycle copy their results into it, so it can
 * hold deleted as well as live cards, and most cache readers filter on IsDeleted. Name handling
 * gives a card a numbered suffix such as "(2)" when a sibling in the same folder already has its
 * name, and SynchronizeKnowledgeCard applies one server change-log entry to the local store and
 * its tags.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Transactions;
using System.Net.NetworkInformation;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 知识卡本地逻辑层。
    /// </summary>
    public class KnowledgeCardBLL
    {
        #region 字段

        /// <summary>
        /// A static field initializer runs once, so this store is bound to the user ID that is
        /// current when the class is first used, and every instance shares it.
        /// </summary>
        private static PhysicalData<Model.KnowledgeCard> knowledgeCardDAL =
            PhysicalData<Model.KnowledgeCard>.GetInstance(Configuration.UserContext.Current.UserId);

        /// <summary>
        /// 应用层Bibtag相关API。
        /// </summary>
        private BibTagBLL bibTagBLL = new BibTagBLL();

        /// <summary>
        /// Shared client used only by SynchronizeKnowledgeCard, which passes the session ID and a
        /// card ID to fetch the server copy of that card.
        /// </summary>
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();

        /// <summary>
        /// 知识卡缓存。
        /// </summary>
        public static Hashtable cacheKnowledgeCards = new Hashtable();

        #endregion

        #region Methods

        #region 增删改

        /// <summary>
        /// 添加知识卡。
        /// </summary>
        /// <param name="knowledgeCard">知识卡。</param>
        public void AddKnowledgeCard(Model.KnowledgeCard knowledgeCard)
        {
            // A null card is ignored without an exception, so the caller gets no signal that
            // nothing was written.
            if (knowledgeCard == null)
            {
                return;
            }
            // The insert and its Synchronize record share one scope, and Complete is reached only
            // if CheckData, the insert and the sync call all return without throwing.
            using (TransactionScope scope = new TransactionScope())
            {
                // Throws on a null or empty name and shortens names over 100 characters, so an
                // invalid card never reaches Insert.
                CheckData(ref knowledgeCard);

                knowledgeCardDAL.Insert(knowledgeCard);
                Synchronization.Synchronize(Model.ItemType.KnowledgeCard, knowledgeCard.CardId, Model.OperationType.Insert);
                scope.Complete();
            }

        }

        /// <summary>
        /// 新建知识卡。
        /// </summary>
        /// <param name="knowledgeCard">知识卡。</param>
        /// <param name="isJudgeRepeatName">是否判断重名</param>
        public void CreateKnowledgeCard(Model.KnowledgeCard knowledgeCard, bool isJudgeRepeatName)
        {
            if (knowledgeCard == null)
            {
                return;
            }
            using (TransactionScope scope = new TransactionScope())
            {
                // Validation runs before the duplicate check here, so a suffix such as "(2)" is
                // added to the already-shortened name and is not shortened again.
                CheckData(ref knowledgeCard);

                if (isJudgeRepeatName)
                {
                    string newCardName = string.Empty;
                    // The card's own ID is passed so that a stored row for this same card is not
                    // counted as a clash. With siblings "Notes" and "Notes(1)", a new "Notes" is
                    // stored as "Notes(2)".
                    if (IsExistRepeatName(knowledgeCard.FolderId, knowledgeCard.CardName, knowledgeCard.CardId, true, out newCardName))
                    {
                        knowledgeCard.CardName = newCardName;
                    }
                }

                knowledgeCardDAL.Insert(knowledgeCard);
                Synchronization.Synchronize(Model.ItemType.KnowledgeCard, knowledgeCard.CardId, Model.OperationType.Insert);
                scope.Complete();
            }

        }
        /// <summary>
        /// 更新知识卡
        /// </summary>
        /// <param name="knowledgeCard">库需要更新的知识卡</param>
        public void UpdateKnowledgeCard(Model.KnowledgeCard knowledgeCard)
        {
            if (knowledgeCard == null)
            {
                return;
            }
            using (TransactionScope scope = new TransactionScope())
            {
                // This overload skips CheckData and the name check. Only the timestamp is
                // refreshed before the row is written.
                knowledgeCard.LastUpdateDate = DateTime.Now;
                knowledgeCardDAL.Update(knowledgeCard);

                Synchronization.Synchronize(Model.ItemType.KnowledgeCard, knowledgeCard.CardId, Model.OperationType.Update);
                scope.Complete();
            }
        }

        /// <summary>
        /// 更新知识卡
        /// </summary>
        /// <param name="knowledgeCard">知识卡</param>
        /// <param name="isJudgeRepeatName">是否判断重名</param>
        public void UpdateKnowledgeCard(Model.KnowledgeCard knowledgeCard, bool isJudgeRepeatName)
        {
            if (knowledgeCard == null)
            {
                return;
            }
            using (TransactionScope scope = new TransactionScope())
            {
                // Here the rename happens before CheckData, so a suffixed name longer than 100
                // characters is cut from the front and keeps its "(n)" ending.
                if (isJudgeRepeatName)
                {
                    string newCardName = string.Empty;
                    if (IsExistRepeatName(knowledgeCard.FolderId, knowledgeCard.CardName, knowledgeCard.CardId, true, out newCardName))
                    {
                        knowledgeCard.CardName = newCardName;
                    }
                }
                CheckData(ref knowledgeCard);
                knowledgeCardDAL.Update(knowledgeCard);

                Synchronization.Synchronize(Model.ItemType.KnowledgeCard, knowledgeCard.CardId, Model.OperationType.Update);
                scope.Complete();
            }
        }

        /// <summary>
        /// 从回收站删除知识卡
        /// </summary>
        /// <param name="CardID">知识卡ID</param>
        public void DeleteKnowledgeCard(Guid CardID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // The row delete and the Delete sync record are committed together in one scope.
                knowledgeCardDAL.Delete(CardID);
                Synchronization.Synchronize(Model.ItemType.KnowledgeCard, CardID, Model.OperationType.Delete);
                scope.Complete();
            }
        }


        /// <summary>
        /// 从回收站删除知识卡数据库，不包括书目
        /// </summary>
        /// <param name="CardID">知识卡ID</param>
        public void DeleteCardFile(Guid CardID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // Removes only the local row. Unlike DeleteKnowledgeCard, no Synchronize call is
                // made.
                knowledgeCardDAL.Delete(CardID);
                scope.Complete();
            }
        }

        #endregion
        /// <summary>
        /// 非删除状态下获取卡片
        /// </summary>
        /// <returns>卡片列表</returns>
        public List<Model.KnowledgeCard> GetKnowledgeCardsByNoDel()
        {
            #region 打查询条件
            // 创建查询条件。
            QueryTerms queryTerms = new
                QueryTerms(new Term(typeof(Model.KnowledgeCard), "IsDeleted", 0, MatchMode.Equals));

            // Live cards are ordered by CreatedDate, newest first.
            SortOrder priorityOrder = new SortOrder();
            priorityOrder.Add(new SortField(typeof(Model.KnowledgeCard), "CreatedDate", SortDirection.Descending));
            #endregion 
            List<Model.KnowledgeCard> listCards= knowledgeCardDAL.SelectItemSetByQueryTerms(queryTerms, priorityOrder);
            // The list is returned at once while a pool thread copies its cards into the shared
            // cache. The worker and the caller hold the same list and the same card objects.
            ThreadPool.QueueUserWorkItem(new WaitCallback((x) => {
                foreach (Model.KnowledgeCard card in listCards)
                {
                    // Identical string literals are interned, so every lock on this literal in the
                    // class uses one object, the same lock the cache readers take.
                    lock ("cacheKnowledgeCards")
                    {
                        if (cacheKnowledgeCards.ContainsKey(card.CardId))
                        {
                            // Remove comes before Add because Hashtable.Add throws on an existing
                            // key. This way a repeated call replaces each cached card rather than
                            // failing.
                            cacheKnowledgeCards.Remove(card.CardId);
                        }
                        cacheKnowledgeCards.Add(card.CardId, card);
                    }
                }
            }));
            return listCards;
        }

        /// <summary>
        /// 删除状态下获取卡片
        /// </summary>
        /// <returns>卡片列表</returns>
        public List<Model.KnowledgeCard> GetKnowledgeCardsByRecycle()
        {
            #region 打查询条件
            // 创建查询条件。
            QueryTerms queryTerms = new
                QueryTerms(new Term(typeof(Model.KnowledgeCard), "IsDeleted", 1, MatchMode.Equals));

            SortOrder priorityOrder = new SortOrder();
            // Deleted cards are ordered by LastUpdateDate, newest first, not by creation date.
            priorityOrder.Add(new SortField(typeof(Model.KnowledgeCard), "LastUpdateDate", SortDirection.Descending));
            #endregion 
            List<Model.KnowledgeCard> listCards= knowledgeCardDAL.SelectItemSetByQueryTerms(queryTerms, priorityOrder);
            // Deleted cards go into the same cache as live ones. That is why the folder-index and
            // read-list filters check IsDeleted.
            ThreadPool.QueueUserWorkItem(new WaitCallback((x) => {
                foreach (Model.KnowledgeCard card in listCards)
                {
                    lock ("cacheKnowledgeCards")
                    {
                        if (cacheKnowledgeCards.ContainsKey(card.CardId))
                        {
                            cacheKnowledgeCards.Remove(card.CardId);
                        }
                        cacheKnowledgeCards.Add(card.CardId, card);
                    }
                }
            }));
            return listCards;
        }
        /// <summary>
        /// 根据特殊知识卡文件夹索引获取知识卡信息
        /// </summary>
        /// <param name="cardFolderIndex">知识卡文件夹索引</param>
        /// <returns>知识卡集合</returns>
        public List<Model.KnowledgeCard> GetKnowledgeCardsByIndex(Model.KnowledgeCardFolderIndexEnum cardFolderIndex)
        {
            // An empty cache is filled from the store before it is read, and reads hold the
            // cache lock.
            lock ("cacheKnowledgeCards")
            {
            // The refill here runs synchronously inside the lock and uses the indexer, which
            // overwrites. The pool thread queued by GetKnowledgeCardsByNoDel waits for this lock
            // and then re-adds the same cards.
            if (cacheKnowledgeCards.Count == 0)
            {
                foreach (Model.KnowledgeCard card in GetKnowledgeCardsByNoDel())
                {
                    cacheKnowledgeCards[card.CardId] = card;
                }
            }

            List<Model.KnowledgeCard> knowledgeCards = new List<Model.KnowledgeCard>();
            // The three folder cases filter the cache by CardType 2, 3 and 1, keeping live cards
            // only. An enum value not listed falls through and returns an empty list.
            switch (cardFolderIndex)
            {
                case Model.KnowledgeCardFolderIndexEnum.Other:
                    //取分享的卡片
                    foreach(DictionaryEntry item in cacheKnowledgeCards)
                    {
                        if (((Model.KnowledgeCard)item.Value).CardType == 2&&((Model.KnowledgeCard)item.Value).IsDeleted==0)
                        {
                            knowledgeCards.Add(item.Value as Model.KnowledgeCard);
                        }
                    }
                    break;
                case Model.KnowledgeCardFolderIndexEnum.FastClassification:
                    //取收藏的卡片
                    foreach (DictionaryEntry item in cacheKnowledgeCards)
                    {
                        if (((Model.KnowledgeCard)item.Value).CardType == 3&&(item.Value as Model.KnowledgeCard).IsDeleted == 0)
                        {
                            knowledgeCards.Add(item.Value as Model.KnowledgeCard);
                        }
                    }
                    break;
                case Model.KnowledgeCardFolderIndexEnum.RecentlyAdded:
                    // These two cases return their own top-ten lists. They run while this method
                    // still holds the cache lock.
                    return GetknowledgeCardsByNewlast();
                case Model.KnowledgeCardFolderIndexEnum.RecentlyRead:
                    return GetKnowledgeCardsByReadLast();
                case Model.KnowledgeCardFolderIndexEnum.KnowledgeCard:
                    foreach (DictionaryEntry item in cacheKnowledgeCards)
                    {
                        if (((Model.KnowledgeCard)item.Value).CardType == 1 && (item.Value as Model.KnowledgeCard).IsDeleted == 0)
                        {
                            knowledgeCards.Add(item.Value as Model.KnowledgeCard);
                        }
                    }

                    break;
            }
            return knowledgeCards;
            }
        }
        /// <summary>
        /// 获取知识卡对象
        /// </summary>
        /// <param name="CardID">知识卡主键</param>
        /// <returns>知识卡对象</returns>
        public Model.KnowledgeCard GetKnowledgeCardModel(Guid CardID)
        {
            // Reads straight from the store and does not consult or update the cache.
            return knowledgeCardDAL.SelectItemByItemId(CardID);
        }


        #region  NameCheck
        /// <summary>
        /// 判断是否重名
        /// </summary>
        /// <param name="parentFolderGuid"></param>
        /// <param name="fileName"></param>
        /// <param name="fileId"></param>
        /// <param name="isNeedName"></param>
        /// <param name="newCardName"></param>
        /// <returns></returns>
        public bool IsExistRepeatName(Guid parentFolderGuid, string fileName, Guid fileId, bool isNeedName, out string newCardName)
        {
            // The out name stays empty whenever the method returns false or isNeedName is false.
            newCardName = string.Empty;
            QueryTerms qt = new QueryTerms(new Term(typeof(Model.KnowledgeCard), "FolderId", parentFolderGuid, MatchMode.Equals));
            // The store query is only a coarse filter. For "Notes", Contains also returns names
            // such as "My Notes" or "Notes copy", and the regex below drops those.
            qt.Add(new Term(typeof(Model.KnowledgeCard), "CardName", fileName, MatchMode.Contains));
            // With Guid.Empty no self-exclusion term is added, so every matching card in the
            // folder counts.
            if (fileId != Guid.Empty)
            {
                qt.Add(new Term(typeof(Model.KnowledgeCard), "CardId", fileId, MatchMode.Unequals));
            }

            List<Model.KnowledgeCard> fileList = knowledgeCardDAL.SelectItemSetByQueryTerms(qt, new SortOrder());

            // Accepts the exact name or the name followed by a parenthesised number. For "Notes"
            // it accepts "Notes", "Notes(3)" and also "Notes()" because of \d*. Regex.Escape keeps
            // characters such as "." or "(" in the name literal, and a null name is treated as
            // empty.
            string sPattern = "^" + Regex.Escape(fileName ?? string.Empty) + @"(\(\d*\))?$";
            Regex r = new Regex(sPattern);
            List<Model.KnowledgeCard> tempList = new List<Model.KnowledgeCard>();
            foreach (Model.KnowledgeCard item in fileList)
            {
                if (r.IsMatch(item.CardName))
                {
                    tempList.Add(item);
                }
            }

            if (tempList.Count == 0)
            {
                return false;
            }

            if (isNeedName)
            {
                // Example: siblings "Notes", "Notes(1)" and "Notes(3)" make GetMaxNum return 2, so
                // the proposed name is "Notes(2)".
                newCardName = fileName + "(" + GetMaxNum(fileName, tempList) + ")";
            }
            return true;
        }


        /// <summary>
        /// Returns the first free number after the lowest suffix in use, or one past the highest
        /// when the numbers have no gap. The card name itself is not used.
        /// </summary>
        public int GetMaxNum(string fileName, List<Model.KnowledgeCard> listKnowledgeCard)
        {
            List<int> listNum = new List<int>();
            Regex r = new Regex(@"\(\d+\)$");
            Match m;
            foreach (Model.KnowledgeCard item in listKnowledgeCard)
            {
                // A name without a trailing "(n)" gives an unsuccessful Match whose Value is
                // empty. int.Parse then throws and the catch records 0, so an unsuffixed name
                // counts as 0. A number too large for int also becomes 0.
                m = r.Match(item.CardName);
                if (m != null)
                {
                    try
                    {
                        listNum.Add(int.Parse(m.Value.Replace("(", "").Replace(")", "")));
                    }
                    catch
                    {
                        listNum.Add(0);
                    }
                }
            }

            // Only reached when the card list is empty, because each card above adds exactly one
            // number.
            if (listNum.Count == 0)
            {
                return 1;
            }

            int[] arrNum = listNum.ToArray();
            // In-place ascending sort: each position i ends up holding the smallest value from i
            // onward.
            for (int i = 0; i < arrNum.Length; i++)
            {
                for (int j = i; j < arrNum.Length; j++)
                {
                    if (arrNum[i] > arrNum[j])
                    {
                        int temp = arrNum[j];
                        arrNum[j] = arrNum[i];
                        arrNum[i] = temp;
                    }
                }
            }
            int returnNum = 0;
            // Walks the sorted numbers and stops at the first gap. [0,1,3] gives 2, [0,1,2] gives
            // 3, and [2,5] gives 3 even though 1 is free.
            for (int i = 0; i < arrNum.Length; i++)
            {
                if (i + 1 == arrNum.Length)
                {
                    returnNum = arrNum[i] + 1;
                    break;
                }
                if (arrNum[i + 1] - arrNum[i] > 1)
                {
                    returnNum = arrNum[i] + 1;
                    break;
                }
            }

            if (returnNum == 0)
            {
                returnNum = 1;
            }
            return returnNum;
        }
        #endregion

        //数据检查
        public void CheckData(ref Model.KnowledgeCard knowledgeCard)
        {
            // Throwing here leaves the caller's TransactionScope without Complete, so nothing from
            // that call is committed.
            if (string.IsNullOrEmpty(knowledgeCard.CardName))
            {
                throw new ArgumentNullException("KnowledgeCardFolder");
            }
            // Over-long names keep their last 100 characters, not their first. For a 105-character
            // name, the first five characters are dropped.
            if (knowledgeCard.CardName.Length > 100)
            {
                knowledgeCard.CardName = knowledgeCard.CardName.Substring(knowledgeCard.CardName.Length - 100, 100);
            }
        }

        /// <summary>
        /// 知识卡文件 通过关键字查找
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public List<Model.KnowledgeCard> SearchKnowledgeCardsByFolder(string keyword, List<Model.KnowledgeCard> list)
        {
            List<Model.KnowledgeCard> resultList = new List<Model.KnowledgeCard>();
            foreach (Model.KnowledgeCard item in list)
            {
                // Name matching is a case-insensitive substring test on trimmed values. An empty
                // or blank keyword therefore matches every card in the list.
                if (item.CardName.Trim().ToLower().Contains(keyword.Trim().ToLower()))
                {
                    resultList.Add(item);
                }
            }

            // Tag matching is exact, not substring. It compares each untrimmed tag with the
            // trimmed keyword and adds only cards not already found by name, so name matches come
            // first in the result.
            foreach (Model.KnowledgeCard card in list)
            {
                // Tags are a semicolon-separated string; null Tags are treated as empty.
                string[] tags = (card.Tags ?? string.Empty).Split(new char[] { ';' });
                foreach (string tg in tags)
                {
                    if (tg.ToLower() == keyword.Trim().ToLower() && !resultList.Contains(card))
                    {
                        resultList.Add(card);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// 根据cache中的数据通过关键字查找
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public List<Model.KnowledgeCard> SearchKnowledgeCardsByFolder(string keyword, Model.KnowledgeCardFolder folder)
        {
            // Searches the shared cache instead of a passed list, with the same name-then-tag
            // matching as the list overload.
            List<Model.KnowledgeCard> resultList = new List<Model.KnowledgeCard>();
            lock ("cacheKnowledgeCards")
            {
                if (cacheKnowledgeCards.Count == 0)
                {
                    GetKnowledgeCardsByNoDel();
                }
            }
            // A null folder searches every cached card, which can include deleted cards placed
            // there by GetKnowledgeCardsByRecycle.
            if (folder == null)
            {
                foreach (Model.KnowledgeCard item in cacheKnowledgeCards.Values)
                {
                    if (item.CardName.Trim().ToLower().Contains(keyword.Trim().ToLower()))
                    {
                        resultList.Add(item);
                    }
                }

                foreach (Model.KnowledgeCard card in cacheKnowledgeCards.Values)
                {
                    string[] tags = card.Tags.Split(new char[] { ';' });
                    foreach (string tg in tags)
                    {
                        if (tg.ToLower() == keyword.Trim().ToLower() && !resultList.Contains(card))
                        {
                            resultList.Add(card);
                        }
                    }
                }
            }
            else
            {
                // With a folder given, both the name pass and the tag pass first require the
                // card's FolderId to equal the folder's.
                foreach (Model.KnowledgeCard item in cacheKnowledgeCards.Values)
                {
                    if (item.FolderId == folder.FolderId && item.CardName.Trim().ToLower().Contains(keyword.Trim().ToLower()))
                    {
                        resultList.Add(item);
                    }
                }

                foreach (Model.KnowledgeCard card in cacheKnowledgeCards.Values)
                {
                    if (card.FolderId == folder.FolderId)
                    {
                        string[] tags = card.Tags.Split(new char[] { ';' });
                        foreach (string tg in tags)
                        {
                            if (tg.ToLower() == keyword.Trim().ToLower() && !resultList.Contains(card))
                            {
                                resultList.Add(card);
                            }
                        }
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// 从服务端下载知识卡信息
        /// </summary>
        /// <param name="userDataChangeLog"></param>
        /// <returns></returns>
        public Model.KnowledgeCard SynchronizeKnowledgeCard(Ixririo.EvleVo.Model.UserDataChangeLog userDataChangeLog)
        {
            //如果删除
            if (userDataChangeLog.Operation == Ixririo.EvleVo.Model.ChangeOperationType.Delete)
            {
                // For a delete entry, the card is fetched from the server. If a card comes back,
                // it is only soft-deleted locally by setting IsDeleted to 1. When the server
                // returns nothing, local data is left unchanged, and null is returned in both
                // cases.
                Model.KnowledgeCard deleteKnowledgeCard = synchronizeProcess.GetKnowledgeCard(Configuration.UserContext.SessionId, userDataChangeLog.DataId1);
                if (deleteKnowledgeCard != null)
                {
                    deleteKnowledgeCard.IsDeleted = 1;
                    knowledgeCardDAL.Update(deleteKnowledgeCard);
                }
                return null;
            }
            Model.KnowledgeCard downloadKnowledgeCard = knowledgeCardDAL.SelectItemByItemId(userDataChangeLog.DataId1);
            // Both the local and the server copy are read so the branch below can choose between
            // inserting and updating.
            Model.KnowledgeCard serviceKnowledgeCard = synchronizeProcess.GetKnowledgeCard(Configuration.UserContext.SessionId, userDataChangeLog.DataId1);
            if (serviceKnowledgeCard != null)
            {
                if (downloadKnowledgeCard == null)
                {
                    // A card new to this client is inserted as the server sent it and gets one tag
                    // per non-empty entry of its semicolon list. For example, "a;;b" yields tags
                    // "a" and "b".
                    knowledgeCardDAL.Insert(serviceKnowledgeCard);
                    if (!string.IsNullOrEmpty(serviceKnowledgeCard.Tags))
                    {
                        string[] tags = serviceKnowledgeCard.Tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string tag in tags)
                        {
                            bibTagBLL.CreateTag(tag, serviceKnowledgeCard);
                        }
                    }
                }
                else
                {
                    // Existing tag links for the card are cleared first, so tags dropped on the
                    // server also disappear locally before the server's list is recreated.
                    bibTagBLL.DeleteTagXKnowledgeCard(serviceKnowledgeCard);
                    if (!string.IsNullOrEmpty(serviceKnowledgeCard.Tags))
                    {
                        string[] tags = serviceKnowledgeCard.Tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string tag in tags)
                        {
                            bibTagBLL.CreateTag(tag, downloadKnowledgeCard);
                        }
                    }
                    // The server copy replaces the local row.
                    knowledgeCardDAL.Update(serviceKnowledgeCard);
                }

                // None of the writes in this method call Synchronization.Synchronize, unlike the
                // local edit methods. The server copy is returned, and null means nothing was
                // inserted or updated.
                return serviceKnowledgeCard;
            }

            return null;

        }

        /// <summary>
        /// 根据folderId取得卡片
        /// </summary>
        /// <param name="folderId">卡片folderId</param>
        public List<Model.KnowledgeCard> GetKnowledgeCardsByFolderId(Guid folderId)
        {
            // Reads the cache under its lock and fills it synchronously when empty, as
            // GetKnowledgeCardsByIndex does. Unlike getCardListByFolderID, it applies no IsDeleted
            // filter.
            List<Model.KnowledgeCard> listCard = new List<Model.KnowledgeCard>();
            lock ("cacheKnowledgeCards")
            {
            if (cacheKnowledgeCards.Count == 0)
            {
                foreach (Model.KnowledgeCard card in GetKnowledgeCardsByNoDel())
                {
                    cacheKnowledgeCards[card.CardId] = card;
                }
            }

            foreach (DictionaryEntry de in cacheKnowledgeCards)
            {
                if (de.Value is Model.KnowledgeCard)
                {
                    Model.KnowledgeCard tempCard = de.Value as Model.KnowledgeCard;
                    if (tempCard.FolderId == folderId)
                    {
                        listCard.Add(tempCard);
                    }
                }
            }
            }

            return listCard;
        }

        #region 最近阅读的知识卡

        /// <summary>
        /// 获取最近阅读的知识卡
        /// </summary>
        /// <returns></returns>
        public List<Model.KnowledgeCard> GetKnowledgeCardsByReadLast()
        {
            if (cacheKnowledgeCards.Count == 0)
            {
                GetKnowledgeCardsByNoDel();
            }
            List<Model.KnowledgeCard> listKnowledgeCard = new List<Model.KnowledgeCard>();
            foreach (DictionaryEntry item in cacheKnowledgeCards)
            {
                // Only live cards whose ReservedFieldInt equals 1 are candidates for the read
                // list.
                if ((item.Value as Model.KnowledgeCard).IsDeleted == 0 && (item.Value as Model.KnowledgeCard).ReservedFieldInt == 1)
                {
                    listKnowledgeCard.Add(item.Value as Model.KnowledgeCard);
                }
            }
            // The comparison inverts CompareTo, so the card with the latest LastAccessDate sorts
            // first.
            listKnowledgeCard.Sort(new Comparison<Model.KnowledgeCard>(delegate(Model.KnowledgeCard x, Model.KnowledgeCard y)
            {
                int result = x.LastAccessDate.CompareTo(y.LastAccessDate);
                if (result == 0)
                {
                    return 0;
                }
                else if (result > 0)
                {
                    return -1;
                }
                return 1;
            }));
            // At most ten cards are returned. With three candidates, all three come back, and with
            // none the result is empty.
            int returnCount = 10;
            if (listKnowledgeCard.Count < 10)
            {
                returnCount = listKnowledgeCard.Count;
            }
            List<Model.KnowledgeCard> listResultCard = new List<Model.KnowledgeCard>();
            for (int i = 0; i < returnCount; i++)
            {
                listResultCard.Add(listKnowledgeCard[i]);
            }

            return listResultCard;

        }
        #endregion

        /// <summary>
        /// 调取最新知识卡
        /// </summary>
        /// <returns></returns>
        public List<Model.KnowledgeCard> GetknowledgeCardsByNewlast()
        {
            if (cacheKnowledgeCards.Count == 0)
            {
                GetKnowledgeCardsByNoDel();
            }
            List<Model.KnowledgeCard> listKnowledgeCard = new List<Model.KnowledgeCard>();
            foreach (DictionaryEntry item in cacheKnowledgeCards)
            {
                // Every live cached card is a candidate, whatever its CardType or folder.
                if ((item.Value as Model.KnowledgeCard).IsDeleted == 0)
                {
                    listKnowledgeCard.Add(item.Value as Model.KnowledgeCard);
                }
            }
            // Inverting CompareTo puts the newest CreatedDate first, and the first ten are kept
            // below.
            listKnowledgeCard.Sort(new Comparison<Model.KnowledgeCard>(delegate(Model.KnowledgeCard x, Model.KnowledgeCard y)
            {
                int result = x.CreatedDate.CompareTo(y.CreatedDate);
                if (result == 0)
                {
                    return 0;
                }
                else if (result > 0)
                {
                    return -1;
                }
                return 1;
            }));
            int returnCount = 10;
            if (listKnowledgeCard.Count < 10)
            {
                returnCount = listKnowledgeCard.Count;
            }
            List<Model.KnowledgeCard> listResultCard = new List<Model.KnowledgeCard>();
            for (int i = 0; i < returnCount; i++)
            {
                listResultCard.Add(listKnowledgeCard[i]);
            }
            return listResultCard;
        }

        /// <summary>
        /// 获取知识卡数据文件路径
        /// </summary>
        /// <param name="fileId">知识卡ID</param>
        /// <returns></returns>
        public string GetFilePath(Guid fileId)
        {
            // The path is the user's data folder with "\KnowledgeCard" appended, then the card ID
            // in Guid.ToString's hyphenated form as the file name.
            return Path.Combine(Configuration.ConfigurationTools.GetUserData(Configuration.UserContext.Current.UserId) + @"\KnowledgeCard", fileId.ToString());
        }
        /// <summary>
        /// 通过知识卡文件夹ID获取未删除的卡片
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public List<Model.KnowledgeCard> getCardListByFolderID(Guid folderId)
        {
            // 创建查询条件。
            QueryTerms queryTerms = new
                QueryTerms(new Term(typeof(Model.KnowledgeCard), "FolderId", folderId, MatchMode.Equals));
            // Both terms sit in one QueryTerms, and the result comes straight from the store with
            // no sort order, never touching the cache.
            queryTerms.Add(new Term(typeof(Model.KnowledgeCard), "IsDeleted", 0, MatchMode.Equals));
            
            SortOrder priorityOrder = new SortOrder();
            return knowledgeCardDAL.SelectItemSetByQueryTerms(queryTerms, priorityOrder);
        }

        /// <summary>
        /// 筛选各个类型的知识卡
        /// </summary>
        /// <returns></returns>
        public List<Model.KnowledgeCard> SelectCardByTypeAndType()
        {

            return knowledgeCardDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder(), null);
        }

        #endregion

    }
}
