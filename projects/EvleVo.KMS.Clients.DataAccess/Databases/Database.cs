// The data-access layer's database (written from its callers): builds commands on a provider factory and runs them on a new connection, or on the TransactionScope's shared one.
using System;
using System.Data;
using System.Data.Common;

namespace EvleVo.KMS.Clients.DataAccess.Databases
{
    public abstract class Database
    {
        readonly string connectionString;
        readonly DbProviderFactory dbProviderFactory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        protected abstract void DeriveParameters(DbCommand discoveryCommand);

        public DbConnection GetNewOpenConnection()
        {
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            return connection;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = query;
            return command;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = dbProviderFactory.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = ParameterDirection.Input;
            // A C# null is sent as DBNull.Value, so a null property is stored as SQL NULL.
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            // Inside a TransactionScope the scope's connection is reused so the command joins its
            // transaction. That connection is not disposed here.
            DbConnection scoped = TransactionScopeConnections.GetConnection(this);
            // using accepts null, so nothing is disposed when the scope's connection is used.
            using (DbConnection connection = scoped == null ? GetNewOpenConnection() : null)
            {
                command.Connection = scoped ?? connection;
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(DbCommand command)
        {
            DbConnection scoped = TransactionScopeConnections.GetConnection(this);
            using (DbConnection connection = scoped == null ? GetNewOpenConnection() : null)
            {
                command.Connection = scoped ?? connection;
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Outside a TransactionScope the reader owns its new connection: disposing the reader closes it.
        /// </summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection scoped = TransactionScopeConnections.GetConnection(this);
            if (scoped != null)
            {
                command.Connection = scoped;
                // No CloseConnection here: the scope keeps ownership, and disposing the reader
                // leaves its connection open.
                return command.ExecuteReader();
            }
            // This connection outlives the method. CloseConnection hands it to the reader, which
            // closes it on dispose.
            DbConnection connection = GetNewOpenConnection();
            try
            {
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If ExecuteReader throws, no reader owns the connection, so it is closed here
                // before rethrowing.
                connection.Close();
                throw;
            }
        }

        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            DbCommand command = GetSqlStringCommand(commandText);
            command.CommandType = commandType;
            return ExecuteReader(command);
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            DbConnection scoped = TransactionScopeConnections.GetConnection(this);
            using (DbConnection connection = scoped == null ? GetNewOpenConnection() : null)
            using (DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter())
            {
                command.Connection = scoped ?? connection;
                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                // Fill reads every row before the connection is disposed, so the DataSet stays
                // usable after return.
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            using (DbCommand command = GetSqlStringCommand(commandText))
            {
                command.CommandType = commandType;
                return ExecuteDataSet(command);
            }
        }
    }
}
