/*
 * Stores and loads Alert records in the alert table of the current user's database, mapping each
 * column to an Alert property and back. Every public method gets its own Database from
 * DatabaseFactory using UserId and disposes its command when done, so no connection or state is
 * shared between calls. Single lookups read through an IDataReader. List queries fill a DataSet
 * and map each DataRow with a second mapper that repeats the same column list, so a column change
 * must be made in both mappers and in the insert and update SQL. The QueryTerms and SortOrder
 * objects are formatted as text into the {0} and {1} slots of the list query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;


namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Data access for Alert, overriding the read, insert, update, delete and query operations of
    /// PhysicalData&lt;Alert&gt;.
    /// </summary>
    public class AlertDAL : PhysicalData<Alert>
    {

        #region Alert - Alert对象表

        /// <summary>
        /// 根据唯一标识获取提醒的SQL
        /// </summary>
        private string SQL_SELECT_ALERT_ITEM_BYITEMID = @"select * from alert where AlertId=@AlertId";

        /// <summary>
        /// 插入Alert的SQL
        /// 主键：AlertId
        /// </summary>
        private string SQL_INSERT_ALERT_ITEM = @"insert into alert(AlertId,AlertName,AlertType,DateCreate,GroupId,LastUpdate,OnlinedataBaseId,SearchArea,SearchKeywords,VisitTimes) values (@AlertId,@AlertName,@AlertType,@DateCreate,@GroupId,@LastUpdate,@OnlinedataBaseId,@SearchArea,@SearchKeywords,@VisitTimes)";

        /// <summary>
        /// 修改提醒的SQL
        /// 主键：AlertId
        /// </summary>
        private string SQL_UPDATE_ALERT_ITEM=@"update alert set AlertId=@AlertId,AlertName=@AlertName,AlertType=@AlertType,DateCreate=@DateCreate,GroupId=@GroupId,LastUpdate=@LastUpdate,OnlinedataBaseId=@OnlinedataBaseId,SearchArea=@SearchArea,SearchKeywords=@SearchKeywords,VisitTimes=@VisitTimes where AlertId=@AlertId";

        /// <summary>
        /// 获取提醒表的SQL;
        /// 主键：AlertId
        /// </summary>
        private string SQL_SELECT_ALERT = @"select * from alert {0} {1}";

        /// <summary>
        /// 删除提醒的SQL
        /// </summary>
        private string SQL_DELETE_ALERT = @"delete from alert where AlertId=@AlertId";


        /// <summary>
        /// 根据提醒的唯一标识来,获取提醒的信息,返回Alert(Model)
        /// </summary>
        /// <param name="itemId">要获取的提醒的唯一标识</param>
        /// <returns>返回Alert(Model)</returns>
        public override Alert SelectItemByItemId(Guid itemId)
        {
            // The database is resolved from the user on every call, so the same DAL instance
            // follows whichever user its UserId names at call time.
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_ALERT_ITEM_BYITEMID))
            {
                // The key is bound as a string-typed parameter, matching the text form Insert
                // stores with Guid.ToString().
                database.AddInParameter(dbCommand, "AlertId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; any further rows with the same AlertId are
                    // ignored.
                    if (reader.Read())
                    {
                        // Returning inside both using blocks still disposes the reader and then
                        // the command before the caller receives the Alert.
                        return this.CreateAlertByIDataReader(reader);
                    }
                }
                // When no row has this AlertId the result is null, so callers must check for it.
                return null;
            }
        }

        /// <summary>
        /// 将阅读器转换为Alert
        /// </summary>
        /// <param name="reader">阅读器;包括内容是:AlertId,AlertName,AlertType,GroupId,LastUpdate,DateCreate,OnlinedataBaseId,SearchArea,SearchKeywords,VisitTimes</param>
        /// <returns>转化后的Alert数据</returns>
        private Alert CreateAlertByIDataReader(IDataReader reader)
        {
            // Maps the current reader row; a NULL in any Guid column turns into an empty string
            // through ToString(), and new Guid then throws FormatException.
            Alert item = new Alert();
            //基本属性=AlertId,AlertName,AlertType,DateCreate,GroupId,LastUpdate,OnlinedataBaseId,SearchArea,SearchKeywords,VisitTimes
            item.AlertId = new Guid(reader["AlertId"].ToString());
            item.AlertName = reader["AlertName"].ToString();
            // Convert.ToInt32 accepts any numeric type the provider returns, such as a 64-bit
            // integer, and throws OverflowException outside the Int32 range.
            item.AlertType = Convert.ToInt32(reader["AlertType"]);
            item.GroupId = new Guid(reader["GroupId"].ToString());
            // A direct cast, so the column must come back as a DateTime; NULL or text here throws
            // InvalidCastException.
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            item.DateCreate = (DateTime)reader["DateCreate"];
            item.OnlinedataBaseId = new Guid(reader["OnlinedataBaseId"].ToString());
            // Enum.Parse accepts either a member name or numeric text; an unknown name throws
            // ArgumentException, while a number outside the defined members is accepted as is.
            item.SearchArea = (SearchAreaEnum)Enum.Parse(typeof(SearchAreaEnum), reader["SearchArea"].ToString());
            item.SearchKeywords = reader["SearchKeywords"].ToString();
            // VisitTimes goes through the same Convert.ToInt32 rules as AlertType.
            item.VisitTimes = Convert.ToInt32(reader["VisitTimes"]);

            return item;
        }



        /// <summary>
        /// 提醒的插入
        /// </summary>
        /// <param name="item">要插入库中的提醒对象</param>
        public override void Insert(Alert item)
        {
            // Every column, including AlertId, is supplied by the caller; nothing is generated
            // here.
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_ALERT_ITEM))
            {
                //基本属性=AlertId,AlertName,AlertType,DateCreate,GroupId,LastUpdate,OnlinedataBaseId,SearchArea,SearchKeywords,VisitTimes
                database.AddInParameter(dbCommand, "AlertId", DbType.String, item.AlertId.ToString());
                database.AddInParameter(dbCommand, "AlertName", DbType.String, item.AlertName);
                database.AddInParameter(dbCommand, "AlertType", DbType.Int32, item.AlertType);
                database.AddInParameter(dbCommand, "DateCreate", DbType.DateTime, item.DateCreate);
                // Guids are stored in their default 36-character text form with hyphens, which the
                // mappers turn back into Guids with new Guid(string).
                database.AddInParameter(dbCommand, "GroupId", DbType.String, item.GroupId.ToString());
                database.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(dbCommand, "OnlinedataBaseId", DbType.String, item.OnlinedataBaseId.ToString());
                // The enum value is passed as an object with a string type, leaving its conversion
                // to text to the provider; the mappers read it back with Enum.Parse.
                database.AddInParameter(dbCommand, "SearchArea", DbType.String, item.SearchArea);
                database.AddInParameter(dbCommand, "SearchKeywords", DbType.String, item.SearchKeywords);
                database.AddInParameter(dbCommand, "VisitTimes", DbType.Int32, item.VisitTimes);

                // The affected-row count is discarded, so the caller is not told how many rows
                // were written.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 提醒的修改
        /// </summary>
        /// <param name="item">要修改库中的提醒对象</param>
        public override void Update(Alert item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The same @AlertId parameter feeds both the SET list and the WHERE clause, so an
            // update rewrites every other column but can never move a row to a different key.
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_ALERT_ITEM))
            {
                //基本属性=AlertId,AlertName,AlertType,DateCreate,GroupId,LastUpdate,OnlinedataBaseId,SearchArea,SearchKeywords,VisitTimes
                database.AddInParameter(dbCommand, "AlertId", DbType.String, item.AlertId.ToString());
                database.AddInParameter(dbCommand, "AlertName", DbType.String, item.AlertName);
                database.AddInParameter(dbCommand, "AlertType", DbType.Int32, item.AlertType);
                database.AddInParameter(dbCommand, "DateCreate", DbType.DateTime, item.DateCreate);
                database.AddInParameter(dbCommand, "GroupId", DbType.String, item.GroupId.ToString());
                database.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(dbCommand, "OnlinedataBaseId", DbType.String, item.OnlinedataBaseId.ToString());
                database.AddInParameter(dbCommand, "SearchArea", DbType.String, item.SearchArea);
                database.AddInParameter(dbCommand, "SearchKeywords", DbType.String, item.SearchKeywords);
                database.AddInParameter(dbCommand, "VisitTimes", DbType.Int32, item.VisitTimes);

                // If no row has this AlertId, zero rows change and no error is raised here,
                // because the count is not checked.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 删除带有指定的ID号的提醒
        /// </summary>
        /// <param name="itemId">要删除实体的ID</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_ALERT))
            {
                // Deleting an id that is not in the table changes nothing and raises no error.
                database.AddInParameter(dbCommand, "AlertId", DbType.String, itemId);

                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 按查询条件和排序获取提醒
        /// </summary>
        /// <returns></returns>
        public override List<Alert> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {

            //创建数据库对象
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            //创建列表
            List<Alert> items = new List<Alert>();
            //执行SQL
            foreach (DataRow row in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ALERT, queryTerms, sortOrder)).Tables[0].Rows)
            {
                //将查询到的行添加到列表后面
                items.Add(this.CreateAlertByIDataReader(row));
            }
            // The list holds one Alert per returned row in query order; when nothing matches it is
            // empty rather than null.
            return items;
        }
        /// <summary>
        /// DataRow twin of the reader mapper, used for DataSet results; it applies the same
        /// conversions and fails the same way on NULL Guids, dates or unknown enum text.
        /// </summary>
        private Alert CreateAlertByIDataReader(DataRow row)
        {
            Alert item = new Alert();
            //基本属性=AlertId,AlertName,AlertType,DateCreate,GroupId,LastUpdate,OnlinedataBaseId,SearchArea,SearchKeywords,VisitTimes
            item.AlertId = new Guid(row["AlertId"].ToString());
            item.AlertName = row["AlertName"].ToString();
            item.AlertType = Convert.ToInt32(row["AlertType"]);
            item.GroupId = new Guid(row["GroupId"].ToString());
            // The DataSet column must hold DateTime values for this cast, just as the reader
            // version needs.
            item.LastUpdate = (DateTime)row["LastUpdate"];
            item.DateCreate = (DateTime)row["DateCreate"];
            item.OnlinedataBaseId = new Guid(row["OnlinedataBaseId"].ToString());
            // Same Enum.Parse rules as the reader mapper, so both paths accept the same stored
            // SearchArea text.
            item.SearchArea = (SearchAreaEnum)Enum.Parse(typeof(SearchAreaEnum), row["SearchArea"].ToString());
            item.SearchKeywords = row["SearchKeywords"].ToString();
            item.VisitTimes = Convert.ToInt32(row["VisitTimes"]);

            // Every listed column is set; no default is kept for any missing value.
            return item;
        }

        #endregion

    }
}
