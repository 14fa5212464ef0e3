/*
 * Marked [Serializable] and tied by the Table attribute to the AutoDownloadFile table, it records
 * one file queued for automatic download: a bibliography Guid and a file Guid, with an operation
 * kind, a priority and a creation time, all plain settable values.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 自动下载记录表
    /// </summary>
    [Serializable]
    [Table("AutoDownloadFile")]
    public class AutoDownloadFile
    {
        public Guid AutoDownLoadFileId
        {
            set;
            get;
        }
        
        public Guid BibliographyId
        {
            set;
            get;
        }
        public Guid FileId
        {
            set;
            get;
        }
        public OperateType OperationType
        {
            set;
            get;
        }
        public PriorityType Priority
        {
            set;
            get;
        }

        public DateTime DateCreated
        {
            set;
            get;
        }
    }
}
