namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 保存操作类型
    /// </summary>
    public enum SaveOperationEnum
    {
        /// <summary>
        /// 直接保存
        /// </summary>
        SaveNow = 0,

        /// <summary>
        /// 命令保存
        /// </summary>
        SaveOnCommand = 1
    }
}
