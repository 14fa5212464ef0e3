/*
 * Serializable link row pairing a card Guid with a tag Guid, tagged with a Table name but with no
 * Column attributes.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table(Name = "Relationship-KnowledgeCard^Tag")]
    public class KnowledgeCardXBBibTag
    {
        public Guid CardId
        {
            get;
            set;
        }
        public Guid BibTagId
        {
            get;
            set;
        }
    }
}
