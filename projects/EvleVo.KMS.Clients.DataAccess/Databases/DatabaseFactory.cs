/*
 * Hands out cached SQLite database handles. One is for the user's Database.nfdb file in that
 * user's directory, and one is for the shared SystemData.nfdb file. Each kind is built on first
 * request and kept in its own static field, so callers get the same instance back. The per-user
 * field holds one user at a time, and a request for another user replaces it.
 */
using System;
using System.Data.Common;
using System.IO;

namespace EvleVo.KMS.Clients.DataAccess.Databases
{
    /// <summary>
    /// 数据库处理类
    /// </summary>
    public static class DatabaseFactory
    {
        /// <summary>
        /// sqlite 数据库
        /// </summary>
        static SQLiteDatabase sqliteDatabase;

        /// <summary>
        /// 同步用的数据库 
        /// </summary>
        static SQLiteDatabase selfSqliteDatabase; 

        /// <summary>
        /// 获得默认的数据库
        /// </summary>
        /// <returns>返回处理类</returns>
        public static Database CreateDatabase(Guid userId)
        {
            //如果是空说明是第一次
            if (sqliteDatabase == null)
            {
                lock (userId.ToString())
                {
                    // Checked again inside the lock because the field may have been set after the
                    // outer null check.
                    if (sqliteDatabase != null)
                    {
                        return sqliteDatabase;
                    }

                    //创建数据库
                    string connstr = String.Format("data source=\"{0}\"",
                            Path.Combine(Configuration.UserContext.GetUser(userId).Directory, "Database.nfdb"));

                    return sqliteDatabase = new SQLiteDatabase(connstr);
                }
            }
            else
            {
                lock (userId.ToString())
                {
                    //说明不是第一次，切换用户啊肯定
                    if (sqliteDatabase != null && sqliteDatabase.ConnectionString.Contains(userId.ToString()))
                    {
                        return sqliteDatabase;
                    }
                    else
                    {
                        string connstr = String.Format("data source=\"{0}\"",
                        Path.Combine(Configuration.UserContext.GetUser(userId).Directory, "Database.nfdb"));

                        // Overwrites the single cached handle, so this factory stops returning the
                        // previous user's instance.
                        return sqliteDatabase = new SQLiteDatabase(connstr);
                    }

                }
            }
        }

        /// <summary>
        /// 获得默认的数据库
        /// </summary>
        /// <returns>返回处理类</returns>
        public static Database CreateDatabase()
        {
            //如果是空说明是第一次
            if (selfSqliteDatabase == null)
            {
                lock ("Self")
                {
                    if (selfSqliteDatabase != null)
                    {
                        return selfSqliteDatabase;
                    }

                    //创建数据库
                    string connstr = String.Format("data source=\"{0}\"",
                            Path.Combine(EvleVo.KMS.Clients.Configuration.ConfigurationTools.GetSystemData(), "SystemData.nfdb"));

                    // The system database path does not depend on any user, so this one instance
                    // serves every later call.
                    return selfSqliteDatabase = new SQLiteDatabase(connstr);
                }
            }
            else
            {
                // Once built, the system database is returned without taking a lock or checking
                // its path.
                return selfSqliteDatabase;
            }
        }
    }
}
