/*
 * Plain data for one alert group: its Guid, a parent Guid, a name, a sort order, two timestamps
 * and a string delete marker.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    public class AlertGroup
    {
        public Guid GroupId { set; get; }
        public Guid ParentGroupId { set; get; }
        public string GroupName { set; get; }
        public int Order { set; get; }
        public DateTime DateCreate { set; get; }
        public DateTime LastUpdate { set; get; }
        public string IsDelete { set; get; }
    }
}
