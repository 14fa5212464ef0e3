/*
 * Wraps a stored RSS feed item with persistence and read and favourite state changes, and keeps a
 * process-wide map from each source ID to its items. The static constructor starts a background
 * thread that fills that map from every source's ordered cache, so static queries made before it
 * finishes see only the sources added so far. Instance changes go through Save, which writes via
 * the item data layer and then raises ChangeNotify and the parent source's OnChildChange. The
 * static query methods take a copied key list from the map and then ask each RSSSource for its
 * current items.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.IDataAccess;




namespace EvleVo.KMS.Clients.Business
{
    public class RSSSourceItem : Model.RSSSourceItem, ISupportChangeNotify<RSSSourceItem>
    {

        /// <summary>
        /// Data-access objects are fetched per instance for the current user; the as-cast yields
        /// null if the returned object lacks the expected interface.
        /// </summary>
        private EvleVo.KMS.Clients.IDataAccess.IRSSSourceItemDAL dal = PhysicalData<Model.RSSSourceItem>.GetInstance(UserContext.Current.UserId) as EvleVo.KMS.Clients.IDataAccess.IRSSSourceItemDAL;

        private EvleVo.KMS.Clients.IDataAccess.IRSSSourceDAL itemDal = PhysicalData<Model.RSSSource>.GetInstance(UserContext.Current.UserId) as EvleVo.KMS.Clients.IDataAccess.IRSSSourceDAL;

        /// <summary>
        /// Set by callers or by ConvertToBibligraphy(true); when null, Save skips the parent
        /// notification and ConvertToBibligraphy() returns null.
        /// </summary>
        public RSSSource Parent { get; set; }

        private Dictionary<Guid, RSSSource> sourceDic = new Dictionary<Guid, RSSSource>();

        /// <summary>
        /// Source ID to items, shared by all instances and guarded by locking the dictionary
        /// itself; membership tests use Equals, so SourceID plus SeqID identifies an item.
        /// </summary>
        public static Dictionary<Guid, List<RSSSourceItem>> dicRssToItem = new Dictionary<Guid, List<RSSSourceItem>>();

        static RSSSourceItem()
        {
            InitItem();
        }

       /// <summary>
       /// Linear scan over all sources from the data layer; returns a new Business RSSSource copied
       /// field by field, or null when no source has this item's SourceID.
       /// </summary>
       public RSSSource getParent()
        {
            List<Model.RSSSource> allSource =itemDal.GetAllSouces();
            foreach(Model.RSSSource sour in allSource)
            {
                if (sour.ID == this.SourceID)
                {
                    return new RSSSource(sour.SourceUrl, sour.ID) { ID = sour.ID, LastUpdate = sour.LastUpdate, SourceName = sour.SourceName, SourceUrl = sour.SourceUrl,
                        TTL = sour.TTL, TypeID = sour.TypeID, DateCreate = sour.DateCreate, DefaultBibligraphyType = sour.DefaultBibligraphyType, DefaultMediaName = sour.DefaultMediaName, Unread = sour.Unread,
                        Deleted = sour.Deleted, ExtInt = sour.ExtInt, ExtString = sour.ExtString };
                }
            }
            return null;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // Persist first, then notify, so listeners see a state that is already stored.
            dal.UpdateSouceItem(this);
            if (ChangeNotify != null)
            {
                ChangeNotify(this);
            }
            if (Parent != null)
            {
                Parent.OnChildChange(this);
            }
        }

        /// <summary>
        /// Two items are equal when SourceID and SeqID both match; GetHashCode uses SourceID alone,
        /// which stays consistent because equal items share a SourceID.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            RSSSourceItem item = obj as RSSSourceItem;
            return this.SourceID.Equals(item.SourceID) && object.Equals(this.SeqID, item.SeqID);
        }

        public override int GetHashCode()
        {
            return SourceID.GetHashCode();
        }

        public void Remove()
        {
            // Deletes from storage, then drops the matching entry from the shared map under its
            // lock.
            dal.DeleteSouceItem(this);

            lock (dicRssToItem)
            if (dicRssToItem.ContainsKey(this.SourceID) && dicRssToItem[this.SourceID].Contains(this))
            {
                dicRssToItem[this.SourceID].Remove(this);
            }

        }


        /// <summary>
        /// 将该项置成已读
        /// </summary>
        public void Read()
        {
            // Saves only on a real change: if Status already holds Readed, nothing is written or
            // notified.
            if ((this.Status & EnumItemStatus.Readed) != EnumItemStatus.Readed)
            {
                this.Status |= EnumItemStatus.Readed;

                Save();
            }
        }


        /// <summary>
        /// 将该项置成未读
        /// </summary>
        public void UnRead()
        {
            if ((this.Status & EnumItemStatus.Readed) == EnumItemStatus.Readed)
            {
                // The check above guarantees the bit is set, so XOR here clears Readed rather than
                // toggling it on.
                this.Status ^= EnumItemStatus.Readed;

                Save();
            }
        }

        /// <summary>
        /// 将该项置为收藏
        /// </summary>
        public void Favorite()
        {
            if ((this.Status & EnumItemStatus.Favorite) != EnumItemStatus.Favorite)
            {
                this.Status |= EnumItemStatus.Favorite;

                Save();
            }
        }

        /// <summary>
        /// 取消该项的收藏
        /// </summary>
        public void UnFavorite()
        {
            if ((this.Status & EnumItemStatus.Favorite) == EnumItemStatus.Favorite)
            {
                // Same clear-by-XOR pattern as UnRead, guarded by the set-bit check.
                this.Status ^= EnumItemStatus.Favorite;

                Save();
            }
        }


        /// <summary>
        /// Delegates conversion to the parent source's agent; without a Parent there is nothing to
        /// convert with.
        /// </summary>
        public object ConvertToBibligraphy()
        {
            if (Parent == null)
            {
                return null;
            }
            return Parent.Agent.ConvertToBibligraphy(this);
        }
        public object ConvertToBibligraphy(bool isCollect)
        {
            if (isCollect)
            {
                // Collect mode replaces Parent with a fresh copy from getParent before converting.
                Parent = getParent();
                return Parent.Agent.ConvertToBibligraphy(this);
            }
            else
            {
                if (Parent == null)
                {
                    return null;
                }
                return Parent.Agent.ConvertToBibligraphy(this);
            }
        }

        public event ChangeNotifyHandle<RSSSourceItem> ChangeNotify;

        /// <summary>
        /// Runs on a background thread so the static constructor returns at once. The lock is taken
        /// per source, so readers can interleave between sources; the Contains check keeps a
        /// repeated run from adding the same item twice.
        /// </summary>
        public static void InitItem()
        {
            Thread thread = new Thread(new ParameterizedThreadStart((obj) =>
                {
                    List<RSSSource> sources = RSSSource.GetAllRSSSourceList();
                    foreach (RSSSource source in sources)
                    lock (dicRssToItem)
                    {
                        if (!dicRssToItem.ContainsKey(source.ID))
                        {
                            dicRssToItem.Add(source.ID, new List<RSSSourceItem>());
                        }
                        foreach (RSSSourceItem item in source.GetItemsOrderCache())
                        {
                            if (!dicRssToItem[source.ID].Contains(item))
                            {
                                dicRssToItem[source.ID].Add(item);
                            }
                        }
                    }
                }));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Returns a snapshot of the keys so callers can iterate while the loader thread keeps
        /// adding.
        /// </summary>
        private static List<Guid> GetSourceKeys()
        {
            lock (dicRssToItem)
            {
                return new List<Guid>(dicRssToItem.Keys);
            }
        }

        /// <summary>
        /// The map supplies only source IDs; items come from each source's GetItems, and those
        /// without the Readed bit are kept.
        /// </summary>
        public static List<RSSSourceItem> GetUnRead()
        {
            List<RSSSourceItem> itemList = new List<RSSSourceItem>();
            foreach (Guid key in GetSourceKeys())
            {
                RSSSource source = RSSSource.GetRSSSourceById(key);
                if (source != null)
                {
                    foreach (RSSSourceItem item in source.GetItems())
                    {
                        if ((item.Status & EnumItemStatus.Readed) == 0)
                        {
                            itemList.Add(item);
                        }
                    }
                }
            }
            return itemList;
        }

        /// <summary>
        /// Same walk as GetUnRead, keeping items with the Favorite bit set.
        /// </summary>
        public static List<RSSSourceItem> GetCollect()
        {
            List<RSSSourceItem> itemList = new List<RSSSourceItem>();
            foreach (Guid key in GetSourceKeys())
            {
                RSSSource source = RSSSource.GetRSSSourceById(key);
                if (source != null)
                {
                    foreach (RSSSourceItem item in source.GetItems())
                    {
                        if ((item.Status & EnumItemStatus.Favorite) != 0)
                        {
                            itemList.Add(item);
                        }
                    }
                }
            }
            return itemList;
        }


        /// <summary>
        /// Parses the source's new-items XML into titles, then picks the cached items in the map
        /// whose Title equals one of them.
        /// </summary>
        public static List<RSSSourceItem> GetNew()
        {
            List<RSSSourceItem> needList = new List<RSSSourceItem>();
            foreach (Guid key in GetSourceKeys())
            {
                RSSSource source = RSSSource.GetRSSSourceById(key);
                if (source != null)
                {
                    List<string> titleList = source.Agent.LoadRSSDataByXML(source.getSourceNewXML(), source);
                    getItemBYNew(dicRssToItem[key],titleList ,ref needList);

                }
            }
            return needList;
        }
        /// <summary>
        /// Adds an item once per matching title, so a title listed twice in titleList adds the same
        /// item twice; the list passed by ref is only appended to.
        /// </summary>
        private static void getItemBYNew(List<RSSSourceItem> ItemList,List<string> titleList,ref List<RSSSourceItem> list)
        {
           
            foreach (RSSSourceItem item in ItemList)
            {
                foreach (string str in titleList)
                {
                    if (item.Title == str)
                    {
                        list.Add(item);
                    }
                }
            }
            
        }
        /// <summary>
        /// Counts by enumerating every known source; an ID that GetRSSSourceById cannot resolve
        /// adds nothing.
        /// </summary>
        public static int GetAllItemCount()
        {
            int i = 0;
            foreach (Guid key in GetSourceKeys())
            {
                RSSSource source = RSSSource.GetRSSSourceById(key);
                if (source != null)
                {
                    foreach (RSSSourceItem item in source.GetItems())
                    {
                        i++;
                    }
                }
            }
            return i;
        }

        public static List<RSSSourceItem> getAllItem()
        {
             List<RSSSourceItem> itemList = new List<RSSSourceItem>();
            foreach (Guid key in GetSourceKeys())
            {
                RSSSource source = RSSSource.GetRSSSourceById(key);
                if (source != null)
                {
                    foreach (RSSSourceItem item in source.GetItems())
                    {
                        itemList.Add(item);
                     
                    }
                }
            }
            return itemList;
        }

        /// <summary>
        /// Returns every item whose SeqID matches no entry in NeedList, comparing SeqID only, not
        /// SourceID. E.g. items with SeqIDs 1, 2, 3 and a NeedList holding 2 give items 1 and 3.
        /// Cost grows with all items times NeedList size.
        /// </summary>
        public static List<RSSSourceItem> GetListBySpiceList(List<RSSSourceItem> NeedList)
        {
            List<RSSSourceItem> waiteList = new List<RSSSourceItem>();
            List<RSSSourceItem> prentList = getAllItem();
            bool isHave = false;
            foreach(RSSSourceItem prent in prentList)
            {
                isHave = false;
                foreach(RSSSourceItem need in NeedList)
                {
                    if(prent.SeqID==need.SeqID)
                    {
                        isHave =true;
                        break;
                    }
                }    
                    if(!isHave)
                    {
                        waiteList.Add(prent);
                    }
            }
            return waiteList;
        }

        /// <summary>
        /// Runs on the thread pool. Locking the source serialises concurrent calls for it so the
        /// Unread decrement is not lost; Unread drops only if the item was unread, but the source
        /// is saved locally either way.
        /// </summary>
        public static void InsertQueue(RSSSourceItem item,RSSSource RSSSource1)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback((obj) => {
                lock (RSSSource1)
                {
                    if ((item.Status & EnumItemStatus.Readed) != EnumItemStatus.Readed)
                    {
                        item.Read();
                        RSSSource1.Unread--;
                    }
                    RSSSource1.SaveOnLocal();
                }
            }));
        }
    }
}
