/*
 * Turns the fields of a bibliography record into display text for a form driven by property
 * metadata, and turns edited text back into field values. GetDisplay picks a format by property
 * name and falls back to reading the property by reflection. GetDatasource supplies dropdown
 * choices whose strings match what GetDisplay emits for Star and the yes/no flags. ValidatorView
 * parses those same strings and other edited text, writes the result into the record, and reports
 * through its out flag whether the stored value changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Globalization;
using Ixririo.EvleVo.Model;
using System.Web.UI;
using HtmlSearch;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Tool;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {
        /// <summary>
        /// Returns an empty string when no property is given. Edit mode and read mode differ only
        /// for the keyword lists and Star; every other named case formats the same way in both
        /// modes.
        /// </summary>
        public string GetDisplay(PropertyInfo property, EvleVo.KMS.Clients.Model.Bibliography bibliography, bool isEditForm)
        {
            if (property == null)
            {
                return "";
            }
            string propertyName = property.Name;
            string showContent = string.Empty;
            switch (propertyName)
            {
                case "Keywords":
                    // In edit mode the keyword helper receives the whole record; in read mode the
                    // multiline helper receives only the keyword array.
                    if (isEditForm == true)
                    {
                        return GetKeywordsName(bibliography);
                    }
                    else
                    {
                        return GetKeywordsNameMulitline(bibliography.Keywords);
                    }
                case "ForeignKeywords":
                    if (isEditForm == true)
                    {
                        return GetForeignKeywordsName(bibliography);
                    }
                    else
                    {
                        return GetKeywordsNameMulitline(bibliography.ForeignKeywords);
                    }
                case "Type":
                    return GetDisplayName(bibliography.Type.ToString());
                case "Star":
                    // Star shows as a circled digit only in edit mode, so that it matches an entry
                    // in the GetDatasource list and can be parsed back by ValidatorView. Values
                    // outside 1–5, and all values in read mode, show as empty.
                    if (isEditForm == true)
                    {
                        switch (bibliography.Star)
                        {
                            case 1:
                                return "①";
                            case 2:
                                return "②";
                            case 3:
                                return "③";
                            case 4:
                                return "④";
                            case 5:
                                return "⑤";
                            default:
                                return "";
                        }
                    }
                    else
                    {
                        return "";
                    }
                case "AutoUpdate":
                    // Any value other than true shows as "否". The same "是"/"否" pair is used for
                    // every flag below and is the pair GetDatasource offers.
                    if (bibliography.AutoUpdate == true)
                    {
                        return "是";
                    }
                    else
                    {
                        return "否";
                    }
                case "IsAuthor":
                    if (bibliography.IsAuthor == true)
                    {
                        return "是";
                    }
                    else
                    {
                        return "否";
                    }
                case "AutoDownload":
                    if (bibliography.AutoDownload == true)
                    {
                        return "是";
                    }
                    else
                    {
                        return "否";
                    }
                case "Shared":
                    if (bibliography.Shared==true)
                    {
                        return "是";
                    }
                    else
                    {
                        return "否";
                    }
                case "FromNF":
                    if (bibliography.FromNF == true)
                    {
                        return "是";
                    }
                    else
                    {
                        return "否";
                    }
                case "MediaType":
                    // Media types without a case here leave showContent empty, so they display as
                    // blank.
                    switch (bibliography.MediaType)
                    {
                        case Ixririo.EvleVo.Model.MediaType.Print:
                            showContent = "纸张";
                            break;
                        case Ixririo.EvleVo.Model.MediaType.CD:
                            showContent = "光盘";
                            break;
                        case Ixririo.EvleVo.Model.MediaType.MK:
                            showContent = "磁盘";
                            break;
                        case Ixririo.EvleVo.Model.MediaType.Online:
                            showContent = "联机网络";
                            break;
                        default:
                            break;
                    }
                    return showContent;
                case "Authors":
                    return GetAuthorsName(bibliography);
                case "Version":
                    return ShowVersionFormat(bibliography.Version);
                case "Country":
                    return GetShowCountry(bibliography.Country);
                case "Language":
                    return GetShowLanguage(bibliography.Language);
                case "Year":
                    // A missing year or a value of zero or less shows blank; for example, 0 gives
                    // "" and 2015 gives "2015".
                    if (bibliography.Year!=null&&bibliography.Year>0)
                    {
                        return bibliography.Year.ToString();
                    }
                    else
                    {
                        return "";
                    }
                case "Tags":
                    return GetShowTags(bibliography.Tags);
                default:
                    // For any other property the value is read by reflection. A boxed DateTime,
                    // including a DateTime? that has a value, is shortened to a date in the
                    // current culture, and null becomes empty. Any exception from the read is
                    // logged, and the field then shows blank instead of failing the whole form.
                    try
                    {
                        object o = property.GetValue(bibliography, null);
                        string value;
                        if(o is DateTime)
                        {
                            value = ((DateTime)o).ToShortDateString();
                        }
                        else
                        {
                            value = o == null ? string.Empty : o.ToString();
                        }
                        return value;
                    }
                    catch (Exception exc)
                    {
                        EventLogProcess.Write(exc);
                        return string.Empty;
                    }
            }
           
        }
        /// <remarks>标签排序</remarks>
        public string GetShowTags(string[] tags)
        {
            // The tags are copied into a list before sorting so the caller's array keeps its
            // order. Each tag is then trimmed and followed by ';'; for example, {"b", " a"} sorts
            // to " a", "b" and gives "a;b".
            if(tags==null||tags.Length==0)
                return string.Empty;

            List<string> list = new List<string>();
            list.AddRange(tags);

            list.Sort(delegate(string x, string y)
            {
                return x.CompareTo(y);
            });
            string showTags = string.Empty;
            foreach (string tag in list)
            {
                showTags += tag.Trim()+";";
            }
            // TrimEnd strips every trailing ';', not just the one added by the loop.
            if (showTags.EndsWith(";"))
            {
                showTags = showTags.TrimEnd(new char[] { ';' });
            }
            return showTags;
        }
        /// <summary>
        /// Maps a culture name to that culture's name in its own language; for example, "en-US"
        /// gives "English (United States)". A null or empty name gives blank. An unrecognised name
        /// makes the CultureInfo constructor throw, and that is logged and also gives blank.
        /// </summary>
        public string GetShowLanguage(string language)
        {
            try
            {
                if(string.IsNullOrEmpty(language))
                    return "";
                CultureInfo cul = new CultureInfo(language);
                return cul.NativeName;
            }
            catch(Exception exc)
            {
                EventLogProcess.Write(exc);
                
            }
            return string.Empty;
        }
        /// <summary>
        /// RegionInfo accepts a two-letter region code or a specific culture name and returns its
        /// localized display name. A null or empty code gives blank, and any code the constructor
        /// rejects is logged and gives blank.
        /// </summary>
        public string GetShowCountry(string countryISO)
        {
            try
            {
                if(string.IsNullOrEmpty(countryISO))
                    return "";

                RegionInfo ri = new RegionInfo(countryISO);
                return ri.DisplayName;
            }
            catch (Exception exc)
            {
                EventLogProcess.Write(exc);
                
            }
            return string.Empty;
        }
        /// <summary>
        /// Turns an edition number into a label: null or 0 gives "", 1 gives "ed.1", 2 and 3 get
        /// "nd" and "rd", and 4–7 get "th". Every other value falls to the default branch, so 8
        /// gives "ed.8th", 21 gives "ed.21th" and -2 gives "ed.-2th".
        /// </summary>
        private string ShowVersionFormat(int? version)
        {
            string strVersion = "";
            if (!version.HasValue)
            {
                return strVersion;
            }
            switch (version)
            {
                case 1:
                    strVersion = "ed." + "1";
                    break;
                case 2:
                    strVersion = "ed." + "2nd";
                    break;
                case 3:
                    strVersion = "ed." + "3rd";
                    break;
                case 4:
                    strVersion = "ed." + "4th";
                    break;
                case 5:
                    strVersion = "ed." + "5th";
                    break;
                case 6:
                    strVersion = "ed." + "6th";
                    break;
                case 7:
                    strVersion = "ed." + "7th";
                    break;
                case 0:
                    strVersion = "";
                    break;
                default:
                    strVersion = "ed." + version + "th";
                    
                    break;
            }
            return strVersion;
        }
        /// <summary>
        /// Supplies the choice list for a property's dropdown. Property names not handled here get
        /// an empty list, which callers can take to mean a free-text field.
        /// </summary>
        public List<string> GetDatasource(PropertyInfo property)
        {
            List<string> dataSource = new List<string>();
            switch (property.Name)
            {
                case "Star":
                    // The leading blank entry lets the user clear the rating: ValidatorView maps
                    // any text that is not a circled digit to 0.
                    dataSource.Add(" ");
                    dataSource.Add("①");
                    dataSource.Add("②");
                    dataSource.Add("③");
                    dataSource.Add("④");
                    dataSource.Add("⑤");
                    break;
                case "Type":
                    dataSource.Add("期刊文章");
                    dataSource.Add("报纸文章");
                    dataSource.Add("会议文章");
                    dataSource.Add("学位论文");
                    dataSource.Add("图书");
                    dataSource.Add("报告");
                    dataSource.Add("标准");
                    dataSource.Add("专利");
                    dataSource.Add("汇编");
                    dataSource.Add("档案");
                    dataSource.Add("古籍");
                    dataSource.Add("参考工具");
                    dataSource.Add("数据库");
                    dataSource.Add("软件");
                    dataSource.Add("电子公告");
                    dataSource.Add("通用");
                    break;
                case "AutoUpdate":
                    // These strings must stay identical to those in GetDisplay, because the
                    // selected text is what comes back for display and comparison.
                    dataSource.Add("是");
                    dataSource.Add("否");
                    break;
                case "AutoDownload":
                    dataSource.Add("是");
                    dataSource.Add("否");
                    break;
                case "Shared":
                    dataSource.Add("是");
                    dataSource.Add("否");
                    break;
                case "FromNF":
                    dataSource.Add("是");
                    dataSource.Add("否");
                    break;
                case "IsAuthor":
                    dataSource.Add("是");
                    dataSource.Add("否");
                    break;
                default:
                    break;
            }
            return dataSource;
        }
        /// <summary>
        /// Applies edited text to the record for the named property. The out flag is set true when
        /// the new value differs from the stored one. The method returns false only for property
        /// names it does not handle, and in that case the record is left untouched. temp holds the
        /// normalized text for the current case.
        /// </summary>
        public bool ValidatorView(PropertyInfo property, string value, EvleVo.KMS.Clients.Model.Bibliography bibliography,out bool isSame)
        {
            string propertyName = property.Name;
            string temp = value;
            isSame = false;

            switch (propertyName)
            {
                case "Issue":
                    // Issue text is normalized by DataFormat for every record type except
                    // BibliographyType.Book, which keeps the raw text.
                    if (bibliography.Type != BibliographyType.Book)
                    {
                        temp = DataFormat.IssueDispose(value);
                    }
                    // The comparison uses the normalized text, so an edit that normalizes to the
                    // stored issue is not flagged.
                    if (temp != bibliography.Issue)
                    {
                        isSame = true;
                    }
                    bibliography.Issue = temp;
                    break;
                case "Volume":
                    // Volume is always normalized, whatever the record type.
                    temp = DataFormat.VolumeDispose(value);
                    if (temp != bibliography.Volume)
                    {
                        isSame = true;
                    }
                    bibliography.Volume = temp;
                    break;
                case "Year":
                    // Empty input clears the year. A stored year never formats as an empty string,
                    // so the change flag is set exactly when a year existed before.
                    if (string.IsNullOrEmpty(value))
                    {
                        if (bibliography.Year.HasValue)
                        {
                            if (value != bibliography.Year.ToString())
                            {
                                isSame = true;
                            }
                        }
                        bibliography.Year = null;
                        break;
                    }
                    if (DataFormat.IsNumber(value))
                    {
                        // Numeric input is forced to four characters. "20231" is cut to "2023".
                        // "99" becomes "", which int.Parse rejects, so the catch below clears the
                        // year.
                        if (value.Length > 4)
                        {
                            temp = value.Substring(0, 4);
                        }
                        else if (value.Length < 4)
                        {
                            temp = "";
                        }
                        else
                        {
                            temp = value;
                        }
                        try
                        {
                            // The flag is set before parsing. For "99" with a stored 2019, the
                            // record is flagged as changed and then ends with no year.
                            if (temp != bibliography.Year.ToString())
                            {
                                isSame = true;
                            }
                            bibliography.Year = int.Parse(temp);
                        }
                        catch
                        {
                            bibliography.Year = null;
                            return true;
                        }
                    }
                    else
                    {
                        // Non-numeric text also clears the year, and it counts as a change only if
                        // a year was stored.
                        if(bibliography.Year.HasValue)
                        {
                            isSame=true;
                        }
                        bibliography.Year = null;
                        temp = "";
                    }
                    break;
                case "Keywords":
                    // When normalization yields nothing, the method returns true but leaves the
                    // stored keywords and the flag untouched.
                    string[] Keywords = DataFormat.KeyWordDispose(value);
                    if (Keywords != null && Keywords.Length > 0)
                    {
                        // Arrays are compared by reference here, so a freshly built array differs
                        // from the stored one whatever its contents.
                        if (Keywords != bibliography.Keywords)
                        {
                            isSame = true;
                        }
                        bibliography.Keywords = Keywords;
                    }
                    else
                    {
                        return true;
                    }
                    break;
                case "ForeignKeywords":
                    string[] ForeignKeywords = DataFormat.KeyWordDispose(value);
                    if (ForeignKeywords != null && ForeignKeywords.Length > 0)
                    {
                        if (ForeignKeywords != bibliography.ForeignKeywords)
                        {
                            isSame = true;
                        }
                        bibliography.ForeignKeywords = ForeignKeywords;
                    }
                    else
                    {
                        return true;
                    }
                    break;
                case "Topics":
                    // Topics are split on both the ASCII comma and the full-width comma; for
                    // example, "a,b，c" gives {"a", "b", "c"}, and "" gives {""}.
                    string[] topics = value.Split(new char[] { ',', '，' });
                    if (topics != null && topics.Length > 0)
                    {
                        if (topics != bibliography.Topics)
                        {
                            isSame = true;
                        }
                        bibliography.Topics = topics;
                    }
                    else
                    {
                        return true;
                    }

                    break;
                case "Version":
                    // Nullable comparison is lifted, so two nulls count as equal and null against
                    // a number counts as different.
                    int? Version = DataFormat.VersionDispose(value);
                    try
                    {

                        if (Version != bibliography.Version)
                        {
                            isSame = true;
                        }
                        bibliography.Version = Version;
                        // The edition label is rebuilt from the parsed number, for example 3 to
                        // "ed.3rd".
                        temp = ShowVersionFormat(Version);
                    }
                    catch
                    {
                        return true;

                    }
                    break;
                case "PageScope":
                    // After normalization the page range is capped at ten characters; for example,
                    // an eleven-character result such as "123-4567890" is stored as "123-456789".
                    temp = DataFormat.PageScopeDispose(value);

                   if(!string.IsNullOrEmpty(temp)&&temp.Length>10)
                   {
                       temp = temp.Substring(0, 10);
                   }
                    if (temp != bibliography.PageScope)
                    {
                        isSame = true;
                    }
                    bibliography.PageScope = temp;
                    break;
                case "Star":
                    int star = 0;
                    // This is the inverse of the Star display. The blank dropdown entry and any
                    // other text give 0, which GetDisplay shows as empty.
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
                    break;
                case "Url":
                    // AccessedDate is stamped with local time only when the URL actually changes,
                    // so re-saving the same URL keeps the earlier access date.
                    if (value != bibliography.Url)
                    {
                        isSame = true;
                        bibliography.AccessedDate = DateTime.Now;
                    }
                    bibliography.Url = value;
                    break;
                default:
                    // An unhandled property name leaves the record unchanged and the flag false.
                    return false;
            }
            // True means the property was handled, whether or not its value changed; callers read
            // the out flag to tell which.
            return true;

        }

    }
}
