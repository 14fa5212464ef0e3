/*
 * Callback signature that returns bibliographies, where the flag chooses all items or not.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate List<Bibliography> GridItemDatas(bool isAll);
}
