/*
 * Stores and loads BibliographyAutoUpdate records in the BibliographyAutoUpdate table. It does
 * this by overriding the single-row select, insert, update, delete and query members of
 * PhysicalData. Each public method opens its own Database through
 * DatabaseFactory.CreateDatabase(UserId), builds a parameterised text command from one of the SQL
 * constants, and runs it. Rows coming back are turned into model objects by one of two mapping
 * helpers: one for a live IDataReader and one for a DataRow from a DataSet. Both helpers apply the
 * same column-by-column rules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
namespace EvleVo.KMS.Clients.DataAccess
{
    using BibliographyAutoUpdate = EvleVo.KMS.Clients.Model.BibliographyAutoUpdate;
    /// <summary>
    /// Every column list here names the same 13 columns. Adding a column means editing all five SQL
    /// constants, the Insert and Update parameter lists, and both mapping overloads.
    /// </summary>
    public class BibliographyAutoUpdateDAL : PhysicalData<BibliographyAutoUpdate>
    {
        #region SQL语句

        /// <summary>
        /// Selects at most one row, matched on the BibliographyAutoUpdateID key.
        /// </summary>
        const string SQL_SELECT_Renewal_ITEM_BYATTACHMENTID = @"SELECT [BibliographyAutoUpdateID], [BibliographyID], [PrimaryBibliographyId], [OfficialBibliographyId], [ReferDate], [StartDate],  [CompleteDate], [UserDate], [JobNumber], [State], [Rule], [Souce], [AccessDatabase] FROM [BibliographyAutoUpdate] WHERE [BibliographyAutoUpdateID] = @BibliographyAutoUpdateID";
        const string SQL_INSERT_Renewal_ITEM = @"INSERT INTO [BibliographyAutoUpdate] ([BibliographyAutoUpdateID], [BibliographyID], [PrimaryBibliographyId], [OfficialBibliographyId], [ReferDate], [StartDate],  [CompleteDate], [UserDate], [JobNumber], [State], [Rule], [Souce], [AccessDatabase] ) VALUES (@BibliographyAutoUpdateID, @BibliographyID, @PrimaryBibliographyId, @OfficialBibliographyId, @ReferDate, @StartDate, @CompleteDate, @UserDate, @JobNumber, @State, @Rule, @Souce, @AccessDatabase)";
        const string SQL_UPDATE_Renewal_ITEM_BYATTACHMENTID = @"UPDATE [BibliographyAutoUpdate] SET [BibliographyID]=@BibliographyID, [PrimaryBibliographyId]=@PrimaryBibliographyId, [OfficialBibliographyId]=@OfficialBibliographyId, [ReferDate]=@ReferDate, [StartDate]=@StartDate,  [CompleteDate]=@CompleteDate, [UserDate]=@UserDate, [JobNumber]=@JobNumber, [State]=@State, [Rule]=@Rule, [Souce]=@Souce, AccessDatabase=@AccessDatabase where [BibliographyAutoUpdateID]=@BibliographyAutoUpdateID";
        const string SQL_DELETE_Renewal_ITEM_BYATTACHMENTID = @"DELETE FROM [BibliographyAutoUpdate] WHERE [BibliographyAutoUpdateID] = @BibliographyAutoUpdateID";
        /// <summary>
        /// The {0} and {1} slots are filled by string.Format in SelectItemSetByQueryTerms and are
        /// appended straight after the FROM clause.
        /// </summary>
        const string SQL_SELECT_Renewal_ITEMS = @"SELECT [BibliographyAutoUpdateID], [BibliographyID], [PrimaryBibliographyId], [OfficialBibliographyId], [ReferDate], [StartDate],  [CompleteDate], [UserDate], [JobNumber], [State], [Rule], [Souce], [AccessDatabase] FROM [BibliographyAutoUpdate] {0} {1}";

        #endregion

        #region 公用方法

        /// <summary>
        /// Returns the record whose BibliographyAutoUpdateID equals itemId, or null when no row
        /// matches.
        /// </summary>
        public override BibliographyAutoUpdate SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = database.GetSqlStringCommand(SQL_SELECT_Renewal_ITEM_BYATTACHMENTID))
            {
                // The Guid is bound with DbType.String, so the provider converts it to text before
                // the comparison in the WHERE clause.
                database.AddInParameter(cmd, "BibliographyAutoUpdateID", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(cmd))
                {
                    // Only the first row is read. Any further rows with the same key are ignored.
                    if (reader.Read())
                    {
                        return CreateBibliographyXRenewalByIDataReader(reader);
                    }
                }

                // Reached only when the reader had no row. The reader has already been disposed by
                // then, and the command is disposed on return.
                return null;
            }
        }

        /// <summary>
        /// Writes a new row containing all 13 columns taken from item. The return value of
        /// ExecuteNonQuery is not read, so the row count is never checked here.
        /// </summary>
        public override void Insert(BibliographyAutoUpdate item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = database.GetSqlStringCommand(SQL_INSERT_Renewal_ITEM))
            {
                // Parameters are matched to the SQL placeholders by name, not by position, which
                // is why this order can differ from the column order in the INSERT text.
                database.AddInParameter(cmd, "BibliographyAutoUpdateID", DbType.String, item.BibliographyAutoUpdateID);
                database.AddInParameter(cmd, "BibliographyID", DbType.String, item.BibliographyID);
                database.AddInParameter(cmd, "ReferDate", DbType.DateTime, item.ReferDate);
                database.AddInParameter(cmd, "CompleteDate", DbType.DateTime, item.CompleteDate);
                // UserDate is bound as a string, unlike the other date fields, and the mappers
                // read it back with ToString.
                database.AddInParameter(cmd, "UserDate", DbType.String, item.UserDate);
                database.AddInParameter(cmd, "Souce", DbType.String, item.Souce);
                // State and Rule are bound as Int32, so their enum values are stored as plain
                // integers.
                database.AddInParameter(cmd, "State", DbType.Int32, item.State);
                database.AddInParameter(cmd, "Rule", DbType.Int32, item.Rule);
                database.AddInParameter(cmd, "OfficialBibliographyId", DbType.String, item.OfficialBibliographyId);
                database.AddInParameter(cmd, "PrimaryBibliographyId", DbType.String, item.PrimaryBibliographyId);
                database.AddInParameter(cmd, "StartDate", DbType.DateTime, item.StartDate);
                database.AddInParameter(cmd, "JobNumber", DbType.Int32, item.JobNumber);
                database.AddInParameter(cmd, "AccessDatabase", DbType.String, item.AccessDatabase);
                database.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Overwrites the 12 non-key columns of the row whose key equals
        /// item.BibliographyAutoUpdateID. If no row has that key, nothing changes and no error is
        /// raised, because the affected-row count is ignored.
        /// </summary>
        public override void Update(BibliographyAutoUpdate item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = database.GetSqlStringCommand(SQL_UPDATE_Renewal_ITEM_BYATTACHMENTID))
            {
                // This parameter feeds the WHERE clause only. The key column itself is never
                // changed by this statement.
                database.AddInParameter(cmd, "BibliographyAutoUpdateID", DbType.String, item.BibliographyAutoUpdateID);
                database.AddInParameter(cmd, "BibliographyID", DbType.String, item.BibliographyID);
                database.AddInParameter(cmd, "ReferDate", DbType.DateTime, item.ReferDate);
                database.AddInParameter(cmd, "CompleteDate", DbType.DateTime, item.CompleteDate);
                database.AddInParameter(cmd, "UserDate", DbType.String, item.UserDate);
                database.AddInParameter(cmd, "Souce", DbType.String, item.Souce);
                database.AddInParameter(cmd, "State", DbType.Int32, item.State);
                database.AddInParameter(cmd, "Rule", DbType.Int32, item.Rule);
                database.AddInParameter(cmd, "OfficialBibliographyId", DbType.String, item.OfficialBibliographyId);
                database.AddInParameter(cmd, "PrimaryBibliographyId", DbType.String, item.PrimaryBibliographyId);
                database.AddInParameter(cmd, "StartDate", DbType.DateTime, item.StartDate);
                database.AddInParameter(cmd, "JobNumber", DbType.Int32, item.JobNumber);
                database.AddInParameter(cmd, "AccessDatabase", DbType.String, item.AccessDatabase);
                database.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Removes the row with the given key. Deleting a key that does not exist completes
        /// silently.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = database.GetSqlStringCommand(SQL_DELETE_Renewal_ITEM_BYATTACHMENTID))
            {
                database.AddInParameter(cmd, "BibliographyAutoUpdateID", DbType.String, itemId);
                database.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Returns every matching row as a new list, which is empty when nothing matches. The
        /// string forms of queryTerms and sortOrder are inserted verbatim into the SQL text, so
        /// each must render as a fragment that is valid after the FROM clause, or as an empty
        /// string.
        /// </summary>
        public override List<BibliographyAutoUpdate> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            var collection = new List<BibliographyAutoUpdate>();
            var database = DatabaseFactory.CreateDatabase(UserId);

            // The whole result is buffered into a DataSet, and only its first table is read. That
            // is why the DataRow overload of the mapper is used here rather than the IDataReader
            // one.
            foreach (System.Data.DataRow reader in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_Renewal_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                collection.Add(CreateBibliographyXRenewalByIDataReader(reader));
            }
            return collection;


        }

        #endregion

        #region 引用图书对象

        /// <summary>
        /// Builds a model object from the current row of an open reader. Any column that holds
        /// DBNull leaves its property at the value the BibliographyAutoUpdate constructor gave it.
        /// </summary>
        static BibliographyAutoUpdate CreateBibliographyXRenewalByIDataReader(IDataReader reader)
        {
            BibliographyAutoUpdate item = new BibliographyAutoUpdate();

            // Guid columns are converted through ToString and new Guid. This works whether the
            // database returns a Guid or GUID-shaped text, but it throws FormatException if the
            // text is not a GUID.
            if (reader["BibliographyAutoUpdateID"] != DBNull.Value)
                item.BibliographyAutoUpdateID = new Guid(reader["BibliographyAutoUpdateID"].ToString());
            if (reader["BibliographyID"] != DBNull.Value)
                item.BibliographyID = new Guid(reader["BibliographyID"].ToString());
            if (reader["ReferDate"] != DBNull.Value)
                item.ReferDate = (DateTime)reader["ReferDate"];
            if (reader["CompleteDate"] != DBNull.Value)
                item.CompleteDate = (DateTime)reader["CompleteDate"];
            if (reader["UserDate"] != DBNull.Value)
                item.UserDate = reader["UserDate"].ToString();
            if (reader["Souce"] != DBNull.Value)
                item.Souce = reader["Souce"].ToString();
            // This direct cast unboxes the column value. It succeeds only when the boxed type
            // matches the underlying type of the enum; for example, a smallint column would raise
            // InvalidCastException.
            if (reader["State"] != DBNull.Value)
                item.State = (BibliographyAutoUpdateState)reader["State"];
            if (reader["Rule"] != DBNull.Value)
                item.Rule = (BibliographyAutoUpdateRule)reader["Rule"];
            if (reader["OfficialBibliographyId"] != DBNull.Value)
                item.OfficialBibliographyId = new Guid(reader["OfficialBibliographyId"].ToString());
            if (reader["PrimaryBibliographyId"] != DBNull.Value)
                item.PrimaryBibliographyId = new Guid(reader["PrimaryBibliographyId"].ToString());
            // The unbox to int requires the column to come back as Int32 exactly. An Int64 or
            // Int16 value would throw here.
            if (reader["JobNumber"] != DBNull.Value)
                item.JobNumber = (int)reader["JobNumber"];
            // The DateTime casts likewise require real date/time columns. A date stored as text
            // would throw InvalidCastException.
            if (reader["StartDate"] != DBNull.Value)
                item.StartDate = (DateTime)reader["StartDate"];
            if (reader["AccessDatabase"] != DBNull.Value)
                item.AccessDatabase = reader["AccessDatabase"].ToString();

            return item;
        }

        /// <summary>
        /// Same mapping as the IDataReader overload but for a buffered DataRow. The two must be
        /// kept identical so that single-row loads and list queries produce the same objects.
        /// </summary>
        static BibliographyAutoUpdate CreateBibliographyXRenewalByIDataReader(System.Data.DataRow reader)
        {
            BibliographyAutoUpdate item = new BibliographyAutoUpdate();

            // A DataRow indexer throws ArgumentException for an unknown column name. The SELECT
            // lists must therefore keep naming every column read below.
            if (reader["BibliographyAutoUpdateID"] != DBNull.Value)
                item.BibliographyAutoUpdateID = new Guid(reader["BibliographyAutoUpdateID"].ToString());
            if (reader["BibliographyID"] != DBNull.Value)
                item.BibliographyID = new Guid(reader["BibliographyID"].ToString());
            if (reader["ReferDate"] != DBNull.Value)
                item.ReferDate = (DateTime)reader["ReferDate"];
            if (reader["CompleteDate"] != DBNull.Value)
                item.CompleteDate = (DateTime)reader["CompleteDate"];
            if (reader["UserDate"] != DBNull.Value)
                item.UserDate = reader["UserDate"].ToString();
            if (reader["Souce"] != DBNull.Value)
                item.Souce = reader["Souce"].ToString();
            if (reader["State"] != DBNull.Value)
                item.State = (BibliographyAutoUpdateState)reader["State"];
            if (reader["Rule"] != DBNull.Value)
                item.Rule = (BibliographyAutoUpdateRule)reader["Rule"];
            if (reader["OfficialBibliographyId"] != DBNull.Value)
                item.OfficialBibliographyId = new Guid(reader["OfficialBibliographyId"].ToString());
            if (reader["PrimaryBibliographyId"] != DBNull.Value)
                item.PrimaryBibliographyId = new Guid(reader["PrimaryBibliographyId"].ToString());
            // As in the other overload, JobNumber must arrive as a boxed Int32 for this cast to
            // succeed.
            if (reader["JobNumber"] != DBNull.Value)
                item.JobNumber = (int)reader["JobNumber"];
            if (reader["StartDate"] != DBNull.Value)
                item.StartDate = (DateTime)reader["StartDate"];
            if (reader["AccessDatabase"] != DBNull.Value)
                item.AccessDatabase = reader["AccessDatabase"].ToString();
            // The returned object is always new and not null, even when every column was DBNull.
            return item;
        }

        #endregion

    }
}
