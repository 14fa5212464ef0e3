using System.Collections.Generic;
using SearchResult = EvleVo.Proofread.Server.Common.Model.SearchResult;
using Ixririo.EvleVo.Model;
using EvleVo.Proofread.Server.Common.Model;
using EvleVo.ProofRead.Model;
using System.Net;

namespace EvleVo.Proofread.Server.Common.Interface
{
    /// <summary>
    /// Optional add-on for modules that can fetch full text. IsFullTextAccess lets a caller check
    /// before asking for the download.
    /// </summary>
    public interface IDatabaseProcessFulltextEx
    {
        bool IsFullTextAccess(SearchResult result);

        /// <summary>
        /// Besides the file bytes, returns through out parameters the path, file type and file name
        /// the caller needs to save the file.
        /// </summary>
        byte[] GetFulltextFileData(SearchResult result, out string fulltextPath, out string fileType,out string fileName);
    }

    /// <summary>
    /// Search contract. ResolveCommon already supplies MaxResult, LastErrorMessag and a Cookie
    /// property, and that Cookie throws NotImplementedException unless a subclass overrides it.
    /// </summary>
    public interface IDatabaseProcessSearch
    {
        /// <summary>
        /// 父类属性，添加COOKIE
        /// </summary>
        Cookie Cookie { get; set; }

        /// <summary>
        /// A per-module switch with a get and set; its meaning is up to each implementation.
        /// </summary>
        bool EachEveryItem { get; set; }

        /// <summary>
        /// 每次搜索最大允许结果数，-1为无限制，比如copac的检索结果数不能超过10000
        /// </summary>
        int MaxResult { set; get; }

        /// <summary>
        /// 最后一次失败的原因
        /// </summary>
        string LastErrorMessag { get; set; }

        /// <summary>
        /// 按条件搜索
        /// </summary>
        /// <param name="searchItems"></param>
        /// <returns></returns>
        void ExpertSearch(ExpertSearchItemCollection searchItems);

        /// <summary>
        /// 组合查询
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        void AdvSearch(AdvSeacherParam parameter);

        /// <summary>
        /// 简单查询
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        void SimpleSearch(string keyword);

        /// <summary>
        /// 根据查询到的结果<see cref="Model.SearchResult"/>，填充请求的书目信息<see cref="Model.NFSearchResult"/>
        /// </summary>
        /// <param name="searchResults">查询到的结果<see cref="Model.SearchResult"/></param>
        /// <returns>请求到的书目信息列表<see cref="Model.NFSearchResult"/></returns>
        List<NFSearchResult> FillBibligrahyps(List<SearchResult> searchResults);

        /// <summary>
        /// 根据查询到的结果<see cref="Model.SearchResult"/>，填充请求的书目信息<see cref="Model.NFSearchResult"/>
        /// </summary>
        /// <param name="searchResult">查询到的结果<see cref="Model.SearchResult"/></param>
        /// <returns>请求到的书目信息<see cref="Model.NFSearchResult"/></returns>
        NFSearchResult FillBibligrahyp(SearchResult searchResult);
    }
}
