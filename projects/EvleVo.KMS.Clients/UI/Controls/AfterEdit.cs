/*
 * Callback signature that receives a single Bibliography after an edit.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void AfterEdit(Bibliography bibliography);
}
