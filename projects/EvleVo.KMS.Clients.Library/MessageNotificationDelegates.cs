/*
 * Declares serializable sender-and-args event delegates for message notifications, process changes
 * and operation canceling, each with its own EventArgs type.
 */
using System;
using EvleVo.KMS.Clients;

namespace EvleVo.KMS.Clients
{
    [Serializable]
    public delegate void MessageNotificationEventHandler(object sender, MessageNotificationEventArgs e);

    [Serializable]
    public delegate void ProcessChangedEventHandler(object sender, ProcessChangedEventArgs e);

    [Serializable]
    public delegate void OperationCancelingEventHandler(object sender, OperationCancelingEventArgs e);
}
