using System;
using System.Data.Common;
using EvleVo.KMS.Clients.DataAccess.Properties;

namespace EvleVo.KMS.Clients.DataAccess.Databases
{
    /// <summary>
    /// Represents the Microsoft SQL Server database.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use <see cref="DatabaseFactory.CreateDatabase()" /> to obtain an instance of this class.
    /// </para>
	/// </remarks>
    public class SqlServerDatabase : Database
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerDatabase"/> class with a connection string.
        /// </summary>
        ///<param name="connectionString">The connection string.</param>
        public SqlServerDatabase(string connectionString)
			: base(connectionString, System.Data.SqlClient.SqlClientFactory.Instance)
        {
        }

        /// <summary>
        /// <para>Retrieves parameter information from the stored procedure <paramref name="discoveryCommand"/> and populates the Parameters collection of <paramref name="discoveryCommand"/>.</para>
        /// </summary>
        /// <remarks>
        /// The <see cref="SqlServerDatabase"/> class does not provide an implementation of this method.
        /// </remarks>
        /// <exception cref="NotSupportedException"><para>This class does not provide an implementation.</para></exception>
        /// <param name="discoveryCommand">The command to do the discovery.</param>
        protected override void DeriveParameters(DbCommand discoveryCommand)
        {
            // Parameter discovery is refused for this database, so a command built here gets no
            // parameters from the stored procedure itself. Callers must add each parameter by
            // name, as the data access classes do with AddInParameter.
            throw new NotSupportedException(DataExceptions.ExceptionParameterDiscoveryNotSupportedOnGenericDatabase);
        }
    }
}
