using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Chooses whether a field logic id is taken from the previous or the next position.
    /// </summary>
    public enum GetFieldLogicIdWay
    {
        PreviousWay = 0,
        NextWay = 1,
    }


    /// <summary>
    /// Decides which metadata wins during an automatic update. The values are implicit 0..2, so
    /// their order is meaningful if they are stored.
    /// </summary>
    public enum BibliographyAutoUpdateRule
    {
        /// <summary>
        /// 旧元数据
        /// </summary>
        OldMetadate,
        /// <summary>
        /// 官方元数据
        /// </summary>
        OfficialMetadate,
        /// <summary>
        /// 人工对匹配结果可选择，异常数据重新生成
        /// </summary>
        ArtificialRegeneration
    }
    /// <summary>
    /// 文献自动更新状态
    /// </summary>
    public enum BibliographyAutoUpdateState
    {
        /// <summary>
        /// 文献临时保存
        /// </summary>
        B_TemporaryKeep,
        /// <summary>
        /// 留待处理
        /// </summary>
        B_WaitProcess ,
        /// <summary>
        /// 正在处理
        /// </summary>
        B_Processing ,
        /// <summary>
        /// 未查到
        /// </summary>
        B_NotFound ,
        /// <summary>
        /// 待人工再生成
        /// </summary>
        B_WaitForArtificialRegeneration ,
        /// <summary>
        /// 完成
        /// </summary>
        B_Complete ,
        /// <summary>
        /// 用户名或密码错误
        /// </summary>
        B_UserNameOrPassError ,
        /// <summary>
        /// Ip限制
        /// </summary>
        B_IPError 
    }
    /// <summary>
    /// 文献与文献资料的完整性
    /// </summary>
    [Serializable]
    public enum BibliographyReadyState
    {
        /// <summary>
        /// Values are explicit because instances are serialized. Do not renumber them.
        /// </summary>
        NotYet = 0,
        Partial = 1,
        Complete = 2
    }
    /// <summary>
    /// Values are implicit 0..2, so reordering changes any stored value.
    /// </summary>
    public enum EnumBibligraphyStatus
    {
        /// <summary>
        /// 正常状态
        /// </summary>
        None,
        /// <summary>
        /// 已删除（还原）
        /// </summary>
        RecycleBin,
        /// <summary>
        /// 彻底删除
        /// </summary>
        Deleted
    }
    /// <summary>
    /// Values are implicit from 0, so new states must be appended at the end. DownLoadError and
    /// F_DownloadError are separate members with different values.
    /// </summary>
    public enum DownLoadFullFileState
    {
        /// <summary>
        /// 未提交
        /// </summary>
        F_UnSubmit,
        /// <summary>
        /// 正在查询
        /// </summary>
        F_Searching,
        /// <summary>
        /// 正在下载
        /// </summary>
        F_Downloading,
        /// <summary>
        /// 完成
        /// </summary>
        F_Download,
        /// <summary>
        /// 未找到
        /// </summary>
        F_NotFound,
        /// <summary>
        /// 下载错误
        /// </summary>
        F_DownloadError,
        /// <summary>
        /// 用户名密码错误
        /// </summary>
        F_UserNameOrPassError ,
        /// <summary>
        /// Ip限制
        /// </summary>
        F_IPError,
        /// <summary>
        /// 对应的文献已经被删除
        /// </summary>
        F_BibDelete,
        /// <summary>
        ///  下载错误
        /// </summary>
        DownLoadError
    }

}
