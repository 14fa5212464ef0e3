/*
 * Applies one fixed look to a DataGridView. Columns are not generated from the data source, clicks
 * select whole rows with multi-select allowed, column, row and header sizes are locked, and
 * alternate rows are shaded light gray.
 */
using System.Windows.Forms;
using System.Drawing;
using Ixririo.EvleVo.Tool;

using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients
{
    public class DateGridViewStyleTools
    {
        public static void SetDateGridViewSyle(DataGridView dgvMain)
        {
            dgvMain.AutoGenerateColumns = false;
            dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvMain.AllowUserToResizeColumns = false;
            dgvMain.AllowUserToResizeRows = false;
            dgvMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgvMain.AutoGenerateColumns = false;
            dgvMain.MultiSelect = true;
            dgvMain.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgvMain.AlternatingRowsDefaultCellStyle.BackColor = Color.LightGray;            
        }
    }
}
