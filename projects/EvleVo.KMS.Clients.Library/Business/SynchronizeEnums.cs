namespace EvleVo.KMS.Clients.Business
{
    // Written for the build: the direction, state and choices of a synchronization run, and the
    // handlers of Synchronization's and UpLoadFile's events (members as their callers use them).

    public enum SynchronizeDirection
    {
        Upload,
        Download
    }

    public enum SynchronizeType
    {
        UserData
    }

    public enum SynchronizeStatus
    {
        Unstarted,
        Running,
        StopRequested,
        Stopped,
        Error
    }

    /// <summary>
    /// What a conflict handler chose; None keeps the local item.
    /// </summary>
    public enum ConflictProcessing
    {
        None,
        DownloadData
    }

    /// <summary>
    /// What to do after a synchronization error; Ignore (the default) goes on with the next item.
    /// </summary>
    public enum SynchronizeErrorNext
    {
        Ignore,
        Retry,
        Skip,
        Abort,
        Cancel
    }

    public delegate void ItemSynchronizingEventHandler(ItemSynchronizingEventArgs e);

    public delegate void ItemSynchronizedEventHandler(ItemSynchronizedEventArgs e);

    public delegate void ItemConflictedEventHandler(ItemConflictedEventArgs e);

    public delegate void ItemSynchronizingNumEventHandler(SynchronizingNumEventArgs e);

    public delegate void SynchronizeErrorEventHandler(SynchronizeErrorEventArgs e);
}
