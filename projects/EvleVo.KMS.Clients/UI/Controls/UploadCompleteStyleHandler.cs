namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 上传样式完成的处理方法
    /// </summary>
    public delegate void UploadCompleteStyleHandler();
}
