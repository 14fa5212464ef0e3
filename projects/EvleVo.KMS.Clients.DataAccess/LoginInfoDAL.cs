/*
 * Reads and writes LoginInfo rows keyed by a ResolverID Guid that is stored as text. Every call
 * opens the database from DatabaseFactory.CreateDatabase() with no user id. Insert and Update bind
 * named parameters to fixed SQL. Reads go through two mapping methods with identical column
 * handling, one for DataRow results from DataSet queries and one for IDataReader results from the
 * single-row lookup. Deletes, the integer lookup and the handler-based search throw
 * NotImplementedException, and no change events are raised.
 */
using System;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class LoginInfoDAL:Business.PhysicalData<LoginInfo>
 
    {
        #region SQL String Constant

        /// <summary>
        /// The column list is explicit, so the table's physical column order does not matter here.
        /// </summary>
        private const string SQL_INSERT =
            @"INSERT INTO LoginInfo (ResolverID, UserName, Password, HoldDataInt, HoldDataString) VALUES (@ResolverID, @UserName, @Password, @HoldDataInt, @HoldDataString)";

        private const string SQL_SELECT_BYID =
            @"SELECT ResolverID, UserName, Password, HoldDataInt, HoldDataString FROM LoginInfo WHERE ResolverID=@ResolverID";

        /// <summary>
        /// {0} and {1} receive the string forms of the query terms and sort order.
        /// </summary>
        private const string SQL_SELECT =
            @"SELECT ResolverID, UserName, Password, HoldDataInt, HoldDataString FROM LoginInfo {0} {1}";

        private const string SQL_UPDATE =
            @"UPDATE LoginInfo SET UserName=@UserName, Password=@Password, HoldDataInt=@HoldDataInt, HoldDataString=@HoldDataString WHERE ResolverID=@ResolverID";

        #endregion

        /// <summary>
        /// ResolverID is written as its Guid string form, which the mapping methods turn back into
        /// a Guid with new Guid.
        /// </summary>
        public override void Insert(LoginInfo item)
        {
            // Unlike the other data classes, this one takes the parameterless factory overload, so
            // login rows do not depend on UserId.
            Database database = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT))
            {
                database.AddInParameter(dbCommand, "ResolverID", DbType.String, item.ResolverID.ToString());
                database.AddInParameter(dbCommand, "UserName", DbType.String, item.UserName);
                database.AddInParameter(dbCommand, "Password", DbType.String, item.Password);
                database.AddInParameter(dbCommand, "HoldDataInt", DbType.Int32, item.HoldDataInt);
                database.AddInParameter(dbCommand, "HoldDataString", DbType.String, item.HoldDataString);
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Returns the first row whose ResolverID matches, or null when none does.
        /// </summary>
        public override LoginInfo SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_BYID))
            {
                database.AddInParameter(dbCommand, "ResolverID", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                        return CreateLoginInfoByIDataReader(reader);
                    return null;
                }
            }
        }

        /// <summary>
        /// The update statement is keyed on ResolverID, so a login's ResolverID cannot be changed
        /// through it. If no row matches, nothing changes and no error is raised here.
        /// </summary>
        public override void Update(LoginInfo item)
        {
            Database database = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE))
            {
                database.AddInParameter(dbCommand, "HoldDataInt", DbType.Int32, item.HoldDataInt);
                database.AddInParameter(dbCommand, "HoldDataString", DbType.String, item.HoldDataString);
                database.AddInParameter(dbCommand, "Password", DbType.String, item.Password);
                database.AddInParameter(dbCommand, "ResolverID", DbType.String, item.ResolverID.ToString());
                database.AddInParameter(dbCommand, "UserName", DbType.String, item.UserName);
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(LoginInfo item)
        {
            throw new NotImplementedException();
        }

        public override void Delete(Guid itemId)
        {
              throw new NotImplementedException();
        }

        public override List<LoginInfo> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<LoginInfo> list = new List<LoginInfo>();
            Database database = DatabaseFactory.CreateDatabase();
            // Only the first table of the returned DataSet is read, and an empty result gives an
            // empty list.
            DataSet ds = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT, queryTerms, sortOrder));
            foreach (DataRow rdr in ds.Tables[0].Rows)
            {
                LoginInfo item = CreateLoginInfoByIDataReader(rdr);
                if (item != null)
                    list.Add(item);
            }
            return list;
        }

        public override List<LoginInfo> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Copies each column only when it is not DBNull, so null columns leave the LoginInfo
        /// defaults in place. HoldDataInt is unboxed straight to int, so the provider must return
        /// that column as a boxed Int32; any other type throws InvalidCastException.
        /// </summary>
        private static LoginInfo CreateLoginInfoByIDataReader(DataRow reader)
        {
            LoginInfo item = new LoginInfo();

            if (reader["ResolverID"] != DBNull.Value)
                item.ResolverID = new Guid(reader["ResolverID"].ToString());

            if (reader["UserName"] != DBNull.Value)
                item.UserName = reader["UserName"].ToString();

            if (reader["Password"] != DBNull.Value)
                item.Password = reader["Password"].ToString();

            if (reader["HoldDataString"] != DBNull.Value)
                item.HoldDataString = reader["HoldDataString"].ToString();

            if (reader["HoldDataInt"] != DBNull.Value)
                item.HoldDataInt = (int)reader["HoldDataInt"];

            return item;
        }
        /// <summary>
        /// The IDataReader twin of the DataRow mapper, used by SelectItemByItemId. It applies the
        /// same DBNull checks and the same Int32 requirement, and must be kept in step with it.
        /// </summary>
        private static LoginInfo CreateLoginInfoByIDataReader(IDataReader reader)
        {
            LoginInfo item = new LoginInfo();

            if (reader["ResolverID"] != DBNull.Value)
                item.ResolverID = new Guid(reader["ResolverID"].ToString());

            if (reader["UserName"] != DBNull.Value)
                item.UserName = reader["UserName"].ToString();

            if (reader["Password"] != DBNull.Value)
                item.Password = reader["Password"].ToString();

            if (reader["HoldDataString"] != DBNull.Value)
                item.HoldDataString = reader["HoldDataString"].ToString();

            if (reader["HoldDataInt"] != DBNull.Value)
                item.HoldDataInt = (int)reader["HoldDataInt"];

            return item;
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override LoginInfo SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
