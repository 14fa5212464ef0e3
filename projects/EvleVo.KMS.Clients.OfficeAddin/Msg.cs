// Written for the add-in (no file held it): the message box its commands show.
using System.Windows.Forms;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 提示消息
    /// </summary>
    public static class Msg
    {
        public static DialogResult ShowMsg(string message)
        {
            return ShowMsg(message, MessageBoxButtons.OK);
        }

        public static DialogResult ShowMsg(string message, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, "EvleVo", buttons,
                buttons == MessageBoxButtons.OK ? MessageBoxIcon.Information : MessageBoxIcon.Question);
        }
    }
}
