/*
 * Holds a saved web page: its title, source address, character set, and an HTMLPage that carries
 * the page data and resources. The constructor creates an empty HTMLPage, so RootPage on a new
 * instance is not null until a caller sets it to null.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 保存页面信息数据实体－内外网通用
    /// </summary>
    [Serializable]
    public class SavePageInfo
    {
        private string _Title;
        private string _Url;
        private string _CharSet;
        private HTMLPage _RootPage;

        /// <summary>
        /// 初始化类实例同时实例化数据模型
        /// </summary>
        public SavePageInfo()
        {
            // Created at construction so callers can fill RootPage directly, without a null check.
            _RootPage = new HTMLPage();
        }

        /// <summary>
        /// 页面标题
        /// </summary>
        public string Title
        {
            set
            {
                this._Title = value;
            }
            get
            {
                return this._Title;
            }
        }

        /// <summary>
        /// 页面的源Url
        /// </summary>
        public string Url
        {
            set
            {
                this._Url = value;
            }
            get
            {
                return this._Url;
            }
        }

        /// <summary>
        /// 页面的编码模式
        /// </summary>
        public string CharSet
        {
            set
            {
                this._CharSet = value;
            }
            get
            {
                return this._CharSet;
            }
        }

        /// <summary>
        /// 保存页面的所有数据和资源
        /// </summary>
        public HTMLPage RootPage
        {
            // Replaces the whole HTMLPage, including the one the constructor made, and null is
            // accepted.
            set
            {
                this._RootPage = value;
            }
            get
            {
                return this._RootPage;
            }
        }
    }
}
