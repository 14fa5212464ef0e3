/*
 * Callback signature that passes a list of bibliographies for an immediate refresh.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void InTimeRefurbish(List<Bibliography> listBib);
}
