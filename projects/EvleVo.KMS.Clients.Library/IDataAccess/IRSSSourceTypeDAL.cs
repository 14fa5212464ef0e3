using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// Types form a tree through parentID; GetAllSouceTypeByParentID reads one level of children.
    /// </summary>
    public interface IRSSSourceTypeDAL
    {
        /// <summary>
        /// 得到所有类别
        /// </summary>
        List<RSSSourceType> GetAllSouceType();
        /// <summary>
        /// 增加一个订阅类型
        /// </summary>
        /// <param name="souceType"></param>
        /// <returns></returns>
        bool CreateSouceType(RSSSourceType souceType);

        /// <summary>
        /// 删除一个订阅类型
        /// </summary>
        /// <param name="souceType"></param>
        /// <returns></returns>
        bool DeleteSouceType(RSSSourceType souceType);

        /// <summary>
        /// 更新一个订阅类型
        /// </summary>
        /// <param name="souceType"></param>
        /// <returns></returns>
        bool UpdateSouceType(RSSSourceType souceType);

        /// <summary>
        /// 获取这个类型下的所有子类型
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        List<RSSSourceType> GetAllSouceTypeByParentID(Guid parentID);

        /// <summary>
        /// 根据类型ID获取到这条类型
        /// </summary>
        RSSSourceType GetSourceTypeByTypeID(Guid typeId);
    }
}
