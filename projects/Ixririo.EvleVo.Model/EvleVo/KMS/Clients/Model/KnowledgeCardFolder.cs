/*
 * Holds one knowledge-card folder: its id, the id of its parent, its name, creation and update
 * times, two reserved values, and integer flags for shared and deleted state. Every property is a
 * plain wrapper over its backing field, with no checks or side effects.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 知识卡文件夹实体
    /// </summary>
    public class KnowledgeCardFolder 
    {
        private Guid folderId;

        public Guid FolderId
        {
            get { return folderId; }
            set { folderId = value; }
        }
        private Guid parentId;

        public Guid ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        private string folderName;

        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }
        private DateTime createdDate;

        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }
        private DateTime lastUpdateDate;

        public DateTime LastUpdateDate
        {
            get { return lastUpdateDate; }
            set { lastUpdateDate = value; }
        }
        /// <summary>
        /// A reserved value that nothing in this class uses or checks.
        /// </summary>
        private int reservedFieldInt;

        public int ReservedFieldInt
        {
            get { return reservedFieldInt; }
            set { reservedFieldInt = value; }
        }
        private string reservedFieldString;

        public string ReservedFieldString
        {
            get { return reservedFieldString; }
            set { reservedFieldString = value; }
        }

        private int isShared;

        /// <summary>
        /// Stored as an int rather than a bool, and any value is accepted, so the code that reads
        /// it decides what each number means.
        /// </summary>
        public int IsShared
        {
            get { return isShared; }
            set { isShared = value; }
        }
        private int isDeleted;

        public int IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
    }
}
