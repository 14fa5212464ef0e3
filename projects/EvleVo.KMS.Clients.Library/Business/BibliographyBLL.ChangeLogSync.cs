/*
 * Applies server change-log entries for bibliographies and their folder links to the local store
 * and the in-memory CacheData, and provides helper lookups used alongside that sync. The sync and
 * query methods share static data-access and business objects, all created when the type is first
 * initialized. UpdateBibliography callbacks let the UI refresh after each applied change. English
 * names of countries, cities, publishers and degree units come from a remoting proxy on the
 * loopback address, and the XML replies are turned back into model objects. A separate class,
 * BibdynToRssSyn, builds a multipart form in memory and posts a group id, a last access time and a
 * cookie value to a configured share-sync endpoint.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using EvleVo.KMS.Clients.Model;
using System.IO;
using System.Net.NetworkInformation;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.Net;
using EvleVo.KMS.Clients.IDataAccess;
using System.ServiceModel;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {


        #region 判断是否要删除还是隐藏文献
        /// <summary>
        /// 是否除了文件夹文献关系中的这一条还
        /// 存在这个文献对应其他的文件夹关系
        /// </summary>
        /// <param name="bibliographyId"></param>
        /// <returns></returns>
        public bool IsOtherExists(Guid bibliographyId)
        {
            // Rows are matched only on BibliographyId in the share-folder relation table, so the
            // count covers every share folder that holds this bibliography.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibliographyId, MatchMode.Equals));
            List<ShareFolderXBibliography> shareBibliographys = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            // More than one row means another link remains besides the one being handled. For
            // example, 2 rows give true, while 1 or 0 rows give false.
            if (shareBibliographys.Count > 1)
                return true;
            return false;
        }
        #endregion

        #region 获取文献国家省市等信息
        /// <summary>
        /// Activator.GetObject only creates a remoting proxy for the URL built from the ServiceUrl
        /// format, the loopback address and the client service port. Nothing is contacted until a
        /// method is called, so an unreachable service shows up as exceptions inside the lookups
        /// below. As a static initializer, this runs once, when the type is initialized.
        /// </summary>
        public static IEvleVoService service = Activator.GetObject(typeof(IEvleVoService), string.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), Win32APIs.GetClientServicePort())) as IEvleVoService;
        /// <summary>
        /// 查询英文的国家
        /// </summary>
        /// <param name="countryName"></param>
        /// <returns></returns>
        public static Country GetCountryEnName(string countryName)
        {
            Country country = null;
            // Null or empty input returns null without a remote call.
            if (string.IsNullOrEmpty(countryName)) return null;
            try
            {
                // The service returns the country as XML, which is converted back into a Country.
                // The 'as' cast gives null if the converter yields another type.
                string countryXml = service.GetCountryEnName(countryName);
                country = EvleVo.KMS.Clients.EvleVoConvert.ConvertToObject(countryXml, typeof(Country)) as Country;
            }
            catch (Exception ex)
            {
                // Any failure from the proxy or the conversion is written to the event log and not
                // rethrown, so callers see null rather than an exception.
                EventLogProcess.Write(ex);
            }
            return country;
        }
        //获取英文的城市
        public static City GetCityEnName(string cityName)
        {
            City city = null;
            if (string.IsNullOrEmpty(cityName)) return null;
            try
            {
                // Follows the same pattern as the country lookup: empty input gives null, the XML
                // reply becomes a City, and errors are logged and null is returned.
                string cityXml = service.GetCityEnName(cityName);
                city = EvleVo.KMS.Clients.EvleVoConvert.ConvertToObject(cityXml, typeof(City)) as City;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            return city;
        }

        /// <summary>
        /// 查询英文的出版
        /// </summary>
        /// <param name="publisherName"></param>
        /// <returns></returns>
        public static Publisher GetPublisherEnName(string publisherName)
        {
            Publisher publisher = null;
            if (string.IsNullOrEmpty(publisherName)) return null;
            try
            {

                // Publisher XML comes from the local service. On an exception, the error is logged
                // and publisher stays null.
                string pubXml = service.GetPublisherEnName(publisherName);
                publisher = EvleVo.KMS.Clients.EvleVoConvert.ConvertToObject(pubXml, typeof(Publisher)) as Publisher;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            return publisher;
        }

        /// <summary>
        /// 查询英文的单位
        /// </summary>
        /// <param name="grantDrgreeUnitName"></param>
        /// <returns></returns>
        public static GrantDrgreeUnit GetGrantDrgreeUnitEnName(string grantDrgreeUnitName)
        {
            GrantDrgreeUnit gradrgree = null;
            if (string.IsNullOrEmpty(grantDrgreeUnitName)) return null;
            try
            {

                // Degree-unit XML is converted the same way, and a failed call or a mismatched
                // type leaves the result null.
                string gradrgreXml = service.GetGrantDrgreeUnitEnName(grantDrgreeUnitName);
                gradrgree = EvleVo.KMS.Clients.EvleVoConvert.ConvertToObject(gradrgreXml, typeof(GrantDrgreeUnit)) as GrantDrgreeUnit;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            return gradrgree;
        }
        #endregion
        #region 同步2014
        #region 文献表

        /// <summary>
        /// 文献数据表
        /// </summary>
        static PhysicalData<Bibliography> bibliographyDAL = PhysicalData<Bibliography>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 文件夹数据类
        /// </summary>
        static PhysicalData<Folder> folderDAL = PhysicalData<Folder>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 关键词数据表，用于添加一个文献的连接中对应若干个关键词
        /// </summary>
        static PhysicalData<Keyword> keywordDAL = PhysicalData<Keyword>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 附件数据表
        /// </summary>
        static PhysicalData<Attachment> attachmentDAL = PhysicalData<Attachment>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 笔记数据表，用于判断是否绑定了笔记
        /// </summary>
        static PhysicalData<Note> noteDAL = PhysicalData<Note>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 作者数据表
        /// </summary>
        static PhysicalData<Author> authorDAL = PhysicalData<Author>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 标签数据表
        /// </summary>
        static PhysicalData<BibTag> bibTagDAL = PhysicalData<BibTag>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 文献标签关联数据表
        /// </summary>
        static RelationshipData<BibliographyXBibTag> bibliographyXTagDAL = RelationshipData<BibliographyXBibTag>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// Like the other static data objects, these are created once when the type initializes,
        /// using the value of UserContext.Current.UserId at that moment. A later change of user
        /// does not rebind them.
        /// </summary>
        static PhysicalData<AutoDownloadFile> autoDownloadDAL = PhysicalData<AutoDownloadFile>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// Holds folder-to-bibliography links. SynchronizeFolderXBib_New adds and removes entries
        /// here, keyed by BibliographyId and FolderId.
        /// </summary>
        static RelationshipData<BibliographyXFolder> bibliographyXFolderDAL = RelationshipData<BibliographyXFolder>.GetInstance(UserContext.Current.UserId);

        static RelationshipData<BibliographyXKeyword> bibliographyXKeywordDAL = RelationshipData<BibliographyXKeyword>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// Holds the share-folder links that IsOtherExists counts. bibliographyXShareFolderDAL
        /// below is requested with the same type and user id.
        /// </summary>
        static RelationshipData<ShareFolderXBibliography> ShareFolderXBibliographyDAL = RelationshipData<ShareFolderXBibliography>.GetInstance(UserContext.Current.UserId);

        #region 关键词关系表

        #region 关键词关系表列名

        /// <summary>
        /// Static DataColumn definitions for a bibliography info table. A DataColumn can belong to
        /// only one DataTable at a time, so each shared instance can sit in a single table; adding
        /// it to a second table throws until it is removed from the first.
        /// </summary>
        public class BibInfoTableColumes
        {
            /// <summary>
            /// BibliographyOldId, NFID, FileId, BibliographyId and UserId are typed as Guid, and
            /// IsSample and IsAuthor as Boolean. Every other column, including dates, counts and
            /// flags, is typed as String, so those values must be converted to text before being
            /// stored.
            /// </summary>
            public static DataColumn BibliographyOldIdColumn = new System.Data.DataColumn("BibliographyOldId", typeof(System.Guid));
            public static DataColumn LocalFulltextColumn = new System.Data.DataColumn("LocalFulltext", typeof(System.String));
            public static DataColumn StatusFlagsColumn = new System.Data.DataColumn("StatusFlags", typeof(System.String));
            public static DataColumn ReadyStateColumn = new System.Data.DataColumn("ReadyState", typeof(System.String));
            public static DataColumn IsSampleColumn = new System.Data.DataColumn("IsSample", typeof(System.Boolean));
            public static DataColumn ShareCreatorColumn = new System.Data.DataColumn("ShareCreator", typeof(System.String));
            public static DataColumn ReserveColumn = new System.Data.DataColumn("Reserve", typeof(System.String));
            public static DataColumn ReferenceCountColumn = new System.Data.DataColumn("ReferenceCount", typeof(System.String));
            public static DataColumn IsAuthorColumn = new System.Data.DataColumn("IsAuthor", typeof(System.Boolean));
            public static DataColumn CitationsColumn = new System.Data.DataColumn("Citations", typeof(System.String));
            public static DataColumn ReferencesColumn = new System.Data.DataColumn("References", typeof(System.String));
            public static DataColumn LocalReferenceCountColumn = new System.Data.DataColumn("LocalReferenceCount", typeof(System.String));
            public static DataColumn NFIDColumn = new System.Data.DataColumn("NFID", typeof(System.Guid));
            public static DataColumn FileIdColumn = new System.Data.DataColumn("FileId", typeof(System.Guid));
            public static DataColumn UrlColumn = new System.Data.DataColumn("Url", typeof(System.String));
            public static DataColumn PublishDateColumn = new System.Data.DataColumn("PublishDate", typeof(System.String));
            public static DataColumn ModifiedDateColumn = new System.Data.DataColumn("ModifiedDate", typeof(System.String));
            public static DataColumn AccessedDateColumn = new System.Data.DataColumn("AccessedDate", typeof(System.String));
            public static DataColumn SharedColumn = new System.Data.DataColumn("Shared", typeof(System.String));
            public static DataColumn CommentsColumn = new System.Data.DataColumn("Comments", typeof(System.String));
            public static DataColumn StarColumn = new System.Data.DataColumn("Star", typeof(System.String));
            public static DataColumn SequenceNumberColumn = new System.Data.DataColumn("SequenceNumber", typeof(System.String));
            public static DataColumn FromNFColumn = new System.Data.DataColumn("FromNF", typeof(System.String));
            public static DataColumn AutoUpdateColumn = new System.Data.DataColumn("AutoUpdate", typeof(System.String));
            public static DataColumn AutoDownloadColumn = new System.Data.DataColumn("AutoDownload", typeof(System.String));
            public static DataColumn SourceColumn = new System.Data.DataColumn("Source", typeof(System.String));
            public static DataColumn IntegerityColumn = new System.Data.DataColumn("Integerity", typeof(System.String));
            public static DataColumn Custom1Column = new System.Data.DataColumn("Custom1", typeof(System.String));
            public static DataColumn Custom2Column = new System.Data.DataColumn("Custom2", typeof(System.String));
            public static DataColumn Custom3Column = new System.Data.DataColumn("Custom3", typeof(System.String));
            public static DataColumn Custom4Column = new System.Data.DataColumn("Custom4", typeof(System.String));
            public static DataColumn Custom5Column = new System.Data.DataColumn("Custom5", typeof(System.String));
            public static DataColumn CustomString1Column = new System.Data.DataColumn("CustomString1", typeof(System.String));
            public static DataColumn CustomString2Column = new System.Data.DataColumn("CustomString2", typeof(System.String));
            public static DataColumn CustomString3Column = new System.Data.DataColumn("CustomString3", typeof(System.String));
            public static DataColumn CustomString4Column = new System.Data.DataColumn("CustomString4", typeof(System.String));
            public static DataColumn CustomString5Column = new System.Data.DataColumn("CustomString5", typeof(System.String));
            public static DataColumn ShareDateColumn = new System.Data.DataColumn("ShareDate", typeof(System.String));
            public static DataColumn CreatorColumn = new System.Data.DataColumn("Creator", typeof(System.String));
            public static DataColumn TimestampColumn = new System.Data.DataColumn("Timestamp", typeof(System.String));
            public static DataColumn MediaEnColumn = new System.Data.DataColumn("MediaEn", typeof(System.String));
            public static DataColumn MediaAddressEnColumn = new System.Data.DataColumn("MediaAddressEn", typeof(System.String));
            public static DataColumn PublisherAddressEnColumn = new System.Data.DataColumn("PublisherAddressEn", typeof(System.String));
            public static DataColumn PublisherEnColumn = new System.Data.DataColumn("PublisherEn", typeof(System.String));
            public static DataColumn BibliographyIdColumn = new System.Data.DataColumn("BibliographyId", typeof(System.Guid));
            public static DataColumn TypeColumn = new System.Data.DataColumn("Type", typeof(System.String));
            public static DataColumn LanguageColumn = new System.Data.DataColumn("Language", typeof(System.String));
            public static DataColumn TitleColumn = new System.Data.DataColumn("Title", typeof(System.String));
            public static DataColumn ForeignTitleColumn = new System.Data.DataColumn("ForeignTitle", typeof(System.String));
            public static DataColumn MediaColumn = new System.Data.DataColumn("Media", typeof(System.String));
            public static DataColumn JournalIdColumn = new System.Data.DataColumn("JournalId", typeof(System.String));
            public static DataColumn ISSNColumn = new System.Data.DataColumn("ISSN", typeof(System.String));
            public static DataColumn YearColumn = new System.Data.DataColumn("Year", typeof(System.String));
            public static DataColumn VolumeColumn = new System.Data.DataColumn("Volume", typeof(System.String));
            public static DataColumn IssueColumn = new System.Data.DataColumn("Issue", typeof(System.String));
            public static DataColumn DOIColumn = new System.Data.DataColumn("DOI", typeof(System.String));
            public static DataColumn MediaTypeColumn = new System.Data.DataColumn("MediaType", typeof(System.String));
            public static DataColumn AuthorsColumn = new System.Data.DataColumn("Authors", typeof(System.String));
            public static DataColumn DutyPersonColumn = new System.Data.DataColumn("DutyPerson", typeof(System.String));
            public static DataColumn KeywordsColumn = new System.Data.DataColumn("Keywords", typeof(System.String));
            public static DataColumn ForeignKeywordsColumn = new System.Data.DataColumn("ForeignKeywords", typeof(System.String));
            public static DataColumn TopicsColumn = new System.Data.DataColumn("Topics", typeof(System.String));
            public static DataColumn AbstractColumn = new System.Data.DataColumn("Abstract", typeof(System.String));
            public static DataColumn ForeignAbstractColumn = new System.Data.DataColumn("ForeignAbstract", typeof(System.String));
            public static DataColumn CountryColumn = new System.Data.DataColumn("Country", typeof(System.String));
            public static DataColumn CLCColumn = new System.Data.DataColumn("CLC", typeof(System.String));
            public static DataColumn VersionColumn = new System.Data.DataColumn("Version", typeof(System.String));
            public static DataColumn PrintDateColumn = new System.Data.DataColumn("PrintDate", typeof(System.String));
            public static DataColumn PrintsColumn = new System.Data.DataColumn("Prints", typeof(System.String));
            public static DataColumn PageCountColumn = new System.Data.DataColumn("PageCount", typeof(System.String));
            public static DataColumn PageScopeColumn = new System.Data.DataColumn("PageScope", typeof(System.String));
            public static DataColumn WordsColumn = new System.Data.DataColumn("Words", typeof(System.String));
            public static DataColumn PicturesColumn = new System.Data.DataColumn("Pictures", typeof(System.String));
            public static DataColumn TablesColumn = new System.Data.DataColumn("Tables", typeof(System.String));
            public static DataColumn PlaceColumn = new System.Data.DataColumn("Place", typeof(System.String));
            public static DataColumn PressColumn = new System.Data.DataColumn("Press", typeof(System.String));
            public static DataColumn UserIdColumn = new System.Data.DataColumn("UserId", typeof(System.Guid));
            public static DataColumn HitsColumn = new System.Data.DataColumn("Hits", typeof(System.String));
            public static DataColumn FavoritesColumn = new System.Data.DataColumn("Favorites", typeof(System.String));
            public static DataColumn DateCreatedColumn = new System.Data.DataColumn("DateCreated", typeof(System.String));
            public static DataColumn LastUpdateColumn = new System.Data.DataColumn("LastUpdate", typeof(System.String));
            public static DataColumn DeletedColumn = new System.Data.DataColumn("Deleted", typeof(System.String));
            public static DataColumn ShowStrColumn = new System.Data.DataColumn("ShowStr", typeof(System.String));
            public static DataColumn StatusFlagsImgColumn = new System.Data.DataColumn("StatusFlagsImg", typeof(System.String));
            public static DataColumn FulltextTypeColumn = new System.Data.DataColumn("FulltextType", typeof(System.String));
            public static DataColumn TagsColumn = new System.Data.DataColumn("Tags", typeof(System.String));
        }
        #endregion

        #endregion

        #region 相关的业务逻辑类
        /// <summary>
        /// 关键词业务逻辑处理类
        /// </summary>
        static KeywordBLL keywordBLL = new KeywordBLL();

        /// <summary>
        /// 作者业务逻辑处理类
        /// </summary>
        static AuthorBLL authorBLL = new AuthorBLL();

        /// <summary>
        /// 笔记业务逻辑处理类
        /// </summary>
        static NoteBLL noteBLL = new NoteBLL();

        /// <summary>
        /// 文献标签业务逻辑处理类
        /// </summary>
        static BibTagBLL bibTagBLL = new BibTagBLL();

        /// <summary>
        /// 附件业务逻辑处理类
        /// </summary>
        static AttachmentBLL attachmentBLL = new AttachmentBLL();

        /// <summary>
        /// 文件夹业务逻辑处理类
        /// </summary>
        static FolderBLL folderBLL = new FolderBLL();

        /// <summary>
        /// These business-logic objects are created once at type initialization and shared by all
        /// BibliographyBLL instances and static members.
        /// </summary>
        static StyleSerializationBLL styleSerializationBll = new StyleSerializationBLL();

        static InviteUserInfosBLL InviteUserInfosBLL = new InviteUserInfosBLL();

        static ShareFolderBLL shareFolderBll = new ShareFolderBLL();
        #endregion

        /// <summary>
        /// 共享组组内分享文件表
        /// </summary>
        static RelationshipData<ShareFolderXBibliography> bibliographyXShareFolderDAL = RelationshipData<ShareFolderXBibliography>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// Server access used by both sync methods to fetch a bibliography or folder by session id
        /// when no local copy is available.
        /// </summary>
        static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();



        #region 同步数据刷新界面
        /// <summary>
        /// 同步的时候刷新主界面
        /// </summary>
        public static UpdateBibliography RefurbishBibliography = (x, y) => { };
        static Dictionary<Guid, InviteUserInfos> inviteUserInfos = new Dictionary<Guid, InviteUserInfos>();

        /// <summary>
        /// 同步的时候刷新共享文件
        /// </summary>
        public static UpdateBibliography RefurbishShareBibliography = (x, y) => { };

        #endregion
        #region 同步新方法
        /// <summary>
        /// 同步文献
        /// </summary>
        /// <param name="userDataChangeLog"></param>
        public void SynchronizeBibliography_New(UserDataChangeLog userDataChangeLog)
        {
            // DataId1 carries the bibliography id for this kind of entry. The local row is loaded
            // first because both the delete branch and the merge branch need it.
            Bibliography localBibliography = bibliographyDAL.SelectItemByItemId(userDataChangeLog.DataId1);
            switch (userDataChangeLog.Operation)
            {
                // A delete for a bibliography that is absent locally is ignored and raises no
                // refresh.
                case ChangeOperationType.Delete:
                    if (localBibliography != null)
                    {
                        DeleteSyn(localBibliography);
                        // The callbacks start as empty lambdas, so this check only matters if a
                        // subscriber sets them to null. The delete path passes 3 as the second
                        // argument.
                        if (RefurbishBibliography != null)
                            RefurbishBibliography(localBibliography, 3);
                    }
                    break;
                case ChangeOperationType.Insert:
                // Insert and Update share one path: obtain the server copy, merge it into the
                // local row, then update the caches and notify.
                case ChangeOperationType.Update:
                    Ixririo.EvleVo.Model.Bibliography syncBibliography = null;
                    //数据已经下载
                    if (!string.IsNullOrEmpty(userDataChangeLog.AdditionalData))
                    {
                        // A non-empty AdditionalData holds the bibliography already serialized as
                        // XML, so it is deserialized from its UTF-8 bytes instead of asking the
                        // server. Otherwise the copy is fetched with the current session id.
                        XmlSerializer xs = new XmlSerializer(typeof(Ixririo.EvleVo.Model.Bibliography));
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(userDataChangeLog.AdditionalData)))
                        {
                            ms.Position = 0;
                            syncBibliography = xs.Deserialize(ms) as Ixririo.EvleVo.Model.Bibliography;
                        }
                    }
                    else syncBibliography = synchronizeProcess.GetBibliography(UserContext.SessionId, userDataChangeLog.DataId1);
                    // With no server copy, either because deserialization gave another type or the
                    // fetch returned null, nothing is merged and no callback fires.
                    if (syncBibliography == null)
                        break;
                    // The previous deletion state must be read before MergeBibliography, which
                    // takes localBibliography by ref and may change or replace it. A missing local
                    // row counts as Deleted. So for a new item arriving as RecycleBin the states
                    // differ and the cache purge runs, while a new item arriving as Deleted
                    // matches and skips the purge.
                    ItemDeleted deleted;
                    ////先判断本地数据库中是否有这个文献，如果没有，暂时设为T
                    if (localBibliography == null)
                        deleted = Ixririo.EvleVo.Model.ItemDeleted.Deleted;
                    else
                        deleted = localBibliography.Deleted;
                    MergeBibliography(syncBibliography, ref  localBibliography);
                    // The purge runs only when the state changed and the new state is Deleted or
                    // RecycleBin. A change into any other state keeps the item's cache entries.
                    if (syncBibliography.Deleted != deleted)
                    {
                        if (syncBibliography.Deleted == ItemDeleted.Deleted || syncBibliography.Deleted == ItemDeleted.RecycleBin)
                        {
                            ////如果是调组时的隐藏文献就在cache的共享文献中删除
                            CacheData.GetInstance().DelBibliographyFromAll(syncBibliography.BibliographyId);
                        }
                    }
                    // Only Update refreshes the cached copy here. On Insert, this method adds
                    // nothing to the cache.
                    if (userDataChangeLog.Operation == ChangeOperationType.Update)
                    {
                        CacheData.GetInstance().UpdateSynBibliography(localBibliography);
                    }
                    // The refresh receives the bibliography as it stands after the merge, with 1
                    // as the second argument for both Insert and Update.
                    if (RefurbishBibliography != null)
                        RefurbishBibliography(localBibliography, 1);
                    break;
            }
        }

        /// <summary>
        /// 同步文件夹和文献的关系
        /// </summary>
        /// <param name="userDataChangeLog"></param>
        public void SynchronizeFolderXBib_New(UserDataChangeLog userDataChangeLog)
        {
            // For these entries DataId1 is the folder id and DataId2 is the bibliography id,
            // matching how the relation objects are built below. Update and any other operation
            // fall through the switch and do nothing.
            switch (userDataChangeLog.Operation)
            {
                case ChangeOperationType.Delete:
                    // The stored link is removed only if present, but the cache entry for that
                    // folder is dropped either way. This cleans the cache even when the database
                    // had no such link.
                    if (Contains(userDataChangeLog.DataId2, userDataChangeLog.DataId1))
                        bibliographyXFolderDAL.Remove(new BibliographyXFolder() { BibliographyId = userDataChangeLog.DataId2, FolderId = userDataChangeLog.DataId1 });
                    CacheData.GetInstance().DelBibliographyFromCurrnt(userDataChangeLog.DataId2, userDataChangeLog.DataId1);
                    break;
                case ChangeOperationType.Insert:
                    // Both ends are looked up locally first, so a link whose folder or
                    // bibliography has not been synced yet can still be applied.
                    Folder lF = folderDAL.SelectItemByItemId(userDataChangeLog.DataId1);
                    Bibliography localBibliography = bibliographyDAL.SelectItemByItemId(userDataChangeLog.DataId2);

                    if (lF == null)
                    {
                        // A folder missing locally is fetched from the server and stored only when
                        // it is not Deleted. lF still holds a fetched Deleted folder, so the cache
                        // step below can still run with it.
                        lF = synchronizeProcess.GetFolder(UserContext.SessionId, userDataChangeLog.DataId1);
                        if (lF != null)
                        {
                            if (lF.Deleted != ItemDeleted.Deleted)
                            {
                                folderDAL.Insert(lF);
                            }
                        }
                    }
                    // A missing bibliography is fetched and merged, which may fill
                    // localBibliography through the ref parameter. If the fetch returns null,
                    // localBibliography stays null.
                    if (localBibliography == null)
                    {
                        Ixririo.EvleVo.Model.Bibliography sBib = synchronizeProcess.GetBibliography(UserContext.SessionId, userDataChangeLog.DataId2);
                        if (sBib != null)
                        {
                            MergeBibliography(sBib, ref localBibliography);
                        }
                    }
                    // The link row is added when absent, even if neither end could be loaded or
                    // fetched. Only the cache update below needs both ends.
                    if (!(Contains(userDataChangeLog.DataId2, userDataChangeLog.DataId1)))
                    {
                        bibliographyXFolderDAL.Add(new BibliographyXFolder() { BibliographyId = userDataChangeLog.DataId2, FolderId = userDataChangeLog.DataId1 });
                    }
                    if (localBibliography != null && lF != null)
                    {
                        // The cache gains the bibliography under this folder only when both the
                        // bibliography and the folder were found locally or fetched.
                        CacheData.GetInstance().AddBibliography(localBibliography, lF.FolderId);//添加文献关系
                    }
                    break;
            }
        }

        /// <summary>
        /// 根据附件、链接和笔记为文献列表添加状态标记
        /// </summary>
        /// <param name="bibliographyList"></param>
        /// <returns></returns>
        public List<Bibliography> AddBibliographyStatusFlags(List<Bibliography> bibliographyList)
        {
            // Flags are only OR-ed in and never cleared, so any flags already set on the input
            // objects remain. The objects in the passed list are changed in place, and the same
            // list is returned.
            List<Attachment> attachmentList;
            foreach (Bibliography bibliography in bibliographyList)
            {
                // Attachments and notes are queried once per bibliography, so the number of
                // queries grows with the list length.
                attachmentList = attachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
                foreach (Attachment attachment in attachmentList)
                {
                    // Type is a bit set, checked in the order FullText, URL, Picture. An
                    // attachment carrying several of these bits takes only the first matching
                    // branch.
                    if ((attachment.Type & AttachmentType.FullText) == AttachmentType.FullText)
                    {
                        // A full text seen when Fulltext is already set adds FullTextMay. With two
                        // full-text attachments, the first sets Fulltext and the second adds
                        // FullTextMay. If the input already had Fulltext, a single attachment adds
                        // both.
                        if ((bibliography.StatusFlags & BibliographyStatusFlag.Fulltext) == BibliographyStatusFlag.Fulltext)
                            bibliography.StatusFlags |= BibliographyStatusFlag.FullTextMay;
                        bibliography.StatusFlags |= BibliographyStatusFlag.Fulltext;
                    }
                    else if ((attachment.Type & AttachmentType.URL) == AttachmentType.URL)
                    {
                        // A URL attachment sets Fulltext if it is not yet set, and FullTextMay if
                        // it is. The net result matches the full-text branch.
                        if ((bibliography.StatusFlags & BibliographyStatusFlag.Fulltext) == BibliographyStatusFlag.Fulltext)
                            bibliography.StatusFlags |= BibliographyStatusFlag.FullTextMay;
                        else
                            bibliography.StatusFlags |= BibliographyStatusFlag.Fulltext;
                    }
                    else if ((attachment.Type & AttachmentType.Picture) == AttachmentType.Picture)
                    {
                        // Picture attachments, like a non-empty Url field below, only mark
                        // Attachment.
                        bibliography.StatusFlags |= BibliographyStatusFlag.Attachment;
                    }
                }
                if (!string.IsNullOrEmpty(bibliography.Url))
                {
                    bibliography.StatusFlags |= BibliographyStatusFlag.Attachment;
                }
                // Any note at all sets Note; the count is not used otherwise.
                if (noteBLL.GetNotesByBibliographyId(bibliography.BibliographyId).Count > 0)
                {
                    bibliography.StatusFlags |= BibliographyStatusFlag.Note;
                }
            }
            return bibliographyList;
        }
        #endregion

        #region 自动下载自动更新文献总数
        /// <summary>
        /// 获得自动下载自动更新文献总数
        /// </summary>
        /// <returns></returns>
        public static int GetBibliographyFullFileNumber()
        {
            // The count comes from a query on IBibliographyDAL. When the data object does not
            // implement that interface, 0 is returned instead of failing.
            if (bibliographyDAL is IBibliographyDAL)
            {
                return (bibliographyDAL as IBibliographyDAL).SelectBibliographyFullFile();
            }
            return 0;
        }

        /// <summary>
        /// 获得未下载全文的文献的字典
        /// </summary>
        /// <returns>文献ID和共享组ID</returns>
        public Dictionary<Guid, Guid> GetNotFullFileDownload()
        {
            // Uses the same capability check. Without IBibliographyDAL an empty dictionary is
            // returned, so callers can iterate without a null check.
            if (bibliographyDAL is IBibliographyDAL)
            {
                return (bibliographyDAL as IBibliographyDAL).GetNotFullFileDownload();
            }
            return new Dictionary<Guid, Guid>();
        }
        #endregion
        /// <summary>
        /// 通过一段时间查询文献
        /// </summary>
        /// <param name="sTime">开始时间</param>
        /// <param name="eTime">结束时间</param>
        /// <returns>文献列表</returns>
        public List<Bibliography> GetBibliographyByDate(DateTime sTime, DateTime eTime)
        {
            // Both bounds are formatted as year-month-day without leading zeros, and the time of
            // day is dropped, so only the calendar dates of sTime and eTime take part. The bounds
            // are passed with the Greater and Lesser match modes.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "DateCreated", sTime.ToString("yyyy-M-d"), MatchMode.Greater));
            queryTerms.Add(new Term(typeof(Bibliography), "DateCreated", eTime.ToString("yyyy-M-d"), MatchMode.Lesser));
            // Rows whose Deleted value equals Deleted are excluded. Other states, such as
            // RecycleBin, can still be returned.
            queryTerms.Add(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals));
            // Results come back oldest first by DateCreated.
            SortOrder order = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Ascending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, order);
        }
        #endregion





    }
    /// <summary>
    /// Sends a share-sync request for one group as a multipart/form-data POST. Every failure is
    /// caught inside ShareBibProcess.
    /// </summary>
    public class BibdynToRssSyn
    {




        /// <summary>
        /// Builds the whole form body in a MemoryStream before opening the request, so that
        /// ContentLength can be set from the finished buffer. Each stage returns quietly if it
        /// throws, so callers get no signal of success or failure.
        /// </summary>
        public static void ShareBibProcess(int groupID, DateTime lastAccessDate)
        {
            string postUrl = EvleVo.KMS.Clients.Configuration.Application.ServiceUris.ShareBibliographySyn;
            #region post
            // The boundary is '7d' plus a random string from UpLoad, so each request gets its own
            // separator.
            string boundary = "7d" + UpLoad.RandomString(); ;//定义数据分隔符      
            //2.2定义实体数据分隔符，生成结果{-------------------------------7d21f2150ea}
            string endline = "-----------------------------" + boundary;
            // The separator written into the body is a longer run of dashes plus the boundary. The
            // Content-Type header declares a shorter run plus the same boundary. Multipart parsing
            // expects the body separator to be '--' followed by the declared boundary, so the two
            // strings must be edited together.
            byte[] formitembyte = Encoding.UTF8.GetBytes(endline); //2.3将定义的实体数据分隔符转换为字节型数据

            HttpWebRequest webrequest = WebRequest.Create(postUrl) as HttpWebRequest;

            #region 变量准备
            MemoryStream stream = new MemoryStream();
            try
            {
                // Three fields are written in this order: the group id as decimal text, the last
                // access time in DateTime.ToString() form (which follows the current culture), and
                // the cookie value from UserContext. WriteEnd then finishes the body using the
                // same separator bytes.
                UpLoad.WriteItem(stream, "form-data; name=\"GroupID\"", Encoding.UTF8.GetBytes(groupID + ""), formitembyte);
                UpLoad.WriteItem(stream, "form-data; name=\"lastAccessDate\"", Encoding.UTF8.GetBytes(lastAccessDate.ToString()), formitembyte);
                UpLoad.WriteItem(stream, "form-data; name=\"cookieValue\"", Encoding.UTF8.GetBytes(EvleVo.KMS.Clients.Configuration.UserContext.CookieValue), formitembyte);
                UpLoad.WriteEnd(stream, formitembyte);
            }
            catch (Exception ex)
            {
                // If any field cannot be written, for example because Encoding.GetBytes is handed
                // a null cookie value, nothing is sent.
                return;
            }
            #endregion

            #region 写入流
            try
            {
                // ToArray copies the full content regardless of Position. Its length becomes
                // ContentLength, which HttpWebRequest no longer lets you change once the request
                // stream is open.
                stream.Position = 0;
                byte[] buffer = stream.ToArray();
                webrequest.ContentLength = buffer.Length;
                webrequest.Referer = postUrl;
                webrequest.KeepAlive = true;
                webrequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip, deflate");
                webrequest.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");

                webrequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.2; Trident/4.0; .NET CLR 1.1.4322)";
                // This header declares the boundary that the body separators written above must
                // match.
                webrequest.ContentType = " multipart/form-data; boundary=" + "---------------------------" + boundary;
                webrequest.Method = "POST";
                // Turning off Expect: 100-continue sends the body with the headers instead of
                // waiting for an interim reply from the server.
                webrequest.ServicePoint.Expect100Continue = false;
                using (Stream requestStream = webrequest.GetRequestStream())
                {
                    requestStream.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception ex)
            {
                return;
            }

            #endregion
            #region 读取反馈
            StreamReader sr;
            try
            {
                // The response is only read to its end. Failures here, such as an HTTP error
                // status raised by GetResponse as a WebException, are caught, and the method ends
                // normally.
                using (WebResponse response = webrequest.GetResponse())
                using (sr = new StreamReader(response.GetResponseStream()))
                {
                    string result = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {

            }
            #endregion
            #endregion
            #endregion

        }
    }
}
