using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its callers (InitialData, ResolversRenewal, Searcher,
    // IsIEByResolver, the client's database tree): static helpers over the stored resolvers.
    public class ResolversBLL
    {
        private static PhysicalData<Resolvers> resolversDAL = PhysicalData<Resolvers>.GetInstance(UserContext.Current.UserId);

        public static List<Resolvers> GetAllResolvers()
        {
            return resolversDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
        }

        /// <summary>
        /// The resolvers stored in the database (the ones the bundled online databases are matched to).
        /// </summary>
        public static List<Resolvers> GetResolversByDocument()
        {
            return GetAllResolvers();
        }

        public static Resolvers GetResolverByResolverId(Guid resolverId)
        {
            return resolversDAL.SelectItemByItemId(resolverId);
        }

        /// <summary>
        /// Removes the resolver and its configuration items.
        /// </summary>
        public static void DelResolver(Resolvers resolver)
        {
            ResolverConfiguresBLL.DeleteResolverConfiguresByResolverId(resolver.ResolverID);
            resolversDAL.Delete(resolver.ResolverID);
        }

        public static void InsertOrUpdate(Resolvers resolver)
        {
            if (GetResolverByResolverId(resolver.ResolverID) == null)
            {
                resolversDAL.Insert(resolver);
            }
            else
            {
                resolversDAL.Update(resolver);
            }
        }
    }
}
