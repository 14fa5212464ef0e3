using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 解析器
    /// </summary>
    public class Resolvers
    {
        /// <summary>
        /// 解析器ID,每个组件的配件的都不会没有
        /// </summary>
        public Guid ResolverID
        {
            get;
            set;
        }

        /// <summary>
        /// 解析器名称
        /// </summary>
        public string ResolverName
        {
            get;
            set;
        }

        /// <summary>
        /// 完整dll文件名
        /// </summary>
        public string AssemblyName
        {
            get;
            set;
        }

        /// <summary>
        /// 解析器入口类，完整类名
        /// </summary>
        public string ClassType
        {
            get;
            set;
        }

        /// <summary>
        /// 动态装载,该解析器的配件变量
        /// </summary>
        public byte[] AssemblyData
        {
            // AssemblyData holds the raw assembly bytes used for dynamic loading of the class
            // named in ClassType.
            get;
            set;
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 该解析器对应的数据库服务器地址
        /// </summary>
        public string DatabaseAddress
        {
            get;
            set;
        }

        /// <summary>
        /// 该解析器对应数据名称，如果为NULL,表示解析该解析器对应的数据库服务器上所有数据库提供检索
        /// </summary>
        public string DatabaseName
        {
            // Per its comment, null means all databases on DatabaseAddress are searched.
            get;
            set;
        }

        /// <summary>
        /// 数据库备注
        /// </summary>
        public string DatabaseRemark
        {
            get;
            set;
        }


        /// <summary>
        /// 该解析器是否登录
        /// </summary>
        public bool IsLogin
        {
            get;
            set;
        }

        /// <summary>
        /// 是否自动登录
        /// </summary>
        public int IsAutoBibLogin
        {
            // IsAutoBibLogin is an int, not a bool, unlike the other capability flags.
            get;
            set;
        }


        /// <summary>
        /// 是否支持用户验证
        /// </summary>
        public bool IsSupportUserApprove
        {
            get;
            set;
        }

        /// <summary>
        /// 是否支持IP验证
        /// </summary>
        public bool IsSupportIPApprove
        {
            get;
            set;
        }
        /// <summary>
        /// 是否支持IE插件
        /// </summary>
        public bool IsSupportIEPlugins
        {
            get;
            set;
        }
        /// <summary>
        /// 是否支持更新文献
        /// </summary>
        public bool IsSupportBibRenew
        {
            get;
            set;
        }
        /// <summary>
        /// 是否支持全文下载
        /// </summary>
        public bool IsSupportFullFileDownload
        {
            get;
            set;
        }
        /// <summary>
        /// 整型值,用于扩展时保存数据
        /// </summary>
        public int HoldIntData
        {
            get;
            set;
        }

        /// <summary>
        /// 字符串,用于扩展时保存数据
        /// </summary>
        public string HoldStringData
        {
            get;
            set;
        }


        /// <summary>
        /// 该解析器对应图标,显示主界面上
        /// </summary>
        public Byte[] Icon
        {
            get;
            set;
        }

        /// <summary>
        /// 表示该解析器是否可用,2010-1-11
        /// </summary>
        public bool IsAvailable { set; get; }

        /// <summary>
        /// 更多检索条件
        /// </summary>
        public MoreSearchEnum MoreSearch { get; set; }

        /// <summary>
        /// 简单检索条件
        /// </summary>
        public int SimpleSearch { get; set; }

    }
}
