using EvleVo.KMS.Clients.Model;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// 节点选中状态发生改变时执行的代理方法
    /// </summary>
    public delegate void CurrentNodeChangeHandle(object sender, params object[] objs);
}
