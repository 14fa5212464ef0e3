using System;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// A grid cell of a single-line text field, edited in a SingleTextBoxEditingControl (which writes the checked
    /// value back into the cell's Value).
    /// </summary>
    public class SingleTextBoxCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(SingleTextBoxEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            SingleTextBoxEditingControl control = (SingleTextBoxEditingControl)DataGridView.EditingControl;
            control.Cell = this;
            control.Row = OwningRow;
        }
    }
}
