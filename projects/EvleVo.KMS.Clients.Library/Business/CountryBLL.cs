/*
 * Provides country lookups and edits plus a cascading country delete. It builds QueryTerms and
 * SortOrder queries and runs them through static PhysicalData instances for Country, City,
 * Publisher and GrantDrgreeUnit. DeleteCountry walks each city of the country and removes its
 * Publisher and GrantDrgreeUnit rows, then the city, then the country, all inside one
 * TransactionScope. CheckCountryName looks for another country with the same Chinese or English
 * name.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using System.Transactions;

namespace EvleVo.KMS.Clients.Business
{
    public class CountryBLL
    {
        /// <summary>
        ///获取国家列表
        /// </summary>
        /// <returns></returns>
        public List<Country> GetAllCountryItems()
        {
            // An empty QueryTerms selects every country, ordered by CountryName ascending.
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Country), "CountryName", SortDirection.Ascending));
            return countryDAL.SelectItemSetByQueryTerms(new QueryTerms(),sortOrder);
        }
        
        /// <summary>
        /// 根据关键词从国家列表获取符合条件的对象列表
        /// </summary>
        /// <param name="keyWords"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<Country> GetCountryItemsByKeyWords(string keyWords,List<Country> list)
        {
            // Filters an in-memory list, keeping its order, by case-insensitive substring match on
            // CountryName, CountryEnName, CountryShortName or ISOName; e.g. chi matches
            // CountryEnName China. An empty keyword matches every item; a null keyword or null
            // field throws.
            keyWords=keyWords.ToLower();
            List<Country> listResult = new List<Country>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].CountryName.ToLower().Contains(keyWords)||
                    list[i].CountryEnName.ToLower().Contains(keyWords)||
                    list[i].CountryShortName.ToLower().Contains(keyWords)||
                    list[i].ISOName.ToLower().Contains(keyWords))
                    listResult.Add(list[i]);
            }
            return listResult;
        }
        /// <summary>
        /// 根据关键词获取国家
        /// </summary>
        public static Country GetCountryItemsByKeyWords(string keyWords)
        {
            
                // Exact (Equals) match on CountryName and CountryShortName; returns the first row
                // found, or null when there is none.
                QueryTerms terms = new QueryTerms();
                Term term = new Term(typeof(EvleVo.KMS.Clients.Model.Country), "CountryName", keyWords, MatchMode.Equals);
                Term term1 = new Term(typeof(EvleVo.KMS.Clients.Model.Country), "CountryShortName", keyWords, MatchMode.Equals);
                terms.Add(term);
                terms.Add(term1,true);

                Country result = null;
                List<Country> resultLst = countryDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                if (resultLst.Count > 0)
                {
                    result = resultLst[0];
                }

                return result;


           
        }
        /// <summary>
        /// Static fields, initialized once with the user id current when the class is first used,
        /// and shared by every instance and by the static lookup.
        /// </summary>
        private static PhysicalData<EvleVo.KMS.Clients.Model.City> cityDAL = PhysicalData<EvleVo.KMS.Clients.Model.City>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<EvleVo.KMS.Clients.Model.Country> countryDAL = PhysicalData<EvleVo.KMS.Clients.Model.Country>.GetInstance(UserContext.Current.UserId);

        private static PhysicalData<EvleVo.KMS.Clients.Model.Publisher> publisherDAL = PhysicalData<EvleVo.KMS.Clients.Model.Publisher>.GetInstance(UserContext.Current.UserId);

        private static PhysicalData<EvleVo.KMS.Clients.Model.GrantDrgreeUnit> grantDrgreeUnitDAL = PhysicalData<EvleVo.KMS.Clients.Model.GrantDrgreeUnit>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// 根据国家的ID获取该国家下的城市。
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public List<City> GetCityByCountryId(Guid countryId)
        {
            // Cities whose CountryId equals the given id, in the default order.
            QueryTerms terms = new QueryTerms();
            terms.Add(new Term(typeof(City), "CountryId", countryId, MatchMode.Equals), true);
            return cityDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }
        /// <summary>
        /// 新增一个国家
        /// </summary>
        /// <param name="country"></param>
        public void AddCountry(Country country)
        {
            // Null is rejected before reaching the data layer; no duplicate-name check is made
            // here, that is CheckCountryName's job.
            if (country == null)
                {
                    throw new ArgumentNullException("country");
                }
            countryDAL.Insert(country);

            }

        /// <summary>
        /// 更新国家信息
        /// </summary>
        /// <param name="country"></param>
        public void UpdateCountry(Country country)
        {
            if (country == null)
                {
                    throw new ArgumentNullException("country");
                }
                countryDAL.Update(country);
        }

        /// <summary>
        /// 删除一个国家
        /// </summary>
        /// <param name="countryId"></param>
        public void DeleteCountry(Guid countryId)
        {
            // Guid.Empty is rejected, reported as ArgumentNullException.
            if (countryId == Guid.Empty)
            {
                throw new ArgumentNullException("countryId");
            }

            // Every select and delete below runs in one TransactionScope. Child rows are removed
            // before their city, and every city before the country.
            using (TransactionScope scope = new TransactionScope())
            {
                QueryTerms cityQueryTerms = new QueryTerms();
                cityQueryTerms.Add(new Term(typeof(City), "CountryId", countryId, MatchMode.Equals), true);
                List<City> citys = cityDAL.SelectItemSetByQueryTerms(cityQueryTerms, new SortOrder());

                //迭代删除该国家下的所有城市、出版商和学位授予单位

                for (int i = 0; i < citys.Count; i++)
                {
                    QueryTerms pubQueryTerms = new QueryTerms();
                    pubQueryTerms.Add(new Term(typeof(Publisher), "CityId", citys[i].CityId, MatchMode.Equals), true);
                    List<Publisher> pubs = publisherDAL.SelectItemSetByQueryTerms(pubQueryTerms, new SortOrder());
                    for (int j = 0; j < pubs.Count; j++)
                    {
                        publisherDAL.Delete(pubs[j].PublisherId);
                    }

                    QueryTerms grantQueryTerms = new QueryTerms();
                    grantQueryTerms.Add(new Term(typeof(GrantDrgreeUnit), "CityId", citys[i].CityId, MatchMode.Equals), true);
                    List<GrantDrgreeUnit> grants = grantDrgreeUnitDAL.SelectItemSetByQueryTerms(grantQueryTerms, new SortOrder());
                    for (int j = 0; j < grants.Count; j++)
                    {
                        grantDrgreeUnitDAL.Delete(grants[j].GrantDrgreeUnitId);
                    }
                    cityDAL.Delete(citys[i].CityId);
                }
                //删除国家
                countryDAL.Delete(countryId);
                // Reached only if every delete succeeded; disposing the scope without this call
                // does not commit any of them.
                scope.Complete();
            }

        }
        /// <summary>
        /// 检查该国家的中文名或者英文名是否已经存在
        /// </summary>
        /// <param name="country"></param>
        /// <param name="isUpdate"></param>
        /// <returns></returns>
        public Country CheckCountryName(Country country,bool isUpdate)
        {
            // When updating, the two name terms form one nested group combined with CountryId
            // Unequals, so the edited country is not reported as its own duplicate; when adding,
            // both name terms go in directly. Returns the first match or null; a null country
            // throws.
            QueryTerms queryTerms = new QueryTerms();
            if (isUpdate)
            {
                 QueryTerms terms = new QueryTerms();
                terms.Add(new Term(typeof(Country), "CountryName", country.CountryName, MatchMode.Equals), true);
                 terms.Add(new Term(typeof(Country), "CountryEnName", country.CountryEnName, MatchMode.Equals), true);

                 queryTerms.Add(terms);
                queryTerms.Add(new Term(typeof(Country), "CountryId", country.CountryId, MatchMode.Unequals));
            }
            else
            {
                queryTerms.Add(new Term(typeof(Country), "CountryName", country.CountryName, MatchMode.Equals), true);
                queryTerms.Add(new Term(typeof(Country), "CountryEnName", country.CountryEnName, MatchMode.Equals), true);
               
            }
            List<Country> result = countryDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (result.Count > 0)
            {
                return result[0];
            }
            return null;
        }
     }
}
