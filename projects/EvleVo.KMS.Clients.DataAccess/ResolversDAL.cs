/*
 * Maps rows of the Resolvers table to Resolvers objects and back, using parameterized SQL run
 * through the Database object that DatabaseFactory creates. Each method gets its own Database,
 * builds a command from one of the SQL constants, binds values by name and runs it, so no
 * connection or state is kept between calls. Reads go through two mapping helpers with the same
 * column-to-property rules: an IDataReader one for single-row lookups and a DataRow one for list
 * queries. Insert writes IDs as lowercase GUID text, and the lookup and delete by ID bind them the
 * same way so the WHERE comparison matches. Update raises a change notification after its write
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Overrides the data-access members of PhysicalData&lt;Resolvers&gt; for one table; it has no
    /// fields, so a single instance can serve any number of calls.
    /// </summary>
    public class ResolversDAL : PhysicalData<Resolvers>
    {
        #region Constans



        /// <summary>
        /// The SELECT, INSERT, list SELECT and UPDATE statements name the same 22 columns, and both
        /// mapping helpers read every one of them by name, so adding or renaming a column means
        /// changing all these statements and both helpers together.
        /// </summary>
        const string SQL_SELECT_RESOLVER_ITEM_BYFIELDID = "SELECT ResolverID, ResolverName, AssemblyName, ClassType, AssemblyData, UpdateTime, DatabaseAddress, DatabaseName, DatabaseRemark, IsLogin, IsSupportUserApprove, IsSupportIPApprove, IsSupportIEPlugins, IsSupportBibRenew, IsSupportFullFileDownload, HoldIntData, HoldStringData, Icon, IsAutoBibLogin, IsAvailable, MoreSearch,SimpleSearch FROM Resolvers WHERE ResolverID = @ResolverID";
        /// <summary>
        /// The VALUES placeholders must match the names bound in Insert; a placeholder with no
        /// bound parameter makes the statement fail when it runs.
        /// </summary>
        const string SQL_INSERT_RESOLVER_ITEM = "INSERT INTO Resolvers(ResolverID, ResolverName, AssemblyName, ClassType, AssemblyData, UpdateTime, DatabaseAddress, DatabaseName, DatabaseRemark, IsLogin, IsSupportUserApprove, IsSupportIPApprove, IsSupportIEPlugins, IsSupportBibRenew, IsSupportFullFileDownload, HoldIntData, HoldStringData, Icon, IsAutoBibLogin, IsAvailable, MoreSearch,SimpleSearch) VALUES (@ResolverID, @ResolverName, @AssemblyName, @ClassType, @AssemblyData, @UpdateTime, @DatabaseAddress, @DatabaseName, @DatabaseRemark, @IsLogin, @IsSupportUserApprove, @IsSupportIPApprove, @IsSupportIEPlugins, @IsSupportBibRenew, @IsSupportFullFileDownload, @HoldIntData, @HoldStringData, @Icon, @IsAutoBibLogin, @IsAvailable, @MoreSearch,@SimpleSearch)";
        /// <summary>
        /// Every column except the ResolverID key is overwritten from the item, so a partly filled
        /// object replaces the stored values with whatever its unset properties hold.
        /// </summary>
        const string SQL_UPDATE_RESOLVER_ITEM_BYFILEDID = "UPDATE Resolvers SET ResolverName=@ResolverName, AssemblyName=@AssemblyName, ClassType=@ClassType, AssemblyData=@AssemblyData, UpdateTime=@UpdateTime, DatabaseAddress=@DatabaseAddress, DatabaseName=@DatabaseName, DatabaseRemark=@DatabaseRemark, IsLogin=@IsLogin, IsSupportUserApprove=@IsSupportUserApprove, IsSupportIPApprove=@IsSupportIPApprove, IsSupportIEPlugins=@IsSupportIEPlugins, IsSupportBibRenew=@IsSupportBibRenew, IsSupportFullFileDownload=@IsSupportFullFileDownload, HoldIntData=@HoldIntData, HoldStringData=@HoldStringData, IsAutoBibLogin=@IsAutoBibLogin, IsAvailable=@IsAvailable, Icon=@Icon, MoreSearch=@MoreSearch,SimpleSearch=@SimpleSearch  WHERE ResolverID = @ResolverID";

        const string SQL_DELETE_RESOLVER_ITEM_BYFILEDID = "DELETE FROM Resolvers WHERE ResolverID = @ResolverID";
        /// <summary>
        /// The {0} and {1} slots are filled by string.Format in SelectItemSetByQueryTerms and sit
        /// directly after FROM Resolvers, in that order.
        /// </summary>
        const string SQL_SELECT_RESOLVER_ITEMS = "SELECT ResolverID, ResolverName, AssemblyName, ClassType, AssemblyData, UpdateTime, DatabaseAddress, DatabaseName, DatabaseRemark, IsLogin, IsSupportUserApprove, IsSupportIPApprove, IsSupportIEPlugins, IsSupportBibRenew, IsSupportFullFileDownload, HoldIntData, HoldStringData, Icon, IsAutoBibLogin, IsAvailable, MoreSearch,SimpleSearch FROM Resolvers {0} {1}";
        #endregion

        #region abstract method
        /// <summary>
        /// Returns the mapped row whose ResolverID text equals the lowercase form of itemId, or
        /// null when there is none.
        /// </summary>
        public override Resolvers SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = db.GetSqlStringCommand(ResolversDAL.SQL_SELECT_RESOLVER_ITEM_BYFIELDID))
            {
                // Guid.ToString() gives the 36-character hyphenated form, and ToLower keeps it
                // lowercase, matching the text Insert stores, so the string comparison in the
                // WHERE clause can find the row.
                db.AddInParameter(dbCommand, "ResolverID", DbType.String, itemId.ToString().ToLower());
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is read; returning from inside the using blocks still
                    // disposes the reader and the command.
                    if (reader.Read())
                    {
                        return CreateResolverByIDataReader(reader);
                    }
                }
            }
            // Reached only when the query returned no rows.
            return null;
        }

        /// <summary>
        /// Binds all 22 columns of the INSERT; a duplicate ResolverID or a NOT NULL column left
        /// null surfaces as an exception from ExecuteNonQuery.
        /// </summary>
        public override void Insert(Resolvers item)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = db.GetSqlStringCommand(ResolversDAL.SQL_INSERT_RESOLVER_ITEM))
            {
                // The key is stored as lowercase GUID text, the form that the lookup and the
                // delete by ID bind when they search for it.
                db.AddInParameter(dbCommand, "ResolverID", DbType.String, item.ResolverID.ToString().ToLower());
                db.AddInParameter(dbCommand, "AssemblyData", DbType.Binary, item.AssemblyData);
                db.AddInParameter(dbCommand, "AssemblyName", DbType.String, item.AssemblyName);
                db.AddInParameter(dbCommand, "ClassType", DbType.String, item.ClassType);
                db.AddInParameter(dbCommand, "DatabaseAddress", DbType.String, item.DatabaseAddress);
                db.AddInParameter(dbCommand, "DatabaseName", DbType.String, item.DatabaseName);
                db.AddInParameter(dbCommand, "DatabaseRemark", DbType.String, item.DatabaseRemark);
                db.AddInParameter(dbCommand, "HoldIntData", DbType.Int32, item.HoldIntData);
                db.AddInParameter(dbCommand, "HoldStringData", DbType.String, item.HoldStringData);
                db.AddInParameter(dbCommand, "IsLogin", DbType.Boolean, item.IsLogin);
                // IsAutoBibLogin is bound as Int32 rather than Boolean, unlike the other Is*
                // values, and the mappers read it back with an int cast, so the two must stay in
                // step.
                db.AddInParameter(dbCommand, "IsAutoBibLogin", DbType.Int32, item.IsAutoBibLogin);
                db.AddInParameter(dbCommand, "IsSupportBibRenew", DbType.Boolean, item.IsSupportBibRenew);
                db.AddInParameter(dbCommand, "IsSupportFullFileDownload", DbType.Boolean, item.IsSupportFullFileDownload);
                db.AddInParameter(dbCommand, "IsSupportIEPlugins", DbType.Boolean, item.IsSupportIEPlugins);
                db.AddInParameter(dbCommand, "IsSupportIPApprove", DbType.Boolean, item.IsSupportIPApprove);
                db.AddInParameter(dbCommand, "IsSupportUserApprove", DbType.Boolean, item.IsSupportUserApprove);
                db.AddInParameter(dbCommand, "ResolverName", DbType.String, item.ResolverName);
                db.AddInParameter(dbCommand, "UpdateTime", DbType.DateTime, item.UpdateTime);
                db.AddInParameter(dbCommand, "Icon", DbType.Binary, item.Icon);
                db.AddInParameter(dbCommand, "IsAvailable", DbType.Boolean,item.IsAvailable);
                // The enum is stored as its integer value and the mappers cast that integer back
                // to MoreSearchEnum, so renumbering the enum members would change the meaning of
                // rows already saved.
                db.AddInParameter(dbCommand, "MoreSearch", DbType.Int32,(int)item.MoreSearch);
                db.AddInParameter(dbCommand, "SimpleSearch", DbType.Int32, item.SimpleSearch);
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Overwrites the row whose ResolverID equals the item's lowercase ID; the affected-row
        /// count from ExecuteNonQuery is ignored, so an ID with no row updates nothing and raises
        /// no error.
        /// </summary>
        public override void Update(Resolvers item)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = db.GetSqlStringCommand(ResolversDAL.SQL_UPDATE_RESOLVER_ITEM_BYFILEDID))
            {
                db.AddInParameter(dbCommand, "ResolverID", DbType.String, item.ResolverID.ToString().ToLower());
                db.AddInParameter(dbCommand, "AssemblyData", DbType.Binary, item.AssemblyData);
                db.AddInParameter(dbCommand, "AssemblyName", DbType.String, item.AssemblyName);
                db.AddInParameter(dbCommand, "ClassType", DbType.String, item.ClassType);
                db.AddInParameter(dbCommand, "DatabaseAddress", DbType.String, item.DatabaseAddress);
                db.AddInParameter(dbCommand, "DatabaseName", DbType.String, item.DatabaseName);
                db.AddInParameter(dbCommand, "DatabaseRemark", DbType.String, item.DatabaseRemark);
                db.AddInParameter(dbCommand, "HoldIntData", DbType.Int32, item.HoldIntData);
                db.AddInParameter(dbCommand, "HoldStringData", DbType.String, item.HoldStringData);
                db.AddInParameter(dbCommand, "IsLogin", DbType.Boolean, item.IsLogin);
                db.AddInParameter(dbCommand, "IsSupportBibRenew", DbType.Boolean, item.IsSupportBibRenew);
                db.AddInParameter(dbCommand, "IsSupportFullFileDownload", DbType.Boolean, item.IsSupportFullFileDownload);
                db.AddInParameter(dbCommand, "IsSupportIEPlugins", DbType.Boolean, item.IsSupportIEPlugins);
                db.AddInParameter(dbCommand, "IsSupportIPApprove", DbType.Boolean, item.IsSupportIPApprove);
                db.AddInParameter(dbCommand, "IsSupportUserApprove", DbType.Boolean, item.IsSupportUserApprove);
                db.AddInParameter(dbCommand, "ResolverName", DbType.String, item.ResolverName);
                db.AddInParameter(dbCommand, "UpdateTime", DbType.DateTime, item.UpdateTime);
                db.AddInParameter(dbCommand, "IsAvailable", DbType.Boolean, item.IsAvailable);
                db.AddInParameter(dbCommand, "IsAutoBibLogin", DbType.Int32, item.IsAutoBibLogin);
                db.AddInParameter(dbCommand, "Icon", DbType.Binary, item.Icon);
                db.AddInParameter(dbCommand, "MoreSearch", DbType.Int32, (int)item.MoreSearch);
                db.AddInParameter(dbCommand, "SimpleSearch", DbType.Int32, item.SimpleSearch);
                db.ExecuteNonQuery(dbCommand);
                // The notification is sent with a null sender and the updated item, and only after
                // ExecuteNonQuery returns, so a failed write raises the exception instead of the
                // event.
                DataChangeEvent<Resolvers>.OnUpdate(null, item);
            }
        }

        public override void UpdateByOldId(Resolvers item)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = db.GetSqlStringCommand(ResolversDAL.SQL_DELETE_RESOLVER_ITEM_BYFILEDID))
            {
                db.AddInParameter(dbCommand, "ResolverID", DbType.String, item.ResolverID.ToString().ToUpper());
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Removes the row whose key matches the lowercase ID; an ID with no row deletes nothing
        /// and raises no error.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dbCommand = db.GetSqlStringCommand(ResolversDAL.SQL_DELETE_RESOLVER_ITEM_BYFILEDID))
            {
                db.AddInParameter(dbCommand, "ResolverID", DbType.String, itemId.ToString().ToLower());
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Loads the whole result into a DataSet, then maps each row of its first table with the
        /// DataRow helper; an empty result gives an empty list, not null.
        /// </summary>
        public override List<Resolvers> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Resolvers> items = new List<Resolvers>();
            Database db = DatabaseFactory.CreateDatabase();
            // The string forms of queryTerms and sortOrder are put straight into the SQL text
            // after FROM Resolvers, so whatever text they produce becomes part of the statement as
            // it is.
            DataTable dt = db.ExecuteDataSet(CommandType.Text,
                   string.Format(SQL_SELECT_RESOLVER_ITEMS, queryTerms, sortOrder)).Tables[0];
            foreach (DataRow reader in dt.Rows)
            {
                items.Add(CreateResolverByIDataReader(reader));
            }
            return items;
        }

        /// <summary>
        /// Each column is checked for DBNull first, and a null column leaves the property at the
        /// value a new Resolvers gives it; the direct casts need the provider to return exactly
        /// bool, int, DateTime or byte[], or they throw InvalidCastException.
        /// </summary>
        static Resolvers CreateResolverByIDataReader(IDataReader reader)
        {
            Resolvers resolver = new Resolvers();
            if (reader["ResolverID"] != System.DBNull.Value)
            {
                // The stored text is parsed back into a Guid, and the hyphenated form that Insert
                // writes parses, in either letter case.
                resolver.ResolverID = new Guid(reader["ResolverID"].ToString());
            }
            if (reader["AssemblyData"] != System.DBNull.Value)
            {
                // The binary column comes back as a byte[] that is assigned to the property
                // without copying.
                resolver.AssemblyData = (byte[])reader["AssemblyData"];
            }
            if (reader["AssemblyName"] != System.DBNull.Value)
            {
                resolver.AssemblyName = reader["AssemblyName"].ToString();
            }
            if (reader["ClassType"] != System.DBNull.Value)
            {
                resolver.ClassType = reader["ClassType"].ToString();
            }
            if (reader["DatabaseAddress"] != System.DBNull.Value)
            {
                resolver.DatabaseAddress = reader["DatabaseAddress"].ToString();
            }
            if (reader["DatabaseName"] != System.DBNull.Value)
            {
                resolver.DatabaseName = reader["DatabaseName"].ToString();
            }
            if (reader["DatabaseRemark"] != System.DBNull.Value)
            {
                resolver.DatabaseRemark = reader["DatabaseRemark"].ToString();
            }
            if (reader["HoldIntData"] != System.DBNull.Value)
            {
                // HoldIntData goes through ToString and int.Parse instead of a cast, so any column
                // type whose text is an integer works: a stored 42 becomes "42" and then 42, while
                // non-numeric text throws FormatException.
                resolver.HoldIntData = int.Parse(reader["HoldIntData"].ToString());
            }
            if (reader["HoldStringData"] != System.DBNull.Value)
            {
                resolver.HoldStringData = reader["HoldStringData"].ToString();
            }
            if (reader["IsLogin"] != System.DBNull.Value)
            {
                // A bit column comes back as a boxed bool; a numeric column returned as 0 or 1
                // would fail this cast.
                resolver.IsLogin = (bool)reader["IsLogin"];
            }
            if (reader["IsSupportBibRenew"] != System.DBNull.Value)
            {
                resolver.IsSupportBibRenew = (bool)reader["IsSupportBibRenew"];
            }
            if (reader["IsSupportFullFileDownload"] != System.DBNull.Value)
            {
                resolver.IsSupportFullFileDownload = (bool)reader["IsSupportFullFileDownload"];
            }
            if (reader["IsSupportIEPlugins"] != System.DBNull.Value)
            {
                resolver.IsSupportIEPlugins = (bool)reader["IsSupportIEPlugins"];
            }
            if (reader["IsSupportIPApprove"] != System.DBNull.Value)
            {
                resolver.IsSupportIPApprove = (bool)reader["IsSupportIPApprove"];
            }
            if (reader["IsSupportUserApprove"] != System.DBNull.Value)
            {
                resolver.IsSupportUserApprove = (bool)reader["IsSupportUserApprove"];
            }
            if (reader["ResolverName"] != System.DBNull.Value)
            {
                resolver.ResolverName = reader["ResolverName"].ToString();
            }
            if (reader["UpdateTime"] != System.DBNull.Value)
            {
                // The DateTime is taken as the provider returns it, with no time-zone conversion.
                resolver.UpdateTime = (DateTime)reader["UpdateTime"];
            }

            if (reader["Icon"] != System.DBNull.Value)
            {
                resolver.Icon = (byte[])reader["Icon"];
            }


            if (reader["IsAvailable"] != System.DBNull.Value)
            {
                resolver.IsAvailable = (bool)reader["IsAvailable"];
            }
            if (reader["IsAutoBibLogin"] != System.DBNull.Value)
            {
                // The unboxing cast needs the column to come back as a 32-bit integer; a smallint
                // or bigint column would throw here even when its value fits.
                resolver.IsAutoBibLogin = (int)reader["IsAutoBibLogin"];
            }
            if (reader["MoreSearch"] != System.DBNull.Value)
            {
                // Any stored integer is turned into the enum, including one with no named member,
                // and no error is raised for it.
                resolver.MoreSearch = (MoreSearchEnum)reader["MoreSearch"];
            }
            if (reader["SimpleSearch"] != System.DBNull.Value)
            {
                // SimpleSearch is a plain int read with the same unboxing rule as IsAutoBibLogin.
                resolver.SimpleSearch = (int)reader["SimpleSearch"];
            }
            return resolver;
        }

        /// <summary>
        /// Applies the same column-to-property rules to a DataRow from the list query, so a mapping
        /// change must be made in both helpers; the DataRow indexer throws ArgumentException for a
        /// column name the result table lacks.
        /// </summary>
        static Resolvers CreateResolverByIDataReader(DataRow reader)
        {
            Resolvers resolver = new Resolvers();
            if (reader["ResolverID"] != System.DBNull.Value)
            {
                // Same GUID parsing as the reader helper, applied to the text the list query
                // returns.
                resolver.ResolverID = new Guid(reader["ResolverID"].ToString());
            }
            if (reader["AssemblyData"] != System.DBNull.Value)
            {
                resolver.AssemblyData = (byte[])reader["AssemblyData"];
            }
            if (reader["AssemblyName"] != System.DBNull.Value)
            {
                resolver.AssemblyName = reader["AssemblyName"].ToString();
            }
            if (reader["ClassType"] != System.DBNull.Value)
            {
                resolver.ClassType = reader["ClassType"].ToString();
            }
            if (reader["DatabaseAddress"] != System.DBNull.Value)
            {
                resolver.DatabaseAddress = reader["DatabaseAddress"].ToString();
            }
            if (reader["DatabaseName"] != System.DBNull.Value)
            {
                resolver.DatabaseName = reader["DatabaseName"].ToString();
            }
            if (reader["DatabaseRemark"] != System.DBNull.Value)
            {
                resolver.DatabaseRemark = reader["DatabaseRemark"].ToString();
            }
            if (reader["HoldIntData"] != System.DBNull.Value)
            {
                // Same text-then-parse conversion as the reader helper: a stored 7 becomes "7" and
                // then 7.
                resolver.HoldIntData = int.Parse(reader["HoldIntData"].ToString());
            }
            if (reader["HoldStringData"] != System.DBNull.Value)
            {
                resolver.HoldStringData = reader["HoldStringData"].ToString();
            }
            if (reader["IsLogin"] != System.DBNull.Value)
            {
                resolver.IsLogin = (bool)reader["IsLogin"];
            }
            if (reader["IsSupportBibRenew"] != System.DBNull.Value)
            {
                resolver.IsSupportBibRenew = (bool)reader["IsSupportBibRenew"];
            }
            if (reader["IsSupportFullFileDownload"] != System.DBNull.Value)
            {
                resolver.IsSupportFullFileDownload = (bool)reader["IsSupportFullFileDownload"];
            }
            if (reader["IsSupportIEPlugins"] != System.DBNull.Value)
            {
                resolver.IsSupportIEPlugins = (bool)reader["IsSupportIEPlugins"];
            }
            if (reader["IsSupportIPApprove"] != System.DBNull.Value)
            {
                resolver.IsSupportIPApprove = (bool)reader["IsSupportIPApprove"];
            }
            if (reader["IsSupportUserApprove"] != System.DBNull.Value)
            {
                resolver.IsSupportUserApprove = (bool)reader["IsSupportUserApprove"];
            }
            if (reader["ResolverName"] != System.DBNull.Value)
            {
                resolver.ResolverName = reader["ResolverName"].ToString();
            }
            if (reader["UpdateTime"] != System.DBNull.Value)
            {
                resolver.UpdateTime = (DateTime)reader["UpdateTime"];
            }

            if (reader["Icon"] != System.DBNull.Value)
            {
                // The icon bytes are assigned as the DataRow holds them, so the object shares that
                // array with the DataTable.
                resolver.Icon = (byte[])reader["Icon"];
            }


            if (reader["IsAvailable"] != System.DBNull.Value)
            {
                resolver.IsAvailable = (bool)reader["IsAvailable"];
            }
            if (reader["IsAutoBibLogin"] != System.DBNull.Value)
            {
                // The DataRow value is unboxed the same way, so the column must come back as a
                // 32-bit integer here too.
                resolver.IsAutoBibLogin = (int)reader["IsAutoBibLogin"];
            }
            if (reader["MoreSearch"] != System.DBNull.Value)
            {
                // The stored integer becomes the enum value, with or without a named member.
                resolver.MoreSearch = (MoreSearchEnum)reader["MoreSearch"];
            }
            if (reader["SimpleSearch"] != System.DBNull.Value)
            {
                resolver.SimpleSearch = (int)reader["SimpleSearch"];
            }
            // The returned object has only the properties whose columns were non-null set from the
            // row.
            return resolver;
        }
        #endregion
    }
}
