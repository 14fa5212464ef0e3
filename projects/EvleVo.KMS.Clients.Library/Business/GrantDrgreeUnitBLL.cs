/*
 * Reads and maintains degree-granting unit records through a per-user data-access object, and
 * fills each unit's city and country names from the related city and country tables.
 * GetAllGrantDrgreeUnitItems loads and enriches the full list, and
 * GetGrantDrgreeUnitItemsByKeyWords filters such a list in memory, relying on those filled-in
 * names. The remaining methods look units up by name, check for name clashes before saving, and
 * pass inserts, updates and deletes straight to the data-access object.
 */
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class GrantDrgreeUnitBLL
    {
        /// <summary>
        /// The three data-access objects are static. They are obtained once, with the user id that
        /// is current when the class is first used, and are shared by all instances.
        /// </summary>
        static PhysicalData<GrantDrgreeUnit> grantDrgreeUnitDAL = PhysicalData<GrantDrgreeUnit>.GetInstance(UserContext.Current.UserId);
        static PhysicalData<City> cityDAL = PhysicalData<City>.GetInstance(UserContext.Current.UserId);
        static PhysicalData<Country> countryDAL = PhysicalData<Country>.GetInstance(UserContext.Current.UserId);
        public List<GrantDrgreeUnit> GetAllGrantDrgreeUnitItems()
        {
            // The table stores no country name (it is looked up through the city below), so the
            // units are sorted by their own name.
            SortOrder so = new SortOrder(new SortField(typeof(GrantDrgreeUnit), "GrantDrgreeUnitName", SortDirection.Ascending));
            List<GrantDrgreeUnit> list = grantDrgreeUnitDAL.SelectItemSetByQueryTerms(new QueryTerms(), so);
            for (int i = 0; i < list.Count; i++)
            {
                // Each unit costs one city lookup and, when the city exists, one more country
                // lookup.
                City city = cityDAL.SelectItemByItemId(list[i].CityId);
                if (city == null)
                {
                    // A missing city or country leaves empty strings rather than null, so the
                    // keyword filter can call ToLower on these names.
                    list[i].CityName = "";
                    list[i].CityEnName = "";
                    list[i].CountryName = "";
                }
                else
                {
                    list[i].CityName = city.CityName;
                    list[i].CityEnName = city.CityEnName;
                    Country country = countryDAL.SelectItemByItemId(city.CountryId);
                    if (country == null)
                    {
                        list[i].CountryName = "";
                    }
                    else
                    {
                        list[i].CountryName = country.CountryName;
                    }
                }
            }
            return list;
        }
        public List<GrantDrgreeUnit> GetGrantDrgreeUnitItemsByKeyWords(string keyWords, List<GrantDrgreeUnit> list)
        {
            // Matching is a case-insensitive substring test over both unit names and the city and
            // country names, so the keyword "uni" matches a unit named "University". An empty
            // keyword matches every unit, and the input order is kept.
            keyWords = keyWords.ToLower();
            List<GrantDrgreeUnit> newList = new List<GrantDrgreeUnit>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].GrantDrgreeUnitName.ToLower().Contains(keyWords) ||
                    list[i].GrantDrgreeUnitEnName.ToLower().Contains(keyWords) ||
                    list[i].CityName.ToLower().Contains(keyWords) ||
                    list[i].CityEnName.ToLower().Contains(keyWords) ||
                    list[i].CountryName.ToLower().Contains(keyWords)
                    )
                {
                    newList.Add(list[i]);
                }
            }
            return newList;
        }
        public static GrantDrgreeUnit GetGrantDrgreeUnitItemsByName(string grantDrgreeUnitName)
        {
            QueryTerms qt = new QueryTerms();
            Term t;
            t = new Term(typeof(GrantDrgreeUnit), "GrantDrgreeUnitName", grantDrgreeUnitName, MatchMode.Equals);
            Term t2 = new Term(typeof(GrantDrgreeUnit), "GrantDrgreeUnitEnName", grantDrgreeUnitName, MatchMode.Equals);
            qt.Add(t);
            qt.Add(t2, true);
            GrantDrgreeUnit grantDrgreeUnit = null;
            // No sort order is given here. The first returned row is taken, or null when nothing
            // matches.
            List<GrantDrgreeUnit> list = grantDrgreeUnitDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
            if (list.Count > 0)
            {
                grantDrgreeUnit = list[0];
            }
            return grantDrgreeUnit;
        }
        public void AddGrantDrgreeUnit(GrantDrgreeUnit grantDrgreeUnit)
        {
            if (grantDrgreeUnit == null)
            {
                throw new ArgumentNullException("grantDrgreeUnit");
            }
            grantDrgreeUnitDAL.Insert(grantDrgreeUnit);
        }
        public void UpdateGrantDrgreeUnit(GrantDrgreeUnit grantDrgreeUnit)
        {
            if (grantDrgreeUnit == null)
            {
                throw new ArgumentNullException("grantDrgreeUnit");
            }
            grantDrgreeUnitDAL.Update(grantDrgreeUnit);
        }
        public void DeleteGrantDrgreeUnit(Guid grantDrgreeUnitId)
        {
            // An empty id is rejected before any delete is attempted.
            if (grantDrgreeUnitId == Guid.Empty)
            {
                throw new ArgumentNullException("grantDrgreeUnitId");
            }
            grantDrgreeUnitDAL.Delete(grantDrgreeUnitId);
        }
        public GrantDrgreeUnit CheckGrantDrgreeUnitName(GrantDrgreeUnit grantDrgreeUnit, bool isUpdate)
        {

            QueryTerms qt = new QueryTerms();
            // When updating, the unit's own id is excluded, so the unit does not clash with its
            // own stored record.
            if (isUpdate)
            {
                QueryTerms qt2 = new QueryTerms();
                qt2.Add(new Term(typeof(GrantDrgreeUnit), "GrantDrgreeUnitName", grantDrgreeUnit.GrantDrgreeUnitName, MatchMode.Equals), true);
                qt2.Add(new Term(typeof(GrantDrgreeUnit), "GrantDrgreeUnitEnName", grantDrgreeUnit.GrantDrgreeUnitEnName, MatchMode.Equals), true);
                qt.Add(qt2);
                qt.Add(new Term(typeof(GrantDrgreeUnit), "GrantDrgreeUnitId", grantDrgreeUnit.GrantDrgreeUnitId, MatchMode.Unequals));
            }
            else
            {

                qt.Add(new Term(typeof(GrantDrgreeUnit), "GrantDrgreeUnitName", grantDrgreeUnit.GrantDrgreeUnitName, MatchMode.Equals), true);
                qt.Add(new Term(typeof(GrantDrgreeUnit), "GrantDrgreeUnitEnName", grantDrgreeUnit.GrantDrgreeUnitEnName, MatchMode.Equals), true);
            }
            List<GrantDrgreeUnit> list = grantDrgreeUnitDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
            // Returns the first unit matched by the name terms, or null when none is found.
            if (list.Count > 0)
            {
                return list[0];
            }
            else
            {
                return null;
            }
        }
    }
}
