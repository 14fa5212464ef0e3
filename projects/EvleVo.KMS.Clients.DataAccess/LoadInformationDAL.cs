/*
 * Reads, inserts and updates LoadInformation rows (Id, IsLoad, Hold) keyed by a Guid, using a
 * Database that DatabaseFactory creates on each call without a user id. Each method builds and
 * disposes its own command, and none of them raises a data-change event. The reader mapper leaves
 * a property at its default value when its column is NULL.
 */
using System;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;


namespace EvleVo.KMS.Clients.DataAccess
{
    class LoadInformationDAL : PhysicalData<LoadInformation>
    {
        #region private const string SQL

        private const string SQL_SELECT_LOADINFORMATION_ITEM_BYFIELDID = "SELECT Id, IsLoad, Hold FROM LoadInformation WHERE Id = @Id";

        private const string SQL_INSERT_LOADINFORMATION_ITEM = "INSERT INTO LoadInformation(Id, IsLoad, Hold) VALUES (@Id, @IsLoad, @Hold)";

        private const string SQL_UPDATE_LOADINFORMATION_ITEM_BYFILEDID =

            @"UPDATE LoadInformation SET IsLoad=@IsLoad, Hold = @Hold WHERE Id = @Id";

        private const string SQL_DELETE_LOADINFORMATION_ITEM_BYFILEDID = "DELETE FROM LoadInformation WHERE Id = @Id";

        private const string SQL_SELECT_LOADINFORMATION_ITEMS = "SELECT Id, IsLoad, Hold FROM LoadInformation {0} {1}";

        #endregion

        /// <summary>
        /// 实现抽象类方法
        /// </summary>
        /// <param name="itemId">ID</param>
        /// <returns>LoadInformation</returns>
        public override LoadInformation SelectItemByItemId(System.Guid itemId)
        {
            // Returns the mapped first row, or null when no row has that Id.
            Database db = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_LOADINFORMATION_ITEM_BYFIELDID))
            {
                // The Guid is sent with DbType.String, and the mapper parses Id back with new
                // Guid.
                db.AddInParameter(dbCommand, "Id", DbType.String, itemId);

                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return CreateLoadInformationByIDataReader(reader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 实现抽象类方法
        /// </summary>
        /// <param name="item">LoadInformation</param>
        public override void Insert(LoadInformation item)
        {
            Database db = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_INSERT_LOADINFORMATION_ITEM))
            {
                db.AddInParameter(dbCommand, "Id", DbType.String, item.Id);
                db.AddInParameter(dbCommand, "Hold", DbType.Int32, item.Hold);
                db.AddInParameter(dbCommand, "IsLoad", DbType.Boolean, item.IsLoad);

                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 实现抽象类方法
        /// </summary>
        /// <param name="item">LoadInformation</param>
        public override void Update(LoadInformation item)
        {
            // Overwrites IsLoad and Hold on the row whose Id matches, and Id itself is left
            // unchanged.
            Database db = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_LOADINFORMATION_ITEM_BYFILEDID))
            {
                db.AddInParameter(dbCommand, "Id", DbType.String, item.Id);
                db.AddInParameter(dbCommand, "Hold", DbType.Int32, item.Hold);
                db.AddInParameter(dbCommand, "IsLoad", DbType.Boolean, item.IsLoad);

                db.ExecuteNonQuery(dbCommand);
            }
        }


        #region 把SqlDataReader数据生成SDK实体对象

        /// <summary>
        /// Static because it uses no instance state. Each column is checked for DBNull separately,
        /// so a NULL Hold stays 0 and a NULL IsLoad stays false.
        /// </summary>
        private static LoadInformation CreateLoadInformationByIDataReader(IDataReader reader)
        {
            LoadInformation loadInfo = new LoadInformation();

            if (reader["Id"] != DBNull.Value)
                loadInfo.Id = new Guid(reader["Id"].ToString());
            if (reader["Hold"] != DBNull.Value)
                loadInfo.Hold = (int)reader["Hold"];
            if (reader["IsLoad"] != DBNull.Value)
                loadInfo.IsLoad = (Boolean)reader["IsLoad"];

            return loadInfo;
        }

        #endregion
    }
}
