/*
 * Any implementer exposes a read-write Guid, so callers can tell instances apart.
 */
using System;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 知识卡片聚合接口，用于额外对象的唯一性标示
    /// </summary>
    internal interface ILiteratureContent
    {
        Guid Uniqueidentifier { get; set; }
    }
}
