/*
 * Holds one author entry of a bibliography record as a plain data object with no logic of its own.
 * The Table and Column attributes name the Author table and the column behind each property, and
 * XmlRoot sets the XML namespace used when the object is XML-serialized. Every property is an
 * auto-property that other code fills and reads.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;

    using System.Xml.Serialization;
    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 作者
    /// </summary>
    [Table("Author")]
    [Serializable]
    [XmlRoot(Namespace = "http://services.example/Type/Author")]
    public class Author
    {
        #region  ----------属性----------

        /// <summary>
        /// 作者Id
        /// </summary>
        [Column("AuthorId", DbType.Guid, true)]
        public Guid AuthorId
        {
            // AuthorId is the only property here whose Column attribute passes a third argument,
            // true.
            get;
            set;
        }

        ///<summary>
        ///名
        ///</summary>
        [Column("FirstName", DbType.String)]
        public string FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// 姓
        /// </summary>
        [Column("LastName", DbType.String)]
        public string LastName
        {
            get;
            set;
        }

        /// <summary>
        /// 中间名
        /// </summary>
        [Column("MiddleName", DbType.String)]
        public string MiddleName
        {
            get;
            set;
        }

        /// <summary>
        /// 全名
        /// </summary>
        [Column("FullName", DbType.String)]
        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// E-mail
        /// </summary>
        [Column("Email", DbType.String)]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// 组织
        /// </summary>
        [Column("Organization", DbType.String)]
        public string Organization
        {
            get;
            set;
        }

        /// <summary>
        /// 文献Id
        /// </summary>
        [Column("BibliographyId", DbType.Guid)]
        public Guid BibliographyId
        {
            // BibliographyId is the Guid mapped to a column. The Int32 BibliographyIdInt that
            // follows has no Column attribute, so no column is named for it, and it stays 0 unless
            // code sets it.
            get;
            set;
        }

        /// <summary>
        /// 文献Id(整形，用于邮件发送字段文献引用数据转换)
        /// </summary>
        public Int32  BibliographyIdInt { get; set; }

        /// <summary>
        /// 是否作者机构
        /// </summary>
        [Column("IsOrganization", DbType.Boolean)]
        public bool IsOrganization
        {
            get;
            set;
        }

        /// <summary>
        /// 列表中作者的序号
        /// </summary>
        [Column("Order", DbType.Int32)]
        public int Order
        {
            // Nothing here keeps Order unique or contiguous within one author list, so code that
            // sorts by it must handle ties.
            get;
            set;
        }

        /// <summary>
        /// 著作姓的英文拼写
        /// </summary>
        [Column("SpellLastName", DbType.String)]
        public string Spell_LastName
        {
            // The Spell_ properties use underscores while their columns (SpellLastName,
            // SpellFirstName, SpellMiddleName) do not, so property and column names differ for
            // these three.
            get;
            set;
        }

        /// <summary>
        /// 著作名的英文拼写
        /// </summary>
        [Column("SpellFirstName", DbType.String)]
        public string Spell_FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// 著作中间名的英文拼写
        /// </summary>
        [Column("SpellMiddleName", DbType.String)]
        public string Spell_MiddleName
        {
            get;
            set;
        }

        /// <summary>
        /// 是否标记作者的排序规则自定义设置(1表示已经标记，0表示未标记)
        /// </summary>
        [Column("IsSpell", DbType.Boolean)]
        public bool IsSpell
        {
            // IsSpell is a bool mapped as DbType.Boolean; the 1 and 0 in its summary correspond to
            // true and false.
            get;
            set;
        }

        /// <summary>
        /// 英文全名
        /// </summary>
        [Column("FullNameEn", DbType.String)]
        public string FullNameEn
        {
            get;
            set;
        }
        #endregion
    }
}
