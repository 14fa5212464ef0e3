/*
 * Callback signature that passes a property name and its new string value.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void ModifyBibliography(string propertyName, string value);
}
