/*
 * Callback signature that passes a bibliography list to use as a data source.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SetDatasource(List<Bibliography> source);
}
