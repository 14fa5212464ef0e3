/*
 * Edits a list of URL template patterns as a vertical stack of EditUrlTemplate rows inside
 * `panel`, spaced 30 pixels apart. Rows are added by a row's add button, on load when the panel is
 * empty, or by the UrlTemplates setter, and they are removed by a row's remove button. The panel's
 * add and remove handlers keep the first row's remove button disabled while it is the only row.
 * GetUrlTemplates reads back the rows' non-null templates in panel order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Ixririo.EvleVo.Model;
using UrlTemplatePattern = EvleVo.KMS.Clients.Model.UrlTemplatePattern;

namespace EvleVo.KMS.Clients.Controls
{
    /// <summary>
    /// URL的特征描述
    /// </summary>
    public partial class OnlineDatabaseEditUrlTemplates : UserControl
    {
        public OnlineDatabaseEditUrlTemplates()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Ensures there is at least one editing row by adding a blank one if the panel is still
        /// empty at load.
        /// </summary>
        private void EditMetadata_Load(object sender, EventArgs e)
        {
            if (panel.Controls.Count < 1)
            {
                AddNewEditTemplate();
            }
        }
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null && e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                //全选
                txt.SelectAll();
                // Suppressing the key press keeps Ctrl+A from reaching the box after the selection
                // is made.
                e.SuppressKeyPress = true;
            }
        }
        private void panel_ControlAdded(object sender, ControlEventArgs e)
        {
            // Only the first row's button is toggled: it is enabled with two or more rows and
            // disabled with one, so the last row cannot be removed through its own button.
            if (panel.Controls.Count > 1)
            {
                EditUrlTemplate edit = (EditUrlTemplate)panel.Controls[0];
                edit.RemoveButtonEnabled = true;
            }
            else
            {
                EditUrlTemplate edit = (EditUrlTemplate)panel.Controls[0];
                edit.RemoveButtonEnabled = false;
            }
        }
        private void panel_ControlRemoved(object sender, ControlEventArgs e)
        {
            // The panel can be empty after a removal, so Controls[0] is only touched when Count >
            // 0.
            if (panel.Controls.Count > 1)
            {
                EditUrlTemplate edit = (EditUrlTemplate)panel.Controls[0];
                edit.RemoveButtonEnabled = true;
            }
            else if (panel.Controls.Count > 0)
            {
                EditUrlTemplate edit = (EditUrlTemplate)panel.Controls[0];
                edit.RemoveButtonEnabled = false;
            }
        }
        void edit_AddButtonClick(object sender, EventArgs e)
        {
            AddNewEditTemplate();
        }
        void edit_RemoveButtonClick(object sender, EventArgs e)
        {
            EditUrlTemplate edit = (EditUrlTemplate)sender;
            RemoveEditFieldPattern(edit);
        }
        //增加
        private void AddNewEditTemplate()
        {
            AddNewEditTemplate(null);
        }
        private void AddNewEditTemplate(UrlTemplatePattern template)
        {
            // Height is 3 + rows × 30, counting the row being added. With 2 existing rows the
            // panel becomes 93 and the new row sits at y = 63.
            panel.Height = 33 + panel.Controls.Count * 30;
            EditUrlTemplate edit = new EditUrlTemplate();
            edit.AddButtonClick += new ActionButtonClickEventHandler(edit_AddButtonClick);
            edit.RemoveButtonClick += new ActionButtonClickEventHandler(edit_RemoveButtonClick);
            edit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            edit.Location = new Point(3, 3 + panel.Controls.Count * 30);
            if (panel.Controls.Count > 0)
            {
                // The new row copies the first row's current width so it lines up after the panel
                // has been resized.
                edit.Width = panel.Controls[0].Width;
            }
            if (template != null)
            {
                edit.UrlTemplate = template;
            }
            panel.Controls.Add(edit);
        }
        private void RemoveEditFieldPattern(EditUrlTemplate edit)
        {
            int curIndex = panel.Controls.IndexOf(edit);
            edit.Visible = false;
            //上移动画
            int tick = Environment.TickCount;
            int times = 0;
            // Every row from the removed row's index down moves up 1 pixel per step, and a step is
            // taken only after more than 10 ms has passed. After 30 steps the rows have moved one
            // 30-pixel row pitch. The loop spins on the calling thread, so nothing repaints
            // between steps.
            while (times < 30)
            {
                int sub = Environment.TickCount - tick;
                if (sub > 10)
                {
                    for (int i = curIndex; i < panel.Controls.Count; i++)
                    {
                        panel.Controls[i].Location = new Point(3, panel.Controls[i].Location.Y - 1);
                    }
                    tick = Environment.TickCount;
                    times++;
                }
            }
            //删除
            panel.Controls.Remove(edit);
            panel.Height = 3 + panel.Controls.Count * 30;
        }
        private UrlTemplatePattern[] GetUrlTemplates()
        {
            List<UrlTemplatePattern> myList = new List<UrlTemplatePattern>();
            // Every child is cast to EditUrlTemplate, and rows whose template is null are left
            // out.
            foreach (EditUrlTemplate edit in panel.Controls)
            {
                if (edit.UrlTemplate != null)
                {
                    myList.Add(edit.UrlTemplate);
                }
            }
            return myList.ToArray();
        }
    }
}
