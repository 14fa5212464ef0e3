// Stand-in for System.Data.SQLite's SQLiteFactory and SQLiteDataAdapter: the provider objects the data-access Database classes build commands, parameters and data sets with.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public sealed class SQLiteFactory : DbProviderFactory
    {
        public static readonly SQLiteFactory Instance = new SQLiteFactory();

        public override DbConnection CreateConnection() { return new SQLiteConnection(); }
        public override DbCommand CreateCommand() { return new SQLiteCommand(); }
        public override DbParameter CreateParameter() { return new SqliteParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new SQLiteDataAdapter(); }
    }

    public sealed class SQLiteDataAdapter : DbDataAdapter { }
}
