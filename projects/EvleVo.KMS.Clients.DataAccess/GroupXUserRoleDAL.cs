/*
 * Stores and queries user-to-group role links in the [Relationship-Group^UserRole] table. Each row
 * holds the user, role, creator, group, a custom string and a timestamp. Add and Remove each bind
 * parameters and run one statement. SelectItemSetByQueryTerms fills a DataSet and maps each row
 * through CreateGroupXUserRoleByIDataReader. Each method opens its own Database via
 * DatabaseFactory.CreateDatabase(UserId).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;


namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Provides the RelationshipData operations for GroupXUserRole links: adding a link, removing
    /// one, and listing links by query terms.
    /// </summary>
    public class GroupXUserRoleDAL : RelationshipData<GroupXUserRole>
    {

        #region CRUD String

        /// <summary>
        /// 根据对象插入用户与组的关系的SQL语句
        /// </summary>
        private const string SQL_INSERT_GROUPXUSERROLE_ITEM_BYITEM = @"INSERT INTO [Relationship-Group^UserRole] ([UserId], [UserRole], [CreatorID], [GroupId], [CustomString], [Timestamp] ) 
                                                VALUES (@UserId, @UserRole, @CreatorID, @GroupId, @CustomString, @Timestamp)";

        /// <summary>
        /// 根据对象删除用户与组的关系的SQL语句
        /// </summary>
        private const string SQL_DELETE_GROUPXUSERROLE_ITEM_BYITEM = "DELETE FROM [Relationship-Group^UserRole] WHERE [UserId] = @UserId AND [GroupId]= @GroupId";

        /// <summary>
        /// 查询用户与组的关系
        /// </summary>
        private const string SQL_SELECT_GROUPXUSERROLE_ITEMS = @"SELECT [UserId], [UserRole], [CreatorID],[GroupId],[CustomString],[Timestamp]
                                                                FROM [Relationship-Group^UserRole]  {0} {1}";
        #endregion
        /// <summary>
        /// 添加用户与组的关系
        /// </summary>
        /// <param name="relationship"></param>
        public override void Add(GroupXUserRole relationship)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // The table name is bracket-quoted in every statement because it contains the '-' and
            // '^' characters.
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_INSERT_GROUPXUSERROLE_ITEM_BYITEM))
            {
                db.AddInParameter(cmd, "UserId", DbType.String, relationship.UserId);
                db.AddInParameter(cmd, "UserRole", DbType.String, relationship.UserRole);
                db.AddInParameter(cmd, "CreatorID", DbType.String, relationship.CreatorID);
                db.AddInParameter(cmd, "GroupId", DbType.String, relationship.GroupId);
                // The parameters are added in a different order from the column list, which is
                // fine because they are matched by name.
                db.AddInParameter(cmd, "Timestamp", DbType.DateTime, relationship.Timestamp);
                db.AddInParameter(cmd, "CustomString", DbType.String, relationship.CustomString);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// 删除用户与组的关系
        /// </summary>
        /// <param name="relationship"></param>
        public override void Remove(GroupXUserRole relationship)
        {
            // Removes every row for this user and group pair, whatever its UserRole or CreatorID.
            // The other fields of relationship are not read.
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_DELETE_GROUPXUSERROLE_ITEM_BYITEM))
            {
                db.AddInParameter(cmd, "UserId", DbType.String, relationship.UserId);
                db.AddInParameter(cmd, "GroupId", DbType.String, relationship.GroupId);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// 查询用户与组的关系
        /// </summary>
        /// <param name="queryTerms"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public override List<GroupXUserRole> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<GroupXUserRole> relationships = new List<GroupXUserRole>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // The text of queryTerms and sortOrder fills {0} and {1} after the FROM clause. The
            // first table of the result is then mapped row by row, and an empty result gives an
            // empty list.
            foreach (DataRow row in db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_GROUPXUSERROLE_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                relationships.Add(CreateGroupXUserRoleByIDataReader(row));
            }
            return relationships;
        }

        #region DataReader　to　Object
        /// <summary>
        /// 通过reader返回对象
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static GroupXUserRole CreateGroupXUserRoleByIDataReader(DataRow reader)
        {
            // Each column is copied only when it is not NULL. A NULL column leaves that property
            // at the value a new GroupXUserRole starts with.
            GroupXUserRole relationship = new GroupXUserRole();
            if (reader["UserId"] != DBNull.Value)
                relationship.UserId = new Guid(reader["UserId"].ToString());
            if (reader["UserRole"] != DBNull.Value)
                relationship.UserRole = (UserRole)Enum.Parse(typeof(UserRole), reader["UserRole"].ToString());
            if (reader["CreatorID"] != DBNull.Value)
                relationship.CreatorID = new Guid(reader["CreatorID"].ToString());
            if (reader["GroupId"] != DBNull.Value)
                relationship.GroupId = new Guid(reader["GroupId"].ToString());
            if (reader["Timestamp"] != DBNull.Value)
                relationship.Timestamp = (DateTime)reader["Timestamp"];
            if (reader["CustomString"] != DBNull.Value)
                relationship.CustomString = reader["CustomString"].ToString();
            return relationship;
        }

        #endregion
    }
}
