/*
 * Carries one retrieved bibliography entry with many values. These are integer bibliography and
 * index IDs, a type, title, authors, raw bibliography data, media, parameters, an official link, a
 * creation time and an integer similarity score. Each value sits in a field behind an unchecked
 * get/set property. The object can therefore be filled one value at a time, in any order.
 */
using System;

namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 检索出来的条目，实体类，返回给客户端
    /// </summary>
    public class SearchedBibliography
    {
        int bibliographyId;

        public int BibliographyId
        {
            get { return bibliographyId; }
            set { bibliographyId = value; }
        }
        int indexId;

        public int IndexId
        {
            get { return indexId; }
            set { indexId = value; }
        }
        string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        string authors;

        public string Authors
        {
            get { return authors; }
            set { authors = value; }
        }
        string bibliographyData;

        public string BibliographyData
        {
            get { return bibliographyData; }
            set { bibliographyData = value; }
        }
        string media;

        public string Media
        {
            get { return media; }
            set { media = value; }
        }
        string parameters;

        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
        string officialLink;

        public string OfficialLink
        {
            get { return officialLink; }
            set { officialLink = value; }
        }
        /// <summary>
        /// As a value type, DateCreated reads as DateTime.MinValue until it is assigned. It is
        /// never null.
        /// </summary>
        DateTime dateCreated;

        public DateTime DateCreated
        {
            get { return dateCreated; }
            set { dateCreated = value; }
        }
        /// <summary>
        /// No range is enforced for Similarity here. Its scale is whatever the code that sets it
        /// uses.
        /// </summary>
        int similarity;

        public int Similarity
        {
            get { return similarity; }
            set { similarity = value; }
        }
    }
}
