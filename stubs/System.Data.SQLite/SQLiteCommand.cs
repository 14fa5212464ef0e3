// Stand-in for System.Data.SQLite's SQLiteCommand: runs its text through a Mono.Data.Sqlite command on its SQLiteConnection's open connection.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public sealed class SQLiteCommand : DbCommand
    {
        readonly SqliteCommand inner = new SqliteCommand();
        SQLiteConnection connection;

        public SQLiteCommand() { }

        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            inner.CommandText = commandText;
            this.connection = connection;
        }

        public override string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (SQLiteConnection)value; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (SqliteTransaction)value; } }

        // Mono.Data.Sqlite binds a name given with or without its '@' prefix.
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        /// <summary>
        /// Each get wraps the Mono parameters anew, and the wrapper offers only AddRange, unlike
        /// System.Data.SQLite's full collection.
        /// </summary>
        public new SQLiteParameterCollection Parameters { get { return new SQLiteParameterCollection(inner.Parameters); } }

        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { }

        public override int ExecuteNonQuery() { return Bound().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Bound().ExecuteScalar(); }
        public new SQLiteDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }

        // CloseConnection closes the SQLiteConnection, not the (maybe shared) Mono connection.
        public new SQLiteDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new SQLiteDataReader(Bound().ExecuteReader(behavior & ~CommandBehavior.CloseConnection),
                (behavior & CommandBehavior.CloseConnection) != 0 ? connection : null);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }

        SqliteCommand Bound()
        {
            if (connection == null || connection.Inner == null) throw new InvalidOperationException("The connection is not open.");
            if (inner.Connection != connection.Inner) inner.Connection = connection.Inner;
            return inner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
