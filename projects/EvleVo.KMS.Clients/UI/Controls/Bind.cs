/*
 * Callback signature that passes two Type values with total, current and remaining counts.
 */
using System;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void Bind(Type type1, Type type2, int allCount, int current, int leaveCount);
}
