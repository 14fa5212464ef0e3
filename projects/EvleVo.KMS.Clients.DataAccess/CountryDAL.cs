/*
 * Reads and writes Country rows (id, name, English name, short name and ISO name) through the
 * fixed parameterised SQL held in the constants below. Each public method opens a database from
 * DatabaseFactory.CreateDatabase without a user id, binds the item's fields by name and runs one
 * statement. The single-item lookup streams through an IDataReader, while the list query first
 * loads a whole DataSet. That is why the row mapper exists twice, once for IDataReader and once
 * for DataRow, and the two must stay field-for-field identical.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
	public class CountryDAL : PhysicalData<Country>
	{
		#region ---------------------------SQL语句----------------------------------
		/// <summary>
		/// This column list is what both row mappers read, so adding a Country field means changing
		/// this select, SQL_SELECT_COUNTRY_ITEMS and both mappers together.
		/// </summary>
		private const string SQL_SELECT_COUNTRY_ITEM_BYCOUNTRYID				= "SELECT CountryId, CountryName, CountryEnName, CountryShortName, ISOName FROM Country WHERE CountryId  =  @CountryId";
		private const string SQL_INSERT_COUNTRY_ITEM							= "INSERT INTO Country (CountryId, CountryName, CountryEnName, CountryShortName, ISOName) VALUES (@CountryId, @CountryName, @CountryEnName, @CountryShortName, @ISOName)";
		private const string SQL_UPDATE_COUNTRY_ITEM_BYCOUNTRYID				= "UPDATE Country SET CountryName = @CountryName, CountryEnName = @CountryEnName, CountryShortName = @CountryShortName, ISOName = @ISOName WHERE CountryId = @CountryId";
		/// <summary>
		/// 根据Country 数据库ID消除条目的SQL语句。
		/// </summary>
		private const string SQL_DELETE_COUNTRY_ITEM_BYCOUNTRYID				= "DELETE FROM Country WHERE CountryId = @CountryId";
		/// <summary>
		/// SelectItemSetByQueryTerms fills {0} with the QueryTerms text and {1} with the SortOrder
		/// text.
		/// </summary>
		private const string SQL_SELECT_COUNTRY_ITEMS						= "SELECT CountryId, CountryName, CountryEnName, CountryShortName, ISOName FROM Country {0} {1}";
		#endregion
		public override EvleVo.KMS.Clients.Model.Country SelectItemByItemId(System.Guid itemId)
		{
			Database oDatabase = DatabaseFactory.CreateDatabase();
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_SELECT_COUNTRY_ITEM_BYCOUNTRYID))
			{
				// The Guid is bound as DbType.String, so CountryId is matched in its text form.
				oDatabase.AddInParameter(oDbCommand, "CountryId", DbType.String, itemId);
				using(IDataReader reader = oDatabase.ExecuteReader(oDbCommand))
				{
					// Only the first matching row is mapped; when nothing matches, the reader and
					// command are disposed and null is returned.
					if(reader.Read())
					{
						return CreateCountryByIDataReader(reader);
					}
				}
			}
			return null;
		}

		public override void Insert(EvleVo.KMS.Clients.Model.Country item)
		{
			Database oDatabase = DatabaseFactory.CreateDatabase();
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_INSERT_COUNTRY_ITEM))
			{
				// Every column, CountryId included, comes from the caller; no id is generated
				// here.
				oDatabase.AddInParameter(oDbCommand, "CountryId", DbType.String, item.CountryId);
				oDatabase.AddInParameter(oDbCommand, "CountryName", DbType.String, item.CountryName);
				oDatabase.AddInParameter(oDbCommand, "CountryEnName", DbType.String, item.CountryEnName);
				oDatabase.AddInParameter(oDbCommand, "CountryShortName", DbType.String, item.CountryShortName);
				oDatabase.AddInParameter(oDbCommand, "ISOName", DbType.String, item.ISOName);
				oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		/// <summary>
		/// Overwrites all four descriptive columns of the row whose CountryId equals
		/// item.CountryId; an unknown id changes nothing, and the row count from ExecuteNonQuery is
		/// discarded, so no error is raised.
		/// </summary>
		public override void Update(EvleVo.KMS.Clients.Model.Country item)
		{
			Database oDatabase = DatabaseFactory.CreateDatabase();
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_UPDATE_COUNTRY_ITEM_BYCOUNTRYID))
			{
				oDatabase.AddInParameter(oDbCommand, "CountryId", DbType.String, item.CountryId);
				oDatabase.AddInParameter(oDbCommand, "CountryName", DbType.String, item.CountryName);
				oDatabase.AddInParameter(oDbCommand, "CountryEnName", DbType.String, item.CountryEnName);
				oDatabase.AddInParameter(oDbCommand, "CountryShortName", DbType.String, item.CountryShortName);
				oDatabase.AddInParameter(oDbCommand, "ISOName", DbType.String, item.ISOName);
				oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		/// <summary>
		/// Deleting an id that is not present affects no rows and is not reported.
		/// </summary>
		public override void Delete(System.Guid itemId)
		{
			Database oDatabase = DatabaseFactory.CreateDatabase();
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_DELETE_COUNTRY_ITEM_BYCOUNTRYID))
			{
				oDatabase.AddInParameter(oDbCommand, "CountryId", DbType.String, itemId);
				oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		public override List<EvleVo.KMS.Clients.Model.Country> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
		{
			List<EvleVo.KMS.Clients.Model.Country> itemSet = new List<EvleVo.KMS.Clients.Model.Country>();			

			Database oDatabase = DatabaseFactory.CreateDatabase();
			// The whole result set is loaded into memory before any row is mapped.
			DataSet oDataSet = oDatabase.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_COUNTRY_ITEMS, queryTerms, sortOrder));
			
			// The one SELECT produces one result table, so Tables[0] holds every row.
			DataTable oDataTable = oDataSet.Tables[0];
			foreach(DataRow reader in oDataTable.Rows)
			{
				itemSet.Add(CreateCountryByIDataReader(reader));
			}

			return itemSet;
		}

		private static EvleVo.KMS.Clients.Model.Country CreateCountryByIDataReader(IDataReader reader)
		{
			EvleVo.KMS.Clients.Model.Country country = new EvleVo.KMS.Clients.Model.Country();
			// new Guid throws FormatException if CountryId holds text that is not a GUID.
			country.CountryId = new Guid(reader["CountryId"].ToString());
			// DBNull.ToString returns an empty string, so NULL text columns come back as empty
			// strings rather than null.
			country.CountryName = reader["CountryName"].ToString();
			country.CountryEnName = reader["CountryEnName"].ToString();
			country.CountryShortName = reader["CountryShortName"].ToString();
			country.ISOName = reader["ISOName"].ToString();

			return country;
		}

		/// <summary>
		/// The DataRow form of the mapper above, used by the list query.
		/// </summary>
		private static EvleVo.KMS.Clients.Model.Country CreateCountryByIDataReader(DataRow reader)
		{
			EvleVo.KMS.Clients.Model.Country country = new EvleVo.KMS.Clients.Model.Country();
			country.CountryId = new Guid(reader["CountryId"].ToString());
			country.CountryName = reader["CountryName"].ToString();
			country.CountryEnName = reader["CountryEnName"].ToString();
			country.CountryShortName = reader["CountryShortName"].ToString();
			country.ISOName = reader["ISOName"].ToString();

			return country;
		}
		public override void UpdateByOldId(EvleVo.KMS.Clients.Model.Country item)
		{
			throw new NotImplementedException();
		}

		public override List<EvleVo.KMS.Clients.Model.Country> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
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

		public override EvleVo.KMS.Clients.Model.Country SelectItemByItemId(int itemId)
		{
			throw new NotImplementedException();
		}

		public override void Delete(int itemId, int groupId)
		{
			throw new NotImplementedException();
		}
	}
}
