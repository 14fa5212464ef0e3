/*
 * Reads and writes rows of the Template table, and also counts and lists the groupInfo table.
 * Every method gets its own Database from DatabaseFactory.CreateDatabase(UserId), so no connection
 * or command is kept between calls. Single-row reads go through an IDataReader mapped by
 * CreateTemplateDataReader. Full-row list reads fill a DataSet and map its first table with
 * dataToTemplateObject, while the query-term listing selects only TemplateID and maps each row
 * with CreateAlertByIDataReader. Values are bound as named parameters, except in two places: the
 * query-term listing places the text of QueryTerms and SortOrder into the SQL, and the SourceID
 * lookup appends the integer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;


using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.IDataAccess;


namespace EvleVo.KMS.Clients.DataAccess.Databases
{
    /// <summary>
    /// 模板表操作
    /// </summary>
    class TemplateDAL : PhysicalData<Template>, ITemplate
    {
        #region Sql语句
        /// <summary>
        /// 插入模板语句
        /// </summary>
        private string Sql_Insert_Template_Item = "insert into Template(" +
            "TemplateID," +
            "TemplateName," +
            "SoftWareType," +
            "ApplicationType," +
            "Path," +
            "SourceID," +
            "TeamID," +
            "TimeCreate," +
            "ServerTemplateID," +
            "Suffix) " +
            "values(" +
            "@TemplateID," +
            "@TemplateName," +
            "@SoftWareType," +
            "@ApplicationType," +
            "@Path," +
            "@SourceID," +
            "@TeamID," +
            "@TimeCreate," +
            "@ServerTemplateID," +
            "@Suffix)";

        /// <summary>
        /// 模板查询语句
        /// </summary>
        private string Sql_Select_TempID = "select TemplateID from Template {0} {1}";
        /// <summary>
        /// 查询列表
        /// </summary>
        private string Sql_Select_All = "select * from template";
        /// <summary>
        /// 根据path删除语句
        /// </summary>
        private string Sql_Delete_ByPath = "delete from template where path=@Path";
        private string SQL_DELETE_TEMPLATE = "delete from template where TemplateId=@TemplateID";


        /// <summary>
        /// 修改语句
        /// </summary>
        private string Sql_Update_Template_Item = "update Template set " +
            "TemplateName=@TemplateName," +
            "SoftWareType=@SoftWareType," +
            "ApplicationType=@ApplicationType," +
            "Path=@Path," +
            "SourceID=@SourceID," +
            "TeamID=@TeamID," +
            "TimeCreate=@TimeCreate," +
            "ServerTemplateID=@ServerTemplateID where TemplateID=@TemplateID";

        /// <summary>
        /// 根据TemplateID查询语句
        /// </summary>
        private string Sql_Template_Item = "select * from template where TemplateId=@TemplateID";
        #endregion


        /// <summary>
        /// Looks up one template by its Guid key and maps the matching row with
        /// CreateTemplateDataReader. Returns null when no row has that TemplateID.
        /// </summary>
        public override Template SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(string.Format(Sql_Template_Item, itemId.ToString())))
            {
                db.AddInParameter(cmd, "TemplateID", DbType.String, itemId);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // Only the first row is read. If several rows shared a TemplateID, the later
                    // ones would be ignored.
                    if (reader.Read())
                    {
                        return CreateTemplateDataReader(reader);
                    }
                    // This is reached only when the reader had no row. The using blocks dispose
                    // the reader and the command on both return paths.
                    return null;
                }
            }
        }

        public override Template SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes a new row from the Template's fields. The caller must supply TemplateID and
        /// TimeCreate, because nothing here generates them.
        /// </summary>
        public override void Insert(Template item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(Sql_Insert_Template_Item))
            {
                db.AddInParameter(cmd, "TemplateID", DbType.String, item.TemplateID);
                db.AddInParameter(cmd, "TemplateName", DbType.String, item.TemplateName);
                db.AddInParameter(cmd, "SoftWareType", DbType.Int32, item.SoftWareType);
                db.AddInParameter(cmd, "ApplicationType", DbType.Int32, item.ApplicationType);
                db.AddInParameter(cmd, "Path", DbType.String, item.Path);
                db.AddInParameter(cmd, "SourceID", DbType.Int32, item.SourceID);
                db.AddInParameter(cmd, "TeamID", DbType.Int32, item.TeamID);
                db.AddInParameter(cmd, "TimeCreate", DbType.DateTime, item.TimeCreate);
                db.AddInParameter(cmd, "ServerTemplateID", DbType.Int32, item.ServerTemplateID);
                db.AddInParameter(cmd, "TimeUpdate", DbType.DateTime, DateTime.Now);
                db.AddInParameter(cmd, "Suffix", DbType.String, item.Suffix);
                // Runs the insert. A database error propagates to the caller, and the using block
                // still disposes the command.
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Overwrites every column except TemplateID and Suffix on the row whose TemplateID matches
        /// item.TemplateID. Suffix keeps its stored value. If no row has that TemplateID, nothing
        /// changes and no error is raised.
        /// </summary>
        public override void Update(Template item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(Sql_Update_Template_Item))
            {

                db.AddInParameter(cmd, "TemplateID", DbType.String, item.TemplateID);
                db.AddInParameter(cmd, "TemplateName", DbType.String, item.TemplateName);
                db.AddInParameter(cmd, "SoftWareType", DbType.Int32, item.SoftWareType);
                db.AddInParameter(cmd, "ApplicationType", DbType.Int32, item.ApplicationType);
                db.AddInParameter(cmd, "Path", DbType.String, item.Path);
                db.AddInParameter(cmd, "SourceID", DbType.Int32, item.SourceID);
                db.AddInParameter(cmd, "TeamID", DbType.Int32, item.TeamID);
                db.AddInParameter(cmd, "TimeCreate", DbType.DateTime, item.TimeCreate);
                db.AddInParameter(cmd, "ServerTemplateID", DbType.Int32, item.ServerTemplateID);
                db.ExecuteNonQuery(cmd);

            }
        }
        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }
        public override void UpdateByOldId(Template item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes the Template row with this Guid key. If no row matches, nothing is deleted and
        /// no error is raised.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(string.Format(SQL_DELETE_TEMPLATE, itemId.ToString())))
            {
                db.AddInParameter(cmd, "TemplateID", DbType.String, itemId);
                db.ExecuteNonQuery(cmd);
            }

        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }
        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }




        /// <summary>
        /// 获取临时列表
        /// </summary>
        /// <param name="queryTerms"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public override List<Template> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            List<Template> list = new List<Template>();
            // string.Format places the text of queryTerms and sortOrder into the {0} and {1} slots
            // after "select TemplateID from Template". Their string forms therefore become part of
            // the SQL as written.
            string sql = string.Format(Sql_Select_TempID, queryTerms, sortOrder);
            foreach (DataRow row in db.ExecuteDataSet(CommandType.Text, sql).Tables[0].Rows)
            {
                // Each result row holds only TemplateID, so each returned Template has only that
                // property filled in.
                list.Add(CreateAlertByIDataReader(row));
            }
            return list;
        }

        public override List<Template> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            return new List<Template>();
        }
        #region DataReader  object
        /// <summary>
        /// 存最基本的数据
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private Template CreateAlertByIDataReader(DataRow row)
        {
            // Builds a Template from a row of the TemplateID-only query. new Guid throws
            // FormatException if the stored text is not a GUID.
            Template templates = new Template();
            templates.TemplateID = new Guid(row["TemplateID"].ToString());
            return templates;
        }

        /// <summary>
        /// 获取本地数据库
        /// </summary>
        /// <returns></returns>
        public List<Template> getLocalDataBase()
        {
            // Loads the whole Template table and maps every row. An empty table gives an empty
            // list.
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(Sql_Select_All))
            {
                DataSet ds = new DataSet();
                ds = db.ExecuteDataSet(cmd);
                return dataToTemplateObject(ds);

            }
        }

        /// <summary>
        /// datastet转list
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private List<Template> dataToTemplateObject(DataSet ds)
        {
            // Maps every row of the first table of the DataSet. The query must return all ten
            // Template columns, because each one is read by name.
            List<Template> listTemp = new List<Template>();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Template tempObject = new Template();
                // Convert.ToInt32 and Convert.ToDateTime throw on a NULL value, so
                // ApplicationType, ServerTemplateID, SoftWareType, SourceID, TeamID and TimeCreate
                // must all hold values.
                tempObject.ApplicationType = Convert.ToInt32(ds.Tables[0].Rows[i]["ApplicationType"]);
                tempObject.Path = ds.Tables[0].Rows[i]["Path"].ToString();
                tempObject.ServerTemplateID = Convert.ToInt32(ds.Tables[0].Rows[i]["ServerTemplateID"]);
                tempObject.SoftWareType = Convert.ToInt32(ds.Tables[0].Rows[i]["SoftWareType"]);
                // A NULL Suffix becomes an empty string here through DBNull's ToString.
                // CreateTemplateDataReader, by contrast, leaves Suffix unset when the column is
                // NULL.
                tempObject.Suffix = ds.Tables[0].Rows[i]["Suffix"].ToString();
                tempObject.SourceID = Convert.ToInt32(ds.Tables[0].Rows[i]["SourceID"]);
                tempObject.TeamID = Convert.ToInt32(ds.Tables[0].Rows[i]["TeamID"]);
                tempObject.TemplateID = new Guid(ds.Tables[0].Rows[i]["TemplateID"].ToString());
                tempObject.TemplateName = ds.Tables[0].Rows[i]["TemplateName"].ToString();
                tempObject.TimeCreate = Convert.ToDateTime(ds.Tables[0].Rows[i]["TimeCreate"]);
                listTemp.Add(tempObject);
            }
            return listTemp;
        }

        /// <summary>
        /// Deletes the Template rows whose Path equals path exactly, and does nothing to any file
        /// on disk. Returns the number of rows removed, for example 0 when no row has that path.
        /// </summary>
        public int deleteFile(string path)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(Sql_Delete_ByPath))
            {
                db.AddInParameter(cmd, "Path", DbType.String, path);
                return db.ExecuteNonQuery(cmd);
            }
        }
        /// <summary>
        /// 根据sourceid查找
        /// </summary>
        /// <returns></returns>
        public List<Template> getLocalTemplateBySourceID(int SourceID)
        {
            // SourceID is an int, so the appended text is only its digits. For example, 7 produces
            // "select * from Template where SourceID=7".
            string sql = "select * from Template where SourceID=" + SourceID;
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(sql))
            {
                DataSet ds = new DataSet();
                ds = db.ExecuteDataSet(cmd);
                return dataToTemplateObject(ds);

            }
        }
        /// <summary>
        /// 区分打开的是客户端下载的文件还是我自己本地创建的模板
        /// </summary>
        /// <returns></returns>
        public List<Template> getUserTempFromLocalData()
        {
            // Selects only rows where both TeamID and ServerTemplateID are 0, meaning rows with no
            // team and no server template id recorded. These rows go through the same full-row
            // mapping as the other list reads.
            string sql = "select * from Template where TeamID=0 and ServerTemplateID=0";
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(sql))
            {
                DataSet ds = new DataSet();
                ds = db.ExecuteDataSet(cmd);
                return dataToTemplateObject(ds);

            }
        }

        #endregion

        /// <summary>
        /// 根据reader返回实体对象
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private Template CreateTemplateDataReader(IDataReader reader)
        {
            // Maps the current row of a single-row read. It is used by SelectItemByItemId(Guid).
            Template tempObject = new Template();
            tempObject.ApplicationType = Convert.ToInt32(reader["ApplicationType"]);
            tempObject.Path = reader["Path"].ToString();
            tempObject.ServerTemplateID = Convert.ToInt32(reader["ServerTemplateID"]);
            tempObject.SoftWareType = Convert.ToInt32(reader["SoftWareType"]);
            // Suffix is the only column checked for DBNull. Every other column must hold a value,
            // because Convert throws on DBNull and new Guid throws on text that is not a GUID.
            if (reader["Suffix"] != DBNull.Value)
            {
                tempObject.Suffix = reader["Suffix"].ToString();
            }
            tempObject.SourceID = Convert.ToInt32(reader["SourceID"]);
            tempObject.TeamID = Convert.ToInt32(reader["TeamID"]);
            tempObject.TemplateID = new Guid(reader["TemplateID"].ToString());
            tempObject.TemplateName = reader["TemplateName"].ToString();
            tempObject.TimeCreate = Convert.ToDateTime(reader["TimeCreate"]);
            return tempObject;
        }
        /// <summary>
        /// 判断离线下是否加入了团队
        /// </summary>
        /// <returns></returns>
        public int isHaveTeam()
        {
            // Counts the non-NULL GroupId values in groupInfo. A result of 0 means no group row is
            // stored in this database.
            string sql = "select count(GroupId) from groupInfo";
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(sql))
            {
                // ExecuteScalar returns the single count value, and Convert.ToInt32 turns it into
                // an int.
                return Convert.ToInt32(db.ExecuteScalar(cmd));

            }
        }

        public DataTable getAllGroupName(string userID)
        {
            string sql = "select  *  from groupInfo";
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(sql))
            {
                // Returns every row and column of groupInfo as the first table of the DataSet. The
                // database is chosen by the class's UserId property.
                return db.ExecuteDataSet(cmd).Tables[0];
            }
        }


    }


}
