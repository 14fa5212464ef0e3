/*
 * Signature shaped like an event handler, sender plus EventArgs, for reverting everything.
 */
using System;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void RevertAll(object sender, System.EventArgs e);
}
