// The SQLite database of the data-access layer (written from its callers): a Database over System.Data.SQLite's provider factory.
using System;
using System.Data.Common;
using System.Data.SQLite;
using EvleVo.KMS.Clients.DataAccess.Properties;

namespace EvleVo.KMS.Clients.DataAccess.Databases
{
    public class SQLiteDatabase : Database
    {
        public SQLiteDatabase(string connectionString)
            : base(connectionString, SQLiteFactory.Instance)
        {
        }

        protected override void DeriveParameters(DbCommand discoveryCommand)
        {
            throw new NotSupportedException(DataExceptions.ExceptionParameterDiscoveryNotSupportedOnGenericDatabase);
        }
    }
}
