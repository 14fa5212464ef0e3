/*
 * Shows a fixed-size dialog listing the bibliographies of one field and reports the one the user
 * picks. BindDataToThis binds the list and stores a callback. A double-click or Enter then calls
 * Index, which passes the selected entry's BibliographyId to that callback and closes the dialog
 * with OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using System;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class CurrentFields : Form
    {
        public CurrentFields()
        {
            InitializeComponent();
        }        

        internal void BindDataToThis(FieldData fieldData ,IndexToRefList clickIndexHandler)
        {
            this.ListReferences.DataSource = fieldData.Bibliographys;
            ClickIndexHandler = clickIndexHandler;
        }
        /// <summary>
        /// Defaults to a no-op so Index can run before BindDataToThis supplies a real callback.
        /// </summary>
        private IndexToRefList ClickIndexHandler = new IndexToRefList((Guid b) => { return; });

        private void listBox_Fields_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void frm_CurrentFields_Load(object sender, EventArgs e)
        {
            IntPtr frmHwnd = Win32APIs.FindWindow("CurrentFields", "定位");
            if (frmHwnd != IntPtr.Zero)
            {
                Win32APIs.BringWindowToTop(frmHwnd);
            }
        }

        private void listBox_Fields_DoubleClick(object sender, EventArgs e)
        {
            Index();
        }

        private void listBox_Fields_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyData ==  Keys.Return)
            {
                Index();
            }
        }
        private void Index() {
            try
            {
                // If the data source is not a List<Bibliography>, the cast yields null and nothing
                // happens. With no selection, SelectedIndex is -1 and the indexer throws, so the
                // catch shows the message box and the dialog stays open.
                List<Bibliography> bs = ListReferences.DataSource as List<Bibliography>;
                if (bs != null)
                {
                    ClickIndexHandler.Invoke(bs[ListReferences.SelectedIndex].BibliographyId);
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("定位引文时程序发生意外错误,详细信息。 \r\n {0}", ex.Message), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
