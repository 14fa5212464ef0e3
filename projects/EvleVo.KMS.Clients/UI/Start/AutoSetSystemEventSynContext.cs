using System.Threading;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// Gives the main thread its Windows Forms synchronization context before anything touches
    /// SystemEvents, so that SystemEvents raises its events on the UI thread.
    /// </summary>
    public static class AutoSetSystemEventSynContext
    {
        public static void Run()
        {
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            }
        }
    }
}
