using System;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using Note = Ixririo.EvleVo.Model.Note;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>A note opened in a window of its own, showing the note's saved or edited content.</summary>
    public class NoteDetail : Form
    {
        private readonly WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };

        public NoteDetail()
        {
            Width = 800;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(browser);
            Load += delegate { if (!string.IsNullOrEmpty(TempContent)) browser.Navigate(TempContent); };
        }

        /// <summary>The address of the content to show.</summary>
        public string TempContent { get; set; }

        public bool IsCreate { get; set; }

        public bool isEdit { get; set; }

        public Note CurrentNote { get; set; }

        public Bibliography CurrentBib { get; set; }
    }
}
