/*
 * A TextBox that edits bibliography cells in a DataGridView. The grid's editing-control members
 * map onto plain properties such as RowIndex and ValueChanged. EndEdit writes the text back into
 * Cell through BLLBibliography.ValidatorAndDisplay, using the reflected Property and
 * BibliographySource. Cell, Property, BibliographySource and ParentControl must all be set before
 * EndEdit or ApplyCellStyleToEditingControl is called.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using EvleVo.KMS.Clients.Model;
using static EvleVo.KMS.Clients.UI.BuinessSpace;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public class SingleTextBoxEditingControl : TextBox, IDataGridViewEditingControl
    {
        public DataGridView ParentControl { get; set; }

        public int RowIndex { get; set; }

        public bool ValueChanged { get; set; }

        /// <summary>
        /// 单元格
        /// </summary>
        public SingleTextBoxCell Cell { get; set; }

        public DataGridViewRow Row { get; set; }

        public Bibliography BibliographySource { get; set; }

        public System.Reflection.PropertyInfo Property { get; set; }

        #region IDataGridViewEditingControl 成员

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Colours follow the row stripe rather than the passed style. For example, RowIndex 3
            // is odd, so it gets the alternating colours. Only the font is taken from the given
            // style.
            this.BackColor = RowIndex % 2 == 0? ParentControl.DefaultCellStyle.BackColor: ParentControl.AlternatingRowsDefaultCellStyle.BackColor;
            this.ForeColor = RowIndex % 2 == 0 ? ParentControl.DefaultCellStyle.ForeColor : ParentControl.AlternatingRowsDefaultCellStyle.ForeColor;
            this.Font = dataGridViewCellStyle.Font;
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return this.ParentControl;
            }
            set { ParentControl = value; }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = (value == null? string.Empty: value.ToString());
            }
        }

        public int EditingControlRowIndex
        {
            get
            {
                return this.RowIndex;
            }
            set
            {
                this.RowIndex = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return this.ValueChanged;
            }
            set
            {
                this.ValueChanged = value;
            }
        }

        //需要的按键（部分）
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Left and Right always stay in the text box so the caret can move within the text.
            // For any other key, the control takes it only when the grid does not want it.
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Does nothing, and selectAll is ignored.
            ;
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        public void TextBoxControl_TextChanged(object sender, EventArgs e)
        {
            //文字改变
            ValueChanged = true;
        }

        public bool EndEdit()
        {
            // Stays false when no validation runs.
            bool check = false;
            if (string.IsNullOrEmpty(this.Text))
            {
                // Clearing the Title restores the source's current title instead of leaving the
                // cell empty.
                if (Property.Name == "Title")
                {
                    Cell.Value = BibliographySource.Title;
                }
                else
                {
                    // Other fields are validated with "" only when the cell currently holds text.
                    // A cell that is already empty is left as it is, and false is returned.
                    if (Cell.Value != null && Cell.Value.ToString() != string.Empty)
                        Cell.Value = BLLBibliography.ValidatorAndDisplay(Property, "", BibliographySource, out check);
                }
            }
            else
                Cell.Value = BLLBibliography.ValidatorAndDisplay(Property, this.Text, BibliographySource, out check);

            // This is the flag set by ValidatorAndDisplay.
            return check;
        }
        #endregion

    }
}
