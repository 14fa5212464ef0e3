/*
 * Holds one shared bibliography folder: numeric ids for the folder, its group, owning user and
 * parent, a set value, a name, a description, a custom string and dates. Every text member backed
 * by a field is XmlIgnore and goes to XML through a CDATA companion property. Deleted has no
 * XmlIgnore, so it is serialized as plain text.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    [Serializable]
    public class ShareBibFolder
    {
        private int _sharefolderid;
        private string _sharefoldername;
        private int _sharefolderset;
        private string _description;
        private int _groupidint;
        private int _userid;
        private int _parentid;
        private string _customstring;
        private DateTime _datecreated;
        private DateTime _lastupdate;

        /// <summary>
        /// Leaves every field at its default: 0 for the ids, null for the strings and
        /// DateTime.MinValue for the dates.
        /// </summary>
        public ShareBibFolder() { }

        public int ShareFolderId
        {
            get { return _sharefolderid; }
            set { this._sharefolderid = value; }
        }

        [XmlIgnore]
        public string ShareFolderName
        {
            get { return _sharefoldername; }
            set { this._sharefoldername = value; }
        }

        /// <summary>
        /// The XML path for ShareFolderName: the getter wraps the string through an implicit
        /// conversion to CDATA, and the setter keeps only the wrapped Value.
        /// </summary>
        public CDATA ShareFolderNameCDATA
        {
            get { return ShareFolderName; }
            set
            {
                // A null CDATA clears the name rather than reading Value from a null object.
                if (value == null)
                {
                    ShareFolderName = null;
                    return;
                }

                ShareFolderName = value.Value;
            }
        }


        public int ShareFolderSet
        {
            get { return _sharefolderset; }
            set { this._sharefolderset = value; }
        }

        [XmlIgnore]
        public string Description
        {
            get { return _description; }
            set { this._description = value; }
        }

        /// <summary>
        /// Uses the same CDATA pattern as ShareFolderNameCDATA, here for Description.
        /// </summary>
        public CDATA DescriptionCDATA
        {
            get { return Description; }
            set
            {
                if (value == null)
                {
                    Description = null;
                    return;
                }

                Description = value.Value;
            }
        }

        public int GroupIdInt
        {
            get { return _groupidint; }
            set { this._groupidint = value; }
        }

        public int UserId
        {
            get { return _userid; }
            set { this._userid = value; }
        }

        public int ParentId
        {
            get { return _parentid; }
            set { this._parentid = value; }
        }

        [XmlIgnore]
        public string CustomString
        {
            get { return _customstring; }
            set { this._customstring = value; }
        }

        /// <summary>
        /// Uses the same CDATA pattern as ShareFolderNameCDATA, here for CustomString.
        /// </summary>
        public CDATA CustomStringCDATA
        {
            get { return CustomString; }
            set
            {
                if (value == null)
                {
                    CustomString = null;
                    return;
                }

                CustomString = value.Value;
            }
        }


        public DateTime DateCreated
        {
            get { return _datecreated; }
            set { this._datecreated = value; }
        }

        public DateTime LastUpdate
        {
            get { return _lastupdate; }
            set { this._lastupdate = value; }
        }

        /// <summary>
        /// Unlike the other members, this is an auto-property with no explicit backing field.
        /// </summary>
        public string Deleted
        {
            get;
            set;
        }
    }
}
