/*
 * Serves city records and keeps them consistent when they change. Reads go through the static
 * cityDAL and countryDAL instances: GetAllCityItems attaches each city's country name, and
 * GetCityItemsByKeyWords filters that in-memory result. Writes go through AddCity, UpdateCity and
 * DeleteCity, with CheckCityName as the duplicate test to run before an add or update. Deleting a
 * city first removes the Publisher and GrantDrgreeUnit rows that point at it, inside one
 * transaction. All four data-access instances are static, so every CityBLL and the static
 * GetCityByCityName share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 城市
    /// </summary>
    public class CityBLL
    {
        /// <summary>
        /// Static initializers run once per type, so these four instances are bound to the UserId
        /// that is current when CityBLL is first touched, not to the user current at each call.
        /// </summary>
        private static PhysicalData<City> cityDAL = PhysicalData<City>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<Country> countryDAL = PhysicalData<Country>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<Publisher> publisherDAL = PhysicalData<Publisher>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<GrantDrgreeUnit> grantDrgreeUnitDAL = PhysicalData<GrantDrgreeUnit>.GetInstance(UserContext.Current.UserId);

        #region 获取数据

        /// <summary>
        /// 获取所有城市
        /// </summary>
        /// <returns></returns>
        public List<City> GetAllCityItems()
        {
            // Cities come back sorted by CityName ascending; an empty QueryTerms selects every
            // row.
            SortField sortField =new SortField(typeof(City),"CityName",SortDirection.Ascending);
            SortOrder order=new SortOrder(sortField);
            List<City> cityList = cityDAL.SelectItemSetByQueryTerms(new QueryTerms(), order);
            for (int i = 0; i < cityList.Count; i++)
            {
                // One country lookup runs per city. A city whose CountryId finds no row gets an
                // empty CountryName rather than null, which keeps the ToLower calls in
                // GetCityItemsByKeyWords from failing.
                Country country = countryDAL.SelectItemByItemId(cityList[i].CountryId);
                if (country == null)
                {
                    cityList[i].CountryName = "";
                }
                else
                {
                    cityList[i].CountryName = country.CountryName;
                }
            }
            return cityList;
        }

        /// <summary>
        /// 通过关键字获取city集合
        /// </summary>
        /// <param name="keyWords">关键字（小写）</param>
        /// <param name="list">city集合（小写）</param>
        /// <returns></returns>
        public List<City> GetCityItemsByKeyWords(string keyWords, List<City> list)
        {
            // Matching is a case-insensitive substring search over six name fields. An empty
            // keyword matches every city, because Contains("") is true. All six fields must be
            // non-null since ToLower is called on each; GetAllCityItems, the usual source of list,
            // guarantees this for CountryName.
            keyWords = keyWords.ToLower();
            List<City> cityList = new List<City>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].CityName.ToLower().Contains(keyWords) ||
                    list[i].CityEnName.ToLower().Contains(keyWords) ||
                    list[i].ProvinceName.ToLower().Contains(keyWords) ||
                    list[i].ProvinceEnName.ToLower().Contains(keyWords) ||
                    list[i].ProvinceShortName.ToLower().Contains(keyWords) ||
                    list[i].CountryName.ToLower().Contains(keyWords)
                    )
                {
                    // Matches keep the order of the input list, and the input list itself is not
                    // changed.
                    cityList.Add(list[i]);
                }
            }
            return cityList;
        }

        /// <summary>
        /// 通过城市名获取城市
        /// </summary>
        /// <param name="cityName">城市名</param>
        /// <returns></returns>
        public static City GetCityByCityName(string cityName)
        {
            QueryTerms queryTerms = new QueryTerms();
            // The same text is tested against both CityName and CityEnName, and the second term is
            // added with the flag true, as CheckCityName does for its name terms.
            Term termCityName = new Term(typeof(City), "CityName", cityName, MatchMode.Equals);
            Term termCityEnName = new Term(typeof(City), "CityEnName", cityName, MatchMode.Equals);
            queryTerms.Add(termCityName);
            queryTerms.Add(termCityEnName,true);
            City city = null;
            List<City> list = cityDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            // No sort order is given, so when several rows match, the data layer decides which
            // comes first; null means no match.
            if (list.Count > 0)
            {
                city = list[0];
            }
            return city;
        }

        /// <summary>
        /// 通过国家ID查找城市
        /// </summary>
        /// <param name="countryId">国家ID</param>
        /// <returns></returns>
        public List<City> GetCityByCountryId(Guid countryId)
        {
            QueryTerms queryTerms = new QueryTerms();
            Term termCityName = new Term(typeof(City), "CountryId", countryId, MatchMode.Equals);
            queryTerms.Add(termCityName);
            // The result is unsorted.
            return cityDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        #endregion

        #region 维护数据

        /// <summary>
        /// 添加城市
        /// </summary>
        /// <param name="city">city</param>
        public void AddCity(City city)
        {
            if (city == null)
            {
                throw new ArgumentNullException("city");
            }
            cityDAL.Insert(city);
        }

        /// <summary>
        /// 更新城市
        /// </summary>
        /// <param name="city">city</param>
        public void UpdateCity(City city)
        {
            if (city == null)
            {
                throw new ArgumentNullException("city");
            }
            cityDAL.Update(city);
        }

        /// <summary>
        /// 删除城市
        /// </summary>
        /// <param name="cityId">city Id</param>
        public void DeleteCity(Guid cityId)
        {
            // Guid.Empty is rejected with ArgumentNullException, the same exception type AddCity
            // and UpdateCity use for a null city.
            if (cityId == Guid.Empty)
            {
                throw new ArgumentNullException("cityId");
            }

            // The dependent rows are looked up before the transaction opens; only the deletes run
            // inside it.
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(Publisher), "CityId", cityId, MatchMode.Equals), true);
            List<Publisher> publishers = publisherDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            QueryTerms queryTerms2 = new QueryTerms();
            queryTerms2.Add(new Term(typeof(GrantDrgreeUnit), "CityId", cityId, MatchMode.Equals), true);
            List<GrantDrgreeUnit> grantDegreeUnits = grantDrgreeUnitDAL.SelectItemSetByQueryTerms(queryTerms2, new SortOrder());

            // Dependents are deleted before the city itself. Complete is reached only after every
            // delete returns, so an exception from any of them leaves the scope uncompleted, and
            // work enlisted in it is rolled back on dispose.
            using (System.Transactions.TransactionScope transactionScope = new System.Transactions.TransactionScope())
            {
                for (int i = 0; i < publishers.Count; i++)
                {
                    publisherDAL.Delete(publishers[i].PublisherId);
                }

                for (int i = 0; i < grantDegreeUnits.Count; i++)
                {
                    grantDrgreeUnitDAL.Delete(grantDegreeUnits[i].GrantDrgreeUnitId);
                }

                cityDAL.Delete(cityId);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// 查询city是否重复
        /// </summary>
        /// <param name="city"></param>
        /// <param name="isUpdate">isUpdateIssue为真时表示为更新操作 </param>
        /// <returns></returns>
        public City CheckCityName(City city, bool isUpdate)
        {
            // Returns the first existing city whose name or English name clashes with city, or
            // null when none does; city must not be null.
            QueryTerms queryTerms = new QueryTerms();
            if (isUpdate)
            {
                // For an update, the two name terms sit in their own nested QueryTerms, and the
                // CityId Unequals term is added beside that group. This keeps the row being edited
                // from being reported as a duplicate of itself.
                QueryTerms queryTerms1 = new QueryTerms();

                queryTerms1.Add(new Term(typeof(City), "CityName", city.CityName, MatchMode.Equals), true);
                queryTerms1.Add(new Term(typeof(City), "CityEnName", city.CityEnName, MatchMode.Equals), true);
                queryTerms.Add(queryTerms1);
                queryTerms.Add(new Term(typeof(City), "CityId", city.CityId, MatchMode.Unequals));
            }
            else
            {
                queryTerms.Add(new Term(typeof(City), "CityName", city.CityName, MatchMode.Equals), true);
                queryTerms.Add(new Term(typeof(City), "CityEnName", city.CityEnName, MatchMode.Equals), true);
            }
            List<City> list = cityDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 通过城市ID获取城市名 
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public City GetCityByID(Guid ID)
        {
            
            // Returns the whole City the data layer gives for this id; the caller reads the name
            // from it.
            return cityDAL.SelectItemByItemId(ID);
        }

        #endregion
    }
}
