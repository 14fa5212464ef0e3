namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// The user database and the system database are checked separately, each for tables and for
    /// columns.
    /// </summary>
    public interface IExistsTabel
    {
        /// <summary>
        /// 判断表是否在用户数据中存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        bool IsExistsTableInUserData(string tableName);

        /// <summary>
        /// 判断表列是否在用户数据中存在
        /// </summary>
        /// <param name="tblName"></param>
        /// <returns></returns>
        bool IsExistsColumnsInUserData(string tblName, string cluName);

        /// <summary>
        /// 判断表是否在系统数据中存在
        /// </summary>
        /// <param name="tablName"></param>
        /// <returns></returns>
        bool IsExistsTableInSysData(string tablName);

        /// <summary>
        /// 判断表列是否在系统数据中存在
        /// </summary>
        /// <param name="tblName"></param>
        /// <returns></returns>
        bool IsExistsCoumnsInSysData(string tblName, string cluName);
    }
}
