/*
 * Reads and writes rows of the Author table in the database that DatabaseFactory picks for UserId,
 * mapping each row to and from an Author object. The working methods get a Database, build a
 * parameterised command and run it. Single-row reads, writes and deletes keep the command, and any
 * reader, in using blocks. A single author is read through an IDataReader and a list through a
 * DataTable, so the row mapping exists twice, once per source type. The two mappers differ in how
 * they handle bad BibliographyId and flag values. Ids are bound with DbType.String, so Guid keys
 * reach the database as text.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;
using System.Data;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Author 数据库访问类。
    /// </summary>
    public class AuthorDAL : PhysicalData<Author>
    {
        /// <summary>
        /// 选择。
        /// </summary>
        private const string SQL_SELECT_AUTHOR_ITEM_BYAUTHORID = "SELECT AuthorId, LastName, FirstName, MiddleName, " +
            "FullName, IsOrganization, Organization, Email, \"Order\", BibliographyId, SpellLastName, SpellFirstName, SpellMiddleName, IsSpell, FullNameEn " +
            "FROM Author WHERE AuthorId = @AuthorId";

        /// <summary>
        /// 插入。
        /// </summary>
        private const string SQL_INSERT_AUTHOR_ITEM = "INSERT INTO Author(AuthorId, LastName, FirstName, MiddleName, " +
            "FullName, IsOrganization, Organization, Email, \"Order\", BibliographyId, SpellLastName, SpellFirstName, SpellMiddleName, IsSpell, FullNameEn) VALUES (@AuthorId, @LastName, @FirstName, @MiddleName, " +
            "@FullName, @IsOrganization, @Organization,@Email, @Order, @BibliographyId, @SpellLastName, @SpellFirstName, @SpellMiddleName, @IsSpell, @FullNameEn)";

        /// <summary>
        /// 更新。
        /// </summary>
        private const string SQL_UPDATE_AUTHOR_ITEM_BYAUTHORID = "UPDATE Author SET LastName = @LastName, " +
            "FirstName = @FirstName, MiddleName = @MiddleName, FullName = @FullName, IsOrganization = @IsOrganization, " +
            "Organization = @Organization, Email = @Email, \"Order\" = @Order, BibliographyId = @BibliographyId , " +
            "SpellLastName = @SpellLastName , SpellFirstName = @SpellFirstName , SpellMiddleName = @SpellMiddleName, IsSpell = @IsSpell, FullNameEn=@FullNameEn " +
            "WHERE AuthorId = @AuthorId";
        
        /// <summary>
        /// Changes only the IsSpell flag of one author and leaves names, order and the bibliography
        /// link alone; UpdateByOldId is its only user here.
        /// </summary>
        private const string SQL_UPDATE_AUTHOR_ITEM_BYAUTHORID_ID = "UPDATE Author SET IsSpell = @IsSpell " +
           "WHERE AuthorId = @AuthorId";

        /// <summary>
        /// 删除。
        /// </summary>
        private const string SQL_DELETE_AUTHOR_ITEM_BYAUTHORID = "DELETE FROM Author WHERE AuthorId = @AuthorId";

        /// <summary>
        /// 列集依条件检索。
        /// </summary>
        private const string SQL_SELECT_AUTHOR_ITEMS = "SELECT AuthorId, LastName, FirstName, MiddleName, " +
            "FullName, IsOrganization, Organization, Email, \"Order\", BibliographyId, SpellLastName, SpellFirstName, SpellMiddleName, IsSpell, FullNameEn FROM Author {0} {1}";

        /// <summary>
        /// Looks up one author by AuthorId and maps the row through the IDataReader mapper. Returns
        /// null when no row matches, so callers must check the result.
        /// </summary>
        public override Author SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_SELECT_AUTHOR_ITEM_BYAUTHORID))
            {
                // The Guid is bound as DbType.String, the same type Insert and Update use for
                // AuthorId, so lookups and writes present the key to the database the same way.
                db.AddInParameter(command, "AuthorId", System.Data.DbType.String, itemId);

                using (System.Data.IDataReader reader = db.ExecuteReader(command))
                {
                    // Only the first row is read; any further row with the same AuthorId is
                    // ignored.
                    if (reader.Read())
                    {
                        return CreateAuthorByIDataReader(reader);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every mapped field as a new row. Each parameter name matches an @ placeholder in
        /// SQL_INSERT_AUTHOR_ITEM, so a column added to the SQL needs a matching AddInParameter
        /// here and in Update.
        /// </summary>
        public override void Insert(Author item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_INSERT_AUTHOR_ITEM))
            {
                db.AddInParameter(command, "AuthorId", System.Data.DbType.String, item.AuthorId);
                db.AddInParameter(command, "LastName", System.Data.DbType.String, item.LastName);
                db.AddInParameter(command, "FirstName", System.Data.DbType.String, item.FirstName);
                db.AddInParameter(command, "MiddleName", System.Data.DbType.String, item.MiddleName);
                db.AddInParameter(command, "FullName", System.Data.DbType.String, item.FullName);
                db.AddInParameter(command, "IsOrganization", System.Data.DbType.Boolean, item.IsOrganization);
                db.AddInParameter(command, "Organization", System.Data.DbType.String, item.Organization);
                db.AddInParameter(command, "Email", System.Data.DbType.String, item.Email);
                // The column is quoted in the SQL text because ORDER is a reserved word there; the
                // parameter name needs no quoting.
                db.AddInParameter(command, "Order", System.Data.DbType.Int32, item.Order);
                db.AddInParameter(command, "BibliographyId", System.Data.DbType.String, item.BibliographyId);
                // The Spell_ properties feed the SpellLastName, SpellFirstName and SpellMiddleName
                // columns, the only places where property and column names differ.
                db.AddInParameter(command, "SpellLastName", System.Data.DbType.String, item.Spell_LastName);
                db.AddInParameter(command, "SpellFirstName", System.Data.DbType.String, item.Spell_FirstName);
                db.AddInParameter(command, "SpellMiddleName", System.Data.DbType.String, item.Spell_MiddleName);
                db.AddInParameter(command, "IsSpell", System.Data.DbType.Boolean, item.IsSpell);
                db.AddInParameter(command, "FullNameEn", System.Data.DbType.String, item.FullNameEn);

                db.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose AuthorId equals item.AuthorId. AuthorId is only
        /// the match key and is never changed by this statement. If no row matches, nothing changes
        /// and no error is raised here.
        /// </summary>
        public override void Update(Author item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_UPDATE_AUTHOR_ITEM_BYAUTHORID))
            {
                db.AddInParameter(command, "AuthorId", System.Data.DbType.String, item.AuthorId);
                db.AddInParameter(command, "LastName", System.Data.DbType.String, item.LastName);
                db.AddInParameter(command, "FirstName", System.Data.DbType.String, item.FirstName);
                db.AddInParameter(command, "MiddleName", System.Data.DbType.String, item.MiddleName);
                db.AddInParameter(command, "FullName", System.Data.DbType.String, item.FullName);
                db.AddInParameter(command, "IsOrganization", System.Data.DbType.Boolean, item.IsOrganization);
                db.AddInParameter(command, "Organization", System.Data.DbType.String, item.Organization);
                db.AddInParameter(command, "Email", System.Data.DbType.String, item.Email);
                db.AddInParameter(command, "Order", System.Data.DbType.Int32, item.Order);
                db.AddInParameter(command, "BibliographyId", System.Data.DbType.String, item.BibliographyId);
                db.AddInParameter(command, "SpellLastName", System.Data.DbType.String, item.Spell_LastName);
                db.AddInParameter(command, "SpellFirstName", System.Data.DbType.String, item.Spell_FirstName);
                db.AddInParameter(command, "SpellMiddleName", System.Data.DbType.String, item.Spell_MiddleName);
                db.AddInParameter(command, "IsSpell", System.Data.DbType.Boolean, item.IsSpell);
                db.AddInParameter(command, "FullNameEn", System.Data.DbType.String, item.FullNameEn);

                db.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Removes the single author row with this AuthorId; this statement touches no other table.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_DELETE_AUTHOR_ITEM_BYAUTHORID))
            {
                db.AddInParameter(command, "AuthorId", System.Data.DbType.String, itemId);

                db.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Fills the {0} and {1} slots of SQL_SELECT_AUTHOR_ITEMS with whatever text queryTerms and
        /// sortOrder return from ToString. It then maps every row of the first result table. An
        /// empty result gives an empty list, never null.
        /// </summary>
        public override List<Author> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Author> items = new List<Author>();
            Database db = DatabaseFactory.CreateDatabase(UserId);

            // ExecuteDataSet returns a whole DataSet, and Tables[0] holds the rows of the single
            // SELECT.
            DataTable table=  db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_AUTHOR_ITEMS, queryTerms, sortOrder)).Tables[0];

            foreach (DataRow  reader in table.Rows)
            {
                // Uses the DataRow mapper, which skips a bad BibliographyId or flag instead of
                // throwing as the reader mapper used by SelectItemByItemId does.
                items.Add(CreateAuthorByIDataReader(reader));
            }

            return items;
        }

        /// <summary>
        /// Maps the reader's current row to an Author. Only the AuthorId parse is guarded: on
        /// failure it is written to the event log and the item keeps whatever id its constructor
        /// set. A NULL or malformed Order or BibliographyId throws out of this method.
        /// </summary>
        private Author CreateAuthorByIDataReader(System.Data.IDataReader reader)
        {
            Author item = new Author();

            try
            {
                item.AuthorId = new Guid(reader["AuthorId"].ToString());
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            // A NULL string column becomes an empty string here, because DBNull.ToString returns
            // an empty string.
            item.LastName = reader["LastName"].ToString();
            item.FirstName = reader["FirstName"].ToString();
            item.MiddleName = reader["MiddleName"].ToString();
            item.FullName = reader["FullName"].ToString();
            // The flag is parsed only when the column is not NULL. bool.Parse accepts text such as
            // True or false, and a NULL leaves the constructor's value.
            if (reader["IsOrganization"] != DBNull.Value)
            {
                item.IsOrganization = bool.Parse(reader["IsOrganization"].ToString());
            }
            item.Organization = reader["Organization"].ToString();
            item.Email = reader["Email"].ToString();
            // There is no NULL guard here: a NULL Order gives empty text, int.Parse throws, and
            // the whole read fails.
            item.Order = int.Parse(reader["Order"].ToString());
            item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            item.Spell_LastName = reader["SpellLastName"].ToString();
            item.Spell_FirstName = reader["SpellFirstName"].ToString();
            item.Spell_MiddleName = reader["SpellMiddleName"].ToString();
            if (reader["IsSpell"] != DBNull.Value)
            {
                item.IsSpell = bool.Parse(reader["IsSpell"].ToString());
            }
            // Unlike the other name columns, a NULL FullNameEn leaves the property unchanged
            // instead of setting it to an empty string.
            if (reader["FullNameEn"]!=DBNull.Value)
            {
                item.FullNameEn = reader["FullNameEn"].ToString();
            }

            return item;
        }
          
        /// <summary>
        /// Maps a DataTable row in the same way, but with more tolerance. A bad AuthorId or
        /// BibliographyId is logged and skipped, and both flags use TryParse. Order is still parsed
        /// without a guard.
        /// </summary>
        private Author CreateAuthorByIDataReader(System.Data.DataRow reader)
        {
            Author item = new Author();

            try
            {
                item.AuthorId = new Guid(reader["AuthorId"].ToString());
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            item.LastName = reader["LastName"].ToString();
            item.FirstName = reader["FirstName"].ToString();
            item.MiddleName = reader["MiddleName"].ToString();
            item.FullName = reader["FullName"].ToString();
            bool isOrg = false;
            // Example: the text True sets IsOrganization to true. A NULL becomes empty text,
            // TryParse returns false, and the property is not assigned.
            if (bool.TryParse(reader["IsOrganization"].ToString(),out isOrg))
            {
                item.IsOrganization = isOrg;
            }
            item.Organization = reader["Organization"].ToString();
            item.Email = reader["Email"].ToString();
            item.Order = int.Parse(reader["Order"].ToString());
            // A bad BibliographyId is logged and the item keeps its constructor value, so a list
            // read still returns the author.
            try
            {
                item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            item.Spell_LastName = reader["SpellLastName"].ToString();
            item.Spell_FirstName = reader["SpellFirstName"].ToString();
            item.Spell_MiddleName = reader["SpellMiddleName"].ToString();
            bool isSpell = false;
            if (bool.TryParse(reader["IsSpell"].ToString(), out isSpell))
            {
                item.IsSpell = isSpell;
            }
            if (reader["FullNameEn"] != DBNull.Value)
            {
                item.FullNameEn = reader["FullNameEn"].ToString();
            }

            return item;
        }

        /// <summary>
        /// Matches on item.AuthorId and writes only IsSpell; every other field of item is ignored.
        /// </summary>
        public override void UpdateByOldId(Author item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_UPDATE_AUTHOR_ITEM_BYAUTHORID_ID))
            {
                db.AddInParameter(command, "AuthorId", System.Data.DbType.String, item.AuthorId);
                db.AddInParameter(command, "IsSpell", System.Data.DbType.Boolean, item.IsSpell);

                db.ExecuteNonQuery(command);
            }
        }

        public override List<Author> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Moves every author linked to oldItem's bibliography over to item's bibliography. Both
        /// arguments are turned into text with ToString, so they must format the same way the
        /// BibliographyId column stores its values. Zero matching rows is not an error.
        /// </summary>
        public override void UpdateId(object item, object oldItem)
        {
            string sql = "update Author set BibliographyId=@BibId where BibliographyId=@oldId";
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(sql))
            {
                db.AddInParameter(command, "BibId", System.Data.DbType.String, item.ToString());
                db.AddInParameter(command, "oldId", System.Data.DbType.String, oldItem.ToString());

                db.ExecuteNonQuery(command);
            }
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override Author SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
