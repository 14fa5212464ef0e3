/*
 * Links a user to a group with a role, keyed by the UserId and GroupId pair, which are the
 * properties flagged IsPrimaryKey. Properties with a Column attribute describe the stored row,
 * while Index, Operation, UserName, RealName, Role and Email carry none and only travel on the
 * object. Each free-text string is hidden from XmlSerializer by XmlIgnore and exposed instead
 * through a CDATA twin whose getter casts the string and whose setter writes the string back, so
 * XML output goes through the CDATA form.
 */
using System;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;
using Ixririo.EvleVo.Model;

namespace Ixririo.EvleVo.Model
{
    [Table(Name = "Relationship-Group^UserRole")]
    public class GroupXUserRole
    {
        [Column(Name = "UserId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 必要字段[添加]
        /// </summary>
        [Column(Name = "UserRole", DbType = System.Data.DbType.String)]
        public UserRole UserRole
        {
            get;
            set;
        }


        /// <summary>
        /// CreatorID is a plain Guid, so when it is not set it reads as Guid.Empty rather than
        /// null.
        /// </summary>
        [Column(Name = "CreatorID", DbType = System.Data.DbType.Guid)]
        public Guid CreatorID
        {
            get;
            set;
        }


        /// <summary>
        /// 小组ID[必需]
        /// </summary>
        [Column(Name = "GroupId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid GroupId
        {
            get;
            set;
        }


        [Column(Name = "CustomString", DbType = System.Data.DbType.String)]
        [XmlIgnore]
        public string CustomString
        {
            get;
            set;
        }

        /// <summary>
        /// The getter relies on CDATA's explicit conversion from string. The setter maps a null
        /// wrapper to a null string and otherwise copies its Value, so CustomString stays the only
        /// stored value.
        /// </summary>
        public CDATA CustomStringCDATA
        {
            get
            {
                return (CDATA)CustomString;
            }
            set
            {
                if (value == null)
                {
                    CustomString = null;
                    return;
                }
                else
                {
                    CustomString = value.Value;
                }
            }
        }

        /// <summary>
        /// Deleted is typed ItemDeleted yet tagged DbType.String, so the mapping describes it as
        /// text.
        /// </summary>
        [Column(Name = "Deleted", DbType = System.Data.DbType.String)]
        public ItemDeleted Deleted
        {
            get;
            set;
        }

        [Column(Name = "Timestamp", DbType = System.Data.DbType.DateTime)]
        public DateTime Timestamp
        {
            get;
            set;
        }
        /// <summary>
        /// Index has neither a Column nor an XmlIgnore attribute, so it is not described as a
        /// column but XmlSerializer still writes it.
        /// </summary>
        public Int32 Index
        {
            get;
            set;
        }
        /// <summary>
        /// A Bitmap property marked XmlIgnore, so the XML serializer skips it.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Bitmap Operation
        {
            get;
            set;
        }
        [XmlIgnore]
        public string UserName
        {
            get;
            set;
        }
        /// <summary>
        /// Same pattern as CustomStringCDATA: a null wrapper clears UserName, and any other wrapper
        /// sets UserName to its Value.
        /// </summary>
        public CDATA UserNameCDATA
        {
            get
            {
                return (CDATA)UserName;
            }
            set
            {
                if (value == null)
                {
                    UserName = null;
                    return;
                }
                else
                {
                    UserName = value.Value;
                }
            }
        }
        [XmlIgnore]
        public string RealName
        {
            get;
            set;
        }

        public CDATA RealNameCDATA
        {
            get
            {
                return (CDATA)RealName;
            }
            set
            {
                if (value == null)
                {
                    RealName = null;
                    return;
                }
                else
                {
                    RealName = value.Value;
                }
            }
        }

        [XmlIgnore]
        public string Role
        {
            get;
            set;
        }
        /// <summary>
        /// Role is a free-text string separate from the UserRole property; nothing here keeps the
        /// two in step.
        /// </summary>
        public CDATA RoleCDATA
        {
            get
            {
                return (CDATA)Role;
            }
            set
            {
                if (value == null)
                {
                    Role = null;
                    return;
                }
                else
                {
                    Role = value.Value;
                }
            }
        }
        /// <summary>
        /// 用于查询候选人时的产生的临时属性，无持久化意义
        /// </summary>
        [XmlIgnore]
        public string Email
        {
            get;
            set;
        }


        public CDATA EmailCDATA
        {
            get
            {
                return (CDATA)Email;
            }
            set
            {
                if (value == null)
                {
                    Email = null;
                    return;
                }
                else
                {
                    Email = value.Value;
                }
            }
        }

    }
}
