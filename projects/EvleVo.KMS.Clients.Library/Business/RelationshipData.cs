/*
 * Base class for relationship data access: adding, removing and querying links of type T. It is
 * resolved the same way as PhysicalData, by reflection from the assembly named by
 * Configuration.Application.DataProvider, and cached per relationship type and user. Each
 * operation throws NotImplementedException unless the provider subclass overrides it.
 */
using System;
using System.Reflection;

using System.Collections.Generic;

using EvleVo.KMS.Clients;

using Configuration = EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
	public abstract class RelationshipData<T>
	{
        #region Private variable

        /// <summary>
        /// One cache per closed generic type. Each key (the type's full name, a dot, and the user
        /// id in 32-digit "N" form) maps to its instance.
        /// </summary>
        private static Dictionary<String, RelationshipData<T>> dictionary = new Dictionary<string, RelationshipData<T>>();

        #endregion

        #region Properties

        public Guid UserId { get; private set; }

        #endregion

        #region Static public access method

        /// <summary>
        /// Gets the instance of the child class found in the configured data provider assembly.
        /// </summary>
        /// <returns>Child's instance with different class type.</returns>
		public static RelationshipData<T> GetInstance(Guid userId)
		{
			Type thisType = typeof(RelationshipData<T>);
            string Key = String.Format("{0}.{1}", typeof(T).FullName, userId.ToString("N"));
			lock (dictionary)
            {
                if (!dictionary.ContainsKey(Key))
                {
                    Assembly assembly = Assembly.Load(Configuration.Application.DataProvider);
                    foreach (Type type in assembly.GetTypes())
                    {
                        // Only types that derive directly from RelationshipData<T> qualify. Each
                        // match is created with its parameterless constructor and stamped with the
                        // user id.
                        if (type.BaseType == thisType)
						{
							RelationshipData<T> ins = (RelationshipData<T>)assembly.CreateInstance(type.FullName);
                            ins.UserId = userId;
							dictionary.Add(Key, ins);
                        }
                    }
                }
            }
			// Null means no matching subclass was found; the assembly scan runs only while the key
			// is absent from the cache.
			if(dictionary.ContainsKey(Key))
				return dictionary[Key];
			else
				return null;
		}

		#endregion Static public access method
      
        #region Abstract	method

        /// <summary>
        /// Adds a relationship.
        /// </summary>
        public virtual void Add(T relationship) { throw new NotImplementedException(); }

        /// <summary>
        /// Removes relationship.
        /// </summary>
        public virtual void Remove(T relationship) { throw new NotImplementedException(); }

        /// <summary>
        /// select relationship by terms
        /// </summary>
        public virtual List<T> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder) { throw new NotImplementedException(); }

        #endregion

    }
}
