using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 已读订阅索引管理
    /// </summary>
   public class ReadedSubscribeIndexManage
    {
    }
}
