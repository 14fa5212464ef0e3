using System;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Enumerates the state of evleVo
    /// </summary>
    [Serializable]
    public enum EvleVoRunstate
    {
        /// <summary>
        /// evleVo is closed.
        /// </summary>
        Closed = 0,
        /// <summary>
        /// evleVo is displaying login windows.
        /// </summary>
        Login = 1,
        /// <summary>
        /// evleVo is running.
        /// </summary>
        Running = 2,
        /// <summary>
        /// evleVo is displaying dialog.
        /// </summary>
        Dialog = 3
    }

    /// <summary>
    /// Specifies how to match
    /// </summary>
    [Flags]
    public enum MatchMode
    {
        /// <summary>
        /// not set
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// match equal (column = value)
        /// </summary>
        Equals = 1,
        /// <summary>
        /// match unequal (column != value)
        /// </summary>
        Unequals = 2,
        /// <summary>
        /// match lesser (column < value)
        /// </summary>
        Lesser = 4,
        /// <summary>
        /// match greater (column > value)
        /// </summary>
        Greater = 8,
        /// <summary>
        /// match start string (column LIKE 'value*')
        /// </summary>
        StartsWith = 16,
        /// <summary>
        /// match end string (column LIKE '*value')
        /// </summary>
        EndsWith = 32,
        /// <summary>
        /// match contains (column LIKE '%value%')
        /// </summary>
        Contains = 64,
        /// <summary>
        /// match in (column IN (...))
        /// </summary>
        In = 128,
        /// <summary>
        /// match in (column NOT IN (...))
        /// </summary>
        NotIn = 256,
        /// <summary>
        /// is null (column IS NULL)
        /// </summary>
        IsNull = 512,
        /// <summary>
        /// is not null (column IS NOT NULL)
        /// </summary>
        IsNotNull = 1024
    }

    /// <summary>
    /// Specifies the names order.
    /// </summary>
    public enum NameOrder
    {
        /// <summary>
        /// The name order is Family First.
        /// </summary>
        FamilyFront = 0,
        /// <summary>
        /// The name order is Family Last.
        /// </summary>
        FamilyEnd = 1,
        /// <summary>
        /// The name order is not set.
        /// </summary>
        NotSet = 2,
        /// <summary>
        /// 中文姓名
        /// </summary>
        ChineseName = 3
    }

    /// <summary>
    /// Node states enumeration
    /// </summary>
    public enum TreeState
    {
        /// <summary>
        /// Value 0 is the default for an unassigned TreeState, so new nodes start out displayed.
        /// </summary>
        Display = 0,
        /// <summary>
        /// Hidden = 1 is the alternative to the default Display state.
        /// </summary>
        Hidden = 1
    }

    ///<summary>
    /// Specifies the author display
    ///</summary>
    public enum AuthorShowType
    {
        ///<summary>
        /// Shows like author set.
        ///</summary>
        Default = 0,
        ///<summary>
        /// Shows as chinese rule.
        ///</summary>
        ChineseRule = 1,
        ///<summary>
        /// Shows as english rule.
        ///</summary>
        EnglishRule = 2
    }

    // Summary:
    //     specify the status of BackMission.
    public enum BackMissionStatus
    {
        // Summary:
        //     Stopped
        Stopped = 0,
        //
        // Summary:
        //     Running
        Running = 1,
        //
        // Summary:
        //     Suspended
        Suspended = 2,
        //
        // Summary:
        //     Complete
        Complete = 3,
        //
        // Summary:
        //     Error
        Error = 4,
        //
        // 摘要:
        //     Unstarted
        Unstarted = 5,
    }

    // Summary:
    //     specify the type of BackMission.
    public enum BackMissionType
    {
        // Summary:
        //     The backmission for downloading full text
        DownloadFullText = 0,
        //
        // Summary:
        //     The backmission for uploadding full text
        UploadFullText = 1,
        //
        // Summary:
        //     The backmission for synchronization
        Synchronization = 2,
        //
        // Summary:
        //     The backmission for autoupdate.
        AutoUpdate = 3,
    }


    // Summary:
    //     Enumerates the get source mode
    public enum GetSourceMode
    {
        // Summary:
        //     Gets the source in common way
        Common = 0,
        //
        // Summary:
        //     Gets the source in callback once way.
        CallBackOnce = 1,
    }

    /// <summary>
    /// Serializable like the delegates, so values can be serialized.
    /// </summary>
    [Serializable]
    public enum LanguageSystemEnum
    {
        /// <summary>
        /// 0 is the default for an unassigned field.
        /// </summary>
        CTSystem = 0,
        /// <summary>
        /// Value 1 is the only other member, so any non-zero value read here means the non-CT
        /// system.
        /// </summary>
        NonCTStstem = 1,
    }

    /// <summary>
    /// Passed to ChildChangeNotifyHandle to say how a child changed.
    /// </summary>
    public enum EnumChildChangeType
    {
        /// <summary>
        /// Add = 0 is also the default value, so an unset change type reads as Add.
        /// </summary>
        Add = 0,
        /// <summary>
        /// Remove marks a single child taken out of the parent.
        /// </summary>
        Remove = 1,
        /// <summary>
        /// Clear can come with a child argument that carries nothing meaningful.
        /// </summary>
        Clear = 2,
        /// <summary>
        /// Update marks a child changed in place rather than added or removed.
        /// </summary>
        Update = 3
    }

    // Summary:
    // 排序的方向
    public enum SortDirection
    {
        // Summary:
        // 升序
        Ascending = 0,
        // Summary:
        // 降序
        Descending = 1,
    }
}
