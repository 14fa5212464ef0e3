/*
 * Adds to the model-layer citation database record a second identifier, an ordering number and an
 * IsSelf flag, and marks the subclass Serializable.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    [Serializable]
    public class CitationDatabase : Ixririo.EvleVo.Model.CitationDatabase
    {
        /// <summary>
        /// 数据库ID
        /// </summary>
        public Guid NFCitationDatabaseId { get; set; }

        /// <summary>
        /// 引证库的顺序号
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 是否在线导入
        /// </summary>
        public bool IsSelf { get; set; }

    }
}
