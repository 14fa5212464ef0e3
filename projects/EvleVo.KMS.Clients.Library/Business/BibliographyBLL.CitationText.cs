/*
 * Builds the display text for one bibliography entry by appending its fields to a caller-supplied
 * StringBuilder, in an order chosen by the entry's Type. The caller supplies the author part
 * already formatted in authorStr. Each case writes that first, then the title and a bracketed
 * letter code for the type, then the optional fields that type uses, each with its own leading
 * separator. Null or empty text fields, and numeric Year or Version values of 0 in most cases, are
 * skipped along with their separator, so missing data leaves no stray punctuation. The method
 * returns nothing and only appends, so any text already in showStr stays in front of the new
 * citation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {

        /// <summary>
        /// Appends to showStr but never clears or reads it. authorStr is only read, and is copied
        /// verbatim, so any punctuation inside it is the caller's job. A Type that matches no case
        /// leaves showStr untouched, because the switch has no default. bibItem must not be null,
        /// since Type is read before any check.
        /// </summary>
        private static void GetBibliographyShowStr(EvleVo.KMS.Clients.Model.Bibliography bibItem, StringBuilder showStr, StringBuilder authorStr)
        {
            // Every case follows one skeleton: author, a period only when there is an author,
            // title, type code, then optional fields. The cases differ in which fields they
            // include, the separator each field gets, and whether some fields come before the type
            // code.
            switch (bibItem.Type)
            {
                case BibliographyType.Journal: //J期刊
                {
                        // Worked example for a journal. authorStr "AUTH", Title "Title", Media
                        // "Med", Year 2020, Volume "5", Issue "3", PageScope "10-20" and no Url
                        // give "AUTH.Title[J].Med,2020,5(3):10-20."
                        showStr.Append(authorStr);
                        // The separator depends on the built author text, not on the builder
                        // object. An empty author builder therefore adds no period, and the entry
                        // starts directly with the title. The same test opens every case below.
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[J]");
                        if (!string.IsNullOrEmpty(bibItem.Media))
                        {
                            showStr.Append("." + bibItem.Media);
                        }
                        // This reduces to Year having a value other than 0. Once the outer test
                        // has passed, the inner Year == null can never be true. A Year of 0 is
                        // treated like a missing year, and neither the comma nor the number is
                        // written.
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Volume))
                        {
                            showStr.Append("," + bibItem.Volume);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Issue))
                        {
                            // The issue goes in parentheses with no separator, so it sticks to the
                            // volume, as in ",5(3)". If there is no volume it follows the year
                            // directly.
                            showStr.Append("(" + bibItem.Issue + ")");
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            // The page range is introduced by a colon here. Other cases use a
                            // comma or parentheses instead.
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Url))
                        {
                            showStr.Append("." + bibItem.Url);
                        }
                        // The closing period is written even when every optional field is missing,
                        // e.g. "Title[J]."
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Degree://D学位论文
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[D]");
                        // Place and Media are joined as ".Place:Media" only when both are present.
                        // With just one of them, only that value is written after a period, e.g.
                        // ".Med". With neither, nothing is written.
                        if (!string.IsNullOrEmpty(bibItem.Place) && !string.IsNullOrEmpty(bibItem.Media))
                        {
                            showStr.Append("." + bibItem.Place + ":" + bibItem.Media);
                        }
                        else if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        else if (!string.IsNullOrEmpty(bibItem.Media))
                        {
                            showStr.Append("." + bibItem.Media);
                        }
                        // Same test as the journal year: only a non-zero Year is written.
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            // For this type the pages follow a comma rather than a colon.
                            showStr.Append("," + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Newspaper://N报纸
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[N]");
                        if (!string.IsNullOrEmpty(bibItem.Media))
                        {
                            showStr.Append("." + bibItem.Media);
                        }
                        // The newspaper date uses a fixed year-month-day pattern with hyphens.
                        // Other types that show PrintDate use its default string form instead.
                        if (bibItem.PrintDate != null)
                        {
                            showStr.Append("," + bibItem.PrintDate.Value.ToString("yyyy-MM-dd"));
                        }
                        if (!string.IsNullOrEmpty(bibItem.Volume))
                        {
                            showStr.Append("," + bibItem.Volume);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Issue))
                        {
                            // As with journals, the issue is parenthesised right after the volume.
                            showStr.Append("(" + bibItem.Issue + ")");
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            // The newspaper page range is also wrapped in parentheses, so volume,
                            // issue and pages can read like ",5(3)(2)".
                            showStr.Append("(" + bibItem.PageScope + ")");
                        }
                        if (!string.IsNullOrEmpty(bibItem.Url))
                        {
                            showStr.Append("." + bibItem.Url);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Dictionary://R工具书
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        // For reference works, Volume and Media come before the [R] code. The
                        // layout is "Title,Vol.Med[R].Place:Press,Year:pages."
                        if (!string.IsNullOrEmpty(bibItem.Volume))
                        {
                            showStr.Append("," + bibItem.Volume);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Media))
                        {
                            showStr.Append("." + bibItem.Media);
                        }
                        showStr.Append("[R]");
                        // Place, Press, Year and pages from here on use the same publication tail
                        // as the standard, patent, book, archive and collection cases.
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Standard://S标准
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        // Here Media is written before the title. When Media is null or empty the
                        // Append adds nothing, and the following period is skipped too, so the
                        // title follows the author separator directly.
                        showStr.Append(bibItem.Media);
                        if (!string.IsNullOrEmpty(bibItem.Media))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[S]");
                        // Version uses the same reduction as Year: it is written only when it has
                        // a value other than 0.
                        if (bibItem.Version != null && (bibItem.Version != 0 || bibItem.Version == null))
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        // A Year of 0 is skipped here as in the other cases.
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Patent://P专利
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);

                        // The country follows the title after a colon and the ISSN field after a
                        // comma, both before the type code, e.g. "Title:Country,Number[P]".
                        if (!string.IsNullOrEmpty(bibItem.Country))
                        {
                            showStr.Append(":" + bibItem.Country);
                        }
                        if (!string.IsNullOrEmpty(bibItem.ISSN))
                        {
                            showStr.Append("," + bibItem.ISSN);
                        }
                        showStr.Append("[P]");
                        // Version, place, press, year and pages follow in the same order as for
                        // standards.
                        if (bibItem.Version != null && (bibItem.Version != 0 || bibItem.Version == null))
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Conference://C会议录
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);

                        // For conference papers the type code comes right after the title. Every
                        // optional field follows it.
                        showStr.Append("[C]");
                        if (!string.IsNullOrEmpty(bibItem.Media))
                        {
                            // Media is introduced by a double slash rather than a period, e.g.
                            // "Title[C]//Proceedings.Place:Press,2019,pages."
                            showStr.Append("//" + bibItem.Media);
                        }
                        if (bibItem.Version != null && (bibItem.Version != 0 || bibItem.Version == null))
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        // Conference pages follow a comma, unlike the colon used by books and
                        // standards.
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append("," + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Book://M专著
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[M]");
                        // The responsible person is written after the type code and before the
                        // version, each with a leading period.
                        if (!string.IsNullOrEmpty(bibItem.DutyPerson))
                        {
                            showStr.Append("." + bibItem.DutyPerson);
                        }

                        // The version is written only when non-null and non-zero, as in the other
                        // cases that test it this way.
                        if (bibItem.Version != null && (bibItem.Version != 0 || bibItem.Version == null))
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Archive://Z
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        // After the code, the fields follow the book layout without the
                        // responsible person: version, place, press, year, pages.
                        showStr.Append("[Z]");
                        if (bibItem.Version != null && (bibItem.Version != 0 || bibItem.Version == null))
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        // Closing period, written in every case so far.
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Collection://G汇编
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        // Same field order and separators as the archive case. Only the type code
                        // differs.
                        showStr.Append("[G]");
                        if (bibItem.Version != null && (bibItem.Version != 0 || bibItem.Version == null))
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Bulletin://B
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[B]");
                        // PrintDate is concatenated through its default string form, not the fixed
                        // pattern used for newspapers. Its layout therefore follows that type's
                        // ToString.
                        if (bibItem.PrintDate != null)
                        {
                            showStr.Append("." + bibItem.PrintDate);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        // Media follows the place after a colon, so both together read
                        // ".Place:Med".
                        if (!string.IsNullOrEmpty(bibItem.Media))
                        {
                            showStr.Append(":" + bibItem.Media);
                        }
                        // Volume is the last optional field for bulletins and is preceded by a
                        // period.
                        if (!string.IsNullOrEmpty(bibItem.Volume))
                        {
                            showStr.Append("." + bibItem.Volume);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Other://O
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        // For this type the volume comes before the [O] code, giving
                        // "Title.Vol[O]".
                        if (!string.IsNullOrEmpty(bibItem.Volume))
                        {
                            showStr.Append("." + bibItem.Volume);
                        }
                        showStr.Append("[O]");
                        if (!string.IsNullOrEmpty(bibItem.DutyPerson))
                        {
                            showStr.Append("." + bibItem.DutyPerson);
                        }
                        // PrintDate is written in its default string form after a period, as in
                        // the bulletin case.
                        if (bibItem.PrintDate != null)
                        {
                            showStr.Append("." + bibItem.PrintDate);
                        }
                        // Pages follow a colon and end the optional fields.
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Ancient://K
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        // As with the [O] type, the volume comes before the code, giving
                        // "Title.Vol[K]".
                        if (!string.IsNullOrEmpty(bibItem.Volume))
                        {
                            showStr.Append("." + bibItem.Volume);
                        }
                        showStr.Append("[K]");
                        // Version, place and press follow the usual pattern. The date that follows
                        // comes from PrintDate rather than Year.
                        if (bibItem.Version != null && (bibItem.Version != 0 || bibItem.Version == null))
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Place))
                        {
                            showStr.Append("." + bibItem.Place);
                        }
                        if (!string.IsNullOrEmpty(bibItem.Press))
                        {
                            showStr.Append(":" + bibItem.Press);
                        }
                        // For this type the date is PrintDate in its default string form after a
                        // period, not a comma-separated Year.
                        if (bibItem.PrintDate != null)
                        {
                            showStr.Append("." + bibItem.PrintDate);
                        }
                        if (!string.IsNullOrEmpty(bibItem.PageScope))
                        {
                            showStr.Append(":" + bibItem.PageScope);
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Database:  //DB数据库
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[DB]");
                        // The database layout is year, then the publish date in parentheses with
                        // no separator, e.g. ",2020(date)". A Year of 0 drops only the year part.
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        // PublishDate is converted by its default string form inside the
                        // parentheses.
                        if (bibItem.PublishDate != null)
                        {
                            showStr.Append("(" + bibItem.PublishDate + ")");
                        }
                        showStr.Append(".");
                    }
                    break;
                case BibliographyType.Software://CP计算机程序
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        // As in the patent case, the country goes after a colon before the type
                        // code. Here the ISSN field is preceded by a period instead of a comma.
                        if (!string.IsNullOrEmpty(bibItem.Country))
                        {
                            showStr.Append(":" + bibItem.Country);
                        }
                        if (!string.IsNullOrEmpty(bibItem.ISSN))
                        {
                            showStr.Append("." + bibItem.ISSN);
                        }
                        showStr.Append("[CP]");
                        // Only null is tested here. A Version of 0 is written as ".0", unlike the
                        // cases that also test for 0.
                        if (bibItem.Version != null)
                        {
                            showStr.Append("." + bibItem.Version);
                        }
                        if (bibItem.Year != null && (bibItem.Year != 0 || bibItem.Year == null))
                        {
                            showStr.Append("," + bibItem.Year);
                        }
                        // The publish date is parenthesised right after the year, as in the
                        // database case.
                        if (bibItem.PublishDate != null)
                        {
                            showStr.Append("(" + bibItem.PublishDate + ")");
                        }
                        // This break sits inside the block, and no closing period is added. The
                        // text ends with whatever field was written last.
                        break;
                    }
                case BibliographyType.EBulletin://EB电子文献
                    {
                        showStr.Append(authorStr);
                        if (!string.IsNullOrEmpty(authorStr.ToString()))
                        {
                            showStr.Append(".");
                        }
                        showStr.Append(bibItem.Title);
                        showStr.Append("[EB]");
                        // The responsible person follows the [EB] code after a period.
                        if (!string.IsNullOrEmpty(bibItem.DutyPerson))
                        {
                            showStr.Append("." + bibItem.DutyPerson);
                        }
                        if (bibItem.PublishDate != null)
                        {
                            // The publish date is written as ".(date)" using its default string
                            // form.
                            showStr.Append(".(" + bibItem.PublishDate + ")");
                        }

                        if (bibItem.AccessedDate != null)
                        {
                            // The accessed date goes in square brackets directly after the
                            // previous field, with no separator.
                            showStr.Append("[" + bibItem.AccessedDate + "]");
                        }
                        if (!string.IsNullOrEmpty(bibItem.Url))
                        {
                            // The URL comes last after a period. This case adds no closing period
                            // afterwards, so the text ends with the URL, bracketed date or last
                            // field present.
                            showStr.Append("." + bibItem.Url);
                        }
                    }
                    break;
            }
        }

    }
}
