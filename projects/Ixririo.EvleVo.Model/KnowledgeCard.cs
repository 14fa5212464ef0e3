/*
 * Knowledge card record built from explicit private fields. Each field backs exactly one public
 * property, whose getter returns the field and whose setter stores the value with no checks. The
 * class has no mapping or serialization attributes and no methods, so any reader of a card sees
 * exactly what was last assigned.
 */
using System;
namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// This object represents the properties and methods of a KnowledgeCard.
    /// </summary>
    public class KnowledgeCard
    {
        /// <summary>
        /// Both id fields start explicitly at Guid.Empty, which is also the default for a Guid
        /// field, so a new card has empty ids until they are assigned.
        /// </summary>
        private Guid _cardid = Guid.Empty;
        private Guid _folderid = Guid.Empty;
        /// <summary>
        /// Fields without an initializer start at their type default: null for strings, zero for
        /// ints and DateTime.MinValue for the three dates.
        /// </summary>
        private Guid _userid;
        private string _cardname;
        private string _tags;
        private string _sourceaddress;
        private string _remarks;
        private DateTime _createddate;
        private DateTime _lastupdatedate;
        private DateTime _lastaccessdate;
        /// <summary>
        /// CardType, IsDeleted and IsShared are plain ints; this class gives no meaning to their
        /// values and accepts any integer.
        /// </summary>
        private int _cardtype;
        private string _filetype;
        private int _reservedfieldint;
        private string _reservedfieldstring;
        private int _isdeleted;
        private int _isshared;
        /// <summary>
        /// _FileSize backs FileSize and, unlike the other fields, uses the same casing as its
        /// property.
        /// </summary>
        private int _FileSize;

        /// <summary>
        /// FileSize is an int, so a size can be at most Int32.MaxValue; negative values are
        /// accepted as given.
        /// </summary>
        public int FileSize
        {
            get
            {
                return _FileSize;
            }
            set
            {
                _FileSize = value;
            }

        }

        public Guid CardId
        {
            get
            {
                return _cardid;
            }
            set
            {
                _cardid = value;
            }
        }
        public Guid FolderId
        {
            get
            {
                return _folderid;
            }
            set
            {
                _folderid = value;
            }
        }
        public Guid UserId
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }
        public string CardName
        {
            get
            {
                return _cardname;
            }
            set
            {
                _cardname = value;
            }
        }


        /// <summary>
        /// Tags holds all tags in one string; no splitting or parsing happens here.
        /// </summary>
        public string Tags
        {
            get
            {
                return _tags;
            }
            set
            {
                _tags = value;
            }
        }
        public string SourceAddress
        {
            get
            {
                return _sourceaddress;
            }
            set
            {
                _sourceaddress = value;
            }
        }
        public string Remarks
        {
            get
            {
                return _remarks;
            }
            set
            {
                _remarks = value;
            }
        }
        /// <summary>
        /// The three date properties are independent; nothing here updates LastUpdateDate or
        /// LastAccessDate when other properties change.
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                return _createddate;
            }
            set
            {
                _createddate = value;
            }
        }
        public DateTime LastUpdateDate
        {
            get
            {
                return _lastupdatedate;
            }
            set
            {
                _lastupdatedate = value;
            }
        }
        public DateTime LastAccessDate
        {
            get
            {
                return _lastaccessdate;
            }
            set
            {
                _lastaccessdate = value;
            }
        }
        public int CardType
        {
            get
            {
                return _cardtype;
            }
            set
            {
                _cardtype = value;
            }
        }
        public string FileType
        {
            get
            {
                return _filetype;
            }
            set
            {
                _filetype = value;
            }
        }
        public int ReservedFieldInt
        {
            get
            {
                return _reservedfieldint;
            }
            set
            {
                _reservedfieldint = value;
            }
        }
        public string ReservedFieldString
        {
            get
            {
                return _reservedfieldstring;
            }
            set
            {
                _reservedfieldstring = value;
            }
        }

        /// <summary>
        /// IsDeleted is stored as an int flag rather than a bool, so callers must compare it
        /// against a number.
        /// </summary>
        public int IsDeleted
        {
            get
            {
                return _isdeleted;
            }
            set
            {
                _isdeleted = value;
            }
        }

        public int IsShared
        {
            get
            {
                return _isshared;
            }
            set
            {
                _isshared = value;
            }
        }
    }
}
