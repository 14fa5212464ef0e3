/*
 * Reads and writes rows of the AlertGroup table as AlertGroup entities for the current user's
 * database. Each public method asks DatabaseFactory for a Database keyed by UserId, binds values
 * into one of the SQL strings below, and runs it; nothing except that SQL text is kept between
 * calls. Single-row lookups map the row through the IDataReader overload of
 * CreateAlertGroupByIDataReader, and list queries use the DataRow overload. Both overloads require
 * every column to hold a value.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.Business;
using System.Data.Common;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Overrides the lookup, insert, update, delete and query members of
    /// PhysicalData&lt;AlertGroup&gt; for the AlertGroup table.
    /// </summary>
    public class AlertGroupDAL:PhysicalData<AlertGroup>
    {

        #region 操作 表[AlertGroup] 的 SQL 语句，包括 SELECT，INSERT，UPDATE，DELETE.

        /// <summary>
        /// 按ID查找AlertGroup表里的一行返回AlertGroup实体的SQL语句。
        /// </summary>
        private string SQL_SELECT_ALERTGROUP_ITEM_BYITEMID = @"select * from AlertGroup where GroupId=@GroupId";

        /// <summary>
        /// 给AlertGroup表添加AlertGroup实体的SQL语句。
        /// </summary>
        private string SQL_INSERT_ALERTGROUP_ITEM = @"insert into AlertGroup(DateCreate,GroupId,ParentGroupId,GroupName,[Order],LastUpdate) values (@DateCreate,@GroupId,@ParentGroupId,@GroupName,@Order,@LastUpdate)";

        /// <summary>
        /// 按ID更新AlertGroup表的一行AlertGroup实体的SQL语句。
        /// </summary>
        private string SQL_UPDATE_ALERTGROUP_ITEM = @"update AlertGroup set DateCreate=@DateCreate,GroupId=@GroupId,ParentGroupId=@ParentGroupId,GroupName=@GroupName,[Order]=@Order,LastUpdate=@LastUpdate where  GroupId=@GroupId  ";

        /// <summary>
        /// 查找AlertGroup表的所有行以及AlertGroup实体属性的SQL语句。
        /// </summary>
        private string SQL_SELECT_ALERTGROUP = @"select * from AlertGroup {0} {1}";

        /// <summary>
        /// 按ID删除AlertGroup表的一行AlertGroup实体的SQL语句。
        /// </summary>
        private string SQL_DELETE_ALERTGROUP = @"delete from alertgroup where GroupId=@GroupId";
        #endregion

        /// <summary>
        /// Reads at most the first matching row, so a duplicated GroupId still gives one entity.
        /// </summary>
        public override AlertGroup SelectItemByItemId(Guid itemId)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(this.UserId);

            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_SELECT_ALERTGROUP_ITEM_BYITEMID))
            {
                // The Guid itself is bound as DbType.String, while Insert and Update bind
                // GroupId.ToString(), so both must compare equal to the stored text.
                userDatabase.AddInParameter(dbCommand, "GroupId", DbType.String, itemId);

                using (IDataReader dr = userDatabase.ExecuteReader(dbCommand))
                {
                    if (dr.Read())
                    {
                        //将参数中的每一个属性值都赋值到实体中
                        return CreateAlertGroupByIDataReader(dr);
                    }
                }
                // Reached only when the reader had no row, meaning no group has this id.
                return null;
            }

        }

        /// <summary>
        /// Maps the reader's current row. A DBNull in any column fails: Convert.ToDateTime and
        /// Convert.ToInt32 throw on DBNull, and new Guid("") throws FormatException.
        /// </summary>
        private AlertGroup CreateAlertGroupByIDataReader(IDataReader reader)
        {
            //创建一个项
            AlertGroup item = new AlertGroup();

            //将参数中的每一个属性值都赋值到实体中
            item.GroupId = new System.Guid(reader["GroupId"].ToString());
            item.GroupName = reader["GroupName"].ToString();
            item.LastUpdate = Convert.ToDateTime(reader["LastUpdate"]);
            item.DateCreate = Convert.ToDateTime(reader["DateCreate"]);
            item.Order = Convert.ToInt32(reader["Order"]);
            // ParentGroupId must be stored as parseable Guid text, even for a group that has no
            // parent.
            item.ParentGroupId = new Guid(reader["ParentGroupId"].ToString());

            return item;
        }

        /// <summary>
        /// 给数据库中表AlertGroup添加一行。
        /// </summary>
        public override void Insert(AlertGroup item)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(this.UserId);
            

            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_INSERT_ALERTGROUP_ITEM))
            {
                userDatabase.AddInParameter(dbCommand, "DateCreate", DbType.DateTime, item.DateCreate);
                // Guid.ToString() writes the 36-character hyphenated form, for example
                // 00000000-0000-0000-0000-000000000000 for an empty Guid.
                userDatabase.AddInParameter(dbCommand, "GroupId", DbType.String, item.GroupId.ToString());
                userDatabase.AddInParameter(dbCommand, "ParentGroupId", DbType.String, item.ParentGroupId.ToString());
                userDatabase.AddInParameter(dbCommand, "GroupName", DbType.String, item.GroupName);
                userDatabase.AddInParameter(dbCommand, "Order", DbType.Int32, item.Order);
                userDatabase.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);

                // The affected-row count is discarded.
                userDatabase.ExecuteNonQuery(dbCommand);
            }

        }

        /// <summary>
        /// 按某主键的值，更新数据库中对应这个键的一行。
        /// </summary>
        public override void Update(AlertGroup item)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(this.UserId);

            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_UPDATE_ALERTGROUP_ITEM))
            {
                userDatabase.AddInParameter(dbCommand, "DateCreate", DbType.DateTime, item.DateCreate);
                // GroupId is both set and used in the WHERE clause, so the key never changes. A
                // missing row makes the update affect zero rows without any error.
                userDatabase.AddInParameter(dbCommand, "GroupId", DbType.String, item.GroupId.ToString());
                userDatabase.AddInParameter(dbCommand, "ParentGroupId", DbType.String, item.ParentGroupId.ToString());
                userDatabase.AddInParameter(dbCommand, "GroupName", DbType.String, item.GroupName);
                userDatabase.AddInParameter(dbCommand, "Order", DbType.Int32, item.Order);
                userDatabase.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                userDatabase.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 按某主键的值，在数据库中删除对应并且对应这个键的一行。
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(this.UserId);

            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_DELETE_ALERTGROUP))
            {
                // Removes the row outright. No error is raised when no row has this id.
                userDatabase.AddInParameter(dbCommand, "GroupId", DbType.String, itemId);

                userDatabase.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 按某主键的值，获得表AlertGroup中的所有行记录，另外把每行记录所按的条件为其中的参数指明。
        /// </summary>
        public override List<AlertGroup> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(this.UserId);

            List<AlertGroup> items = new List<AlertGroup>();

            // queryTerms and sortOrder enter the {0} and {1} slots through their ToString text.
            // That text must be valid SQL after "select * from AlertGroup", or empty. Only the
            // first result table is read.
            foreach (DataRow item in userDatabase.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ALERTGROUP,
                                                                queryTerms,
                                                                sortOrder)).Tables[0].Rows)
            {
                //获得项
                items.Add(CreateAlertGroupByIDataReader(item));
            }
            // Empty when no row matches.
            return items;

        }

        /// <summary>
        /// Does the same mapping as the IDataReader overload, with the same rule that every column
        /// must hold a value.
        /// </summary>
        private AlertGroup CreateAlertGroupByIDataReader(DataRow row)
        {
            //创建一个项
            AlertGroup item = new AlertGroup();

            //将参数中的每一个属性值都赋值到实体中
            item.DateCreate = Convert.ToDateTime(row["DateCreate"]);
            item.GroupId = new Guid(row["GroupId"].ToString());
            item.GroupName = row["GroupName"].ToString();
            item.LastUpdate = Convert.ToDateTime(row["LastUpdate"]);
            item.Order = Convert.ToInt32(row["Order"]);
            item.ParentGroupId = new Guid(row["ParentGroupId"].ToString());
           

            return item;
        }
    }
}
