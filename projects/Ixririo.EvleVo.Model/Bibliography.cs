/*
 * Describes one bibliographic record as a set of public properties. Each property carries up to
 * three kinds of attribute metadata. A Column attribute maps it to a column of the Bibliography
 * table. A Control attribute gives an editing control kind and a numeric limit. FieldInfo entries,
 * one per bibliography type, give the display label, a required flag, a style flag, a sort order
 * and a layout group. Two reflection-driven constructors copy every public property, inherited
 * ones included: one copies from another instance, the other rebuilds from a SerializationInfo. In
 * both, a failure on one property is caught and only that property keeps its default.
 */
using Ixririo.EvleVo.Model.Mapping;
using System;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;
#pragma warning disable 1591

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// The Table, XmlRoot and Serializable attributes apply to the whole class, while column
    /// mapping stays per property. The class derives from BaseBibliography, so both reflection
    /// constructors also reach the base's public properties. That happens because GetProperties
    /// returns inherited members. The layout groups used here fall into bands of Order values:
    /// General from 8 to 62, NF from 100 to 108, Misc from 121 to 133, and Custom from 150 to 168.
    /// </summary>
    [Table("Bibliography")]
    [XmlRoot(Namespace = "http://services.reference-manager.example/Type/Bibliography")]
    [Serializable]
    public class Bibliography : BaseBibliography
    {
        /// <summary>
        /// The FieldInfo entries cover all sixteen bibliography types with the same label, Order
        /// 121 and the Misc layout. Because the property is a plain int, an unset count reads as 0
        /// rather than as unknown. No code in this class keeps this count in step with the
        /// References text two properties below; the two are stored and edited independently.
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Newspaper, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Conference, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Patent, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Degree, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Collection, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Book, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Report, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Ancient, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Archive, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Database, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Software, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Reference, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.General, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.EBulletin, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Standard, "参考文献个数", IsRequired = true, StyleUse = false, Order = 121, Layout = Layout.Misc)]
        [Column("ReferenceCount", DbType.Int32)]
        public int ReferenceCount { get; set; }
        /// <summary>
        /// This is a checkbox that maps to the IsAuthor column. Every type places it at General
        /// Order 8 except Patent, which uses 12. Patent also moves Comments to 13 and Star to 14.
        /// For patents these three fields therefore sit in a tight run of 12, 13, 14, while other
        /// types space them 8, 10, 12. Keep that pattern in mind when you insert a new General
        /// field near these orders.
        /// </summary>
        [Control(true, true, ControlTypeEnum.CheckBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "自有版权文献", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "自有版权文献", IsRequired = true, StyleUse = false, Order = 8, Layout = Layout.General)]
        [Column("IsAuthor", DbType.Boolean)]
        public bool IsAuthor { get; set; }
        /// <summary>
        /// The property is nullable, so a null value can stand apart from a real zero count. The
        /// deserializing constructor treats int? specially: the stored value goes through
        /// int.Parse. A stored string "42" becomes 42. A stored null makes Parse throw, which is
        /// caught, so the property stays null. The field sits last in the Misc band at Order 133.
        /// </summary>
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Newspaper, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Conference, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Degree, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Book, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Report, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Collection, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Ancient, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Archive, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Database, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Software, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Reference, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Patent, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.General, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.EBulletin, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Standard, "被引频次", IsRequired = true, StyleUse = false, Order = 133, Layout = Layout.Misc)]
        [Column("Citations", DbType.Int32)]
        public int? Citations { get; set; }
        /// <summary>
        /// This holds free text in a plain string column, edited in a TextBox with the int.MaxValue
        /// limit. It is null until set, and neither constructor substitutes an empty string. Its
        /// Order of 123 places it right after ReferenceCount, which uses 121, in the Misc group for
        /// all sixteen types.
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Newspaper, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Conference, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Patent, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Degree, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Collection, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Book, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Report, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Ancient, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Archive, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Database, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Software, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Reference, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.Standard, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.General, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [FieldInfo(BibliographyType.EBulletin, "参考文献", IsRequired = true, StyleUse = false, Order = 123, Layout = Layout.Misc)]
        [Column("References", DbType.String)]
        public string References { get; set; }
        /// <summary>
        /// The Control attribute has both leading flags false. Among the properties declared here,
        /// only Shared, AutoUpdate and Source share that pattern. It opens the NF layout band at
        /// Order 100. Being a non-nullable int, it deserializes through SerializationInfo.GetValue
        /// with typeof(int), not through the Parse path that nullable properties take.
        /// </summary>
        [Control(false, false, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Newspaper, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Conference, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Degree, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Book, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Report, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Standard, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Patent, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Collection, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Ancient, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.EBulletin, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Archive, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Reference, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Database, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Software, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.General, "本地引用次数", IsRequired = true, StyleUse = false, Order = 100, Layout = Layout.NF)]
        [Column("LocalReferenceCount", DbType.Int32)]
        public int LocalReferenceCount { get; set; }

        /// <summary>
        /// This property has no Column, Control or FieldInfo attribute, so it has no display label
        /// or column name declared in this class. Both reflection constructors still include it
        /// because they enumerate every public property. During deserialization it is read with
        /// info.GetValue under the key "NFID" and the type Guid. If that key is absent, the
        /// exception is caught and the property keeps its default.
        /// </summary>
        public Guid NFID { get; set; }

        /// <summary>
        /// Like NFID, this property carries no attributes. It is still copied by the copy
        /// constructor, which assigns the Guid value, and it is restored by the serialization
        /// constructor under the key "FileId". An absent or unconvertible entry leaves it at the
        /// Guid default without stopping the remaining properties.
        /// </summary>
        public Guid FileId { get; set; }
        /// <summary>
        /// The Control limit here is 255, lower than the int.MaxValue most text fields use.
        /// StyleUse is true for every type, and the field sits at General Order 54. Unlike most of
        /// its neighbours it declares no Column attribute. The value is a plain string, and nothing
        /// in this class checks that it is a well-formed link.
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, 255)]
        [FieldInfo(BibliographyType.Journal, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "网络链接地址", IsRequired = true, StyleUse = true, Order = 54, Layout = Layout.General)]
        public string Url { get; set; }
        /// <summary>
        /// Sixteen types share Order 44. Database and Software get a shorter label, which drops the
        /// leading network qualifier, while the other fourteen use the same longer label. The three
        /// date fields step through Orders 44, 46 and 48. Being nullable, the value deserializes
        /// through DateTime.Parse(string), so the stored text is read with the current culture's
        /// formatting rules.
        /// </summary>
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "网络发布日期", IsRequired = true, StyleUse = true, Order = 44, Layout = Layout.General)]
        [Column("PublishDate", DbType.DateTime)]
        public DateTime? PublishDate { get; set; }
        /// <summary>
        /// The Control attribute comes after the FieldInfo list here, while most properties place
        /// it first. Attribute order carries no meaning in C#, so this placement changes nothing.
        /// The date sits at General Order 46, between PublishDate at 44 and AccessedDate at 48.
        /// Like those two, it is nullable and deserializes through DateTime.Parse on the stored
        /// string.
        /// </summary>
        [FieldInfo(BibliographyType.Journal, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "网络修改日期", IsRequired = true, StyleUse = true, Order = 46, Layout = Layout.General)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [Column("ModifiedDate", DbType.DateTime)]
        public DateTime? ModifiedDate { get; set; }
        /// <summary>
        /// This date closes the three-date run at General Order 48, with StyleUse true for all
        /// sixteen types. Null means no date has been recorded. During deserialization a stored
        /// value that is not a string DateTime.Parse can read raises inside the reflection call;
        /// the exception is caught and the property is left null.
        /// </summary>
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "网络访问日期", IsRequired = true, StyleUse = true, Order = 48, Layout = Layout.General)]
        [Column("AccessedDate", DbType.DateTime)]
        public DateTime? AccessedDate { get; set; }
        /// <summary>
        /// This is a non-nullable bool in the NF group at Order 102, and its Control has both flags
        /// false. ShareDate is declared further down as a separate non-nullable DateTime. Nothing
        /// in this class sets one when the other changes, so a caller that toggles sharing must
        /// update ShareDate itself if the two are meant to agree.
        /// </summary>
        [Control(false, false, ControlTypeEnum.CheckBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Newspaper, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Conference, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Degree, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Book, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Report, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Standard, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Patent, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Collection, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Ancient, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Archive, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Database, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Software, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Reference, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.General, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.EBulletin, "共享", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [Column("Shared", DbType.Boolean)]
        public bool Shared { get; set; }
        /// <summary>
        /// Comments are free text stored in a String column. Every type except Patent uses General
        /// Order 10, and Patent uses 13, following IsAuthor at 12. The Control attribute is
        /// declared after the FieldInfo list and the Column attribute, and that placement has no
        /// effect on behaviour.
        /// </summary>
        [FieldInfo(BibliographyType.Journal, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "备注", IsRequired = true, StyleUse = false, Order = 13, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "备注", IsRequired = true, StyleUse = false, Order = 10, Layout = Layout.General)]
        [Column("Comments", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, int.MaxValue)]
        public string Comments { get; set; }
        /// <summary>
        /// This is the only ComboBox control in this class, yet the value is a plain int column. No
        /// range is enforced here, so any int, including negatives or values beyond the combo's
        /// entries, can be stored and will round-trip through both constructors. The field uses
        /// General Order 12, except Patent, which uses 14.
        /// </summary>
        [Control(true, true, ControlTypeEnum.ComboBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "价值等级", IsRequired = true, StyleUse = false, Order = 14, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "价值等级", IsRequired = true, StyleUse = false, Order = 12, Layout = Layout.General)]
        [Column("Star", DbType.Int32)]
        public int Star { get; set; }

        /// <summary>
        /// This property has no attributes, so it has no column, label or control in this class.
        /// Because it is int?, the serialization constructor restores it through int.Parse of the
        /// stored value. For example, "3" gives 3. A null or non-string value is caught and leaves
        /// the property null.
        /// </summary>
        public int? SequenceNumber { get; set; }
        /// <summary>
        /// In the NF group this shares Order 102 with Shared. Any code that sorts NF fields by
        /// Order alone sees a tie between the two. Unlike Shared, its Control uses true, true for
        /// the leading flags. The bool maps to the FromNF column. The Column and Control attributes
        /// follow the FieldInfo list.
        /// </summary>
        [FieldInfo(BibliographyType.Journal, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Newspaper, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Conference, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Degree, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Book, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Report, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Standard, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Patent, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Collection, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Ancient, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Archive, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Database, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Software, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Reference, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.General, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.EBulletin, "来源于NF数据库", IsRequired = true, StyleUse = false, Order = 102, Layout = Layout.NF)]
        [Column("FromNF", DbType.Boolean)]
        [Control(true, true, ControlTypeEnum.CheckBox, int.MaxValue)]
        public bool FromNF { get; set; }
        /// <summary>
        /// This sits at NF Order 104, between Shared and FromNF at 102 and AutoDownload at 106. Its
        /// Control has both leading flags false, the same as Shared and LocalReferenceCount. As a
        /// non-nullable bool it reads false until set, and during deserialization it keeps false if
        /// the stored entry cannot be read.
        /// </summary>
        [Control(false, false, ControlTypeEnum.CheckBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Newspaper, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Conference, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Degree, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Book, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Report, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Standard, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Patent, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Collection, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Ancient, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Archive, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Database, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Software, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Reference, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.General, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.EBulletin, "题录自动更新", IsRequired = true, StyleUse = false, Order = 104, Layout = Layout.NF)]
        [Column("AutoUpdate", DbType.Boolean)]
        public bool AutoUpdate { get; set; }
        /// <summary>
        /// This uses NF Order 106. Its Control flags are true, true, unlike its neighbour
        /// AutoUpdate, which has false, false. The value is a plain bool mapped to the AutoDownload
        /// column. Nothing in this class links it to AutoUpdate or to FromNF; each flag is stored
        /// and copied on its own.
        /// </summary>
        [Control(true, true, ControlTypeEnum.CheckBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Newspaper, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Conference, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Degree, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Book, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Report, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Standard, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Patent, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Collection, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Ancient, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Archive, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Database, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Software, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.Reference, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.General, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [FieldInfo(BibliographyType.EBulletin, "全文自动下载", IsRequired = true, StyleUse = false, Order = 106, Layout = Layout.NF)]
        [Column("AutoDownload", DbType.Boolean)]
        public bool AutoDownload { get; set; }
        /// <summary>
        /// This property has no Column attribute. Its FieldInfo entries name Layout before Order,
        /// which is only a different order of named arguments. Only the General entry sets Visible
        /// = true explicitly; the other fifteen leave Visible at the attribute's default. Do not
        /// read this string as the typed SourceType property declared further down, because the two
        /// are separate.
        /// </summary>
        [Control(false, false, ControlTypeEnum.TextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Newspaper, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Conference, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Degree, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Book, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Report, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Standard, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Patent, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Collection, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Ancient, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Archive, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Database, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Software, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.Reference, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        [FieldInfo(BibliographyType.General, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108, Visible = true)]
        [FieldInfo(BibliographyType.EBulletin, "来源类型", IsRequired = true, StyleUse = false, Layout = Layout.NF, Order = 108)]
        public string Source { get; set; }
        /// <summary>
        /// This is the only Control in this class whose flags are false, true. The field has no
        /// Column attribute and sits at General Order 62, the highest General order declared here.
        /// As a non-nullable int it deserializes through info.GetValue with typeof(int), and an
        /// unreadable entry leaves it at 0.
        /// </summary>
        [Control(false, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "完整度", IsRequired = true, StyleUse = false, Order = 62, Layout = Layout.General)]
        public int Integerity { get; set; }
        /// <summary>
        /// The five custom integer slots take Custom Orders 150, 152, 154, 156 and 158, one every
        /// two values, and map to columns Custom1 through Custom5. Each one is int?, so each
        /// deserializes through int.Parse. A slot that was never filled stays null rather than 0.
        /// </summary>
        [Column("Custom1", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义整数1", IsRequired = true, StyleUse = false, Order = 150, Layout = Layout.Custom)]
        public int? Custom1 { get; set; }
        /// <summary>
        /// This is the second custom integer, at Custom Order 152 for all sixteen types. It maps to
        /// column Custom2 and uses a SingleTextBox control. No value range is enforced here, so the
        /// full int range and null are both accepted.
        /// </summary>
        [Column("Custom2", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义整数2", IsRequired = true, StyleUse = false, Order = 152, Layout = Layout.Custom)]
        public int? Custom2 { get; set; }
        /// <summary>
        /// This is the third custom integer, at Custom Order 154. Its Column attribute comes after
        /// the FieldInfo list, which changes nothing. In the serialization constructor a stored
        /// string such as "-7" parses to -7, while a stored null raises inside int.Parse and is
        /// caught, leaving null.
        /// </summary>
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义整数3", IsRequired = true, StyleUse = false, Order = 154, Layout = Layout.Custom)]
        [Column("Custom3", DbType.Int32)]
        public int? Custom3 { get; set; }
        /// <summary>
        /// This is the fourth custom integer, at Custom Order 156 and mapped to column Custom4.
        /// Because it is a nullable int, the copy constructor passes null through unchanged, so an
        /// empty slot in the source stays empty in the copy.
        /// </summary>
        [Column("Custom4", DbType.Int32)]
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义整数4", IsRequired = true, StyleUse = false, Order = 156, Layout = Layout.Custom)]
        public int? Custom4 { get; set; }
        /// <summary>
        /// The fifth custom integer closes the integer slots at Custom Order 158. The string slots
        /// continue the same band from 160 upward. This slot follows the same nullable parsing and
        /// copying rules as Custom1 through Custom4.
        /// </summary>
        [Control(true, true, ControlTypeEnum.SingleTextBox, int.MaxValue)]
        [FieldInfo(BibliographyType.Journal, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义整数5", IsRequired = true, StyleUse = false, Order = 158, Layout = Layout.Custom)]
        [Column("Custom5", DbType.Int32)]
        public int? Custom5 { get; set; }
        /// <summary>
        /// The five custom string slots take Custom Orders 160 to 168 in steps of two. They map to
        /// columns CustomString1 through CustomString5 and use a TextBox with a 255 limit, not
        /// int.MaxValue. Values are plain strings, null until set. Being non-nullable reference
        /// types, they deserialize through info.GetValue with typeof(string).
        /// </summary>
        [FieldInfo(BibliographyType.Journal, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义字符串1", IsRequired = true, StyleUse = false, Order = 160, Layout = Layout.Custom)]
        [Column("CustomString1", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 255)]
        public string CustomString1 { get; set; }
        /// <summary>
        /// In this set of FieldInfo entries, Newspaper and Conference do not name StyleUse and so
        /// take the attribute's default for it. The other fourteen types set StyleUse = false
        /// explicitly. The field sits at Custom Order 162.
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, 255)]
        [FieldInfo(BibliographyType.Journal, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义字符串2", IsRequired = true, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义字符串2", IsRequired = true, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义字符串2", IsRequired = true, StyleUse = false, Order = 162, Layout = Layout.Custom)]
        [Column("CustomString2", DbType.String)]
        public string CustomString2 { get; set; }
        /// <summary>
        /// This is the third custom string, at Custom Order 164 for every type. Its Column and
        /// Control attributes come before the FieldInfo list. The Control limit of 255 is the only
        /// length figure declared here; the string property itself accepts any length.
        /// </summary>
        [Column("CustomString3", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 255)]
        [FieldInfo(BibliographyType.Journal, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义字符串3", IsRequired = true, StyleUse = false, Order = 164, Layout = Layout.Custom)]
        public string CustomString3 { get; set; }
        /// <summary>
        /// This is the fourth custom string, at Custom Order 166. The copy constructor assigns the
        /// source's string reference directly. Strings are immutable, so sharing the same instance
        /// between source and copy cannot let one change the other.
        /// </summary>
        [Column("CustomString4", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 255)]
        [FieldInfo(BibliographyType.Journal, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义字符串4", IsRequired = true, StyleUse = false, Order = 166, Layout = Layout.Custom)]
        public string CustomString4 { get; set; }
        /// <summary>
        /// The fifth custom string is the last Custom field, at Order 168, the highest Order value
        /// declared in this class. It maps to column CustomString5 and follows the same null and
        /// copy rules as the other string slots.
        /// </summary>
        [Column("CustomString5", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 255)]
        [FieldInfo(BibliographyType.Journal, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Newspaper, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Conference, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Degree, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Book, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Report, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Standard, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Patent, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Collection, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Ancient, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Archive, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Database, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Software, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.Reference, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.General, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        [FieldInfo(BibliographyType.EBulletin, "自定义字符串5", IsRequired = true, StyleUse = false, Order = 168, Layout = Layout.Custom)]
        public string CustomString5 { get; set; }
        /// <summary>
        /// This date has a Column attribute but no Control or FieldInfo, so it carries no display
        /// label in this class. It is a non-nullable DateTime, so it always holds a value, which is
        /// default(DateTime) until assigned. Code that needs to tell "never shared" apart must use
        /// Shared, not this field.
        /// </summary>
        [Column("ShareDate", DbType.DateTime)]
        public DateTime ShareDate { get; set; }
        /// <summary>
        /// This Guid maps to the Creator column and has no display metadata. Neither constructor
        /// assigns it specially. It is copied or deserialized like any other public property, so a
        /// copy keeps the source's creator.
        /// </summary>
        [Column("Creator", DbType.Guid)]
        public Guid Creator { get; set; }
        /// <summary>
        /// This non-nullable DateTime maps to the Timestamp column and has no display metadata. The
        /// copy constructor carries the source's timestamp over unchanged. Nothing in this class
        /// refreshes it when other properties change.
        /// </summary>
        [Column("Timestamp", DbType.DateTime)]
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Only ten types get a FieldInfo entry here. Patent, Book, Report, Software, Reference and
        /// Standard have none for this property. The label changes with the type, for example a
        /// journal's, newspaper's or conference's foreign-language name, or a website's name. Most
        /// entries use General Order 15, but EBulletin and Database use 27.
        /// </summary>
        [FieldInfo(BibliographyType.Journal, "期刊外文名称", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "报纸外文名称", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "会议外文名称", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "学位授予单位外文名称", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "书外文名", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "媒体外文", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "网站名称外文", IsRequired = true, StyleUse = true, Order = 27, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "收藏机构外文", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "收藏单位外文", IsRequired = true, StyleUse = true, Order = 15, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "建设单位外文", IsRequired = true, StyleUse = true, Order = 27, Layout = Layout.General)]
        [Column("MediaEn", DbType.String)]
        [Control(true, true, ControlTypeEnum.TextBox, 200)]
        public string MediaEn { get; set; }
        /// <summary>
        /// Only the Conference type gets a FieldInfo entry for this property, at General Order 21.
        /// No other type has metadata for it in this class. It maps to the MediaAddressEn column
        /// with a 200-limit TextBox, the same limit as the other foreign-language name fields.
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, 200)]
        [FieldInfo(BibliographyType.Conference, "外文会议地点", IsRequired = true, StyleUse = true, Order = 21, Layout = Layout.General)]
        [Column("MediaAddressEn", DbType.String)]
        public string MediaAddressEn { get; set; }
        /// <summary>
        /// Ten types have an entry, all at General Order 39. Archive uses a different label, for a
        /// holding location, while the rest share one label for the place of publication. Journal,
        /// Newspaper, Ancient, Database, Software and EBulletin get no entry. The Column attribute
        /// sits in the middle of the FieldInfo list without effect.
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, 200)]
        [FieldInfo(BibliographyType.Conference, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [Column("PublisherAddressEn", DbType.String)]
        [FieldInfo(BibliographyType.Book, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "收藏地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "出版地外文", IsRequired = true, StyleUse = true, Order = 39, Layout = Layout.General)]
        public string PublisherAddressEn { get; set; }
        /// <summary>
        /// Ten types get an entry at General Order 37, except Ancient. For Ancient the label names
        /// a dynasty and the Order is 33. Journal, Newspaper, Archive, Database, Software and
        /// EBulletin have no entry. The Column attribute falls between the FieldInfo entries, which
        /// has no effect.
        /// </summary>
        [Control(true, true, ControlTypeEnum.TextBox, 200)]
        [FieldInfo(BibliographyType.Conference, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [Column("PublisherEn", DbType.String)]
        [FieldInfo(BibliographyType.Book, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "出版社外文", IsRequired = true, StyleUse = true, Order = 37, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "朝代外文", IsRequired = true, StyleUse = true, Order = 33, Layout = Layout.General)]
        public string PublisherEn { get; set; }
        /// <summary>
        /// The property holds an array of strings, while its Column declares DbType.String, a
        /// single string type. The copy constructor assigns the same array reference, so a copy and
        /// its source share one array, and changing an element through either is seen by both.
        /// Archive leaves StyleUse at its default. The field uses General Order 29.
        /// </summary>
        [FieldInfo(BibliographyType.Journal, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [Control(true, true, ControlTypeEnum.TextBox, 200)]
        [FieldInfo(BibliographyType.Newspaper, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "标签", IsRequired = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "标签", IsRequired = true, StyleUse = true, Order = 29, Layout = Layout.General)]
        [Column("Tags", DbType.String)]
        public string[] Tags { get; set; }
        /// <summary>
        /// This is a checkbox, yet its Control limit is 200 instead of the int.MaxValue the other
        /// checkboxes use. The field sits at General Order 58. As with Tags, the Archive entry does
        /// not name StyleUse and takes the attribute's default. The non-nullable bool reads false
        /// until set.
        /// </summary>
        [Control(true, true, ControlTypeEnum.CheckBox, 200)]
        [FieldInfo(BibliographyType.Journal, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Newspaper, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Conference, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Patent, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Degree, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Collection, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Book, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Report, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Standard, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.General, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Ancient, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Archive, "全文已读", IsRequired = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Database, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.EBulletin, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Reference, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [FieldInfo(BibliographyType.Software, "全文已读", IsRequired = true, StyleUse = true, Order = 58, Layout = Layout.General)]
        [Column("IsRead", DbType.Boolean)]
        public bool IsRead { get; set; }
        /// <summary>
        /// This enum maps to an Int32 column and has no display metadata. During deserialization it
        /// goes through info.GetValue with the enum type. A stored value that cannot be converted
        /// to BibSourceType is caught and leaves the enum's default.
        /// </summary>
        [Column("SourceType", DbType.Int32)]
        public BibSourceType SourceType { get; set; }

        /// <summary>
        /// This constructor sets no properties, so every value stays at its type default: null for
        /// strings, arrays and nullable fields, false for flags, and 0 for ints. The implicit
        /// base() call runs BaseBibliography's parameterless constructor first.
        /// </summary>
        public Bibliography()
        {

        }

        /// <summary>
        /// This constructor makes a shallow property-by-property copy. It does not call
        /// base(bibliography); the base's parameterless constructor runs first, and base-declared
        /// public properties are then copied by the same loop. Being protected, it can be reached
        /// from this class or from a derived constructor through base(...).
        /// </summary>
        protected Bibliography(Bibliography bibliography)
        {
            // The loop uses this.GetType(), the runtime type, not the source's type. When a
            // derived instance copies from a plain Bibliography, properties that exist only on the
            // derived type cannot be read from the source. GetValue throws, the catch skips that
            // property, and it keeps its default.
            foreach (var prop in this.GetType().GetProperties())
            {
                {
                    // The try block wraps each property separately, so one failure does not abort
                    // the copy. For example, a property with no setter makes SetValue throw, and
                    // only that property is skipped. If the source argument is null, every
                    // instance read throws, and the new object ends with all defaults.
                    try
                    {
                        var propName = prop.Name;
                        // This read yields the source's own reference for reference-type
                        // properties such as Tags, while value types such as int and DateTime are
                        // boxed copies. The result is a shallow copy: arrays are shared, not
                        // duplicated.
                        var value = prop.GetValue(bibliography, null);
                        // Null is accepted here for reference and nullable properties, so empty
                        // values in the source stay empty in the copy.
                        prop.SetValue(this, value, null);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// This is the constructor signature that ISerializable-based deserialization calls. It
        /// does not call a base serialization constructor. The base's parameterless constructor
        /// runs first, and the loop then fills all public properties, inherited ones included, from
        /// entries keyed by property name.
        /// </summary>
        protected Bibliography(SerializationInfo info, StreamingContext context)
        {
            // This null check runs before the loop and outside any try, so a null info reaches the
            // caller as an ArgumentNullException. Failures inside the loop are caught instead.
            if (info == null)
                throw new ArgumentNullException("info");

            // Properties are visited in whatever order reflection returns them. Each property
            // reads only its own entry, so that order does not change the result.
            foreach (var prop in this.GetType().GetProperties())
            {
                // Each property gets its own try, so an absent key or an unparsable value resets
                // only that property to its default and the loop moves on.
                try
                {
                    // The property name is the lookup key in SerializationInfo. If a property is
                    // renamed, its earlier stored entry is no longer found, and after
                    // deserialization the property keeps its default.
                    var propName = prop.Name;
                    // The value starts as null, so any branch that fails before assigning skips
                    // SetValue through the catch instead of writing a stale value.
                    object obj = null;
                    // This detects Nullable<T> by the generic type's name and single type
                    // argument. That covers the int? and DateTime? properties here, such as
                    // Citations, the custom integers, SequenceNumber and the three dates.
                    if (prop.PropertyType.Name == "Nullable`1" && prop.PropertyType.GetGenericArguments().Length == 1)
                    {
                        // T is the underlying type: int for int?, and DateTime for DateTime?.
                        Type type = prop.PropertyType.GetGenericArguments()[0];
                        // This looks up a public static Parse that takes one string. Both int and
                        // DateTime provide one. For a T without such a method the result is null,
                        // the Invoke on the next step throws, the exception is caught, and the
                        // property stays null.
                        var method = type.GetMethod("Parse", new Type[] { typeof(string) });
                        // The stored entry is read as object and passed straight to Parse, so it
                        // has to be a string Parse accepts. For example, "15" with T as int yields
                        // 15. A null entry, a non-string or malformed text raises, the exception
                        // is caught, and the property remains null.
                        obj = method.Invoke(null, new[] { info.GetValue(propName, typeof(object)) });
                    }
                    else
                    {
                        // Non-nullable properties are read with their declared type.
                        // SerializationInfo converts the stored value when its type differs and
                        // throws when the key is absent or conversion fails. Either failure is
                        // caught, and the property keeps its default.
                        obj = info.GetValue(propName, prop.PropertyType);
                    }
                    // The parsed or converted value is written here. A boxed int assigned to an
                    // int? property becomes a non-null value.
                    prop.SetValue(this, obj, null);
                }
                catch { }
            }
        }
    }
}
