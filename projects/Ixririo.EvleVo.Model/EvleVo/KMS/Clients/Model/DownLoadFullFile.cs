using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Description:DownLoadFullfile
    /// </summary>
    public class DownLoadFullFile
    {
        #region Model

        /// <summary>
        ///下载全文表主键(GUID)
        /// </summary>
        [Column("DownLoadFullFileID", DbType.String, true)]
        public Guid DownLoadFullFileID { get; set; }

        /// <summary>
        ///文献表的ID
        /// </summary>
        [Column("BibliographyID", DbType.String)]
        public Guid BibliographyID { get; set; }

        /// <summary>
        /// 标准库文献ID
        /// 源文献没有参考文献表ID
        ///关联表：官方文献库BibliogrphyTABLE
        /// </summary>
        [Column("OfficialBibliographyId", DbType.String)]
        public Guid OfficialBibliographyId { get; set; }

        /// <summary>
        /// 官方数据库文献
        /// </summary>
        [Column("OfficialFullFile", DbType.String)]
        public string OfficialFullFile { get; set; }

        /// <summary>
        ///Reference的创建时间
        /// </summary>
        [Column("ReferDate", DbType.DateTime)]
        public DateTime ReferDate { get; set; }
        /// <summary>
        ///Reference的开始下载时间
        /// </summary>
        [Column("StartDate", DbType.DateTime)]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Reference的完成时间
        /// </summary>
        [Column("CompleteDate", DbType.DateTime)]
        public DateTime CompleteDate { get; set; }
        /// <summary>
        ///下载过程中今天(周)/昨天(周)/前天(周)等的时间节点
        /// </summary>
        [Column("UserDate", DbType.String)]
        public string UserDate { get; set; }
        /// <summary>
        ///文献下载完成后的状态
        /// </summary>
        [Column("State", DbType.Int32)]
        public DownLoadFullFileState State { get; set; }
        /// <summary>
        ///Reference的工作数目
        /// </summary>
        [Column("JobNumber", DbType.Int32)]
        public int JobNumber { get; set; }

        /// <summary>
        ///下载的官方单位
        /// </summary>
        [Column("Souce", DbType.String)]
        public string Souce { get; set; }

        /// <summary>
        ///本地全文
        /// </summary>
        [Column("LocalFullFile", DbType.String)]
        public string LocalFullFile { get; set; }

        /// <summary>
        ///下载文献所去的官方数据库
        /// </summary>
        [Column("AccessDatabase", DbType.String)]
        public string AccessDatabase { get; set; }
        #endregion Model

    }
}
