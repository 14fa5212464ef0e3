using System;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// The team work area: the node chosen in the group tree becomes the current team work node (the group toolbar acts
    /// on it) and the content area shows its page of the group site; the tree's commands navigate the content area.
    /// </summary>
    public partial class MainForm_New
    {
        private void RegisterTeamwork()
        {
            // The groups kept here are in the tree from the start; the sync adds those that come later.
            EvleVoApplication.Application.HomeGroupTree.LoadAllGroup(GroupTreeState.AllNode);
            EvleVoApplication.Application.CrrentGroupNodeChange += Application_CrrentGroupNodeChange;
            EvleVoApplication.Application.ExecCommand += delegate(ExecCommandEnum command, bool show, object[] objs)
            {
                if (command == ExecCommandEnum.TeamworkNavigating && objs != null && objs.Length > 0)
                    groupContentArea.webBrowser1.Url = new Uri(objs[0].ToString());
            };
        }

        /// <summary>The group site page of a group tree node: a group's page (of one of its folders), the group creation, the messages.</summary>
        private void Application_CrrentGroupNodeChange(object sender, object[] objs)
        {
            TreeNode node = objs != null && objs.Length > 0 ? objs[0] as TreeNode : null;
            EvleVoApplication.Application.TeamWordCurrentNode = node;
            if (node == null || !(sender is GroupShareEnum))
                return;
            string groupUri = EvleVo.KMS.Clients.Configuration.Application.ServiceUris.GroupUri;
            string page;
            if ((GroupShareEnum)sender == GroupShareEnum.CreateGroup)
                page = "CreateGroup1.aspx";
            else if (node.Tag is GroupInfo)
                page = "Groups/GroupIndex.aspx?GroupId=" + ((GroupInfo)node.Tag).GroupIdInt;
            else if (node.Tag is ShareBibFolder)
                page = "Groups/GroupIndex.aspx?GroupId=" + ((ShareBibFolder)node.Tag).GroupIdInt + "&sid=" + ((ShareBibFolder)node.Tag).ShareFolderId;
            else if (node.Tag is ShareCardFolder)
                page = "Groups/GroupIndex.aspx?GroupId=" + ((ShareCardFolder)node.Tag).GroupIDInt + "&sid=" + ((ShareCardFolder)node.Tag).ShareCardFolderID;
            else if (node.Tag is ShareFileFolder)
                page = "Groups/GroupIndex.aspx?GroupId=" + ((ShareFileFolder)node.Tag).GroupIdInt + "&sid=" + ((ShareFileFolder)node.Tag).FolderId;
            else if (node.Name.LastIndexOf('_') > 0 && node.Name.StartsWith("group_"))
                page = "Groups/GroupIndex.aspx?GroupId=" + node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            else
                page = "Groups/GroupSysMsg.aspx";
            groupContentArea.webBrowser1.Url = new Uri(groupUri + page);
        }
    }
}
