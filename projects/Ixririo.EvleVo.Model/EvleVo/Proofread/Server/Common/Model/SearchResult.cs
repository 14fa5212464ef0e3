/*
 * Models one search hit returned to the browser, plus a list type that collects such hits. Two
 * hits are equal when their Title and Uri match; TempKey and DownLoadUrl are ignored.
 */
using System;
using System.Collections.Generic;

namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 浏览器端查询文献时返回结果
    /// </summary>
    public class SearchResult 
    {
        /// <summary>
        /// 结果标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 统一资源定位器
        /// </summary>
        public string Uri { get; set; }
        /// <summary>
        /// 临时文件标记
        /// </summary>
        public string TempKey { get; set; }
        /// <summary>
        /// 完整文献的下载地址
        /// </summary>
        public string DownLoadUrl { get; set; }
        /// <summary>
        /// 验证SearchResult是不是同一个Obj
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            //这个对象是不是空的
            if (obj == null) { return false; }
            // An exact runtime type match is required, so a subclass instance never equals a base
            // one, and the cast below cannot yield null.
            bool res = GetType() == obj.GetType();
            SearchResult sr;
            if (!res) { return false; }
            sr = obj as SearchResult;
            // String == compares by value, so two null Titles count as equal.
            res = Title == sr.Title && Uri == sr.Uri;
            if (res) { return true; }
            return false;
        }
        public override int GetHashCode()
        {
            // Null parts concatenate as empty strings. Different splits such as Uri "ab", Title
            // "c" and Uri "a", Title "bc" share a hash, which equality still tells apart.
            return (Uri + Title).GetHashCode();
        }
    }
    /// <summary>
    /// 查询结果集合
    /// </summary>
    public class SearchResults : List<SearchResult>
    {
    }
}
