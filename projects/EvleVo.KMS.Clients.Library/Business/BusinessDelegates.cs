using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.Proofread.Server.Common.Model;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build: delegates and enums the business classes declare members of, with
    // the signatures their callers use.

    /// <summary>Native keywords, or foreign (Latin-script) ones.</summary>
    public enum KeywordLanguageType
    {
        Native,
        Foreign
    }

    /// <summary>Result of checking a URL: None when there is none to check.</summary>
    public enum CheckUrlMode
    {
        None,
        Success,
        Error
    }

    /// <summary>Probes a URL: retries, total timeout and per-try timeout in milliseconds.</summary>
    public delegate CheckUrlMode CheckHostHandler(string url, int retryCount, int timeout, int tryTimeout);

    public delegate void ShowTip(string message, string title, object item);

    public delegate void RSSSourceEndDownloadHandle(RSSAgent agent, RSSSource source);

    public delegate void RSSDownloadCompleteHandle(RSSDownloadClient sender, string uri, string xmlData);

    public delegate void RSSDownloadErrorHandle(RSSDownloadClient sender, string errorMsg);

    public delegate DateTime GetMaxVersionHandle();

    public delegate void SetMaxVersionHandle(DateTime version);

    public delegate void SaveDataHandle(ResolverUpdate.ResolverEx resolverEx);

    public delegate string GetServerPathHandle();

    public delegate void SearcherNotify(Searcher sender);

    public delegate void SearcherDataChangeHandle(Searcher sender, EnumDataChangeType changeType, List<NFSearchResult> items);

    /// <summary>Asks the user for an account of the resolver's database; false when cancelled.</summary>
    public delegate bool GetAccountHandle(ref string user, ref string password, ref string validate, byte[] validateImage, string message, int errorCode, Resolvers resolver);
}
