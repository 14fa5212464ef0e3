/*
 * A search hit with value equality on Title and Uri, and a list type that holds hits.
 */
using System;
using System.Collections.Generic;

namespace Ixririo.EvleVo.Model
{
    public class SearchResult
    {
        public string Title { get; set; }
        public string Uri { get; set; }

        public override bool Equals(object obj)
        {
            SearchResult result = obj as SearchResult;
            if (result == null)
                return false;
            if (this.Title == result.Title && this.Uri == result.Uri)
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            // Equal results give equal hash codes because both fields feed it. A null field
            // concatenates as empty; for example, Uri "u" with Title null hashes as "u".
            return (this.Uri + this.Title).GetHashCode();
        }
    }

    public class SearchResults : List<SearchResult>
    {
    }
}
