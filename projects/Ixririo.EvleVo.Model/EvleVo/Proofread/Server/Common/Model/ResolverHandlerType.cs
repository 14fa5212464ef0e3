using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 数据库在线校验程序支持的文献类型
    /// </summary>
    public class ResolverHandlerType
    {
        /// <summary>
        /// 程序编号(主键)
        /// </summary>
        public Guid ResolverID { get; set; }
        /// <summary>
        /// 引用类型
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 引用语言
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int Sorting { get; set; }
        /// <summary>
        /// 是否免费服务
        /// </summary>
        public bool IsFree { get; set; }
    }
}
