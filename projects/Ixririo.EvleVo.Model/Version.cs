/*
 * Describes one released version of the software: its names and numbers, release date,
 * description, new functions, language, size, runtime, download path, download count and publish
 * flag. It is a data-only class mapped to the Version table, with every property an auto-property
 * carrying a Column attribute. Within the Ixririo.EvleVo.Model namespace this class is found
 * before System.Version, so code there that writes Version gets this type unless it qualifies the
 * name.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;

    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 版本信息
    /// </summary>
    [Serializable]
    [Table("Version")]
    public class Version
    {
        #region ----------属性----------

        /// <summary>
        /// 版本Id
        /// </summary>
        [Column("VersionId", DbType.Guid, true)]
        public Guid VersionId
        {
            // VersionId is the property that passes true as the third Column argument.
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        [Column("VersionName", DbType.String)]
        public string VersionName
        {
            get;
            set;
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [Column("VersionNumber", DbType.String)]
        public string VersionNumber
        {
            // VersionNumber and PublicNumber are strings, so comparing them compares text; for
            // example "10.0" sorts before "9.0" because '1' comes before '9'.
            get;
            set;
        }

        /// <summary>
        /// 发布日期
        /// </summary>
        [Column("ReleaseDate", DbType.DateTime)]
        public DateTime ReleaseDate
        {
            get;
            set;
        }

        /// <summary>
        /// 描述
        /// </summary>
        [Column("Description", DbType.String)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 新增功能
        /// </summary>
        [Column("NewFunction", DbType.String)]
        public string NewFunction
        {
            get;
            set;
        }

        /// <summary>
        /// 支持的软件语言
        /// </summary>
        [Column("Language", DbType.String)]
        public string Language
        {
            get;
            set;
        }

        /// <summary>
        /// 大小
        /// </summary>
        [Column("Size", DbType.Int32)]
        public int Size
        {
            // Size is a plain int, and this class does not fix its unit.
            get;
            set;
        }

        /// <summary>
        /// 支持的组件
        /// </summary>
        [Column("Runtime", DbType.String)]
        public string Runtime
        {
            get;
            set;
        }

        /// <summary>
        /// 公开名称
        /// </summary>
        [Column("PublicName", DbType.String)]
        public string PublicName
        {
            get;
            set;
        }

        /// <summary>
        /// 公开版本号
        /// </summary>
        [Column("PublicNumber", DbType.String)]
        public string PublicNumber
        {
            get;
            set;
        }

        /// <summary>
        /// 下载路径
        /// </summary>
        [Column("DownloadPath", DbType.String)]
        public string DownloadPath
        {
            get;
            set;
        }

        /// <summary>
        /// 下载数量
        /// </summary>
        [Column("Downloads", DbType.Int32)]
        public int Downloads
        {
            get;
            set;
        }

        /// <summary>
        /// 是否发布
        /// </summary>
        [Column("IsDownload", DbType.Boolean)]
        public bool IsDownload
        {
            // IsDownload is the publish flag from the summary. It is independent of Downloads,
            // which nothing here increments.
            get;
            set;
        }
        #endregion
    }
}
