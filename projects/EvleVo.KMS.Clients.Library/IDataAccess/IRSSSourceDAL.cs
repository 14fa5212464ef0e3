using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// Create, delete and update report success as a bool instead of throwing.
    /// </summary>
    public interface IRSSSourceDAL
    {
        /// <summary>
        /// 得到所有RSS订阅源
        /// </summary>
        List<RSSSource> GetAllSouces();

        /// <summary>
        /// 得到日志数量
        /// </summary>
        int GetAllSoucesCount();

        /// <summary>
        /// 根据Source的typeid得到所有订阅源
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        List<RSSSource> GetSoucesByTypeID(Guid typeID);
        /// <summary>
        /// 根据订阅源的ID得到这条数据
        /// </summary>
        RSSSource GetSourceByID(Guid ID);

        /// <summary>
        /// 增加订阅源
        /// </summary>
        /// <param name="souces"></param>
        /// <returns></returns>
        bool CreateSouces(RSSSource souces);

        /// <summary>
        /// 删除订阅源
        /// </summary>
        /// <param name="souces"></param>
        /// <returns></returns>
        bool DeleteSouces(RSSSource souces);

        /// <summary>
        /// 更新订阅源
        /// </summary>
        /// <param name="souces"></param>
        /// <returns></returns>
        bool UpdateSouces(RSSSource souces);

        /// <summary>
        /// 更新未读数
        /// </summary>
        bool UpdateSoucesByNoRead(RSSSource souces);

        /// <summary>
        /// 增加订阅源的安装
        /// </summary>
        /// <param name="souces"></param>
        /// <returns></returns>
        bool CreateSoucesInstall(RssSourceInstall souces);
    }
}
