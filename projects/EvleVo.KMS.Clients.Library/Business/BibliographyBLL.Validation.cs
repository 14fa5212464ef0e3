/*
 * Takes the text a user entered for one property of a Bibliography, picks a rule by the property's
 * reflected name, normalizes the text, writes the result onto the bibliography and reports whether
 * the stored value changed. ValidatorAndDisplay also returns the text to show back in the editor,
 * and throws format exceptions for rejected URLs and tags. ValidatorField only returns the change
 * flag, and several of its per-field rules differ. Both use DataFormat helpers for issue, volume,
 * keyword, version and page range text, and fall back to reflection for properties with no
 * dedicated case. The remaining members split tag strings, compare objects property by property,
 * look up folder membership through the BibliographyXFolder data layer and forward synchronization
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 文献条目逻辑处理
    /// </summary>
    public partial class BibliographyBLL
    {
        /// <summary>
        /// 验证显示文献条目数据格式
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public string ValidatorAndDisplay(System.Reflection.PropertyInfo property, string value, Bibliography bibliography,out bool isSame)
        {
            // Dispatches on the property name, so case labels must match the Bibliography property
            // names exactly; any other name takes the reflection-based default branch.
            string name = property.Name;
            // val starts as the raw input, so cases that never reassign it (MediaType, Type,
            // Shared, FromNF, Star, Url) return the input text unchanged.
            string val = value;
            StringBuilder str = new StringBuilder();
            // isSame is set to true by a case whenever it finds the stored value differs from the
            // new one; it starts false so an untouched field reports false.
            isSame = false;
            switch (name)
            {
                case "Issue":   //期刊的期
                    {
                        // Conference and Book entries keep the issue text exactly as entered;
                        // every other type goes through IssueDispose.
                        if (bibliography.Type != BibliographyType.Conference && bibliography.Type != BibliographyType.Book)
                        {
                            val = DataFormat.IssueDispose(value);
                        }
                        // The change is judged on the processed text, so input that normalizes to
                        // the stored issue does not set isSame.
                        if (val != bibliography.Issue)
                        {
                            isSame = true;
                        }
                        bibliography.Issue = val;
                    }
                    break;
                case "Volume":      //期刊的卷
                    {
                        // Patent and Archive entries keep the raw volume text; other types are
                        // normalized by VolumeDispose.
                        if (bibliography.Type != BibliographyType.Patent && bibliography.Type != BibliographyType.Archive)
                        {
                            val = DataFormat.VolumeDispose(value);
                        }
                        if (val != bibliography.Volume)
                        {
                            isSame = true;
                        }
                        bibliography.Volume = val;
                    }
                    break;
                case "Year":
                    {
                        // Empty input clears the year, and isSame is set only if a year was stored
                        // before.
                        if (string.IsNullOrEmpty(value))
                        {
                            if (bibliography.Year != null && bibliography.Year.ToString() != value)
                            {
                                isSame = true;
                            }
                            bibliography.Year = null;
                            return "";
                        }
                        // Only all-digit input is used: it is cut to its first four digits, and
                        // anything shorter than four digits becomes empty so the parse below
                        // fails. Example: "20231" is stored as 2023, while "99" clears the year
                        // and returns an empty string.
                        if (System.Text.RegularExpressions.Regex.IsMatch(value, @"^\d+$"))
                        {
                            if (value.Length > 4)
                            {
                                val = value.Substring(0, 4);
                            }
                            else if (value.Length < 4)
                            {
                                val = "";
                            }
                            else
                            {
                                val = value;
                            }
                            try
                            {
                                // Year is nullable here, so ToString on an empty year gives an
                                // empty string instead of throwing; the comparison runs before
                                // parsing, so isSame can already be true when the parse then
                                // fails.
                                if (val != bibliography.Year.ToString())
                                {
                                    isSame = true;
                                }
                                bibliography.Year = int.Parse(val);
                            }
                            catch
                            {
                                bibliography.Year = null;
                                return "";
                            }
                        }
                        else
                        {
                            // Non-digit input such as "2020年" clears the year, and isSame is set
                            // only if a year was stored.
                            if (bibliography.Year != null)
                            {
                                isSame = true;
                            }
                            bibliography.Year = null;
                            val = "";
                        }
                        break;
                    }
                case "Keywords":        //中文关键词
                    {
                        // Keywords are replaced only when KeyWordDispose yields at least one
                        // entry; otherwise the stored keywords stay and the input is returned
                        // through val.
                        string[] keyArray = DataFormat.KeyWordDispose(value);
                        if (keyArray != null && keyArray.Length > 0)
                        {
                            // Arrays are compared by reference, so any array other than the stored
                            // instance sets isSame.
                            if (keyArray != bibliography.Keywords)
                            {
                                isSame = true;
                            }
                            bibliography.Keywords = keyArray;
                            return value;
                        }
                        break;
                    }
                case "ForeignKeywords":     //外文关键词
                    {
                        string[] keyArray = DataFormat.KeyWordDispose(value);
                        if (keyArray != null && keyArray.Length > 0)
                        {
                            if (keyArray != bibliography.ForeignKeywords)
                            {
                                isSame = true;
                            }
                            bibliography.ForeignKeywords = keyArray;
                            return value;
                        }
                        break;
                    }
                case "Topics":      //主题词
                    {
                        // Topics split on both the ASCII and the full-width comma; String.Split
                        // never returns null or an empty array, so this branch always replaces the
                        // topics, and since the new array is never the stored instance it always
                        // sets isSame.
                        string[] tmpStr = value.Split(new char[] { ',', '，' });
                        if (tmpStr != null && tmpStr.Length > 0)
                        {
                            if (tmpStr != bibliography.Topics)
                            {
                                isSame = true;
                            }
                            bibliography.Topics = tmpStr;
                            return value;
                        }
                        break;
                    }
                case "Version":
                    {
                        // VersionDispose yields a nullable number and the display text comes from
                        // ShowVersionFormat; if that step throws, the method returns "0" after the
                        // version has already been stored.
                        int? tempVersion = DataFormat.VersionDispose(value);
                        try
                        {
                            if (tempVersion != bibliography.Version)
                            {
                                isSame = true;
                            }
                            bibliography.Version = tempVersion;
                            val = ShowVersionFormat(tempVersion);
                        }
                        catch
                        {
                            return "0";
                        }
                    }
                    break;
                case "PageScope":       //页码范围
                    {
                        // After normalization, a page range longer than 50 characters loses
                        // everything from its last comma on, once. Example: a 56-character list
                        // ending in ",118-120" drops those eight characters and keeps 48.
                        val = DataFormat.PageScopeDispose(value);
                        if (!string.IsNullOrEmpty(val) && val.Length > 50)
                        {
                            int index = val.LastIndexOf(',');
                            if (index != -1 && index < val.Length)
                            {
                                val = val.Remove(index);
                            }
                        }
                        if (val != bibliography.PageScope)
                        {
                            isSame = true;
                        }
                        bibliography.PageScope = val;
                        return val;
                    }
                case "MediaType":       //媒介类型
                    {
                        // The old media type is kept to detect the change; text outside the four
                        // known labels leaves the media type as it was.
                        MediaType mediaType = bibliography.MediaType;
                        switch (value)
                        {
                            case "纸张":          //纸张
                                bibliography.MediaType = MediaType.Print;
                                break;
                            case "联机网络":      //联机网络
                                bibliography.MediaType = MediaType.Online;
                                break;
                            case "磁盘":          //磁盘
                                bibliography.MediaType = MediaType.MK;
                                break;
                            case "光盘":          //光盘
                                bibliography.MediaType = MediaType.CD;
                                break;
                            default:
                                break;
                        }
                        if (mediaType != bibliography.MediaType)
                        {
                            isSame = true;
                        }
                        break;
                    }
                case "AutoUpdate":      //是否定时检索
                    {
                        // Only the exact text "是" turns the flag on; any other text, null and
                        // empty included, turns it off. The raw input is returned for display.
                        bool autoUpdate = (string.IsNullOrEmpty(value) == true || value != "是") ? false : true;

                        if (autoUpdate != bibliography.AutoUpdate)
                        {
                            isSame = true;
                        }
                        bibliography.AutoUpdate = autoUpdate;
                        return value;
                    }
                case "AutoDownload":     //条目更改后是否自动下载
                    {
                        // Same exact-match rule as AutoUpdate.
                        bool autoDownload = (string.IsNullOrEmpty(value) == true || value != "是") ? false : true;
                        if (autoDownload != bibliography.AutoDownload)
                        {
                            isSame = true;
                        }
                        bibliography.AutoDownload = autoDownload;
                        return value;
                    }
                case "Shared":          //标志此文献是否已提供公众查阅、下载
                    {
                        // Same rule: only "是" marks the entry as shared, and the input is returned
                        // unchanged through val.
                        bool share = (string.IsNullOrEmpty(value)) == true ? false : (value == "是" ? true : false);
                        if (bibliography.Shared != share)
                        {
                            isSame = true;
                        }
                        bibliography.Shared = share;
                        return val;
                    }
                case "FromNF":          //是否从EvleVo首发
                    {
                        // Reads val, which still equals the input at this point, with the same
                        // exact-match rule.
                        bool fromNF = (string.IsNullOrEmpty(val) == true || val != "是") ? false : true;
                        if (fromNF != bibliography.FromNF)
                        {
                            isSame = true;
                        }
                        bibliography.FromNF = fromNF;
                        return val;
                    }
                case "IsAuthor":          //标志此文献是否是作者本人首发
                    {
                        // Unlike the other flags, the display text is normalized: anything but "是"
                        // comes back as "否".
                        bool isauthor = (string.IsNullOrEmpty(value) == true || value != "是") ? false : true;
                        if (isauthor != bibliography.IsAuthor)
                        {
                            isSame = true;
                        }
                        bibliography.IsAuthor = isauthor;
                        if (isauthor == false)
                        {
                            return "否";
                        }
                        else
                        {
                            return "是";
                        }
                    }
                case "Type":            //文献类型
                    {
                        // Text matching none of the labels below sets the enum's default zero
                        // value, not the previous type.
                        BibliographyType bibType = new BibliographyType();
                        switch (value)
                        {
                            case "期刊文章":
                                bibType = BibliographyType.Journal;
                                break;
                            case "报纸文章":
                                bibType = BibliographyType.Newspaper;
                                break;
                            case "会议文章":
                                bibType = BibliographyType.Conference;
                                break;
                            case "学位论文":
                                bibType = BibliographyType.Degree;
                                break;
                            case "图书":
                                bibType = BibliographyType.Book;
                                break;
                            case "报告":
                                bibType = BibliographyType.Report;
                                break;
                            case "标准":
                                bibType = BibliographyType.Standard;
                                break;
                            case "专利":
                                bibType = BibliographyType.Patent;
                                break;
                            case "汇编":
                                bibType = BibliographyType.Collection;
                                break;
                            case "档案":
                                bibType = BibliographyType.Archive;
                                break;
                            case "古籍":
                                bibType = BibliographyType.Ancient;
                                break;
                            case "参考工具":
                                bibType = BibliographyType.Reference;
                                break;
                            case "数据库":
                                bibType = BibliographyType.Database;
                                break;
                            case "软件":
                                bibType = BibliographyType.Software;
                                break;
                            case "电子公告":
                                bibType = BibliographyType.EBulletin;
                                break;
                            case "通用":
                                bibType = BibliographyType.General;
                                break;
                            default:
                                break;
                        }
                        if (bibliography.Type != bibType)
                        {
                            isSame = true;
                        }
                        bibliography.Type = bibType;
                    }
                    break;
                case "Star":    //文献星级
                    {
                        // Circled digits map to 1 to 5 stars; any other text, empty included, sets
                        // 0 stars.
                        int star = 0;
                        switch (value)
                        {
                            case "①":
                                star = 1;
                                break;
                            case "②":
                                star = 2;
                                break;
                            case "③":
                                star = 3;
                                break;
                            case "④":
                                star = 4;
                                break;
                            case "⑤":
                                star = 5;
                                break;
                            default:
                                break;
                        }
                        if (star != bibliography.Star)
                        {
                            isSame = true;
                        }
                        bibliography.Star = star;
                        return val;
                    }
                case "Authors":
                    // AuthorsDispost parses the input into Author objects tied to this
                    // bibliography's id; the list below keeps, in input order, either the matching
                    // stored Author object or the newly parsed one, without duplicates.
                    Author[] authors = AuthorNameProcess.AuthorsDispost(value, bibliography.BibliographyId);
                    List<Author> authorList = new List<Author>();
                    if (authors != null)
                    {
                        foreach (Author author in authors)
                        {
                            bool isContains = false;
                            // With no stored authors, all parsed authors are taken at once and the
                            // outer loop ends after its first pass.
                            if (bibliography.Authors == null || bibliography.Authors.Length == 0)
                            {
                                authorList.AddRange(authors);
                                break;
                            }
                            foreach (Author itemAuthor in bibliography.Authors)
                            {
                                // IsEqual skips Guid-valued properties, so a parsed author with a
                                // fresh id still matches a stored author whose other properties
                                // are equal, and the stored instance is kept instead.
                                if (IsEqual(author, itemAuthor))
                                {
                                    isContains = true;
                                    if (authorList.Contains(itemAuthor) == true)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        authorList.Add(itemAuthor);
                                        break;
                                    }
                                }
                            }
                            // An author with no stored match is added once; Contains uses Author's
                            // Equals.
                            if (isContains == false && authorList.Contains(author) == false)
                            {
                                authorList.Add(author);
                            }
                        }
                        foreach (Author author in authorList)
                        {
                            // The display text lists each author's FullName, or its Organization
                            // when no name is set, joined by semicolons; authors with neither are
                            // left out. Example: two people and one group give "A;B;Group".
                            if (!String.IsNullOrEmpty(author.FullName))   //个人作者
                            {
                                str.Append(author.FullName + ";");
                            }
                            else if (!String.IsNullOrEmpty(author.Organization)) //团体作者
                            {
                                str.Append(author.Organization + ";");
                            }
                        }
                        // Drops the trailing separator the loop leaves behind.
                        if (str.ToString().EndsWith(";"))
                        {
                            str.Remove(str.Length - 1, 1);
                        }
                    }
                    // A change is reported only when at least one author remains; SequenceEqual
                    // compares in order with Author's default equality, so reordering the same
                    // authors also counts as a change.
                    if (authorList.Count > 0 && (bibliography.Authors == null || !authorList.SequenceEqual(bibliography.Authors))) //作者发生变更
                    {
                        isSame = true;
                        //新项目尚未同步前无法进行人名消歧。(2012-11-13)
                        try
                        {
                            // Name disambiguation runs on a thread-pool thread after this method
                            // returns; the catch only covers queuing, not failures inside the work
                            // item. The work item sets IsSpell on the same Author objects that are
                            // stored in bibliography.Authors below.
                            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(c =>
                            {
                                foreach (Author author in authorList)
                                {
                                    // Any of the entry's authors whose full name is pinyin is marked
                                    // IsSpell and sent to UpdateSpell, so name disambiguation runs
                                    // for it.
                                    if (PinYin.IsPinyin(author.FullName)) //含拼音的作者自动人名消歧
                                    {
                                        Author obj = author;
                                        author.IsSpell = true; //用户名是拼音,让其自动人名消歧
                                        authorBLL.UpdateSpell(obj);
                                    }
                                }
                            }));
                        }
                        catch (Exception e)
                        {
                            EventLogProcess.Write(e);
                        }
                    }

                    // Authors is replaced every time, so input that yields no authors leaves an
                    // empty array and returns an empty string.
                    bibliography.Authors = authorList.ToArray();
                    return str.ToString();
                case "Url":     //文献Url地址
                    {
                        // Empty input with no stored URL keeps the entry as print media and
                        // reports no change.
                        if (String.IsNullOrEmpty(value) && String.IsNullOrEmpty(bibliography.Url))
                        {
                            bibliography.MediaType = MediaType.Print;
                            isSame = false;
                            return value;
                        }
                        if (String.IsNullOrEmpty(value) && !String.IsNullOrEmpty(bibliography.Url)) //如果编辑条目时，URL由非空值变成空值，MediaType设为纸张
                        {
                            bibliography.MediaType = MediaType.Print;
                            isSame = true;
                            bibliography.Url = string.Empty;
                            return value;
                        }
                        else if (!System.Text.RegularExpressions.Regex.IsMatch(value, @"\b[H|h]{1}ttp(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?"))
                        {
                            // The pattern only has to occur somewhere in the text, not fill it;
                            // text with no http or https address is rejected before anything is
                            // stored.
                            throw new UrlFormatException("网络链接地址格式不正确");
                        }
                        if (bibliography.Url != value)
                        {
                            isSame = true;
                        }
                        // Any accepted URL switches the media type to Online, even when the URL
                        // itself did not change.
                        bibliography.MediaType = MediaType.Online;
                        bibliography.Url = value;
                    }
                    break;
                case "Tags":   //个人标签
                    {
                        // The SbcConvertDbc conversion runs before the check, so the pattern sees
                        // the converted text; it accepts only the listed CJK range, ASCII letters,
                        // digits, whitespace and both kinds of semicolon, and throws
                        // SpecialCharactersException for anything else.
                        value = DataFormat.SbcConvertDbc(value);
                        if (!string.IsNullOrEmpty(value) && !System.Text.RegularExpressions.Regex.IsMatch(value, @"^([一-龥]|[a-zA-Z]|[0-9]|\s|;|；)+$"))
                        {
                            throw new SpecialCharactersException("不能输入除分号之外的标点及特殊字符");
                        }
                        // The stored tags are rendered only for comparison; no change is found
                        // only if GetShowTags renders them in the same "tag;" form built below.
                        string tags = GetShowTags(bibliography.Tags);
                        List<string> newtags = new List<string>();
                        foreach (string tag in GetTags(value))
                        {
                            // Keeps the first ten tags in input order, then sorts them. Example:
                            // "b；a" becomes the tags a and b and the display text "a;b;".
                            if (newtags.Count < 10)
                            {
                                newtags.Add(tag);
                            }
                        }
                        newtags.Sort();//对标签进行排序  add 2013-03-21
                        val = string.Empty;
                        foreach (string tag in newtags)
                        {
                            val += tag + ";";
                        }
                        // Case and surrounding whitespace are ignored when deciding whether the
                        // tags changed, while the new tags are stored as entered.
                        if (tags.ToLower().Trim() != val.ToLower().Trim())
                        {
                            isSame = true;
                        }
                        bibliography.Tags = newtags.ToArray();
                    }
                    break;
                default:
                    // Change detection compares the current value's ToString with the raw input
                    // before CheckData runs; a null current value always counts as a change, even
                    // for empty input.
                    object objValue = property.GetValue(bibliography, null);
                    if (objValue != null)
                    {
                        string objValueStr = objValue.ToString();
                        if (objValueStr != value)
                        {
                            isSame = true;
                        }
                    }
                    else
                    {
                        isSame = true;
                    }

                    // CheckData may rewrite the input before it is stored. The branches below pick
                    // a conversion by substring of the property type's full name, so nullable
                    // types match as well, and each failed conversion returns an empty string with
                    // the property left as it was.
                    value = CheckData(name, value);

                    if (property.PropertyType.FullName.Contains("String"))
                    {
                        try
                        {
                            val = value.ToString();
                            property.SetValue(bibliography, val, null);
                        }
                        catch
                        {
                            return "";
                        }
                    }

                    // A parsed date is kept only when the input begins with its year, so
                    // year-first input such as "2020-3-4" is stored and shown as a short date,
                    // while "3/4/2020" returns an empty string.
                    if (property.PropertyType.FullName.Contains("DateTime"))
                    {
                        try
                        {
                            DateTime tmpDate = DateTime.Parse(value);
                            if (value.StartsWith(tmpDate.Year.ToString()))
                            {
                                property.SetValue(bibliography, tmpDate, null);
                                val = tmpDate.ToShortDateString();
                            }
                            else
                            {
                                return "";
                            }
                        }
                        catch
                        {
                            return "";
                        }
                    }

                    // The value is parsed as Int32, and the display text becomes the parsed
                    // number's own text rather than the input.
                    if (property.PropertyType.FullName.Contains("Int"))
                    {
                        try
                        {
                            int tmpInt = Int32.Parse(value.ToString());
                            property.SetValue(bibliography, tmpInt, null);
                            val = tmpInt.ToString();
                        }
                        catch
                        {
                            return "";
                        }
                    }

                    if (property.PropertyType.FullName.Contains("Boolean"))
                    {
                        try
                        {
                            // Boolean.Parse accepts only "True" or "False" in any case, with
                            // surrounding whitespace; val keeps the input as first passed in.
                            property.SetValue(bibliography, Boolean.Parse(value.ToString()), null);
                        }
                        catch
                        {
                            return "";
                        }
                    }
                    break;
            }
            // Cases that break out of the switch return val: the processed text for Issue, Volume,
            // Year, Version, Tags and the typed default conversions, and the raw input for the
            // rest.
            return val;
        }

        /// <summary>
        /// 验证文献条目数据格式
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public bool ValidatorField(Bibliography bibliography, System.Reflection.PropertyInfo property, string value)
        {
            // Same per-property dispatch as ValidatorAndDisplay, but it only returns whether the
            // value changed and throws no format exceptions of its own.
            string name = property.Name;
            string dispose = string.Empty;
            bool isOneBoolean = false;
            switch (name)
            {
                case "Issue":   //期刊的期
                    {
                        // Conference papers keep the issue text exactly as entered.
                        dispose = value;
                        // Book entries are normalized here, unlike in ValidatorAndDisplay.
                        if (bibliography.Type != BibliographyType.Conference)
                        {
                            dispose = DataFormat.IssueDispose(value);
                        }
                        isOneBoolean = bibliography.Issue != dispose;
                        bibliography.Issue = dispose; ;
                        return isOneBoolean;
                    }
                case "Volume":      //期刊的卷
                    {
                        // Volume is normalized for every entry type here.
                        dispose = DataFormat.VolumeDispose(value);
                        isOneBoolean = dispose != bibliography.Volume;
                        bibliography.Volume = dispose;
                        return isOneBoolean;
                    }
                case "Year":
                    {
                        // Input accepted by IsNumber and longer than four characters is cut to
                        // four, while shorter input such as "99" is stored as year 99. Other input
                        // leaves the stored year untouched and returns false.
                        if (DataFormat.IsNumber(value))
                        {
                            if (value.Length > 4)
                            {
                                value = value.Substring(0, 4);
                            }
                            int tempYear = int.MinValue;
                            if (int.TryParse(value, out tempYear))
                            {
                                isOneBoolean = tempYear != bibliography.Year || bibliography.Year == null;
                            }
                            // When TryParse fails it sets tempYear to 0, and that 0 is still
                            // stored while the flag stays false.
                            bibliography.Year = tempYear;
                        }
                    }
                    return isOneBoolean;
                case "Keywords":        //中文关键词
                    {
                        string[] keyStr = DataFormat.KeyWordDispose(value);
                        // Keywords are overwritten even with a null or empty result, and always
                        // reported as changed.
                        bibliography.Keywords = keyStr;
                        isOneBoolean = true;
                        return isOneBoolean;
                    }
                case "ForeignKeywords":     //外文关键词
                    {
                        string[] keyStr = DataFormat.KeyWordDispose(value);
                        bibliography.ForeignKeywords = keyStr;
                        isOneBoolean = true;
                        return isOneBoolean;
                    }
                case "Version":
                    {
                        int? version = DataFormat.VersionDispose(value);
                        // Compares nullable values, so two missing versions count as unchanged.
                        isOneBoolean = (version == bibliography.Version) ? false : true;
                        bibliography.Version = version;
                        return isOneBoolean;
                    }
                case "PageScope":       //页码范围
                    {
                        dispose = DataFormat.PageScopeDispose(value);
                        // As in ValidatorAndDisplay, over 50 characters only the last
                        // comma-separated part is cut, so no page number is cut in half.
                        if (!string.IsNullOrEmpty(dispose) && dispose.Length > 50 && dispose.LastIndexOf(',') != -1)
                        {
                            dispose = dispose.Remove(dispose.LastIndexOf(','));
                        }
                        isOneBoolean = dispose != bibliography.PageScope;
                        bibliography.PageScope = dispose;
                        return isOneBoolean;
                    }
                case "Topics":      //主题词
                    // Topics are neither parsed nor stored here, and this case never reports a
                    // change.
                    return isOneBoolean;
                default:
                    // Dates are parsed and stored, and the flag compares the parsed date's
                    // ToString with the input, so input in any format other than that string
                    // counts as changed. A parse failure is logged and returns false.
                    if (property.PropertyType.FullName.Contains("DateTime")) //日期格式
                    {
                        try
                        {
                            DateTime tempDateValue = DateTime.Parse(value);
                            property.SetValue(bibliography, tempDateValue, null);
                            isOneBoolean = (tempDateValue.ToString() != value) ? true : false;//判断值是否有变化
                        }
                        catch (Exception e)
                        {
                            EventLogProcess.Write(e);
                        }
                        break;
                    }
                    if (property.PropertyType.FullName.Contains("Int"))
                    {
                        try
                        {
                            // Same pattern for integer types: "007" is stored as 7 and reported as
                            // changed because "7" differs from the input.
                            int tempIntValue = Int32.Parse(value.ToString());
                            property.SetValue(bibliography, tempIntValue, null);
                            isOneBoolean = (tempIntValue.ToString() != value) ? true : false; //判断值是否有变化
                        }
                        catch (Exception e)
                        {
                            EventLogProcess.Write(e);
                        }
                        return isOneBoolean;
                    }
                    // Any other property gets the raw string written through reflection; a null
                    // current value counts as changed unless the input is the empty string.
                    object objValue = property.GetValue(bibliography, null);
                    isOneBoolean = objValue == null ? string.Empty != value : objValue.ToString() != value;//判断值是否有变化
                    property.SetValue(bibliography, value, null);//修改此条文献信息
                    break;
            }
            return isOneBoolean;
        }

        /// <summary>
        /// 分割标签字符串
        /// </summary>
        /// <param name="tagsStr"></param>
        /// <returns></returns>
        public string[] GetTags(string tagsStr)
        {
            // Null or empty input gives an empty array, never null.
            if (string.IsNullOrEmpty(tagsStr))
            {
                return new string[] { };
            }
            tagsStr = DataFormat.SbcConvertDbc(tagsStr);
            // After the SbcConvertDbc conversion, any remaining full-width semicolons become ASCII
            // ones so both separators split.
            if (tagsStr.Contains("；"))
            {
                tagsStr = tagsStr.Replace("；", ";");
            }
            // Without a separator the whole text is one tag, untrimmed; with separators empty
            // pieces are dropped, so "a;;b;" gives a and b, while pieces made only of spaces are
            // kept.
            if (!tagsStr.Contains(";"))
            {
                return new string[] { tagsStr };
            }
            return tagsStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 判断是否以字母开头
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private bool IsLetter(string s)
        {
            // Returns true only when every character is a letter with no case, such as a CJK
            // character; any cased letter, digit, space or symbol gives false, and an empty string
            // gives true. Example: "文献" is true, "ab" is false.
            bool isletter = true;
            char[] ss = s.ToCharArray();
            foreach (char a in ss)
            {
                if (char.IsLetter(a))
                {
                    if (!(!char.IsUpper(a) && !char.IsLower(a)))
                    {
                        continue;
                    }
                    else
                    {
                        isletter = false;
                        break;
                    }
                }
                else
                {
                    isletter = false;
                    break;
                }
            }
            return isletter;
        }

        /// <summary>
        /// 比较两个对象是否相等
        /// </summary>
        /// <param name="newObj">新值</param>
        /// <param name="oldObj">旧值</param>
        private bool IsEqual(object newObj, object oldObj)
        {

            // Starts from equal and compares each public property of newObj's type with the
            // same-named property of oldObj using object.Equals. Properties whose new value is a
            // Guid are skipped, properties missing on oldObj are ignored, and a property whose
            // read throws is logged and treated as equal. The first mismatch ends the loop with
            // false.
            bool back = true;
            Type type1 = newObj.GetType();
            Type type2 = oldObj.GetType();
            foreach (System.Reflection.PropertyInfo p1 in type1.GetProperties())
            {
                try
                {
                    object value1 = p1.GetValue(newObj, null);

                    if (value1 is Guid) continue;

                    System.Reflection.PropertyInfo p2 = type2.GetProperty(p1.Name);
                    if (p2 != null)
                    {
                        object value2 = p2.GetValue(oldObj, null);
                        if (Equals(value1, value2))
                        {
                            continue;
                        }
                        else
                        {
                            back = false;
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    EventLogProcess.Write(e);
                }
            }
            return back;
        }
        private bool IsSave(object newObj, object oldObj)
        {

            // Works like IsEqual with the result reversed: returns true at the first differing
            // property, skipping values that are Guid or bool, so objects that differ only in ids
            // or flags report no difference.
            bool back = false;
            Type type1 = newObj.GetType();
            Type type2 = oldObj.GetType();
            foreach (System.Reflection.PropertyInfo p1 in type1.GetProperties())
            {
                try
                {
                    object value1 = p1.GetValue(newObj, null);

                    if (value1 is Guid) continue;
                    if (value1 is bool) continue;
                    System.Reflection.PropertyInfo p2 = type2.GetProperty(p1.Name);
                    if (p2 != null)
                    {
                        object value2 = p2.GetValue(oldObj, null);
                        if (Equals(value1, value2))
                        {
                            continue;
                        }
                        else
                        {
                            back = true;
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    EventLogProcess.Write(e);
                }
            }
            return back;
        }

        /// <summary>
        /// 判断指定的文献是否已经添加到指定的文件夹
        /// </summary>
        /// <param name="bibligoraphyId">文献ID</param> 
        /// <param name="folderId">文件夹ID</param>
        /// <returns>True该文献已经添加到指定的文件夹，否则返回False</returns>
        public bool Contains(Guid bibligoraphyId, Guid folderId)
        {
            // Looks for a BibliographyXFolder row carrying both the bibliography id and the folder
            // id; any match, duplicates included, means the entry is in the folder.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(BibliographyXFolder), "BibliographyId", bibligoraphyId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(BibliographyXFolder), "FolderId", folderId, MatchMode.Equals));
            List<BibliographyXFolder> list = bibliographyXFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (list.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 同步文献条目与收藏夹数据
        /// </summary>
        /// <param name="operationType"></param>
        /// <param name="bibliographyId"></param>
        public static void SynchronizationBibliography(OperationType operationType, Guid bibliographyId)
        {
            // Forwards to Synchronization with the bibliography item type and the given operation.
            Synchronization.Synchronize(ItemType.Bibliography, bibliographyId, operationType);
        }

        /// <summary>
        /// 同步文献条目与收藏夹关系数据
        /// </summary>
        /// <param name="operationType"></param>
        /// <param name="bibliographyId"></param>
        public static void SynchronBibliographyXFolder(OperationType operationType, Guid bibliographyId)
        {
            // Makes the same call as SynchronizationBibliography, also with ItemType.Bibliography,
            // so both methods send identical requests.
            Synchronization.Synchronize(ItemType.Bibliography, bibliographyId, operationType);
        }
    }
}
