namespace EvleVo.KMS.Clients.EsriUlity
{
    // Written for the build from its callers (ResolversRenewal; InitialData writes the same codes
    // as numbers): how an online database signs in, stored as int in OnlineDatabase.

    /// <summary>Sign-in needed to search: none, by user, by IP, or either.</summary>
    public enum IsSearchLogin
    {
        Not = 0,
        User = 1,
        IP = 2,
        Both = 3
    }

    /// <summary>Sign-in needed to download full text: none, by user, by IP, or either.</summary>
    public enum IsFullTextLogin
    {
        Not = 0,
        User = 1,
        IP = 2,
        Both = 3
    }

    /// <summary>Whether the resolver signs in by itself (Resolvers.IsAutoBibLogin).</summary>
    public enum IsBibLogin
    {
        Not = 0,
        Login = 1
    }
}
