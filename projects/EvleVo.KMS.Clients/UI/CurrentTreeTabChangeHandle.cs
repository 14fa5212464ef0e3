using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// 当前选中页发生改变时执行代理方法
    /// </summary>
    /// <param name="treeTab"></param>
    public delegate void CurrentTreeTabChangeHandle(TreeTab treeTab, TreeTab newTreeTab);
}
