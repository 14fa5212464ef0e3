/*
 * Describes one bibliography record as a plain property bag that can be serialized to XML and
 * binary, and most of its properties map to a column of the Bibliography table. Each property
 * stacks one FieldInfo per bibliography type that shows it, so one value can take a different
 * label, section (General or Misc), order and style flag per type. Media, for example, reads as
 * journal name for Journal but as patent type for Patent. Where a type has no FieldInfo, as Issue
 * has none for Patent, that type does not list the field. Control gives each field its editor kind
 * and length.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 题录实体。
    /// </summary>
    [XmlRoot(Namespace = "http://services.bibliography.example/Type/BaseBibliography")]
    [Serializable]
    [Table("Bibliography")]
    public class BaseBibliography
    {
        /// <summary>
        /// 题录序号， 题录的内在唯一性标识。
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("BibliographyId", DbType.Guid, true)]
        [FieldInfo(BibliographyType.General, "题录序号", Layout = Layout.General, Order = 14, Visible = true, IsRequired = true)]
        [Control(false, false, ControlTypeEnum.TextBox, int.MaxValue)]
        public Guid BibliographyId { get; set; }

        /// <summary>
        /// 题录类型
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Type", DbType.String)]
        [FieldInfo(BibliographyType.General, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "题录类型", Layout = Layout.General, StyleUse = true, Order = 0, IsRequired = true)]
        [Control(true, true, ControlTypeEnum.ComboBox, int.MaxValue)]
        public BibliographyType Type { get; set; }
        /// <summary>
        /// 语言
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Language", DbType.String)]
        [FieldInfo(BibliographyType.General, "语言", Layout = Layout.General, StyleUse = false, Order = 52, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "语言", Layout = Layout.General, Order = 52, StyleUse = false, IsRequired = true)]
        [Control(true, true, ControlTypeEnum.ComboBox, 2)]
        public string Language { get; set; }
        /// <summary>
        /// 题名
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Title", DbType.String)]
        [FieldInfo(BibliographyType.General, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "标准名称", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "专利名称", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "文章标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "数据库名称", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "软件名称", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "标题", Layout = Layout.General, Order = 2, StyleUse = true, IsRequired = true)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, 255)]
        public string Title { get; set; }
        /// <summary>
        /// 外文题名
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("ForeignTitle", DbType.String)]
        [FieldInfo(BibliographyType.Patent, "外文名称", Layout = Layout.General, Order = 3, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.General, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "外文标题", Layout = Layout.General, Order = 4, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "外文标题", Layout = Layout.General, Order = 4, StyleUse = true, IsRequired = true)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, 255)]
        public string ForeignTitle { get; set; }

        /// <summary>
        /// 期刊名
        /// </summary>
        /// <remarks>一般为题录源名。期刊为期刊名，报纸为报纸名称，会议为会议论文集名</remarks>
        [Ixririo.EvleVo.Model.Mapping.Column("Media", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 500)]
        [FieldInfo(BibliographyType.General, "媒体", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "期刊名称", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "报纸名称", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "会议/论文集", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "学位授予单位", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "编辑", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "报告编号", Layout = Layout.General, StyleUse = true, Order = 7, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "标准编号", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "专利类型", Layout = Layout.General, StyleUse = true, Order = 10, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "书名", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "收藏单位", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "收藏机构", Layout = Layout.General, StyleUse = true, Order = 14, IsRequired = true)]
        public string Media { get; set; }

        /// <summary>
        /// 期刊编号Id
        /// </summary>
        public Guid JournalId { get; set; }
        /// <summary>
        /// 题录源的ISSN或ISBN,比如期刊等的ISSN，报纸等的ISSN，会议论文集的ISBN号等
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("ISSN", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 20)]
        [FieldInfo(BibliographyType.General, "ISSN/ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "ISSN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "ISSN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "专利号", Layout = Layout.General, StyleUse = true, Order = 4, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "ISSN/ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "ISBN", Layout = Layout.Misc, StyleUse = true, Order = 101, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "软件登记号", Layout = Layout.General, StyleUse = true, Order = 15, IsRequired = true)]
        public string ISSN { get; set; }

        /// <summary>
        /// 年
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Year", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "出版年度", Layout = Layout.General, StyleUse = true, Order = 7, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "出版年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "发布年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "发布年度", Layout = Layout.General, StyleUse = true, Order = 16, IsRequired = true)]
        public int? Year { get; set; }

        /// <summary>
        /// 卷
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Volume", DbType.String)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, 32)]
        [FieldInfo(BibliographyType.General, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "卷", Layout = Layout.Misc, StyleUse = true, Order = 103, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "卷宗编号", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "卷", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        public string Volume { get; set; }

        /// <summary>
        /// 期
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Issue", DbType.String)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, 32)]
        [FieldInfo(BibliographyType.Journal, "期", Layout = Layout.General, StyleUse = true, Order = 20, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "期", Layout = Layout.Misc, StyleUse = true, Order = 105, IsRequired = true)]
        [FieldInfo(BibliographyType.General, "期", Layout = Layout.General, StyleUse = true, Order = 20, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "会议地点", Layout = Layout.General, StyleUse = true, Order = 20, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "审校", Layout = Layout.General, StyleUse = true, Order = 20, IsRequired = true)]
        public string Issue { get; set; }

        /// <summary>
        /// DOI
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("DOI", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 128)]
        [FieldInfo(BibliographyType.General, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "DOI", Layout = Layout.General, StyleUse = true, Order = 24, IsRequired = true)]
        public string DOI { get; set; }

        /// <summary>
        /// 载体类型
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("MediaType", DbType.String)]
        [Control(true, true, ControlTypeEnum.ComboBox, 28)]
        [FieldInfo(BibliographyType.General, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "载体种类", Layout = Layout.General, StyleUse = false, Order = 50, IsRequired = true)]
        public MediaType MediaType { get; set; }
        /// <summary>
        /// 作者。按照作者的顺序排列。
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "制定机构", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "专利人", Layout = Layout.General, StyleUse = true, Order = 1, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "作者", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        public Author[] Authors { get; set; }

        /// <summary>
        /// 责任人
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("DutyPerson", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Reference, "第二责任人", Layout = Layout.Misc, StyleUse = false, Order = 3, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "第二责任人", Layout = Layout.Misc, StyleUse = false, Order = 3, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "编辑", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "编辑", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "导师", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "翻译", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "主持机构", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "刊校者", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.General, "第二责任人", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "建设单位", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "发布单位", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "网站名称", Layout = Layout.General, StyleUse = true, Order = 26, IsRequired = true)]
        public string DutyPerson { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Keywords", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "关键词", Layout = Layout.General, StyleUse = false, Order = 28, IsRequired = true)]
        public string[] Keywords { get; set; }

        /// <summary>
        /// 外文关键词
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("ForeignKeywords", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "外文关键词", Layout = Layout.Misc, StyleUse = false, Order = 107, IsRequired = true)]
        public string[] ForeignKeywords { get; set; }

        /// <summary>
        /// 主题
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Topics", DbType.String)]
        [Control(false, false, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "主题词", Layout = Layout.Misc, StyleUse = false, Order = 25, IsRequired = true)]
        public string[] Topics { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Abstract", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "摘要", Layout = Layout.General, StyleUse = false, Order = 30, IsRequired = true)]
        public string Abstract { get; set; }

        /// <summary>
        /// 外文摘要
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("ForeignAbstract", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "外文摘要", Layout = Layout.Misc, StyleUse = false, Order = 109, IsRequired = true)]
        public string ForeignAbstract { get; set; }

        /// <summary>
        /// 国家地区代码
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Country", DbType.String)]
        [Control(true, true, ControlTypeEnum.ComboBox, 2)]
        [FieldInfo(BibliographyType.Software, "国家和地区", Layout = Layout.General, StyleUse = true, Order = 18, IsRequired = true)]
        [FieldInfo(BibliographyType.General, "国家和地区", Layout = Layout.Misc, StyleUse = true, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "国家和地区", Layout = Layout.Misc, StyleUse = false, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "国家和地区", Layout = Layout.Misc, StyleUse = false, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "国家和地区", Layout = Layout.Misc, StyleUse = true, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "国家和地区", Layout = Layout.Misc, StyleUse = true, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "国家和地区", Layout = Layout.Misc, StyleUse = true, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "国家和地区", Layout = Layout.Misc, StyleUse = true, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "国家和地区", Layout = Layout.General, StyleUse = true, Order = 6, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "国家和地区", Layout = Layout.Misc, StyleUse = false, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "国家和地区", Layout = Layout.General, StyleUse = true, Order = 32, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "国家和地区", Layout = Layout.Misc, StyleUse = false, Order = 111, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "国家和地区", Layout = Layout.Misc, StyleUse = true, Order = 111, IsRequired = true)]
        public string Country { get; set; }


        /// <summary>
        /// 中图分类码
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("CLC", DbType.String)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, 22)]
        [FieldInfo(BibliographyType.General, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "中图分类码", Layout = Layout.Misc, StyleUse = false, Order = 113, IsRequired = true)]
        public string CLC { get; set; }

        /// <summary>
        /// 版本。第几版。
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Version", DbType.Int32)]
        [FieldInfo(BibliographyType.General, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "版本", Layout = Layout.Misc, StyleUse = true, Order = 115, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "版本", Layout = Layout.Misc, StyleUse = true, Order = 7, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "版本", Layout = Layout.General, StyleUse = true, Order = 34, IsRequired = true)]
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        public int? Version { get; set; }

        /// <summary>
        /// 印刷（出版）日期
        /// </summary>
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "出版日期", Layout = Layout.General, StyleUse = true, Order = 42, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "出版日期", Layout = Layout.General, StyleUse = true, Order = 42, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "会议日期", Layout = Layout.General, StyleUse = true, Order = 42, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "出版日期", Layout = Layout.Misc, StyleUse = false, Order = 119, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "出版日期", Layout = Layout.Misc, StyleUse = false, Order = 119, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "出版日期", Layout = Layout.Misc, StyleUse = false, Order = 119, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "出版日期", Layout = Layout.Misc, StyleUse = false, Order = 119, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "出版日期", Layout = Layout.Misc, StyleUse = false, Order = 119, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "申请日期", Layout = Layout.General, StyleUse = true, Order = 5, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "发表日期", Layout = Layout.Misc, StyleUse = false, Order = 119, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "收藏日期", Layout = Layout.General, StyleUse = true, Order = 42, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "出版日期", Layout = Layout.Misc, StyleUse = true, Order = 119, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "出版日期", Layout = Layout.Misc, StyleUse = false, Order = 119, IsRequired = true)]
        public DateTime? PrintDate { get; set; }

        /// <summary>
        /// 印次
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Prints", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "印次", Layout = Layout.General, StyleUse = true, Order = 40, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "印次", Layout = Layout.General, StyleUse = false, Order = 40, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "印次", Layout = Layout.Misc, StyleUse = false, Order = 117, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "印次", Layout = Layout.General, StyleUse = true, Order = 40, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "印次", Layout = Layout.General, StyleUse = false, Order = 40, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "印次", Layout = Layout.General, StyleUse = true, Order = 40, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "印次", Layout = Layout.General, StyleUse = true, Order = 40, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "印次", Layout = Layout.General, StyleUse = true, Order = 40, IsRequired = true)]
        public int? Prints { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("PageCount", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "总页数", Layout = Layout.Misc, StyleUse = false, Order = 125, IsRequired = true)]
        public int? PageCount { get; set; }

        /// <summary>
        /// 页码范围
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("PageScope", DbType.String)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, 50)]
        [FieldInfo(BibliographyType.General, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "页码范围", Layout = Layout.General, StyleUse = true, Order = 22, IsRequired = true)]
        public string PageScope { get; set; }

        /// <summary>
        /// 字数
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Words", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "字数", Layout = Layout.Misc, StyleUse = false, Order = 127, IsRequired = true)]
        public int? Words { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Pictures", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "插图数", Layout = Layout.Misc, StyleUse = false, Order = 129, IsRequired = true)]
        public int? Pictures { get; set; }

        /// <summary>
        /// 表格
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Tables", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "表格数", Layout = Layout.Misc, StyleUse = false, Order = 131, IsRequired = true)]
        public int? Tables { get; set; }

        /// <summary>
        /// 出版地
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Place", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 200)]
        [FieldInfo(BibliographyType.General, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "收藏地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "出版地", Layout = Layout.General, StyleUse = true, Order = 38, IsRequired = true)]
        public string Place { get; set; }

        /// <summary>
        /// 出版者
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Press", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 100)]
        [FieldInfo(BibliographyType.General, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "朝代", Layout = Layout.General, StyleUse = true, Order = 32, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "出版社", Layout = Layout.General, StyleUse = true, Order = 36, IsRequired = true)]
        public string Press { get; set; }

        /// <summary>
        /// 题录整理者
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("UserId", DbType.Guid)]
        [FieldInfo(BibliographyType.General, "编号", Layout = Layout.General, Order = 14, Visible = true, IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// 题录被浏览的次数
        /// </summary>
        [Control(false, false, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 14, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "被浏览的次数", Layout = Layout.Misc, StyleUse = false, Order = 80, IsRequired = true)]
        public int Hits { get; set; }

        /// <summary>
        /// Favorites is a plain int that defaults to 0 and has none of the Column, FieldInfo or
        /// Control attributes that Hits above it carries. So no column, label, section or editor is
        /// declared for it here. XmlSerializer still writes it, since it is a public read-write
        /// property.
        /// </summary>
        public int Favorites { get; set; }

        /// <summary>
        /// 题录创建日期
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("DateCreated", DbType.DateTime)]
        [Control(true, false, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "题录创建日期", Layout = Layout.Misc, StyleUse = false, Order = 135, IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 题录更新时间
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("LastUpdate", DbType.DateTime)]
        [Control(true, false, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.General, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "题录更新日期", Layout = Layout.Misc, StyleUse = false, Order = 137, IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// 题录是否已删除
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("Deleted", DbType.String)]
        [FieldInfo(BibliographyType.General, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, Visible = true, IsRequired = true)]
        [FieldInfo(BibliographyType.Standard, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Patent, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Ancient, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Reference, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Book, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Newspaper, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Conference, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Degree, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Report, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Journal, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Collection, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Archive, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Database, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.Software, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        [FieldInfo(BibliographyType.EBulletin, "是否删除", Layout = Layout.Misc, StyleUse = false, Order = 33, IsRequired = true)]
        public ItemDeleted Deleted { get; set; }
    }
}
