/*
 * Reads and writes rows of the ProperNoun table, each holding an integer id, a confirmation flag
 * and a name. Each method gets a Database from DatabaseFactory, binds typed parameters and runs
 * one statement. Reads go through CreateFieldByIDataReader, which parses each column from its text
 * form. Insert leaves the id to the table, and Update and Delete do not report how many rows they
 * touched.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.DataAccess.Databases;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class ProperNounDAL : EvleVo.KMS.Clients.Business.PhysicalData<EvleVo.KMS.Clients.Model.ProperNoun>
    {
        #region SQL

        private const string SQL_SELECT_PROPERNOUN_ITEM_BYPROPERNOUNID = "SELECT ProperNounId, IsConfirmation, ProperNounName FROM ProperNoun WHERE ProperNounId  =  @ProperNounId";

        /// <summary>
        /// ProperNounId is not supplied, so the table must assign it; Insert does not read the new
        /// id back into the item.
        /// </summary>
        private const string SQL_INSERT_PROPERNOUN_ITEM = "INSERT INTO ProperNoun (IsConfirmation, ProperNounName) VALUES (@IsConfirmation, @ProperNounName)";

        private const string SQL_UPDATE_PROPERNOUN_ITEM_BYPROPERNOUNID = "UPDATE ProperNoun SET IsConfirmation = @IsConfirmation, ProperNounName = @ProperNounName WHERE ProperNounId = @ProperNounId";

        private const string SQL_DELETE_PROPERNOUN_ITEM_BYPROPERNOUNID = "DELETE FROM ProperNoun WHERE ProperNounId = @ProperNounId";

        /// <summary>
        /// {0} and {1} receive the text of the query terms and the sort order, placed right after
        /// the table name.
        /// </summary>
        private const string SQL_SELECT_PROPERNOUN_ITEMS = "SELECT ProperNounId, IsConfirmation, ProperNounName FROM ProperNoun {0} {1}";

        #endregion

        /// <summary>
        /// Returns null when no row has that id.
        /// </summary>
        public override EvleVo.KMS.Clients.Model.ProperNoun SelectItemByItemId(int itemId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            using (DbCommand providerCmd = database.GetSqlStringCommand(SQL_SELECT_PROPERNOUN_ITEM_BYPROPERNOUNID))
            {
                database.AddInParameter(providerCmd, "ProperNounId", System.Data.DbType.Int32, itemId);
                using (IDataReader reader = database.ExecuteReader(providerCmd))
                {
                    if (reader.Read())
                    {
                        return CreateFieldByIDataReader(reader);
                    }
                }
                return null;
            }
        }

        public override void Insert(EvleVo.KMS.Clients.Model.ProperNoun item)
        {
            Database database = DatabaseFactory.CreateDatabase();
            using (DbCommand providerCmd = database.GetSqlStringCommand(SQL_INSERT_PROPERNOUN_ITEM))
            {
                database.AddInParameter(providerCmd, "IsConfirmation", System.Data.DbType.Boolean, item.IsConfirmation);


                database.AddInParameter(providerCmd, "ProperNounName", System.Data.DbType.String, item.ProperNounName);
                database.ExecuteNonQuery(providerCmd);
            }
        }

        /// <summary>
        /// Updates by ProperNounId; an id with no row changes nothing and raises no error.
        /// </summary>
        public override void Update(EvleVo.KMS.Clients.Model.ProperNoun item)
        {
            Database database = DatabaseFactory.CreateDatabase();
            using (DbCommand providerCmd = database.GetSqlStringCommand(SQL_UPDATE_PROPERNOUN_ITEM_BYPROPERNOUNID))
            {
                database.AddInParameter(providerCmd, "IsConfirmation", System.Data.DbType.Boolean, item.IsConfirmation);


                database.AddInParameter(providerCmd, "ProperNounName", System.Data.DbType.String, item.ProperNounName);
                database.AddInParameter(providerCmd, "ProperNounId", System.Data.DbType.Int32, item.ProperNounId);
                database.ExecuteNonQuery(providerCmd);
            }
        }

        /// <summary>
        /// Deleting an id that does not exist goes unreported; the statement simply affects no
        /// rows.
        /// </summary>
        public override void Delete(int itemId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            using (DbCommand providerCmd = database.GetSqlStringCommand(SQL_DELETE_PROPERNOUN_ITEM_BYPROPERNOUNID))
            {
                database.AddInParameter(providerCmd, "ProperNounId", System.Data.DbType.Int32, itemId);
                database.ExecuteNonQuery(providerCmd);
            }
        }

        public override List<EvleVo.KMS.Clients.Model.ProperNoun> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<EvleVo.KMS.Clients.Model.ProperNoun> collection = new List<EvleVo.KMS.Clients.Model.ProperNoun>();
            Database database = DatabaseFactory.CreateDatabase();
            // queryTerms and sortOrder are formatted by their ToString results and put into the
            // SQL as they are. Each must therefore render as a complete clause or as empty text; a
            // null argument formats as empty.
            using (IDataReader reader = database.ExecuteReader(CommandType.Text, string.Format(SQL_SELECT_PROPERNOUN_ITEMS, queryTerms, sortOrder)))
            {
                while (reader.Read())
                {
                    collection.Add(CreateFieldByIDataReader(reader));
                }
            }
            return collection;
        }

        /// <summary>
        /// Every column goes through ToString. Int32.Parse needs decimal digits, and Boolean.Parse
        /// accepts only true or false text in any letter case. A flag that the reader returns as
        /// the number 1 or 0 would therefore throw FormatException. A DBNull name becomes empty
        /// text.
        /// </summary>
        static EvleVo.KMS.Clients.Model.ProperNoun CreateFieldByIDataReader(IDataReader reader)
        {
            EvleVo.KMS.Clients.Model.ProperNoun item = new EvleVo.KMS.Clients.Model.ProperNoun();
            item.ProperNounId = Int32.Parse(reader["ProperNounId"].ToString());
            item.IsConfirmation = Boolean.Parse(reader["IsConfirmation"].ToString());
            item.ProperNounName = reader["ProperNounName"].ToString();
            return item;
        }
    }
}
