/*
 * Data holder whose three text properties are hidden from XML by XmlIgnore and exposed instead
 * through CDATA-typed wrappers that convert to and from the plain string.
 */
using System;
using System.Xml.Serialization;

namespace Ixririo.EvleVo.Model
{
    public class ShareFolder
    {
        public Guid ShareFolderId { get; set; }
        [XmlIgnore]
        public string ShareFolderName { get; set; }

        public CDATA ShareFolderNameCDATA
        {
            // The getter relies on a conversion from string to CDATA; the setter maps a null CDATA
            // to null and otherwise takes its Value.
            get { return ShareFolderName; }
            set { if (value == null)  ShareFolderName = null;  else ShareFolderName = value.Value; }
        }
        public DateTime DateCreated { get; set; }
        public Guid UserId { get; set; }
        public DateTime LastUpdate { get; set; }
        public int Order { get; set; }
        public Guid ParentId { get; set; }
        public Guid GroupId { get; set; }
        public ItemDeleted Deleted { get; set; }
        [XmlIgnore]
        public string CustomString { get; set; }
        public CDATA CustomStringCDATA
        {
            // Same conversion as ShareFolderNameCDATA, applied to CustomString.
            get { return CustomString; }
            set { if (value == null)  CustomString = null;  else CustomString = value.Value; }
        }
        public DateTime Timestamp { get; set; }
        [XmlIgnore]
        public string Description { get; set; }
        public CDATA DescriptionCDATA
        {
            // Same conversion again, applied to Description.
            get { return Description; }
            set { if (value == null)  Description = null;  else Description = value.Value; }
        }
    }
}
