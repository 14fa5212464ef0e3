/*
 * Reads and writes rows of the InviteInfos table as InviteInfos objects, by InviteID and as a
 * filtered list, and reports each change through DataChangeEvent<InviteInfos>. Update and Delete
 * first read the current row so the event can carry the old state, which means two database calls
 * each, and every event is raised only after the write has run without throwing. Any exception
 * from an event handler is swallowed, so a failing listener cannot make a completed write throw.
 * Two mapper overloads handle IDataReader rows from the single read and DataRow rows from the list
 * read; both leave a property at its default when its column is DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 邀请数据访问类
    /// </summary>
    public class InviteInfosDAL : PhysicalData<InviteInfos>
    {
        #region Sql
        /// <summary>
        /// 查询邀请
        /// </summary>
        private const string SQL_SELECT_INVITEINFOS_ITEM_BYATTACHMENTID =
            @"SELECT [InviteID], [InviteUserId], [InviteeUserId], [GroupId], [InviteType], [Email], [InviteTime], [Title], [Content], [State], [ReadState], [Timestamp] FROM [InviteInfos] WHERE [InviteID] = @InviteID";
        /// <summary>
        /// 插入邀请
        /// </summary>
        private const string SQL_INSERT_INVITEINFOS_ITEM =
            @"INSERT INTO [InviteInfos] ([InviteID], [InviteUserId], [InviteeUserId], [GroupId], [InviteType], [Email], [InviteTime], [Title], [Content], [State], [Timestamp]) VALUES (@InviteID, @InviteUserId, @InviteeUserId, @GroupId, @InviteType, @Email, @InviteTime, @Title, @Content, @State, @Timestamp)";
        /// <summary>
        /// 更新邀请
        /// </summary>
        private const string SQL_UPDATE_INVITEINFOS_ITEM_BYATTACHMENTID =
            @"UPDATE [InviteInfos] SET [InviteUserId]=@InviteUserId, [InviteeUserId]=@InviteeUserId, [GroupId]=@GroupId, [InviteType]=@InviteType, [Email]=@Email, [InviteTime]=@InviteTime, [Title]=@Title, [Content]=@Content, [State]=@State, [ReadState]=@ReadState, [Timestamp]=@Timestamp WHERE [InviteID]=@InviteID";
        /// <summary>
        /// 删除邀请
        /// </summary>
        private const string SQL_DELETE_INVITEINFOS_ITEM_BYATTACHMENTID =
            @"DELETE FROM [InviteInfos] WHERE [InviteID] = @InviteID";
        /// <summary>
        /// 查询邀请集合
        /// </summary>
        private const string SQL_SELECT_INVITEINFOS_ITEMS =
            @"SELECT [InviteID], [InviteUserId], [InviteeUserId], [GroupId], [InviteType], [Email], [InviteTime], [Title], [Content], [State], [ReadState], [Timestamp] FROM [InviteInfos] {0} {1}";
        #endregion

        /// <summary>
        /// Returns the invite whose InviteID equals itemId, or null when no row matches; only the
        /// first row is read.
        /// </summary>
        public override InviteInfos SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_SELECT_INVITEINFOS_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(cmd, "InviteId", DbType.String, itemId);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        return CreateInviteInfosByIDataReader(reader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Binds the invite's fields as parameters, runs the INSERT, and only then raises OnAdd
        /// with the same object.
        /// </summary>
        public override void Insert(InviteInfos item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_INSERT_INVITEINFOS_ITEM))
            {
                db.AddInParameter(cmd, "Content", DbType.String, item.Content);
                db.AddInParameter(cmd, "Email", DbType.String, item.Email);
                db.AddInParameter(cmd, "GroupId", DbType.String, item.GroupId);
                db.AddInParameter(cmd, "InviteeUserId", DbType.String, item.InviteeUserId);
                db.AddInParameter(cmd, "InviteID", DbType.String, item.InviteID);
                db.AddInParameter(cmd, "InviteTime", DbType.DateTime, item.InviteTime);
                // InviteType and State are bound as strings; the mappers read them back with
                // Enum.Parse, which accepts either a member name or numeric text.
                db.AddInParameter(cmd, "InviteType", DbType.String, item.InviteType);
                db.AddInParameter(cmd, "InviteUserId", DbType.String, item.InviteUserId);
                db.AddInParameter(cmd, "State", DbType.String, item.State);
                db.AddInParameter(cmd, "ReadState", DbType.Boolean, item.ReadState);
                db.AddInParameter(cmd, "Title", DbType.String, item.Title);
                db.AddInParameter(cmd, "Timestamp", DbType.DateTime, item.Timestamp);

                db.ExecuteNonQuery(cmd);
            }

            // Runs only after the INSERT has completed, and the empty catch discards any exception
            // from listeners, so the stored row stays and Insert returns normally.
            try
            {
                DataChangeEvent<InviteInfos>.OnAdd(item);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every column except InviteID is overwritten from item; the stored row is read first so
        /// OnUpdate can receive both the old and the new invite.
        /// </summary>
        public override void Update(InviteInfos item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // This must happen before the UPDATE; reading afterwards would return the new values,
            // and the event would compare the item with itself.
            InviteInfos oldItem = SelectItemByItemId(item.InviteID);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_UPDATE_INVITEINFOS_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(cmd, "Content", DbType.String, item.Content);
                db.AddInParameter(cmd, "Email", DbType.String, item.Email);
                db.AddInParameter(cmd, "GroupId", DbType.String, item.GroupId);
                db.AddInParameter(cmd, "InviteeUserId", DbType.String, item.InviteeUserId);
                db.AddInParameter(cmd, "InviteID", DbType.String, item.InviteID);
                db.AddInParameter(cmd, "InviteTime", DbType.DateTime, item.InviteTime);
                db.AddInParameter(cmd, "InviteType", DbType.String, item.InviteType);
                db.AddInParameter(cmd, "InviteUserId", DbType.String, item.InviteUserId);
                db.AddInParameter(cmd, "State", DbType.String, item.State);
                db.AddInParameter(cmd, "ReadState", DbType.Boolean, item.ReadState);
                db.AddInParameter(cmd, "Title", DbType.String, item.Title);
                db.AddInParameter(cmd, "Timestamp", DbType.DateTime, item.Timestamp);

                db.ExecuteNonQuery(cmd);
            }
            try
            {
                // When no row existed beforehand, the UPDATE matched nothing and no event is
                // raised.
                if (oldItem != null)
                {
                    DataChangeEvent<InviteInfos>.OnUpdate(oldItem, item);
                }
            }
            catch
            {
            }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(InviteInfos item)
        {
        }

        /// <summary>
        /// Captures the row before removing it so OnDelete receives the deleted invite; an id with
        /// no row deletes nothing and raises no event.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            InviteInfos oldItem = SelectItemByItemId(itemId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_DELETE_INVITEINFOS_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(cmd, "InviteId", DbType.String, itemId);

                db.ExecuteNonQuery(cmd);
            }
            try
            {
                if (oldItem != null)
                {
                    DataChangeEvent<InviteInfos>.OnDelete(oldItem);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The text of queryTerms and sortOrder is placed after FROM [InviteInfos]; the whole
        /// result is loaded into a DataSet, then each DataRow of the first table is mapped.
        /// </summary>
        public override List<InviteInfos> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<InviteInfos> items = new List<InviteInfos>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            DataSet ds = db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_INVITEINFOS_ITEMS, queryTerms, sortOrder));
            foreach (DataRow reader in ds.Tables[0].Rows)
            {
                items.Add(CreateInviteInfosByIDataReader(reader));
            }
            return items;
        }

        public override List<InviteInfos> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each column is copied only when it is not DBNull, so an empty column leaves the property
        /// at whatever the InviteInfos constructor sets.
        /// </summary>
        private static InviteInfos CreateInviteInfosByIDataReader(IDataReader reader)
        {
            InviteInfos item = new InviteInfos();
            if (reader["InviteID"] != DBNull.Value)
            {
                item.InviteID = new Guid(reader["InviteID"].ToString());
            }
            if (reader["Content"] != DBNull.Value)
            {
                item.Content = reader["Content"].ToString();
            }
            if (reader["Email"] != DBNull.Value)
            {
                item.Email = reader["Email"].ToString();
            }
            if (reader["GroupId"] != DBNull.Value)
            {
                item.GroupId = new Guid(reader["GroupId"].ToString());
            }
            if (reader["InviteeUserId"] != DBNull.Value)
            {
                item.InviteeUserId = new Guid(reader["InviteeUserId"].ToString());
            }
            if (reader["InviteTime"] != DBNull.Value)
            {
                item.InviteTime = (DateTime)reader["InviteTime"];
            }
            if (reader["InviteType"] != DBNull.Value)
            {
                // Enum.Parse accepts a member name or numeric text; text that is neither throws,
                // and the whole read fails with it.
                item.InviteType = (InviteType)Enum.Parse(typeof(InviteType), reader["InviteType"].ToString());
            }
            if (reader["InviteUserId"] != DBNull.Value)
            {
                item.InviteUserId = new Guid(reader["InviteUserId"].ToString());
            }
            if (reader["State"] != DBNull.Value)
            {
                item.State = (AcceptState)Enum.Parse(typeof(AcceptState), reader["State"].ToString());
            }
            if (reader["ReadState"] != DBNull.Value)
            {
                // ReadState is unboxed directly, so the provider must return the column as a bool,
                // or the cast throws InvalidCastException.
                item.ReadState = (bool)reader["ReadState"];
            }
            if (reader["Title"] != DBNull.Value)
            {
                item.Title = reader["Title"].ToString();
            }
            if (reader["Timestamp"] != DBNull.Value)
            {
                item.Timestamp = (DateTime)reader["Timestamp"];
            }
            return item;
        }

        /// <summary>
        /// Same DBNull-guarded mapping for DataRow values from the list query, because DataRow also
        /// reports empty cells as DBNull.Value; a change to one overload needs the same change in
        /// the other.
        /// </summary>
        private static InviteInfos CreateInviteInfosByIDataReader(DataRow reader)
        {
            InviteInfos item = new InviteInfos();
            if (reader["InviteID"] != DBNull.Value)
            {
                item.InviteID = new Guid(reader["InviteID"].ToString());
            }
            if (reader["Content"] != DBNull.Value)
            {
                item.Content = reader["Content"].ToString();
            }
            if (reader["Email"] != DBNull.Value)
            {
                item.Email = reader["Email"].ToString();
            }
            if (reader["GroupId"] != DBNull.Value)
            {
                item.GroupId = new Guid(reader["GroupId"].ToString());
            }
            if (reader["InviteeUserId"] != DBNull.Value)
            {
                item.InviteeUserId = new Guid(reader["InviteeUserId"].ToString());
            }
            if (reader["InviteTime"] != DBNull.Value)
            {
                item.InviteTime = (DateTime)reader["InviteTime"];
            }
            if (reader["InviteType"] != DBNull.Value)
            {
                item.InviteType = (InviteType)Enum.Parse(typeof(InviteType), reader["InviteType"].ToString());
            }
            if (reader["InviteUserId"] != DBNull.Value)
            {
                item.InviteUserId = new Guid(reader["InviteUserId"].ToString());
            }
            if (reader["State"] != DBNull.Value)
            {
                item.State = (AcceptState)Enum.Parse(typeof(AcceptState), reader["State"].ToString());
            }
            if (reader["ReadState"] != DBNull.Value)
            {
                item.ReadState = (bool)reader["ReadState"];
            }
            if (reader["Title"] != DBNull.Value)
            {
                item.Title = reader["Title"].ToString();
            }
            if (reader["Timestamp"] != DBNull.Value)
            {
                item.Timestamp = (DateTime)reader["Timestamp"];
            }
            return item;
        }
        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override InviteInfos SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
