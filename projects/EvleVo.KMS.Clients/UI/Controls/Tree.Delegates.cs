using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.Proofread.Server.Common.Interface;
using EvleVo.Proofread.Server.Common.Model;
using EvleVo.KMS.Clients.Resources;
using BrightIdeasSoftware;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 树控件
    /// </summary>
    public partial class Tree : UserControl
    {
        /// <summary>
        /// 参考文献文件绑定
        /// </summary>
        public delegate void BindBibliographyFolderDel();
    }
}
