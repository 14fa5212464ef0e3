/*
 * Maintains the SystemTag table, whose rows pair a TagId with an optional GroupId. Reads map rows
 * to SystemTag through twin helpers, one taking a DataRow from set queries and one an IDataReader
 * from single lookups. Writes either insert a pair, delete every row of a tag, or delete a single
 * tag–group pair. Both Delete overloads read the row first and raise DataChangeEvent OnDelete with
 * it, while Insert and DeleteSystemShip raise no event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class SystemTagDAL : PhysicalData<SystemTag>, ISysemTagDAL
    {
        private const string SQL_SELECT_SYSTEMTAG_ITEMS = "SELECT TagId, GroupId FROM SystemTag {0} {1}";
        /// <summary>
        /// Matches on TagId alone, so when a tag has rows in several groups SelectItemByItemId gets
        /// whichever row the database returns first.
        /// </summary>
        private const string SQL_SELECT_SYSTEMTAG_ITEM_BYBIBTAGID = "SELECT TagId, GroupId FROM SystemTag WHERE TagId = @TagId";
        private const string SQL_INSERT_SYSTEMTAG_ITEM = "INSERT INTO SystemTag (TagId, GroupId) " +
                                                    "VALUES (@TagId, @GroupId)";
        /// <summary>
        /// Deletes the rows whose TagId matches, leaving the rest of the group in place.
        /// </summary>
        private const string SQL_DELETE_SYSTEMTAG_ITEM_BYBIBTAGID = "DELETE FROM SystemTag WHERE TagId = @TagId";

        /// <summary>
        /// Narrows the delete to one tag–group pair, leaving that tag's rows in other groups
        /// untouched.
        /// </summary>
        private const string SQL_DELETE_SYSTEMTAG_ITEM_BYBIBTAGIDAndGroupID = "DELETE FROM SystemTag WHERE TagId = @TagId and groupID=@groupID";                                                     

        #region Query Action

        

        public override List<SystemTag> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<SystemTag> items = new List<SystemTag>();

            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The string forms of queryTerms and sortOrder follow the table name, filling {0} and
            // {1}.
            DataTable table = database.ExecuteDataSet(CommandType.Text, string.Format(SystemTagDAL.SQL_SELECT_SYSTEMTAG_ITEMS, queryTerms, sortOrder)).Tables[0];
            foreach (DataRow row in table.Rows)
            {
                items.Add(SystemTagDAL.CreateTagByIDataReader(row));
            }

            return items;
        }

        private static SystemTag CreateTagByIDataReader(DataRow reader)
        {
            SystemTag item = new SystemTag();

            item.TagId = new Guid(reader["TagId"].ToString());
            // GroupId is optional: a NULL or empty value leaves item.GroupId as the new SystemTag
            // holds it, and any other value must parse as a Guid or new Guid throws
            // FormatException.
            if ((reader["GroupId"] != DBNull.Value) && (!string.IsNullOrEmpty(reader["GroupId"].ToString())))
            {
                item.GroupId = new Guid(reader["GroupId"].ToString());
            }

            return item;
        }

        #endregion

        #region One Query Action
        public override SystemTag SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);

            using (DbCommand selectItemCommand = database.GetSqlStringCommand(SQL_SELECT_SYSTEMTAG_ITEM_BYBIBTAGID))
            {
                database.AddInParameter(selectItemCommand, "TagId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(selectItemCommand))
                {
                    if (reader.Read())
                    {
                        return CreateTagByIDataReader(reader);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same mapping as the DataRow overload, used by SelectItemByItemId's reader; the two must
        /// change together.
        /// </summary>
        private static SystemTag CreateTagByIDataReader(IDataReader reader)
        {
            SystemTag item = new SystemTag();

            item.TagId = new Guid(reader["TagId"].ToString());
            if ((reader["GroupId"] != DBNull.Value) && (!string.IsNullOrEmpty(reader["GroupId"].ToString())))
            {
                item.GroupId = new Guid(reader["GroupId"].ToString());
            }

            return item;
        }
        #endregion

        #region Write Action
        /// <summary>
        /// itemId is matched against TagId, and oldItem is looked up by the same id. The notification
        /// carries null when no tag has this id.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // Read first so the notification carries the deleted state; if the tag has rows in
            // several groups, only the first row returned is reported even though every row with
            // this TagId is deleted.
            SystemTag oldItem = this.SelectItemByItemId(itemId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_SYSTEMTAG_ITEM_BYBIBTAGID))
            {
                database.AddInParameter(command, "TagId", DbType.String, itemId);
                database.ExecuteNonQuery(command);
            }

            // Raised after the command is disposed and only if ExecuteNonQuery did not throw;
            // oldItem is null when no tag had this id.
            DataChangeEvent<SystemTag>.OnDelete(oldItem);
        }

        /// <summary>
        /// Adds one tag–group row; unlike Delete, no change event is raised.
        /// </summary>
        public override void Insert(SystemTag item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_INSERT_SYSTEMTAG_ITEM))
            {
                database.AddInParameter(command, "TagId", DbType.String, item.TagId);
                database.AddInParameter(command, "GroupId", DbType.String, item.GroupId);
                database.ExecuteNonQuery(command);
            }
        }
        #endregion

        /// <summary>
        /// Removes only the row matching both values and raises OnDelete with whatever
        /// SelectItemByItemId returned for itemId.
        /// </summary>
        public override void Delete(int itemId,int groupId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            SystemTag oldItem = this.SelectItemByItemId(itemId);
            using (DbCommand command = database.GetSqlStringCommand(SystemTagDAL.SQL_DELETE_SYSTEMTAG_ITEM_BYBIBTAGIDAndGroupID))
            {
                database.AddInParameter(command, "TagId", DbType.String, itemId);
                database.AddInParameter(command, "groupID", DbType.String, groupId);
                database.ExecuteNonQuery(command);
            }

            DataChangeEvent<SystemTag>.OnDelete(oldItem);
        }

        #region ISysemTagDAL 成员

        /// <summary>
        /// Removes one tag–group pair directly, without reading the row first or raising any change
        /// event.
        /// </summary>
        public void DeleteSystemShip(Guid tagID, Guid groupID)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SystemTagDAL.SQL_DELETE_SYSTEMTAG_ITEM_BYBIBTAGIDAndGroupID))
            {
                database.AddInParameter(command, "TagId", DbType.String, tagID);
                database.AddInParameter(command, "groupID", DbType.String, groupID);
                database.ExecuteNonQuery(command);
            }
        }

        #endregion
    }
}
