/*
 * Defines event-data classes and one exception for a synchronization process, each carrying a
 * SynchronizeDirection that is fixed when the object is built. ItemSynchronizingEventArgs is the
 * base: the synchronized, conflicted and count-reporting variants pass the direction through its
 * constructor and add their own payload. SynchronizeErrorEventArgs derives from EventArgs directly
 * and exposes a settable Next so a handler can hand back a decision. SynchronizeException is
 * internal and pairs a direction with a message and an inner exception.
 */
using System;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Base event data: Direction can only be set by this constructor, while Message stays writable
    /// by any code holding the instance.
    /// </summary>
    public class ItemSynchronizingEventArgs : EventArgs
    {
         public SynchronizeDirection Direction { get; private set; }

        public string Message { get; set; }

        public ItemSynchronizingEventArgs(SynchronizeDirection direction)
        {
            this.Direction = direction;
        }
    }

    /// <summary>
    /// Adds the affected item as an untyped object, so handlers must cast it to whatever type they
    /// expect.
    /// </summary>
    public class ItemSynchronizedEventArgs : ItemSynchronizingEventArgs
    {
        public object Item { get; set; }

        public ItemSynchronizedEventArgs(SynchronizeDirection direction)
            : base(direction)
        {
        }
    }

    /// <summary>
    /// LocalItem, ServerItem and Operation are fixed at construction; Process is the only member
    /// added here that stays publicly settable, so it is the one a handler can write back.
    /// </summary>
    public class ItemConflictedEventArgs : ItemSynchronizingEventArgs
    {
        public ConflictProcessing Process { get; set; }

        public object LocalItem { get; private set; }

        public object ServerItem { get; private set; }

        public OperationType Operation { get; private set; }

        public ItemConflictedEventArgs(SynchronizeDirection direction, object localItem, object serverItem, OperationType operation)
            : base(direction)
        {
            this.LocalItem = localItem;
            this.ServerItem = serverItem;
            this.Operation = operation;
        }
    }

    /// <summary>
    /// 提供错误事件的数据。
    /// </summary>
    public class SynchronizeErrorEventArgs : EventArgs
    {
        /// <summary>
        /// 获取或设定方向。
        /// </summary>
        public SynchronizeDirection Direction { get; protected set; }

        /// <summary>
        /// 获取错误的异常。
        /// </summary>
        public Exception Exception { get; protected set; }

        /// <summary>
        /// 获取或设定采取的下一步行动。
        /// </summary>
        public SynchronizeErrorNext Next { get; set; }

        /// <summary>
        /// 实例化 SynchronizeErrorEventArgs 类的新实例。
        /// </summary>
        /// <param name="direction"></param>
        public SynchronizeErrorEventArgs(SynchronizeDirection direction)
            : this(direction, null)
        {
        }

        /// <summary>
        /// 实例化 SynchronizeErrorEventArgs 类的新实例。
        /// </summary>
        /// <param name="direction">方向</param>
        /// <param name="exception">异常</param>
        public SynchronizeErrorEventArgs(SynchronizeDirection direction, Exception exception)
        {
            this.Direction = direction;
            this.Exception = exception;
        }
    }

    /// <summary>
    /// SurplusNum is kept as a string rather than a number and, like Type, can still be changed
    /// after construction.
    /// </summary>
    public class SynchronizingNumEventArgs : ItemSynchronizingEventArgs
    {
        public string SurplusNum { get; set; }

        public SynchronizeType Type { get; set; }

        /// <param name="direction"></param>
        /// <param name="surplusNum"></param>
        /// <param name="type"></param>
        public SynchronizingNumEventArgs(SynchronizeDirection direction, string surplusNum, SynchronizeType type)
            : base(direction)
        {
            this.SurplusNum = surplusNum;
            this.Type = type;
        }
    }

    /// <summary>
    /// Internal, so code outside this assembly cannot throw or catch it by type; it keeps the
    /// direction alongside the base message and inner exception.
    /// </summary>
    internal class SynchronizeException : Exception
    {
        public SynchronizeDirection Direction { get; private set; }

        public SynchronizeException(SynchronizeDirection direction, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Direction = direction;
        }
    }
}
