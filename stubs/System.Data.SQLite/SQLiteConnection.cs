// Stand-in for System.Data.SQLite's SQLiteConnection: opens a Mono.Data.Sqlite connection; inside a TransactionScope all SQLiteConnections to one file share one enlisted connection until the transaction completes.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Transactions;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteConnection : DbConnection
    {
        static readonly Dictionary<Transaction, Dictionary<string, SqliteConnection>> enlisted = new Dictionary<Transaction, Dictionary<string, SqliteConnection>>();

        string connectionString;
        bool shared;
        internal SqliteConnection Inner;

        public SQLiteConnection() { }

        public SQLiteConnection(string connectionString) { this.connectionString = connectionString; }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value; } }
        public override string Database { get { return "main"; } }
        public override string DataSource { get { return Inner == null ? null : Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        public override void Open()
        {
            if (Inner != null) throw new InvalidOperationException("The connection is already open.");
            // Native SQLite takes the file name as given, so Windows separators become '/'.
            string cs = Path.DirectorySeparatorChar == '/' ? connectionString.Replace('\\', '/') : connectionString;
            Transaction transaction = Transaction.Current;
            SqliteConnection connection;
            if (transaction == null)
            {
                connection = new SqliteConnection(cs);
                connection.Open();
                Inner = connection;
                return;
            }
            // Mono.Data.Sqlite enlists on Open but cannot commit once closed, and a second
            // connection to the same file would wait on the first one's lock.
            string file = Path.GetFullPath(new SqliteConnectionStringBuilder(cs).DataSource);
            lock (enlisted)
            {
                Dictionary<string, SqliteConnection> byFile;
                if (!enlisted.TryGetValue(transaction, out byFile))
                {
                    enlisted.Add(transaction, byFile = new Dictionary<string, SqliteConnection>());
                    transaction.TransactionCompleted += (sender, e) => Release(transaction);
                }
                if (!byFile.TryGetValue(file, out connection))
                {
                    connection = new SqliteConnection(cs);
                    connection.Open();
                    byFile.Add(file, connection);
                }
            }
            Inner = connection;
            shared = true;
        }

        public override void Close()
        {
            if (Inner != null && !shared) Inner.Dispose();
            Inner = null;
            shared = false;
        }

        static void Release(Transaction transaction)
        {
            Dictionary<string, SqliteConnection> byFile;
            lock (enlisted)
            {
                if (!enlisted.TryGetValue(transaction, out byFile)) return;
                enlisted.Remove(transaction);
            }
            foreach (SqliteConnection connection in byFile.Values) connection.Dispose();
        }

        /// <summary>
        /// This returns a Mono.Data.Sqlite transaction, not the SQLiteTransaction that
        /// System.Data.SQLite gives.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }

        protected override DbCommand CreateDbCommand() { return new SQLiteCommand(null, this); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
