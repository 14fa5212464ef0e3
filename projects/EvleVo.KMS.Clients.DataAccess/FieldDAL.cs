/*
 * Reads and writes rows of the Field table for the Field model, with one SQL command per
 * operation. Each method asks DatabaseFactory for a Database bound to this.UserId, builds a text
 * command from the constants below, binds named parameters and executes it. Returned rows become
 * model objects through one of two CreateFieldByIDataReader overloads: one for a live reader and
 * one for a DataRow from a filled DataSet.
 */
using System;
using System.Collections.Generic;

using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.Business;


namespace EvleVo.KMS.Clients.DataAccess
{
    public class FieldDAL : PhysicalData<Ixririo.EvleVo.Model.Field>
    {
        public override Ixririo.EvleVo.Model.Field SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_SELECT_FIELD_ITEM_BYFIELDID))
            {
                // Parameter names must match the @-placeholders in the SQL constant, minus the @.
                // Ids are bound as strings throughout this class.
                db.AddInParameter(cmd, "FieldId", DbType.String, itemId);

                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // Only the first row is mapped. When no row matches, the method returns null
                    // instead of throwing.
                    if (reader.Read())
                    {
                        return CreateFieldByIDataReader(reader);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        public override void Insert(Ixririo.EvleVo.Model.Field item)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_INSERT_FIELD_ITEM))
            {
                db.AddInParameter(cmd, "FieldId", DbType.String, item.FieldId);
                db.AddInParameter(cmd, "Name", DbType.String, item.Name);
                db.AddInParameter(cmd, "Description", DbType.String, item.Description);
                // Order is an int in the model and is bound as Int32. It is the only non-string
                // parameter here.
                db.AddInParameter(cmd, "Order", DbType.Int32, item.Order);
                db.AddInParameter(cmd, "ParentId", DbType.String, item.ParentId);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Overwrites Name, Description, Order and ParentId of the row whose FieldId matches. An id
        /// that matches nothing updates no row and raises no error.
        /// </summary>
        public override void Update(Ixririo.EvleVo.Model.Field item)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_UPDATE_FIELD_ITEM_BYFILEDID))
            {
                db.AddInParameter(cmd, "FieldId", DbType.String, item.FieldId);
                db.AddInParameter(cmd, "Name", DbType.String, item.Name);
                db.AddInParameter(cmd, "Description", DbType.String, item.Description);
                db.AddInParameter(cmd, "Order", DbType.Int32, item.Order);
                db.AddInParameter(cmd, "ParentId", DbType.String, item.ParentId);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// The affected-row count from ExecuteNonQuery is discarded, so deleting an unknown id
        /// passes silently.
        /// </summary>
        public override void Delete(System.Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_DELETE_FIELD_ITEM_BYFILEDID))
            {
                db.AddInParameter(cmd, "FieldId", DbType.String, itemId);

                db.ExecuteNonQuery(cmd);
            }
        }

        public override List<Ixririo.EvleVo.Model.Field> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Ixririo.EvleVo.Model.Field> Fields = new List<Ixririo.EvleVo.Model.Field>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            // queryTerms and sortOrder are turned to text by string.Format and placed in the {0}
            // and {1} slots after FROM Field. The whole result is loaded into a DataSet before
            // mapping, and an empty result gives an empty list.
            DataSet ds = db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_FIELD_ITEMS, queryTerms, sortOrder));
            DataRowCollection drc = ds.Tables[0].Rows;
            // A FieldId or Order that fails to parse throws out of the loop and discards the
            // partial list. Only ParentId failures are absorbed by the DataRow mapper.
            foreach (DataRow reader in drc)
            {
                Fields.Add(CreateFieldByIDataReader(reader));
            }
            return Fields;
        }

        /// <summary>
        /// Order is double-quoted because it is an SQL keyword. Every statement that touches that
        /// column quotes it the same way.
        /// </summary>
        private const string SQL_SELECT_FIELD_ITEM_BYFIELDID = "SELECT FieldId, Name, Description, \"Order\", ParentId FROM Field WHERE FieldId = @FieldId";

        private const string SQL_INSERT_FIELD_ITEM = "INSERT INTO Field(FieldId, Name, Description, \"Order\", ParentId) VALUES (@FieldId, @Name, @Description, @Order, @ParentId)";

        private const string SQL_UPDATE_FIELD_ITEM_BYFILEDID = "UPDATE Field SET Name = @Name, Description = @Description, \"Order\" = @Order, ParentId = @ParentId WHERE FieldId = @FieldId";

        private const string SQL_DELETE_FIELD_ITEM_BYFILEDID = "DELETE FROM Field WHERE FieldId = @FieldId";

        private const string SQL_SELECT_FIELD_ITEMS = "SELECT FieldId, Name, Description, \"Order\", ParentId FROM Field {0} {1}";

        /// <summary>
        /// Reads FieldId, Name, Description and Order unconditionally, and ParentId only when it is
        /// not NULL, so a NULL ParentId leaves the model's default. A value that does not parse as
        /// a Guid or int throws out of this method.
        /// </summary>
        private static Ixririo.EvleVo.Model.Field CreateFieldByIDataReader(IDataReader reader)
        {
            Ixririo.EvleVo.Model.Field Field = new Ixririo.EvleVo.Model.Field();
            Field.FieldId = new System.Guid(reader["FieldId"].ToString());
            Field.Name = reader["Name"].ToString();
            Field.Description = reader["Description"].ToString();
            Field.Order = int.Parse(reader["Order"].ToString());
            if (reader["ParentId"] != DBNull.Value)
            {
                Field.ParentId = new System.Guid(reader["ParentId"].ToString());
            }
            return Field;
        }

        /// <summary>
        /// Applies the same mapping to a DataRow, except that a ParentId that fails to parse is
        /// logged through EventLogProcess.Write and skipped. The row is still returned with
        /// ParentId unset, so the list query keeps going.
        /// </summary>
        private static Ixririo.EvleVo.Model.Field CreateFieldByIDataReader(System.Data.DataRow reader)
        {
            Ixririo.EvleVo.Model.Field Field = new Ixririo.EvleVo.Model.Field();
            Field.FieldId = new System.Guid(reader["FieldId"].ToString());
            Field.Name = reader["Name"].ToString();
            Field.Description = reader["Description"].ToString();
            Field.Order = int.Parse(reader["Order"].ToString());
            if (reader["ParentId"] != DBNull.Value)
            {
                try
                {
                    Field.ParentId = new System.Guid(reader["ParentId"].ToString());
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            
            return Field;
        }
    }
}
