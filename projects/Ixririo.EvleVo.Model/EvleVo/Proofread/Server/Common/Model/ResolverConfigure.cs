/*
 * Holds one key/value string setting attached to a resolver through its Guid.
 */
using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    public class ResolverConfigure
    {
        public Guid ResolverID { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
