using EvleVoApplication = EvleVo.KMS.Clients.UI.Controls.EvleVoApplication;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using ExService.Common.BLL.BusinessModel;
using ExService.Common.BLL.Factory;
using ExService.Common.BLL.BusinessLogic;
using ExService.Common.BLL.Models.ControlModel;
using ExService.Common.BLL.Manager;
using Ixririo.Common;
using Ixririo.Common.Net;
using Ixririo.TinyControl;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.NFHookBase;
using EvleVo.KMS.Clients.UIViewTable;
using EvleVo.Proofread.Server.Common.Interface;
using EvleVo.Proofread.Server.Common.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.Common.Log;
using EvleVo.KMS.Clients.UIViewTable.Base;
using EvleVo.KMS.Clients.UIViewTable.Object;
using EvleVo.KMS.Clients.UIViewTable.Group;
using Ixririo.EvleVo.Task;
using LitJson;
using BrightIdeasSoftware;
using Ixririo.DaoModel;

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
