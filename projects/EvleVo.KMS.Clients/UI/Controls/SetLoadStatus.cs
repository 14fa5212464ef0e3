/*
 * Two progress signatures: one passes a float progress value, the other total, current and
 * remaining counts for a Type.
 */
using System;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SetProcess(float currentProcess);

    public delegate void SetStatues(Type type, int allCount, int currentCount, int leaveCount);
}
