/*
 * Pairs one child server's Guid with one resolver's Guid through two plain read-write properties.
 * Nothing is validated, so any pair can be stored, including duplicates.
 */
using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 子服务器校检引擎关系实体类
    /// </summary>
    public class ChildServerResolver
    {
        Guid childServerID;

        public Guid ChildServerID
        {
            get { return childServerID; }
            set { childServerID = value; }
        }
        Guid resolverID;

        public Guid ResolverID
        {
            get { return resolverID; }
            set { resolverID = value; }
        }
    }
}
