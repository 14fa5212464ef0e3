namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 下载样式完成的处理方法
    /// </summary>
    public delegate void DownloadCompleteStyleHandler();
}
