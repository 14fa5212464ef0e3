using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The toolbar shown above the knowledge card area.</summary>
    public class UserKnowledgeCard : UserControl
    {
        public UserKnowledgeCard()
        {
            BackColor = Color.FromArgb(227, 236, 248);
        }
    }

    /// <summary>The toolbar shown above the topic alert (literature gain) area.</summary>
    public class AlertToolStrip : UserControl
    {
        public AlertToolStrip()
        {
            BackColor = Color.FromArgb(227, 236, 248);
        }
    }
}
