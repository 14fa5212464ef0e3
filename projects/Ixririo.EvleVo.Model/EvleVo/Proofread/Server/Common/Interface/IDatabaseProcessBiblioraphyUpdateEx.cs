using Ixririo.EvleVo.Model;
using SearchResults = EvleVo.Proofread.Server.Common.Model.SearchResults;
using SearchResult = EvleVo.Proofread.Server.Common.Model.SearchResult;
using EvleVo.Proofread.Server.Common.Model;
using EvleVo.ProofRead.Model;

namespace EvleVo.Proofread.Server.Common.Interface
{
    /// <summary>
    /// 书目更新功能用到的接口实现
    /// </summary>
    public interface IDatabaseProcessBiblioraphyUpdateEx
    {
        /// <summary>
        /// 获取升级状态
        /// </summary>
        /// <returns>升级后的查询结果</returns>
        SearchResults GetSearchResult();

        /// <summary>
        /// Counterpart of GetBibliography for bibliography updates. It returns the Ixririo model
        /// type rather than the EvleVo.ProofRead one.
        /// </summary>
        Ixririo.EvleVo.Model.Bibliography GetBibliographyBiblioraphyUpdate(SearchResult result);
    }
}
