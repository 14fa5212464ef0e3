using System;
using System.Data.Common;
using System.Collections.Generic;
namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 远程数据校验程序类
    /// </summary>
    public class Resolver
    {
        /// <summary>
        /// 数据库在线校验程序ID
        /// </summary>
        public Guid ResolverID { get; set; }
        /// <summary>
        /// 数据库在线校验程序
        /// </summary>
        public string ResolverName { get; set; }
        /// <summary>
        /// 校验程序二进制名
        /// </summary>
        public string AssemblyName { get; set; }
        /// <summary>
        /// 类名
        /// </summary>
        public string ClassType { get; set; }
        /// <summary>
        /// 二进制数据
        /// </summary>
        public byte[] AssemblyData { get; set; }
        /// <summary>
        /// 上传修改此校验程序的时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 数据库在线服务地址
        /// </summary>
        public string DatabaseAddress { get; set; }
        /// <summary>
        /// 数据库名称
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// 地址备注
        /// </summary>
        public string DatabaseRemark { get; set; }
        /// <summary>
        /// 是不是需要登录
        /// </summary>
        public bool IsLogin { get; set; }
        /// <summary>
        /// 自动登录的程序
        /// </summary>
        public int IsAutoBibLogin { get; set; }
        /// <summary>
        /// 是否支持用户权限
        /// </summary>
        public bool IsSupportUserApprove { get; set; }
        /// <summary>
        /// 是否支持IP权限
        /// </summary>
        public bool IsSupportIPApprove { get; set; }
        /// <summary>
        /// 是否支持IE的插件
        /// </summary>
        public bool IsSupportIEPlugins { get; set; }
        /// <summary>
        /// 是否支持更新参考文献
        /// </summary>
        public bool IsSupportBibRenew { get; set; }
        /// <summary>
        /// 是否支持完整文献的下载
        /// </summary>
        public bool IsSupportFullFileDownload { get; set; }
        /// <summary>
        /// 保留的整型数据
        /// </summary>
        public int HoldIntData { get; set; }
        /// <summary>
        /// 保留的字符串数据
        /// </summary>
        public string HoldStringData { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public byte[] Icon { get; set; }
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsAvailable { get; set; }
        /// <summary>
        /// 【组合检索】 -1 不可用
        /// </summary>
        public int MoreSearch { get; set; }
        /// <summary>
        /// 【简单检索】 -1 不可用
        /// </summary>
        public int SimpleSearch { get; set; }
        /// <summary>
        /// 检索字段这个参数的格式
        /// </summary>
        public string SearchFields { get; set; }
        /// <summary>
        /// 连接数据库的字符串
        /// </summary>
        public string ConnectString { get; set; }
        /// <summary>
        /// 该服务器支持的字段数目【-1 不可用】
        /// </summary>
        public int FieldCount { get; set; }
        /// <summary>
        /// 文献类型
        /// </summary>
        public string Categories { get; set; }
        /// <summary>
        /// 限制字段这个参数的格式
        /// </summary>
        public string LimitFields { get; set; }
        /// <summary>
        /// 排序字段这个参数的格式
        /// </summary>
        public string SortFields { get; set; }
        /// <summary>
        /// 每页面条数 这个参数的格式
        /// </summary>
        public string ItemsPerPage { get; set; }
        /// <summary>
        /// 限制字段
        /// </summary>
        public List<LimiteFields> LimiteList { get; set; }
    }
}
