/*
 * Stores notes in the Note table, but keeps each note's body text in a separate per-user file
 * named after its NoteId with the ".nf" extension. Insert, Update and UpdateByOldId always write
 * Content as empty; Insert and Update then pass the note to CreateNoteFile, which saves the text
 * through NoteNativeMethods. When a read finds real text still in Content, it moves that text into
 * a file and blanks the column through UpdateByOldId. Delete removes the row and then the file.
 * The row is located through this.UserId, while the file path uses UserContext.Current.UserId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;
using System.IO;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.IDataAccess;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class NoteDAL : PhysicalData<Note>, INoteDAL
    {
        private const string SQL_SELECT_NOTE_ITEM_BYNOTEID = "SELECT NoteId, Title, Content, BibliographyId, Deleted, DateCreated, LastUpdate, IsPDFNote, DocumentMD5, DocumentSHA1, AttachInfo, NoteTemplateId FROM Note WHERE NoteId = @NoteId";
        private const string SQL_INSERT_NOTE_ITEM = "INSERT INTO Note (NoteId, Title, Content, BibliographyId, Deleted, DateCreated, LastUpdate,IsPDFNote, DocumentMD5, DocumentSHA1, AttachInfo, NoteTemplateId) VALUES (@NoteId, @Title, @Content, @BibliographyId, @Deleted, @DateCreated, @LastUpdate, @IsPDFNote, @DocumentMD5, @DocumentSHA1, @AttachInfo, @NoteTemplateId)";
        private const string SQL_UPDATE_NOTE_ITEM_BYNOTEID = "UPDATE Note SET Title = @Title, Content = @Content, BibliographyId = @BibliographyId, DateCreated = @DateCreated, Deleted = @Deleted, LastUpdate = @LastUpdate, IsPDFNote = @IsPDFNote, DocumentMD5=@DocumentMD5, DocumentSHA1=@DocumentSHA1, AttachInfo=@AttachInfo, NoteTemplateId=@NoteTemplateId WHERE NoteId = @NoteId";
        private const string SQL_DELETE_NOTE_ITEM_BYNOTEID = "DELETE FROM Note WHERE NoteId = @NoteId";
        private const string SQL_SELECT_NOTE_ITEMS = "SELECT NoteId, Title, Content, BibliographyId, Deleted, DateCreated, LastUpdate, IsPDFNote, DocumentMD5, DocumentSHA1, AttachInfo, NoteTemplateId FROM Note {0} {1}";
        /// <summary>
        /// Has the same columns as SQL_SELECT_NOTE_ITEMS, but Content is replaced by the literal
        /// 'NotProcess'. The read paths skip that value, so rows from this query never start a file
        /// write.
        /// </summary>
        private const string SQL_SELECT_NOTE_ITEMS_NOContent = "SELECT NoteId, Title, 'NotProcess' Content, BibliographyId, Deleted, DateCreated, LastUpdate, IsPDFNote, DocumentMD5, DocumentSHA1, AttachInfo, NoteTemplateId FROM Note {0} {1}";
        /// <summary>
        /// Counts non-PDF notes whose title is not 'pdf'. {0} gets the query terms with WHERE
        /// changed to AND, because this statement already has its own WHERE.
        /// </summary>
        private const string SQL_SELECT_COUNT = "select count(noteid) as notecount from note where IsPDFNote=0 and title <> 'pdf' {0}";
        /// <summary>
        /// {0} also takes the AND form of the query terms, because the IsPDFNote=1 filter already
        /// fills the WHERE.
        /// </summary>
        private const string SQL_SELECT_NOTE_ITEMS_PDF = "SELECT NoteId, Title, Content, BibliographyId, Deleted, DateCreated, LastUpdate, IsPDFNote, DocumentMD5, DocumentSHA1, AttachInfo, NoteTemplateId FROM Note where IsPDFNote=1 {0}";
        /// <summary>
        /// Rows whose Deleted column holds the text 'Deleted' are left out of the count.
        /// </summary>
        private const string SQL_SELECT_NOTENUM = "select count(1) from note where BibliographyId=@BibliographyId and Deleted!='Deleted'";
        /// <summary>
        /// Selects only the three columns that GetNotesAll maps.
        /// </summary>
        private const string SQL_SELECT_NOTE_All = "SELECT NoteId, BibliographyId, IsPDFNote FROM Note where Deleted!='Deleted'";

        #region === 公开方法 ===
        public override Note SelectItemByItemId(Guid itemId)
        {
            // Returns null when no row has this NoteId. The Guid is bound as a string.
            Database database = DatabaseFactory.CreateDatabase(this.UserId);

            Note resultvalue = null;

            using (DbCommand commandNote = database.GetSqlStringCommand(SQL_SELECT_NOTE_ITEM_BYNOTEID))
            {
                database.AddInParameter(commandNote, "NoteId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(commandNote))
                {
                    if (reader.Read())
                    {
                        resultvalue = CreateNoteByIDataReader(reader);
                    }
                }
            }
            // A row that still holds text in Content is moved into a note file; once the file is
            // written the returned note has an empty Content.
            if (resultvalue != null)
            {
                // Text equal to 'NotProcess' is a placeholder, not note text, so it is never
                // written to a file.
                if (!string.IsNullOrEmpty(resultvalue.Content) && resultvalue.Content != "NotProcess")//是笔记
                {
                    // Only when the file is written is the row updated to clear Content; on
                    // failure both the database and the returned note keep the text.
                    if (CreateNoteFile(resultvalue))//如果创建文件不成功，则保留原有内容
                    {
                        resultvalue.Content = string.Empty;
                        // UpdateByOldId always binds an empty Content, so this writes back the
                        // other columns with the values just read and clears the stored text.
                        UpdateByOldId(resultvalue);
                    }
                    GC.Collect();
                }
            }
            return resultvalue;
        }

        public override void Insert(Note item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand commandNote = database.GetSqlStringCommand(SQL_INSERT_NOTE_ITEM))
            {
                database.AddInParameter(commandNote, "NoteId", DbType.String, item.NoteId);
                // A null or empty title is stored as a fixed default title string.
                database.AddInParameter(commandNote, "Title", DbType.String, ((String.IsNullOrEmpty(item.Title)) ? "笔记标题" : item.Title));
                // The row never holds the body text; the text only goes to the note file below.
                database.AddInParameter(commandNote, "Content", DbType.String, string.Empty);
                database.AddInParameter(commandNote, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(commandNote, "Deleted", DbType.String, item.Deleted);
                database.AddInParameter(commandNote, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(commandNote, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(commandNote, "IsPDFNote", DbType.Boolean, item.IsPDFNote);
                database.AddInParameter(commandNote, "DocumentMD5", DbType.String, item.DocumentMD5);
                database.AddInParameter(commandNote, "DocumentSHA1", DbType.String, item.DocumentSHA1);
                database.AddInParameter(commandNote, "AttachInfo", DbType.Binary, item.AttachInfo);
                database.AddInParameter(commandNote, "NoteTemplateId", DbType.Int32, item.NoteTemplateId);
                database.ExecuteNonQuery(commandNote);
                // The file is written after the row, and its boolean result is not checked. For
                // PDF notes or empty Content no file is written.
                CreateNoteFile(item);
            }
        }

        public override void Update(Note item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand commandNote = database.GetSqlStringCommand(SQL_UPDATE_NOTE_ITEM_BYNOTEID))
            {
                database.AddInParameter(commandNote, "NoteId", DbType.String, item.NoteId);
                database.AddInParameter(commandNote, "Title", DbType.String, item.Title);
                // Content is cleared here just as in Insert, because the text lives in the note
                // file.
                database.AddInParameter(commandNote, "Content", DbType.String, string.Empty);
                database.AddInParameter(commandNote, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(commandNote, "Deleted", DbType.String, item.Deleted);
                database.AddInParameter(commandNote, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(commandNote, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(commandNote, "IsPDFNote", DbType.Boolean, item.IsPDFNote);
                database.AddInParameter(commandNote, "DocumentMD5", DbType.String, item.DocumentMD5);
                database.AddInParameter(commandNote, "DocumentSHA1", DbType.String, item.DocumentSHA1);
                database.AddInParameter(commandNote, "AttachInfo", DbType.Binary, item.AttachInfo);
                database.AddInParameter(commandNote, "NoteTemplateId", DbType.Int32, item.NoteTemplateId);
                database.ExecuteNonQuery(commandNote);
                // When Content is empty or the note is a PDF note, CreateNoteFile returns before
                // writing, so this code leaves any existing file untouched.
                CreateNoteFile(item);
            }
        }

        public override void Delete(Guid NoteId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand commandNote = database.GetSqlStringCommand(SQL_DELETE_NOTE_ITEM_BYNOTEID))
            {
                database.AddInParameter(commandNote, "NoteId", DbType.String, NoteId);
                database.ExecuteNonQuery(commandNote);
            }
            // The file is removed after the row. DelNoteFile catches its own errors, so a file
            // that is locked or already gone does not make Delete throw.
            DelNoteFile(NoteId);
        }

        public override List<Note> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Note> resultlist = new List<Note>();
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // A null sort, an empty sort, or a sort that does not mention Content runs the full
            // query. Otherwise the placeholder query runs with the sort dropped. For example, a
            // sort whose text names Content returns unordered rows in which every Content is
            // 'NotProcess', so nothing is migrated.
            if (sortOrder == null || sortOrder.Count == 0 || !sortOrder.ToString().Contains("Content"))
            {
                DataSet dataSet = database.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_NOTE_ITEMS, queryTerms, sortOrder));
                foreach (DataRow dRow in dataSet.Tables[0].Rows)
                {
                    resultlist.Add(CreateNoteByIDataReader(dRow));
                }
            }
            else
            {
                DataSet dataSet = database.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_NOTE_ITEMS_NOContent, queryTerms, string.Empty));
                foreach (DataRow dRow in dataSet.Tables[0].Rows)
                {
                    resultlist.Add(CreateNoteByIDataReader(dRow));
                }
            }
            // This is the same migration as the single-note read, done for each listed note. Each
            // successful file write adds one UPDATE, and a failed write leaves that note's text in
            // both the row and the result.
            foreach (Note note in resultlist)
            {
                if (!string.IsNullOrEmpty(note.Content) && note.Content != "NotProcess")//是笔记
                {
                    if (CreateNoteFile(note))//如果创建文件不成功，则保留原有内容
                    {
                        note.Content = string.Empty;
                        UpdateByOldId(note);
                    }
                }
            }
            GC.Collect();
            return resultlist;
        }

        private Note CreateNoteByIDataReader(DataRow reader)
        {
            Note noteItem = new Note();
            noteItem.NoteId = new Guid(reader["NoteId"].ToString());
            noteItem.Title = reader["Title"].ToString();
            noteItem.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            // Enum.Parse throws when the column text is neither a name nor a number of
            // ItemDeleted.
            noteItem.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            noteItem.DateCreated = (DateTime)reader["DateCreated"];
            noteItem.LastUpdate = (DateTime)reader["LastUpdate"];

            bool boolvalue = false;
            // Boolean.TryParse accepts only "True" or "False" text, in any case. Any other text,
            // such as "1", leaves IsPDFNote at its default.
            if (Boolean.TryParse(reader["IsPDFNote"].ToString(), out boolvalue))
            {
                noteItem.IsPDFNote = boolvalue;
            }
            // When one of the nullable columns below is NULL, its property keeps the value the new
            // Note gives it.
            if (reader["DocumentMD5"] != DBNull.Value)
            {
                noteItem.DocumentMD5 = reader["DocumentMD5"].ToString();
            }
            if (reader["DocumentSHA1"] != DBNull.Value)
            {
                noteItem.DocumentSHA1 = reader["DocumentSHA1"].ToString();
            }
            if (reader["AttachInfo"] != DBNull.Value)
            {
                noteItem.AttachInfo = (byte[])(reader["AttachInfo"]);
            }
            if (reader["NoteTemplateId"] != DBNull.Value)
            {
                // The unboxing cast needs the column to come back as Int32; any other numeric type
                // throws InvalidCastException.
                noteItem.NoteTemplateId = (int)(reader["NoteTemplateId"]);
            }


            // A NULL Content becomes empty text, which the read paths treat as nothing to migrate.
            noteItem.Content = reader["Content"].ToString();
            return noteItem;
        }

        /// <summary>
        /// Does the same mapping as the DataRow overload, for the single-row reader path. If
        /// columns change, both overloads must change together.
        /// </summary>
        private Note CreateNoteByIDataReader(IDataReader reader)
        {
            Note noteItem = new Note();
            noteItem.NoteId = new Guid(reader["NoteId"].ToString());
            noteItem.Title = reader["Title"].ToString();
            noteItem.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            noteItem.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            noteItem.DateCreated = (DateTime)reader["DateCreated"];
            noteItem.LastUpdate = (DateTime)reader["LastUpdate"];

            bool boolvalue = false;
            if (Boolean.TryParse(reader["IsPDFNote"].ToString(), out boolvalue))
            {
                noteItem.IsPDFNote = boolvalue;
            }
            if (reader["DocumentMD5"] != DBNull.Value)
            {
                noteItem.DocumentMD5 = reader["DocumentMD5"].ToString();
            }
            if (reader["DocumentSHA1"] != DBNull.Value)
            {
                noteItem.DocumentSHA1 = reader["DocumentSHA1"].ToString();
            }
            if (reader["AttachInfo"] != DBNull.Value)
            {
                noteItem.AttachInfo = (byte[])(reader["AttachInfo"]);
            }
            if (reader["NoteTemplateId"] != DBNull.Value)
            {
                noteItem.NoteTemplateId = (int)(reader["NoteTemplateId"]);
            }


            noteItem.Content = reader["Content"].ToString();
            return noteItem;
        }

        /// <summary>
        /// Writes the same columns as Update, also with an empty Content, but does not touch the
        /// note file. The read paths call it only after the file has been written.
        /// </summary>
        public override void UpdateByOldId(Note item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand commandNote = database.GetSqlStringCommand(SQL_UPDATE_NOTE_ITEM_BYNOTEID))
            {
                database.AddInParameter(commandNote, "NoteId", DbType.String, item.NoteId);
                database.AddInParameter(commandNote, "Title", DbType.String, item.Title);
                database.AddInParameter(commandNote, "Content", DbType.String, string.Empty);
                database.AddInParameter(commandNote, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(commandNote, "Deleted", DbType.String, item.Deleted);
                database.AddInParameter(commandNote, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(commandNote, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(commandNote, "IsPDFNote", DbType.Boolean, item.IsPDFNote);
                database.AddInParameter(commandNote, "DocumentMD5", DbType.String, item.DocumentMD5);
                database.AddInParameter(commandNote, "DocumentSHA1", DbType.String, item.DocumentSHA1);
                database.AddInParameter(commandNote, "AttachInfo", DbType.Binary, item.AttachInfo);
                database.AddInParameter(commandNote, "NoteTemplateId", DbType.Int32, item.NoteTemplateId);
                database.ExecuteNonQuery(commandNote);
            }
        }

        public override List<Note> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            List<Note> resultlist = new List<Note>();
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // Every "WHERE " in the terms text becomes "AND ", because both statements already
            // have a WHERE. For example, "WHERE Title like 'a'" becomes "AND Title like 'a'".
            string teminfo = queryTerms.ToString().Replace("WHERE ", "AND ");
            DataSet dataSet = database.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_NOTE_ITEMS_PDF, teminfo));
            foreach (DataRow dRow in dataSet.Tables[0].Rows)
            {
                resultlist.Add(CreateNoteByIDataReader(dRow));
            }

            try
            {
                // Any error while counting is caught, and the list then holds only the PDF notes.
                DataRowCollection drc = database.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_COUNT, teminfo)).Tables[0].Rows;
                if (drc != null && drc.Count > 0)
                {
                    int notecount = int.Parse(drc[0][0].ToString());
                    // The count is appended as one more Note whose only set value is
                    // NoteTemplateId. For example, 3 matching PDF notes and 5 matching other notes
                    // give 4 entries, and the last one has NoteTemplateId 5 and is not a real
                    // note.
                    resultlist.Add(new Note() { NoteTemplateId = notecount });
                }
            }
            catch (Exception)
            {
            }
            return resultlist;
        }

        /// <summary>
        /// 获取笔记文件路径
        /// </summary>
        static string GetNoteFilePath(Guid userId, Guid NoteId)
        {
            // The name is the NoteId in the Guid's default hyphenated text form plus ".nf", placed
            // in the user's note-data folder.
            return Path.Combine(ConfigurationTools.GetUserNoteData(userId), NoteId + ".nf");
        }
        /// <summary>
        /// 根据NodeId生成笔记文件
        /// </summary>
        static bool CreateNoteFile(Note item)
        {
            try
            {
                // PDF notes and empty text return false. For a PDF note that still has Content,
                // every read therefore keeps the text in the row.
                if (item.IsPDFNote || string.IsNullOrEmpty(item.Content))
                {
                    return false;
                }
                // The folder comes from the current user context, not from the UserId that chose
                // the database.
                string fileName = GetNoteFilePath(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId, item.NoteId);
                // Only a return value of 1 from the native save counts as success. Any other value
                // gives false, and an exception is logged and also gives false.
                if (NoteNativeMethods.ConvertSaveNoteContent(item, fileName) == 1)
                    return true;
                return false;
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
                return false;
            }

        }

        static bool DelNoteFile(Guid NoteId)
        {
            try
            {
                string fileName = GetNoteFilePath(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId, NoteId);
                // A missing file is not an error, and the method still returns true.
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 按照题录Id获取对应的笔记数
        /// </summary>
        /// <param name="bibliographyId"></param>
        /// <returns></returns>
        public int GetNoteNumCountByBibliographyId(Guid bibliographyId)
        {
            // The method returns 0 when the query gives no row or when the count text cannot be
            // parsed.
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand commandNote = database.GetSqlStringCommand(SQL_SELECT_NOTENUM))
            {
                database.AddInParameter(commandNote, "BibliographyId", DbType.String, bibliographyId.ToString());
                using (IDataReader reader = database.ExecuteReader(commandNote))
                {
                    if (reader.Read())
                    {
                        int result = 0;
                        try
                        {
                            result = int.Parse(reader[0].ToString());
                        }
                        catch
                        {

                        }
                        return result;
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// 获取全部笔记的题录、pdf笔记标识、笔记id值
        /// </summary>
        public List<Note> GetNotesAll()
        {
            // Only BibliographyId, NoteId and IsPDFNote are filled; other members keep their
            // defaults. Content is not read, so no file migration happens on this path.
            List<Note> resultValue = new List<Note>();
            Database database = DatabaseFactory.CreateDatabase(UserId);

            DataSet dataSet = database.ExecuteDataSet(System.Data.CommandType.Text, SQL_SELECT_NOTE_All);
            foreach (DataRow dRow in dataSet.Tables[0].Rows)
            {
                bool isattach = false;
                Note temp = new Note();
                temp.BibliographyId = new Guid(dRow["BibliographyId"].ToString());
                temp.NoteId = new Guid(dRow["NoteId"].ToString());
                // When the text cannot be parsed, isattach stays false, so such notes count as
                // non-PDF.
                bool.TryParse(dRow["IsPDFNote"].ToString(), out isattach);
                temp.IsPDFNote = isattach;
                resultValue.Add(temp);
            }
            return resultValue;
        }

    }
}
