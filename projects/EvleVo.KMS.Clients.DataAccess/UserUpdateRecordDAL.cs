/*
 * Stores UserUpdateRecord rows, each describing one change: the table and field it touched, up to
 * three record ids, the operation type and time, the field type, the content and a received flag.
 * Every method opens a database for the current UserId and runs one parameterised statement; the
 * list query is the only one that writes its filter and ordering into the SQL text. Both reads go
 * through a single IDataReader mapper that treats RecordId2 and NFRecordId as optional. The
 * selects find rows by UserUpdateRecordId but never read that column back.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
	public class UserUpdateRecordDAL : PhysicalData<UserUpdateRecord>
	{
		#region ---------------------------SQL语句----------------------------------
		/// <summary>
		/// Finds the row by UserUpdateRecordId, though that column is not among the ones returned.
		/// </summary>
		private const string SQL_SELECT_USERUPDATERECORD_ITEM_BYUSERUPDATERECORDID				= "SELECT TableName, FieldName, RecordId, RecordId2, NFRecordId, OperationType, OperationTime, IsReceived, FieldType, Content FROM UserUpdateRecord WHERE UserUpdateRecordId = @UserUpdateRecordId";
		/// <summary>
		/// UserUpdateRecordId is not in the column list, so this statement never sets it.
		/// </summary>
		private const string SQL_INSERT_USERUPDATERECORD_ITEM							= "INSERT INTO UserUpdateRecord (TableName, FieldName, RecordId, RecordId2, NFRecordId, OperationType, OperationTime, IsReceived, FieldType, Content) VALUES (@TableName, @FieldName, @RecordId, @RecordId2, @NFRecordId, @OperationType, @OperationTime, @IsReceived, @FieldType, @Content)";
		private const string SQL_UPDATE_USERUPDATERECORD_ITEM_BYUSERUPDATERECORDID				= "UPDATE UserUpdateRecord SET TableName = @TableName, FieldName = @FieldName, RecordId = @RecordId, RecordId2 = @RecordId2, NFRecordId = @NFRecordId, OperationType = @OperationType, OperationTime = @OperationTime, IsReceived = @IsReceived, FieldType = @FieldType, Content = @Content WHERE UserUpdateRecordId = @UserUpdateRecordId";
		/// <summary>
		/// 根据UserUpdateRecord 数据库ID消除条目的SQL语句。
		/// </summary>
		private const string SQL_DELETE_USERUPDATERECORD_ITEM_BYUSERUPDATERECORDID				= "DELETE FROM UserUpdateRecord WHERE UserUpdateRecordId = @UserUpdateRecordId";
		/// <summary>
		/// {0} and {1} receive the QueryTerms and SortOrder text in SelectItemSetByQueryTerms.
		/// </summary>
		private const string SQL_SELECT_USERUPDATERECORD_ITEMS						= "SELECT TableName, FieldName, RecordId, RecordId2, NFRecordId, OperationType, OperationTime, IsReceived, FieldType, Content FROM UserUpdateRecord {0} {1}";
		#endregion
		public override EvleVo.KMS.Clients.Model.UserUpdateRecord SelectItemByItemId(System.Guid itemId)
		{
            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_SELECT_USERUPDATERECORD_ITEM_BYUSERUPDATERECORDID))
			{
				oDatabase.AddInParameter(oDbCommand, "UserUpdateRecordId", DbType.String, itemId);
				using(IDataReader reader = oDatabase.ExecuteReader(oDbCommand))
				{
					// Only the first matching row is mapped; when none matches, null is returned
					// once the reader is disposed.
					if(reader.Read())
					{
						return CreateUserUpdateRecordByIDataReader(reader);
					}
				}
			}
			return null;
		}

		public override void Insert(EvleVo.KMS.Clients.Model.UserUpdateRecord item)
		{
            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_INSERT_USERUPDATERECORD_ITEM))
			{
				oDatabase.AddInParameter(oDbCommand, "TableName", DbType.String, item.TableName);
				oDatabase.AddInParameter(oDbCommand, "FieldName", DbType.String, item.FieldName);
				// The three Guid ids are bound as DbType.String, so they are stored in text form,
				// which the mapper parses back with new Guid.
				oDatabase.AddInParameter(oDbCommand, "RecordId", DbType.String, item.RecordId);
				oDatabase.AddInParameter(oDbCommand, "RecordId2", DbType.String, item.RecordId2);
				oDatabase.AddInParameter(oDbCommand, "NFRecordId", DbType.String, item.NFRecordId);
				oDatabase.AddInParameter(oDbCommand, "OperationType", DbType.String, item.OperationType);
				// OperationTime and IsReceived are bound with typed DbTypes, which match the cast
				// and parse the mapper applies when reading them back.
				oDatabase.AddInParameter(oDbCommand, "OperationTime", DbType.DateTime, item.OperationTime);
				oDatabase.AddInParameter(oDbCommand, "IsReceived", DbType.Boolean, item.IsReceived);
				oDatabase.AddInParameter(oDbCommand, "FieldType", DbType.String, item.FieldType);
				oDatabase.AddInParameter(oDbCommand, "Content", DbType.String, item.Content);
				oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		public override void Update(EvleVo.KMS.Clients.Model.UserUpdateRecord item)
		{
            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
			// Overwrites all ten data columns of the row found by UserUpdateRecordId; the row
			// count is discarded, so an unmatched row is not reported.
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_UPDATE_USERUPDATERECORD_ITEM_BYUSERUPDATERECORDID))
			{
				oDatabase.AddInParameter(oDbCommand, "TableName", DbType.String, item.TableName);
				oDatabase.AddInParameter(oDbCommand, "FieldName", DbType.String, item.FieldName);
				oDatabase.AddInParameter(oDbCommand, "RecordId", DbType.String, item.RecordId);
				oDatabase.AddInParameter(oDbCommand, "RecordId2", DbType.String, item.RecordId2);
				oDatabase.AddInParameter(oDbCommand, "NFRecordId", DbType.String, item.NFRecordId);
				oDatabase.AddInParameter(oDbCommand, "OperationType", DbType.String, item.OperationType);
				oDatabase.AddInParameter(oDbCommand, "OperationTime", DbType.DateTime, item.OperationTime);
				oDatabase.AddInParameter(oDbCommand, "IsReceived", DbType.Boolean, item.IsReceived);
				oDatabase.AddInParameter(oDbCommand, "FieldType", DbType.String, item.FieldType);
				oDatabase.AddInParameter(oDbCommand, "Content", DbType.String, item.Content);
				oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		public override void Delete(System.Guid itemId)
		{
            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
			// Deleting an id that is not present affects no rows and raises no error.
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(SQL_DELETE_USERUPDATERECORD_ITEM_BYUSERUPDATERECORDID))
			{
				oDatabase.AddInParameter(oDbCommand, "UserUpdateRecordId", DbType.String, itemId);
				oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		public override List<EvleVo.KMS.Clients.Model.UserUpdateRecord> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
		{
			List<EvleVo.KMS.Clients.Model.UserUpdateRecord> itemSet = new List<EvleVo.KMS.Clients.Model.UserUpdateRecord>();			

            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
			// Rows are streamed and mapped one at a time, in the order the formatted query returns
			// them.
			using(IDataReader reader = oDatabase.ExecuteReader(CommandType.Text, string.Format(SQL_SELECT_USERUPDATERECORD_ITEMS, queryTerms, sortOrder)))
			{
				while(reader.Read())
				{
					itemSet.Add(CreateUserUpdateRecordByIDataReader(reader));
				}
			}

			return itemSet;
		}

		private static EvleVo.KMS.Clients.Model.UserUpdateRecord CreateUserUpdateRecordByIDataReader(IDataReader reader)
		{
			EvleVo.KMS.Clients.Model.UserUpdateRecord userUpdateRecord = new EvleVo.KMS.Clients.Model.UserUpdateRecord();
			userUpdateRecord.TableName = reader["TableName"].ToString();
			userUpdateRecord.FieldName = reader["FieldName"].ToString();
			// RecordId is required: new Guid throws FormatException for any text that is not a
			// GUID, NULL included.
			userUpdateRecord.RecordId = new Guid(reader["RecordId"].ToString());
			// RecordId2 and NFRecordId are optional: when a value is NULL, the property keeps the
			// value the new object starts with.
			if(reader["RecordId2"] != DBNull.Value)
			{
				userUpdateRecord.RecordId2 = new Guid(reader["RecordId2"].ToString());
			}
			if(reader["NFRecordId"] != DBNull.Value)
			{
				userUpdateRecord.NFRecordId = new Guid(reader["NFRecordId"].ToString());
			}
			userUpdateRecord.OperationType = reader["OperationType"].ToString();
			// The direct cast needs the provider to return a DateTime; a NULL here throws
			// InvalidCastException.
			userUpdateRecord.OperationTime = (DateTime)reader["OperationTime"];
			// bool.Parse accepts only "True" or "False" (any letter case, with surrounding spaces
			// allowed), so the column must come back as a Boolean or as that text, and NULL fails.
			userUpdateRecord.IsReceived = bool.Parse(reader["IsReceived"].ToString());
			userUpdateRecord.FieldType = reader["FieldType"].ToString();
			// A NULL Content, like the other text columns, becomes an empty string through
			// DBNull.ToString.
			userUpdateRecord.Content = reader["Content"].ToString();

			return userUpdateRecord;
		}
		public override void UpdateByOldId(EvleVo.KMS.Clients.Model.UserUpdateRecord item)
		{
			throw new NotImplementedException();
		}

		public override List<EvleVo.KMS.Clients.Model.UserUpdateRecord> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
		{
            return null;
		}
		public override void UpdateId(object item, object oldItem)
		{
			throw new NotImplementedException();
		}

		public override void Delete(int itemId)
		{
			throw new NotImplementedException();
		}

		public override EvleVo.KMS.Clients.Model.UserUpdateRecord SelectItemByItemId(int itemId)
		{
			throw new NotImplementedException();
		}

		public override void Delete(int itemId, int groupId)
		{
			throw new NotImplementedException();
		}
	}
}
