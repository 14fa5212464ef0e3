namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 判断表结构是否相等
    /// </summary>
    public class SQLite_Table_Columns
    {
        /// <summary>
        /// 字段名称
        /// </summary>
        public string Tbl_Field
        {
            // Tbl_Field and Tbl_Type hold a column's name and declared type, compared to detect
            // schema differences.
            get;
            set;
        }
        /// <summary>
        /// 字段类型
        /// </summary>
        public string Tbl_Type
        {
            get;
            set;
        }
    }
}
