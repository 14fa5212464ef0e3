// Stand-in for System.Data.SQLite's SQLiteParameter and SQLiteParameterCollection.AddRange: name, type and value handed to the Mono.Data.Sqlite command.
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    /// <summary>
    /// Unlike System.Data.SQLite's, this is no DbParameter; AddRange copies it into a Mono
    /// parameter.
    /// </summary>
    public sealed class SQLiteParameter
    {
        public string ParameterName { get; set; }
        public DbType DbType { get; set; } = DbType.Object;
        public object Value { get; set; }
    }

    public sealed class SQLiteParameterCollection
    {
        readonly SqliteParameterCollection inner;

        internal SQLiteParameterCollection(SqliteParameterCollection inner) { this.inner = inner; }

        public void AddRange(SQLiteParameter[] values)
        {
            foreach (SQLiteParameter parameter in values)
                inner.Add(new SqliteParameter(parameter.ParameterName, parameter.DbType) { Value = parameter.Value });
        }
    }
}
