// Stand-in for ObjectListView (BrightIdeasSoftware): a virtual WinForms ListView whose rows come from model objects.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>The text shown for a model's property.</summary>
    public delegate string DisplayFilter(string propertyName, object target);

    public delegate string CellToolTipGetterDelegate(OLVColumn column, object modelObject);

    public delegate object RowGetterDelegate(int rowIndex);

    /// <summary>Returns an image key (string) or index (int) of the list's image list.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        /// <summary>The model property shown in this column.</summary>
        public string AspectName { get; set; }

        public string AspectToStringFormat { get; set; }

        public ImageGetterDelegate ImageGetter { get; set; }

        /// <summary>The column takes the width the other columns leave free, but no less than MinimumWidth.</summary>
        public bool FillsFreeSpace { get; set; }

        public int MinimumWidth { get; set; }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }

    /// <summary>
    /// Each row is built when the list asks for it: the model from RowGetter, one cell per
    /// OLVColumn (FilterOnDisplay's text, else the AspectName property formatted with
    /// AspectToStringFormat), the first column's image from its ImageGetter and the first
    /// non-empty CellToolTipGetter text as the row's tool tip. Images are not drawn in sub-items.
    /// </summary>
    public class VirtualObjectListView : ListView, ISupportInitialize
    {
        public VirtualObjectListView()
        {
            VirtualMode = true;
        }

        public RowGetterDelegate RowGetter { get; set; }

        public DisplayFilter FilterOnDisplay { get; set; }

        public CellToolTipGetterDelegate CellToolTipGetter { get; set; }

        public bool UseAlternatingBackColors { get; set; }

        public Color AlternateRowBackColor { get; set; } = Color.Empty;

        public bool ShowImagesOnSubItems { get; set; }

        private string CellText(OLVColumn column, object row)
        {
            if (FilterOnDisplay != null)
            {
                return FilterOnDisplay(column.AspectName, row);
            }
            object value = row == null || string.IsNullOrEmpty(column.AspectName) ? null : row.GetType().GetProperty(column.AspectName)?.GetValue(row, null);
            if (value == null)
            {
                return string.Empty;
            }
            return string.IsNullOrEmpty(column.AspectToStringFormat) ? value.ToString() : string.Format(column.AspectToStringFormat, value);
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            object row = RowGetter == null ? null : RowGetter(e.ItemIndex);
            OLVListItem item = new OLVListItem(row);
            // Mono asks for rows as soon as VirtualListSize is set, before the list sets its RowGetter: a blank row then.
            if (RowGetter == null)
            {
                e.Item = item;
                return;
            }
            OLVColumn[] columns = Columns.OfType<OLVColumn>().ToArray();
            for (int i = 0; i < columns.Length; i++)
            {
                string text = CellText(columns[i], row);
                if (i == 0)
                {
                    item.Text = text;
                    object image = columns[i].ImageGetter == null ? null : columns[i].ImageGetter(row);
                    if (image is string)
                    {
                        item.ImageKey = (string)image;
                    }
                    else if (image is int)
                    {
                        item.ImageIndex = (int)image;
                    }
                }
                else
                {
                    item.SubItems.Add(text);
                }
                if (CellToolTipGetter != null && string.IsNullOrEmpty(item.ToolTipText))
                {
                    item.ToolTipText = CellToolTipGetter(columns[i], row);
                }
            }
            if (UseAlternatingBackColors && e.ItemIndex % 2 == 1)
            {
                item.BackColor = AlternateRowBackColor;
            }
            e.Item = item;
            base.OnRetrieveVirtualItem(e);
        }

        private void FillFreeSpace()
        {
            OLVColumn filler = Columns.OfType<OLVColumn>().LastOrDefault(c => c.FillsFreeSpace);
            if (filler != null)
            {
                int others = Columns.Cast<ColumnHeader>().Where(c => c != filler).Sum(c => c.Width);
                filler.Width = Math.Max(filler.MinimumWidth, ClientSize.Width - others);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FillFreeSpace();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            FillFreeSpace();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            FillFreeSpace();
        }
    }
}
