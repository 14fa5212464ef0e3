/*
 * Holds one column description as two strings, the column name and its type text. The type text is
 * not parsed, and both values are null until set.
 */
namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 数据表字段类，记录表名与字段类型
    /// </summary>
    public class SQLite_Table_Columns
    {
        private string _TblField;
		/// <summary>
		/// 数据表字段名称
		/// </summary>
        public string Tbl_Field
        {
            get { return _TblField; }
            set { _TblField = value; }
        }

        private string _TblType;
		/// <summary>
		/// 数据表字段类型
		/// </summary>
        public string Tbl_Type
        {
            get { return _TblType; }
            set { _TblType = value; }
        }
    }
}
