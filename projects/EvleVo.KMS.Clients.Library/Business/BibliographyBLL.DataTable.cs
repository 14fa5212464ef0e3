/*
 * Turns a list of bibliography records into a DataTable for binding, one row per non-null record.
 * It first creates a fixed set of named columns, then fills each row from the record's own fields
 * plus a few derived display values: a comma-joined author list, a space-joined tag list, a
 * display string built by GetBibliographyShowStr, a normalised full-text file type and a status
 * image key. To find the full-text type, the attachment lookup on attachmentBLL is queried for
 * records that have a local full-text path. The record's StatusFlags may gain the NotDownload flag
 * as a side effect, before the flag-derived columns are computed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;
using System.IO;

using Ixririo.EvleVo.Analyzer;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.AutoUpdateBibliography;
using EvleVo.Proofread.Server.Common.Interface;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {
        #region 绑定
        /// <summary>
        /// 按文献集绑定文件库record列表
        /// </summary>
        public DataTable SearchDataTableByBibliographies(List<Bibliography> list)
        {
            // Every column is added by name only, so each one gets the DataColumn default type of
            // string. The order of these Add calls is the contract for tb.Rows.Add further down,
            // which fills columns by position: adding, removing or moving a column here without
            // the same change to the argument list shifts every later value into the wrong column.
            DataTable tb = new DataTable();
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.BibliographyOldIdColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.LocalFulltextColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.StatusFlagsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ReadyStateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.IsSampleColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ShareCreatorColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ReserveColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ReferenceCountColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.IsAuthorColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CitationsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ReferencesColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.LocalReferenceCountColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.NFIDColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.FileIdColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.UrlColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PublishDateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ModifiedDateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.AccessedDateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.SharedColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CommentsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.StarColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.SequenceNumberColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.FromNFColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.AutoUpdateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.AutoDownloadColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.SourceColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.IntegerityColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.Custom1Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.Custom2Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.Custom3Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.Custom4Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.Custom5Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CustomString1Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CustomString2Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CustomString3Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CustomString4Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CustomString5Column);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ShareDateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CreatorColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.TimestampColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.MediaEnColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.MediaAddressEnColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PublisherAddressEnColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PublisherEnColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.BibliographyIdColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.TypeColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.LanguageColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.TitleColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ForeignTitleColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.MediaColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.JournalIdColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ISSNColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.YearColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.VolumeColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.IssueColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.DOIColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.MediaTypeColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.AuthorsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.DutyPersonColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.KeywordsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ForeignKeywordsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.TopicsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.AbstractColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ForeignAbstractColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CountryColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.CLCColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.VersionColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PrintDateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PrintsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PageCountColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PageScopeColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.WordsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PicturesColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.TablesColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PlaceColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.PressColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.UserIdColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.HitsColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.FavoritesColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.DateCreatedColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.LastUpdateColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.DeletedColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.ShowStrColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.StatusFlagsImgColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.FulltextTypeColumn);
            tb.Columns.Add(BibliographyBLL.BibInfoTableColumes.TagsColumn);

            // An empty list skips the loop and returns the table with all columns and no rows. The
            // list itself must not be null, because Count is read without a check.
            if (list.Count > 0)
            {
                foreach (Bibliography bib in list)
                {
                    // Null entries are skipped without adding a row, so the row count can be lower
                    // than list.Count and row indexes do not line up with list indexes.
                    if (bib != null)
                    {
                        Bibliography bibliography = bib;

                        // This builder starts empty and is filled only by GetBibliographyShowStr
                        // below; whatever it holds afterwards is what goes into the ShowStr
                        // column.
                        StringBuilder ShowStr = new StringBuilder();
                        // 作者
                        StringBuilder authorSB = new StringBuilder();
                        // A null Authors collection leaves authorSB empty, and the Authors column
                        // gets an empty value rather than failing.
                        if (bibliography.Authors != null)
                        {
                            foreach (var author in bibliography.Authors)
                            {
                                authorSB.Append(author.FullName + ",");
                            }
                            if (authorSB.Length > 0)
                            {
                                // Each name is appended with a trailing comma, so only the last
                                // comma is removed here. For example, authors A and B build "A,B,"
                                // and end up as "A,B". The Length check keeps Remove from running
                                // with a start index of -1 when the collection is empty.
                                authorSB.Remove(authorSB.Length - 1, 1);
                            }
                        }

                        // Tags are joined with a space after each one, and the trailing space is
                        // kept. Tags x and y give "x y ", and a null Tags collection gives an
                        // empty value.
                        StringBuilder tagBuilder = new StringBuilder();
                        if (bibliography.Tags != null)
                        {
                            foreach (var tag in bibliography.Tags)
                            {
                                tagBuilder.Append(tag + " ");
                            }
                        }

                        // Runs after authorSB is finished, so the joined author text is complete
                        // when it is handed over together with the record and the empty ShowStr
                        // builder.
                        GetBibliographyShowStr(bibliography, ShowStr, authorSB);

                        // Ends up with one of three kinds of value. It is a lower-case extension
                        // or the marker "otherType" when a local full-text file exists and has a
                        // FullText attachment. It is "notDownload" when there is no local path but
                        // FileId is set. Otherwise it stays empty.
                        string fulltextType = string.Empty;
                        if (!string.IsNullOrEmpty(bibliography.LocalFulltext))
                        {
                            // The attachment query runs only for records that have a local
                            // full-text path, once per such record, so a large list means one
                            // lookup per downloaded record.
                            List<Attachment> attachments = attachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
                            // The extension is always read from bibliography.LocalFulltext, not
                            // from the attachment. Several FullText attachments therefore all
                            // write the same value. If none of the attachments has type FullText,
                            // fulltextType stays empty even though a local path exists.
                            foreach (Attachment attachmentItem in attachments)
                            {
                                //如果attachment类型是全文
                                if (attachmentItem.Type == AttachmentType.FullText)
                                {
                                    // FileInfo is used only to parse the extension from the path
                                    // string. For example, a path ending in "Paper.PDF" yields
                                    // ".PDF", which becomes ".pdf" after ToLower, so matching
                                    // below does not depend on case.
                                    FileInfo File = new FileInfo(bibliography.LocalFulltext);
                                    string strFIleType = File.Extension.ToLower();
                                    if (strFIleType != null)
                                    {
                                        // Extensions in this first list are used exactly as found.
                                        // The outer default branch handles every other extension,
                                        // either mapping it to one of the listed types, keeping
                                        // ".chm", or falling back to "otherType".
                                        switch (strFIleType)
                                        {
                                            //判断是下面这些类型则直接赋值显示下载的全文类型
                                            case ".txt":
                                            case ".doc":
                                            case ".docx":
                                            case ".pdf":
                                            case ".jpg":
                                            case ".gif":
                                            case ".bmp":
                                            case ".png":
                                            case ".wps":
                                            case ".caj":
                                            case ".ppt":
                                            case ".vsd":
                                            case ".rar":
                                            case ".mht":
                                            case ".xlsx":
                                            case ".mmap":
                                                fulltextType = strFIleType;
                                                break;
                                            default:
                                                // Maps related formats onto a listed type. For
                                                // example, ".pptx" becomes ".ppt", ".xls" becomes
                                                // ".xlsx", ".htm", ".html" and ".xhtml" become
                                                // ".mht", and ".tif" becomes ".jpg", while ".chm"
                                                // keeps its own value.
                                                switch (strFIleType)
                                                {
                                                    case ".pptx":
                                                        strFIleType = ".ppt";
                                                        break;
                                                    case ".xls":
                                                        strFIleType = ".xlsx";
                                                        break;
                                                    case ".html":
                                                    case ".mht":
                                                    case ".xhtml":
                                                    case ".htm":
                                                        strFIleType = ".mht";
                                                        break;
                                                    case ".tif":
                                                        strFIleType = ".jpg";
                                                        break;
                                                    case ".chm":
                                                        strFIleType = ".chm";
                                                        break;
                                                    default:
                                                        // Catches any extension not named above, including a
                                                        // path with no extension at all. In that case
                                                        // FileInfo.Extension is an empty string, which lands
                                                        // here as "otherType".
                                                        strFIleType = "otherType";
                                                        break;
                                                }
                                                fulltextType = strFIleType;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        //判断是尚未下载的全文
                        else if (string.IsNullOrEmpty(bibliography.LocalFulltext) && bibliography.FileId != Guid.Empty)
                        {
                            //为标识为notDownload的类型
                            fulltextType = "notDownload";
                        }

                        // Adds the NotDownload bit with a bitwise OR, so any flags already set are
                        // kept. This has to happen before imgType and the StatusFlags column value
                        // are computed, because both are taken from StatusFlags and would
                        // otherwise miss the not-downloaded state.
                        if (fulltextType == "notDownload")
                        {
                            //尚未下载
                            bibliography.StatusFlags = bibliography.StatusFlags | BibliographyStatusFlag.NotDownload;
                        }

                        #region 文件库图片
                        // Builds a key from the integer value of the combined flags. For example,
                        // flags with value 3 give "BibliographyStatusFlags_Image_3", so each flag
                        // combination has its own key, and that key goes into the StatusFlagsImg
                        // column.
                        string imgType = string.Format("BibliographyStatusFlags_Image_{0}", (int)bibliography.StatusFlags);
                        #endregion

                        // Values are matched to columns purely by position, in the same order as
                        // the Add calls at the top. The StatusFlags value is stored as the
                        // character 65 places past the flag number: flags 0 give 'A', 1 gives 'B'
                        // and 3 gives 'D'. DateCreated is the only date passed as text, fixed to
                        // the yyyy-MM-dd HH:mm:ss pattern (a 19-character value), while the other
                        // dates are passed as they are. authorSB, ShowStr and tagBuilder are
                        // passed as StringBuilder objects rather than strings.
                        tb.Rows.Add(
                        bibliography.BibliographyOldId,
                        bibliography.LocalFulltext,
                        (char)((int)bibliography.StatusFlags + 65),
                        bibliography.ReadyState,
                        bibliography.IsSample,
                        bibliography.ShareCreator,
                        bibliography.Reserve,
                        bibliography.ReferenceCount,
                        bibliography.IsAuthor,
                        bibliography.Citations,
                        bibliography.References,
                        bibliography.LocalReferenceCount,
                        bibliography.NFID,
                        bibliography.FileId,
                        bibliography.Url,
                        bibliography.PublishDate,
                        bibliography.ModifiedDate,
                        bibliography.AccessedDate,
                        bibliography.Shared,
                        bibliography.Comments,
                        bibliography.Star,
                        bibliography.SequenceNumber,
                        bibliography.FromNF,
                        bibliography.AutoUpdate,
                        bibliography.AutoDownload,
                        bibliography.Source,
                        bibliography.Integerity,
                        bibliography.Custom1,
                        bibliography.Custom2,
                        bibliography.Custom3,
                        bibliography.Custom4,
                        bibliography.Custom5,
                        bibliography.CustomString1,
                        bibliography.CustomString2,
                        bibliography.CustomString3,
                        bibliography.CustomString4,
                        bibliography.CustomString5,
                        bibliography.ShareDate,
                        bibliography.Creator,
                        bibliography.Timestamp,
                        bibliography.MediaEn,
                        bibliography.MediaAddressEn,
                        bibliography.PublisherAddressEn,
                        bibliography.PublisherEn,
                        bibliography.BibliographyId,
                        bibliography.Type,
                        bibliography.Language,
                        bibliography.Title,
                        bibliography.ForeignTitle,
                        bibliography.Media,
                        bibliography.JournalId,
                        bibliography.ISSN,
                        bibliography.Year,
                        bibliography.Volume,
                        bibliography.Issue,
                        bibliography.DOI,
                        bibliography.MediaType,
                        authorSB,
                        bibliography.DutyPerson,
                        bibliography.Keywords,
                        bibliography.ForeignKeywords,
                        bibliography.Topics,
                        bibliography.Abstract,
                        bibliography.ForeignAbstract,
                        bibliography.Country,
                        bibliography.CLC,
                        bibliography.Version,
                        bibliography.PrintDate,
                        bibliography.Prints,
                        bibliography.PageCount,
                        bibliography.PageScope,
                        bibliography.Words,
                        bibliography.Pictures,
                        bibliography.Tables,
                        bibliography.Place,
                        bibliography.Press,
                        bibliography.UserId,
                        bibliography.Hits,
                        bibliography.Favorites,
                        bibliography.DateCreated.ToString("yyyy-MM-dd HH:mm:ss"),
                        bibliography.LastUpdate,
                        bibliography.Deleted,
                        ShowStr,
                        imgType,
                        fulltextType,
                        tagBuilder
                        );
                    }

                }
            }
            // The table holds no primary key or constraints, so records with the same
            // BibliographyId each produce their own row.
            return tb;
        }
        #endregion
    }
}
