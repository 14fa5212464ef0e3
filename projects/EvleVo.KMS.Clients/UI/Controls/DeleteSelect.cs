/*
 * Signature shaped like an event handler, sender plus EventArgs, for deleting the selection.
 */
using System;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void DeleteSelect(object sender, System.EventArgs e);
}
