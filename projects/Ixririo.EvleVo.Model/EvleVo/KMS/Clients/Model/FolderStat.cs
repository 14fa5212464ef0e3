using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Summary description for FolderStat<br/>
    /// 文件夹统计实体
    /// </summary>
    [Serializable]
    public class FolderStat
    {
        /// <summary>
        /// Number of items counted for the folder.
        /// </summary>
        private int _Count;
        /// <summary>
        /// 统计数量
        /// </summary>
        public int Count
        {
            set { _Count = value; }
            get { return _Count; }
        }

        /// <summary>
        /// Kept as preformatted text rather than a number, so callers must not parse it for
        /// arithmetic.
        /// </summary>
        private string _Percentum;
        /// <summary>
        /// 统计百分比
        /// </summary>
        public string Percentum
        {
            set { _Percentum = value; }
            get { return _Percentum; }
        }

        private string searchValue;
        /// <summary>
        /// 根据此“stat SearchFolderBy” +"fieldNames"" and textbox，
        /// 返回的每个文件夹都带有此属性，在active_search.js的stat_itemClicked方法使用他判断当前stat,
        /// 从而生成正确过滤条件
        /// </summary>


        public string SearchValue
        {
            // Echoed back with each folder so the client script can rebuild the filter for the
            // clicked statistic.
            get { return searchValue; }
            set { searchValue = value; }
        }
    }
}
