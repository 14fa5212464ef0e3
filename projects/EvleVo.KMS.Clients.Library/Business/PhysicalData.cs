/*
 * Base class for per-entity data access. Its concrete subclass lives in the assembly named by
 * Configuration.Application.DataProvider and is found by reflection. GetInstance caches one
 * instance per entity type and user id, so callers with the same type and user share one provider.
 * Operations throw NotImplementedException by default, so a provider overrides only what it
 * supports.
 */
using System;
using System.Reflection;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using System.Collections.Generic;
using Configuration = EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public abstract class PhysicalData<T>
    {
        #region Staic public access method

        /// <summary>
        /// Static per closed generic type, so each T has its own cache, keyed by type full name and
        /// user id.
        /// </summary>
        private static Dictionary<string, PhysicalData<T>> dictionary = new Dictionary<string, PhysicalData<T>>();

        public SearchedItemHandler OnSearchItemHandler;

        public Guid UserId { get; private set; }

        /// <summary>
        /// Gets the instance of the child class found in the configured data provider assembly.
        /// </summary>
        /// <returns>Child's instance with different class type.</returns>
        public static PhysicalData<T> GetInstance(Guid userId)
        {
            Type thisType = typeof(PhysicalData<T>);
            // The "N" format gives 32 hex digits without hyphens, so the key is the type's full
            // name, a dot, and that string.
            string key = string.Format("{0}.{1}", typeof(T).FullName, userId.ToString("N"));
            lock (dictionary)
            {
                if (!dictionary.ContainsKey(key))
                {
                    Assembly assembly = Assembly.Load(Configuration.Application.DataProvider);
                    foreach (Type type in assembly.GetTypes())
                    {
                        // Matches only direct subclasses of this exact PhysicalData<T>.
                        // CreateInstance needs a public parameterless constructor.
                        if (type.BaseType == thisType)
                        {
                            PhysicalData<T> ins = (PhysicalData<T>)assembly.CreateInstance(type.FullName);
                            ins.UserId = userId;
                            dictionary.Add(key, ins);
                        }
                    }
                }
            }
            // Returns null when the provider assembly holds no matching subclass. Only the first
            // GetInstance for a key loads and scans the assembly; later calls reuse the cached
            // instance.
            if (dictionary.ContainsKey(key))
            {
                return dictionary[key];
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region Abstract method
        public virtual T SelectItemByItemId(Guid itemId) { throw new NotImplementedException(); }
        public virtual T SelectItemByItemId(int itemId) { throw new NotImplementedException(); }
        /// <summary>
        /// Returns an empty list rather than throwing when a subclass does not override it.
        /// </summary>
        public virtual List<Guide> SelectItemSetByQueryTerms(int userId) { return new List<Guide>(); }

        public virtual void Insert(T item) { throw new NotImplementedException(); }
        public virtual void Update(T item) { throw new NotImplementedException(); }

        public virtual void UpdateId(object item, object oldItem) { throw new NotImplementedException(); }
        public virtual void UpdateByOldId(T item) { throw new NotImplementedException(); }

        public virtual void Delete(Guid itemId) { throw new NotImplementedException(); }
        public virtual void Delete(int itemId) { throw new NotImplementedException(); }
        public virtual void Delete(int itemId, int groupId) { throw new NotImplementedException(); }


        public virtual List<T> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder) { throw new NotImplementedException(); }
        public virtual List<T> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem) { throw new NotImplementedException(); }

        #endregion
    }
}
