/*
 * Extends the base citation database model with its own Guid id, an Order number and an IsSelf
 * flag.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.ProofRead.Model
{
    [Serializable]
    public class CitationDatabase : Ixririo.EvleVo.Model.CitationDatabase
    {
        /// <summary>
        /// 引文数据库Id
        /// </summary>
        public Guid NFCitationDatabaseId { get; set; }

        public int Order { get; set; }

        public bool IsSelf { get; set; }
    }
}
