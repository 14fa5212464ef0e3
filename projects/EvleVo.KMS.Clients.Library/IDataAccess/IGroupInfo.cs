namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// 群组数据interface
    /// </summary>
    public interface IGroupInfo
    {
        /// <summary>
        /// 获取组的成员数量
        /// </summary>
        /// <returns></returns>
        int GroupCount();
    }
}
