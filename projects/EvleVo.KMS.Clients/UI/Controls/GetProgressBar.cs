using EvleVo.KMS.Clients;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 获取主进度条上下文环境
    /// </summary>
    public delegate System.Windows.Forms.ProgressBar GetProgressBar();
}
