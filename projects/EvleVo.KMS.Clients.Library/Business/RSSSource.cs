/*
 * Extends the model RSS source with storage through two static DAL objects and keeps every loaded
 * source in the static dicRssSource cache. The static constructor fills that cache and the
 * screening keywords once per process, using DAL instances bound to the user id current when the
 * type is first used. The save variants write the source through dal and differ in whether they
 * queue server synchronization and raise ChangeNotify. Item reads always query itemDal and wrap
 * each model item in a new RSSSourceItem whose Parent is this instance, while CreateItem and
 * Remove also maintain RSSSourceItem.dicRssToItem under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    public class RSSSource : EvleVo.KMS.Clients.Model.RSSSource,
        ISupportChangeNotify<RSSSource>, ISupportChildChangeNotify<RSSSource, RSSSourceItem>
    {
        /// <summary>
        /// Set only by the constructors that take a URL; an instance built with the parameterless
        /// constructor has no agent, so Remove and getNewItemList need one of the other
        /// constructors.
        /// </summary>
        private RSSAgent _agent;
        public RSSAgent Agent { get { return _agent; } }
        public static string BaseRssDataPath = Setting.RssDataPath;

        /// <summary>
        /// While true, Save, OnlySave and SaveOnLocal do nothing; SetAllRead sets it around its
        /// item loop, so saves reached during the loop are skipped and a single save follows.
        /// </summary>
        private bool notSave = false;
        /// <summary>
        /// 方法用于RSS总数
        /// </summary>
        /// <returns></returns>
        public static int GetRssCount()
        {
          // Counts the sources in the store through dal, not the entries in dicRssSource.
          return dal.GetAllSoucesCount();
        }

        /// <summary>
        /// 保存方法
        /// </summary>
        public void Save()
        {
            // Unread below zero is clamped to 0 before writing. Synchronization is queued only
            // when the DAL update reports success, but ChangeNotify is raised either way. OnlySave
            // writes with neither step, and SaveOnLocal writes and notifies without synchronizing.
            if (!notSave)
            {
                if (Unread < 0)
                {
                    this.Unread = 0;
                }
                if (dal.UpdateSouces(this))
                {
                    SynchronizationRssSource(OperationType.Update, this.ID);
                }
                if (ChangeNotify != null)
                {
                    ChangeNotify(this);
                }
            }
        }
        public void OnlySave()
        {
            if (!notSave)
            {
                if (Unread < 0)
                {
                    this.Unread = 0;
                }
                dal.UpdateSouces(this);

            }
        }
        public void SaveOnLocal()
        {
            if (!notSave)
            {
                if (Unread < 0)
                {
                    this.Unread = 0;
                }
                dal.UpdateSouces(this);

                if (ChangeNotify != null)
                {
                    ChangeNotify(this);
                }
            }
        }
        /// <summary>
        /// Both DAL fields are created during type initialization for the user id current then, and
        /// stay bound to it; the as casts yield null if an instance lacks the interface.
        /// </summary>
        private static EvleVo.KMS.Clients.IDataAccess.IRSSSourceDAL dal = PhysicalData<Model.RSSSource>.GetInstance(Configuration.UserContext.Current.UserId) as EvleVo.KMS.Clients.IDataAccess.IRSSSourceDAL;
        private static EvleVo.KMS.Clients.IDataAccess.IRSSSourceItemDAL itemDal = PhysicalData<Model.RSSSourceItem>.GetInstance(Configuration.UserContext.Current.UserId) as EvleVo.KMS.Clients.IDataAccess.IRSSSourceItemDAL;

        private Dictionary<Guid, string> ItemCache = new Dictionary<Guid, string>();

        /// <summary>
        /// Runs after the static field initializers, so dal is ready while dicRssSource and
        /// keywords are still null when InitCache runs.
        /// </summary>
        static RSSSource()
        {
            InitCache();
        }
 
        public RSSSource(string url, Guid sourceID)
        {
            this.SourceUrl = url;
            this.ID = sourceID;
            _agent = new RSSAgent(BaseRssDataPath, this);
        }
        public RSSSource(string url, Guid sourceID, bool keywordsScreen)
        {
            this.SourceUrl = url;
            this.ID = sourceID;
            this.KeywordsScreen = keywordsScreen;
            _agent = new RSSAgent(BaseRssDataPath, this);       
        
        }
        public RSSSource()
        { 
        
        }

        /// <summary>
        /// Create item in current source
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="summary">Summary</param>
        /// <param name="author">Author</param>
        /// <param name="Create">Date</param>
        /// <param name="fileName">Xml file name</param>
        /// <param name="index">Index of Node in Xml file</param>
        /// <param name="link">Link</param>
        /// <returns></returns>
        public RSSSourceItem CreateItem(string title, string summary,string author,DateTime Create , string fileName, int index, string link)
        {
            // The item is stored through itemDal first and keeps the sequence id that call
            // returns. It is then appended to this source's list in RSSSourceItem.dicRssToItem,
            // which is created on first use; the lock covers the whole if/else that follows.
            RSSSourceItem item = new RSSSourceItem();
            item.Author = author;
            item.Title = title;
            item.Summary = summary;
            item.Status = EnumItemStatus.None;
            item.SourceID = this.ID;
            item.DateCreate = Create;
            item.FileName = fileName;
            item.IndexOfFile = index;
            item.Link = link;
            item.SeqID = itemDal.CreateSouceItem(item);
            lock (RSSSourceItem.dicRssToItem)
            if (!RSSSourceItem.dicRssToItem.ContainsKey(this.ID))
            {
                RSSSourceItem.dicRssToItem.Add(this.ID, new List<RSSSourceItem>());
                RSSSourceItem.dicRssToItem[this.ID].Add(item);
            }
            else 
            {
                RSSSourceItem.dicRssToItem[this.ID].Add(item);
            }
            
            return item;
        }
        /// <summary>
        /// Get all item of current source
        /// </summary>
        /// <returns></returns>
        public List<RSSSourceItem> GetItems()
        {
            // Each call queries itemDal and builds new RSSSourceItem objects, so instances from
            // two calls are distinct and changes to one do not show in the other; dicRssToItem is
            // not consulted.
            List<RSSSourceItem> list = new List<RSSSourceItem>();
            PhysicalData<RSSSourceItem> physical = PhysicalData<RSSSourceItem>.GetInstance(Configuration.UserContext.Current.UserId);
           
           
            List<Model.RSSSourceItem> itemList = itemDal.GetAllSouceItem(this.ID);
          
            foreach (Model.RSSSourceItem item in itemList)
            {
                list.Add(new RSSSourceItem()
                {
                    SeqID = item.SeqID,
                    SourceID = item.SourceID,
                    Status = item.Status,
                    Summary = item.Summary,
                    Title = item.Title,
                    Author = item.Author,
                    Link = item.Link,
                    DateCreate = item.DateCreate,
                    ExtInt = item.ExtInt,
                    ExtString = item.ExtString,
                    FileName = item.FileName,
                    IndexOfFile = item.IndexOfFile,
                    Parent = this
                });
            }
            return list;
        }

        /// <summary>
        /// 获取所有订阅类型
        /// </summary>
        /// <returns></returns>
        public List<EvleVo.KMS.Clients.Model.RSSSource> GetAllSourceList() {

            return dal.GetAllSouces();
        }

        public List<RSSSourceItem> GetItemsOrderCache()
        {
            // Uses the same itemDal query and the same field copy as GetItems.
            List<RSSSourceItem> list = new List<RSSSourceItem>();
            PhysicalData<RSSSourceItem> physical = PhysicalData<RSSSourceItem>.GetInstance(Configuration.UserContext.Current.UserId);
          
            List<Model.RSSSourceItem> itemList = itemDal.GetAllSouceItem(this.ID);
           
            foreach (Model.RSSSourceItem item in itemList)
            {
                list.Add(new RSSSourceItem()
                {
                    SeqID = item.SeqID,
                    SourceID = item.SourceID,
                    Status = item.Status,
                    Summary = item.Summary,
                    Title = item.Title,
                    Author = item.Author,
                    Link = item.Link,
                    DateCreate = item.DateCreate,
                    ExtInt = item.ExtInt,
                    ExtString = item.ExtString,
                    FileName = item.FileName,
                    IndexOfFile = item.IndexOfFile,
                    Parent = this
                });
            }
            return list;
        }

        public  bool isSameInAllItem(String title) {
            // Runs one GetItems query per cached source and returns on the first exact,
            // case-sensitive title match; it returns false when no source has the title.
            foreach (RSSSource source in dicRssSource.Values)
            {
                foreach (RSSSourceItem item in source.GetItems())
                {
                    if (item.Title == title)
                    {
                       return true;
                    }
                }
            }
            return false;
        }

         public List<RSSSourceItem> getAllCollectItem()
         {
             // Items are selected by the integer value of the Favorite status, and every returned
             // item gets this instance as Parent, whatever its SourceID.
             List<Model.RSSSourceItem> itemList = itemDal.getAllCollectItem((int)EnumItemStatus.Favorite);

             List<RSSSourceItem> list = new List<RSSSourceItem>();
             foreach (Model.RSSSourceItem item in itemList)
             {
                 list.Add(new RSSSourceItem()
                 {
                     SeqID = item.SeqID,
                     SourceID = item.SourceID,
                     Status = item.Status,
                     Summary = item.Summary,
                     Title = item.Title,
                     Link = item.Link,
                     Author = item.Author,
                     DateCreate = item.DateCreate,
                     ExtInt = item.ExtInt,
                     ExtString = item.ExtString,
                     FileName = item.FileName,
                     IndexOfFile = item.IndexOfFile,
                     Parent = this
                 });
             }
             return list;
         }

        /// <summary>
        /// 方法用于获取未读的RSS列表
        /// </summary>
        /// <returns></returns>
         public List<RSSSourceItem> GetItemsByNoRead()
        {
           List< RSSSourceItem> result = GetItems();

           List<RSSSourceItem> list = new List<RSSSourceItem>();

           foreach (RSSSourceItem r in result)
           {

               // Tests only the Readed bit: an item with it is excluded whatever other flags are
               // set, and an item without it counts as unread.
               if ((r.Status & EnumItemStatus.Readed) == 0)
               {
                   list.Add(r);
               }

           }

           return list;
           
        }
        /// <summary>
        /// 重复的RSS
        /// </summary>
        /// <param name="rssItem"></param>
        /// <returns></returns>
        public bool isSame(EvleVo.KMS.Clients.RSSXMLModule.RSSItem rssItem)
        {
            // Compares titles only, exactly and case-sensitively, against this source's stored
            // items.
            foreach (RSSSourceItem item in  GetItems())
            {
                if(item.Title == rssItem.Title  )
                   return true;
            }
            return false;
        }
        /// <summary>
        /// 删除当前订阅以及订阅下面的所有信息
        /// </summary>
        public void Remove()
        {
           
            // Items are deleted before the source record. The server delete is queued only when
            // the source delete succeeds, while agent data and both cache entries are removed in
            // any case.
            itemDal.DeleteSouceItemBySource(this.ID);
            if (dal.DeleteSouces(this))
            {
                //同步删除服务器上的该RSS和其下的所有Item
                SynchronizationRssSource(OperationType.Delete, this.ID);
            }
            _agent.DeleteAgentInfo();
            if (dicRssSource.ContainsKey(this.ID)) {
                dicRssSource.Remove(this.ID);
            }
            lock (RSSSourceItem.dicRssToItem)
            if (RSSSourceItem.dicRssToItem.ContainsKey(this.ID)) {
                RSSSourceItem.dicRssToItem.Remove(this.ID);
            }
        }
        /// <summary>
        /// 全部设置成已读状态
        /// </summary>
        public void SetAllRead()
        {
            // Saves are suppressed while every item is marked read; Unread is then zeroed and
            // written once with SaveOnLocal, which notifies listeners but queues no
            // synchronization.
            notSave = true;
            foreach (RSSSourceItem item in GetItems())
            {
                item.Read();
            }
            this.Unread = 0;
            notSave = false;
            SaveOnLocal();
        }
        /// <summary>
        /// 清空当前文献
        /// </summary>
        public void ClearAllItem()
        {
            
            // Deletes this source's stored items, resets Unread and saves locally;
            // ChildChangeNotify is then raised with a null child and Remove, so handlers must
            // accept a null child.
            itemDal.DeleteSouceItemBySource(this.ID);
            this.Unread = 0;
            SaveOnLocal();
            if (ChildChangeNotify != null)
            {
                ChildChangeNotify(this, null, EnumChildChangeType.Remove);
            }
        }
        /// <summary>
        /// 传入的RSSSource，都是从网上查来的，所以要保存下来
        /// </summary>
        public void InsertSource(RSSSource source)
        {
            // Acts on the argument, not on this instance: only when the DAL create succeeds is the
            // source cached, queued for server insert and passed to
            // RssManage.SoucesType.QueueRSSSource.
            if (dal.CreateSouces(source))
            {
                AddRss(source);
                SynchronizationRssSource(OperationType.Insert, source.ID);
                RssManage.SoucesType.QueueRSSSource(source);
            }
        }

        public Int32 GetNoReadCount(Guid sourceID) {
            int count = 0;
            itemDal.getAllItemByString(sourceID);
            return count;
        
        }
        #region ISupportChangeNotify<RSSSource> 成员

        public event ChangeNotifyHandle<RSSSource> ChangeNotify;

        #endregion
        #region ISupportChildChangeNotify<RSSSource,RSSSourceItem> 成员

        public event ChildChangeNotifyHandle<RSSSource, RSSSourceItem> ChildChangeNotify;
        public void OnChildChange(RSSSourceItem child)
        {
            // Raises ChildChangeNotify with Update for one changed child; with no subscribers
            // nothing happens.
            if (ChildChangeNotify != null)
            {
                ChildChangeNotify(this, child, EnumChildChangeType.Update);
            }
        }

        #endregion
        #region 处理数据
        /// <summary>
        /// 同步新增、修改和删除的RSSSource
        /// </summary>
        /// <param name="operationType"></param>
        /// <param name="rssSourceId"></param>
        public static void SynchronizationRssSource(OperationType operationType, Guid rssSourceId)
        {
            // Queues an insert, update or delete of one source id with the synchronization layer,
            // under the RssSource item type.
            Synchronization.Synchronize(ItemType.RssSource, rssSourceId, operationType);
        }
        public static RSSSource GetRSSSourceById(Guid rssID) {
            // Returns null when the id is not cached; the instance method getSourceByID does the
            // same lookup.
            if (dicRssSource.ContainsKey(rssID)) {
                return dicRssSource[rssID];
            }
            return null;
        }
        #endregion
        #region 方法
      


        #region 改变抓取器

        /// <summary>
        /// Process-wide cache of sources keyed by ID, filled by InitCache and changed by AddRss,
        /// UpdateRSS, InitData and Remove; it is a plain Dictionary shared by all instances.
        /// </summary>
        public static Dictionary<Guid, RSSSource> dicRssSource = null;
      

        public static void InitCache()
        {
            // Fills the cache only while it is null, so later calls leave an existing dictionary
            // untouched. Each entry is built with the three-argument constructor, which also
            // creates its agent, and Add throws if the store returns a duplicate ID.
            if (dicRssSource == null)
            {
                dicRssSource = new Dictionary<Guid, RSSSource>();

               List<Model.RSSSource> lsit = dal.GetAllSouces();

               foreach (Model.RSSSource source in lsit)
               {
                   dicRssSource.Add(source.ID, new RSSSource(source.SourceUrl, source.ID, source.KeywordsScreen)
                   {
                       ID = source.ID,
                       LastUpdate = source.LastUpdate,
                       SourceName = source.SourceName,
                       SourceUrl = source.SourceUrl,
                       TTL = source.TTL,
                       TypeID = source.TypeID,
                       DateCreate = source.DateCreate,
                       DefaultBibligraphyType = source.DefaultBibligraphyType,
                       DefaultMediaName = source.DefaultMediaName,
                       Unread = source.Unread,
                       Deleted = source.Deleted,
                       ExtInt = source.ExtInt,
                       ExtString = source.ExtString,
                       KeywordsScreen = source.KeywordsScreen
                   });
               }
            }
            #region 初始化屏蔽关键字
            if (keywords == null) {
                 // RemoveEmptyEntries drops empty pieces, so "ads;;promo;" yields two keywords.
                 keywords = Setting.ScreeningKeywords.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
           
            #endregion
        }
        public static RSSSource[] GetAllRSSSource()
        {
            
            // Copies the current values into a new array, so later cache changes do not show in
            // the result; GetAllRSSSourceList does the same with a list.
            RSSSource[] result = new RSSSource[dicRssSource.Values.Count];
            
            dicRssSource.Values.CopyTo(result,0);
            return result;
        }
        public static List<RSSSource> GetAllRSSSourceList() {
            List<RSSSource> list = new List<RSSSource>();
            list.AddRange( dicRssSource.Values);
            return list;
        }
        public void AddRss(RSSSource souce)
        {
            // Inserts the source or replaces the entry under its ID; like UpdateRSS, it changes
            // only the cache, not the store.
            if (!dicRssSource.ContainsKey(souce.ID))
            {
                dicRssSource.Add(souce.ID, souce);
            }
            else
            {
                dicRssSource.Remove(souce.ID);
                dicRssSource.Add(souce.ID, souce);
            }
        }
        /// <summary>
        /// 更新所有RSS
        /// </summary>
        public void UpdateAllRSS()
        {
            // For each cached source with KeywordsScreen set, the flag is cleared and written
            // through OnlySave(RSSSource), without synchronization or notification, and the source
            // is collected. The second loop hands the collected sources to UpdateRSS, which
            // removes and re-adds keys; doing that while enumerating dicRssSource itself would
            // throw InvalidOperationException.
            if (dicRssSource == null || dicRssSource.Count == 0)
            {
                InitCache();
            }
            Dictionary<Guid, RSSSource> _ss = new Dictionary<Guid, RSSSource>();
            foreach (KeyValuePair<Guid, RSSSource> v in dicRssSource)
            {
                if (v.Value.KeywordsScreen)
                {
                    v.Value.KeywordsScreen = false;
                    OnlySave(v.Value);
                    _ss.Add(v.Key, v.Value);
                }                   
            }
            foreach (KeyValuePair<Guid, RSSSource> v in _ss)
            {
                UpdateRSS(v.Value);
            }         
        }
        /// <summary>
        /// 只保存一个item不修改缓存 
        /// </summary>
        /// <param name="item"></param>
        public void OnlySave(RSSSource item) {
            // Writes the given source as it is, ignoring notSave and without clamping Unread.
            dal.UpdateSouces(item);
        }
        public static string[] keywords = null;
        /// <summary>
        /// True when any keyword occurs as a case-sensitive substring of the title or the
        /// description: with keywords ads and promo, the title "Big promo today" returns true. A
        /// null title or description throws once there is a keyword to test.
        /// </summary>
        public bool isKeywordsScreen(string title,string description) {
            if (keywords == null) {
                keywords = Setting.ScreeningKeywords.Split(new char[]{';'});
            }
            if (keywords != null) {
                foreach (string keyword in keywords) {
                    if (title.Contains(keyword) || description.Contains(keyword))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public void UpdateRSS(RSSSource rss)
        {
            // Same upsert as AddRss: afterwards the cache holds rss under its ID.
            if (dicRssSource.ContainsKey(rss.ID))
            {
                dicRssSource.Remove(rss.ID);
                dicRssSource.Add(rss.ID, rss);
            }
            else
            {
                dicRssSource.Add(rss.ID, rss);
            }

        }
        public void InitData() { 
          // Adds every source returned by RSSSourceType.GetSouces; Add throws ArgumentException
          // for an ID that is already cached.
          List<RSSSource> list =  new RSSSourceType().GetSouces();
          foreach (RSSSource ss in list) {
              dicRssSource.Add(ss.ID,ss);
          }
        }
        /// <summary>
        /// 获取当前订阅中不在最新XML里的条目
        /// </summary>
        /// <returns></returns>
        public Dictionary<Guid, List<Model.RSSSourceItem>> getNewItemList()
        {
            // The result has a single key, this ID. It maps to stored non-favorite items whose
            // titles are missing from the titles the agent loads from the file named by
            // getSourceNewXML. With stored titles A, B and C, file titles B and C, and A not a
            // favorite, the list is [A].
            Dictionary<Guid, List<Model.RSSSourceItem>> newDic = new Dictionary<Guid, List<Model.RSSSourceItem>>();

            newDic.Add(this.ID, new List<Model.RSSSourceItem>());

            List<string> strlist = _agent.LoadRSSDataByXML(getSourceNewXML(), this);

            List<Model.RSSSourceItem> itemList = itemDal.GetAllSouceItem(this.ID);
            foreach (Model.RSSSourceItem item in itemList)
            {
                if (!strlist.Contains(item.Title) )
                {
                    if ((item.Status & EnumItemStatus.Favorite) == 0)
                    {
                        if (newDic.ContainsKey(this.ID))
                        {
                            newDic[this.ID].Add(item);
                        }
                        else
                        {
                            newDic.Add(this.ID, new List<Model.RSSSourceItem>());
                              
                           
                            newDic[this.ID].Add(item);
                        }
                    }
                }
            }
            return newDic;
        }
        /// <summary>
        /// 每个XML文件最后更新的文章信息
        /// </summary>
        /// <returns></returns>
        public String getSourceNewXML()
        {
            string xmlBasePath = string.Empty;
            // Returns the FileName of the first item in the order itemDal gives, or an empty
            // string when the source has no items.
            List<Model.RSSSourceItem> itemList = itemDal.GetAllSouceItem(this.ID);
            if (itemList.Count > 0)
            {
                xmlBasePath = itemList[0].FileName;
            }
            return xmlBasePath;
        }

        /// <summary>
        /// 获取所有新的未被屏蔽的新闻
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<RSSSourceItem>> getNoWorthList()
        {
            // Collects the getNewItemList results of every cached source into one list and returns
            // a one-entry dictionary keyed by source count and item count: 3 sources yielding 5
            // items give "3&5". unReadCount counts collected items regardless of read status, and
            // each item gets this instance as Parent, not its own source.
            Dictionary<Guid, List<Model.RSSSourceItem>> dic = null;
            Dictionary<string, List<RSSSourceItem>> newDic = new Dictionary<string, List<RSSSourceItem>>();
            List<RSSSourceItem> list = new List<RSSSourceItem>();
            int sourceCount = 0;
            int unReadCount = 0;
            RSSSourceItem rssi;
            foreach (RSSSource source in dicRssSource.Values)
            {
                sourceCount++;

                dic = source.getNewItemList();
                foreach (Model.RSSSourceItem item in dic[source.ID])
                {
                    unReadCount++;
                    rssi = new RSSSourceItem()
                    {
                        SeqID = item.SeqID,
                        SourceID = item.SourceID,
                        Status = item.Status,
                        Summary = item.Summary,
                        Title = item.Title,
                        Link = item.Link,
                        Author = item.Author,
                        DateCreate = item.DateCreate,
                        ExtInt = item.ExtInt,
                        ExtString = item.ExtString,
                        FileName = item.FileName,
                        IndexOfFile = item.IndexOfFile,
                        Parent = this

                    };
                    list.Add(rssi);
                }
            }
            newDic.Add(sourceCount + "&" + unReadCount, list);
            return newDic;
        }
        public RSSSource getSourceByID(Guid sourceID) {
            if (dicRssSource.ContainsKey(sourceID)) {
                return dicRssSource[sourceID];
            }
            return null;
        }

        #endregion
        #endregion 
    }
}
