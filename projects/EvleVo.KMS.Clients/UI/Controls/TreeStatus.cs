namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 树节点加载状态
    /// </summary>
    public  enum TreeStatus
    {
        /// <summary>
        /// 加载所有文件夹
        /// </summary>
        OnlyFolders,
        /// <summary>
        /// 所有节点
        /// </summary>
        All,
        /// <summary>
        /// 所有共享文件夹
        /// </summary>
        OnlyShareFolders,
        /// <summary>
        /// Without explicit numbers, the order decides the values, so FolderNode is 3 and inserting
        /// a member earlier renumbers later ones.
        /// </summary>
        FolderNode,

        /// <summary>
        /// 共享节点及文献夹
        /// </summary>
        ShareNode
    }
}
