using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// CreateSouceItem returns an int, while the other writes return a bool success flag.
    /// </summary>
    public interface IRSSSourceItemDAL
    {
        /// <summary>
        /// 新增一条RSS源
        /// </summary>
        /// <param name="souceType">RSS源类型</param>
        /// <returns></returns>
        int CreateSouceItem(RSSSourceItem souceType);

        /// <summary>
        /// 删除一条RSS源
        /// </summary>
        /// <param name="souceType">RSS源类型</param>
        /// <returns></returns>
        bool DeleteSouceItem(RSSSourceItem souceType);
        /// <summary>
        /// 删除一个RSS源下的全部文章
        /// </summary>
        /// <param name="sourceID">RSS源类型</param>
        /// <returns></returns>
        bool DeleteSouceItemBySource(Guid sourceID);
        /// <summary>
        /// 修改一条RSS源
        /// </summary>
        /// <param name="souceType">RSS源类型</param>
        /// <returns></returns>
        bool UpdateSouceItem(RSSSourceItem souceType);
        /// <summary>
        /// 获得一个订阅源下的全部文章
        /// </summary>
        List<RSSSourceItem> GetAllSouceItem(Guid sourceID);

        /// <summary>
        /// 获取全部收藏夹的文章，不分订阅源
        /// </summary>
        /// <param name="Status">是已读还是未读 -1代表全部 0 代表未读 1 代表已读</param>
        /// <returns>全部收藏夹的文章</returns>
        List<RSSSourceItem> getAllCollectItem(int Status);

        /// <summary>
        /// 获取条件条件搜索的文章
        /// </summary>
        /// <param name="objs">条件文章</param>
        /// <returns>全部查询的文章</returns>
        List<RSSSourceItem> getAllItemByString(params object[] objs);
    }
}
