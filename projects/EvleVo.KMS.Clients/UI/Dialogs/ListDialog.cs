using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// A dialog listing items, one row each, with the named properties as columns; with check
    /// boxes it tells which items were checked. The list-style dialogs of the main window build on it.
    /// </summary>
    public class ListDialog : Form
    {
        protected readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        protected readonly Panel buttons = new Panel { Dock = DockStyle.Bottom, Size = new Size(640, 40) };
        protected readonly Button btnOK = new Button { Text = "确定" };
        protected readonly Button btnCancel = new Button { Text = "关闭", DialogResult = DialogResult.Cancel };
        private string[] properties = new string[0];

        public ListDialog(string title, bool checkBoxes)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 420);
            MinimizeBox = false;
            list.CheckBoxes = checkBoxes;
            btnOK.SetBounds(470, 7, 75, 26);
            btnCancel.SetBounds(553, 7, 75, 26);
            btnOK.Anchor = btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(list);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            btnOK.Click += delegate { if (Accept()) DialogResult = DialogResult.OK; };
        }

        /// <summary>Carries out the dialog's action; false keeps it open.</summary>
        protected virtual bool Accept()
        {
            return true;
        }

        /// <summary>Sets the columns: pairs of a heading and the property shown under it.</summary>
        protected void SetColumns(params string[] headingsAndProperties)
        {
            list.Columns.Clear();
            List<string> names = new List<string>();
            for (int i = 0; i + 1 < headingsAndProperties.Length; i += 2)
            {
                list.Columns.Add(headingsAndProperties[i], 150);
                names.Add(headingsAndProperties[i + 1]);
            }
            properties = names.ToArray();
        }

        /// <summary>Shows the items, one row each.</summary>
        protected void Fill(IEnumerable items)
        {
            list.BeginUpdate();
            list.Items.Clear();
            if (items != null)
            {
                foreach (object item in items)
                {
                    string[] cells = new string[Math.Max(1, properties.Length)];
                    for (int i = 0; i < properties.Length; i++)
                    {
                        PropertyInfo property = item.GetType().GetProperty(properties[i]);
                        object value = property == null ? null : property.GetValue(item, null);
                        cells[i] = value == null ? string.Empty : value.ToString();
                    }
                    list.Items.Add(new ListViewItem(cells) { Tag = item });
                }
            }
            list.EndUpdate();
        }

        /// <summary>The items checked (with check boxes) or selected.</summary>
        protected List<T> Chosen<T>()
        {
            List<T> chosen = new List<T>();
            foreach (ListViewItem row in list.Items)
                if ((list.CheckBoxes ? row.Checked : row.Selected) && row.Tag is T)
                    chosen.Add((T)row.Tag);
            return chosen;
        }
    }
}
