/*
 * Holds a page's HTML source together with two maps: string resources keyed by string, and inner
 * pages keyed by string, each itself an HTMLPage, so nested frames form a tree.
 */
using System;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.Model
{
    [Serializable]
    public class HTMLPage
    {
        #region private field
        /// <summary>
        /// Null until assigned; the constructor does not set it.
        /// </summary>
        private string _HTML;
        private Dictionary<string, string> _Resouces;
        private Dictionary<string, HTMLPage> _InnerPage;
        #endregion


        /// <summary>
        /// Creates both dictionaries so a new page can be filled at once without null checks; the
        /// setters can later replace them, even with null.
        /// </summary>
        public HTMLPage()
        {
            _InnerPage = new Dictionary<string, HTMLPage>();
            _Resouces = new Dictionary<string, string>();
        }

        #region public field
        /// <summary>
        ///页面源代码
        /// </summary>
        public string HTML
        {
            get
            {
                return _HTML;
            }
            set
            {
                _HTML = value;
            }
        }

        /// <summary>
        ///包含资源 (Resouce是指URL) local表示本地化后的名称 
        /// </summary>
        public Dictionary<string, string> Resouces
        {
            get
            {
                return _Resouces;
            }
            set
            {
                _Resouces = value;
            }
        }

        /// <summary>
        /// 包含Frame
        /// </summary>
        public Dictionary<string, HTMLPage> InnerPage
        {
            get
            {
                return _InnerPage;
            }
            set
            {
                _InnerPage = value;
            }
        }

        #endregion
    }
}
