using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The start page of a subscription tab: tells how to add a subscription from the tree.</summary>
    public class StartControl : UserControl, ILiteratureContent
    {
        public StartControl()
        {
            BackColor = SystemColors.Window;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "在左侧文献获取树中右键单击主题订阅，新建订阅后即可在此查看订阅结果。"
            });
        }

        /// <summary>Identifies the tab the page stands in.</summary>
        public Guid Uniqueidentifier { get; set; }
    }
}
