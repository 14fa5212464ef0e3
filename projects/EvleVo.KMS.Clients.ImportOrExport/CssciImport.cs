/*
 * Turns plain-text bibliography exports into Bibliography objects, one per record; each record is
 * a run of 【label】 fields closed by a line of hyphens. Import takes either a file or clipboard
 * text, while ParseExportData and Resolve take text directly. Both split the text into records
 * with the same regular expression and pass each record to ResolveOneBib, which reads fields
 * through MatchOneItem and appends the result to a list owned by the caller. Import lets
 * exceptions propagate, whereas Resolve turns any failure into null for the whole batch.
 * IsCssciImport is a quick check that text looks like this format.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using System.IO;
using Ixririo.EvleVo.Resources;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Implements IImport; only Import is supported, and the interface's Extractor throws
    /// NotSupportedException.
    /// </summary>
    public class CssciImport : IImport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Returns null when the text is empty or holds no record; otherwise returns one entry per
        /// matched record.
        /// </summary>
        public List<global::EvleVo.KMS.Clients.Model.Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            string txtData = "";
            if (isClipboard)
            {
                // When isClipboard is true, filePath carries the text itself rather than a path.
                txtData = filePath;
            }
            else
            {
                //读取文本文件
                byte[] fileData = System.IO.File.ReadAllBytes(filePath);

                // The bytes are decoded as UTF-8 here.
                txtData = Encoding.UTF8.GetString(fileData);//文本内容
            }

            List<global::EvleVo.KMS.Clients.Model.Bibliography> list = new List<global::EvleVo.KMS.Clients.Model.Bibliography>();
            

            // Errors raised while parsing any record reach the caller, unlike Resolve, which
            // swallows them.
            try
            {
                //如果读取的文本内容为空文本文件有问题
                if (string.IsNullOrEmpty(txtData))
                { return null; }

                // The lazy match ends each record at the first run of twelve hyphens, and 【文件序号】
                // is optional, so any text before a dashed line counts as a record; text after the
                // last dashed line is dropped. Hyphens beyond twelve become the start of the next
                // match.
                MatchCollection allBibCollectins = MatchCollections(txtData, @"(【文件序号】?[\s\S.]*?)------------"); //区配所有数据

                //如果匹配的条数小于等于0，文本文件不合法
                if (allBibCollectins == null || allBibCollectins.Count == 0)
                { return null; }
                string oneBibContent;
                //循环匹配每条数据，进行封装
                foreach (Match m in allBibCollectins)
                {
                    //取出一条数据
                    oneBibContent = m.Groups[1].Value;
                    //解析一条数据，并将其添加到列表中
                    ResolveOneBib(oneBibContent, list);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }

        /// <summary>
        /// 解析txt数据
        /// </summary>
        /// <param name="txtData"></param>
        /// <returns></returns>
        public List<Model.Bibliography> ParseExportData(string txtData)
        {
            var listSpiderResult = new List<Model.Bibliography>();
            try
            {

                // Resolve returns null for empty input, input with no records or a record that
                // cannot be read, so callers of ParseExportData can get null.
                listSpiderResult = Resolve(txtData);
                return listSpiderResult;

            }
            catch (Exception)
            {
                
            }
            
            // Reached only when an exception escapes Resolve, and then it returns the empty list
            // created above.
            return listSpiderResult;

            
        }


        /// <summary>
        /// 解析txt数据
        /// </summary>
        /// <param name="txtData"></param>
        /// <returns></returns>
        private List<Model.Bibliography> Resolve(string txtData)
        {
            // Shares the record-splitting logic with Import, but a failure in any single record
            // discards every record and yields null.
            List<Model.Bibliography> listSpiderResults = new List<Model.Bibliography>();
            try
            {
                //如果读取的文本内容为空文本文件有问题
                if (string.IsNullOrEmpty(txtData))
                { return null; }
                MatchCollection allBibCollectins = MatchCollections(txtData, @"(【文件序号】?[\s\S.]*?)------------"); //区配所有数据
                //如果匹配的条数小于等于0，文本文件不合法
                if (allBibCollectins == null || allBibCollectins.Count == 0)
                { return null; }
                string oneBibContent;
                //对匹配到的每一个单元素，进行解析
                foreach (Match m in allBibCollectins)
                {
                    //取出一条数据
                    oneBibContent = m.Groups[1].Value;
                    //解析一条数据，并将其添加到列表中
                    ResolveOneBib(oneBibContent, listSpiderResults);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return listSpiderResults;
        }


        /// <summary>
        /// 解析单条数据
        /// </summary>
        /// <param name="oneBibContent">单条数据的txt内容</param>
        /// <param name="listSpiderResults">需要添加到的列表</param>
        /// <returns></returns>
        private void ResolveOneBib(string oneBibContent, List<Model.Bibliography> listSpiderResults)
        {
            // A fresh Guid is made for every record, so parsing the same text twice gives
            // different identifiers.
            var bibliography = new Model.Bibliography { BibliographyId = Guid.NewGuid() };

            ResolveBibType(oneBibContent, bibliography);
            //中英文标题
            this.ResolveAllTitle(oneBibContent, bibliography);
            //文献ID
            bibliography.ISSN = MatchOneItem(oneBibContent, @"【文件序号】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");


            //中图类号
            bibliography.CLC = MatchOneItem(oneBibContent, @"【中图类号】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");
            // "***" marks an absent classification number and is cleared to an empty string.
            if (bibliography.CLC == "***")
            {
                bibliography.CLC = string.Empty;
            }


            //期刊名称
            bibliography.Media = MatchOneItem(oneBibContent, @"【期    刊】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");

            //年代卷期页码
            this.GetYearJournalIssu(oneBibContent, bibliography);

            //关键字
            this.GetKeyWords(oneBibContent, bibliography);

            //参考文献
            bibliography.References = MatchOneItem(oneBibContent, @"【参考文献】(?<itemValue>[\S\s.]*)", "itemValue");
            if (!string.IsNullOrEmpty(bibliography.References))
            {
                bibliography.References = bibliography.References.Trim('\r', '\n');

                //计算引文数
                int index = bibliography.References.LastIndexOf("\r\n");
                // The count comes from the last line's leading number: for "1.A\r\n2.B\r\n3.C" the
                // last line is "3.C", which is cut at the dot to "3", giving 3. A single-line list
                // leaves ReferenceCount unset.
                if (index > -1)
                {
                    string foorLine = bibliography.References.Substring(index);
                    foorLine = foorLine.Trim('\r', '\n');
                    index = foorLine.IndexOf('.');
                    if (index > -1)
                    {
                        foorLine = foorLine.Remove(index);
                    }
                    index = 0;
                    if (Int32.TryParse(foorLine, out index))
                    {
                        bibliography.ReferenceCount = index;
                    }
                }
            }
            this.ResolveAuthorsAndOrgnization(oneBibContent, bibliography);

            //最后添加到集合中
            listSpiderResults.Add(bibliography);


        }

        /// <summary>
        /// 追加作者机构
        /// </summary>
        /// <param name="oneBibContent">单条数据的txt内容</param>
        /// <param name="bibliography">已经创建好的文献</param>
        private void ResolveAuthorsAndOrgnization(string oneBibContent, Model.Bibliography bibliography)
        {
            string authorSer;
            string OrganizationSer;
            // Authors are separated by '/', and organization entries carry the author name in
            // brackets, such as "[Li]Univ A".
            authorSer = MatchOneItem(oneBibContent, @"【来源作者】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");
            OrganizationSer = MatchOneItem(oneBibContent, @"【机构名称】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");
            if (!string.IsNullOrEmpty(authorSer) || !string.IsNullOrEmpty(OrganizationSer))//作者或者机构不为空
            {
                if (authorSer != null)
                {
                    if (authorSer.EndsWith("/a"))//如果是以/a结尾
                    {
                        // TrimEnd removes all trailing '/' and 'a' characters before one 'a' is
                        // appended.
                        authorSer = authorSer.TrimEnd('/', 'a') + "a";
                    }
                }
                if (authorSer != null)
                {
                    if (authorSer.Contains(":") || authorSer.Contains("："))
                    {
                        // Both half-width and full-width colons are removed.
                        authorSer = authorSer.Replace(":", "").Replace("：", "");
                    }
                }
                // Null fields become empty arrays, and RemoveEmptyEntries drops blank segments
                // such as those from "//".
                string[] author = (authorSer ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string[] OrganizationSerArr = (OrganizationSer ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                List<Author> listAuthor = new List<Author>();
                for (int i = 0; i < author.Length; i++)
                {//通过当前作者名在机构名字符串中查找所对应的机构
                    Author au = new Author();
                    au.FullName = author[i];
                    au.AuthorId = Guid.NewGuid();
                    foreach (string os in OrganizationSerArr)
                    {
                        // The first organization containing "[Name]" wins, compared ordinally.
                        // With author "Li" and organizations "[Li]Univ A/[Wang]Univ B", Li gets
                        // "Univ A". Authors with no match keep Organization unset, and
                        // organizations with no listed author are dropped.
                        if (os.IndexOf(string.Format("[{0}]", author[i]), StringComparison.Ordinal) > -1)
                        {
                            var org = os.Replace(string.Format("[{0}]", author[i]), "").Trim();
                            au.Organization = org;
                            break;
                        }
                    }
                    listAuthor.Add(au);
                }
                // Authors is assigned only when at least one of the two fields is present.
                bibliography.Authors = listAuthor.ToArray();
            }


        }

        /// <summary>
        /// 追加作者机构
        /// </summary>
        /// <param name="oneBibContent">单条数据的txt内容</param>
        /// <param name="bibliography">已经创建好的文献</param>
        private void ResolveAuthorsAndOrgnizationDic(string oneBibContent, Model.Bibliography bibliography)
        {
        }

        /// <summary>
        /// Returns Journal for every article-type value, including a missing one.
        /// </summary>
        private BibliographyType GetSubType(string oneBibContent)
        {
            string bibType = MatchOneItem(oneBibContent, @"【文章类型】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");
            if (!string.IsNullOrEmpty(bibType))
            {
                switch (bibType)
                {
                    case "论文": return BibliographyType.Journal;
                    case "综述": return BibliographyType.Journal;
                    case "评论": return BibliographyType.Journal;

                }
            }
            return BibliographyType.Journal;
        }

        /// <summary>
        /// 获取关键字
        /// </summary>
        /// <param name="oneBibContent">单条数据的txt内容</param>
        /// <param name="bibliography">已经创建好的文献</param>
        private void GetKeyWords(string oneBibContent, Model.Bibliography bibliography)
        {
            string keys = MatchOneItem(oneBibContent, @"【关 键 词】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");
            if (!string.IsNullOrEmpty(keys))
            {
                var key = keys
                    .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // Keywords is left untouched when the field is missing or empty.
                bibliography.Keywords = key;
            }
        }
        /// <summary>
        /// 年代卷期页码
        /// </summary>
        /// <param name="oneBibContent">单条数据的txt内容</param>
        /// <param name="bibliography">已经创建好的文献</param>
        private void GetYearJournalIssu(string oneBibContent, Model.Bibliography bibliography)
        {
            // For "2010,30(3):45-52", Year is 2010, Volume is "30", Issue is "3" and PageScope is
            // "45-52". If the field is missing, yrStr is null and Regex.Match throws
            // ArgumentNullException, which ends the batch.
            string yrStr = MatchOneItem(oneBibContent, @"【年代卷期】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");
            string yrTmp = MatchOneItem(yrStr, @"(?<itemValue>\d+?),", "itemValue");
            // ObjParse gives 0 when no year was found or the text isn't numeric.
            bibliography.Year = ObjParse<int>(yrTmp);
            bibliography.Volume = MatchOneItem(yrStr, @"(?<itemValue>\d+?)\(", "itemValue");
            bibliography.Issue = MatchOneItem(yrStr, @"\((?<itemValue>\d+?)\)", "itemValue");
            int issueNumber;
            int.TryParse(bibliography.Issue, out issueNumber);
            // Normalizes an issue such as "03" to "3"; "0" or a non-numeric value stays as
            // matched.
            if (issueNumber > 0)
            {
                bibliography.Issue = issueNumber.ToString();
            }
            // A comma with further digits may follow the range, so "45-52,60" is kept whole.
            bibliography.PageScope = MatchOneItem(yrStr, @"(?<itemValue>\d+-\d+,?\d{0,})", "itemValue");
        }

        /// <summary>
        /// 获取中文和英文标题
        /// </summary>
        /// <param name="oneBibContent">单条数据的txt内容</param>
        /// <param name="bilBibliography">最后0=返回的文献实体实例</param>
        private void ResolveAllTitle(string oneBibContent, Model.Bibliography bilBibliography)
        {
            // Each title is null when its label is absent.
            bilBibliography.Title = MatchOneItem(oneBibContent, @"【来源篇名】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");
            bilBibliography.ForeignTitle = MatchOneItem(oneBibContent, @"【英文篇名】(?<itemValue>[\S\s]*?)\r\n【", "itemValue");

        }


        /// <summary>
        ///  新增 bibliographyType属性
        /// </summary>
        /// <param name="oneBibContent"></param>
        /// <param name="bib"></param>
        private void ResolveBibType(string oneBibContent, Model.Bibliography bib)
        {
            //论文  评论   综述
            bib.Type = BibliographyType.Journal;
        }

        #region 公共方法

        /// <summary>
        /// 正则匹配所有数据
        /// </summary>
        /// <param name="text"></param>
        /// <param name="regexExpress"></param>
        /// <returns></returns>
        private MatchCollection MatchCollections(string text, string regexExpress)
        {
            // No options are given, so '.' doesn't match newlines, which is why the patterns use
            // [\s\S].
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(regexExpress);
            return reg.Matches(text);

        }

        /// <summary>
        /// 正则匹配一条数据
        /// </summary>
        /// <param name="text">原始文本内容</param>
        /// <param name="regexExpress">匹配规则</param>
        /// <param name="matchGroupName">匹配组名</param>
        /// <returns>如果没有匹配成功，返回null</returns>
        private string MatchOneItem(string text, string regexExpress, string matchGroupName = "itemValue")
        {
            // A matched but empty field returns an empty string, not null; a null text throws.
            var result = System.Text.RegularExpressions.Regex.Match(text, regexExpress);
            if (result.Success)
            {
                return result.Groups[matchGroupName].Value;
            }
            return null;
        }
        /// <summary>
        /// 强制转换
        /// </summary>
        /// <typeparam name="T">要强制转换的类型</typeparam>
        /// <param name="value">原始的object的值</param>
        /// <returns>返回的类型的实例</returns>
        public T ObjParse<T>(object value)
        {
            try
            {
                if (value == null)
                {
                    return default(T);
                }
                // Any conversion failure, such as "abc" to int, yields default(T) rather than an
                // exception.
                return (T)Convert.ChangeType(value, typeof(T));

            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static bool IsCssciImport(string strContent)
        {
            // True when the record-number label appears anywhere in the text; a null argument
            // throws.
            return strContent.IndexOf("【文件序号】", StringComparison.Ordinal) > -1;
        }

        #endregion

    }
}
