using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The details page of the reference details: one row per field of the reference's type (its
    /// FieldInfo attributes, in their order), shown and checked by BibliographyBLL (GetDisplay,
    /// ValidatorAndDisplay). On the details page an edited value is saved at once.
    /// </summary>
    public class BibliographyEditor_New : UserControl
    {
        private Bibliography bibliographySource;
        private readonly DataGridView grid = new DataGridView();
        private string oldValue;

        public BibliographyEditor_New()
        {
            grid.Dock = DockStyle.Fill;
            grid.BackgroundColor = SystemColors.Window;
            grid.BorderStyle = BorderStyle.None;
            grid.RowHeadersVisible = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("Field", "字段");
            grid.Columns.Add("Value", "内容");
            grid.Columns[0].ReadOnly = true;
            grid.Columns[0].FillWeight = 30;
            foreach (DataGridViewColumn column in grid.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            grid.CellBeginEdit += delegate(object sender, DataGridViewCellCancelEventArgs e) { oldValue = Convert.ToString(grid.Rows[e.RowIndex].Cells[1].Value); };
            grid.CellEndEdit += grid_CellEndEdit;
            grid.CellClick += grid_CellClick;
            Controls.Add(grid);
            ReadOnly = true;
            AutoSave = true;
        }

        public bool ReadOnly
        {
            get { return grid.ReadOnly; }
            set { grid.ReadOnly = value; if (grid.Columns.Count > 0) grid.Columns[0].ReadOnly = true; }
        }

        /// <summary>Saves each edit at once; the new-reference dialog saves the reference itself.</summary>
        public bool AutoSave { get; set; }

        /// <summary>The reference shown; null empties the page.</summary>
        public Bibliography BibliographySource
        {
            get { return bibliographySource; }
            set
            {
                bibliographySource = value;
                Fill();
            }
        }

        private void Fill()
        {
            grid.Rows.Clear();
            if (bibliographySource == null)
                return;
            foreach (KeyValuePair<string, FieldInfoAttribute> field in BibliographyFieldTools.GetFieldInfoAttributes(bibliographySource.Type).OrderBy(f => f.Value.Layout).ThenBy(f => f.Value.Order))
            {
                PropertyInfo property = BibliographyFieldTools.GetProperty(field.Key);
                ControlAttribute control = (ControlAttribute)Attribute.GetCustomAttribute(property, typeof(ControlAttribute));
                if (control != null && !control.Visiable)
                    continue;
                // A list given one item a line (keywords) stands on one line of the grid.
                string display = BuinessSpace.BLLBibliography.GetDisplay(property, bibliographySource, true).Replace("\r\n", "; ");
                int index = grid.Rows.Add(field.Value.DisplayName, display);
                grid.Rows[index].Tag = property;
                // The attribute's second argument (kept in ReadOnly) tells whether the field is edited.
                grid.Rows[index].Cells[1].ReadOnly = control != null && !control.ReadOnly;
                // A field with a list of values (type, rating, yes/no) is chosen from the list.
                if (BuinessSpace.BLLBibliography.GetDatasource(property).Count > 0)
                    grid.Rows[index].Cells[1].ReadOnly = true;
            }
        }

        /// <summary>A click on a field with a list of values opens the list under the cell.</summary>
        private void grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (ReadOnly || bibliographySource == null || e.RowIndex < 0 || e.ColumnIndex != 1)
                return;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            PropertyInfo property = (PropertyInfo)row.Tag;
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (string item in BuinessSpace.BLLBibliography.GetDatasource(property))
            {
                menu.Items.Add(item, null, delegate { oldValue = Convert.ToString(row.Cells[1].Value); row.Cells[1].Value = item; Apply(row); });
            }
            if (menu.Items.Count > 0)
            {
                Rectangle cell = grid.GetCellDisplayRectangle(1, e.RowIndex, false);
                menu.Show(grid, cell.Left, cell.Bottom);
            }
        }

        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (bibliographySource != null && e.RowIndex >= 0)
                Apply(grid.Rows[e.RowIndex]);
        }

        /// <summary>Checks the value of the row's field and puts it into the reference.</summary>
        private void Apply(DataGridViewRow row)
        {
            PropertyInfo property = row.Tag as PropertyInfo;
            string text = Convert.ToString(row.Cells[1].Value);
            if (property == null || text == oldValue)
                return;
            BibliographyType type = bibliographySource.Type;
            bool changed;
            try
            {
                row.Cells[1].Value = BuinessSpace.BLLBibliography.ValidatorAndDisplay(property, text, bibliographySource, out changed);
            }
            catch (Exception ex)
            {
                // A value the field refuses (a link that is no URL, a tag with punctuation).
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                row.Cells[1].Value = oldValue;
                return;
            }
            if (changed && AutoSave)
                Save(bibliographySource, property.Name);
            // Another type has other fields.
            if (bibliographySource.Type != type)
                BeginInvoke((MethodInvoker)Fill);
        }

        /// <summary>Saves the reference after a change of the field; authors, keywords and tags are kept in their own tables.</summary>
        public static void Save(Bibliography bibliography, string field)
        {
            BuinessSpace.BLLBibliography.UpdateBibliography(bibliography);
            if (field == "Authors")
                BuinessSpace.BLLBibliography.UpdateBibliographyAndAuthor(bibliography);
            else if (field == "Keywords")
                BuinessSpace.BLLBibliography.UpdateBibliographyAndKeyword(bibliography);
            else if (field == "ForeignKeywords")
                BuinessSpace.BLLBibliography.UpdateBibliographyAndForeignKeyword(bibliography);
            else if (field == "Tags")
            {
                BuinessSpace.BLLBibTag.DeleteTagXBibBibliography(bibliography);
                foreach (string tag in bibliography.Tags ?? new string[0])
                    BuinessSpace.BLLBibTag.CreateTag(tag, bibliography);
            }
            EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography> { bibliography }, RefreshBibOperation.Update);
        }
    }
}
