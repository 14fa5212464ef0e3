/*
 * Keeps one open connection per connection string for each ambient System.Transactions
 * transaction, so repeated calls inside the same TransactionScope share a connection.
 * GetConnection finds or creates the transaction's map under a lock on the outer dictionary,
 * releases it, and then finds or opens the connection under a lock on that inner map, so the two
 * locks are never held together. OnTransactionCompleted later drops the map and disposes its
 * connections.
 */
using System.Collections.Generic;
using System.Transactions;
using System.Data.Common;

namespace EvleVo.KMS.Clients.DataAccess.Databases
{
    public static class TransactionScopeConnections
    {
        private static readonly Dictionary<Transaction, Dictionary<string, DbConnection>> transactionConnections = new Dictionary<Transaction, Dictionary<string, DbConnection>>();

        public static DbConnection GetConnection(Database db)
        {
            Transaction currentTransaction = Transaction.Current;
            // Outside any transaction there is nothing to share, so the caller gets null and must
            // open its own connection.
            if (currentTransaction == null)
                return null;

            Dictionary<string, DbConnection> currentTransactionConnections;
            lock (transactionConnections)
            {
                if (!transactionConnections.TryGetValue(currentTransaction, out currentTransactionConnections))
                {
                    currentTransactionConnections = new Dictionary<string, DbConnection>();
                    transactionConnections.Add(currentTransaction, currentTransactionConnections);
                    // The handler is subscribed only when the entry is first created, so it runs
                    // once per transaction.
                    currentTransaction.TransactionCompleted += OnTransactionCompleted;
                }
            }

            DbConnection connection;
            lock (currentTransactionConnections)
            {
                if (!currentTransactionConnections.TryGetValue(db.ConnectionString, out connection))
                {
                    connection = db.GetNewOpenConnection();
                    currentTransactionConnections.Add(db.ConnectionString, connection);
                }
            }
            return connection;
        }

        static void OnTransactionCompleted(object sender, TransactionEventArgs e)
        {
            Dictionary<string, DbConnection> currentTransactionConnections;
            lock (transactionConnections)
            {
                if (!transactionConnections.TryGetValue(e.Transaction, out currentTransactionConnections))
                    return;

                transactionConnections.Remove(e.Transaction);
            }
            
            lock (currentTransactionConnections)
            {
                foreach (var connection in currentTransactionConnections.Values)
                {
                    connection.Dispose();
                }
            }
        }
    }
}
