/*
 * Reads and writes rows of the Group table for the Group model, carrying eighteen columns both
 * ways. Each method gets a Database for this.UserId from DatabaseFactory, prepares one text
 * command from the constants below and binds parameters by name. Insert and Update bind the same
 * eighteen values. Rows are mapped through CreateGroupByIDataReader, whose IDataReader and DataRow
 * overloads apply the same per-column rules: skip NULLs, parse ids and enum text, and cast flags
 * and dates.
 */
using System;
using System.Collections.Generic;

using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.Business;


namespace EvleVo.KMS.Clients.DataAccess
{
    public class GroupDAL : PhysicalData<Ixririo.EvleVo.Model.Group>
    {
        /// <summary>
        /// Returns the Group whose GroupId matches, or null when the reader yields no row. Only the
        /// first row is mapped.
        /// </summary>
        public override Ixririo.EvleVo.Model.Group SelectItemByItemId(System.Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_SELECT_GROUP_ITEM_BYATTACHMENTID))
            {
                // The Guid is bound with DbType.String, the same way every id column in this class
                // is bound.
                db.AddInParameter(cmd, "GroupId", DbType.String, itemId);

                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        return CreateGroupByIDataReader(reader);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Binds all eighteen columns from the model. Each parameter name must match an
        /// @-placeholder in SQL_INSERT_GROUP_ITEM, minus the @.
        /// </summary>
        public override void Insert(Ixririo.EvleVo.Model.Group item)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_INSERT_GROUP_ITEM))
            {
                db.AddInParameter(cmd, "GroupId", DbType.String, item.GroupId);
                db.AddInParameter(cmd, "Accepted", DbType.Boolean, item.Accepted);
                db.AddInParameter(cmd, "Affiche", DbType.String, item.Affiche);
                db.AddInParameter(cmd, "AuthRequired", DbType.Boolean, item.AuthRequired);
                db.AddInParameter(cmd, "CheckDate", DbType.DateTime, item.CheckDate);
                db.AddInParameter(cmd, "Checker", DbType.String, item.Checker);
                db.AddInParameter(cmd, "DateCreated", DbType.DateTime, item.DateCreated);
                db.AddInParameter(cmd, "Deleted", DbType.Boolean, item.Deleted);
                db.AddInParameter(cmd, "Description", DbType.String, item.Description);
                db.AddInParameter(cmd, "FieldId", DbType.String, item.FieldId);
                db.AddInParameter(cmd, "KeywordId", DbType.String, item.KeywordId);
                db.AddInParameter(cmd, "LastUpdate", DbType.DateTime, item.LastUpdate);
                db.AddInParameter(cmd, "Name", DbType.String, item.Name);
                db.AddInParameter(cmd, "OrganizationId", DbType.String, item.OrganizationId);
                db.AddInParameter(cmd, "ShareFolderId", DbType.String, item.ShareFolderId);
                db.AddInParameter(cmd, "Timestamp", DbType.DateTime, item.Timestamp);
                // The mapper reads Type back with Enum.Parse on its text, so whatever ends up
                // stored must be a GroupType name or a number.
                db.AddInParameter(cmd, "Type", DbType.String, item.Type);
                db.AddInParameter(cmd, "UserId", DbType.String, item.UserId);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Rewrites every column except GroupId, DateCreated included, for the row whose GroupId
        /// matches. Callers must pass a fully loaded Group, or the other columns are overwritten
        /// with whatever the model currently holds.
        /// </summary>
        public override void Update(Ixririo.EvleVo.Model.Group item)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_UPDATE_GROUP_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(cmd, "GroupId", DbType.String, item.GroupId);
                db.AddInParameter(cmd, "Accepted", DbType.Boolean, item.Accepted);
                db.AddInParameter(cmd, "Affiche", DbType.String, item.Affiche);
                db.AddInParameter(cmd, "AuthRequired", DbType.Boolean, item.AuthRequired);
                db.AddInParameter(cmd, "CheckDate", DbType.DateTime, item.CheckDate);
                db.AddInParameter(cmd, "Checker", DbType.String, item.Checker);
                db.AddInParameter(cmd, "DateCreated", DbType.DateTime, item.DateCreated);
                db.AddInParameter(cmd, "Deleted", DbType.Boolean, item.Deleted);
                db.AddInParameter(cmd, "Description", DbType.String, item.Description);
                db.AddInParameter(cmd, "FieldId", DbType.String, item.FieldId);
                db.AddInParameter(cmd, "KeywordId", DbType.String, item.KeywordId);
                db.AddInParameter(cmd, "LastUpdate", DbType.DateTime, item.LastUpdate);
                db.AddInParameter(cmd, "Name", DbType.String, item.Name);
                db.AddInParameter(cmd, "OrganizationId", DbType.String, item.OrganizationId);
                db.AddInParameter(cmd, "ShareFolderId", DbType.String, item.ShareFolderId);
                db.AddInParameter(cmd, "Timestamp", DbType.DateTime, item.Timestamp);
                db.AddInParameter(cmd, "Type", DbType.String, item.Type);
                db.AddInParameter(cmd, "UserId", DbType.String, item.UserId);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// ExecuteNonQuery's row count is ignored, so an unknown GroupId is not reported.
        /// </summary>
        public override void Delete(System.Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_DELETE_GROUP_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(cmd, "GroupId", DbType.String, itemId);

                db.ExecuteNonQuery(cmd);
            }
        }

        public override List<Ixririo.EvleVo.Model.Group> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Ixririo.EvleVo.Model.Group> groups = new List<Ixririo.EvleVo.Model.Group>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            // queryTerms and sortOrder are turned to text by string.Format and placed after FROM
            // [Group]. The full result is read into a DataSet, and each row of its first table is
            // mapped, so no rows gives an empty list.
            DataSet ds = db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_GROUP_ITEMS, queryTerms, sortOrder));
            DataRowCollection drc = ds.Tables[0].Rows;
            // Each DataRow goes to the DataRow overload of CreateGroupByIDataReader. A row that
            // fails to map throws out of the loop, and no partial list is returned.
            foreach (DataRow reader in drc)
            {
                groups.Add(CreateGroupByIDataReader(reader));
            }
            return groups;
        }

        /// <summary>
        /// Group is an SQL keyword, hence the square brackets, which this class applies to column
        /// names as well.
        /// </summary>
        private const string SQL_SELECT_GROUP_ITEM_BYATTACHMENTID = "SELECT [GroupId], [Name], [Description], [Affiche], [Type], [UserId], [FieldId], [KeywordId], [OrganizationId], [AuthRequired], [DateCreated], [LastUpdate], [Deleted], [Accepted], [Checker], [CheckDate], [ShareFolderId], [Timestamp] FROM [Group] WHERE [GroupId] = @GroupId";

        private const string SQL_INSERT_GROUP_ITEM = "INSERT INTO [Group]([GroupId], [Name], [Description], [Affiche], [Type], [UserId], [FieldId], [KeywordId], [OrganizationId], [AuthRequired], [DateCreated], [LastUpdate], [Deleted], [Accepted], [Checker], [CheckDate], [ShareFolderId], [Timestamp]) VALUES (@GroupId, @Name, @Description, @Affiche, @Type, @UserId, @FieldId, @KeywordId, @OrganizationId, @AuthRequired, @DateCreated, @LastUpdate, @Deleted, @Accepted, @Checker, @CheckDate, @ShareFolderId, @Timestamp)";

        /// <summary>
        /// The SET list leaves out GroupId, which serves only as the WHERE key.
        /// </summary>
        private const string SQL_UPDATE_GROUP_ITEM_BYATTACHMENTID = "UPDATE [Group] SET [Name] = @Name, [Description] = @Description, [Affiche] = @Affiche, [Type] = @Type, [UserId] = @UserId, [FieldId] = @FieldId, [KeywordId] = @KeywordId, [OrganizationId] = @OrganizationId, [AuthRequired] = @AuthRequired, [DateCreated] = @DateCreated, [LastUpdate] = @LastUpdate, [Deleted] = @Deleted, [Accepted] = @Accepted, [Checker] = @Checker, [CheckDate] = @CheckDate, [ShareFolderId] = @ShareFolderId, [Timestamp] = @Timestamp WHERE [GroupId] = @GroupId";

        private const string SQL_DELETE_GROUP_ITEM_BYATTACHMENTID = "DELETE FROM [Group] WHERE [GroupId] = @GroupId";

        /// <summary>
        /// SELECT * returns whatever columns the table has. The mapper reads the eighteen it knows
        /// by name, so a missing one throws and extra ones are ignored.
        /// </summary>
        private const string SQL_SELECT_GROUP_ITEMS = "SELECT * FROM [Group] {0} {1}";

        /// <summary>
        /// Builds a Group from the reader's current row. A column is copied only when it is not
        /// DBNull, so a NULL leaves the model's default in place; for example, a NULL Checker keeps
        /// whatever the Group constructor set.
        /// </summary>
        private static Ixririo.EvleVo.Model.Group CreateGroupByIDataReader(IDataReader reader)
        {
            Ixririo.EvleVo.Model.Group group = new Ixririo.EvleVo.Model.Group();
            if (reader["GroupId"] != DBNull.Value)
            {
                // Guid columns go through their string form. Text that is not a valid Guid makes
                // the Guid constructor throw FormatException.
                group.GroupId = new System.Guid(reader["GroupId"].ToString());
            }
            if (reader["Name"] != DBNull.Value)
            {
                group.Name = reader["Name"].ToString();
            }
            if (reader["Description"] != DBNull.Value)
            {
                group.Description = reader["Description"].ToString();
            }
            if (reader["Affiche"] != DBNull.Value)
            {
                group.Affiche = reader["Affiche"].ToString();
            }
            if (reader["Type"] != DBNull.Value)
            {
                // Enum.Parse takes the stored text as either a member name or a numeric string. A
                // numeric string is accepted even when no GroupType member has that value.
                group.Type = (Ixririo.EvleVo.Model.GroupType)Enum.Parse(typeof(Ixririo.EvleVo.Model.GroupType), reader["Type"].ToString());
            }
            if (reader["UserId"] != DBNull.Value)
            {
                group.UserId = new System.Guid(reader["UserId"].ToString());
            }
            if (reader["FieldId"] != DBNull.Value)
            {
                group.FieldId = new System.Guid(reader["FieldId"].ToString());
            }
            if (reader["KeywordId"] != DBNull.Value)
            {
                group.KeywordId = new System.Guid(reader["KeywordId"].ToString());
            }
            if (reader["OrganizationId"] != DBNull.Value)
            {
                group.OrganizationId = new System.Guid(reader["OrganizationId"].ToString());
            }
            if (reader["AuthRequired"] != DBNull.Value)
            {
                // Flag and date columns are cast directly, so the column must come back as bool or
                // DateTime. Any other CLR type throws InvalidCastException.
                group.AuthRequired = (bool)reader["AuthRequired"];
            }
            if (reader["DateCreated"] != DBNull.Value)
            {
                group.DateCreated = (DateTime)reader["DateCreated"];
            }
            if (reader["LastUpdate"] != DBNull.Value)
            {
                group.LastUpdate = (DateTime)reader["LastUpdate"];
            }
            if (reader["Deleted"] != DBNull.Value)
            {
                // Deleted is parsed from its text into ItemDeleted rather than cast like Accepted.
                // A numeric value of 1 becomes "1" and then the ItemDeleted value 1.
                group.Deleted = (Ixririo.EvleVo.Model.ItemDeleted)Enum.Parse(typeof(Ixririo.EvleVo.Model.ItemDeleted), reader["Deleted"].ToString());
            }
            if (reader["Accepted"] != DBNull.Value)
            {
                group.Accepted = (bool)reader["Accepted"];
            }
            if (reader["Checker"] != DBNull.Value)
            {
                group.Checker = new System.Guid(reader["Checker"].ToString());
            }
            if (reader["CheckDate"] != DBNull.Value)
            {
                // The cast targets DateTime? rather than DateTime. Because DBNull is filtered out
                // above, the value here is never null.
                group.CheckDate = (DateTime?)reader["CheckDate"];
            }
            if (reader["ShareFolderId"] != DBNull.Value)
            {
                group.ShareFolderId = new System.Guid(reader["ShareFolderId"].ToString());
            }
            if (reader["Timestamp"] != DBNull.Value)
            {
                group.Timestamp = (DateTime)reader["Timestamp"];
            }
            return group;
        }

        /// <summary>
        /// Applies the same mapping to a DataRow from the DataSet filled by
        /// SelectItemSetByQueryTerms, so a Group has the same shape whichever query produced it.
        /// Unlike FieldDAL's DataRow mapper, a bad value here is not caught and ends the whole list
        /// query.
        /// </summary>
        private static Ixririo.EvleVo.Model.Group CreateGroupByIDataReader(System.Data.DataRow reader)
        {
            Ixririo.EvleVo.Model.Group group = new Ixririo.EvleVo.Model.Group();
            // DataRow's name indexer throws ArgumentException when the column is absent from the
            // result.
            if (reader["GroupId"] != DBNull.Value)
            {
                group.GroupId = new System.Guid(reader["GroupId"].ToString());
            }
            if (reader["Name"] != DBNull.Value)
            {
                group.Name = reader["Name"].ToString();
            }
            if (reader["Description"] != DBNull.Value)
            {
                group.Description = reader["Description"].ToString();
            }
            if (reader["Affiche"] != DBNull.Value)
            {
                group.Affiche = reader["Affiche"].ToString();
            }
            if (reader["Type"] != DBNull.Value)
            {
                // Follows the same Enum.Parse rule as the reader overload: a name or any numeric
                // string.
                group.Type = (Ixririo.EvleVo.Model.GroupType)Enum.Parse(typeof(Ixririo.EvleVo.Model.GroupType), reader["Type"].ToString());
            }
            if (reader["UserId"] != DBNull.Value)
            {
                group.UserId = new System.Guid(reader["UserId"].ToString());
            }
            if (reader["FieldId"] != DBNull.Value)
            {
                group.FieldId = new System.Guid(reader["FieldId"].ToString());
            }
            if (reader["KeywordId"] != DBNull.Value)
            {
                group.KeywordId = new System.Guid(reader["KeywordId"].ToString());
            }
            if (reader["OrganizationId"] != DBNull.Value)
            {
                group.OrganizationId = new System.Guid(reader["OrganizationId"].ToString());
            }
            if (reader["AuthRequired"] != DBNull.Value)
            {
                group.AuthRequired = (bool)reader["AuthRequired"];
            }
            if (reader["DateCreated"] != DBNull.Value)
            {
                group.DateCreated = (DateTime)reader["DateCreated"];
            }
            if (reader["LastUpdate"] != DBNull.Value)
            {
                group.LastUpdate = (DateTime)reader["LastUpdate"];
            }
            if (reader["Deleted"] != DBNull.Value)
            {
                group.Deleted = (Ixririo.EvleVo.Model.ItemDeleted)Enum.Parse(typeof(Ixririo.EvleVo.Model.ItemDeleted), reader["Deleted"].ToString());
            }
            if (reader["Accepted"] != DBNull.Value)
            {
                group.Accepted = (bool)reader["Accepted"];
            }
            if (reader["Checker"] != DBNull.Value)
            {
                group.Checker = new System.Guid(reader["Checker"].ToString());
            }
            if (reader["CheckDate"] != DBNull.Value)
            {
                // The value is non-null here, since DBNull was checked first.
                group.CheckDate = (DateTime?)reader["CheckDate"];
            }
            if (reader["ShareFolderId"] != DBNull.Value)
            {
                group.ShareFolderId = new System.Guid(reader["ShareFolderId"].ToString());
            }
            if (reader["Timestamp"] != DBNull.Value)
            {
                group.Timestamp = (DateTime)reader["Timestamp"];
            }
            return group;
        }
    }
}
