/*
 * Maps Style objects to the Style table with single-row select, insert, update and delete by
 * StyleId, plus a filtered list query. Like the other data classes, each method opens a database
 * for the current UserId and builds a parameterised command. Guid ids are bound as strings. Rows
 * come back in two forms, a data reader for single lookups and a DataRow for lists. Each form has
 * its own overload of CreateStyleByIDataReader, and the two treat null and malformed values
 * differently.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class StyleDAL : PhysicalData<Style>
    {
        private const string SQL_SELECT_STYLE_ITEM_BYSTYLEID = "SELECT StyleId, NFStyleId, JournalId, Type, Name, TemplateFilename, IsSelf, DateCreated, LastUpdate, Creator, IsFavorite ,IsSystem FROM Style WHERE StyleId = @StyleId";
        private const string SQL_INSERT_STYLE_ITEM = "INSERT INTO Style (StyleId, NFStyleId, JournalId, Type, Name, TemplateFilename, IsSelf, DateCreated, LastUpdate, Creator, IsFavorite,IsSystem) VALUES (@StyleId, @NFStyleId, @JournalId, @Type, @Name, @TemplateFilename, @IsSelf, @DateCreated, @LastUpdate, @Creator, @IsFavorite,@IsSystem)";
        /// <summary>
        /// StyleId is set to the same value the WHERE clause matches on. The key therefore never
        /// changes, and the other eleven columns are overwritten in full.
        /// </summary>
        private const string SQL_UPDATE_STYLE_ITEM_BYSTYLEID = "UPDATE Style SET StyleId = @StyleId, NFStyleId = @NFStyleId, JournalId = @JournalId, Type = @Type, Name = @Name, TemplateFilename = @TemplateFilename, IsSelf = @IsSelf, DateCreated = @DateCreated, LastUpdate = @LastUpdate, Creator = @Creator, IsFavorite = @IsFavorite ,IsSystem=@IsSystem WHERE StyleId = @StyleId";
        private const string SQL_DELETE_STYLE_ITEM_BYSTYLEID = "DELETE FROM Style WHERE StyleId = @StyleId";
        /// <summary>
        /// {0} and {1} are filled with the text of the query terms and the sort order in
        /// SelectItemSetByQueryTerms.
        /// </summary>
        private const string SQL_SELECT_STYLE_ITEMS = "SELECT StyleId, NFStyleId, JournalId, Type, Name, TemplateFilename, IsSelf, DateCreated, LastUpdate, Creator, IsFavorite,IsSystem FROM Style {0} {1}";

        /// <summary>
        /// Returns the style whose StyleId equals itemId, or null when the reader has no row. Only
        /// the first row is read.
        /// </summary>
        public override Style SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_SELECT_STYLE_ITEM_BYSTYLEID))
            {
                database.AddInParameter(command, "StyleId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(command))
                {
                    if (reader.Read())
                        return CreateStyleByIDataReader(reader);
                }

                return null;
            }
        }

        /// <summary>
        /// Writes every column from the item, including both timestamps. DateCreated and LastUpdate
        /// are stored as given and are not set here.
        /// </summary>
        public override void Insert(Style item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_INSERT_STYLE_ITEM))
            {
                database.AddInParameter(command, "StyleId", DbType.String, item.StyleId);
                database.AddInParameter(command, "NFStyleId", DbType.String, item.NFStyleId);
                database.AddInParameter(command, "JournalId", DbType.String, item.JournalId);
                database.AddInParameter(command, "Type", DbType.String, item.Type);
                database.AddInParameter(command, "Name", DbType.String, item.Name);
                database.AddInParameter(command, "TemplateFilename", DbType.String, item.TemplateFilename);
                database.AddInParameter(command, "IsSelf", DbType.Boolean, item.IsSelf);
                database.AddInParameter(command, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(command, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(command, "Creator", DbType.String, item.Creator);
                database.AddInParameter(command, "IsFavorite", DbType.Boolean, item.IsFavorite);
                database.AddInParameter(command, "IsSystem", DbType.Boolean, item.IsSystem);
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Rewrites the whole row for item.StyleId from the item's current values. If no row has
        /// that id, nothing changes and no error is raised.
        /// </summary>
        public override void Update(Style item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE_STYLE_ITEM_BYSTYLEID))
            {
                database.AddInParameter(command, "StyleId", DbType.String, item.StyleId);
                database.AddInParameter(command, "NFStyleId", DbType.String, item.NFStyleId);
                database.AddInParameter(command, "JournalId", DbType.String, item.JournalId);
                database.AddInParameter(command, "Type", DbType.String, item.Type);
                database.AddInParameter(command, "Name", DbType.String, item.Name);
                database.AddInParameter(command, "TemplateFilename", DbType.String, item.TemplateFilename);
                database.AddInParameter(command, "IsSelf", DbType.Boolean, item.IsSelf);
                database.AddInParameter(command, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(command, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(command, "Creator", DbType.String, item.Creator);
                database.AddInParameter(command, "IsFavorite", DbType.Boolean, item.IsFavorite);
                database.AddInParameter(command, "IsSystem", DbType.Boolean, item.IsSystem);
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Removes the row with this id. A missing id affects zero rows and is not reported.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_STYLE_ITEM_BYSTYLEID))
            {
                database.AddInParameter(command, "StyleId", DbType.String, itemId);
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Each DataRow goes to the DataRow overload of CreateStyleByIDataReader, picked by the
        /// static type. Only the first table is used, and no match gives an empty list.
        /// </summary>
        public override List<Style> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Style> list = new List<Style>();
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            DataSet dataSet = database.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_STYLE_ITEMS, queryTerms, sortOrder));

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                list.Add(CreateStyleByIDataReader(dataRow));
            }

            return list;
        }

        /// <summary>
        /// Reader-based mapping, used only for single lookups. It is stricter than the DataRow
        /// version: a DBNull StyleId, IsSelf, IsFavorite, IsSystem or date makes it throw instead
        /// of leaving a default.
        /// </summary>
        private static Style CreateStyleByIDataReader(IDataReader reader)
        {
            Style item = new Style();
            // StyleId is parsed without a DBNull check, because the row was found by this key.
            item.StyleId = new Guid(reader["StyleId"].ToString());
            if (reader["NFStyleId"] != DBNull.Value)
                item.NFStyleId = new Guid(reader["NFStyleId"].ToString());
            if (reader["JournalId"] != DBNull.Value)
                item.JournalId = new Guid(reader["JournalId"].ToString());
            // as string gives null for DBNull or a non-string value, and ?? turns that into an
            // empty string.
            item.Type = reader["Type"] as string ?? string.Empty;
            item.Name = reader["Name"] as string ?? string.Empty;
            item.TemplateFilename = reader["TemplateFilename"] as string ?? string.Empty;
            // bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces. A
            // column whose text is "1" would throw here.
            item.IsSelf = bool.Parse(reader["IsSelf"].ToString());
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            // DBNull.ToString() returns an empty string, so a null Creator becomes "" rather than
            // null.
            item.Creator = reader["Creator"].ToString();
            item.IsFavorite = bool.Parse(reader["IsFavorite"].ToString());
            item.IsSystem = bool.Parse(reader["IsSystem"].ToString());
            return item;
        }

        /// <summary>
        /// DataRow-based mapping for list queries, built to be lenient. Id columns that are null,
        /// empty or not stored as strings are skipped, and bool columns that don't parse are
        /// skipped too. Skipped properties keep the defaults of a new Style.
        /// </summary>
        private static Style CreateStyleByIDataReader(System.Data.DataRow reader)
        {
            string tempStr = string.Empty;
            Style item = new Style();

            // A column stored as a non-string type gives null from as string, so StyleId stays at
            // its default. It is not converted.
            tempStr = reader["StyleId"] as string;
            if (!string.IsNullOrEmpty(tempStr))
            {
                item.StyleId = new Guid(tempStr);
            }

            tempStr = reader["NFStyleId"] as string;
            if (!string.IsNullOrEmpty(tempStr))
            {
                item.NFStyleId = new Guid(tempStr);
            }

            tempStr = reader["JournalId"] as string;
            if (!string.IsNullOrEmpty(tempStr))
            {
                item.JournalId = new Guid(tempStr);
            }

            item.Type = (reader["Type"] as string) ?? string.Empty;
            item.Name = (reader["Name"] as string) ?? string.Empty;
            item.TemplateFilename = (reader["TemplateFilename"] as string) ?? string.Empty;
            item.Creator = (reader["Creator"] as string) ?? string.Empty;

            // TryParse avoids throwing. For example, text "True" sets IsFavorite to true, while
            // "1" or an empty string fails and leaves the default. IsSelf and IsSystem below
            // follow the same pattern.
            bool tempbool = false;
            if (bool.TryParse(reader["IsFavorite"].ToString(), out tempbool))
            {
                item.IsFavorite = tempbool;
            }
            // The dates get no DBNull check even in this lenient overload. A null DateCreated or
            // LastUpdate makes the cast throw an InvalidCastException.
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            bool outIsSelf = false;
            if (bool.TryParse(reader["IsSelf"].ToString(), out outIsSelf))
            {
                item.IsSelf = outIsSelf;
            }
            bool outIsSystem = false;
            if (bool.TryParse(reader["IsSystem"].ToString(), out outIsSystem))
            {
                item.IsSystem = outIsSystem;
            }

            return item;
        }
    }
}
