using System;

namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// 系統標籤其他操作數據層接口
    /// </summary>
    public interface ISysemTagDAL
    {
        /// <summary>
        /// 刪除系統標籤的所有連接的用戶標籤
        /// </summary>
        /// <param name="tagID">系統標籤的GUID</param>
        /// <param name="groupID">分組的GUID</param>
        /// <returns></returns>
        void DeleteSystemShip(Guid tagID, Guid groupID);
    }
}
