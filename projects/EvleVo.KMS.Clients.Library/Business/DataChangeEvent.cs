using System;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its callers (the DALs raise it, GroupCache and the main window
    // listen): tells listeners that rows of type T were added, updated or deleted.
    public static class DataChangeEvent<T>
    {
        private static event Action<T> added;
        private static event Action<T, T> updated;
        private static event Action<T> deleted;

        public static void RegisterAddEvent(Action<T> handler)
        {
            added += handler;
        }

        public static void RegisterDataUpdateEvent(Action<T, T> handler)
        {
            updated += handler;
        }

        public static void RegisterDataDeleteHandleEvent(Action<T> handler)
        {
            deleted += handler;
        }

        public static void OnAdd(T item)
        {
            Action<T> handler = added;
            if (handler != null) handler(item);
        }

        /// <summary>oldItem may be null where the DAL does not read the row before writing it.</summary>
        public static void OnUpdate(T oldItem, T newItem)
        {
            Action<T, T> handler = updated;
            if (handler != null) handler(oldItem, newItem);
        }

        public static void OnDelete(T item)
        {
            Action<T> handler = deleted;
            if (handler != null) handler(item);
        }
    }
}
