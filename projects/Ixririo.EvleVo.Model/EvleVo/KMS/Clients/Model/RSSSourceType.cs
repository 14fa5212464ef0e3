/*
 * Describes one RSS source type: its name, order, deleted flag, two times, two extension values
 * and a ParentID Guid.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    public class RSSSourceType
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public DateTime LastUpdate { get; set; }
        public DateTime DateCreate { get; set; }

        public bool Deleted { get; set; }
        public int Order { get; set; }
        //备用字段
        public int  ExtInt { get; set; }
        public String  ExtString { get; set; }

        public Guid ParentID { get; set; }
    }
}
