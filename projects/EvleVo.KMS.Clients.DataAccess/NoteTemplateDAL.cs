/*
 * Stores note templates in the NoteTemplate table, keyed by an integer NID. Each template also has
 * a companion ".nf" file, named after its NString value (SaveString) and written by
 * NoteNativeMethods.Convert from its Content. Insert and Update always rewrite that file. The
 * Guid-based read and the list read create a file only for rows that have no SaveString; they
 * assign a new one and store it through UpdateByOldId when the file was written. Guid-based calls
 * are turned into an NID by guidToInt. Insert, Update and Delete(int) raise DataChangeEvent
 * notifications after the database work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;
using System.Data;
using System.IO;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Configuration;


namespace EvleVo.KMS.Clients.DataAccess
{
    public class NoteTemplateDAL : PhysicalData<NoteTemplate>
    {
        private string SQL_SELECT_NOTE_TEMPLATE_ITEM = "select NID,NTitle,NCreateDate,NModifyDate,NContent,NDescription,NIsUsed,NInt,NString from NoteTemplate where NID=@NID";
        private string SQL_INSERT_NOTE_TEMPLATE_ITEM_BYNID = "insert into NoteTemplate(NID,NTitle,NCreateDate,NModifyDate,NContent,NDescription,NIsUsed,NInt,NString)values(@NID,@NTitle,@NCreateDate,@NModifyDate,@NContent,@NDescription,@NIsUsed,@NInt,@NString)";
        /// <summary>
        /// The database assigns NID here, and select last_insert_rowid() (SQLite's rowid of the
        /// last insert on the connection) returns it. Insert reads it as the first column of the
        /// first result row.
        /// </summary>
        private string SQL_INSERT_NOTE_TEMPLATE_ITEM_NOTBYNID = "insert into NoteTemplate(NTitle,NCreateDate,NModifyDate,NContent,NDescription,NIsUsed,NInt,NString)values(@NTitle,@NCreateDate,@NModifyDate,@NContent,@NDescription,@NIsUsed,@NInt,@NString);select last_insert_rowid();";
        private string SQL_UPDATE_NOTE_TEMPLATE_ITEM_BYNOTEID = "update NoteTemplate set NTitle=@NTitle,NModifyDate=@NModifyDate,NContent=@NContent,NDescription=@NDescription,NIsused=@NIsused,NInt=@NInt,NString=@NString where NID=@NID";
        private string SQL_DELETE_NOTE_TEMPLATE_ITEM_BYNOTEID = "delete from NoteTemplate where NID=@NID";
        private string SQL_SELECT_NOTE_TEMPLATE_ITEMS = "select NID,NTitle,NCreateDate,NModifyDate,NContent,NDescription,NIsUsed,NInt,NString from NoteTemplate {0} {1}";
        /// <summary>
        /// The maximum is aliased topId, which CreateNoteTemplateIdByIDataReader reads. The string
        /// has no {0} or {1}, so the string.Format call that uses it leaves it unchanged.
        /// </summary>
        private string SQL_SELECT_NOTE_TEMPLATE_ITEM_MAXID = "select max(nid) as  topId from notetemplate;";
        /// <summary>
        /// Updates only NString, so UpdateByOldId can store a new SaveString without touching
        /// title, content or dates.
        /// </summary>
        private string SQL_UPDATE = "update NoteTemplate set NString=@NString where NID=@NID";
        /// <summary>
        /// 通过id获取批注模板实体
        /// </summary>
        /// <param name="itemId">批注模板id</param>
        /// <returns>返回批注模板实体</returns>
        public override NoteTemplate SelectItemByItemId(Guid itemId)
        {
            // Example: a Guid whose text ends in "-000000000042" maps to NID 42. A last group that
            // does not parse as a decimal Int32 maps to 0.
            int id = guidToInt(itemId);

            Database database = DatabaseFactory.CreateDatabase(UserId);
            NoteTemplate noteTemplateObj = null;
            using (DbCommand command = database.GetSqlStringCommand(SQL_SELECT_NOTE_TEMPLATE_ITEM))
            {
                database.AddInParameter(command, "NID", DbType.Int32, id);
                using (IDataReader reader = database.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        noteTemplateObj = CreateNoteTemplateByIDataReader(reader);
                    }
                }
            }
            // A template read without a SaveString gets a new Guid string and its note file is
            // written. The new value is saved to the row only if the conversion succeeded. If it
            // failed, the row keeps an empty NString and the next read repeats this step.
            if (noteTemplateObj != null && string.IsNullOrEmpty(noteTemplateObj.SaveString))
            {
                noteTemplateObj.SaveString = Guid.NewGuid().ToString();
                if (CreateNoteFile(noteTemplateObj))
                    this.UpdateByOldId(noteTemplateObj);
            }
            return noteTemplateObj;
        }

        /// <summary>
        /// 新增批注模板实体
        /// </summary>
        /// <param name="item">批注模板实体</param>
        public override void Insert(NoteTemplate item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            DbCommand noteTemplateItemCommand = null;

            // Every insert gets a fresh SaveString, replacing any value the caller set, so each
            // new row gets a new note file name.
            item.SaveString = Guid.NewGuid().ToString();
            int noteId = -1;
            // An Id of 0 or more is treated as chosen by the caller and inserted as NID. A
            // negative Id lets the database assign one.
            if (item.Id > -1)
            {
                noteId = item.Id;
                using (noteTemplateItemCommand = database.GetSqlStringCommand(SQL_INSERT_NOTE_TEMPLATE_ITEM_BYNID))
                {
                    database.AddInParameter(noteTemplateItemCommand, "NID", DbType.Int32, item.Id);
                    database.AddInParameter(noteTemplateItemCommand, "NTitle", DbType.String, item.Title);
                    database.AddInParameter(noteTemplateItemCommand, "NCreateDate", DbType.DateTime, item.CreateDate);
                    database.AddInParameter(noteTemplateItemCommand, "NModifyDate", DbType.DateTime, item.ModifyDate);
                    database.AddInParameter(noteTemplateItemCommand, "NContent", DbType.String, item.Content);
                    database.AddInParameter(noteTemplateItemCommand, "NDescription", DbType.String, item.Description);
                    database.AddInParameter(noteTemplateItemCommand, "NIsUsed", DbType.Int16, item.IsUsed);
                    database.AddInParameter(noteTemplateItemCommand, "NInt", DbType.Int16, item.SaveInt);
                    database.AddInParameter(noteTemplateItemCommand, "NString", DbType.String, item.SaveString);
                    database.ExecuteNonQuery(noteTemplateItemCommand);
                }
            }
            else
            {
                using (noteTemplateItemCommand = database.GetSqlStringCommand(SQL_INSERT_NOTE_TEMPLATE_ITEM_NOTBYNID))
                {
                    database.AddInParameter(noteTemplateItemCommand, "NTitle", DbType.String, item.Title);
                    database.AddInParameter(noteTemplateItemCommand, "NCreateDate", DbType.DateTime, item.CreateDate);
                    database.AddInParameter(noteTemplateItemCommand, "NModifyDate", DbType.DateTime, item.ModifyDate);
                    database.AddInParameter(noteTemplateItemCommand, "NContent", DbType.String, item.Content);
                    database.AddInParameter(noteTemplateItemCommand, "NDescription", DbType.String, item.Description);
                    database.AddInParameter(noteTemplateItemCommand, "NIsUsed", DbType.Int16, item.IsUsed);
                    database.AddInParameter(noteTemplateItemCommand, "NInt", DbType.Int16, item.SaveInt);
                    database.AddInParameter(noteTemplateItemCommand, "NString", DbType.String, item.SaveString);
                    using (IDataReader reader = database.ExecuteReader(noteTemplateItemCommand))
                    {
                        // If the statement returns no row, noteId stays -1 and the max(NID)
                        // fallback below runs.
                        if (reader.Read())
                            noteId = Convert.ToInt32(reader[0]);
                    }
                }
            }
            // The new id is the one given, or the one the insert statement reports; max(NID) is
            // read back only if neither is known. An empty table leaves the id at
            // -1.
            Database db = DatabaseFactory.CreateDatabase(UserId);
            if (noteId < 0)
            foreach (DataRow dr in db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_NOTE_TEMPLATE_ITEM_MAXID, new QueryTerms(), new SortOrder())).Tables[0].Rows)
            {
                noteId = CreateNoteTemplateIdByIDataReader(dr);
            }
            // The id is written back into the caller's object before the file is created and the
            // add event is raised, so listeners see the final NID.
            item.Id = noteId;
            // The result of CreateNoteFile is not checked here. The row stays inserted whether or
            // not the file was written.
            CreateNoteFile(item);
            DataChangeEvent<NoteTemplate>.OnAdd(item);
        }

        /// <summary>
        /// 更新批注模板实体
        /// </summary>
        /// <param name="item">批注模板实体</param>
        public override void Update(NoteTemplate item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // NCreateDate is not part of the update statement, so the creation date set at insert
            // survives every update.
            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE_NOTE_TEMPLATE_ITEM_BYNOTEID))
            {
                database.AddInParameter(command, "NID", DbType.Int32, item.Id);
                database.AddInParameter(command, "NTitle", DbType.String, item.Title);
                database.AddInParameter(command, "NModifyDate", DbType.DateTime, item.ModifyDate);
                database.AddInParameter(command, "NContent", DbType.String, item.Content);
                database.AddInParameter(command, "NDescription", DbType.String, item.Description);
                database.AddInParameter(command, "NIsUsed", DbType.Int16, item.IsUsed);
                database.AddInParameter(command, "NInt", DbType.Int16, item.SaveInt);
                database.AddInParameter(command, "NString", DbType.String, item.SaveString);
                database.ExecuteNonQuery(command);
            }
            // The note file is rebuilt from the new Content after the row update. OnUpdate
            // receives null as its first argument, so listeners get no previous state.
            CreateNoteFile(item);
            DataChangeEvent<NoteTemplate>.OnUpdate(null, item);
        }

        /// <summary>
        /// 删除批注模板实体
        /// </summary>
        /// <param name="itemId">批注模板id</param>
        public override void Delete(int itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_NOTE_TEMPLATE_ITEM_BYNOTEID))
            {
                database.AddInParameter(command, "NID", DbType.String, itemId);
                database.ExecuteNonQuery(command);
            }
            // The delete event carries a new NoteTemplate that holds only the Id, because the row
            // has been deleted and no other fields were loaded.
            NoteTemplate noteTemplate = new NoteTemplate();
            noteTemplate.Id = itemId;
            DataChangeEvent<NoteTemplate>.OnDelete(noteTemplate);
        }

        /// <summary>
        /// 删除批注模板实体
        /// </summary>
        /// <param name="itemId">批注模板id</param>
        public override void Delete(Guid itemId)
        {
            // This overload raises no DataChangeEvent. A Guid whose last group is not a decimal
            // number maps to NID 0.
            int id = guidToInt(itemId);
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_NOTE_TEMPLATE_ITEM_BYNOTEID))
            {
                database.AddInParameter(command, "NID", DbType.String, id);
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 获取符合查询条件的批注模板实体对象列表
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序顺序</param>
        /// <returns>返回符合的记录实体对象列表</returns>
        public override List<NoteTemplate> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<NoteTemplate> list = new List<NoteTemplate>();
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // queryTerms and sortOrder are formatted into {0} and {1} as text, so they must
            // produce SQL that fits after FROM NoteTemplate.
            foreach (DataRow item in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_NOTE_TEMPLATE_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                list.Add(CreateNoteTemplateByIDataReader(item));
            }
            // This second pass runs after all rows are mapped. Each template without a SaveString
            // gets one and its file is written; the value is saved to the database only when the
            // conversion succeeded. The returned objects carry the new SaveString either way.
            foreach (NoteTemplate noteItem in list)
            {
                if (noteItem != null && string.IsNullOrEmpty(noteItem.SaveString))
                {
                    noteItem.SaveString = Guid.NewGuid().ToString();
                    if (CreateNoteFile(noteItem))
                        this.UpdateByOldId(noteItem);
                }
            }
            return list;
        }

        /// <summary>
        /// 通过数据库解析对象创建批注模板实体对象
        /// </summary>
        /// <param name="reader">数据库解析对象</param>
        /// <returns>返回批注模板实体对象</returns>
        private NoteTemplate CreateNoteTemplateByIDataReader(IDataReader reader)
        {
            // Numeric columns go through ToString and Convert.ToInt32, so a NULL in NID, NInt or
            // NIsUsed becomes "" and throws FormatException. Dates go through Convert.ToDateTime,
            // and text columns are trimmed.
            NoteTemplate noteTemplate = new NoteTemplate();
            noteTemplate.Id = Convert.ToInt32(reader["NID"].ToString());
            noteTemplate.Content = reader["NContent"].ToString().Trim();
            noteTemplate.CreateDate = Convert.ToDateTime(reader["NCreateDate"]);
            noteTemplate.ModifyDate = Convert.ToDateTime(reader["NModifyDate"]);
            noteTemplate.SaveInt = Convert.ToInt32(reader["NInt"].ToString().Trim());
            noteTemplate.SaveString = reader["NString"].ToString().Trim();
            noteTemplate.IsUsed = Convert.ToInt32(reader["NIsUsed"].ToString().Trim());
            noteTemplate.Description = reader["NDescription"].ToString().Trim();
            noteTemplate.Title = reader["NTitle"].ToString().Trim();
            return noteTemplate;
        }

        /// <summary>
        /// The date columns are cast straight to DateTime, so the DataSet must deliver them as
        /// DateTime values rather than text. The lower-case "nid" still finds the NID column,
        /// because DataRow lookup by column name falls back to a case-insensitive match.
        /// </summary>
        private NoteTemplate CreateNoteTemplateByIDataReader(DataRow reader)
        {
            NoteTemplate noteTemplate = new NoteTemplate();
            noteTemplate.Id = Convert.ToInt32(reader["nid"].ToString());
            noteTemplate.Content = reader["NContent"].ToString().Trim();
            noteTemplate.CreateDate = (DateTime)reader["NCreateDate"];
            noteTemplate.ModifyDate = (DateTime)reader["NModifyDate"];
            noteTemplate.SaveInt = Convert.ToInt32(reader["NInt"].ToString().Trim());
            noteTemplate.SaveString = reader["NString"].ToString().Trim();
            noteTemplate.IsUsed = Convert.ToInt32(reader["NIsUsed"].ToString().Trim());
            noteTemplate.Description = reader["NDescription"].ToString().Trim();
            noteTemplate.Title = reader["NTitle"].ToString().Trim();
            return noteTemplate;
        }

        /// <summary>
        /// Reads the topId alias produced by SQL_SELECT_NOTE_TEMPLATE_ITEM_MAXID and converts it
        /// through its text form.
        /// </summary>
        private int CreateNoteTemplateIdByIDataReader(DataRow reader)
        {
            return Convert.ToInt32(reader["topId"].ToString());
        }

        /// <summary>
        /// 获取对应的id
        /// </summary>
        /// <param name="guid">传入的guid</param>
        /// <returns>返回guid所对应的int</returns>
        public int guidToInt(Guid guid)
        {
            // Takes the text after the last hyphen, which is the final 12 hex digits of the Guid's
            // default format, and parses it as a decimal Int32. For example, "...-000000000123"
            // gives 123. "...-00000000001a" fails to parse and "...-999999999999" overflows; in
            // both cases the message goes to the console and 0 is returned.
            string gu = guid.ToString().Substring(guid.ToString().LastIndexOf("-") + 1);
            int returnInt = 0;
            try
            {
                returnInt = Convert.ToInt32(gu);
            }
            catch (Exception ex)
            {

                Console.Write(ex.Message);
            }
            return returnInt;
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }


        public override void UpdateByOldId(NoteTemplate item)
        {
            // Writes only NString for the row with item.Id. The read paths use it to store a newly
            // assigned SaveString.
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE))
            {
                database.AddInParameter(command, "NID", DbType.Int32, item.Id);
                database.AddInParameter(command, "NString", DbType.String, item.SaveString);
                database.ExecuteNonQuery(command);
            }
        }

        public override List<NoteTemplate> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        private static bool CreateNoteFile(NoteTemplate item)
        {
            try
            {
                // The file lives in the current user's note data folder, taken from
                // ConfigurationTools for UserContext.Current.UserId, and is named SaveString plus
                // ".nf". An existing file with that name is deleted first, so the native call
                // writes a fresh one.
                string noteFileName = Path.Combine(ConfigurationTools.GetUserNoteData(Configuration.UserContext.Current.UserId), item.SaveString + ".nf");
                if (File.Exists(noteFileName))
                {
                    File.Delete(noteFileName);
                }
                // Content and the file name are passed with their lengths in chars. A return value
                // of 0 counts as success and any other value as failure. A null Content throws
                // NullReferenceException, which the catch below logs and turns into false.
                uint rs = NoteNativeMethods.Convert(item.Content, (uint)item.Content.Length, noteFileName, (uint)noteFileName.Length);
                if (rs == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
                return false;
            }
        }

        public override NoteTemplate SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
