/*
 * Describes one resolver entry: its id and name, an assembly name, a class type name and raw
 * assembly bytes, details of a target database, capability flags, spare Hold fields, an icon, and
 * search options.
 */
using System;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.ProofRead.Model
{
    public class Resolvers
    {
        #region property
        public Guid ResolverID { get; set; }

        public string ResolverName { get; set; }

        public string AssemblyName { get; set; }

        public string ClassType { get; set; }

        /// <summary>
        /// Raw bytes that stay null until set; nothing here checks them against AssemblyName or
        /// ClassType.
        /// </summary>
        public byte[] AssemblyData { get; set; }

        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime UpdateTime { get; set; }

        public string DatabaseAddress { get; set; }

        public string DatabaseName { get; set; }

        public string DatabaseRemark { get; set; }

        public bool IsLogin { get; set; }

        /// <summary>
        /// An int, unlike the bool capability flags around it.
        /// </summary>
        public int IsAutoBibLogin { get; set; }

        public bool IsSupportUserApprove { get; set; }

        public bool IsSupportIPApprove { get; set; }

        public bool IsSupportIEPlugins { get; set; }

        public bool IsSupportBibRenew { get; set; }

        public bool IsSupportFullFileDownload { get; set; }

        public int HoldIntData { get; set; }

        public string HoldStringData { get; set; }

        public byte[] Icon { get; set; }

        public bool IsAvailable { get; set; }

        public MoreSearchEnum MoreSearch { get; set; }

        public int SimpleSearch { get; set; }
        #endregion
    }
}
