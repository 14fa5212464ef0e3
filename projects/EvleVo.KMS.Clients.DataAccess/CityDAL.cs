/*
 * Maps City rows between City objects and the database that DatabaseFactory.CreateDatabase()
 * returns when called with no argument, with CityId as the key. Lookups by id run a reader and map
 * its first row, list queries fill a DataSet whose rows are mapped one by one, and each write runs
 * a single parameterised statement. None of the implemented methods reads before writing or raises
 * change events, and Update and Delete discard the affected-row count, so an id that matches
 * nothing passes silently.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Ixririo.EvleVo.Model;

using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class CityDAL : PhysicalData<City>
    {
        #region SQL Templates
        private const string SQL_SELECT_CITY_ITEM_BYCITYID = "SELECT CityId, CityName, CityEnName, ProvinceName, ProvinceEnName, ProvinceShortName, CountryId FROM City WHERE CityId  =  @" + "CityId";
        /// <summary>
        /// The VALUES list takes all seven columns from parameters, so an insert must supply CityId
        /// along with the names and CountryId.
        /// </summary>
        private const string SQL_INSERT_CITY_ITEM = "INSERT INTO City (CityId, CityName, CityEnName, ProvinceName, ProvinceEnName, ProvinceShortName, CountryId) VALUES (@" + "CityId" + ", @" + "CityName" + ", @" + "CityEnName" + ", @" + "ProvinceName" + ", @" + "ProvinceEnName" + ", @" + "ProvinceShortName" + ", @" + "CountryId" + ")";
        /// <summary>
        /// Every column except CityId is overwritten from the item, so fields left unset on the
        /// item replace the stored values; callers should load the City, change it and pass it back
        /// whole.
        /// </summary>
        private const string SQL_UPDATE_CITY_ITEM_BYCITYID = "UPDATE City SET CityName = @" + "CityName" + ", CityEnName = @" + "CityEnName" + ", ProvinceName = @" + "ProvinceName" + ", ProvinceEnName = @" + "ProvinceEnName" + ", ProvinceShortName = @" + "ProvinceShortName" + ", CountryId = @" + "CountryId" + " WHERE CityId = @" + "CityId";
        private const string SQL_DELETE_CITY_ITEM_BYCITYID = "DELETE FROM City WHERE CityId = @" + "CityId" + "";
        /// <summary>
        /// string.Format fills {0} with the query terms and {1} with the sort order as text, so
        /// both must render as clauses valid after FROM City.
        /// </summary>
        private const string SQL_SELECT_CITY_ITEMS = "SELECT CityId, CityName, CityEnName, ProvinceName, ProvinceEnName, ProvinceShortName, CountryId FROM City {0} {1}";
        #endregion SQL Templates 

        #region CommonData implementation
        /// <summary>
        /// 读取一条记录
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public override City SelectItemByItemId(Guid itemId)
        {
            // No UserId is passed here, unlike the BibTag and JournalName lookups, so every City
            // method uses the factory's parameterless database.
            Database database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_CITY_ITEM_BYCITYID))
            {
                // The Guid id goes to a parameter declared as DbType.String, the same pairing
                // Insert, Update and Delete use.
                database.AddInParameter(dbCommand, "CityId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped; with no row the method returns null after the
                    // using blocks dispose the reader and command.
                    if (reader.Read())
                    {
                        return CreateCityByIDataReader(reader);
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// 插入一条记录
        /// </summary>
        /// <param name="item"></param>
        public override void Insert(City item)
        {
            Database database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_CITY_ITEM))
            {
                // CityId is supplied by the caller; nothing here generates it or checks whether
                // the id already exists.
                database.AddInParameter(dbCommand, "CityId", DbType.String, item.CityId);
                database.AddInParameter(dbCommand, "CityName", DbType.String, item.CityName);
                database.AddInParameter(dbCommand, "CityEnName", DbType.String, item.CityEnName);
                database.AddInParameter(dbCommand, "ProvinceName", DbType.String, item.ProvinceName);
                database.AddInParameter(dbCommand, "ProvinceEnName", DbType.String, item.ProvinceEnName);
                database.AddInParameter(dbCommand, "ProvinceShortName", DbType.String, item.ProvinceShortName);
                // CountryId is written as given; nothing here checks it against any other table.
                database.AddInParameter(dbCommand, "CountryId", DbType.String, item.CountryId);

                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 根据主键更新一条记录
        /// </summary>
        /// <param name="item"></param>
        public override void Update(City item)
        {
            Database database = DatabaseFactory.CreateDatabase();
            
            // All seven parameters are bound, one for the WHERE clause and six for the SET list.
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_CITY_ITEM_BYCITYID))
            {
                database.AddInParameter(dbCommand, "CityId", DbType.String, item.CityId);
                database.AddInParameter(dbCommand, "CityName", DbType.String, item.CityName);
                database.AddInParameter(dbCommand, "CityEnName", DbType.String, item.CityEnName);
                database.AddInParameter(dbCommand, "ProvinceName", DbType.String, item.ProvinceName);
                database.AddInParameter(dbCommand, "ProvinceEnName", DbType.String, item.ProvinceEnName);
                database.AddInParameter(dbCommand, "ProvinceShortName", DbType.String, item.ProvinceShortName);
                database.AddInParameter(dbCommand, "CountryId", DbType.String, item.CountryId);

                // The affected-row count is discarded, so an item whose CityId matches no row
                // updates nothing and raises no error.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 根据主键删除一条记录
        /// </summary>
        /// <param name="itemId"></param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_CITY_ITEM_BYCITYID))
            {
                database.AddInParameter(dbCommand, "CityId", DbType.String, itemId);

                // As with Update, the row count is ignored, so deleting an unknown id completes
                // without error.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        

        /// <summary>
        /// 根据条件查询符合条件的City集合
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序</param>
        /// <returns></returns>
        public override List<City> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            // Built empty first, so a query that matches no rows returns an empty list rather than
            // null.
            List<City> itemList = new List<City>();

            Database database = DatabaseFactory.CreateDatabase();
            // The query and sort text from string.Format reach the database verbatim, with no
            // parameters bound.
            DataSet ds = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_CITY_ITEMS, queryTerms, sortOrder));
            foreach(DataRow reader in ds.Tables[0].Rows)
            {
                // Each DataRow goes through the DataRow overload of the mapper.
                itemList.Add(CreateCityByIDataReader(reader));
            }
            
            return itemList;
        }

        /// <summary>
        /// 创建City对象并赋值
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static City CreateCityByIDataReader(IDataReader reader)
        {
            // Maps the reader's current row, so the caller must have called Read and got true
            // first.
            City item = new City();
            
            // CityId and CountryId are parsed with new Guid, so a NULL or unparsable value in
            // either column throws FormatException; the text columns are copied with ToString and
            // do not throw on NULL.
            item.CityId = new Guid(reader["CityId"].ToString());
            item.CityName = reader["CityName"].ToString();
            item.CityEnName = reader["CityEnName"].ToString();
            item.ProvinceName = reader["ProvinceName"].ToString();
            item.ProvinceEnName = reader["ProvinceEnName"].ToString();
            item.ProvinceShortName = reader["ProvinceShortName"].ToString();
            item.CountryId = new Guid(reader["CountryId"].ToString());

            return item;
        }

        private static City CreateCityByIDataReader(DataRow reader)
        {
            // Mirrors the IDataReader overload column for column for DataSet rows; a column added
            // to the SELECT statements must be mapped in both.
            City item = new City();

            item.CityId = new Guid(reader["CityId"].ToString());
            item.CityName = reader["CityName"].ToString();
            item.CityEnName = reader["CityEnName"].ToString();
            item.ProvinceName = reader["ProvinceName"].ToString();
            item.ProvinceEnName = reader["ProvinceEnName"].ToString();
            item.ProvinceShortName = reader["ProvinceShortName"].ToString();
            item.CountryId = new Guid(reader["CountryId"].ToString());

            return item;
        }
        #endregion CommonData implementation



        public override void UpdateByOldId(City item)
        {
            throw new NotImplementedException();
        }

        public override List<City> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override City SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
