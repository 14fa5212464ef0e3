/*
 * Maps rows of the GrantDrgreeUnit table to GrantDrgreeUnit objects and back, as the PhysicalData
 * implementation for that type. Each public method gets a Database from DatabaseFactory and builds
 * a command from one of the SQL constants below. It then either runs the command or reads rows
 * through one of the two private mapper overloads. Single-item reads go through an IDataReader,
 * while the list read loads a DataSet and maps each DataRow, so both mappers must change together
 * when a column is added. Nothing is kept between calls: every call creates its own Database and
 * command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Unlike InviteUserInfosDAL and ProofReadReportDAL, every method here calls the factory with
    /// no argument instead of passing UserId.
    /// </summary>
    public class GrantDrgreeUnitDAL : PhysicalData<GrantDrgreeUnit>
    {

        #region SQL
        private const string SQL_SELECT_GRANTDRGREEUNIT_ITEM_BYATTACHMENTID = "SELECT GrantDrgreeUnitId, GrantDrgreeUnitName, GrantDrgreeUnitEnName, CityId FROM GrantDrgreeUnit WHERE GrantDrgreeUnitId = @GrantDrgreeUnitId";
        /// <summary>
        /// The key is written from the item rather than generated by the statement, so
        /// GrantDrgreeUnitId must be set before Insert is called.
        /// </summary>
        private const string SQL_INSERT_GRANTDRGREEUNIT_ITEM = "INSERT INTO GrantDrgreeUnit(GrantDrgreeUnitId, GrantDrgreeUnitName, GrantDrgreeUnitEnName, CityId) VALUES (@GrantDrgreeUnitId, @GrantDrgreeUnitName, @GrantDrgreeUnitEnName, @CityId)";
        /// <summary>
        /// Overwrites all three non-key columns from the item; GrantDrgreeUnitId is used only to
        /// find the row and is never changed.
        /// </summary>
        private const string SQL_UPDATE_GRANTDRGREEUNIT_ITEM_BYATTACHMENTID = "UPDATE GrantDrgreeUnit SET GrantDrgreeUnitName=@GrantDrgreeUnitName, GrantDrgreeUnitEnName=@GrantDrgreeUnitEnName, CityId=@CityId WHERE GrantDrgreeUnitId=@GrantDrgreeUnitId";
        private const string SQL_DELETE_GRANTDRGREEUNIT_ITEM_BYATTACHMENTID = "DELETE FROM GrantDrgreeUnit WHERE GrantDrgreeUnitId=@GrantDrgreeUnitId";
        /// <summary>
        /// The {0} and {1} placeholders receive the text of the query terms and sort order, so the
        /// list is filtered or ordered only by what those objects render.
        /// </summary>
        private const string SQL_SELECT_GRANTDRGREEUNIT_ITEMS = "SELECT GrantDrgreeUnitId, GrantDrgreeUnitName, GrantDrgreeUnitEnName, CityId FROM GrantDrgreeUnit {0} {1}";
        #endregion

        /// <summary>
        /// 根据ID获得获得学位单位信息
        /// </summary>
        /// <param name="itemId">ID</param>
        /// <returns>获得学位单位信息</returns>
        public override GrantDrgreeUnit SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_GRANTDRGREEUNIT_ITEM_BYATTACHMENTID))
            {
                database.AddInParameter(dbCommand, "GrantDrgreeUnitId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; when no row matches, control falls through to
                    // the null return below.
                    if (reader.Read())
                    {
                        // Returning from inside both using blocks still disposes the reader and
                        // the command before the caller gets the object.
                        return CreateGrantDrgreeUnitByIDataReader(reader);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 新增获得学位单位信息
        /// </summary>
        /// <param name="item">获得学位单位</param>
        public override void Insert(GrantDrgreeUnit item)
        {
            Database database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_GRANTDRGREEUNIT_ITEM))
            {
                // Parameters are added in a different order from the placeholders in the insert
                // text; each one carries the same name as its placeholder.
                database.AddInParameter(dbCommand, "CityId", DbType.String, item.CityId);
                database.AddInParameter(dbCommand, "GrantDrgreeUnitEnName", DbType.String, item.GrantDrgreeUnitEnName);
                database.AddInParameter(dbCommand, "GrantDrgreeUnitId", DbType.String, item.GrantDrgreeUnitId);
                database.AddInParameter(dbCommand, "GrantDrgreeUnitName", DbType.String, item.GrantDrgreeUnitName);

                // The affected-row count is discarded.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 更新获得学位单位信息
        /// </summary>
        /// <param name="item">获得学位单位</param>
        public override void Update(GrantDrgreeUnit item)
        {
            Database database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_GRANTDRGREEUNIT_ITEM_BYATTACHMENTID))
            {
                database.AddInParameter(dbCommand, "CityId", DbType.String, item.CityId);
                database.AddInParameter(dbCommand, "GrantDrgreeUnitEnName", DbType.String, item.GrantDrgreeUnitEnName);
                database.AddInParameter(dbCommand, "GrantDrgreeUnitId", DbType.String, item.GrantDrgreeUnitId);
                database.AddInParameter(dbCommand, "GrantDrgreeUnitName", DbType.String, item.GrantDrgreeUnitName);

                // If no row has this GrantDrgreeUnitId, zero rows change and the method returns
                // normally, because the count is not checked.
                database.ExecuteNonQuery(dbCommand);
            }
        }




        /// <summary>
        /// 根据获得学位单位信息Id删除获得学位单位
        /// </summary>
        /// <param name="itemId">获得学位单位Id</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_GRANTDRGREEUNIT_ITEM_BYATTACHMENTID))
            {
                database.AddInParameter(dbCommand, "GrantDrgreeUnitId", DbType.String, itemId);

                // Deleting an id that has no row changes nothing, and nothing is reported to the
                // caller.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Returns an empty list, not null, when the query yields no rows.
        /// </summary>
        public override List<GrantDrgreeUnit> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<GrantDrgreeUnit> itemList = new List<GrantDrgreeUnit>();
            Database database = DatabaseFactory.CreateDatabase();

            // string.Format renders a null queryTerms or sortOrder as empty text, so with both
            // null the statement selects every row in database order.
            using (DataSet dataSet = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_GRANTDRGREEUNIT_ITEMS, queryTerms, sortOrder)))
            {
                // Only the first table of the DataSet is read.
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    itemList.Add(CreateGrantDrgreeUnitByIDataReader(row));
                }
            }

            return itemList;
        }

        /// <summary>
        /// Each column is copied only when it is not DBNull, so a null column leaves that property
        /// at the value a new GrantDrgreeUnit starts with. The two id columns are parsed from text
        /// with new Guid, which throws FormatException if the text is not in a GUID format.
        /// </summary>
        private static GrantDrgreeUnit CreateGrantDrgreeUnitByIDataReader(IDataReader reader)
        {
            GrantDrgreeUnit grantDrgreeUnit = new GrantDrgreeUnit();

            if (reader["GrantDrgreeUnitId"] != DBNull.Value)
            {
                grantDrgreeUnit.GrantDrgreeUnitId = new Guid(reader["GrantDrgreeUnitId"].ToString());
            }

            if (reader["GrantDrgreeUnitName"] != DBNull.Value)
            {
                grantDrgreeUnit.GrantDrgreeUnitName = reader["GrantDrgreeUnitName"].ToString();
            }

            if (reader["GrantDrgreeUnitEnName"] != DBNull.Value)
            {
                grantDrgreeUnit.GrantDrgreeUnitEnName = reader["GrantDrgreeUnitEnName"].ToString();
            }

            if (reader["CityId"] != DBNull.Value)
            {
                grantDrgreeUnit.CityId = new Guid(reader["CityId"].ToString());
            }
            return grantDrgreeUnit;
        }

        /// <summary>
        /// Uses the same mapping as the IDataReader overload, called here by the list query. An
        /// edit to one of the two overloads has to be copied to the other.
        /// </summary>
        private static GrantDrgreeUnit CreateGrantDrgreeUnitByIDataReader(DataRow reader)
        {
            GrantDrgreeUnit grantDrgreeUnit = new GrantDrgreeUnit();

            if (reader["GrantDrgreeUnitId"] != DBNull.Value)
            {
                grantDrgreeUnit.GrantDrgreeUnitId = new Guid(reader["GrantDrgreeUnitId"].ToString());
            }

            if (reader["GrantDrgreeUnitName"] != DBNull.Value)
            {
                grantDrgreeUnit.GrantDrgreeUnitName = reader["GrantDrgreeUnitName"].ToString();
            }

            if (reader["GrantDrgreeUnitEnName"] != DBNull.Value)
            {
                grantDrgreeUnit.GrantDrgreeUnitEnName = reader["GrantDrgreeUnitEnName"].ToString();
            }

            if (reader["CityId"] != DBNull.Value)
            {
                grantDrgreeUnit.CityId = new Guid(reader["CityId"].ToString());
            }
            return grantDrgreeUnit;
        }







        /// <summary>
        /// The body is empty, so calling this changes nothing in the database.
        /// </summary>
        public override void UpdateId(object item, object oldItem)
        {
            
        }

        /// <summary>
        /// Also has an empty body: the row keeps its current key and values.
        /// </summary>
        public override void UpdateByOldId(GrantDrgreeUnit item)
        {
            
        }
    }
}
