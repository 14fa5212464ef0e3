namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 判断表结构是否相等
    /// </summary>
    public class View_SQLite_Master
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string Tbl_Name
        {
            // Tbl_Name and Sql mirror the tbl_name and sql columns of SQLite's sqlite_master
            // table.
            get;
            set;
        }
        /// <summary>
        /// 拼接语句
        /// </summary>
        public string Sql
        {
            get;
            set;
        }
    }
}
