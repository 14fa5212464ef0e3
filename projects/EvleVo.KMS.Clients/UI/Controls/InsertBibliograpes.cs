/*
 * Callback signature that passes a list of bibliographies to insert.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void InsertBibliograpes(List<Bibliography> listBib);
}
