/*
 * Callback signature with no parameters and no result, for author binding.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void BindAuthors();
}
