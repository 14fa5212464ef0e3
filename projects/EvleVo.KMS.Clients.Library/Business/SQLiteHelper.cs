/*
 * Thin static wrappers over System.Data.SQLite that build a fresh connection from a connection
 * string on each call, run one command and return an affected-row count, a reader or a scalar.
 * ExcuteReader keeps the connection in a using block and passes the open reader to a callback, so
 * that reader is only valid while the callback runs.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;

namespace EvleVo.KMS.Clients.Business
{
    public class SQLiteHelper
    {
        /// <summary>
        /// 获取数据库类
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        static SQLiteConnection GetConnection(string connectionString)
        {
            // Each call gets a new, unopened connection that the caller opens and closes.
            return new SQLiteConnection(connectionString);
        }

        #region 将返回影响行数的操作封装在静态方法中
        /// <summary>
        /// 将返回影响行数的操作封装在静态方法中
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string connectionString, string sql)
        {
            SQLiteConnection sqlConnection = GetConnection(connectionString);
            SQLiteCommand sqlCommand = new SQLiteCommand(sql, sqlConnection);
            sqlConnection.Open();
            // For a multi-statement string the whole batch runs in this one call.
            int result = sqlCommand.ExecuteNonQuery();
            sqlConnection.Close();
            return result;
        }

        /// <summary>
        /// 将返回影响行数的操作封装在静态方法中
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string connectionString, string sql,List<SQLiteParameter> parames)
        {
            SQLiteConnection sqlConnection = GetConnection(connectionString);
            SQLiteCommand sqlCommand = new SQLiteCommand(sql, sqlConnection);
            // Parameters are matched to the placeholders in the SQL text.
            sqlCommand.Parameters.AddRange(parames.ToArray());
            sqlConnection.Open();
            int result = sqlCommand.ExecuteNonQuery();
            sqlConnection.Close();
            return result;
        } 
        #endregion

        #region 将返回数据集的操作封装在静态方法中

        public static SQLiteDataReader ExecuteReader(string connectionString, string sql)
        {
            SQLiteConnection sqlConnection = GetConnection(connectionString);
            SQLiteCommand sqlCommand = new SQLiteCommand(sql, sqlConnection);
            sqlConnection.Open();
            return sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
            //注意到封装的方法中返回了一个SqlDataReader
            //为了表明只有在手动关闭了reader之后才关闭由reader使用的 SqlConnection 对象，
            //需要使用 CommandBehavior.CloseConnection 值。这一点很重要，因为数据源是以只转发流方式联机访问的。
            //只要有打开的 SqlDataReader 对象使用连接，您就无法使用该连接执行任何其他操作
        }

        /// <summary>
        /// Callback that receives the open reader; it must finish reading before it returns.
        /// </summary>
        public delegate void ReadDelegate(SQLiteDataReader sqliteDataReader);


        public static void ExcuteReader(string connectionString, string sql, ReadDelegate readHandler)
        {

            using (SQLiteConnection connection = GetConnection(connectionString))
            {
                connection.Open();
                SQLiteCommand cmd = new SQLiteCommand(sql, connection);
                // The using block disposes the connection once the handler returns, so all reading
                // has to happen inside the handler.
                readHandler(cmd.ExecuteReader(CommandBehavior.CloseConnection));
            }
        }

        #endregion

        #region 将返回第一行第一列的值的操作封装在静态方法中
        /// <summary>
        /// 返回第一行第一列的值
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string connectionString, string sql)
        {
            SQLiteConnection sqlConnection = GetConnection(connectionString);
            SQLiteCommand sqlCommand = new SQLiteCommand(sql, sqlConnection);            
            sqlConnection.Open();
            // Returns the first column of the first row, or null when the query returns no rows;
            // IsNewDB relies on that null.
            object obj = sqlCommand.ExecuteScalar();
            sqlConnection.Close();
            return obj;
        }
        #endregion
    }
}
