/*
 * Describes a group's shared folder: ids, type code, parent id, name, description, creator and
 * times, each stored in a private field behind a property. The name and description are stored as
 * strings marked XmlIgnore and exposed again through CDATA-typed properties, so XmlSerializer sees
 * them only through FolderNameCDATA and DepictCDATA, while code uses FolderName and Depict.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    public class ShareFileFolder
    {
        #region private fiels
        private int _folderid;

        private int _groupidint;

        private int _sharefolderset;

        private string _foldername;


        private int _parentid;

        private string _depict;


        private DateTime _datecreate;

        private int _createpeople;

        private DateTime _lastupdate;
        #endregion

        /// <summary>
        /// 群组文件夹ID
        /// </summary>
        public int FolderId
        {
            get { return _folderid; }
            set { _folderid = value; }
        }

        /// <summary>
        /// 群组ID(Int类型)
        /// </summary>
        public int GroupIdInt
        {
            get { return _groupidint; }
            set { _groupidint = value; }
        }

        /// <summary>
        /// 文件夹类型
        /// </summary>
        [XmlIgnore]
        public int ShareFolderSet
        {
            // Marked XmlIgnore, so the folder type is dropped from XML and reads back as 0 after
            // deserialization.
            get { return _sharefolderset; }
            set { _sharefolderset = value; }
        }

        /// <summary>
        /// 群组文件夹名称
        /// </summary>
        [XmlIgnore]
        public string FolderName
        {
            get { return _foldername; }
            set { _foldername = value; }
        }

        /// <summary>
        /// 群组文件夹名称
        /// </summary>
        public CDATA FolderNameCDATA
        {
            // Turns FolderName into CDATA through the conversion from string that this return
            // requires; what a null name becomes depends on that conversion.
            get { return FolderName; }
            // A null CDATA maps to a null name instead of reading Value, which would throw
            // NullReferenceException; otherwise the CDATA's Value string is stored.
            set { if (value == null)FolderName = null; else FolderName = value.Value; }
        }

        /// <summary>
        /// 父ID
        /// </summary>
        public int ParentId
        {
            get { return _parentid; }
            set { _parentid = value; }
        }

        /// <summary>
        /// 群组文件描述
        /// </summary>
        [XmlIgnore]
        public string Depict
        {
            get { return _depict; }
            set { _depict = value; }
        }
        /// <summary>
        /// 群组文件夹描述
        /// </summary>
        public CDATA DepictCDATA
        {
            // Same string-to-CDATA conversion as FolderNameCDATA, applied to the description.
            get { return Depict; }
            // Same null handling as FolderNameCDATA, applied to the description.
            set { if (value == null)Depict = null; else Depict = value.Value; }
        }

        /// <summary>
        /// 群组文件夹创建时间
        /// </summary>
        public DateTime DateCreate
        {
            get { return _datecreate; }
            set { _datecreate = value; }
        }
        /// <summary>
        /// 群组文件夹创建人
        /// </summary>
        public int CreatePeople
        {
            get { return _createpeople; }
            set { _createpeople = value; }
        }

        /// <summary>
        /// 群组文件夹最后更新时间
        /// </summary>
        public DateTime LastUpdate
        {
            get { return _lastupdate; }
            set { _lastupdate = value; }
        }

        /// <summary>
        /// 是否删除
        /// </summary>
        public string Deleted
        {
            // Auto-implemented with no private field, unlike the other members, and typed string
            // rather than bool.
            get;set;
        }
    }
}
