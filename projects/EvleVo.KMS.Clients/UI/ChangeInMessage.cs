/*
 * Callback signature that reports a changed message count as an integer.
 */
namespace EvleVo.KMS.Clients.UI
{
    public delegate void ChangeInMessage(int mesCount);
}
