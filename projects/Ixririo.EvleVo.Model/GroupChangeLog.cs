/*
 * Describes one change entry for an object within a group, as a bare property bag whose Column
 * attributes give each property a column name, a DbType and a key flag. GroupId, ObjectId and
 * ObjectType are the three properties flagged as key, so that combination identifies an entry,
 * with ChangeType, Version, KeepData and CreateDateTime as its payload.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    public class GroupChangeLog
    {
        [Column(Name = "GroupID", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid GroupId
        {
            get;
            set;
        }
        [Column(Name = "ObjectID", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid ObjectId
        {
            get;
            set;
        }
        /// <summary>
        /// ObjectType is tagged Int16 while ChangeType is tagged Int32, so the two are described
        /// with different widths.
        /// </summary>
        [Column(Name = "ObjectType", DbType = System.Data.DbType.Int16, IsPrimaryKey = true)]
        public ObjectType ObjectType
        {
            get;
            set;
        }

        [Column(Name = "ChangeType", DbType = System.Data.DbType.Int32, IsPrimaryKey = false)]
        public ChangeType ChangeType
        {
            get;
            set;
        }

        /// <summary>
        /// Version is a 64-bit value; nothing here sets or increments it.
        /// </summary>
        [Column(Name = "Version", DbType = System.Data.DbType.Int64, IsPrimaryKey = false)]
        public Int64 Version
        {
            get;
            set;
        }

        [Column(Name = "KeepData", DbType = System.Data.DbType.String, IsPrimaryKey = false)]
        public String KeepData
        {
            get;
            set;
        }

        [Column(Name = "CreateDateTime", DbType = System.Data.DbType.DateTime, IsPrimaryKey = false)]
        public DateTime CreateDateTime
        {
            get;
            set;
        }
    }
}
