/*
 * Plain data holder whose properties each read and write a private backing field with no checks,
 * so any value, including a null string or a Guid.Empty parent, is stored as given. It carries no
 * table, XML or Serializable attributes.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    public class KnowledgeCardFolder
    {

        private Guid _folderid;

        public Guid FolderId
        {
            get { return _folderid; }
            set { _folderid = value; }
        }

        private Guid _parentid;

        public Guid ParentId
        {
            get { return _parentid; }
            set { _parentid = value; }
        }

        private Guid _userid;

        public Guid UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }

        private string _foldername;

        public string FolderName
        {
            get { return _foldername; }
            set { _foldername = value; }
        }

        /// <summary>
        /// The class sets neither date, so CreatedDate and LastUpdateDate stay at DateTime.MinValue
        /// until a caller assigns them.
        /// </summary>
        private DateTime _createddate;

        public DateTime CreatedDate
        {
            get { return _createddate; }
            set { _createddate = value; }
        }

        private DateTime _lastupdatedate;

        public DateTime LastUpdateDate
        {
            get { return _lastupdatedate; }
            set { _lastupdatedate = value; }
        }

        private int _reservedfieldint;

        public int ReservedFieldInt
        {
            get { return _reservedfieldint; }
            set { _reservedfieldint = value; }
        }

        private string _reservedfieldstring;

        public string ReservedFieldString
        {
            get { return _reservedfieldstring; }
            set { _reservedfieldstring = value; }
        }

        /// <summary>
        /// IsDeleted and IsShared are ints rather than bools, and the class does not restrict them
        /// to particular values.
        /// </summary>
        private int _isdeleted;

        public int IsDeleted
        {
            get { return _isdeleted; }
            set { _isdeleted = value; }
        }

        private int _isshared;

        public int IsShared
        {
            get { return _isshared; }
            set { _isshared = value; }
        }
    }
}
