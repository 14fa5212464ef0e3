/*
 * A DataGridView whose painting runs under a lock object exposed through PaintLock, so other code
 * holding the same lock keeps painting out meanwhile.
 */
using System;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// Resolved the exceptions that while closing(disposed) the form.
    /// </summary>
    public class EvleVoDataGridView : DataGridView
    {
        private Object _PaintLock = null;

        public Object PaintLock
        {
            get { return _PaintLock; }
        }

        public EvleVoDataGridView()
        {
            _PaintLock = new Object();
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // Any exception from the base paint is caught and dropped inside the lock, so the lock
            // is always released.
            lock (PaintLock)
            {
                try
                {
                    base.OnPaint(e);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
