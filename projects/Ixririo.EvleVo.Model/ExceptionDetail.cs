using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 异常详细
    /// </summary>
    [Serializable]
    [Table("ExceptionDetail")]
    public class ExceptionDetail
    {
        /// <summary>
        /// 编号
        /// </summary>
        [Column("DetailID", System.Data.DbType.Int32, true)]
        public int DetailID { get; set; }

        /// <summary>
        /// 异常分组编号，对应ExceptionGroup类中的GroupID
        /// </summary>
        [Column("ExceptionGroupID", System.Data.DbType.Int32)]
        public int ExceptionGroupID { get; set; }

        /// <summary>
        /// 加载的模块
        /// </summary>
        [Column("LoadedModel", System.Data.DbType.String)]
        public string LoadedModel { get; set; }

        /// <summary>
        /// 方法加参数
        /// </summary>
        [Column("Method_Para", System.Data.DbType.String)]
        public string Method_Para { get; set; }

        /// <summary>
        /// 使用者ID，对应"Users"集合中的ID
        /// </summary>
        [Column("UserID", System.Data.DbType.Guid)]
        public Guid? UserID { get; set; }
            
        /// <summary>
        /// 异常创建日期
        /// </summary>
        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime? DateCreated { get; set; }
 
        /// <summary>
        /// 使用者系统角色
        /// </summary>
        [Column("UserSystemRole", System.Data.DbType.String)]
        public string UserSystemRole { get; set; }

        /// <summary>
        /// 浏览器版本
        /// </summary>
        [Column("BrowserVersion", System.Data.DbType.String)]
        public string BrowserVersion { get; set; }

        /// <summary>
        /// 操作系统及版本
        /// </summary>
        [Column("CPUVersion", System.Data.DbType.String)]
        public string CPUVersion { get; set; }

        /// <summary>
        /// 参数配置文件路径
        /// </summary>
        [Column("NFSetPath", System.Data.DbType.String)]
        public string NFSetPath { get; set; }
    }
}
