/*
 * Stores InviteUserInfos records in the InviteUserInfos table, keyed by UserId, as the
 * PhysicalData implementation for that type. Reading one item, inserting, updating and deleting
 * each build a parameterized command from the constants below. The list query instead places the
 * rendered query terms and sort order into the SQL text and maps the rows of a DataSet. Every
 * method passes the UserId member to DatabaseFactory. Two private mapper overloads, one for
 * IDataReader and one for DataRow, fill the same five properties and must stay alike.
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
    public class InviteUserInfosDAL : PhysicalData<InviteUserInfos>
    {

        #region SQL
        /// <summary>
        /// Column names are in square brackets in every statement; the mappers look them up by the
        /// bare names.
        /// </summary>
        private const string SQL_SELECT_INVITEUSERINFOS_ITEM_BYATTACHMENTID = "SELECT [UserId], [UserName], [RealName], [Email], [Unit] FROM [InviteUserInfos] WHERE [UserId] = @UserId";
        /// <summary>
        /// The key comes from item.UserId, so the caller must set it before Insert; the statement
        /// creates no id.
        /// </summary>
        private const string SQL_INSERT_INVITEUSERINFOS_ITEM = "INSERT INTO [InviteUserInfos] ([UserId], [UserName], [RealName], [Email], [Unit]) VALUES (@UserId, @UserName, @RealName, @Email, @Unit)";
        /// <summary>
        /// Replaces all four non-key columns from the item; the [UserId] column is only matched,
        /// never changed.
        /// </summary>
        private const string SQL_UPDATE_INVITEUSERINFOS_ITEM_BYATTACHMENTID = "UPDATE [InviteUserInfos] SET [UserName] = @UserName, [RealName] = @RealName, [Email] = @Email, [Unit] = @Unit WHERE [UserId] = @UserId";
        private const string SQL_DELETE_INVITEUSERINFOS_ITEM_BYATTACHMENTID = "DELETE FROM [InviteUserInfos] WHERE [UserId] = @UserId";
        /// <summary>
        /// Anything rendered from the query terms and sort order goes straight after the FROM
        /// clause through the {0} and {1} placeholders.
        /// </summary>
        private const string SQL_SELECT_INVITEUSERINFOS_ITEMS = "SELECT [UserId], [UserName], [RealName], [Email], [Unit] FROM [InviteUserInfos] {0} {1}";
        #endregion

        /// <summary>
        /// 根据ID获得邀请用户信息
        /// </summary>
        /// <param name="itemId">ID</param>
        /// <returns>邀请用户信息</returns>
        public override InviteUserInfos SelectItemByItemId(Guid itemId)
        {
            // UserId here is the class member handed to the factory, not the itemId being looked
            // up.
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_INVITEUSERINFOS_ITEM_BYATTACHMENTID))
            {
                // The looked-up id is bound to the @UserId placeholder, which filters on the
                // [UserId] column.
                database.AddInParameter(dbCommand, "UserId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first matching row is mapped; with no match the method returns
                    // null.
                    if (reader.Read())
                    {
                        return CreateInviteUserInfosByIDataReader(reader);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 新增邀请用户信息
        /// </summary>
        /// <param name="item">邀请用户</param>
        public override void Insert(InviteUserInfos item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_INVITEUSERINFOS_ITEM))
            {
                database.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                database.AddInParameter(dbCommand, "UserName", DbType.String, item.UserName);
                database.AddInParameter(dbCommand, "RealName", DbType.String, item.RealName);
                database.AddInParameter(dbCommand, "Email", DbType.String, item.Email);
                database.AddInParameter(dbCommand, "Unit", DbType.String, item.Unit);

                // The row count from the insert is not kept.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 更新邀请用户信息
        /// </summary>
        /// <param name="item">邀请用户</param>
        public override void Update(InviteUserInfos item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_INVITEUSERINFOS_ITEM_BYATTACHMENTID))
            {
                database.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                database.AddInParameter(dbCommand, "UserName", DbType.String, item.UserName);
                database.AddInParameter(dbCommand, "RealName", DbType.String, item.RealName);
                database.AddInParameter(dbCommand, "Email", DbType.String, item.Email);
                database.AddInParameter(dbCommand, "Unit", DbType.String, item.Unit);

                // An item whose UserId has no row updates zero rows, and this is not reported.
                database.ExecuteNonQuery(dbCommand);
            }
        }


        /// <summary>
        /// 根据邀请用户信息Id删除邀请用户
        /// </summary>
        /// <param name="itemId">邀请用户Id</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_INVITEUSERINFOS_ITEM_BYATTACHMENTID))
            {
                database.AddInParameter(dbCommand, "UserId", DbType.String, itemId);

                // Removing a UserId with no row is silent, because the affected-row count is
                // ignored.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Gives an empty list, never null, when no rows come back.
        /// </summary>
        public override List<InviteUserInfos> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<InviteUserInfos> itemList = new List<InviteUserInfos>();
            Database database = DatabaseFactory.CreateDatabase(UserId);

            // A null queryTerms or sortOrder is formatted as empty text, which leaves the select
            // unfiltered or unsorted.
            using (DataSet dataSet = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_INVITEUSERINFOS_ITEMS, queryTerms, sortOrder)))
            {
                // Only the first result table is mapped, row by row in the order returned.
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    itemList.Add(CreateInviteUserInfosByIDataReader(row));
                }
            }

            return itemList;
        }

        /// <summary>
        /// Each property is set only when its column is not DBNull; otherwise it keeps the value of
        /// a new InviteUserInfos. UserId is rebuilt from the column text with new Guid, which
        /// throws FormatException for text that is not a GUID.
        /// </summary>
        private static InviteUserInfos CreateInviteUserInfosByIDataReader(IDataReader reader)
        {
            InviteUserInfos inviteUserInfos = new InviteUserInfos();

            if (reader["UserId"] != DBNull.Value)
            {
                inviteUserInfos.UserId = new Guid(reader["UserId"].ToString());
            }

            if (reader["UserName"] != DBNull.Value)
            {
                inviteUserInfos.UserName = reader["UserName"].ToString();
            }

            if (reader["RealName"] != DBNull.Value)
            {
                inviteUserInfos.RealName = reader["RealName"].ToString();
            }

            if (reader["Email"] != DBNull.Value)
            {
                inviteUserInfos.Email = reader["Email"].ToString();
            }

            if (reader["Unit"] != DBNull.Value)
            {
                inviteUserInfos.Unit = reader["Unit"].ToString();
            }
            return inviteUserInfos;
        }

        /// <summary>
        /// Gives the same result as the IDataReader overload, but for the DataRow rows of the list
        /// query; keep the two in step.
        /// </summary>
        private static InviteUserInfos CreateInviteUserInfosByIDataReader(DataRow reader)
        {
            InviteUserInfos inviteUserInfos = new InviteUserInfos();

            if (reader["UserId"] != DBNull.Value)
            {
                inviteUserInfos.UserId = new Guid(reader["UserId"].ToString());
            }

            if (reader["UserName"] != DBNull.Value)
            {
                inviteUserInfos.UserName = reader["UserName"].ToString();
            }

            if (reader["RealName"] != DBNull.Value)
            {
                inviteUserInfos.RealName = reader["RealName"].ToString();
            }

            if (reader["Email"] != DBNull.Value)
            {
                inviteUserInfos.Email = reader["Email"].ToString();
            }

            if (reader["Unit"] != DBNull.Value)
            {
                inviteUserInfos.Unit = reader["Unit"].ToString();
            }
            return inviteUserInfos;
        }
    }
}
