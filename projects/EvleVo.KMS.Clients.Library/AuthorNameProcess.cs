/*
 * Turns raw author strings from bibliographic records into Author objects with surname, middle and
 * given parts, an English-form name and an organisation flag. The static constructor loads
 * FamilyName entries from DataSource into three shared lookup tables and fills the OrganMarked
 * keywords, and every parsing method reads those tables. AuthorsDispost normalises and splits a
 * delimited string, sends each piece to ChineseNameDisport or AlphabetNameDisport, and collects
 * authors with the NameOrder found for each. A second pass then orders the authors left NotSet by
 * the orders recorded for their co-authors. AuthorDispostNew runs the same two passes over Author
 * objects that are already split, and GetAuthorFullName rebuilds the display name from the parts
 * using IsSpell and the IsDefault setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 作者名处理类
    /// </summary>
    public class AuthorNameProcess
    {

        /// <summary>
        /// 中文姓氏
        /// </summary>
        private static Dictionary<string, FamilyName> ChineseFamilyNameCache = new Dictionary<string, FamilyName>();


        /// <summary>
        /// 英文姓氏
        /// </summary>
        private static Dictionary<string, FamilyName> EnglishFamilyNameCache = new Dictionary<string, FamilyName>();


        /// <summary>
        /// 英文分开式姓氏
        /// </summary>
        private static Dictionary<string, FamilyName> EnglishHyphenatedCache = new Dictionary<string, FamilyName>();


        /// <summary>
        /// 设置显示格式
        /// </summary>
        private static bool IsDefault = Setting.IsEditAuthornameFormat;

        /// <summary>
        /// 缩写名中的连字符
        /// </summary>
        private static Regex ShortNameRegex = new Regex("[A-Z]{1}\\s{0,}\\-[A-Z]{1}");

        /// <summary>
        /// Runs once, before the class is first used; field initialisers have already run by then,
        /// including OrganMarked's empty list and IsDefault's read of
        /// Setting.IsEditAuthornameFormat. An exception from DataSource is rethrown, and from a
        /// static constructor it reaches callers as a TypeInitializationException.
        /// </summary>
        static AuthorNameProcess()
        {
            try
            {
                // Entries with IsChina 1 go into the Chinese table under their exact text, entries
                // with 2 into the hyphenated table and any other value into the English table. For
                // a duplicate key the first entry read is kept.
                foreach (FamilyName nameEntry in DataSource.GetFamilyNames())
                {
                    if (nameEntry.IsChina == 1)
                    {
                        if (!ChineseFamilyNameCache.ContainsKey(nameEntry._FamilyName))
                        {
                            ChineseFamilyNameCache.Add(nameEntry._FamilyName, nameEntry);
                        }
                    }
                    else if (nameEntry.IsChina == 2)
                    {
                        // English keys are lower-cased here, and GetEnglishFamilyName and
                        // IsEnglishFamily lower-case their input to match. Chinese keys are
                        // compared exactly as stored.
                        if (!EnglishHyphenatedCache.ContainsKey(nameEntry._FamilyName.ToLower()))
                        {
                            EnglishHyphenatedCache.Add(nameEntry._FamilyName.ToLower(), nameEntry);
                        }
                    }
                    else
                    {
                        if (!EnglishFamilyNameCache.ContainsKey(nameEntry._FamilyName.ToLower()))
                        {
                            EnglishFamilyNameCache.Add(nameEntry._FamilyName.ToLower(), nameEntry);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }


            //添加组织机构需要标记的内容
            OrganMarked.Add("department");
            // OrganAuthorJudge matches these keywords against lower-cased words that contain
            // letters only.
            OrganMarked.Add("session");
            OrganMarked.Add("group");
            OrganMarked.Add("center");
            OrganMarked.Add("branch");
            OrganMarked.Add("office");
            OrganMarked.Add("organization");
            OrganMarked.Add("committee");
            OrganMarked.Add("council");
            OrganMarked.Add("bureau");
            OrganMarked.Add("university");
            OrganMarked.Add("school");
            OrganMarked.Add("institute");
            OrganMarked.Add("seminary");
            OrganMarked.Add("college");
            OrganMarked.Add("academy");
            OrganMarked.Add("ministry");
            OrganMarked.Add("co.");
            OrganMarked.Add("inc");
            OrganMarked.Add("company");
            OrganMarked.Add("corp.");
            OrganMarked.Add("corporation");
            OrganMarked.Add("division");
            OrganMarked.Add("firm");
            OrganMarked.Add("government");
            OrganMarked.Add("State");
            OrganMarked.Add("bank");
            OrganMarked.Add("association");
        }

        /// <summary>
        /// 处理作者名
        /// </summary>
        /// <param name="authorNames">作者字符串</param>
        /// <returns>作者集合</returns>
        public static Author[] AuthorsDispost(string authorNames, Guid bibliographyId)
        {
            // Null or empty input yields null, and any other input yields an array that may be
            // empty, so callers must handle both.
            if (string.IsNullOrEmpty(authorNames))
            {
                return null;
            }
            List<Author> authorResults = new List<Author>();
            // The catch at the end swallows every exception. authorResults is only filled in the
            // final loop, so a failure before that loop returns an empty array and a failure
            // inside it returns the authors moved so far.
            try
            {
                StringTool.SBCToDBC(ref authorNames);
                // Full-width Chinese punctuation is mapped to ASCII first, so the ';', ',' and '.'
                // tests below also see separators typed as '；', '，' or '。'.
                authorNames = ConvertPunctuation(authorNames);
                if (authorNames.Contains("&nbsp;"))
                {
                    // A literal "&nbsp;" entity, and the line and tab breaks below, all become
                    // ';', the separator the split below tries first.
                    authorNames = authorNames.Replace("&nbsp;", ";");
                }
                // CRLF is replaced before a lone LF. In the other order "A\r\nB" would become
                // "A\r;B" and keep a stray carriage return.
                if (authorNames.Contains("\r\n"))
                {
                    authorNames = authorNames.Replace("\r\n", ";");
                }
                if (authorNames.Contains("\n"))
                {
                    authorNames = authorNames.Replace("\n", ";");
                }
                if (authorNames.Contains("\t"))
                {
                    authorNames = authorNames.Replace("\t", ";");
                }
                if (authorNames.Contains(",and "))
                {
                    authorNames = authorNames.Replace(",and ", ";");
                }
                // ".&" and ".," must become ';' before every remaining '.' turns into a space. For
                // example "Brown J., Grey K." becomes "Brown J; Grey K." here and then "Brown J;
                // Grey K " below.
                if (authorNames.Contains(".&"))
                {
                    authorNames = authorNames.Replace(".&", ";");
                }
                if (authorNames.Contains(".,"))
                {
                    authorNames = authorNames.Replace(".,", ";");
                }
                if (authorNames.Contains("."))
                {
                    authorNames = authorNames.Replace(".", " ");
                }
                // " and " becomes ';' here, so input that contained it is split by the ';' branch
                // below.
                if (authorNames.Contains(" and "))
                {
                    authorNames = authorNames.Replace(" and ", ";");
                }

                string[] authorSection = null;

                // The first separator found decides the split, tested in the order ';', " and ", "
                // AND ", ','. ConvertToSeparator first folds the remaining '&' forms into that
                // separator, and empty pieces are dropped.
                if (authorNames.Contains(";"))
                {
                    authorNames = ConvertToSeparator(authorNames, ";");
                    authorSection = authorNames.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else if (authorNames.Contains(" and "))
                {
                    authorSection = authorNames.Split(new string[] { " and " }, StringSplitOptions.RemoveEmptyEntries);
                }
                else if (authorNames.Contains(" AND "))
                {
                    authorSection = authorNames.Split(new string[] { " AND " }, StringSplitOptions.RemoveEmptyEntries);
                }
                else if (authorNames.Contains(","))
                {
                    authorNames = ConvertToSeparator(authorNames, ",");
                    authorSection = authorNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    // When StringTool.GetLanguage reports NonCTStstem and there are exactly two
                    // comma pieces, the comma is read as a surname/given-name separator and the
                    // whole string stays one author, e.g. "Brown, Aa". Three or more pieces stay
                    // separate authors.
                    if (StringTool.GetLanguage(authorNames) == LanguageSystemEnum.NonCTStstem && authorSection.Length == 2)
                    {
                        authorSection = new string[1] { authorNames };
                    }
                }
                else
                {
                    authorSection = new string[1] { authorNames };
                }

                // A copy of the Chinese suffix list is passed to ChineseNameDisport so it can
                // recognise a piece that is nothing but a suffix, such as "等".
                List<string> nameSection = new List<string>();
                nameSection.AddRange(ChineseNameEnd);

                List<string> nameStrings = new List<string>();
                foreach (string str in authorSection)
                {
                    // A piece with a CJK ideograph may hold several names run together. The string
                    // overload of AuthorNameBySplit tokenises it, and the list overload regroups
                    // the tokens into names that IsChineseName accepts. If no name is recognised
                    // the piece is kept whole.
                    if (IsChineseCharacters(str))
                    {
                        List<string> splitSection = AuthorNameBySplit(AuthorNameBySplit(str));
                        if (splitSection.Count > 0)
                        {
                            nameStrings.AddRange(splitSection);
                        }
                        else
                        {
                            nameStrings.Add(str);
                        }
                    }
                    else
                    {
                        nameStrings.Add(str);
                    }
                }

                #region 作者集合
                // Maps each parsed author to the NameOrder found for it, where NotSet marks
                // authors whose surname position is settled in the second pass. The ContainsKey
                // checks skip an author that equals one already added under Author's own
                // comparison.
                Dictionary<Author, NameOrder> authors = new Dictionary<Author, NameOrder>();
                #endregion

                #region 姓名位置
                // Holds the distinct non-NotSet orders seen across the record. When exactly one is
                // present it is applied to the undecided authors, so they follow the convention of
                // their co-authors.
                List<NameOrder> orders = new List<NameOrder>();
                #endregion

                #region 切分并处理
                foreach (string str in nameStrings)
                {
                    // The untrimmed piece is tested for CJK but the trimmed one is parsed.
                    // ChineseNameDisport adds its own entries to authors, so nothing more is done
                    // for the piece here.
                    string name = str.Trim();
                    if (IsChineseCharacters(str))
                    {
                        ChineseNameDisport(name, bibliographyId, ref authors, nameSection, nameStrings.Count);
                        continue;
                    }

                    Author empty = null;
                    // A stand-alone "et al" piece becomes an "et al" author only when there are
                    // more than three name strings; with three or fewer it is dropped.
                    if (name.Trim().ToLower() == "et al" || name.ToLower() == ",et al")
                    {
                        if (nameStrings.Count > 3)
                        {
                            empty = new Author()
                            {
                                AuthorId = Guid.NewGuid(),
                                BibliographyId = bibliographyId,
                                FullName = "et al",
                                IsSpell = false,
                                IsOrganization = false
                            };

                            if (!authors.ContainsKey(empty))
                            {
                                authors.Add(empty, NameOrder.NotSet);
                            }
                        }
                        continue;
                    }
                    else
                    {
                        if (name.ToLower().EndsWith(" et al") || name.ToLower().EndsWith(",et al"))
                        {
                            if (nameStrings.Count > 2)
                            {
                                // "al" contains no 'e', so the last 'e' is the one that starts "et
                                // al", and Remove cuts from there. For example "Brown J et al"
                                // becomes "Brown J ", and an "et al" author is prepared to follow
                                // it; this needs more than two name strings.
                                int index = name.LastIndexOf('e');
                                if (index > -1 && index < name.Length)
                                {
                                    name = name.Remove(index);
                                    empty = new Author()
                                    {
                                        AuthorId = Guid.NewGuid(),
                                        BibliographyId = bibliographyId,
                                        FullName = "et al",
                                        IsSpell = false,
                                        IsOrganization = false
                                    };

                                }
                            }
                        }
                    }

                    NameOrder order = NameOrder.NotSet;
                    // AlphabetNameDisport splits the name into parts and reports where the surname
                    // stood. GetAuthorFullName then rebuilds FullName from those parts in display
                    // order.
                    Author author = AlphabetNameDisport(name.Trim(), bibliographyId, out order);
                    author.FullName = GetAuthorFullName(author, IsDefault);

                    // An empty rebuilt name means no parts and no FullName came back, so the raw
                    // text is used instead, with commas turned to spaces. A single word is tagged
                    // ChineseName, which keeps the second pass from reordering it; several words
                    // stay NotSet.
                    if (string.IsNullOrEmpty(author.FullName))
                    {
                        author.AuthorId = Guid.NewGuid();
                        author.BibliographyId = bibliographyId;
                        if (name.Contains(","))
                        {
                            name = name.Replace(",", " ");
                        }
                        author.FullName = name.Trim();
                        if (name.Trim().Contains(" "))
                        {
                            order = NameOrder.NotSet;
                        }
                        else
                        {
                            order = NameOrder.ChineseName;
                        }
                        if (!authors.ContainsKey(author))
                        {
                            authors.Add(author, order);
                        }
                        // ChineseName is recorded in orders as well. A record whose only recorded
                        // order is ChineseName therefore leaves its NotSet authors unchanged in
                        // the switch below.
                        if (!orders.Contains(order) && order != NameOrder.NotSet)
                        {
                            orders.Add(order);
                        }
                    }
                    else
                    {
                        author.AuthorId = Guid.NewGuid();
                        author.BibliographyId = bibliographyId;
                        if (!authors.ContainsKey(author))
                        {
                            authors.Add(author, order);
                        }
                        if (!orders.Contains(order) && order != NameOrder.NotSet)
                        {
                            orders.Add(order);
                        }
                    }
                    // The "et al" author split off above is inserted right after the author it was
                    // attached to.
                    if (empty != null)
                    {
                        if (!authors.ContainsKey(empty))
                        {
                            authors.Add(empty, NameOrder.NotSet);
                        }
                        if (!orders.Contains(order) && order != NameOrder.NotSet)
                        {
                            orders.Add(order);
                        }
                    }
                }


                // In the second pass, authors still NotSet, other than "et al" and organisations,
                // get their name parts from the word order of FullName.
                foreach (KeyValuePair<Author, NameOrder> entry in authors)
                {
                    if (entry.Value == NameOrder.NotSet && entry.Key.FullName != "et al" && !entry.Key.IsOrganization)
                    {
                        Author author = entry.Key;
                        #region 作者的名前置姓后置处理
                        // With no recorded order, or several conflicting ones, IsSpell decides:
                        // spelled names are read surname-first and all others surname-last.
                        if (orders.Count > 1 || orders.Count <= 0)
                        {
                            if (author.IsSpell)
                            {
                                FamilyNameFrontAuthor(ref author);
                            }
                            else
                            {
                                FamilyNameEndAuthor(ref author);
                            }
                        }
                        else
                        {
                            // A single recorded order is applied to every undecided author.
                            // ChineseName matches no case and leaves the author as parsed.
                            switch (orders[0])
                            {
                                case NameOrder.FamilyFront: FamilyNameFrontAuthor(ref author); break;
                                case NameOrder.FamilyEnd: FamilyNameEndAuthor(ref author); break;
                                default: break;
                            }

                        }
                        #endregion


                        #region 如果仍然没有英文名，则取其全名为英文名


                        // author is the same object as entry.Key, because the helpers above only
                        // set its properties. A missing FullNameEn is filled from
                        // PinYin.GetChinesePY for CJK names that are not organisations; otherwise
                        // it is copied from FullName.
                        if (string.IsNullOrEmpty(author.FullNameEn))
                        {
                            if (IsChineseCharacters(author.FullName))
                            {
                                if (!entry.Key.IsOrganization)
                                {
                                    entry.Key.FullNameEn = PinYin.GetChinesePY(author.FullName);
                                }
                            }
                            else
                            {
                                entry.Key.FullNameEn = entry.Key.FullName;
                            }
                        }
                        #endregion

                        authorResults.Add(author);
                    }
                    else
                    {
                        // Decided authors, "et al" and organisations get the same FullNameEn
                        // fallback. A CJK organisation is left without one.
                        if (string.IsNullOrEmpty(entry.Key.FullNameEn))
                        {
                            if (IsChineseCharacters(entry.Key.FullName))
                            {
                                if (!entry.Key.IsOrganization)
                                {
                                    entry.Key.FullNameEn = PinYin.GetChinesePY(entry.Key.FullName);
                                }
                            }
                            else
                            {
                                entry.Key.FullNameEn = entry.Key.FullName;
                            }
                        }
                        authorResults.Add(entry.Key);
                    }
                }
                #endregion
            }
            catch (Exception) { }
            return authorResults.ToArray();
        }

        /// <summary>
        /// 处理作者的全名 为 前缀作者名、中间作者名、作者姓 以及对应的拼音赋值
        /// </summary>
        /// <param name="author">作者名</param>
        /// <param name="fullName">全名称</param>
        public static void FullNameDispost(ref Author author, string fullName)
        {
            if (author == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(fullName))
            {
                return;
            }
            // A one-character name is taken as a surname alone.
            if (fullName.Length == 1)
            {
                author.Spell_LastName = GetSpellFamilName(fullName);
                author.LastName = fullName;
                author.FullNameEn = author.Spell_FirstName;
                return;
            }
            // For a two-character name XY, X is the surname and Y the given name, and FullNameEn
            // joins the two spellings with no space. Multi-character cached surnames are not
            // checked in this branch.
            if (fullName.Length == 2)
            {
                author.LastName = fullName.Substring(0, 1);
                author.Spell_LastName = GetSpellFamilName(author.LastName);
                author.FirstName = fullName.Substring(1, 1);
                author.Spell_FirstName = PinYin.GetChinesePY(author.FirstName);
                author.FullNameEn = author.Spell_LastName + author.Spell_FirstName;
                return;
            }

            if (fullName.Length > 2)
            {
                // For three or more characters, a cached surname that prefixes the name wins,
                // which allows multi-character surnames. The last character becomes the given name
                // and everything between becomes MiddleName. For example, a four-character name
                // starting with a cached two-character surname gives surname characters 0-1,
                // middle character 2 and given character 3. The first matching key met in the
                // dictionary's enumeration is used.
                foreach (KeyValuePair<string, FamilyName> entry in ChineseFamilyNameCache)
                {
                    if (fullName.Length >= entry.Key.Length)
                    {
                        string subSect = fullName.Substring(0, entry.Key.Length);
                        if (subSect == entry.Key)
                        {
                            author.LastName = subSect;
                            author.Spell_LastName = entry.Value.FamilyNamePinyin;
                            author.FirstName = fullName.Substring(fullName.Length - 1);
                            author.Spell_FirstName = PinYin.GetChinesePY(author.FirstName);
                            author.MiddleName = fullName.Substring(entry.Key.Length, fullName.Length - 1 - entry.Key.Length);
                            author.Spell_MiddleName = PinYin.GetChinesePY(author.MiddleName);
                            author.FullNameEn = author.Spell_LastName + author.Spell_MiddleName + author.Spell_FirstName;
                            return;
                        }
                    }
                }

                // With no cached prefix, the first character is the surname, the last is the given
                // name and the rest is the middle, e.g. ABC gives A, B, C.
                author.LastName = fullName.Substring(0, 1);
                author.Spell_LastName = GetSpellFamilName(author.LastName);
                author.FirstName = fullName.Substring(fullName.Length - 1);
                author.Spell_FirstName = PinYin.GetChinesePY(author.FirstName);
                author.MiddleName = fullName.Substring(1, fullName.Length - 2);
                author.Spell_MiddleName = PinYin.GetChinesePY(author.MiddleName);
                author.FullNameEn = author.Spell_LastName + author.Spell_MiddleName + author.Spell_FirstName;
            }
        }

        /// <summary>
        /// 英文名处理
        /// </summary>
        /// <param name="fullName">名字</param>
        /// <returns>可能组合情况</returns>
        public static List<string> EnglishNameDispost(string fullName)
        {
            List<string> englishNames = new List<string>();

            #region 获取拼音名
            string spellFullName = PinYin.GetChinesePY(fullName);
            englishNames.Add(spellFullName);
            #endregion

            #region 英文名
            englishNames.Add(fullName);
            #endregion

            if (IsChineseCharacters(fullName))
            {
                #region 姓氏
                string familyName = string.Empty;
                #endregion

                #region 名
                string middleNameSpell = string.Empty;
                #endregion

                #region 姓氏拼音
                string familyNameSpell = string.Empty;
                #endregion

                #region 名拼音缩写
                string middleNameShortSpell = string.Empty;
                #endregion


                // One character gives only a family spelling; two characters give a family
                // spelling and one given-name spelling.
                if (fullName.Length == 1)
                {
                    familyNameSpell = PinYin.GetChinesePY(fullName);
                }
                else if (fullName.Length == 2)
                {
                    familyNameSpell = PinYin.GetChinesePY(fullName.Substring(0, 1));
                    middleNameSpell = PinYin.GetChinesePY(fullName.Substring(1, 1));
                }
                else if (fullName.Length > 2)
                {
                    // Surname detection follows FullNameDispost: a cached prefix, or the first
                    // character when no key matches.
                    foreach (KeyValuePair<string, FamilyName> entry in ChineseFamilyNameCache)
                    {
                        if (fullName.Length >= entry.Key.Length)
                        {
                            string subSect = fullName.Substring(0, entry.Key.Length);
                            if (subSect == entry.Key)
                            {
                                familyName = subSect;
                                break;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(familyName))
                    {
                        familyName = fullName.Substring(0, 1);
                    }
                    familyNameSpell = PinYin.GetChinesePY(familyName).ToLower();
                    // Each remaining character is spelled on its own and the spellings are joined
                    // with spaces, once in full and once through the GetChinesePY overload called
                    // with true.
                    for (int i = familyName.Length; i < fullName.Length; i++)
                    {
                        middleNameSpell += PinYin.GetChinesePY(fullName[i].ToString()) + " ";
                        middleNameShortSpell += PinYin.GetChinesePY(fullName[i].ToString(), true) + " ";
                    }
                    if (middleNameSpell.EndsWith(" "))
                    {
                        middleNameSpell = middleNameSpell.TrimEnd(new char[] { ' ' });
                    }
                    if (middleNameShortSpell.EndsWith(" "))
                    {
                        middleNameShortSpell = middleNameShortSpell.TrimEnd(new char[] { ' ' });
                    }
                    middleNameSpell = middleNameSpell.ToLower();
                    middleNameShortSpell = middleNameShortSpell.ToLower();
                }
                // With family spelling f and given spellings a and b, the six full forms are "f a
                // b", "fab", "f ab", "a b f", "abf" and "ab f". The next six give the same shapes
                // built from the short spellings.
                englishNames.Add(familyNameSpell + " " + middleNameSpell);
                englishNames.Add((familyNameSpell + " " + middleNameSpell).Replace(" ", ""));
                englishNames.Add(familyNameSpell + " " + middleNameSpell.Replace(" ", ""));
                englishNames.Add(middleNameSpell + " " + familyNameSpell);
                englishNames.Add(middleNameSpell.Replace(" ", "") + familyNameSpell);
                englishNames.Add(middleNameSpell.Replace(" ", "") + " " + familyNameSpell);

                englishNames.Add(familyNameSpell + " " + middleNameShortSpell);
                englishNames.Add(familyNameSpell + " " + middleNameShortSpell.Replace(" ", ""));
                englishNames.Add(familyNameSpell + middleNameShortSpell.Replace(" ", ""));
                englishNames.Add(middleNameShortSpell + " " + familyNameSpell);
                englishNames.Add(middleNameShortSpell.Replace(" ", "") + " " + familyNameSpell);
                englishNames.Add(middleNameShortSpell.Replace(" ", "") + familyNameSpell);
            }
            return englishNames;
        }

        #region 标记参加编目的组织机构结果的关键字
        /// <summary>
        /// Public, shared and mutable. It is filled by the static constructor, which runs after
        /// this initialiser, and read by OrganAuthorJudge.
        /// </summary>
        public static List<string> OrganMarked = new List<string>();
        #endregion

        /// <summary>
        /// 字母名称处理
        /// </summary>
        /// <param name="name">名字</param>
        /// <returns>作者</returns>
        public static Author AlphabetNameDisport(string name, Guid bibliographyId, out NameOrder order)
        {
            Author author = new Author();
            string familyName = string.Empty;

            order = NameOrder.NotSet;

            List<string> nameSection = null;

            #region 先获取 姓前 中间名 名后 标识
            // Text before the first comma is taken as the surname; for example "Brown, Aa B" gives
            // "Brown" with FamilyFront.
            if (name.Contains(","))
            {
                string[] nameSect = name.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (nameSect.Length > 0)
                {
                    familyName = nameSect[0];
                    order = NameOrder.FamilyFront;
                }
            }

            // Commas and dots become spaces so the later word splits see only words. The surname
            // found above is still matched against the result by prefix: "Brown  Aa B" gives
            // MiddleName Aa and FirstName B.
            name = name.Replace(",", " ");
            name = name.Replace(".", " ");
            #endregion

            if (string.IsNullOrEmpty(familyName))
            {
                // Without a comma, GetEnglishFamilyName looks for a multi-word surname from the
                // hyphenated table at either end of the name; it returns null when nothing
                // matches.
                familyName = GetEnglishFamilyName(name, out order);
            }

            #region 如果含字母
            if (!string.IsNullOrEmpty(familyName))
            {
                // FullName is set only so the helper can cut the surname off it. If the helper
                // fails because nothing is left beside the surname, FullName is cleared again so
                // the later strategies start empty.
                author.FullName = name;
                switch (order)
                {
                    case NameOrder.FamilyEnd:
                        if (FamilyNameEndAuthor(ref author, familyName))
                        {
                            return author;
                        }
                        break;
                    case NameOrder.FamilyFront:
                        if (FamilyNameFrontAuthor(ref author, familyName))
                        {
                            return author;
                        }
                        break;
                    default:
                        break;
                }
                author.FullName = string.Empty;
            }
            #endregion

            #region 如果是一连串的字母
            // IsShort succeeds when the name has initials. For example "Brown J R" gives surname
            // "Brown", parts [J, R] and FamilyFront, so the result is LastName Brown, MiddleName J
            // and FirstName R.
            if (IsShort(name, out familyName, out nameSection, out order))
            {
                author.AuthorId = Guid.NewGuid();
                author.LastName = familyName.Trim();
                // IsSpell marks a surname that is a cached Chinese surname spelling, and
                // GetAuthorFullName then always puts that surname first.
                author.IsSpell = IsSpellFamilyName(familyName.Trim());

                if (nameSection != null)
                {
                    // One part becomes the given name. With two or more parts, the last one is the
                    // given name and the earlier ones, joined with spaces, form MiddleName.
                    if (nameSection.Count == 1)
                    {
                        author.FirstName = nameSection[0].Trim();
                    }
                    else if (nameSection.Count == 2)
                    {
                        if (order == NameOrder.FamilyEnd)
                        {
                            author.MiddleName = nameSection[0].Trim();
                            author.FirstName = nameSection[1].Trim();
                        }
                        else
                        {
                            author.MiddleName = nameSection[0].Trim();
                            author.FirstName = nameSection[1].Trim();
                        }
                    }
                    else
                    {
                        if (order == NameOrder.FamilyEnd)
                        {
                            author.FirstName = nameSection[nameSection.Count - 1].Trim();
                            for (int i = 0; i < nameSection.Count - 1; i++)
                            {
                                author.MiddleName += nameSection[i].Trim() + " ";
                            }
                            author.MiddleName = author.MiddleName.Trim();
                        }
                        else
                        {
                            author.FirstName = nameSection[nameSection.Count - 1].Trim();
                            for (int i = 0; i < nameSection.Count - 1; i++)
                            {
                                author.MiddleName += nameSection[i].Trim() + " ";
                            }
                            author.MiddleName = author.MiddleName.Trim();
                        }
                    }
                }
                return author;
            }
            #endregion

            #region 组织机构
            // The organisation flag is set but parsing continues, so an organisation still gets
            // name parts. The flag later keeps AuthorsDispost's second pass from reordering it.
            author.IsOrganization = OrganAuthorJudge(name, bibliographyId);
            #endregion

            #region 含中画线
            // If the name has a hyphen and IsManyPinyin rejects it, MidlineNameDisport takes a
            // hyphenated first or last word as the surname. If neither end word is hyphenated it
            // returns false, and the name skips the branch below and goes on to the word split
            // further down.
            if (name.Contains("-") && !PinYin.IsManyPinyin(name))
            {
                if (MidlineNameDisport(ref author, name, bibliographyId, out order))
                {
                    return author;
                }
            }

            #region 中间有中画线
            else if (name.Contains("-") && PinYin.IsManyPinyin(name))
            {
                // When IsManyPinyin accepts a hyphenated name, the first word without a hyphen is
                // the surname: FamilyFront if it is the first word, FamilyEnd otherwise. For
                // example "Aa Bb-Cc" gives LastName "Aa", MiddleName "Bb" and FirstName "Cc".
                string[] sections = name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int k = 0; k < sections.Length; k++)
                {
                    string str = sections[k];
                    if (!str.Contains("-"))
                    {
                        if (k == 0)
                        {
                            order = NameOrder.FamilyFront;
                        }
                        else
                        {
                            order = NameOrder.FamilyEnd;
                        }

                        author.LastName = str.Trim();
                        break;
                    }
                }

                // If every word has a hyphen, no surname is found, LastName becomes empty and the
                // remaining steps are skipped, leaving only IsSpell set.
                author.LastName = author.LastName == null ? "" : author.LastName;


                string restStr = string.Empty;
                if (!string.IsNullOrEmpty(author.LastName))
                {
                    restStr = name.Replace(author.LastName, "").Trim();
                }

                if (!string.IsNullOrEmpty(restStr))
                {
                    string[] mFirst = restStr.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    if (mFirst.Length > 0)
                    {
                        author.MiddleName = mFirst[0];
                        for (int i = 1; i < mFirst.Length; i++)
                        {
                            author.FirstName += mFirst[i] + " ";
                        }
                        author.FirstName = author.FirstName.Trim();
                    }
                }
                author.IsSpell = true;
                return author;
            }
            
            #endregion
            #endregion


            string[] authorNameSection = name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            bool hasPoly = PinYin.IsManyPinyin(name);

            #region 如果是包含拼音
            // Two or three words that IsManyPinyin accepts are read as a Chinese name written in
            // pinyin.
            if (authorNameSection.Length == 2 || authorNameSection.Length == 3)
            {
                if (hasPoly)
                {
                    author.IsSpell = true;
                    ChineseSpellNameDisport(ref author, authorNameSection, bibliographyId, out order);
                    return author;
                }
            }

            // For longer pinyin names, IsChineseFamilySpell collects words up to the first one
            // that is a cached surname spelling. If no word matches, or the match uses up every
            // word, the English rules apply. Otherwise the collected words form the surname and
            // the rest go to ChineseSpellNameDisport, which, with LastName already set, makes the
            // last word FirstName and the others MiddleName. For example, words A B C D with B
            // cached give LastName "A B", MiddleName "C" and FirstName "D".
            if (authorNameSection.Length > 3 && hasPoly)
            {
                string familyNameSpell = string.Empty;
                if (IsChineseFamilySpell(authorNameSection, out familyNameSpell))
                {
                    string[] familyNameSection = familyNameSpell.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (familyNameSection.Length == authorNameSection.Length)
                    {
                        EnglishAuthorNameDisport(ref author, authorNameSection, bibliographyId, out order);
                    }
                    else if (familyNameSection.Length < authorNameSection.Length)
                    {
                        author.IsSpell = true;
                        author.LastName = familyNameSpell;
                        string[] firstRestNameSection = new string[authorNameSection.Length - familyNameSection.Length];
                        int restIndex = 0;
                        for (int i = familyNameSection.Length; i < authorNameSection.Length; i++)
                        {
                            firstRestNameSection[restIndex] = authorNameSection[i];
                            restIndex++;
                        }
                        ChineseSpellNameDisport(ref author, firstRestNameSection, bibliographyId, out order);
                        // The order set inside ChineseSpellNameDisport is overwritten, because the
                        // surname here always stands at the front.
                        order = NameOrder.FamilyFront;
                    }
                }
                else
                {
                    EnglishAuthorNameDisport(ref author, authorNameSection, bibliographyId, out order);
                }
            }
            #endregion


            #region 不包含拼音
            else
            {
                // Single words, two or three words that IsManyPinyin rejects, and longer
                // non-pinyin names all go to the English rules.
                EnglishAuthorNameDisport(ref author, authorNameSection, bibliographyId, out order);
            }
            #endregion
            return author;
        }


        /// <summary>
        /// Handles one CJK piece for AuthorsDispost and adds its results straight into authors.
        /// total is the number of name strings in the record and decides whether a "等" marker
        /// author is added.
        /// </summary>
        private static void ChineseNameDisport(string authorName, Guid bibliographyId, ref Dictionary<Author, NameOrder> authors, List<string> nameSection, int total)
        {
            Author author = null;
            string name = authorName.Replace(" ", "");
            // A piece that is only a suffix containing "等" becomes a "等" author when total - 1 >
            // 2, i.e. with four or more pieces; otherwise it is dropped.
            if (nameSection.Contains(name) && name.Contains("等"))
            {
                if (total - 1 > 2)
                {
                    author = new Author()
                    {
                        AuthorId = Guid.NewGuid(),
                        BibliographyId = bibliographyId,
                        FullName = "等",
                        IsSpell = false,
                        IsOrganization = false
                    };
                    if (!authors.ContainsKey(author))
                    {
                        authors.Add(author, NameOrder.ChineseName);
                    }
                }
                return;
            }
            // The first suffix in ChineseNameEnd that ends the name is stripped, and longer
            // suffixes are listed before the shorter ones they end with, so "等主编" wins over "等".
            // TrimEnd with a char array keeps removing trailing characters that belong to the
            // suffix's character set, rather than removing one copy of the exact suffix.
            foreach (string endWord in ChineseNameEnd)
            {
                if (name.EndsWith(endWord))
                {
                    name = name.TrimEnd(endWord.ToCharArray());
                    // When the stripped suffix contains "等" and total is above two, a "等" author
                    // is created and added after the main author.
                    if (!endWord.Contains("等") || total <= 2)
                    {
                        break;
                    }
                    author = new Author()
                    {
                        AuthorId = Guid.NewGuid(),
                        BibliographyId = bibliographyId,
                        FullName = "等",
                        IsSpell = false,
                        IsOrganization = false
                    };
                    break;
                }
            }
            // Leading ChineseNameFont prefixes are stripped the same way: TrimStart removes any
            // leading characters from the prefix's character set.
            foreach (string fontWord in ChineseNameFont)
            {
                if (name.StartsWith(fontWord))
                {
                    name = name.TrimStart(fontWord.ToCharArray());
                }
            }
            Author au = new Author()
            {
                AuthorId = Guid.NewGuid(),
                BibliographyId = bibliographyId,
                FullName = name.Trim(),
                IsSpell = false,
                IsOrganization = false
            };
            // A result longer than five characters with no '·' or '.' is treated as an
            // organisation and not split into parts; anything else is split by FullNameDispost.
            if (!au.FullName.Contains("·") && !au.FullName.Contains(".") && au.FullName.Length > 5)
            {
                au.IsOrganization = true;
            }
            else
            {
                FullNameDispost(ref au, name.Trim());
            }



            if (!authors.ContainsKey(au))
            {
                authors.Add(au, NameOrder.ChineseName);
            }
            if (author != null)
            {
                if (!authors.ContainsKey(author))
                {
                    authors.Add(author, NameOrder.ChineseName);
                }
            }
        }

        /// <summary>
        /// Single-author variant used by AuthorDispostNew, and its order is always ChineseName. It
        /// returns null for a bare suffix piece containing "等", trims only the first matching
        /// suffix, never creates a "等" author, and treats any result over five characters as an
        /// organisation with FullNameEn from PinYin.GetChinesePY.
        /// </summary>
        private static Author ChineseNameDisport(string authorName, Guid bibliographyId, ref NameOrder order, List<string> nameSection)
        {
            string name = authorName.Replace(" ", "");
            order = NameOrder.ChineseName;

            #region 包含在集合中
            if (nameSection.Contains(name))
            {
                if(name.Contains("等"))
                {
                    return null;
                }
            }
            #endregion

            #region 中文后缀处理
            foreach (string endWord in ChineseNameEnd)
            {
                if (name.EndsWith(endWord))
                {
                    name = name.TrimEnd(endWord.ToCharArray());
                    break;
                }
            }
            #endregion

            #region 中文名处理
            Author author = new Author() { AuthorId = Guid.NewGuid(), BibliographyId = bibliographyId, FullName = name.Trim(), IsSpell = false, IsOrganization = false };
            if (author.FullName.Length > 5)
            {
                author.IsOrganization = true;
                author.FullNameEn = PinYin.GetChinesePY(author.FullName);
            }
            else
            {
                FullNameDispost(ref author, name.Trim());
            }
            #endregion
            return author;

        }



        /// <summary>
        /// 英文名处理
        /// </summary>
        /// <param name="name">名字</param>
        /// <returns>作者</returns>
        private static void EnglishAuthorNameDisport(ref Author author, string[] authorNameSection, Guid bibliographyId, out NameOrder order)
        {
            order = NameOrder.NotSet;
            if (authorNameSection != null && authorNameSection.Length > 0)
            {
                if (authorNameSection.Length == 1)
                {
                    author.FullName = authorNameSection[0].Trim();
                }
                else
                {
                    bool isFamilyStart = false;
                    bool isFamilyEnd = false;

                    #region 如果名称字数小于5，则判断是否能查询出
                    // Names of fewer than five words are checked against
                    // DataSource.GetCommonWordSource(). Names of five or more skip the check and
                    // are flagged as organisations at the bottom.
                    if (authorNameSection.Length < 5)
                    {
                        int count = GetCommonWordNumber(authorNameSection);

                        #region 如果普通片段小于一定比例 且 不是机构
                        // count and Length are both int, so the quotient is 0 unless every word is
                        // a common word. For example, 1 common word out of 3 gives 0 and the
                        // surname checks run, while 3 out of 3 gives 1 and marks an organisation,
                        // unless IsAuthorOrganization finds a word such as "ABCdef".
                        if ((count / authorNameSection.Length) < 0.5 || IsAuthorOrganization(authorNameSection))
                        {
                            isFamilyStart = IsEnglishFamily(authorNameSection[0]);
                            isFamilyEnd = IsEnglishFamily(authorNameSection[authorNameSection.Length - 1]);
                        }
                        else
                        {
                            author.IsOrganization = true;
                        }
                        #endregion
                    }
                    #endregion




                    // && binds tighter than ||, so this reads (start && end) || (end && !start),
                    // which is true whenever the last word is a known English surname. For
                    // example, "Aa B Brown" with Brown known gives LastName Brown, FirstName B,
                    // MiddleName Aa and FamilyEnd.
                    if (isFamilyStart && isFamilyEnd != false || isFamilyEnd && !isFamilyStart)
                    {
                        author.LastName = authorNameSection[authorNameSection.Length - 1].Trim();
                        if (authorNameSection.Length - 2 < authorNameSection.Length)
                        {
                            author.FirstName = authorNameSection[authorNameSection.Length - 2].Trim();
                        }

                        order = NameOrder.FamilyEnd;

                        string middleName = string.Empty;
                        for (int i = 0; i < authorNameSection.Length - 2; i++)
                        {
                            middleName += authorNameSection[i].Trim() + " ";
                        }
                        author.MiddleName = middleName.Trim();
                    }
                    else if (isFamilyStart && !isFamilyEnd)
                    {
                        // Only the first word is a known surname, so "Brown Aa B" gives LastName
                        // Brown, FirstName B, MiddleName Aa and FamilyFront.
                        author.LastName = authorNameSection[0].Trim();
                        author.FirstName = authorNameSection[authorNameSection.Length - 1].Trim();

                        order = NameOrder.FamilyFront;

                        string middleName = string.Empty;
                        for (int i = 1; i < authorNameSection.Length - 1; i++)
                        {
                            middleName += authorNameSection[i].Trim() + " ";
                        }
                        author.MiddleName = middleName.Trim();
                    }
                    else
                    {
                        // Reached when neither end word is a known surname, or when the
                        // common-word check was skipped. The words are joined back into FullName,
                        // and each two-character word equal to its upper-case form is split into
                        // two initials, so "JR Brown" becomes "J R Brown".
                        bool isShort = false;
                        foreach (string str in authorNameSection)
                        {
                            string converStr = str.ToUpper();
                            if (str.Trim().Length == 2 && str == converStr)
                            {
                                author.FullName += str.Trim()[0] + " ";
                                author.FullName += str.Trim()[1] + " ";
                                author.IsSpell = false;
                                isShort = true;
                            }
                            else
                            {
                                author.FullName += str.Trim() + " ";
                            }
                        }
                        author.FullName = author.FullName.Trim();
                        // After such a split the name is parsed again from the start, and the new
                        // Author replaces this one. When the split characters are capitals A-Z,
                        // the single initials make IsShort succeed unless an earlier strategy
                        // already handled the name, so the rerun does not come back here.
                        if (isShort)
                        {
                            author = AlphabetNameDisport(author.FullName, bibliographyId, out order);
                        }
                    }
                    // More than four words always marks an organisation, whatever was assigned
                    // above.
                    if (authorNameSection.Length > 4)
                    {
                        author.IsOrganization = true;
                    }
                }
            }
        }
        /// <summary>
        /// 中文拼音姓名处理
        /// </summary>
        /// <param name="name">名字</param>
        /// <returns>作者</returns>
        private static void ChineseSpellNameDisport(ref Author author, string[] authorNameSection, Guid bibliographyId, out NameOrder order)
        {
            #region 初始化姓名位置
            order = NameOrder.NotSet;
            #endregion


            #region 如果作者姓氏已确定
            // A preset LastName comes from the long-name path in AlphabetNameDisport: the last
            // word becomes the given name and the rest becomes MiddleName.
            if (!string.IsNullOrEmpty(author.LastName))
            {
                author.FirstName = authorNameSection[authorNameSection.Length - 1];
                for (int i = 0; i < authorNameSection.Length - 1; i++)
                {
                    author.MiddleName += authorNameSection[i].Trim() + " ";
                }
                author.MiddleName = author.MiddleName.Trim();
                return;
            }
            #endregion

            #region 针对第一个元素作为姓氏
            string familyName = string.Empty;
            // f tells whether the first word is a cached surname spelling; l is set below for the
            // last word.
            bool f = IsChineseFamilySpell(new string[] { authorNameSection[0] }, out familyName);
            #endregion

            #region 第二个元素作为姓氏
            bool l = false;
            #endregion

            if (authorNameSection.Length == 2)
            {
                l = IsChineseFamilySpell(new string[] { authorNameSection[1] }, out familyName);
                // If both words are surname spellings, the first is taken as the surname.
                if (l && f != false)
                {
                    author.LastName = authorNameSection[0].Trim();
                    author.FirstName = authorNameSection[1].Trim();
                    order = NameOrder.FamilyFront;
                }
                else if (!f && l != false)
                {
                    // Only the second word is a surname spelling, so it becomes the surname
                    // (FamilyEnd) and the first word is broken up with
                    // PinYin.GetManyCompositePinYin.
                    author.LastName = authorNameSection[1].Trim();
                    order = NameOrder.FamilyEnd;

                    Dictionary<int, string[]> composite = PinYin.GetManyCompositePinYin(authorNameSection[0]);
                    if (composite.Count > 0)
                    {
                        int index = 0;
                        List<string> firstNames = new List<string>();
                        foreach (string str in composite[index])
                        {
                            if (!firstNames.Contains(str))
                            {
                                firstNames.Add(str);
                            }
                        }
                        // The entry under key 0 is used when all its strings are equal; otherwise
                        // the entry under key Count - 1 is used. The chosen array's last string
                        // becomes FirstName and the earlier ones MiddleName, so {"Aa","Bb"} gives
                        // MiddleName Aa and FirstName Bb.
                        if (firstNames.Count != 1)
                        {
                            index = composite.Count - 1;
                        }

                        if (index > -1 && index < composite.Count)
                        {
                            author.FirstName = composite[index][composite[index].Length - 1];

                            for (int i = 0; i < composite[index].Length - 1; i++)
                            {
                                author.MiddleName += composite[index][i] + " ";
                            }
                            author.MiddleName = string.IsNullOrEmpty(author.MiddleName) ? string.Empty : author.MiddleName.Trim();
                        }
                    }
                }
                else if (f && !l)
                {
                    // Mirror case: only the first word is a surname spelling, so it becomes the
                    // surname (FamilyFront) and the second word is broken up the same way.
                    author.LastName = authorNameSection[0].Trim();
                    order = NameOrder.FamilyFront;
                    Dictionary<int, string[]> composite = PinYin.GetManyCompositePinYin(authorNameSection[1]);
                    if (composite.Count > 0)
                    {
                        int index = 0;
                        List<string> firstNames = new List<string>();
                        foreach (string str in composite[index])
                        {
                            if (!firstNames.Contains(str))
                            {
                                firstNames.Add(str);
                            }
                        }
                        if (firstNames.Count != 1)
                        {
                            index = composite.Count - 1;
                        }
                        if (index > -1 && index < composite.Count)
                        {
                            author.FirstName = composite[index][composite[index].Length - 1];

                            for (int i = 0; i < composite[index].Length - 1; i++)
                            {
                                author.MiddleName += composite[index][i] + " ";
                            }
                            author.MiddleName = author.MiddleName == null ? string.Empty : author.MiddleName.Trim();
                        }
                    }
                }
                else
                {
                    if (!l && !f)
                    {
                        EnglishAuthorNameDisport(ref author, authorNameSection, bibliographyId, out order);
                    }
                }
            }
            else if (authorNameSection.Length == 3)
            {
                l = IsChineseFamilySpell(new string[] { authorNameSection[2] }, out familyName);
                // For three words, a surname spelling in front wins whatever the last word is.
                // First, middle and last map to LastName, MiddleName and FirstName with
                // FamilyFront.
                if (l && f != false || !l && f != false)
                {
                    author.LastName = authorNameSection[0].Trim();
                    author.FirstName = authorNameSection[2].Trim();
                    author.MiddleName = authorNameSection[1].Trim();
                    order = NameOrder.FamilyFront;
                }
                else if (l && !f)
                {
                    // Only the last word is a surname spelling: LastName comes from the last word,
                    // FirstName from the middle and MiddleName from the first, with FamilyEnd.
                    order = NameOrder.FamilyEnd;
                    author.LastName = authorNameSection[2].Trim();
                    author.FirstName = authorNameSection[1].Trim();
                    author.MiddleName = authorNameSection[0].Trim();
                }
                else if (!l && !f)
                {
                    EnglishAuthorNameDisport(ref author, authorNameSection, bibliographyId, out order);
                }
            }
            else
            {
                EnglishAuthorNameDisport(ref author, authorNameSection, bibliographyId, out order);
            }
        }
        /// <summary>
        /// Uses a hyphenated end word as the surname. At the front it gives FamilyFront with the
        /// last word as FirstName; at the back it gives FamilyEnd with the first word as FirstName.
        /// Inner words are appended to MiddleName, each followed by a space, so "Aa-Bb Cc Dd" gives
        /// LastName Aa-Bb, MiddleName "Cc " and FirstName Dd. When neither end word has a hyphen it
        /// returns false and leaves the author unchanged.
        /// </summary>
        private static bool MidlineNameDisport(ref Author author, string authorName, Guid bibliographyId, out NameOrder order)
        {
            order = NameOrder.NotSet;
            bool isMidline = false;
            string[] authorSections = authorName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (authorSections.Length > 0)
            {
                if (authorSections[0].Contains("-"))
                {
                    author.LastName = authorSections[0];
                    author.FirstName = authorSections[authorSections.Length - 1];
                    order = NameOrder.FamilyFront;
                    isMidline = true;
                }
                else if (authorSections[authorSections.Length - 1].Contains("-"))
                {
                    author.LastName = authorSections[authorSections.Length - 1];
                    author.FirstName = authorSections[0];
                    order = NameOrder.FamilyEnd;
                    isMidline = true;
                }
                else
                {
                    return false;
                }
                for (int i = 1; i < authorSections.Length - 1; i++)
                {
                    author.MiddleName += authorSections[i] + " ";
                }
                author.IsSpell = PinYin.IsManyPinyin(authorName);
            }
            return isMidline;
        }


        #region 处理作者中的全名    格式:LastName+MiddleName+FirstName

        /// <summary>
        /// 处理作者名字格式
        /// </summary>
        /// <param name="authorArray">作者数组</param>
        /// <returns>作者数组</returns>
        public static Author[] AuthorDispostNew(Author[] authorArray, Guid bibliographyId)
        {
            if (authorArray == null)
            {
                return null;
            }

            #region 作者集合
            List<Author> authorResults = new List<Author>();
            #endregion

            #region 作者集合
            Dictionary<Author, NameOrder> authors = new Dictionary<Author, NameOrder>();
            #endregion

            #region 姓名位置
            List<NameOrder> orders = new List<NameOrder>();
            #endregion

            #region 中文后缀处理
            List<string> nameSection = new List<string>();
            nameSection.AddRange(ChineseNameEnd);
            #endregion

            foreach (Author author in authorArray)
            {
                if (!string.IsNullOrEmpty(author.FullName))
                {
                    if (author.IsOrganization)
                    {
                        // Only CJK organisations get FullNameEn filled here, and an existing value
                        // is kept.
                        if (string.IsNullOrEmpty(author.FullNameEn) && IsChineseCharacters(author.FullName))
                        {
                            author.FullNameEn = PinYin.GetChinesePY(author.FullName);
                        }
                        authorResults.Add(author);
                    }
                    else
                    {
                        #region 作者顺序初始化
                        NameOrder order = NameOrder.NotSet;
                        #endregion

                        #region 中英文分开处理

                        Author au = new Author();
                        if (IsChineseCharacters(author.FullName))
                        {
                            // The CJK overload returns null for a bare "等" piece, and the null
                            // check below skips it.
                            au = ChineseNameDisport(author.FullName, bibliographyId, ref order, nameSection);
                        }
                        else
                        {
                            // Any name ending in "et al" is skipped whole, so "Brown J et al"
                            // yields no author here, whereas AuthorsDispost keeps the "Brown J"
                            // part.
                            if (author.FullName.ToLower().Trim() == "et al" || author.FullName.ToLower().Trim() == ",et al" || author.FullName.ToLower().Trim().EndsWith("et al"))
                            {
                                continue;
                            }
                            else
                            {
                                if (author.FullName.Contains(","))
                                {
                                    author.FullName = author.FullName.Replace(",", " ");
                                }
                                if (string.IsNullOrEmpty(author.FullName))
                                {
                                    continue;
                                }
                                au = AlphabetNameDisport(author.FullName.Trim(), bibliographyId, out order);
                                au.FullName = GetAuthorFullName(au, IsDefault);
                                // Same fallback as in AuthorsDispost: the raw text is used, tagged
                                // ChineseName for one word and NotSet for several.
                                if (string.IsNullOrEmpty(au.FullName))
                                {
                                    au.AuthorId = Guid.NewGuid();
                                    au.BibliographyId = bibliographyId;
                                    au.FullName = author.FullName.Trim();
                                    if (au.FullName.Trim().Contains(" "))
                                    {
                                        order = NameOrder.NotSet;
                                    }
                                    else
                                    {
                                        order = NameOrder.ChineseName;
                                    }
                                }
                                else
                                {

                                    au.AuthorId = Guid.NewGuid();
                                    au.BibliographyId = bibliographyId;
                                }
                            }
                        }

                        if (au != null)
                        {
                            // Values supplied on the input override what parsing produced for
                            // FullNameEn, Organization and Email.
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                au.FullNameEn = author.FullNameEn;
                            }
                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                au.Organization = author.Organization;
                            }
                            if (!string.IsNullOrEmpty(author.Email))
                            {
                                au.Email = author.Email;
                            }
                            if (!authors.ContainsKey(au))
                            {
                                authors.Add(au, order);
                            }
                            if (!orders.Contains(order) && order != NameOrder.NotSet)
                            {
                                orders.Add(order);
                            }
                        }
                        #endregion
                    }
                }
            }

            foreach (KeyValuePair<Author, NameOrder> entry in authors)
            {
                if (entry.Value == NameOrder.NotSet && !entry.Key.IsOrganization)
                {
                    Author au = entry.Key;
                    NameOrder order = NameOrder.NotSet;

                    #region 作者的名前置姓后置处理
                    // A lone recorded order is applied directly only when it is FamilyEnd or
                    // FamilyFront. NotSet, several orders, or a lone ChineseName fall back to
                    // IsSpell, with spelled names read surname-first.
                    if (orders.Count == 1)
                    {
                        order = orders[0];
                    }
                    switch (order)
                    {
                        case NameOrder.FamilyEnd: FamilyNameEndAuthor(ref au); break;
                        case NameOrder.FamilyFront: FamilyNameFrontAuthor(ref au); break;
                        case NameOrder.NotSet:
                        case NameOrder.ChineseName: if (au.IsSpell) { FamilyNameFrontAuthor(ref au); } else { FamilyNameEndAuthor(ref au); } break;
                        default: break;
                    }
                    #endregion

                    authorResults.Add(au);
                }
                else
                {
                    // Every other entry gets FullNameEn from PinYin.GetChinesePY when it is
                    // missing, including non-CJK names, where AuthorsDispost copies FullName
                    // instead.
                    if (string.IsNullOrEmpty(entry.Key.FullNameEn))
                    {
                        entry.Key.FullNameEn = PinYin.GetChinesePY(entry.Key.FullName);
                    }
                    authorResults.Add(entry.Key);
                }
            }

            return authorResults.ToArray();
        }

        /// <summary>
        /// 判断是否组织机构
        /// </summary>
        /// <param name="authorName">名字</param>
        /// <returns>组织机构</returns>
        public static bool OrganAuthorJudge(string authorName, Guid bibliographyId)
        {
            if (!string.IsNullOrEmpty(authorName))
            {
                string newAuthorName = string.Empty;
                foreach (char ch in authorName.ToCharArray())
                {
                    if (!char.IsLetter(ch))
                    {
                        newAuthorName += " ";
                    }
                    else
                    {
                        newAuthorName += ch;
                    }
                }
                authorName = newAuthorName;
                string[] auArray = authorName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (auArray != null && auArray.Length >= 3)
                {
                    foreach (string str in auArray)
                    {
                        if (OrganMarked.Contains(str.ToLower()))
                        {
                            return true;
                        }
                    }
                    if (auArray.Length > 3)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取英文姓
        /// </summary>
        /// <param name="authorName">英文名</param>
        /// <returns>姓</returns>
        public static string GetEnglishFamilyName(string authorName, out NameOrder order)
        {
            order = NameOrder.NotSet;
            string familyNameStr = string.Empty;

            Dictionary<int, string> frontFamilys = new Dictionary<int, string>();
            Dictionary<int, string> endFamilys = new Dictionary<int, string>();

            string[] sections = authorName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (sections == null)
            {
                return null;
            }

            #region 从前面往后查找


            #region 前向
            #region 作家类 单词开头
            // Grows a prefix one word at a time, e.g. "aa", "aa bb", "aa bb cc", and records each
            // hit by its word count, keeping the first hit for each count.
            for (int i = 0; i < sections.Length; i++)
            {
                string sec = sections[i];
                familyNameStr += sec.ToLower().Trim() + " ";
                if (EnglishHyphenatedCache.ContainsKey(familyNameStr.Trim()))
                {

                    #region 英文姓氏字母数
                    int len = 0;
                    if (familyNameStr.Contains(" "))
                    {
                        len = familyNameStr.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length;
                    }
                    else
                    {
                        len = 1;
                    }
                    #endregion

                    if (!frontFamilys.ContainsKey(len))
                    {
                        frontFamilys.Add(len, familyNameStr.Trim());
                    }
                }
            }
            #endregion

            #region 作家类 单词非开头
            // Grows a suffix from the right in the same way, starting from an empty string.
            familyNameStr = string.Empty;
            for (int i = sections.Length - 1; i > -1; i--)
            {
                string sec = sections[i];
                familyNameStr = sec.ToLower().Trim() + " " + familyNameStr;
                if (EnglishHyphenatedCache.ContainsKey(familyNameStr.Trim()))
                {

                    #region 英文姓氏字母数
                    int len = 0;
                    if (familyNameStr.Contains(" "))
                    {
                        len = familyNameStr.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length;
                    }
                    else
                    {
                        len = 1;
                    }
                    #endregion

                    if (!endFamilys.ContainsKey(len))
                    {
                        endFamilys.Add(len, familyNameStr.Trim());
                    }
                }
            }
            #endregion

            #region 如果两个Key集合不包含相同的Key则返回最大值
            // maxLen ends as the largest word count among all the hits.
            int maxLen = 0;
            foreach (KeyValuePair<int, string> pair in frontFamilys)
            {
                if (maxLen < pair.Key)
                {
                    if (maxLen < sections.Length)
                    {
                        maxLen = pair.Key;
                    }
                }
            }

            foreach (KeyValuePair<int, string> pair in endFamilys)
            {
                if (maxLen < pair.Key)
                {
                    if (maxLen < sections.Length)
                    {
                        maxLen = pair.Key;
                    }
                }
            }


            // On equal length the suffix is preferred, giving FamilyEnd. For example "Aa Bb Cc"
            // with "bb cc" cached returns "bb cc"; FamilyNameEndAuthor then matches it
            // case-insensitively and takes LastName "Bb Cc" from the original text and FirstName
            // "Aa".
            if (endFamilys.ContainsKey(maxLen))
            {
                order = NameOrder.FamilyEnd;
                return endFamilys[maxLen];
            }
            else if (frontFamilys.ContainsKey(maxLen))
            {
                order = NameOrder.FamilyFront;
                return frontFamilys[maxLen];
            }
            #endregion

            #endregion


            #endregion
            return null;
        }

        /// <summary>
        /// 作者切分
        /// </summary>
        /// <param name="str">作者字符串</param>
        /// <returns>切分后的结果</returns>
        private static List<AuthorByCommonSplit> AuthorNameBySplit(string authorNames)
        {


            string backSplit = string.Empty;
            StringBuilder metadata = new StringBuilder();
            List<AuthorByCommonSplit> finalAuthors = new List<AuthorByCommonSplit>();
            for (int i = 0; i < authorNames.Length; i++)
            {
                char c = authorNames[i];
                if (c == '.' || c == ' ' || c == ',' || c == '-' || c == ';')
                {

                    if (metadata.ToString().TrimStart(new char[] { }).Length > 0)
                    {
                        AuthorByCommonSplit author = new AuthorByCommonSplit(metadata.ToString(), backSplit.ToString(), c.ToString());
                        finalAuthors.Add(author);
                        metadata = new StringBuilder();
                        backSplit = c.ToString();
                        continue;
                    }
                }
                if (c != '.' && c != ' ' && c != ',' && c != '-' && c != ';')
                {
                    metadata.Append(c);
                }


                // A token still open at the end of the string is flushed here, with the final
                // character itself passed as the closing value.
                if (i == authorNames.Length - 1 && metadata.ToString().Trim().Length > 0)
                {
                    AuthorByCommonSplit author = new AuthorByCommonSplit(metadata.ToString(), backSplit.ToString(), c.ToString());
                    finalAuthors.Add(author);
                    metadata = new StringBuilder();
                    backSplit = c.ToString();
                }

            }
            return finalAuthors;
        }

        /// <summary>
        /// 作者切分
        /// </summary>
        /// <param name="authorSplitSection">A/S 对象集合</param>
        /// <returns>切分后的结果</returns>
        private static List<string> AuthorNameBySplit(List<AuthorByCommonSplit> authorSplitSection)
        {
            List<string> authorNames = new List<string>();
            StringBuilder name = new StringBuilder();
            bool overFlag = false;
            if (authorSplitSection.Count == 1)
            {
                authorNames.Add(authorSplitSection[0].Metadata);
                return authorNames;
            }
            for (int i = 0; i < authorSplitSection.Count; i++)
            {
                AuthorByCommonSplit au = authorSplitSection[i];
                if (au.FrontSplit == "," || au.FrontSplit == ";" || au.FrontSplit == " ")
                {
                    if (overFlag)
                    {
                        authorNames.Add(name.ToString());
                        name = new StringBuilder();
                        overFlag = false;
                    }
                }
                name.Append(" " + au.Metadata);

                string tempNameStr = name.ToString();

                if (IsChineseName(tempNameStr))
                {
                    overFlag = true;
                }
                else
                {
                    if (overFlag)
                    {
                        authorNames.Add(name.ToString());
                        name = new StringBuilder();
                        overFlag = false;
                        continue;
                    }
                }

                if (i == authorSplitSection.Count - 1)
                {
                    if (overFlag)
                    {
                        authorNames.Add(name.ToString());
                        name = new StringBuilder();
                        overFlag = false;
                    }
                }
            }
            return authorNames;
        }
        #endregion


        #region 辅助方法
        /// <summary>
        /// 按照姓前格式进行处理
        /// </summary>
        /// <param name="author">作者</param>
        public static void FamilyNameFrontAuthor(ref Author author)
        {
            string[] fullSection = author.FullName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (fullSection.Length == 2)
            {
                author.LastName = fullSection[0];
                author.FirstName = fullSection[1];
            }
            else if (fullSection.Length > 2)
            {
                author.LastName = fullSection[0];
                author.FirstName = fullSection[fullSection.Length - 1];
                author.MiddleName = string.Empty;
                for (int i = 1; i < fullSection.Length - 1; i++)
                {
                    author.MiddleName += fullSection[i] + " ";
                }
            }
            author.FullName = GetAuthorFullName(author, IsDefault);
        }
        /// <summary>
        /// 按照姓后格式进行处理
        /// </summary>
        /// <param name="author">作者</param>
        public static void FamilyNameEndAuthor(ref Author author)
        {
            string[] fullSection = author.FullName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (fullSection.Length == 2)
            {
                author.LastName = fullSection[1];
                author.FirstName = fullSection[0];
            }
            else if (fullSection.Length > 2)
            {
                author.LastName = fullSection[fullSection.Length - 1];
                author.FirstName = fullSection[fullSection.Length - 2];
                author.MiddleName = string.Empty;
                for (int i = 0; i < fullSection.Length - 2; i++)
                {
                    author.MiddleName += fullSection[i] + " ";
                }
            }
            else if (fullSection.Length <= 1)
            {
                return;
            }
            author.FullName = GetAuthorFullName(author, IsDefault);
        }


        /// <summary>
        /// Splits FullName around a known leading surname, compared case-insensitively but copied
        /// with the original casing. It returns false when nothing follows the surname. If FullName
        /// does not start with the surname, no part is set and FullName is only rebuilt.
        /// </summary>
        public static bool FamilyNameFrontAuthor(ref Author author, string familyName)
        {
            string other = string.Empty;
            if (author.FullName.ToLower().Trim().StartsWith(familyName.ToLower().Trim()))
            {
                other = author.FullName.Trim().Substring(familyName.Trim().Length, author.FullName.Trim().Length - familyName.Trim().Length).Trim();
                if (string.IsNullOrEmpty(other))
                {
                    return false;
                }
                author.LastName = author.FullName.Trim().Substring(0, familyName.Trim().Length);
            }
            // A remainder of exactly two capitals is read as two initials, so "JR" becomes "J R".
            bool isDigital = Regex.IsMatch(other, "^[A-Z]{2}$");
            if (isDigital)
            {
                other = other[0] + " " + other[1];
            }
            string[] names = other.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 1)
            {
                author.FirstName = names[0];
            }
            else if (names.Length == 2)
            {
                author.MiddleName = names[0];
                author.FirstName = names[1];
            }
            else if (names.Length > 2)
            {
                author.FirstName = names[names.Length - 1];
                author.MiddleName = string.Empty;

                for (int i = 0; i < names.Length - 1; i++)
                {
                    author.MiddleName += names[i] + " ";
                }
            }
            author.FullName = GetAuthorFullName(author, IsDefault);
            return true;
        }


        /// <summary>
        /// Same split for a known trailing surname; for example "JR Brown" with "Brown" gives
        /// MiddleName J and FirstName R.
        /// </summary>
        public static bool FamilyNameEndAuthor(ref Author author, string familyName)
        {
            string other = string.Empty;
            if (author.FullName.ToLower().Trim().EndsWith(familyName.ToLower().Trim()))
            {
                other = author.FullName.Trim().Substring(0, author.FullName.Trim().Length - familyName.Trim().Length).Trim();
                if (string.IsNullOrEmpty(other))
                {
                    return false;
                }
                author.LastName = author.FullName.Trim().Substring(author.FullName.Trim().Length - familyName.Trim().Length);
            }
            bool isDigital = Regex.IsMatch(other, "^[A-Z]{2}$");
            if (isDigital)
            {
                other = other[0] + " " + other[1];
            }
            string[] names = other.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 1)
            {
                author.FirstName = names[0];
            }
            else if (names.Length == 2)
            {
                author.MiddleName = names[0];
                author.FirstName = names[1];
            }
            else if (names.Length > 2)
            {
                author.FirstName = names[names.Length - 1];
                author.MiddleName = string.Empty;

                for (int i = 0; i < names.Length - 1; i++)
                {
                    author.MiddleName += names[i] + " ";
                }
            }
            author.FullName = GetAuthorFullName(author, IsDefault);
            return true;
        }

        /// <summary>
        /// 是否包含中文
        /// </summary>
        /// <param name="chrStr">字符串</param>
        /// <returns>true:包含,false:不包含</returns>
        public static bool IsChineseCharacters(string chrStr)
        {
            // True if any character falls in U+4E00–U+9FA5, a range of the CJK Unified Ideographs
            // block. A new Regex is built on every call, and a null argument makes IsMatch throw.
            Regex regex = new Regex("[\u4e00-\u9fa5]");
            return regex.IsMatch(chrStr);

        }

        /// <summary>
        /// 中文姓名后缀
        /// </summary>
        private static string[] ChineseNameEnd = new string[] { "等主编", "等编著", "等编", "等著", "等责编", "等专家", "等教授", "等等", "等", "编著", "著", "主编", "责编", "编译", "编" };

        /// <summary>
        /// 从业开头
        /// </summary>
        private static string[] ChineseNameFont = new string[] { "本报记者", "记者" };

        /// <summary>
        /// 是否中文姓名
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>true:是,false:否</returns>
        private static bool IsChineseName(string str)
        {
            // The leading space that AuthorNameBySplit adds is trimmed before the suffix checks.
            str = str.Trim();
            if (str.EndsWith("等") && str.Length > 1)
            {
                str = str.Remove(str.Length - 2);
            }
            if (str.EndsWith("著") && str.Length > 1)
            {
                str = str.Remove(str.Length - 2);
            }
            if (str.EndsWith("等责编") && str.Length > 3)
            {
                str = str.Remove(str.Length - 4);
            }

            if (str.EndsWith("等专家") && str.Length > 3)
            {
                str = str.Remove(str.Length - 4);
            }
            if (str.EndsWith("等教授") && str.Length > 3)
            {
                str = str.Remove(str.Length - 4);
            }
            if (str.EndsWith("等主编") && str.Length > 3)
            {
                str = str.Remove(str.Length - 3);
            }
            if (str.EndsWith("主编") && str.Length > 2)
            {
                str = str.Remove(str.Length - 3);
            }
            if (str.EndsWith("责编") && str.Length > 2)
            {
                str = str.Remove(str.Length - 3);
            }
            if (str.EndsWith("等编") && str.Length > 2)
            {
                str = str.Remove(str.Length - 3);
            }
            if (str.EndsWith("等著") && str.Length > 2)
            {
                str = str.Remove(str.Length - 3);
            }
            // The remaining text counts as a Chinese name when it starts or ends with a cached
            // surname and has one or two characters beyond it. With surname X cached, "XY" and
            // "XYZ" qualify, while "X" and "XYZW" do not.
            foreach (KeyValuePair<string, FamilyName> pair in ChineseFamilyNameCache)
            {
                if (str.StartsWith(pair.Key) || str.EndsWith(pair.Key))
                {
                    if (str.Length <= pair.Key.Length + 2 && str.Length >= pair.Key.Length + 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// 检查名称是否为缩写名
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="familyName">姓氏</param>
        /// <param name="nameSection">名字</param>
        /// <returns>true:缩写,false:其他</returns>
        private static bool IsShort(string name, out string familyName, out List<string> nameSection, out NameOrder order)
        {
            // Decides whether an alphabetic name is written with initials, returning true when a
            // name of two or more words contains at least one initial. It outputs the surname, the
            // other parts in name order and where the surname stood.
            name = " " + name + " ";
            bool hasPoly = PinYin.IsManyPinyin(name);
            // Handles a hyphenated name that IsManyPinyin rejects. An initial-hyphen-initial
            // pattern such as "J-P" or "J -P" just loses its hyphens. Otherwise the name counts as
            // pinyin only if every word is accepted by IsManyPinyin or is a three-character
            // hyphenated word, and a pinyin name has all its hyphens replaced by spaces below.
            if (!hasPoly && name.Contains("-"))
            {
                if (ShortNameRegex.IsMatch(name))
                {
                    name = name.Replace("-", " ");
                }
                else
                {
                    string[] sy = name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    hasPoly = true;
                    foreach (string str in sy)
                    {
                        if (!PinYin.IsManyPinyin(str))
                        {
                            if (!(str.Contains("-") && str.Length == 3))
                            {
                                hasPoly = false;
                                break;
                            }
                        }
                    }
                }
            }
            if (hasPoly)
            {
                name = name.Replace("-", " ");
            }
            string[] authors = name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            order = NameOrder.NotSet;

            nameSection = new List<string>();
            Dictionary<int, string> dic = new Dictionary<int, string>();
            familyName = string.Empty;
            bool hasInitial = false;
            int familyIndex = -1;
            int index = -1;
            // A single token can never be an abbreviated name, so hasInitial stays false and the caller
            // falls through to the other strategies.
            if (authors.Length > 1)
            {

                #region 先设置姓氏
                // Sorts the words into kinds. A single capital is an initial. Two capitals form
                // initials when the name is not pinyin and the word is neither a known English
                // surname nor a Chinese surname spelling, and they are split into two only in a
                // two-word name. All other words become surname candidates keyed by position, and
                // index ends at the last initial.
                for (int i = 0; i < authors.Length; i++)
                {
                    string author = authors[i];
                    if (author.Length == 1 && Regex.IsMatch(author, "^[A-Z]{1}$"))
                    {
                        index = i;
                        nameSection.Add(author);
                        hasInitial = true;
                    }
                    else if (author.Length == 2 && Regex.IsMatch(author, "^[A-Z]{2}$") && !hasPoly && !IsEnglishFamily(author) && !IsSpellFamilyName(author))
                    {
                        if (authors.Length == 2)
                        {
                            nameSection.Add(author[0].ToString());
                            nameSection.Add(author[1].ToString());
                        }
                        index = i;
                        hasInitial = true;
                    }
                    else
                    {
                        if (!dic.ContainsKey(i))
                        {
                            dic.Add(i, author);
                        }
                    }
                }
                // The longest candidate standing first or last becomes the surname.
                foreach (KeyValuePair<int, string> pair in dic)
                {
                    if (pair.Key == 0 || pair.Key == authors.Length - 1)
                    {
                        if (pair.Value.Length > familyName.Length)
                        {
                            familyName = pair.Value;
                            familyIndex = pair.Key;
                        }
                    }
                }


                //解决姓氏拼音全大写类型的姓氏拼音问题
                if (string.IsNullOrEmpty(familyName))
                {
                    // With no candidate at either end, the first word is used when IsManyPinyin
                    // accepts the text and the last word otherwise. That word is removed from the
                    // initials if it was one of them.
                    if (PinYin.IsManyPinyin(name))
                    {
                        familyName = authors[0];
                    }
                    else
                    {
                        familyName = authors[authors.Length - 1];
                    }
                    if (nameSection.Contains(familyName))
                    {
                        nameSection.Remove(familyName);
                    }
                }


                if (hasInitial)
                {
                    // If the initials do not already cover every other word, an initial at the
                    // front puts the surname at the back (FamilyEnd) and an initial at the end
                    // puts it at the front (FamilyFront). The remaining words are then inserted
                    // near their positions, so "J Aa Brown" gives surname Brown, parts [J, Aa] and
                    // FamilyEnd.
                    if (nameSection.Count < authors.Length - 1)
                    {
                        if (index == 0)
                        {
                            familyName = authors[authors.Length - 1];
                            familyIndex = authors.Length - 1;
                            order = NameOrder.FamilyEnd;
                        }
                        else if (index == authors.Length - 1)
                        {
                            familyName = authors[0];
                            familyIndex = 0;
                            order = NameOrder.FamilyFront;
                        }
                        if (familyIndex == 0)
                        {
                            for (int i = 1; i < authors.Length; i++)
                            {
                                string auth = authors[i];
                                if (auth != familyName)
                                {
                                    if (!nameSection.Contains(auth))
                                    {
                                        if (nameSection.Count > i - 1)
                                        {
                                            nameSection.Insert(i - 1, auth);
                                        }
                                        else
                                        {
                                            nameSection.Add(auth);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < authors.Length - 1; i++)
                            {
                                string auth = authors[i];
                                if (auth != familyName)
                                {
                                    if (!nameSection.Contains(auth))
                                    {
                                        if (nameSection.Count > i)
                                        {
                                            nameSection.Insert(i, auth);
                                        }
                                        else
                                        {
                                            nameSection.Add(auth);
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // An order still NotSet comes from the surname's position: the first word
                    // gives FamilyFront and anything else gives FamilyEnd. For example "Brown J R"
                    // gives FamilyFront and "J Brown" gives FamilyEnd.
                    if (order == NameOrder.NotSet)
                    {
                        if (familyIndex == 0)
                        {
                            order = NameOrder.FamilyFront;
                        }
                        else
                        {
                            order = NameOrder.FamilyEnd;
                        }
                    }
                }

                #endregion

                #region 解决连字符问题
                if (!hasPoly)
                {
                    // For non-pinyin names with initials, a hyphenated word becomes the surname
                    // even when a word without a hyphen was chosen above.
                    if (hasInitial && name.Contains("-") && !familyName.Contains("-"))
                    {
                        foreach (string str in authors)
                        {
                            if (str.Contains("-"))
                            {
                                familyName = str;
                                break;
                            }
                        }
                    }
                }
                #endregion
            }
            return hasInitial;
        }

        /// <summary>
        /// 移除特殊符号
        /// </summary>
        /// <param name="converStr"></param>
        /// <returns></returns>
        private static string RemoveSpecialChar(string converStr)
        {
            // Keeps letters and the separators ' ', ',', ';', '-' and '.', dropping every other
            // character, so "Aa1(Bb)" becomes "AaBb".
            string result = string.Empty;
            foreach (char ch in converStr.ToCharArray())
            {
                if (char.IsLetter(ch))
                {
                    result += ch;
                }
                else if (ch == ' ' || ch == ',' || ch == ';' || ch == '-' || ch == '.')
                {
                    result += ch;
                }
            }
            return result;
        }


        /// <summary>
        /// 是否为中文姓氏拼音
        /// </summary>
        /// <param name="familyName">字符串</param>
        /// <returns>true:是,false:否</returns>
        private static bool IsChineseFamilySpell(string[] familyNameSection, out string familyName)
        {
            // Compares each word, lower-cased, with every cached Chinese surname spelling
            // lower-cased with spaces removed, so a cached "aa bb" matches the word "AaBb". It
            // stops at the first matching word, and familyName holds the words up to and including
            // it, or all words when none matches.
            bool isChina = false;
            familyName = string.Empty;
            if (familyNameSection.Length < 0)
            {
                return false;
            }
            for (int i = 0; i < familyNameSection.Length; i++)
            {
                familyName += (i > 0 ? " " : "") + familyNameSection[i];
                foreach (KeyValuePair<string, FamilyName> pair in ChineseFamilyNameCache)
                {
                    string fn = pair.Value.FamilyNamePinyin.ToLower().Replace(" ", "");
                    if (fn == familyNameSection[i].ToLower())
                    {
                        isChina = true;
                        break;
                    }
                }
                if (isChina)
                {
                    break;
                }
            }
            return isChina;
        }

        /// <summary>
        /// 是存在英文家族
        /// </summary>
        /// <param name="familyName">家族名</param>
        /// <returns>存在/不存在</returns>
        private static bool IsEnglishFamily(string familyName)
        {
            // Looks the word up, lower-cased and trimmed, in the table built from entries whose
            // IsChina is neither 1 nor 2.
            return EnglishFamilyNameCache.ContainsKey(familyName.ToLower().Trim());
        }

        /// <summary>
        /// 获取作者全名
        /// </summary>
        /// <param name="author">作者</param>
        /// <returns></returns>
        public static string GetAuthorFullName(Author author, bool isDefault)
        {

            // Joins MiddleName and FirstName with a space, then places LastName: always in front
            // for spelled names, and for others in front when isDefault is true and behind when it
            // is false. If every part is empty, FullName is returned unchanged. For example Brown,
            // J, R unspelled gives "Brown J R" or "J R Brown".
            string shortenName = string.Empty;
            if (author.IsSpell)
            {

                if (!string.IsNullOrEmpty(author.MiddleName))
                {
                    shortenName = author.MiddleName;
                }
                if (!string.IsNullOrEmpty(author.FirstName) && !string.IsNullOrEmpty(shortenName))
                {
                    shortenName = shortenName + " " + author.FirstName;
                }
                else if (!string.IsNullOrEmpty(author.FirstName) && string.IsNullOrEmpty(shortenName))
                {
                    shortenName = author.FirstName;
                }
                if (string.IsNullOrEmpty(author.LastName) && !string.IsNullOrEmpty(shortenName))
                {
                    return shortenName;
                }
                else if (!string.IsNullOrEmpty(author.LastName) && string.IsNullOrEmpty(shortenName))
                {
                    return author.LastName;
                }
                else if (!string.IsNullOrEmpty(author.LastName) && !string.IsNullOrEmpty(shortenName))
                {
                    return author.LastName + " " + shortenName;
                }
                else
                {
                    return author.FullName;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(author.MiddleName))
                {
                    shortenName = author.MiddleName;
                }
                if (!string.IsNullOrEmpty(author.FirstName) && !string.IsNullOrEmpty(shortenName))
                {
                    shortenName = shortenName + " " + author.FirstName;
                }
                else if (!string.IsNullOrEmpty(author.FirstName) && string.IsNullOrEmpty(shortenName))
                {
                    shortenName = author.FirstName;
                }
                if (string.IsNullOrEmpty(author.LastName) && !string.IsNullOrEmpty(shortenName))
                {
                    return shortenName;
                }
                else if (!string.IsNullOrEmpty(author.LastName) && string.IsNullOrEmpty(shortenName))
                {
                    return author.LastName;
                }
                else if (!string.IsNullOrEmpty(author.LastName) && !string.IsNullOrEmpty(shortenName))
                {
                    if (isDefault)
                    {
                        return author.LastName + " " + shortenName;
                    }
                    else
                    {
                        return shortenName + " " + author.LastName;
                    }
                }
                else
                {
                    return author.FullName;
                }
            }
        }

        /// <summary>
        /// 是不是拼音姓氏
        /// </summary>
        /// <param name="str">准备判断的字符</param>
        /// <returns>true:是,false:不是</returns>
        private static bool IsSpellFamilyName(string familyName)
        {
            // Single-word form of IsChineseFamilySpell.
            string family = string.Empty;
            return IsChineseFamilySpell(new string[] { familyName }, out family);
        }

        /// <summary>
        /// 转符号
        /// </summary>
        /// <param name="converStr">转换内容</param>
        /// <returns>转换后内容</returns>
        private static string ConvertPunctuation(string converStr)
        {
            // Maps full-width Chinese punctuation to ASCII one character at a time; the listed ‚ ‛
            // ＊ ＋ and all other characters are copied unchanged. Null or empty input is returned
            // as is.
            string returnString = "";
            if (string.IsNullOrEmpty(converStr))
            {
                return converStr;
            }
            char[] convStr = converStr.ToCharArray();
            foreach (char currentChar in convStr)
            {
                char replacement = ' ';

                switch (currentChar)
                {

                    case '‘':
                    case '’':
                        replacement = '\'';
                        break;
                    case '“':
                    case '”':
                        replacement = '"';
                        break;
                    case '。':
                        replacement = '.';
                        break;
                    case '，':
                        replacement = ',';
                        break;
                    case '：':
                        replacement = ':';
                        break;
                    case '；':
                        replacement = ';';
                        break;
                    case '？':
                        replacement = '?';
                        break;
                    case '【':
                        replacement = '[';
                        break;
                    case '】':
                        replacement = ']';
                        break;
                    case '（':
                        replacement = '(';
                        break;
                    case '）':
                        replacement = ')';
                        break;
                    case '‚':
                    case '‛':
                    case '＊':
                    case '＋':
                    default:
                        replacement = currentChar;
                        break;
                }

                returnString += replacement;
            }
            return returnString;
        }

        /// <summary>
        /// 缩略名处理
        /// </summary>
        /// <param name="removeStr"></param>
        /// <returns></returns>
        private static string RemovePunctuation(string removeStr)
        {
            // Replaces a word closed by ')' or ']', optionally opened by '(' or '[', with ';',
            // then turns '*' into a space and deletes digits, so "Brown(1)*" becomes "Brown; ".
            // Null or empty input returns null.
            if (string.IsNullOrEmpty(removeStr))
            {
                return null;
            }
            removeStr = Regex.Replace(removeStr, @"[\(|\[]?\w+[\)|\]]{1}", ";");
            if (removeStr.Contains("*"))
            {
                removeStr = removeStr.Replace("*", " ");
            }
            removeStr = Regex.Replace(removeStr, @"\d", "");
            return removeStr;
        }

        /// <summary>
        /// 转换为分割内容
        /// </summary>
        /// <param name="authors">作者</param>
        /// <param name="separator">分离符</param>
        /// <returns>作者</returns>
        private static string ConvertToSeparator(string authors, string separator)
        {
            // Folds " and ", "and " after the separator, and the '&' forms into the separator. The
            // spaced forms are replaced before the bare '&', so "A & B" becomes "A;B" rather than
            // "A ; B". Empty pieces from doubled separators are removed by the caller's split.
            if (authors.Contains(" and "))
            {
                authors = authors.Replace(" and ", separator);
            }
            if (authors.Contains(separator + "and "))
            {
                authors = authors.Replace(separator + "and ", separator);
            }
            if (authors.Contains(" & "))
            {
                authors = authors.Replace(" & ", separator);
            }
            if (authors.Contains(separator + "& "))
            {
                authors = authors.Replace(separator + "& ", separator);
            }
            if (authors.Contains("&"))
            {
                authors = authors.Replace("&", separator);
            }
            return authors;
        }

        private static int GetCommonWordNumber(string[] strSection)
        {
            // Counts the words whose lower-case form is in DataSource.GetCommonWordSource(), which
            // is called once per word; null input counts 0.
            int count = 0;
            if (strSection == null)
            {
                return count;
            }
            foreach (string str in strSection)
            {
                if (DataSource.GetCommonWordSource().Contains(str.ToLower()))
                {
                    count++;
                }
            }
            return count;
        }

        private static bool IsAuthorOrganization(string[] authorSection)
        {
            if (authorSection == null)
            {
                return false;
            }

            // True when some word of four or more characters is three or more capitals followed
            // only by lower-case letters, such as "ABCdef"; "ABC" and "ABcd" do not match.
            Regex regex = new Regex("^[A-Z]{3,}[a-z]+$");

            foreach (string str in authorSection)
            {
                if (str.Length >= 4)
                {
                    if (regex.IsMatch(str.Trim()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// 获取中文家族姓氏拼音
        /// </summary>
        /// <param name="familName">家族姓氏</param>
        /// <returns>家族姓氏拼音</returns>
        public static string GetSpellFamilName(string familName)
        {
            // Uses the cached spelling when the exact text is a cached Chinese surname, and
            // otherwise falls back to PinYin.GetChinesePY.
            if (ChineseFamilyNameCache.ContainsKey(familName))
            {
                return ChineseFamilyNameCache[familName].FamilyNamePinyin;
            }
            return PinYin.GetChinesePY(familName);
        }
        #endregion
    }
}
