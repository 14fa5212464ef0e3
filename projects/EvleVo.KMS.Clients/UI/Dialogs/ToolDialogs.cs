using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.UI.Controls;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>Edits a reference the Word add-in asks for (each field is saved as it is edited).</summary>
    public class BibliographyEditDialog : Form
    {
        public BibliographyEditDialog(Bibliography bibliography)
        {
            Text = "编辑题录 - " + bibliography.Title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 520);
            BibliographyEditor_New editor = new BibliographyEditor_New { Dock = DockStyle.Fill };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
            // The button ends at 435 + 75 = 510, which leaves 10 pixels on the right of the
            // 520-wide client area.
            ok.SetBounds(435, 7, 75, 26);
            buttons.Controls.Add(ok);
            // Added before the button panel. Docking runs in reverse z-order, so the panel, added
            // last, takes the bottom first and the Fill editor gets the space above it.
            Controls.Add(editor);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = ok;
            editor.ReadOnly = false;
            editor.BibliographySource = bibliography;
        }
    }
}
