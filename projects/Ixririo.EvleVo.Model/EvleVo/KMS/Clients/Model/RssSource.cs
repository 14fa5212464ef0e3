using System;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Same members as RssSourceInstall, but only this class initializes its string members.
    /// </summary>
    public class RSSSource
    {
        /// <summary>
        /// Strings are set to empty so a new source never exposes null for these four; Remark is
        /// left null.
        /// </summary>
        public RSSSource()
        {
            this.SourceName = string.Empty;
            this.SourceUrl = string.Empty;
            this.DefaultMediaName = string.Empty;
            this.ExtString = string.Empty;
        }
        /// <summary>
        /// 标识ID
        /// </summary>
        public Guid ID { get; set; }
        /// <summary>
        /// 摘选源默认文献类别名称
        /// </summary>
        public string DefaultMediaName { get; set; }
        /// <summary>
        /// 摘选源默认文献类别
        /// </summary>
        public Ixririo.EvleVo.Model.BibliographyType DefaultBibligraphyType { get; set; }
        /// <summary>
        /// 摘选源名称
        /// </summary>
        public string SourceName { get; set; }
        /// <summary>
        /// 摘选源URL
        /// </summary>
        public string SourceUrl { get; set; }
        /// <summary>
        /// 上次更新
        /// </summary>
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime DateCreate { get; set; }
        /// <summary>
        /// RSS源类别标识
        /// </summary>
        public Guid TypeID { get; set; }
        /// <summary>
        /// 摘选源未读信息
        /// </summary>
        public int Unread { get; set; }
        /// <summary>
        /// 预留整数
        /// </summary>
        public int ExtInt { get; set; }
        /// <summary>
        /// 预留字符串
        /// </summary>
        public string ExtString { get; set; }
        /// <summary>
        /// 摘选源逻辑删除
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// RSS更新频率
        /// </summary>
        public int TTL { get; set; }
        /// <summary>
        /// 摘选源备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 是否显示关键字
        /// </summary>
        public bool KeywordsScreen { get; set; }
    }
}
