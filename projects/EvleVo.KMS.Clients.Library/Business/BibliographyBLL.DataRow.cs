/*
 * Turns one Bibliography model into a new row of the given DataTable so that it can be shown in a
 * list. Authors are joined into one name string and tags are read from BibTagBLL. A display string
 * comes from GetBibliographyShowStr, ShareCreator is filled from invite user info when it is
 * empty, and a fulltext type key is chosen from the extension of LocalFulltext. The method also
 * writes back into the bibliography passed in: Tags, ShareCreator and StatusFlags may change.
 * After that, every column of the row is copied from the model or from these derived values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Data.SQLite;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Analyzer;
using Ixririo.EvleVo.Tool;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 文献数据操作类
    /// </summary>
    public partial class BibliographyBLL
    {
		/// <summary>
        /// 将文献转换成数据行
        /// </summary>
        /// <param name="bibliography"></param>
        /// <returns>data row</returns>
        public DataRow SearchDataRowByBibliography(DataTable dt, EvleVo.KMS.Clients.Model.Bibliography bibliography)
        {
            // NewRow gives a row with dt's columns but does not add it to dt, so the caller must
            // add the returned row. Each column named below must exist in dt, or the indexer
            // throws.
            DataRow dr = dt.NewRow();
            BibTagBLL bibTagBLL = new BibTagBLL();
            StringBuilder strShow = new StringBuilder();
            // Holds the authors joined by commas: authors "Li" and "Wang" give "Li,Wang". It stays
            // empty when Authors is null or has no items.
            StringBuilder strAuthors = new StringBuilder();   //作者
            #region "mark-1"
            if (bibliography.Authors != null)
            {
                foreach (Author a in bibliography.Authors)
                {
                    // Each name is followed by a comma, so after the loop the text is "Li,Wang,"
                    // until the last character is cut below.
                    strAuthors.Append(a.FullName + ",");
                }
                if (strAuthors.Length > 0)
                {
                    // Removes only the trailing comma. The length check skips the removal when
                    // there were no authors, where Remove on an empty builder would throw.
                    strAuthors.Remove(strAuthors.Length - 1, 1);
                }
            }
            #endregion
            #region mark-2

            // Overwrites the caller's Tags with the tags stored for this BibliographyId, so the
            // object passed in is changed as well as the row.
            bibliography.Tags = bibTagBLL.GetTagsByBibliographyId(bibliography.BibliographyId).ToArray();
            StringBuilder strTag = new StringBuilder();
            // Each tag is followed by one space and the trailing space is kept, so tags "a" and
            // "b" become "a b ". With no tags the Tags column gets empty text.
            foreach (string s in bibliography.Tags)
            {
                strTag.Append(s + " ");
            } 
            #endregion

            //四个 p 的信息
            GetBibliographyShowStr(bibliography, strShow, strAuthors);
            //ShareCreator 为空时的处理
            if (string.IsNullOrEmpty(bibliography.ShareCreator))
            {
                // Looks up the invite user info by UserId. When nothing is found, ShareCreator
                // stays null or empty and is stored that way.
                InviteUserInfos inviteUserInfos = InviteUserInfosBLL.SelectItemByItemId(bibliography.UserId);
                if (inviteUserInfos != null)
                {
                    bibliography.ShareCreator = inviteUserInfos.UserName;
                }
            }
            //文件类型特殊处理
            string fileExtension = string.Empty;
            // The extension is only examined when a local fulltext path is set. Otherwise only the
            // not-downloaded case below can set a value.
            if (!string.IsNullOrEmpty(bibliography.LocalFulltext))
            {
                // Attachments only decide whether the extension check runs; the extension itself
                // always comes from LocalFulltext. With no FullText attachment, fileExtension
                // stays empty. With several, each pass computes the same value from the same path.
                List<Attachment> attachmentList = attachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
                foreach (Attachment att in attachmentList)
                {//按正文类型的附件来判断附件类型
                    if (att.Type == AttachmentType.FullText)
                    {
                        FileInfo fi = new FileInfo(bibliography.LocalFulltext);
                        // FileInfo.Extension includes the dot, and it is lowered so case does not
                        // matter: "Paper.PDF" gives ".pdf". A path with no extension gives "",
                        // which falls to the default case below.
                        String lower_extension = fi.Extension.ToLower();
                        //由于问题单：D1318122，要将所有上传的txt格式的图标独立为一个文件
                        if (lower_extension == ".txt" || lower_extension == ".doc" || lower_extension == ".docx" || lower_extension == ".pdf" || lower_extension == ".jpg" || lower_extension == ".gif" || lower_extension == ".bmp" || lower_extension == ".png" || lower_extension == ".wps" || lower_extension == ".caj" || lower_extension == ".ppt" || lower_extension == ".vsd" || lower_extension == ".rar" || lower_extension == ".mht" || lower_extension == ".xlsx" || lower_extension == ".mmap")
                        {
                            // Extensions in the list above are used as the type key unchanged.
                            fileExtension = lower_extension;
                        }
                        else
                        {
                            // Other extensions are mapped onto a key from the supported list, or
                            // onto ".chm" or "otherType".
                            switch (lower_extension)
                            {
                                case ".pptx":
                                    // For example "Slides.PPTX" gives ".pptx", which is shown as
                                    // ".ppt".
                                    lower_extension = ".ppt";
                                    break;
                                case ".xls":
                                    lower_extension = ".xlsx";
                                    break;
                                case ".html":
                                case ".mht":
                                case ".xhtml":
                                case ".htm":
                                    // All HTML-like pages share the ".mht" key.
                                    lower_extension = ".mht";
                                    break;
                                case ".tif"://增加了纸质图片的支持
                                    // Scanned ".tif" images are shown with the ".jpg" key.
                                    lower_extension = ".jpg";
                                    break;
                                case ".chm":
                                    lower_extension = ".chm";
                                    break;
                                default:
                                    // Any unmapped extension, such as ".zip" or an empty one,
                                    // becomes "otherType".
                                    lower_extension = "otherType";
                                    break;
                            }
                            fileExtension = lower_extension;
                        }
                    }
                }
            }
            else if (string.IsNullOrEmpty(bibliography.LocalFulltext) && bibliography.FileId != Guid.Empty)
            {
                // There is no local file but a FileId exists, so a file is known but has not been
                // downloaded locally.
                fileExtension = "notDownload";
            }
            if (fileExtension == "notDownload")
            {
                // The NoFile bit is OR'ed into the caller's StatusFlags before the row is filled.
                // This way both the StatusFlags column and the image key built from it include the
                // bit.
                bibliography.StatusFlags |= BibliographyStatusFlag.NoFile;
            }
            //static image
            string statusFlagsImg = string.Format("BibliographyStatusFlags_Image_{0}", (int)bibliography.StatusFlags);
            // Columns from here on are copied straight from the model, except for the derived
            // values noted below.
            dr[BibliographyBLL.BibInfoTableColumes.BibliographyOldIdColumn] = bibliography.BibliographyOldId;
            dr[BibliographyBLL.BibInfoTableColumes.LocalFulltextColumn] = bibliography.LocalFulltext;
            // This already includes any NoFile bit added above.
            dr[BibliographyBLL.BibInfoTableColumes.StatusFlagsColumn] = bibliography.StatusFlags;
            dr[BibliographyBLL.BibInfoTableColumes.ReadyStateColumn] = bibliography.ReadyState;
            dr[BibliographyBLL.BibInfoTableColumes.IsSampleColumn] = bibliography.IsSample;
            dr[BibliographyBLL.BibInfoTableColumes.ShareCreatorColumn] = bibliography.ShareCreator;
            dr[BibliographyBLL.BibInfoTableColumes.ReserveColumn] = bibliography.Reserve;
            dr[BibliographyBLL.BibInfoTableColumes.ReferenceCountColumn] = bibliography.ReferenceCount;
            dr[BibliographyBLL.BibInfoTableColumes.IsAuthorColumn] = bibliography.IsAuthor;
            dr[BibliographyBLL.BibInfoTableColumes.CitationsColumn] = bibliography.Citations;
            dr[BibliographyBLL.BibInfoTableColumes.ReferencesColumn] = bibliography.References;
            dr[BibliographyBLL.BibInfoTableColumes.LocalReferenceCountColumn] = bibliography.LocalReferenceCount;
            dr[BibliographyBLL.BibInfoTableColumes.NFIDColumn] = bibliography.NFID;
            dr[BibliographyBLL.BibInfoTableColumes.FileIdColumn] = bibliography.FileId;
            dr[BibliographyBLL.BibInfoTableColumes.UrlColumn] = bibliography.Url;
            dr[BibliographyBLL.BibInfoTableColumes.PublishDateColumn] = bibliography.PublishDate;
            dr[BibliographyBLL.BibInfoTableColumes.ModifiedDateColumn] = bibliography.ModifiedDate;
            dr[BibliographyBLL.BibInfoTableColumes.AccessedDateColumn] = bibliography.AccessedDate;
            dr[BibliographyBLL.BibInfoTableColumes.SharedColumn] = bibliography.Shared;
            dr[BibliographyBLL.BibInfoTableColumes.CommentsColumn] = bibliography.Comments;
            dr[BibliographyBLL.BibInfoTableColumes.StarColumn] = bibliography.Star;
            dr[BibliographyBLL.BibInfoTableColumes.SequenceNumberColumn] = bibliography.SequenceNumber;
            dr[BibliographyBLL.BibInfoTableColumes.FromNFColumn] = bibliography.FromNF;
            dr[BibliographyBLL.BibInfoTableColumes.AutoUpdateColumn] = bibliography.AutoUpdate;
            dr[BibliographyBLL.BibInfoTableColumes.AutoDownloadColumn] = bibliography.AutoDownload;
            dr[BibliographyBLL.BibInfoTableColumes.SourceColumn] = bibliography.Source;
            dr[BibliographyBLL.BibInfoTableColumes.IntegerityColumn] = bibliography.Integerity;
            dr[BibliographyBLL.BibInfoTableColumes.Custom1Column] = bibliography.Custom1;
            dr[BibliographyBLL.BibInfoTableColumes.Custom2Column] = bibliography.Custom2;
            dr[BibliographyBLL.BibInfoTableColumes.Custom3Column] = bibliography.Custom3;
            dr[BibliographyBLL.BibInfoTableColumes.Custom4Column] = bibliography.Custom4;
            dr[BibliographyBLL.BibInfoTableColumes.Custom5Column] = bibliography.Custom5;

            dr[BibliographyBLL.BibInfoTableColumes.CustomString1Column] = bibliography.CustomString1;
            dr[BibliographyBLL.BibInfoTableColumes.CustomString2Column] = bibliography.CustomString2;
            dr[BibliographyBLL.BibInfoTableColumes.CustomString3Column] = bibliography.CustomString3;
            dr[BibliographyBLL.BibInfoTableColumes.CustomString4Column] = bibliography.CustomString4;
            dr[BibliographyBLL.BibInfoTableColumes.CustomString5Column] = bibliography.CustomString5;
            dr[BibliographyBLL.BibInfoTableColumes.ShareDateColumn] = bibliography.ShareDate;
            dr[BibliographyBLL.BibInfoTableColumes.CreatorColumn] = bibliography.Creator;
            dr[BibliographyBLL.BibInfoTableColumes.TimestampColumn] = bibliography.Timestamp;
            dr[BibliographyBLL.BibInfoTableColumes.MediaEnColumn] = bibliography.MediaEn;
            dr[BibliographyBLL.BibInfoTableColumes.MediaAddressEnColumn] = bibliography.MediaAddressEn;
            dr[BibliographyBLL.BibInfoTableColumes.PublisherAddressEnColumn] = bibliography.PublisherAddressEn;
            dr[BibliographyBLL.BibInfoTableColumes.PublisherEnColumn] = bibliography.PublisherEn;
            // This same id was used above for the tag and attachment lookups.
            dr[BibliographyBLL.BibInfoTableColumes.BibliographyIdColumn] = bibliography.BibliographyId;
            dr[BibliographyBLL.BibInfoTableColumes.TypeColumn] = bibliography.Type;
            dr[BibliographyBLL.BibInfoTableColumes.LanguageColumn] = bibliography.Language;
            dr[BibliographyBLL.BibInfoTableColumes.TitleColumn] = bibliography.Title;
            dr[BibliographyBLL.BibInfoTableColumes.ForeignTitleColumn] = bibliography.ForeignTitle;
            dr[BibliographyBLL.BibInfoTableColumes.MediaColumn] = bibliography.Media;
            dr[BibliographyBLL.BibInfoTableColumes.JournalIdColumn] = bibliography.JournalId;
            dr[BibliographyBLL.BibInfoTableColumes.ISSNColumn] = bibliography.ISSN;
            dr[BibliographyBLL.BibInfoTableColumes.YearColumn] = bibliography.Year;
            dr[BibliographyBLL.BibInfoTableColumes.VolumeColumn] = bibliography.Volume;
            dr[BibliographyBLL.BibInfoTableColumes.IssueColumn] = bibliography.Issue;
            dr[BibliographyBLL.BibInfoTableColumes.DOIColumn] = bibliography.DOI;
            dr[BibliographyBLL.BibInfoTableColumes.MediaTypeColumn] = bibliography.MediaType;
            // This is the joined author text built at the start, not the model's Authors
            // collection.
            dr[BibliographyBLL.BibInfoTableColumes.AuthorsColumn] = strAuthors;
            dr[BibliographyBLL.BibInfoTableColumes.DutyPersonColumn] = bibliography.DutyPerson;
            dr[BibliographyBLL.BibInfoTableColumes.KeywordsColumn] = bibliography.Keywords;
            dr[BibliographyBLL.BibInfoTableColumes.ForeignKeywordsColumn] = bibliography.ForeignKeywords;
            dr[BibliographyBLL.BibInfoTableColumes.TopicsColumn] = bibliography.Topics;
            dr[BibliographyBLL.BibInfoTableColumes.AbstractColumn] = bibliography.Abstract;
            dr[BibliographyBLL.BibInfoTableColumes.ForeignAbstractColumn] = bibliography.ForeignAbstract;
            dr[BibliographyBLL.BibInfoTableColumes.CountryColumn] = bibliography.Country;
            dr[BibliographyBLL.BibInfoTableColumes.CLCColumn] = bibliography.CLC;
            dr[BibliographyBLL.BibInfoTableColumes.VersionColumn] = bibliography.Version;
            dr[BibliographyBLL.BibInfoTableColumes.PrintDateColumn] = bibliography.PrintDate;
            dr[BibliographyBLL.BibInfoTableColumes.PrintsColumn] = bibliography.Prints;
            dr[BibliographyBLL.BibInfoTableColumes.PageCountColumn] = bibliography.PageCount;
            dr[BibliographyBLL.BibInfoTableColumes.PageScopeColumn] = bibliography.PageScope;
            dr[BibliographyBLL.BibInfoTableColumes.WordsColumn] = bibliography.Words;
            dr[BibliographyBLL.BibInfoTableColumes.PicturesColumn] = bibliography.Pictures;
            dr[BibliographyBLL.BibInfoTableColumes.TablesColumn] = bibliography.Tables;
            dr[BibliographyBLL.BibInfoTableColumes.PlaceColumn] = bibliography.Place;
            dr[BibliographyBLL.BibInfoTableColumes.PressColumn] = bibliography.Press;
            dr[BibliographyBLL.BibInfoTableColumes.UserIdColumn] = bibliography.UserId;
            dr[BibliographyBLL.BibInfoTableColumes.HitsColumn] = bibliography.Hits;
            dr[BibliographyBLL.BibInfoTableColumes.FavoritesColumn] = bibliography.Favorites;
            // DateCreated is stored as formatted 24-hour text (year-month-day
            // hours:minutes:seconds). This differs from LastUpdate and the other dates, which are
            // stored as the values themselves.
            dr[BibliographyBLL.BibInfoTableColumes.DateCreatedColumn] = bibliography.DateCreated.ToString("yyyy-MM-dd HH:mm:ss");
            dr[BibliographyBLL.BibInfoTableColumes.LastUpdateColumn] = bibliography.LastUpdate;
            dr[BibliographyBLL.BibInfoTableColumes.DeletedColumn] = bibliography.Deleted;
            //显示
            dr[BibliographyBLL.BibInfoTableColumes.ShowStrColumn] = strShow;
            // The image key is built from the integer value of StatusFlags: a value of 5 gives
            // "BibliographyStatusFlags_Image_5".
            dr[BibliographyBLL.BibInfoTableColumes.StatusFlagsImgColumn] = statusFlagsImg;
            // This is one of the extensions or keys chosen above, "notDownload", "otherType", or
            // empty text when there is no local file and no FileId, or no FullText attachment.
            dr[BibliographyBLL.BibInfoTableColumes.FulltextTypeColumn] = fileExtension;
            // This is the space-separated tag text, with its trailing space.
            dr[BibliographyBLL.BibInfoTableColumes.TagsColumn] = strTag;

            // The row is returned detached; adding it to dt is left to the caller.
            return dr;
        }
    }
}
