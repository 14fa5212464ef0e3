/*
 * Records one reported exception together with the user, the stack trace and message, and several
 * version and domain strings that describe the environment it came from. Every property carries a
 * Column attribute with a Guid, String or DateTime type, but the class itself carries no Table
 * attribute.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class	ExceptionInfo
    {
	    /// <summary>
	    /// ExceptionId is the primary key. UserId below it is a plain Guid column without that
	    /// flag.
	    /// </summary>
	    [Column("ExceptionId", System.Data.DbType.Guid, true)]
        public Guid ExceptionId {get; set;}

        [Column("UserId", System.Data.DbType.Guid)]
        public Guid UserId {get; set;}
		
        [Column("StackTrace", System.Data.DbType.String)]
        public string StackTrace { get; set; }

        [Column("Message", System.Data.DbType.String)]
        public string Message { get; set; }

        [Column("LoadModel", System.Data.DbType.String)]
        public string LoadModel { get; set; }

        [Column("WindowsVersion", System.Data.DbType.String)]
        public string WindowsVersion { get; set; }

        [Column("WordVersion", System.Data.DbType.String)]
        public string WordVersion { get; set; }

        [Column("IEVersion", System.Data.DbType.String)]
        public string IEVersion { get; set; }

        [Column("FrameworkVersion", System.Data.DbType.String)]
        public string FrameworkVersion { get; set; }

        [Column("EvleVoVersion", System.Data.DbType.String)]
        public string EvleVoVersion { get; set; }

        [Column("UserDomainInfo", System.Data.DbType.String)]
        public string UserDomainInfo { get; set; }

        [Column("UserDomainName", System.Data.DbType.String)]
        public string UserDomainName { get; set; }

        [Column("EvleVoRoleDomain", System.Data.DbType.String)]
        public string EvleVoRoleDomain { get; set; }

        [Column("EvleVoVersionDomain", System.Data.DbType.String)]
        public string EvleVoVersionDomain { get; set; }

        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime DateCreated { get; set; }
    }
}
