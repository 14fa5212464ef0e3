using System;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 上传样式遇到异常的处理方法
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public delegate System.Windows.Forms.DialogResult UploadExceptionHanlder(Exception e);
}
