/*
 * Predicate signature with no parameters, answering a data source check with a bool.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate bool IsDataSource();
}
