/*
 * User type record whose Column attributes tag each property with a column name and a DbType, with
 * TypeId as the only primary key. Deleted and the other values are stored as given, with no
 * checks.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Table(Name = "UserType")]
    public class UserType
    {
        [Column(Name = "TypeId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid TypeId
        {
            get;
            set;
        }

        [Column(Name = "KindName", DbType = System.Data.DbType.String)]
        public string KindName
        {
            get;
            set;
        }

        [Column(Name = "NameCN", DbType = System.Data.DbType.String)]
        public string NameCN
        {
            get;
            set;
        }

        /// <summary>
        /// NameCN and NameEN are separate strings; either may be null.
        /// </summary>
        [Column(Name = "NameEN", DbType = System.Data.DbType.String)]
        public string NameEN
        {
            get;
            set;
        }

        /// <summary>
        /// RegisterComputer is a plain int with no range check and is zero when unset.
        /// </summary>
        [Column(Name = "RegisterComputer", DbType = System.Data.DbType.Int32)]
        public int RegisterComputer
        {
            get;
            set;
        }

        /// <summary>
        /// Price is a decimal tagged DbType.Decimal, so amounts keep their exact decimal digits.
        /// </summary>
        [Column(Name = "Price", DbType = System.Data.DbType.Decimal)]
        public decimal Price
        {
            get;
            set;
        }

        [Column(Name = "DateCreated", DbType = System.Data.DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }

        [Column(Name = "Description", DbType = System.Data.DbType.String)]
        public string Description
        {
            get;
            set;
        }

        [Column(Name = "Deleted", DbType = System.Data.DbType.Boolean)]
        public bool Deleted
        {
            get;
            set;
        }
    }
}
