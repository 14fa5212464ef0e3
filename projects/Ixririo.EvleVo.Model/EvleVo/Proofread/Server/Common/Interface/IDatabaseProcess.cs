using EvleVo.ProofRead.Model;
using System.Collections.Specialized;
using EvleVo.Proofread.Server.Common.Model;

namespace EvleVo.Proofread.Server.Common.Interface
{
    /// <summary>
    /// Contract for a database plug-in. The search calls set up the state that the paging calls,
    /// PageCount and GetResult then read, so they are meant to be called after Search.
    /// </summary>
    public interface IDatabaseProcess
    {
        /// <summary>
        /// 获取数据库的名称。可以不是唯一的。 
        /// </summary>
        /// <returns>The name.</returns>
        string GetName();

        /// <summary>
        ///  设置定制信息。
        /// </summary>
        /// <param name="nameValueCollection">The base config.</param>
        void Initilization(NameValueCollection nameValueCollection);

        /// <summary>
        ///  按标题、作者、类型搜索。
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="author">The author.</param>
        /// <param name="type">The type.</param>
        bool Search(string title, string author, string type);

        /// <summary>
        /// 翻看下一页的结果，如果成功，返回true；没有下一页或者错误返回false。
        /// </summary>
        /// <returns></returns>
        bool NextPage();

        /// <summary>
        /// 翻看上一页的结果，如果成功，返回true；没有上一页或者错误返回false。
        /// </summary>
        /// <returns></returns>

        bool PreviousPage();

        /// <summary>
        /// 到指定的搜索结果页面，如果成功，返回true；如果没有对应的结果或者错误返回false。
        /// </summary>
        /// <param name="pageindex">The pageindex.</param>
        /// <returns></returns>
        bool GotoPage(int pageindex);

        /// <summary>
        /// 获取搜索结果的页数。
        /// </summary>
        /// <returns></returns>
        int PageCount();

        /// <summary>
        /// 返回这个数据库所的处理的结果。
        /// </summary>
        /// <returns></returns>
        SearchResults GetResult();

        /// <summary>
        ///  从一个结果中获取书目信息。
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        EvleVo.ProofRead.Model.Bibliography GetBibliography(SearchResult result);

        /// <summary>
        /// Tells whether this module handles the given address, so a caller can choose among
        /// several plug-ins by URI.
        /// </summary>
        bool SupportUri(string uri);

        /// <summary>
        /// ResolveCommon returns its basePath here, which stays empty until a subclass sets it.
        /// </summary>
        string GetDatabaseUri();

    }
}
