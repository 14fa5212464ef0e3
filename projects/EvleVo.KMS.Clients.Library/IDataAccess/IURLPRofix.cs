using System;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// URLProfixDAL接口
    /// </summary>
    public interface IURLPRofix
    {
        /// <summary>
        /// 通过前缀将数据从数据库中删除
        /// </summary>
        /// <param name="proFix">URL前缀</param>
        void DeleteByProfix(string proFix);

        /// <summary>
        /// 从数据库读取出需要在线订阅的URL
        /// </summary>
        /// <returns>字典集,GUID是URL前缀的ID，DateTime是最近更新时间</returns>
        Dictionary<Guid, DateTime> GetOnlineOrderByResolverID();
    }
}
