using System;
using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: one language's citation templates under the style's reference system
    // (StyleMultiLanguage "template"): a template per reference type, its parts edited in a grid.
    public class StyleReferenceTemplate : StyleLanguageEditor
    {
        private ListBox lstType = new ListBox();
        private DataGridView grid = new DataGridView();
        private NFList<EditorGroups> templates;

        public StyleReferenceTemplate(LanguageSystem lan)
            : base(lan)
        {
            ReferenceList refList = GetReferenceList();
            NFList<NFList<EditorGroups>> bySystem;
            // Missing levels are created and stored in the style. Opening the editor can therefore
            // add an empty template set without setting IsChanged.
            if (!refList.CitationTempleate.TryGetValue(StyleGeneral.Journal.General.RefSystem, out bySystem))
            {
                bySystem = new NFList<NFList<EditorGroups>>();
                refList.CitationTempleate.Add(StyleGeneral.Journal.General.RefSystem, bySystem);
            }
            if (!bySystem.TryGetValue(lan.ISOLanguageName, out templates))
            {
                templates = new NFList<EditorGroups>();
                bySystem.Add(lan.ISOLanguageName, templates);
            }

            lstType.Dock = DockStyle.Left;
            lstType.Width = 120;
            foreach (Proxy<EditorGroups> template in templates)
                lstType.Items.Add(template.Type);
            lstType.SelectedIndexChanged += delegate
            {
                // Items were added in the order of templates, so the selected index maps straight
                // to a template. A cleared selection empties the grid.
                grid.DataSource = lstType.SelectedIndex < 0 ? null : templates[lstType.SelectedIndex].Value;
            };
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.CellValueChanged += delegate { StyleGeneral.IsChanged = true; };
            this.Controls.Add(grid);
            this.Controls.Add(lstType);
            // Setting the index raises SelectedIndexChanged, which shows the first template. With
            // no templates the grid stays empty.
            if (lstType.Items.Count > 0)
                lstType.SelectedIndex = 0;
        }
    }
}
