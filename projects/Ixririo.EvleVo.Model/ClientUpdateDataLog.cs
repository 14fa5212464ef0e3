/*
 * Holds one client update log entry (a named log with its content, the user it belongs to and its
 * creation date), mapped to the ClientUpdateDataLog table.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using Ixririo.EvleVo.Model.Mapping;

    [Serializable]
    [Table("ClientUpdateDataLog")]
    public class ClientUpdateDataLog
    {
        /// <summary>
        /// Every property in this class passes true as the third Column argument, not just the Guid
        /// id.
        /// </summary>
        [Column("ClientUpdateDataLogId", DbType.Guid, true)]
        public Guid ClientUpdateDataLogId
        {
            get;
            set;
        }
        [Column("LogName", DbType.String, true)]
        public string LogName
        {
            get;
            set;
        }
        [Column("UserId", DbType.Guid, true)]
        public Guid UserId
        {
            get;
            set;
        }
        [Column("DateCreated", DbType.DateTime, true)]
        public DateTime DateCreated
        {
            get;
            set;
        }
        [Column("LogContent", DbType.String, true)]
        public string LogContent
        {
            get;
            set;
        }
    }
}
