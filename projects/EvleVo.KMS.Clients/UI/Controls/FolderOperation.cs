namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 文件夹操作类型
    /// </summary>
    public enum FolderOperation
    {
        /// <summary>
        /// 插入文件夹
        /// </summary>
        Insert = 0,

        /// <summary>
        /// 文件夹重命名
        /// </summary>
        Rename = 1,

        /// <summary>
        /// 同名文件夹处理
        /// </summary>
        RepeterName = 2,

        /// <summary>
        /// 清空文件夹
        /// </summary>
        Empty = 3
    }
}
