/*
 * Stores and loads bibliography records in the Bibliography table, turning model objects into
 * parameterized SQL commands and turning result rows back into model objects. Each method gets its
 * own Database from DatabaseFactory for the current UserId, runs one command and disposes it, so
 * nothing is shared between calls except the indexDAL field. Insert, Update and Delete raise
 * DataChangeEvent notifications after writing. Update reads the stored row before overwriting it,
 * so listeners receive both the old and the new state. Single-row lookups stream through an
 * IDataReader mapper, while set queries load a DataSet and go through a DataRow mapper that is
 * more tolerant of empty or malformed columns. Two extra queries find rows that have a file id but
 * no local full text.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    using Clients = EvleVo.KMS.Clients.Model;

    /// <summary>
    /// Overrides the generic PhysicalData contract for the Bibliography model. UserId comes from
    /// the base class and selects which database every command runs against.
    /// </summary>
    public class BibliographyDAL : PhysicalData<Clients.Bibliography>,IBibliographyDAL
    {
        /// <summary>
        /// The column list here is repeated in the INSERT and in the list SELECT. Both mappers read
        /// columns by name, so the order of the list does not matter, but every column a mapper
        /// indexes must appear here or the mapper throws. "References" is quoted because REFERENCES
        /// is an SQL keyword.
        /// </summary>
        private const string SQL_SELECT_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYID = "SELECT BibliographyId, BibliographyOldId, Type, MediaType, Language, Title, ForeignTitle, IsAuthor, Comments, Star, Media, ISSN, Year, Volume, Issue, PageScope, DOI, DutyPerson, Abstract, ForeignAbstract, Country, CLC, Version, Press, Place, Prints, PrintDate, PublishDate, ModifiedDate, AccessedDate, ReferenceCount, \"References\", Url, LocalFulltext, PageCount, Words, Pictures, Tables, Citations, LocalReferenceCount, NFID, FileID, Shared, AutoUpdate, AutoDownload, Source, Integerity, Deleted, DateCreated, LastUpdate, Custom1, Custom2, Custom3, Custom4, Custom5, CustomString1, CustomString2, CustomString3, CustomString4, CustomString5, IsSample, UserId, ShareDate, Creator, ShareCreator, Reserve, MediaEn, MediaAddressEn, PublisherEn, PublisherAddressEn,IsRead,SourceType FROM Bibliography WHERE BibliographyId = @BibliographyId";
        private const string SQL_INSERT_BIBLIOGRAPHY_ITEM = "INSERT INTO Bibliography (BibliographyId, BibliographyOldId, Type, MediaType, Language, Title, ForeignTitle, IsAuthor, Comments, Star, Media, ISSN, Year, Volume, Issue, PageScope, DOI, DutyPerson, Abstract, ForeignAbstract, Country, CLC, Version, Press, Place, Prints, PrintDate, PublishDate, ModifiedDate, AccessedDate, ReferenceCount, \"References\", Url, LocalFulltext, PageCount, Words, Pictures, Tables, Citations, LocalReferenceCount, NFID, FileID, Shared, AutoUpdate, AutoDownload, Source, Integerity, Deleted, DateCreated, LastUpdate, Custom1, Custom2, Custom3, Custom4, Custom5, CustomString1, CustomString2, CustomString3, CustomString4, CustomString5, IsSample, UserId, ShareDate, Creator, ShareCreator, Reserve, MediaEn, MediaAddressEn, PublisherEn, PublisherAddressEn,IsRead,SourceType) VALUES (@BibliographyId,@BibliographyOldId,@Type, @MediaType, @Language, @Title, @ForeignTitle, @IsAuthor, @Comments, @Star, @Media, @ISSN, @Year, @Volume, @Issue, @PageScope, @DOI, @DutyPerson, @Abstract, @ForeignAbstract, @Country, @CLC, @Version, @Press, @Place, @Prints, @PrintDate, @PublishDate, @ModifiedDate, @AccessedDate, @ReferenceCount, @References, @Url, @LocalFulltext, @PageCount, @Words, @Pictures, @Tables, @Citations, @LocalReferenceCount, @NFID, @FileID, @Shared, @AutoUpdate, @AutoDownload, @Source, @Integerity, @Deleted, @DateCreated, @LastUpdate, @Custom1, @Custom2, @Custom3, @Custom4, @Custom5, @CustomString1, @CustomString2, @CustomString3, @CustomString4, @CustomString5, @IsSample, @UserId, @ShareDate, @Creator, @ShareCreator, @Reserve, @MediaEn, @MediaAddressEn, @PublisherEn, @PublisherAddressEn,@IsRead,@SourceType )";
        /// <summary>
        /// Rewrites every column except the key, matching the row on BibliographyId. If no row has
        /// that id, nothing changes and no error is raised.
        /// </summary>
        private const string SQL_UPDATE_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYID = "UPDATE Bibliography SET BibliographyOldId=@BibliographyOldId, Type = @Type, MediaType = @MediaType, Language = @Language, Title = @Title, ForeignTitle = @ForeignTitle, IsAuthor = @IsAuthor, Comments = @Comments, Star = @Star, Media = @Media, ISSN = @ISSN, Year = @Year, Volume = @Volume, Issue = @Issue, PageScope = @PageScope, DOI = @DOI, DutyPerson = @DutyPerson, Abstract = @Abstract, ForeignAbstract = @ForeignAbstract, Country = @Country, CLC = @CLC, Version = @Version, Press = @Press, Place = @Place, Prints = @Prints, PrintDate = @PrintDate, PublishDate = @PublishDate, ModifiedDate = @ModifiedDate, AccessedDate = @AccessedDate, ReferenceCount = @ReferenceCount, \"References\" = @References, Url = @Url, LocalFulltext = @LocalFulltext, PageCount = @PageCount, Words = @Words, Pictures = @Pictures, Tables = @Tables, Citations = @Citations, LocalReferenceCount = @LocalReferenceCount, NFID = @NFID, FileID = @FileID, Shared = @Shared, AutoUpdate = @AutoUpdate, AutoDownload = @AutoDownload, Source = @Source, Integerity = @Integerity, Deleted = @Deleted, DateCreated = @DateCreated, LastUpdate = @LastUpdate, Custom1 = @Custom1, Custom2 = @Custom2, Custom3 = @Custom3, Custom4 = @Custom4, Custom5 = @Custom5, CustomString1 = @CustomString1, CustomString2 = @CustomString2, CustomString3 = @CustomString3, CustomString4 = @CustomString4, CustomString5 = @CustomString5, IsSample = @IsSample, UserId=@UserId , ShareDate=@ShareDate, Creator=@Creator, ShareCreator=@ShareCreator, Reserve=@Reserve, MediaEn=@MediaEn, MediaAddressEn=@MediaAddressEn, PublisherEn=@PublisherEn, PublisherAddressEn=@PublisherAddressEn,IsRead=@IsRead,SourceType=@SourceType WHERE BibliographyId = @BibliographyId";
        /// <summary>
        /// Deletes by primary key only and leaves any related rows alone.
        /// </summary>
        private const string SQL_DELETE_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYID = "DELETE FROM Bibliography WHERE BibliographyId = @BibliographyId";
        /// <summary>
        /// {0} and {1} receive the ToString text of the QueryTerms and SortOrder objects through
        /// string.Format, so whatever those objects render is placed directly after FROM
        /// Bibliography.
        /// </summary>
        private const string SQL_SELECT_BIBLIOGRAPHY_ITEMS = "SELECT BibliographyId, BibliographyOldId,Type, MediaType, Language, Title, ForeignTitle, IsAuthor, Comments, Star, Media, ISSN, Year, Volume, Issue, PageScope, DOI, DutyPerson, Abstract, ForeignAbstract, Country, CLC, Version, Press, Place, Prints, PrintDate, PublishDate, ModifiedDate, AccessedDate, ReferenceCount, \"References\", Url, LocalFulltext, PageCount, Words, Pictures, Tables, Citations, LocalReferenceCount, NFID, FileID, Shared, AutoUpdate, AutoDownload, Source, Integerity, Deleted, DateCreated, LastUpdate, Custom1, Custom2, Custom3, Custom4, Custom5, CustomString1, CustomString2, CustomString3, CustomString4, CustomString5, IsSample, UserId, ShareDate, Creator, ShareCreator, Reserve, MediaEn, MediaAddressEn, PublisherEn, PublisherAddressEn,IsRead,SourceType FROM Bibliography {0} {1}";
        /// <summary>
        /// Matches the row on BibliographyOldId and writes BibliographyId along with the other
        /// columns. This lets a row found by its old id take on a new primary key.
        /// </summary>
        private const string SQL_UPDATE_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYOLDID = "UPDATE Bibliography SET BibliographyId=@BibliographyId, Type = @Type, MediaType = @MediaType, Language = @Language, Title = @Title, ForeignTitle = @ForeignTitle, IsAuthor = @IsAuthor, Comments = @Comments, Star = @Star, Media = @Media, ISSN = @ISSN, Year = @Year, Volume = @Volume, Issue = @Issue, PageScope = @PageScope, DOI = @DOI, DutyPerson = @DutyPerson, Abstract = @Abstract, ForeignAbstract = @ForeignAbstract, Country = @Country, CLC = @CLC, Version = @Version, Press = @Press, Place = @Place, Prints = @Prints, PrintDate = @PrintDate, PublishDate = @PublishDate, ModifiedDate = @ModifiedDate, AccessedDate = @AccessedDate, ReferenceCount = @ReferenceCount, \"References\" = @References, Url = @Url, LocalFulltext = @LocalFulltext, PageCount = @PageCount, Words = @Words, Pictures = @Pictures, Tables = @Tables, Citations = @Citations, LocalReferenceCount = @LocalReferenceCount, NFID = @NFID, FileID = @FileID, Shared = @Shared, AutoUpdate = @AutoUpdate, AutoDownload = @AutoDownload, Source = @Source, Integerity = @Integerity, Deleted = @Deleted, DateCreated = @DateCreated, LastUpdate = @LastUpdate, Custom1 = @Custom1, Custom2 = @Custom2, Custom3 = @Custom3, Custom4 = @Custom4, Custom5 = @Custom5, CustomString1 = @CustomString1, CustomString2 = @CustomString2, CustomString3 = @CustomString3, CustomString4 = @CustomString4, CustomString5 = @CustomString5, IsSample = @IsSample, UserId=@UserId , ShareDate=@ShareDate, Creator=@Creator,ShareCreator=@ShareCreator, ShareCreator=@ShareCreator, Reserve=@Reserve, MediaEn=@MediaEn, MediaAddressEn=@MediaAddressEn, PublisherEn=@PublisherEn, PublisherAddressEn=@PublisherAddressEn,IsRead=@IsRead,SourceType=@SourceType  WHERE BibliographyOldId = @BibliographyOldId";
        /// <summary>
        /// Touches only the FileId column. The other columns of the row are kept as stored.
        /// </summary>
        private const string SQL_UPDATE_BIBLIOGRAPHY_FILEID = "UPDATE Bibliography SET FileId=@FileId where BibliographyId=@BibliographyId";
        /// <summary>
        /// Counts the current user's rows that have no local full-text path (empty or NULL), whose
        /// FileID is not the zero GUID literal, that are not marked 'Deleted', and whose reserve is
        /// 0. A NULL FileID compares as unknown in SQL, so such rows are not counted.
        /// </summary>
        private const string SQL_SELECT_BIBLIOGRAPHY_FULLFILE = "SELECT count(1) FROM bibliography WHERE (localFulltext='' or LocalFulltext is null) and FileID!='00000000-0000-0000-0000-000000000000' and deleted!='Deleted' and userid=@userId and reserve=0";
        /// <summary>
        /// Selects id pairs using only the two file conditions from the count query. It has no
        /// user, deleted or reserve filter.
        /// </summary>
        private const string SQL_SELECT_BIBLIOGRAPHY_FULLFILEID = "SELECT FileId, BibliographyId FROM bibliography WHERE (localFulltext='' or LocalFulltext is null) and FileID!='00000000-0000-0000-0000-000000000000'";
        /// <summary>
        /// Returns the row with the given id mapped through the IDataReader mapper, or null when no
        /// row matches. The return inside the using blocks still disposes the reader and the
        /// command.
        /// </summary>
        public override Clients.Bibliography SelectItemByItemId(Guid itemId)
        {
            Database db =DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYID))
            {
                // The Guid is bound as a string, matching how Insert stores ids, so the comparison
                // is text against text.
                db.AddInParameter(dbCommand, "BibliographyId", DbType.String, itemId);
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is read. Because BibliographyId is the lookup key, any
                    // further rows are ignored.
                    if (reader.Read())
                    {
                        return CreateBibliographyDataReader(reader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Writes a new row from every model property. DataChangeEvent.OnAdd runs only after
        /// ExecuteNonQuery returns, so a failed insert raises no event.
        /// </summary>
        public override void Insert(Clients.Bibliography item)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_INSERT_BIBLIOGRAPHY_ITEM))
            {
                // Guid values are bound as DbType.String, so ids are stored as text. The mappers
                // read them back with ToString and new Guid.
                db.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                db.AddInParameter(dbCommand, "BibliographyOldId", DbType.String, item.BibliographyOldId);
                db.AddInParameter(dbCommand, "Type", DbType.String, item.Type);
                db.AddInParameter(dbCommand, "MediaType", DbType.String, item.MediaType);
                db.AddInParameter(dbCommand, "Language", DbType.String, item.Language);
                db.AddInParameter(dbCommand, "Title", DbType.String, item.Title);
                db.AddInParameter(dbCommand, "ForeignTitle", DbType.String, item.ForeignTitle);
                db.AddInParameter(dbCommand, "IsAuthor", DbType.Boolean, item.IsAuthor);
                db.AddInParameter(dbCommand, "Comments", DbType.String, item.Comments);
                db.AddInParameter(dbCommand, "Star", DbType.Int32, item.Star);
                db.AddInParameter(dbCommand, "Media", DbType.String, item.Media);
                db.AddInParameter(dbCommand, "ISSN", DbType.String, item.ISSN);
                db.AddInParameter(dbCommand, "Year", DbType.Int32, item.Year);
                db.AddInParameter(dbCommand, "Volume", DbType.String, item.Volume);
                db.AddInParameter(dbCommand, "Issue", DbType.String, item.Issue);
                db.AddInParameter(dbCommand, "PageScope", DbType.String, item.PageScope);
                db.AddInParameter(dbCommand, "DOI", DbType.String, item.DOI);
                db.AddInParameter(dbCommand, "DutyPerson", DbType.String, item.DutyPerson);
                db.AddInParameter(dbCommand, "Abstract", DbType.String, item.Abstract);
                db.AddInParameter(dbCommand, "ForeignAbstract", DbType.String, item.ForeignAbstract);
                db.AddInParameter(dbCommand, "Country", DbType.String, item.Country);
                db.AddInParameter(dbCommand, "CLC", DbType.String, item.CLC);
                db.AddInParameter(dbCommand, "Version", DbType.Int32, item.Version);
                db.AddInParameter(dbCommand, "Press", DbType.String, item.Press);
                db.AddInParameter(dbCommand, "Place", DbType.String, item.Place);
                db.AddInParameter(dbCommand, "Prints", DbType.Int32, item.Prints);
                db.AddInParameter(dbCommand, "PrintDate", DbType.DateTime, item.PrintDate);
                db.AddInParameter(dbCommand, "PublishDate", DbType.DateTime, item.PublishDate);
                db.AddInParameter(dbCommand, "ModifiedDate", DbType.DateTime, item.ModifiedDate);
                db.AddInParameter(dbCommand, "AccessedDate", DbType.DateTime, item.AccessedDate);
                db.AddInParameter(dbCommand, "ReferenceCount", DbType.Int32, item.ReferenceCount);
                db.AddInParameter(dbCommand, "References", DbType.String, item.References);
                db.AddInParameter(dbCommand, "Url", DbType.String, item.Url);
                db.AddInParameter(dbCommand, "LocalFulltext", DbType.String, item.LocalFulltext);
                db.AddInParameter(dbCommand, "PageCount", DbType.Int32, item.PageCount);
                db.AddInParameter(dbCommand, "Words", DbType.Int32, item.Words);
                db.AddInParameter(dbCommand, "Pictures", DbType.Int32, item.Pictures);
                db.AddInParameter(dbCommand, "Tables", DbType.Int32, item.Tables);
                db.AddInParameter(dbCommand, "Citations", DbType.Int32, item.Citations);
                db.AddInParameter(dbCommand, "LocalReferenceCount", DbType.Int32, item.LocalReferenceCount);
                db.AddInParameter(dbCommand, "NFID", DbType.String, item.NFID);
                db.AddInParameter(dbCommand, "FileID", DbType.String, item.FileId);
                db.AddInParameter(dbCommand, "Shared", DbType.Boolean, item.Shared);
                db.AddInParameter(dbCommand, "AutoUpdate", DbType.Boolean, item.AutoUpdate);
                db.AddInParameter(dbCommand, "AutoDownload", DbType.Boolean, item.AutoDownload);
                // A null or empty Source is stored as a single space. Example: Source "" is
                // written as " ", and a later read returns " ", not "".
                db.AddInParameter(dbCommand, "Source", DbType.String, string.IsNullOrEmpty(item.Source) ? " " : item.Source);
                db.AddInParameter(dbCommand, "Integerity", DbType.Int32, item.Integerity);
                db.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                db.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                db.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                db.AddInParameter(dbCommand, "IsSample", DbType.Boolean, item.IsSample);
                db.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                db.AddInParameter(dbCommand, "ShareDate", DbType.DateTime, item.ShareDate);
                db.AddInParameter(dbCommand, "Creator", DbType.String, item.Creator);
                db.AddInParameter(dbCommand, "ShareCreator", DbType.String, item.ShareCreator);
                db.AddInParameter(dbCommand, "Reserve", DbType.Int32, item.Reserve);
                db.AddInParameter(dbCommand, "MediaEn", DbType.String, item.MediaEn);
                db.AddInParameter(dbCommand, "MediaAddressEn", DbType.String, item.MediaAddressEn);
                db.AddInParameter(dbCommand, "PublisherAddressEn", DbType.String, item.PublisherAddressEn);
                db.AddInParameter(dbCommand, "PublisherEn", DbType.String, item.PublisherEn);
                db.AddInParameter(dbCommand, "Custom1", DbType.Int32, item.Custom1);
                db.AddInParameter(dbCommand, "Custom2", DbType.Int32, item.Custom2);
                db.AddInParameter(dbCommand, "Custom3", DbType.Int32, item.Custom3);
                db.AddInParameter(dbCommand, "Custom4", DbType.Int32, item.Custom4);
                db.AddInParameter(dbCommand, "Custom5", DbType.Int32, item.Custom5);
                db.AddInParameter(dbCommand, "CustomString1", DbType.String, item.CustomString1);
                db.AddInParameter(dbCommand, "CustomString2", DbType.String, item.CustomString2);
                db.AddInParameter(dbCommand, "CustomString3", DbType.String, item.CustomString3);
                db.AddInParameter(dbCommand, "CustomString4", DbType.String, item.CustomString4);
                db.AddInParameter(dbCommand, "CustomString5", DbType.String, item.CustomString5);
                db.AddInParameter(dbCommand, "IsRead", DbType.Boolean, item.IsRead);
                // The enum is cast to int so it binds as Int32. Both mappers later unbox the
                // column straight back to BibSourceType.
                db.AddInParameter(dbCommand, "SourceType", DbType.Int32, (int)item.SourceType);
                db.ExecuteNonQuery(dbCommand);
            }
            // Listeners receive the same object that was inserted, not a copy read back from the
            // database.
            DataChangeEvent<Clients.Bibliography>.OnAdd(item);
        }

        /// <summary>
        /// Overwrites the row whose BibliographyId equals item.BibliographyId and notifies
        /// listeners with the before and after states.
        /// </summary>
        public override void Update(Clients.Bibliography item)
        {
           
            // The stored row must be read before the UPDATE runs. Read afterwards, it would
            // already hold the new values and the event could not show what changed. It is null
            // when the id is not in the table, and that null is passed on to OnUpdate.
            Clients.Bibliography oldItem = SelectItemByItemId(item.BibliographyId);
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYID))
            {
                db.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                db.AddInParameter(dbCommand, "BibliographyOldId", DbType.String, item.BibliographyOldId);
                db.AddInParameter(dbCommand, "Type", DbType.String, item.Type);
                db.AddInParameter(dbCommand, "MediaType", DbType.String, item.MediaType);
                db.AddInParameter(dbCommand, "Language", DbType.String, item.Language);
                db.AddInParameter(dbCommand, "Title", DbType.String, item.Title);
                db.AddInParameter(dbCommand, "ForeignTitle", DbType.String, item.ForeignTitle);
                db.AddInParameter(dbCommand, "IsAuthor", DbType.Boolean, item.IsAuthor);
                db.AddInParameter(dbCommand, "Comments", DbType.String, item.Comments);
                db.AddInParameter(dbCommand, "Star", DbType.Int32, item.Star);
                db.AddInParameter(dbCommand, "Media", DbType.String, item.Media);
                db.AddInParameter(dbCommand, "ISSN", DbType.String, item.ISSN);
                db.AddInParameter(dbCommand, "Year", DbType.Int32, item.Year);
                db.AddInParameter(dbCommand, "Volume", DbType.String, item.Volume);
                db.AddInParameter(dbCommand, "Issue", DbType.String, item.Issue);
                db.AddInParameter(dbCommand, "PageScope", DbType.String, item.PageScope);
                db.AddInParameter(dbCommand, "DOI", DbType.String, item.DOI);
                db.AddInParameter(dbCommand, "DutyPerson", DbType.String, item.DutyPerson);
                db.AddInParameter(dbCommand, "Abstract", DbType.String, item.Abstract);
                db.AddInParameter(dbCommand, "ForeignAbstract", DbType.String, item.ForeignAbstract);
                db.AddInParameter(dbCommand, "Country", DbType.String, item.Country);
                db.AddInParameter(dbCommand, "CLC", DbType.String, item.CLC);
                db.AddInParameter(dbCommand, "Version", DbType.Int32, item.Version);
                db.AddInParameter(dbCommand, "Press", DbType.String, item.Press);
                db.AddInParameter(dbCommand, "Place", DbType.String, item.Place);
                db.AddInParameter(dbCommand, "Prints", DbType.Int32, item.Prints);
                db.AddInParameter(dbCommand, "PrintDate", DbType.DateTime, item.PrintDate);
                db.AddInParameter(dbCommand, "PublishDate", DbType.DateTime, item.PublishDate);
                db.AddInParameter(dbCommand, "ModifiedDate", DbType.DateTime, item.ModifiedDate);
                db.AddInParameter(dbCommand, "AccessedDate", DbType.DateTime, item.AccessedDate);
                db.AddInParameter(dbCommand, "ReferenceCount", DbType.Int32, item.ReferenceCount);
                db.AddInParameter(dbCommand, "References", DbType.String, item.References);
                db.AddInParameter(dbCommand, "Url", DbType.String, item.Url);
                db.AddInParameter(dbCommand, "LocalFulltext", DbType.String, item.LocalFulltext);
                db.AddInParameter(dbCommand, "PageCount", DbType.Int32, item.PageCount);
                db.AddInParameter(dbCommand, "Words", DbType.Int32, item.Words);
                db.AddInParameter(dbCommand, "Pictures", DbType.Int32, item.Pictures);
                db.AddInParameter(dbCommand, "Tables", DbType.Int32, item.Tables);
                db.AddInParameter(dbCommand, "Citations", DbType.Int32, item.Citations);
                db.AddInParameter(dbCommand, "LocalReferenceCount", DbType.Int32, item.LocalReferenceCount);
                db.AddInParameter(dbCommand, "NFID", DbType.String, item.NFID);
                db.AddInParameter(dbCommand, "FileID", DbType.String, item.FileId);
                db.AddInParameter(dbCommand, "Shared", DbType.Boolean, item.Shared);
                db.AddInParameter(dbCommand, "AutoUpdate", DbType.Boolean, item.AutoUpdate);
                db.AddInParameter(dbCommand, "AutoDownload", DbType.Boolean, item.AutoDownload);
                // The same null-or-empty to single-space rule as Insert, so Update and Insert
                // store Source the same way.
                db.AddInParameter(dbCommand, "Source", DbType.String, string.IsNullOrEmpty(item.Source) ? " " : item.Source);
                db.AddInParameter(dbCommand, "Integerity", DbType.Int32, item.Integerity);
                db.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                db.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                db.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                db.AddInParameter(dbCommand, "IsSample", DbType.Boolean, item.IsSample);
                db.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                db.AddInParameter(dbCommand, "ShareDate", DbType.DateTime, item.ShareDate);
                db.AddInParameter(dbCommand, "Creator", DbType.String, item.Creator);
                db.AddInParameter(dbCommand, "ShareCreator", DbType.String, item.ShareCreator);
                db.AddInParameter(dbCommand, "Reserve", DbType.Int32, item.Reserve);
                db.AddInParameter(dbCommand, "MediaEn", DbType.String, item.MediaEn);
                db.AddInParameter(dbCommand, "MediaAddressEn", DbType.String, item.MediaAddressEn);
                db.AddInParameter(dbCommand, "PublisherAddressEn", DbType.String, item.PublisherAddressEn);
                db.AddInParameter(dbCommand, "PublisherEn", DbType.String, item.PublisherEn);
                db.AddInParameter(dbCommand, "Custom1", DbType.Int32, item.Custom1);
                db.AddInParameter(dbCommand, "Custom2", DbType.Int32, item.Custom2);
                db.AddInParameter(dbCommand, "Custom3", DbType.Int32, item.Custom3);
                db.AddInParameter(dbCommand, "Custom4", DbType.Int32, item.Custom4);
                db.AddInParameter(dbCommand, "Custom5", DbType.Int32, item.Custom5);
                db.AddInParameter(dbCommand, "CustomString1", DbType.String, item.CustomString1);
                db.AddInParameter(dbCommand, "CustomString2", DbType.String, item.CustomString2);
                db.AddInParameter(dbCommand, "CustomString3", DbType.String, item.CustomString3);
                db.AddInParameter(dbCommand, "CustomString4", DbType.String, item.CustomString4);
                db.AddInParameter(dbCommand, "CustomString5", DbType.String, item.CustomString5);
                db.AddInParameter(dbCommand, "IsRead", DbType.Boolean, item.IsRead);
                db.AddInParameter(dbCommand, "SourceType", DbType.Int32, (int)item.SourceType);
                db.ExecuteNonQuery(dbCommand);

                // Raised inside the using block after ExecuteNonQuery has returned. An exception
                // from the update therefore skips the notification.
                DataChangeEvent<Clients.Bibliography>.OnUpdate(oldItem, item);
            }
        }

        /// <summary>
        /// Deletes by id and then notifies listeners with a new Bibliography that carries only the
        /// id. Every other property is at its default, because the row is not read before deletion.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_DELETE_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYID))
            {
                db.AddInParameter(dbCommand, "BibliographyId", DbType.String, itemId);
                db.ExecuteNonQuery(dbCommand);
            }
            // Raised even when no row matched, since the affected-row count is not checked.
            DataChangeEvent<Clients.Bibliography>.OnDelete(new Clients.Bibliography { BibliographyId = itemId });
        }

        /// <summary>
        /// Loads the whole result into a DataSet and maps each DataRow. The full set sits in memory
        /// before the list is returned, and an empty result gives an empty list, not null.
        /// </summary>
        public override List<Clients.Bibliography> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Clients.Bibliography> items = new List<Clients.Bibliography>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            Clients.Bibliography item;
            // Tables[0] is the one result set of the single SELECT. The loop variable is a
            // DataRow, so the DataRow mapper overload is chosen.
            foreach (DataRow reader in db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_BIBLIOGRAPHY_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                item = CreateBibliographyDataReader(reader);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Builds a model from the current row of an open reader. Columns read with bool.Parse,
        /// int.Parse, Enum.Parse or a direct cast must be non-null and well formed, or the whole
        /// read throws. Nullable columns are guarded with DBNull checks, and an unguarded property
        /// keeps the value the model sets by default.
        /// </summary>
        private static Clients.Bibliography CreateBibliographyDataReader(IDataReader reader)
        {            
            // Every object built here is marked Complete, including ones that come back from
            // Update and Delete lookups.
            Clients.Bibliography item = new Clients.Bibliography { ReadyState = Clients.BibliographyReadyState.Complete };
            item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            // Any failure turns into Guid.Empty. For example, a NULL column gives the text "", new
            // Guid("") throws FormatException, and the catch stores Guid.Empty.
            try
            {
                item.BibliographyOldId = new Guid(reader["BibliographyOldId"].ToString());
            }
            catch
            {
                item.BibliographyOldId = Guid.Empty;
            }
            // Enum.Parse accepts either a member name or its numeric text. Any other value,
            // including NULL (read as ""), throws ArgumentException.
            item.Type = (BibliographyType)Enum.Parse(typeof(BibliographyType), reader["Type"].ToString());
            item.MediaType = (MediaType)Enum.Parse(typeof(MediaType), reader["MediaType"].ToString());
            item.Language = reader["Language"].ToString();
            item.Title = reader["Title"].ToString();
            item.ForeignTitle = reader["ForeignTitle"].ToString();
            // bool.Parse accepts "True" or "False" in any letter case. It rejects "1", "0" and "",
            // so IsAuthor must be stored as a boolean that prints as True or False.
            item.IsAuthor = bool.Parse(reader["IsAuthor"].ToString());
            item.Comments = reader["Comments"].ToString();
            item.Star = int.Parse(reader["Star"].ToString());
            item.Media = reader["Media"].ToString();
            item.ISSN = reader["ISSN"].ToString();
            // Year is only assigned when the column is not NULL. Otherwise it keeps the model's
            // default instead of throwing in int.Parse.
            if (reader["Year"] != DBNull.Value)
                item.Year = int.Parse(reader["Year"].ToString());
            item.Volume = reader["Volume"].ToString();
            item.Issue = reader["Issue"].ToString();
            item.PageScope = reader["PageScope"].ToString();
            item.DOI = reader["DOI"].ToString();
            item.DutyPerson = reader["DutyPerson"].ToString();
            item.Abstract = reader["Abstract"].ToString();
            item.ForeignAbstract = reader["ForeignAbstract"].ToString();
            item.Country = reader["Country"].ToString();
            item.CLC = reader["CLC"].ToString();
            if (reader["Version"] != DBNull.Value)
                item.Version = int.Parse(reader["Version"].ToString());
            item.Press = reader["Press"].ToString();
            item.Place = reader["Place"].ToString();
            if (reader["Prints"] != DBNull.Value)
                item.Prints = int.Parse(reader["Prints"].ToString());
            // A direct cast unboxes the value, so the provider must return a DateTime. Date text
            // stored as a string would throw InvalidCastException here.
            if (reader["PrintDate"] != DBNull.Value)
                item.PrintDate = (DateTime)reader["PrintDate"];
            if (reader["PublishDate"] != DBNull.Value)
                item.PublishDate = (DateTime)reader["PublishDate"];
            if (reader["ModifiedDate"] != DBNull.Value)
                item.ModifiedDate = (DateTime)reader["ModifiedDate"];
            if (reader["AccessedDate"] != DBNull.Value)
                item.AccessedDate = (DateTime)reader["AccessedDate"];
            if (reader["ReferenceCount"] != DBNull.Value)
                item.ReferenceCount = int.Parse(reader["ReferenceCount"].ToString());
            item.References = reader["References"].ToString();
            item.Url = reader["Url"].ToString();
            item.LocalFulltext = reader["LocalFulltext"].ToString();
            if (reader["PageCount"] != DBNull.Value)
                item.PageCount = int.Parse(reader["PageCount"].ToString());
            if (reader["Words"] != DBNull.Value)
                item.Words = int.Parse(reader["Words"].ToString());
            if (reader["Pictures"] != DBNull.Value)
                item.Pictures = int.Parse(reader["Pictures"].ToString());
            if (reader["Tables"] != DBNull.Value)
                item.Tables = int.Parse(reader["Tables"].ToString());
            if (reader["Citations"] != DBNull.Value)
                item.Citations = int.Parse(reader["Citations"].ToString());
            if (reader["LocalReferenceCount"] != DBNull.Value)
                item.LocalReferenceCount = int.Parse(reader["LocalReferenceCount"].ToString());
            // NFID and FileId are guarded only against NULL. A non-null value that is not a valid
            // GUID still throws FormatException out of the mapper.
            if (reader["NFID"] != DBNull.Value)
                item.NFID = new Guid(reader["NFID"].ToString());
            if (reader["FileId"] != DBNull.Value)
                item.FileId = new Guid(reader["FileId"].ToString());
            item.Shared = bool.Parse(reader["Shared"].ToString());
            item.AutoUpdate = bool.Parse(reader["AutoUpdate"].ToString());
            item.AutoDownload = bool.Parse(reader["AutoDownload"].ToString());
            item.Source = reader["Source"].ToString();
            item.Integerity = int.Parse(reader["Integerity"].ToString());
            item.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            // LastUpdate and DateCreated are not guarded, so a NULL in either column throws
            // InvalidCastException when unboxing DBNull.
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            item.DateCreated = (DateTime)reader["DateCreated"];
            if (reader["UserId"] != DBNull.Value)
            {
                item.UserId = new Guid(reader["UserId"].ToString());
            }
            if (reader["ShareDate"] != DBNull.Value)
            {
                item.ShareDate = (DateTime)reader["ShareDate"];
            }
            if (reader["Creator"] != DBNull.Value)
            {
                item.Creator = new Guid(reader["Creator"].ToString());
            }
            if (reader["ShareCreator"] != DBNull.Value)
            {
                item.ShareCreator = reader["ShareCreator"].ToString();
            }
            if (reader["Custom1"] != DBNull.Value)
            {
                item.Custom1 = int.Parse(reader["Custom1"].ToString());
            }
            if (reader["Custom2"] != DBNull.Value)
            {
                item.Custom2 = int.Parse(reader["Custom2"].ToString());
            }
            if (reader["Custom3"] != DBNull.Value)
            {
                item.Custom3 = int.Parse(reader["Custom3"].ToString());
            }
            if (reader["Custom4"] != DBNull.Value)
            {
                item.Custom4 = int.Parse(reader["Custom4"].ToString());
            }
            if (reader["Custom5"] != DBNull.Value)
            {
                item.Custom5 = int.Parse(reader["Custom5"].ToString());
            }
            bool isSample=false;
            // TryParse leaves IsSample untouched when the text is not True or False. NULL or "1"
            // keeps the model default instead of failing.
            if (bool.TryParse(reader["IsSample"].ToString(), out isSample))
            {
                item.IsSample = isSample;
            }
            if (reader["Reserve"] != DBNull.Value)
            {
                // Unboxing to int requires the provider to return an Int32. A boxed Int64 or
                // decimal in this column throws InvalidCastException.
                item.Reserve = (int)reader["Reserve"];
            }
            if (reader["MediaEn"] != DBNull.Value)
            {
                item.MediaEn = reader["MediaEn"].ToString();
            }
            if (reader["MediaAddressEn"] != DBNull.Value)
            {
                item.MediaAddressEn = reader["MediaAddressEn"].ToString();
            }
            if (reader["PublisherEn"] != DBNull.Value)
            {
                item.PublisherEn = reader["PublisherEn"].ToString();
            }
            if (reader["PublisherAddressEn"] != DBNull.Value)
            {
                item.PublisherAddressEn = reader["PublisherAddressEn"].ToString();
            }
            item.CustomString1 = reader["CustomString1"].ToString();
            item.CustomString2 = reader["CustomString2"].ToString();
            item.CustomString3 = reader["CustomString3"].ToString();
            item.CustomString4 = reader["CustomString4"].ToString();
            item.CustomString5 = reader["CustomString5"].ToString();
            bool IsRead = false;
            if (bool.TryParse(reader["IsRead"].ToString(), out IsRead))
            {
                item.IsRead = IsRead;
            }
            if (reader["SourceType"] != DBNull.Value)
            {
                // Unboxing to the enum succeeds only when the boxed value has the enum's
                // underlying type. The stored Int32 from Insert meets that when the underlying
                // type is int.
                item.SourceType = (BibSourceType)reader["SourceType"];
            }
            return item;
        }

        /// <summary>
        /// Same column-to-property mapping as the IDataReader overload, but more lenient. Numbers
        /// use TryParse, NFID and FileId failures are logged rather than thrown, and LastUpdate and
        /// DateCreated are guarded. Type, MediaType, IsAuthor, Star, Deleted, Reserve and
        /// SourceType still throw on bad or NULL data.
        /// </summary>
        private static Clients.Bibliography CreateBibliographyDataReader(DataRow reader)
        {
            Clients.Bibliography item = new Clients.Bibliography { ReadyState = Clients.BibliographyReadyState.Complete };
            item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            try
            {
                item.BibliographyOldId = new Guid(reader["BibliographyOldId"].ToString());
            }
            catch
            {
                item.BibliographyOldId = Guid.Empty;
            }
            item.Type = (BibliographyType)Enum.Parse(typeof(BibliographyType), reader["Type"].ToString());
            item.MediaType = (MediaType)Enum.Parse(typeof(MediaType), reader["MediaType"].ToString());
            item.Language = reader["Language"].ToString();
            item.Title = reader["Title"].ToString();
            item.ForeignTitle = reader["ForeignTitle"].ToString();
            item.IsAuthor = bool.Parse(reader["IsAuthor"].ToString());
            item.Comments = reader["Comments"].ToString();
            item.Star = int.Parse(reader["Star"].ToString());
            item.Media = reader["Media"].ToString();
            item.ISSN = reader["ISSN"].ToString();
            // DBNull.ToString() returns "", and TryParse fails on it, so a NULL Year leaves the
            // property unset. Example: NULL gives "", TryParse returns false, and Year keeps the
            // model default.
            int outInt = 0;
            if (int.TryParse(reader["Year"].ToString(), out outInt))
                item.Year = outInt;
            item.Volume = reader["Volume"].ToString();
            item.Issue = reader["Issue"].ToString();
            item.PageScope = reader["PageScope"].ToString();
            item.DOI = reader["DOI"].ToString();
            item.DutyPerson = reader["DutyPerson"].ToString();
            item.Abstract = reader["Abstract"].ToString();
            item.ForeignAbstract = reader["ForeignAbstract"].ToString();
            item.Country = reader["Country"].ToString();
            item.CLC = reader["CLC"].ToString();
            // TryParse always writes its out argument (0 when parsing fails), and the property is
            // assigned only on success. The preset value is overwritten in every case and never
            // reaches the model.
            outInt = int.MinValue;
            if (int.TryParse(reader["Version"].ToString(), out outInt))
                item.Version = outInt;
            item.Press = reader["Press"].ToString();
            item.Place = reader["Place"].ToString();
            outInt = 0;
            if (int.TryParse(reader["Prints"].ToString(), out outInt))
                item.Prints = outInt;
            if (reader["PrintDate"] != DBNull.Value)
                item.PrintDate = (DateTime)reader["PrintDate"];
            if (reader["PublishDate"] != DBNull.Value)
                item.PublishDate = (DateTime)reader["PublishDate"];
            if (reader["ModifiedDate"] != DBNull.Value)
                item.ModifiedDate = (DateTime)reader["ModifiedDate"];
            if (reader["AccessedDate"] != DBNull.Value)
                item.AccessedDate = (DateTime)reader["AccessedDate"];
            outInt = int.MinValue;
            if (int.TryParse(reader["ReferenceCount"].ToString(), out outInt))
                item.ReferenceCount = outInt;
            item.References = reader["References"].ToString();
            item.Url = reader["Url"].ToString();
            item.LocalFulltext = reader["LocalFulltext"].ToString();
            outInt = int.MinValue;
            if (int.TryParse(reader["PageCount"].ToString(), out outInt))
                item.PageCount = outInt;
            outInt = int.MinValue;
            if (int.TryParse(reader["Words"].ToString(), out outInt))
                item.Words = outInt;
            outInt = int.MinValue;
            if (int.TryParse(reader["Pictures"].ToString(), out outInt))
                item.Pictures = outInt;
            outInt = int.MinValue;
            if (int.TryParse(reader["Tables"].ToString(), out outInt))
                item.Tables = outInt;
            outInt = int.MinValue;
            if (int.TryParse(reader["Citations"].ToString(), out outInt))
                item.Citations = outInt;
            outInt = int.MinValue;
            if (int.TryParse(reader["LocalReferenceCount"].ToString(), out outInt))
                item.LocalReferenceCount = outInt;
            // A DataRow indexer returns DBNull.Value for NULL, never null, so this block always
            // runs. A NULL column yields "", the Guid constructor throws, the exception is logged,
            // and NFID keeps its default.
            if (reader["NFID"] != null)
            {
                try
                {
                    item.NFID = new Guid(reader["NFID"].ToString());
                }
                catch (Exception ex)
                {
                    // Logging here stops one bad id from aborting the whole set query. The row is
                    // still added, with NFID at its default.
                    EventLogProcess.Write(ex);
                }
            }
            // Same as NFID. NULL or malformed text is logged, and FileId keeps its default.
            if (reader["FileId"] != null)
            {
                try
                {
                    item.FileId = new Guid(reader["FileId"].ToString());

                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            item.Source = reader["Source"].ToString();
            // Unlike the reader overload, a NULL here leaves the property at its default instead
            // of throwing.
            if (reader["LastUpdate"] != DBNull.Value)
                item.LastUpdate = (DateTime)reader["LastUpdate"];
            if (reader["DateCreated"] != DBNull.Value)
                item.DateCreated = (DateTime)reader["DateCreated"];
            bool outBool = false;
            // outBool is reset before each TryParse only for readability. Each flag is assigned
            // only when the stored text is True or False.
            if (bool.TryParse(reader["AutoUpdate"].ToString(), out outBool))
                item.AutoUpdate = outBool;
            outBool = false;
            if (bool.TryParse(reader["AutoDownload"].ToString(), out outBool))
                item.AutoDownload = outBool;
            outBool = false;
            if (bool.TryParse(reader["Shared"].ToString(), out outBool))
                item.Shared = outBool;
            outInt = int.MinValue;
            if (int.TryParse(reader["Integerity"].ToString(), out outInt))
                item.Integerity = outInt;
            // Still a strict Enum.Parse, so a NULL or unknown Deleted value throws and aborts the
            // whole SelectItemSetByQueryTerms call.
            item.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());

            if (reader["UserId"] != DBNull.Value)
            {
                item.UserId = new Guid(reader["UserId"].ToString());
            }
            if (reader["ShareDate"] != DBNull.Value)
            {
                item.ShareDate = (DateTime)reader["ShareDate"];
            }
            if (reader["Creator"] != DBNull.Value)
            {
                item.Creator = new Guid(reader["Creator"].ToString());
            }
            if (reader["ShareCreator"] != DBNull.Value)
            {
                item.ShareCreator = reader["ShareCreator"].ToString();
            }
          
            outInt = int.MinValue;
            if (int.TryParse(reader["Custom1"].ToString(), out outInt))
            {
                item.Custom1 = outInt;
            }
            outInt = int.MinValue;
            if (int.TryParse(reader["Custom2"].ToString(), out outInt))
            {
                item.Custom2 = outInt;
            }
            outInt = int.MinValue;
            if (int.TryParse(reader["Custom3"].ToString(), out outInt))
            {
                item.Custom3 = outInt;
            }
            outInt = int.MinValue;
            if (int.TryParse(reader["Custom4"].ToString(), out outInt))
            {
                item.Custom4 = outInt;
            }
            outInt = int.MinValue;
            if (int.TryParse(reader["Custom5"].ToString(), out outInt))
            {
                item.Custom5 = outInt;
            }
            bool isSample = false;
            if (bool.TryParse(reader["IsSample"].ToString(), out isSample))
            {
                item.IsSample = isSample;
            }

            if (reader["Reserve"] != DBNull.Value)
            {
                item.Reserve = (int)reader["Reserve"];
            }
            if (reader["MediaEn"] != DBNull.Value)
            {
                item.MediaEn = reader["MediaEn"].ToString();
            }
            if (reader["MediaAddressEn"] != DBNull.Value)
            {
                item.MediaAddressEn = reader["MediaAddressEn"].ToString();
            }
            if (reader["PublisherEn"] != DBNull.Value)
            {
                item.PublisherEn = reader["PublisherEn"].ToString();
            }
            if (reader["PublisherAddressEn"] != DBNull.Value)
            {
                item.PublisherAddressEn = reader["PublisherAddressEn"].ToString();
            }
            item.CustomString1 = reader["CustomString1"].ToString();
            item.CustomString2 = reader["CustomString2"].ToString();
            item.CustomString3 = reader["CustomString3"].ToString();
            item.CustomString4 = reader["CustomString4"].ToString();
            item.CustomString5 = reader["CustomString5"].ToString();
            bool IsRead = false;
            if(bool.TryParse(reader["IsRead"].ToString() , out IsRead))
            {
                item.IsRead = IsRead;
            }
            if (reader["SourceType"] != DBNull.Value)
            {
                item.SourceType = (BibSourceType)reader["SourceType"];
            }
            return item;
        }

        /// <summary>
        /// Overwrites the row whose BibliographyOldId equals item.BibliographyOldId, including its
        /// BibliographyId. Source is bound as given, without the space substitution used by Insert
        /// and Update. No DataChangeEvent is raised here.
        /// </summary>
        public override void UpdateByOldId(Clients.Bibliography item)
        {
            
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_BIBLIOGRAPHY_ITEM_BYBIBLIOGRAPHYOLDID))
            {
                // BibliographyId here is the new value written into the matched row, not the match
                // key. The key is BibliographyOldId below.
                db.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                db.AddInParameter(dbCommand, "BibliographyOldId", DbType.String, item.BibliographyOldId);
                db.AddInParameter(dbCommand, "Type", DbType.String, item.Type);
                db.AddInParameter(dbCommand, "MediaType", DbType.String, item.MediaType);
                db.AddInParameter(dbCommand, "Language", DbType.String, item.Language);
                db.AddInParameter(dbCommand, "Title", DbType.String, item.Title);
                db.AddInParameter(dbCommand, "ForeignTitle", DbType.String, item.ForeignTitle);
                db.AddInParameter(dbCommand, "IsAuthor", DbType.Boolean, item.IsAuthor);
                db.AddInParameter(dbCommand, "Comments", DbType.String, item.Comments);
                db.AddInParameter(dbCommand, "Star", DbType.Int32, item.Star);
                db.AddInParameter(dbCommand, "Media", DbType.String, item.Media);
                db.AddInParameter(dbCommand, "ISSN", DbType.String, item.ISSN);
                db.AddInParameter(dbCommand, "Year", DbType.Int32, item.Year);
                db.AddInParameter(dbCommand, "Volume", DbType.String, item.Volume);
                db.AddInParameter(dbCommand, "Issue", DbType.String, item.Issue);
                db.AddInParameter(dbCommand, "PageScope", DbType.String, item.PageScope);
                db.AddInParameter(dbCommand, "DOI", DbType.String, item.DOI);
                db.AddInParameter(dbCommand, "DutyPerson", DbType.String, item.DutyPerson);
                db.AddInParameter(dbCommand, "Abstract", DbType.String, item.Abstract);
                db.AddInParameter(dbCommand, "ForeignAbstract", DbType.String, item.ForeignAbstract);
                db.AddInParameter(dbCommand, "Country", DbType.String, item.Country);
                db.AddInParameter(dbCommand, "CLC", DbType.String, item.CLC);
                db.AddInParameter(dbCommand, "Version", DbType.Int32, item.Version);
                db.AddInParameter(dbCommand, "Press", DbType.String, item.Press);
                db.AddInParameter(dbCommand, "Place", DbType.String, item.Place);
                db.AddInParameter(dbCommand, "Prints", DbType.Int32, item.Prints);
                db.AddInParameter(dbCommand, "PrintDate", DbType.DateTime, item.PrintDate);
                db.AddInParameter(dbCommand, "PublishDate", DbType.DateTime, item.PublishDate);
                db.AddInParameter(dbCommand, "ModifiedDate", DbType.DateTime, item.ModifiedDate);
                db.AddInParameter(dbCommand, "AccessedDate", DbType.DateTime, item.AccessedDate);
                db.AddInParameter(dbCommand, "ReferenceCount", DbType.Int32, item.ReferenceCount);
                db.AddInParameter(dbCommand, "References", DbType.String, item.References);
                db.AddInParameter(dbCommand, "Url", DbType.String, item.Url);
                db.AddInParameter(dbCommand, "LocalFulltext", DbType.String, item.LocalFulltext);
                db.AddInParameter(dbCommand, "PageCount", DbType.Int32, item.PageCount);
                db.AddInParameter(dbCommand, "Words", DbType.Int32, item.Words);
                db.AddInParameter(dbCommand, "Pictures", DbType.Int32, item.Pictures);
                db.AddInParameter(dbCommand, "Tables", DbType.Int32, item.Tables);
                db.AddInParameter(dbCommand, "Citations", DbType.Int32, item.Citations);
                db.AddInParameter(dbCommand, "LocalReferenceCount", DbType.Int32, item.LocalReferenceCount);
                db.AddInParameter(dbCommand, "NFID", DbType.String, item.NFID);
                db.AddInParameter(dbCommand, "FileID", DbType.String, item.FileId);
                db.AddInParameter(dbCommand, "Shared", DbType.Boolean, item.Shared);
                db.AddInParameter(dbCommand, "AutoUpdate", DbType.Boolean, item.AutoUpdate);
                db.AddInParameter(dbCommand, "AutoDownload", DbType.Boolean, item.AutoDownload);
                db.AddInParameter(dbCommand, "Source", DbType.String, item.Source);
                db.AddInParameter(dbCommand, "Integerity", DbType.Int32, item.Integerity);
                db.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                db.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                db.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                db.AddInParameter(dbCommand, "IsSample", DbType.Boolean, item.IsSample);
                db.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                db.AddInParameter(dbCommand, "ShareDate", DbType.DateTime, item.ShareDate);
                db.AddInParameter(dbCommand, "Creator", DbType.String, item.Creator);
                db.AddInParameter(dbCommand, "ShareCreator", DbType.String, item.ShareCreator);
                db.AddInParameter(dbCommand, "Reserve", DbType.Int32, item.Reserve);
                db.AddInParameter(dbCommand, "MediaEn", DbType.String, item.MediaEn);
                db.AddInParameter(dbCommand, "MediaAddressEn", DbType.String, item.MediaAddressEn);
                db.AddInParameter(dbCommand, "PublisherAddressEn", DbType.String, item.PublisherAddressEn);
                db.AddInParameter(dbCommand, "PublisherEn", DbType.String, item.PublisherEn);
                db.AddInParameter(dbCommand, "Custom1", DbType.Int32, item.Custom1);
                db.AddInParameter(dbCommand, "Custom2", DbType.Int32, item.Custom2);
                db.AddInParameter(dbCommand, "Custom3", DbType.Int32, item.Custom3);
                db.AddInParameter(dbCommand, "Custom4", DbType.Int32, item.Custom4);
                db.AddInParameter(dbCommand, "Custom5", DbType.Int32, item.Custom5);
                db.AddInParameter(dbCommand, "CustomString1", DbType.String, item.CustomString1);
                db.AddInParameter(dbCommand, "CustomString2", DbType.String, item.CustomString2);
                db.AddInParameter(dbCommand, "CustomString3", DbType.String, item.CustomString3);
                db.AddInParameter(dbCommand, "CustomString4", DbType.String, item.CustomString4);
                db.AddInParameter(dbCommand, "CustomString5", DbType.String, item.CustomString5);
                db.AddInParameter(dbCommand, "IsRead", DbType.Boolean, item.IsRead);
                db.AddInParameter(dbCommand, "SourceType", DbType.Int32, (int)item.SourceType);

                db.ExecuteNonQuery(dbCommand);
            }
        }


        /// <summary>
        /// Same query and mapping as the other overload, but calls OnSearchedItem for each row
        /// right after adding it to the list. The callback therefore sees items one at a time in
        /// result order, while the full list is still only returned at the end.
        /// </summary>
        public override List<Clients.Bibliography> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            List<Clients.Bibliography> items = new List<Clients.Bibliography>();
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            Clients.Bibliography item;
            foreach (DataRow reader in db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_BIBLIOGRAPHY_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                item = CreateBibliographyDataReader(reader);
                items.Add(item);
                // The callback is optional. A null handler just means the full list is returned
                // without per-row calls.
                if (OnSearchedItem != null)
                    OnSearchedItem(item);
            }
            return items;
        }

        /// <summary>
        /// Changes a row's primary key from oldItem to item, both turned to text with ToString.
        /// Example: passing two Guids rewrites BibliographyId from the second Guid's text to the
        /// first's. No event is raised, and a missing old id changes nothing.
        /// </summary>
        public override void UpdateId(object item, object oldItem)
        {
            string SQL_UPDATE = "UPDATE Bibliography SET BibliographyId=@Id WHERE BibliographyId=@oldId ";
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE))
            {
                db.AddInParameter(dbCommand, "Id", DbType.String, item.ToString());
                db.AddInParameter(dbCommand, "oldId", DbType.String, oldItem.ToString());
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Writes only FileId for the row with item.BibliographyId. All other properties of item
        /// are ignored and no event is raised.
        /// </summary>
        public void UpdateBibliography(Clients.Bibliography item)
        {
            
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_BIBLIOGRAPHY_FILEID))
            {
                db.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                db.AddInParameter(dbCommand, "FileId", DbType.String, item.FileId);
                db.ExecuteNonQuery(dbCommand);
            }
        }

        private BibliographyXHashCodeIndexDAL indexDAL = new BibliographyXHashCodeIndexDAL();
        /// <summary>
        /// Returns the count from the full-file count query for the current UserId. It returns 0
        /// when no row comes back or when the result does not parse as an int.
        /// </summary>
        public int SelectBibliographyFullFile()
        {
            
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_BIBLIOGRAPHY_FULLFILE))
            {
                // The user id is bound as text, matching how Insert stores UserId, so the text
                // comparison in the SQL lines up.
                db.AddInParameter(dbCommand, "@userId", DbType.String, UserId.ToString());
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        try
                        {
                            // count(1) yields one row with one column. Parsing its text works
                            // whatever numeric type the provider returns, which a direct cast
                            // would not.
                            return int.Parse(reader[0].ToString());
                        }
                        catch { }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns a map from bibliography id to file id for every row with a file id but no local
        /// full-text path. An empty result gives an empty dictionary.
        /// </summary>
        public Dictionary<Guid, Guid> GetNotFullFileDownload()
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            Dictionary<Guid, Guid> DownloadFileIds = new Dictionary<Guid, Guid>();
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_BIBLIOGRAPHY_FULLFILEID))
            {
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        try
                        {
                            // Both ids are parsed from text. If either is not a valid GUID, the
                            // catch below skips that row silently and continues with the next one.
                            Guid BiblioId = new Guid(reader["BibliographyId"].ToString());
                            Guid FileId = new Guid(reader["FileId"].ToString());
                            // A repeated BibliographyId keeps the first FileId read, which avoids
                            // the ArgumentException that Dictionary.Add throws on a duplicate key.
                            if (!DownloadFileIds.ContainsKey(BiblioId))
                            {
                                DownloadFileIds.Add(BiblioId, FileId);
                            }
                        }
                        catch { }
                    }
                }
            }
            return DownloadFileIds;
        }

    }
}
