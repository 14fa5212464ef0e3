using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// Asked before the last RSS screening keyword is removed (RepeatRssSetting): Yes removes it, OK removes it and
    /// updates all RSS (RSSSource.UpdateAllRSS), Cancel keeps it.
    /// </summary>
    public class RssSetMesBox : Form
    {
        public RssSetMesBox()
        {
            Text = "提示";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 110);
            Label label = new Label { Text = "这是最后一个筛选关键词，删除后筛选订阅将不再按关键词筛选。", AutoSize = true, Location = new Point(15, 20) };
            Button remove = new Button { Text = "删除", DialogResult = DialogResult.Yes };
            remove.SetBounds(80, 65, 75, 26);
            Button removeUpdate = new Button { Text = "删除并更新RSS", DialogResult = DialogResult.OK };
            removeUpdate.SetBounds(165, 65, 110, 26);
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(285, 65, 75, 26);
            Controls.AddRange(new Control[] { label, remove, removeUpdate, cancel });
            AcceptButton = remove;
            CancelButton = cancel;
        }
    }
}
