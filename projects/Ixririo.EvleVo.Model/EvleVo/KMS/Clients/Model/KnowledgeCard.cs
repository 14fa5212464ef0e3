/*
 * Holds one creation record, such as a notebook, with its folder, name, tags, source, remarks,
 * timestamps, type codes and two status numbers. Each value lives in a private field behind a
 * property whose accessors read or write it without checks, so the coded int fields accept any
 * value. Nothing here sets the dates, which stay DateTime.MinValue until assigned.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 写创临时类
    /// </summary>
    public class KnowledgeCard
    {
        /// <summary>
        /// Guid.Empty until assigned; this class generates no identifier.
        /// </summary>
        private System.Guid cardId;//创作ID

        public System.Guid CardId
        {
            get { return cardId; }
            set { cardId = value; }
        }
        private System.Guid folderId;//文件夹ID

        public System.Guid FolderId
        {
            get { return folderId; }
            set { folderId = value; }
        }
        private string cardName;//名称        
        public string CardName
        {
            get { return cardName; }
            set { cardName = value; }
        }

        private string tags;//标签        
        public string Tags
        {
            get { return tags; }
            set { tags = value; }
        }
        private string sourceAddress;//源文件EG        
        public string SourceAddress
        {
            get { return sourceAddress; }
            set { sourceAddress = value; }
        }
        
        private string remarks;//备注        
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private System.DateTime createdDate;//创建时间        
        public System.DateTime CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }

        private System.DateTime lastUpdateDate;//最后修改时间        
        public System.DateTime LastUpdateDate
        {
            get { return lastUpdateDate; }
            set { lastUpdateDate = value; }
        }

        private System.DateTime lastAccessDate;//最后打开时间        
        public System.DateTime LastAccessDate
        {
            get { return lastAccessDate; }
            set { lastAccessDate = value; }
        }
        /// <summary>
        /// Only 0 is documented (notebook); any other int is stored as given.
        /// </summary>
        private int cardType;//创作类型 0:笔记本 


        public int CardType
        {
            get { return cardType; }
            set { cardType = value; }
        }
        private string fileType; //文件类型

        public string FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }
        /// <summary>
        /// Reserved value; nothing in this class reads it beyond the accessors.
        /// </summary>
        private int reservedFieldInt; //保留字段int

        public int ReservedFieldInt
        {
            get { return reservedFieldInt; }
            set { reservedFieldInt = value; }
        }
        private string reservedFieldString; //保留字段string

        public string ReservedFieldString
        {
            get { return reservedFieldString; }
            set { reservedFieldString = value; }
        }
        /// <summary>
        /// Stored as int, not bool, so values other than the documented 0 and 1 are kept unchanged.
        /// </summary>
        private int isDeleted; // 是否删除 是否删除 0:未删除 1:删除

        public int IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }
        /// <summary>
        /// The documented values are 0 and 1; the property stores any int it is given.
        /// </summary>
        private int isShared; //是否共享 0:不创建文件 1:创建文件

        public int IsShared
        {
            get { return isShared; }
            set { isShared = value; }
        }
    }
}
