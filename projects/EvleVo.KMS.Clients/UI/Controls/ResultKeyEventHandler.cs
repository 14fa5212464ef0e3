using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 匹配操作处理方法
    /// </summary>
    /// <param name="sernder"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public delegate bool ResultKeyEventHandler(object sernder, KeyEventArgs args);
}
