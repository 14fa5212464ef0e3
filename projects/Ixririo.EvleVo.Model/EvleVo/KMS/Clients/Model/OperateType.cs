/*
 * Operation kinds; DownLoad is the only member, with value 0.
 */
namespace EvleVo.KMS.Clients.Model
{
    public enum OperateType
    {
        DownLoad
    }
}
