/*
 * Event data carrying a single message string, set in the constructor and read-only to other code.
 */
using System;

namespace EvleVo.KMS.Clients
{
    public class MessageNotificationEventArgs:EventArgs
    {
        public string Message { get; private set; }

        public MessageNotificationEventArgs(string message)
        {
            Message = message;
        }
    }
}
