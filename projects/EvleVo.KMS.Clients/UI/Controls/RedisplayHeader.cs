/*
 * Callback signature for redisplaying a header, where the flag marks an update.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void RedisplayHeader(bool isUpdate);
}
