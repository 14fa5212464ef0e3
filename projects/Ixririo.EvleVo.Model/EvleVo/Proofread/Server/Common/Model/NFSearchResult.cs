/*
 * Extends SearchResult with a download path, a string key and a Bibliography object. All three are
 * virtual auto-properties that subclasses can override.
 */
using System;

namespace EvleVo.Proofread.Server.Common.Model
{
    public class NFSearchResult : SearchResult
    {
        public virtual string FullTextDownloadPath { get; set; }
        public virtual String PrimaryKey { get; set; }
        public virtual Ixririo.EvleVo.Model.Bibliography Bibligraphy { get; set; }

    }
}
