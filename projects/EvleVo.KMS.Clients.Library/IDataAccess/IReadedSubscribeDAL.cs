using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// 已读数据库接口
    /// </summary>
    public interface IReadedSubscribeDAL
    {
        /// <summary>
        /// 通过唯一编码将数据从数据库中查出来
        /// </summary>
        /// <param name="itemId">唯一编码</param>
        /// <returns>订阅源对象</returns>
        ReadedSubscribe SelectItemByItemIdString(string itemId);
    }
}
