namespace EvleVo.KMS.Clients.Model
{
    /// <summary>OnlineDatabase.IsAlert: whether topic subscriptions can be made on the database.</summary>
    public enum EnumIsAlert
    {
        No = 0,
        Yes = 1
    }

    /// <summary>What an online database is chosen for.</summary>
    public enum DatabaseSupportType
    {
        /// <summary>Updating references from the database's records.</summary>
        AutoUpdate,
        /// <summary>Downloading full texts from the database.</summary>
        FullTextDownload
    }

    /// <summary>
    /// Bibliography.Integerity values of references already matched in the database (11: the
    /// cited data is complete and the record is in the database; 12: all data is complete and in
    /// the database); such references need no automatic update.
    /// </summary>
    public enum TitleState
    {
        Unid = 11,
        Id = 12
    }
}
