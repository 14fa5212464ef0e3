/*
 * Represents an RSS source category that persists through the type data layer and is mirrored in a
 * lazily built, process-wide cache of all types. The nested cache loads every type on first use
 * and indexes them by ID and by parent ID; the indexer and GetSubtype read from it, while
 * getAllSouceTypeByParentID queries storage directly and returns fresh copies. Create, Save and
 * Delete write to storage and, on success, queue a synchronization record through
 * SynchronizationRssSourceType. Sources are resolved through RSSSource's own lookup, and adding or
 * changing a source raises ChildChangeNotify with Add or Update.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.IDataAccess;

namespace EvleVo.KMS.Clients.Business
{
    public class RSSSourceType : Model.RSSSourceType, ISupportChangeNotify<RSSSourceType>, ISupportChildChangeNotify<RSSSourceType, RSSSource>
    {
        #region 私有属性
        /// <summary>
        /// Data-access objects come from PhysicalData for the current user and are obtained per
        /// instance.
        /// </summary>
        private IRSSSourceTypeDAL typeDal = PhysicalData<Model.RSSSourceType>.GetInstance(UserContext.Current.UserId) as IRSSSourceTypeDAL;

        private IRSSSourceDAL sourceDal = PhysicalData<Model.RSSSource>.GetInstance(UserContext.Current.UserId) as IRSSSourceDAL;
        #endregion

        public RSSSourceType(Guid typeID, string typeName)
        {
            this.ID = typeID;
            this.Name = typeName;
        }

        public RSSSourceType()
        {

        }

        /// <summary>
        /// Reads only the shared cache, not this object, and returns null for unknown IDs.
        /// </summary>
        public RSSSourceType this[Guid typeID]
        {
            get
            {
                if (RssSoucesTypeCache.Instance.typeMapping.ContainsKey(typeID))
                {
                    return RssSoucesTypeCache.Instance.typeMapping[typeID];
                }
                return null;
            }
        }


        #region HyperLibraryRSS
        /// <summary>
        /// Children from the cache keyed by this ID; the cached list itself is returned, so a
        /// caller that modifies it changes the cache.
        /// </summary>
        public List<RSSSourceType> GetSubtype()
        {
            if (RssSoucesTypeCache.Instance.subTypeMapping.ContainsKey(this.ID))
            {
                return RssSoucesTypeCache.Instance.subTypeMapping[this.ID];
            }
            return new List<RSSSourceType>();
        }

        /// <summary>
        /// Identity is the ID alone, so cache objects and fresh copies from storage compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is RSSSourceType && this.ID.Equals(((RSSSourceType)obj).ID);
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        /// <summary>
        /// The new category becomes a child of this one. It is cached and synchronisation is
        /// queued only when the insert succeeds, but the object is returned either way.
        /// </summary>
        public RSSSourceType CreateType(string name)
        {
            RSSSourceType type = new RSSSourceType(Guid.NewGuid(), name);
            type.LastUpdate = DateTime.Now;
            type.ParentID = this.ID;
            type.DateCreate = DateTime.Now;
            type.Deleted = false;
            type.ExtInt = 0;
            type.ExtString =string.Empty;
            if (typeDal.CreateSouceType(type))
            {
                RssSoucesTypeCache.Instance.Add(type);
                SynchronizationRssSourceType(OperationType.Insert, type.ID);
            }
            return type;
        }
        /// <summary>
        /// Checks names among this type's direct children read from storage; the comparison is
        /// exact and case-sensitive.
        /// </summary>
        public bool isRepeatTypeName(string name)
        {
            List<RSSSourceType> typeList = this.getAllSouceTypeByParentID();
            foreach (RSSSourceType type in typeList)
            {
                if (type.Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The cache entry is dropped before the store delete, so it stays dropped even when the
        /// delete returns false; synchronization is queued only on success.
        /// </summary>
        public bool Delete()
        {
            RssSoucesTypeCache.Instance.Remove(this);
            bool result = typeDal.DeleteSouceType(this);
            if(result)
            {
                SynchronizationRssSourceType(OperationType.Delete,this.ID);
            }
            return result;
        }
        /// <summary>
        /// Listeners are notified only after a successful update, and after synchronization has
        /// been queued.
        /// </summary>
        public bool Save()
        {
            bool result = false;
            result= typeDal.UpdateSouceType(this);
            if(result)
            {
               SynchronizationRssSourceType(OperationType.Update,this.ID);
            }
            if (result)
            {
                if (ChangeNotify != null)
                {
                    ChangeNotify(this);
                }
            }
            return result;
        }
        /// <summary>
        /// Builds new Business objects from storage on each call; they are not the instances held
        /// in the cache.
        /// </summary>
        public List<RSSSourceType> getAllSouceTypeByParentID()
        {
            List<Model.RSSSourceType> OriginalTypeList = typeDal.GetAllSouceTypeByParentID(this.ID);
            List<RSSSourceType> resultList = new List<RSSSourceType>();
            Model.RSSSourceType originalType;
            for (int i = 0; i < OriginalTypeList.Count; i++)
            {
                originalType = OriginalTypeList[i];
                resultList.Add(new RSSSourceType(originalType.ID, originalType.Name)
                {
                    ID = originalType.ID,
                    LastUpdate = originalType.LastUpdate,
                    Name = originalType.Name
                    ,
                    Order = originalType.Order,
                    ParentID = originalType.ParentID,
                    DateCreate = originalType.DateCreate,
                    Deleted = originalType.Deleted,
                    ExtInt = originalType.ExtInt,
                    ExtString = originalType.ExtString
                }
                    );
            }
            return resultList;
        }
        /// <summary>
        /// Finds the first free number for a "(n)" suffix among the names of this type's children.
        /// </summary>
        public int GetMaxNumber()
        {
            typeDal.GetAllSouceTypeByParentID(this.ID);
            List<RSSSourceType> typeList = getAllSouceTypeByParentID();
            List<int> numberList = new List<int>();
            // Matches a trailing number in parentheses. A name without one yields an empty match
            // value, which int.Parse rejects, so the catch records 0; a number too large for int
            // is also recorded as 0.
            Regex rg = new Regex(@"\(\d+\)$");
            Match match;
            foreach (RSSSourceType type in typeList)
            {
                match = rg.Match(type.Name);
                if (match != null)
                {
                    try
                    {
                        numberList.Add(int.Parse(match.Value.Replace("(", "").Replace(")", "")));
                    }
                    catch {numberList.Add(0);
                           continue; 
                    }
                }
            }
            // No children at all, so numbering starts at 1.
            if (numberList.Count == 0)
            {
                return 1;
            }
            int[] intarry = numberList.ToArray();
            int flage, i, temp;
            // In-place ascending sort: each pass swaps smaller values into position flage.
            for (flage = 0; flage < intarry.Length; flage++)
            {
                for (i = flage; i < intarry.Length; i++)
                {
                    if (intarry[flage] > intarry[i])
                    {
                        temp = intarry[i];
                        intarry[i] = intarry[flage];
                        intarry[flage] = temp;
                    }
                }

            }
            int maxNumber = 0;
            // Returns one past the first value followed by a gap, or one past the largest. E.g.
            // names X, X(1), X(2), X(4) give [0,1,2,4] and result 3; [0,1] gives 2; [1,1] gives 2
            // because a difference of 0 is no gap.
            for (int j = 0; j < intarry.Length; j++)
            {
                if (j + 1 == intarry.Length)
                {
                    maxNumber = intarry[j] + 1;
                    break;
                    ;
                }
                if (intarry[j + 1] - intarry[j] > 1)
                {
                    maxNumber = intarry[j] + 1;
                    break;
                    ;
                }
            }
            if (maxNumber == 0)
            {
                maxNumber = 1;
            }
            return maxNumber;
        }
        /// <summary>
        /// Takes the IDs of this type's sources from storage and returns what
        /// RSSSource.GetRSSSourceById gives for each.
        /// </summary>
        public List<RSSSource> GetSouces()
        {
            List<RSSSource> list = new List<RSSSource>();
            List<Model.RSSSource> SourceList = sourceDal.GetSoucesByTypeID(this.ID);
            foreach (Model.RSSSource s in SourceList)
            {
                list.Add(RSSSource.GetRSSSourceById(s.ID));
            }
            return list;
        }



        public List<RSSSource> GetAllSouces()
        {
            return RSSSource.GetAllRSSSourceList();
        }

        /// <summary>
        /// Checks the URL against every source of every type, not just this one, with an exact
        /// string comparison.
        /// </summary>
        public bool isRepeatURL(string url)
        {
            List<RSSSource> sourceList =GetAllSouces();
            foreach (RSSSource source in sourceList)
            {
                if (source.SourceUrl.ToString() == url)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Only builds the object; nothing is stored until InsertSource or AddSouces.
        /// </summary>
        public RSSSource CreateSouces(string Url, string name)
        {
            return new RSSSource(Url, Guid.NewGuid()) { SourceName = name, DefaultMediaName = name, TypeID = this.ID };
        }

        /// <summary>
        /// Persists a new source and queues its synchronization only when the insert succeeds.
        /// </summary>
        public void InsertSource(RSSSource source)
        {
            if (sourceDal.CreateSouces(source))
            {
                RSSSource.SynchronizationRssSource(OperationType.Insert, source.ID);
            }
        }

        /// <summary>
        /// Moves the source into this type, persists it through RSSSource.Save, then raises
        /// ChildChangeNotify with Add.
        /// </summary>
        public void AddSouces(RSSSource source)
        {
            source.TypeID = this.ID;
            source.Save();
            if (ChildChangeNotify != null)
            {
                ChildChangeNotify(this, source, EnumChildChangeType.Add);
            }
        }

        public event ChangeNotifyHandle<RSSSourceType> ChangeNotify;

        public event ChildChangeNotifyHandle<RSSSourceType, RSSSource> ChildChangeNotify;

        /// <summary>
        /// Called by child sources after they change; forwards it as an Update child notification.
        /// </summary>
        public void OnChildChange(RSSSource child)
        {
            if (ChildChangeNotify != null)
            {
                ChildChangeNotify(this, child, EnumChildChangeType.Update);
            }
        }
        public static void SynchronizationRssSourceType(OperationType operationType, Guid rssSourceTypeId)
        {  
            Synchronization.Synchronize(ItemType.RssSourceType, rssSourceTypeId, operationType);
        }

        /// <summary>
        /// Built once when Instance is first touched, so types created after that reach it only
        /// through Add.
        /// </summary>
        private class RssSoucesTypeCache
        {

            public static RssSoucesTypeCache Instance = new RssSoucesTypeCache();

            private IRSSSourceTypeDAL dal = PhysicalData <Model.RSSSourceType>.GetInstance(UserContext.Current.UserId) as IRSSSourceTypeDAL;
            /// <summary>
            /// ID to type.
            /// </summary>
            public Dictionary<Guid, RSSSourceType> typeMapping = new Dictionary<Guid, RSSSourceType>();

            /// <summary>
            /// Parent ID to direct children, in load and add order.
            /// </summary>
            public Dictionary<Guid, List<RSSSourceType>> subTypeMapping = new Dictionary<Guid, List<RSSSourceType>>();


            public RssSoucesTypeCache()
            {
                CacheAll();
            }

            /// <summary>
            /// Rejects an ID already present and returns false, leaving both maps unchanged;
            /// otherwise indexes the type by ID and appends it to its parent's list.
            /// </summary>
            public bool Add(RSSSourceType type)
            {
                if (this.typeMapping.ContainsKey(type.ID))
                {
                    return false;
                }
                this.typeMapping.Add(type.ID, type);

                if (!subTypeMapping.ContainsKey(type.ParentID))
                {
                    subTypeMapping.Add(type.ParentID, new List<RSSSourceType>());
                }

                subTypeMapping[type.ParentID].Add(type);

                return true;
            }

            public bool Remove(RSSSourceType type)
            {
                if (this.typeMapping.ContainsKey(type.ID))
                {
                    this.typeMapping.Remove(type.ID);
                }

                if (this.subTypeMapping.ContainsKey(type.ParentID))
                {
                    // Removes every child entry with this ID; the i-- after RemoveAt keeps the
                    // loop from skipping the element that shifts into slot i.
                    for (int i = 0; i < this.subTypeMapping[type.ParentID].Count; i++)
                    {
                        if (this.subTypeMapping[type.ParentID][i].ID == type.ID)
                        {
                            this.subTypeMapping[type.ParentID].RemoveAt(i);
                            i--;
                        }

                    }
                }
                // Returns true whether or not anything was found.
                return true;
            }

            /// <summary>
            /// Loads all stored types and wraps each as a Business object; a repeated ID is dropped
            /// by Add.
            /// </summary>
            private void CacheAll()
            {
                Model.RSSSourceType originalType;
                foreach (Model.RSSSourceType type in dal.GetAllSouceType())
                {
                    originalType = type;
                    this.Add(new RSSSourceType(originalType.ID, originalType.Name)
                        {
                            ID = originalType.ID,
                            LastUpdate = originalType.LastUpdate,
                            Name = originalType.Name
                            ,
                            Order = originalType.Order,
                            ParentID = originalType.ParentID,
                            DateCreate = originalType.DateCreate,
                            Deleted = originalType.Deleted,
                            ExtInt = originalType.ExtInt,
                            ExtString = originalType.ExtString
                        }
                    );
                    
                }
            }
        }
    }
}
