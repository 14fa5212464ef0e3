/*
 * Serializable set of settings for author-year citations inside the text: separators, how names
 * are shown and abbreviated, a suffix rule for same author and year, and what to do when the
 * author is missing.
 */
using System;
namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 文中参考文献样式为姓名(两位数字)形式
    /// </summary>
    [Serializable]
    public class InTextAuthorYear
    {
        /// <summary>
        /// Both objects are created up front, so AuthorFormat and InTextMissingAuthor are non-null
        /// until a caller assigns null; the other properties start at their type defaults.
        /// </summary>
        private AuthorFormat _AuthorFormat = new AuthorFormat();
        private MissingItem _InTextMissingAuthor = new MissingItem();
        /// <summary>
        /// 作者与年份的分隔符
        /// </summary>
        public string AuthorYearSeparater { get; set; }
        /// <summary>
        /// 文中作者姓名显示法
        /// </summary>
        public AuthorNameShowWay SurnnameNameSign { get; set; }

        /// <summary>
        /// 作者格式化
        /// </summary>
        public AuthorFormat AuthorFormat
        {
            get { return _AuthorFormat; }
            set { _AuthorFormat = value; }
        }
        /// <summary>
        /// 文中作者缺失处理
        /// </summary>
        public MissingItem InTextMissingAuthor
        {
            get { return _InTextMissingAuthor; }
            set { _InTextMissingAuthor = value; }
        }

        /// <summary>
        /// 名称大小写及缩写
        /// </summary>
        public NameCapAndAbbre NameHandle { get; set; }

        /// <summary>
        /// 同一作者同一年份的文献的区别字符
        /// </summary>
        public SameAuthorYearAppedSuffix SameAuthorYearAppendSuffix { get; set; }
        /// <summary>
        /// 多个文献引用的分隔
        /// </summary>
        public string MutilRefSeparater { get; set; }

    }
}
