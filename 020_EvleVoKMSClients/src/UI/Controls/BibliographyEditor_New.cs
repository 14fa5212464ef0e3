using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The details page of the reference details: one row per text field of the reference; an
    /// edited value is saved to the reference at once.
    /// </summary>
    public class BibliographyEditor_New : UserControl
    {
        private Bibliography bibliographySource;
        private readonly DataGridView grid = new DataGridView();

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
            grid.CellEndEdit += grid_CellEndEdit;
            Controls.Add(grid);
            ReadOnly = true;
        }

        public bool ReadOnly
        {
            get { return grid.ReadOnly; }
            set { grid.ReadOnly = value; if (grid.Columns.Count > 0) grid.Columns[0].ReadOnly = true; }
        }

        /// <summary>The reference shown; null empties the page.</summary>
        public Bibliography BibliographySource
        {
            get { return bibliographySource; }
            set
            {
                bibliographySource = value;
                grid.Rows.Clear();
                if (value == null)
                    return;
                foreach (PropertyInfo property in value.GetType().GetProperties())
                {
                    if (property.PropertyType == typeof(string) && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    {
                        int index = grid.Rows.Add(property.Name, property.GetValue(value, null));
                        grid.Rows[index].Tag = property;
                    }
                }
            }
        }

        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (bibliographySource == null || e.RowIndex < 0)
                return;
            PropertyInfo property = grid.Rows[e.RowIndex].Tag as PropertyInfo;
            object value = grid.Rows[e.RowIndex].Cells[1].Value;
            string text = value == null ? string.Empty : value.ToString();
            if (property == null || text == (string)property.GetValue(bibliographySource, null))
                return;
            property.SetValue(bibliographySource, text, null);
            BuinessSpace.BLLBibliography.UpdateBibliography(bibliographySource);
            EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography> { bibliographySource }, RefreshBibOperation.Update);
        }
    }
}
