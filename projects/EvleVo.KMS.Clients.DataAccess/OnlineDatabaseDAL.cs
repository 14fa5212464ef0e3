/*
 * Reads and writes OnlineDatabase records in two separate stores: a shared database from
 * DatabaseFactory.CreateDatabase() and a per-user database from
 * DatabaseFactory.CreateDatabase(base.UserId). Single-item reads try the shared store first and
 * fall back to the user store, while list queries run against both stores and concatenate the
 * rows. Insert and the update methods pick the store from the item's IsSelf flag, and Delete
 * always targets the user store. Three mapper methods turn rows into model objects: one strict
 * mapper for IDataReader and two tolerant ones for DataRow. The Extractor pattern is stored as XML
 * text produced by XmlSerializer and is rebuilt on read.
 */
namespace EvleVo.KMS.Clients.DataAccess
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Data;
    using System.Data.Common;
    using System.Xml.Serialization;
    using EvleVo.KMS.Clients.Business;
    using Model = EvleVo.KMS.Clients.Model;
    using EvleVo.KMS.Clients.DataAccess.Databases;

    #endregion

    /// <summary>
    /// OnlineDatabaseDAL
    /// </summary>
    public class OnlineDatabaseDAL : PhysicalData<Model.OnlineDatabase>
    {
        #region const values

        /// <summary>
        /// SQL_SELECT_ONLINEDATABASE_ITEM_BYONLINEDATABASEID
        /// </summary>
        private const string SQL_SELECT_ONLINEDATABASE_ITEM_BYONLINEDATABASEID = "SELECT ResolversId,SearchTimes,IsAlert,IsSearchLogin,IsFullTextLogin,MoreSearch,OnlineDatabaseId, NFOnlineDatabaseId, Name, Description, Website, DateCreated, LastUpdate, IsFavorite, Rating, IsSelf, SearchUrlTemplate, Language, Encoding, DepthOfDiscovery, EnabledInSearch, Extractor,SimpleSearch FROM OnlineDatabase WHERE OnlineDatabaseId = @OnlineDatabaseId"; // OnlineDatabaseId
        /// <summary>
        /// SQL_INSERT_ONLINEDATABASE_ITEM
        /// </summary>
        private const string SQL_INSERT_ONLINEDATABASE_ITEM = "INSERT INTO OnlineDatabase (ResolversId,SearchTimes,IsAlert,IsSearchLogin,IsFullTextLogin,MoreSearch,OnlineDatabaseId, NFOnlineDatabaseId, Name, Description, Website, DateCreated, LastUpdate, IsFavorite, Rating, IsSelf, SearchUrlTemplate, Language, Encoding, DepthOfDiscovery, EnabledInSearch, Extractor,SimpleSearch) VALUES (@ResolversId,@SearchTimes,@IsAlert,@IsSearchLogin,@IsFullTextLogin,@MoreSearch,@OnlineDatabaseId, @NFOnlineDatabaseId, @Name, @Description, @Website, @DateCreated, @LastUpdate, @IsFavorite, @Rating, @IsSelf, @SearchUrlTemplate, @Language, @Encoding, @DepthOfDiscovery, @EnabledInSearch, @Extractor,@SimpleSearch)";

        /// <summary>
        /// SQL_UPDATE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID
        /// </summary>
        private const string SQL_UPDATE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID = "UPDATE OnlineDatabase SET ResolversId=@ResolversId,SearchTimes=@SearchTimes,IsAlert=@IsAlert,IsSearchLogin=@IsSearchLogin,IsFullTextLogin=@IsFullTextLogin,MoreSearch=@MoreSearch,NFOnlineDatabaseId = @NFOnlineDatabaseId, Name = @Name, Description = @Description, Website = @Website, DateCreated = @DateCreated, LastUpdate = @LastUpdate, IsFavorite = @IsFavorite, Rating = @Rating, IsSelf = @IsSelf, SearchUrlTemplate = @SearchUrlTemplate, Language = @Language, Encoding = @Encoding, DepthOfDiscovery = @DepthOfDiscovery, EnabledInSearch = @EnabledInSearch, Extractor = @Extractor, SimpleSearch=@SimpleSearch where OnlineDatabaseId = @OnlineDatabaseId";

        /// <summary>
        /// SQL_DELETE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID
        /// </summary>
        private const string SQL_DELETE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID = "DELETE FROM OnlineDatabase WHERE OnlineDatabaseId = @OnlineDatabaseId"; // OnlineDatabaseId
        /// <summary>
        /// SQL_SELECT_ONLINEDATABASE_ITEMS
        /// </summary>
        private const string SQL_SELECT_ONLINEDATABASE_ITEMS = "SELECT ResolversId,SearchTimes,IsAlert,IsSearchLogin,IsFullTextLogin,MoreSearch,OnlineDatabaseId, NFOnlineDatabaseId, Name, Description, Website, DateCreated, LastUpdate, IsFavorite, Rating, IsSelf, SearchUrlTemplate, Language, Encoding, DepthOfDiscovery, EnabledInSearch, Extractor,SimpleSearch FROM OnlineDatabase {0} {1}";

        /// <summary>
        /// SQL_SELECT_ONLINEDATABASE_ITEMS
        ///当IsCollected为true时搜索时间降序排列
        ///当IsCollected为false时搜索时间升序排列
        /// </summary>
        private const string SQL_SELECT_ONLINEDATABASE_ITEMS_BYSEARCHTIMES = "SELECT ResolversId,SearchTimes,IsAlert,IsSearchLogin,IsFullTextLogin,MoreSearch,OnlineDatabaseId, NFOnlineDatabaseId, Name, Description, Website, DateCreated, LastUpdate, IsFavorite, Rating, IsSelf, SearchUrlTemplate, Language, Encoding, DepthOfDiscovery, EnabledInSearch,SimpleSearch FROM OnlineDatabase {0} {1}";
        /// <summary>
        ///搜索时间批量更新
        /// </summary>
        private const string SQL_UPDATE_ONLINEDATABASE_ITEM_SEARCHTIMES = "UPDATE OnlineDatabase SET ResolversId=@ResolversId,IsAlert=@IsAlert,IsSearchLogin=@IsSearchLogin,IsFullTextLogin=@IsFullTextLogin,MoreSearch=@MoreSearch,SearchTimes=@SearchTimes,IsFavorite=@IsFavorite,SimpleSearch=@SimpleSearch where OnlineDatabaseId = @OnlineDatabaseId";
        /// <summary>
        /// 修改旧版OnlineDatabaseId
        /// </summary>
        private const string SQL_UPDATE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID1 = "UPDATE OnlineDatabase SET NFOnlineDatabaseId = @NFOnlineDatabaseId, Name = @Name, Description = @Description, Website = @Website, DateCreated = @DateCreated, LastUpdate = @LastUpdate, IsFavorite = @IsFavorite, Rating = @Rating, IsSelf = @IsSelf, SearchUrlTemplate = @SearchUrlTemplate, Language = @Language, Encoding = @Encoding, DepthOfDiscovery = @DepthOfDiscovery, EnabledInSearch = @EnabledInSearch, Extractor = @Extractor where OnlineDatabaseId = @OnlineDatabaseId";
        #endregion

        #region PhysicalData<OnlineDatabase> 成员

        /// <summary>
        /// 根据ItemID查询数据
        /// </summary>
        /// <param name="itemId">Item ID</param>
        /// <returns>OnlineDatabase</returns>
        public override Model.OnlineDatabase SelectItemByItemId(Guid itemId)
        {
            // The shared store is queried first, and a hit there returns at once, so an id present
            // in both stores yields the shared copy.
            Databases.Database client = DatabaseFactory.CreateDatabase();
            using (DbCommand cmd = client.GetSqlStringCommand(SQL_SELECT_ONLINEDATABASE_ITEM_BYONLINEDATABASEID))
            {
                client.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, itemId);
                using (IDataReader reader = client.ExecuteReader(cmd))
                {
                    // Only the first row is mapped, through the strict IDataReader overload, so a
                    // NULL in a column such as DateCreated makes this call throw rather than
                    // return a partial object.
                    if (reader.Read())
                    {
                        return CreateOnlineDatabaseByIDataReader(reader);
                    }
                }
            }
            // This branch is reached only when the shared store had no row for the id; it repeats
            // the same query against the current user's store.
            client = DatabaseFactory.CreateDatabase(base.UserId);
            using (DbCommand cmd = client.GetSqlStringCommand(SQL_SELECT_ONLINEDATABASE_ITEM_BYONLINEDATABASEID))
            {
                client.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, itemId);
                using (IDataReader reader = client.ExecuteReader(cmd))
                {
                    if (reader.Read())
                    {
                        return CreateOnlineDatabaseByIDataReader(reader);
                    }
                }
            }
            // Null means neither store holds a row with this id.
            return null;
        }

        /// <summary>
        /// 提交对OnlineDatabase数据集合的“新增”操作
        /// </summary>
        /// <param name="item">OnlineDatabase</param>
        public override void Insert(Model.OnlineDatabase item)
        {
            Database client = null;
            // IsSelf decides the target store: true writes to the per-user database, false writes
            // to the shared one. SelectItemByItemId later searches both stores.
            if (item.IsSelf)
            {
                client = DatabaseFactory.CreateDatabase(base.UserId);
            }
            else
            {
                client = DatabaseFactory.CreateDatabase();
            }
            using (DbCommand cmd = client.GetSqlStringCommand(SQL_INSERT_ONLINEDATABASE_ITEM))
            {
                client.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, item.OnlineDatabaseId);
                client.AddInParameter(cmd, "NFOnlineDatabaseId", DbType.String, item.NFOnlineDatabaseId);
                client.AddInParameter(cmd, "Name", DbType.String, item.Name);
                // Description must be non-null because Trim is called on it. Only Insert
                // normalizes it through RealDescription; Update and UpdateByOldId write the text
                // unchanged.
                client.AddInParameter(cmd, "Description", DbType.String, RealDescription(item.Description.Trim()));
                client.AddInParameter(cmd, "Website", DbType.String, item.Website);
                client.AddInParameter(cmd, "DateCreated", DbType.DateTime, item.DateCreated);
                client.AddInParameter(cmd, "LastUpdate", DbType.DateTime, item.LastUpdate);
                client.AddInParameter(cmd, "IsFavorite", DbType.Boolean, item.IsFavorite);
                client.AddInParameter(cmd, "Rating", DbType.Int32, item.Rating);
                client.AddInParameter(cmd, "IsSelf", DbType.Boolean, item.IsSelf);

                client.AddInParameter(cmd, "ResolversId", DbType.String, item.ResolversId);
                client.AddInParameter(cmd, "SearchTimes", DbType.Int32, item.SearchTimes);
                // These flag-like fields and MoreSearch are bound as Int32. The DataRow mappers
                // read them back with Convert.ToInt32, and MoreSearch is read with Enum.Parse.
                client.AddInParameter(cmd, "IsAlert", DbType.Int32, item.IsAlert);
                client.AddInParameter(cmd, "IsSearchLogin", DbType.Int32, item.IsSearchLogin);
                client.AddInParameter(cmd, "IsFullTextLogin", DbType.Int32, item.IsFullTextLogin);
                client.AddInParameter(cmd, "MoreSearch", DbType.Int32, item.MoreSearch);

                client.AddInParameter(cmd, "SearchUrlTemplate", DbType.String, item.SearchUrlTemplate);
                client.AddInParameter(cmd, "Language", DbType.String, item.Language);
                client.AddInParameter(cmd, "Encoding", DbType.String, item.Encoding);
                client.AddInParameter(cmd, "DepthOfDiscovery", DbType.Int32, item.DepthOfDiscovery);
                client.AddInParameter(cmd, "EnabledInSearch", DbType.Boolean, item.EnabledInSearch);

                // ExtractorSerializer returns an empty string when the pattern is null or lacks
                // templates or metadata, and on read an empty column maps back to a null
                // Extractor.
                client.AddInParameter(cmd, "Extractor", DbType.String, ExtractorSerializer(item.Extractor));

                client.AddInParameter(cmd, "SimpleSearch", DbType.Int32, item.SimpleSearch);

              
                
                // The command is disposed at the end of the using block, and the insert goes only
                // to the store chosen above.
                client.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Any run of carriage returns, line feeds and tabs becomes one Environment.NewLine. For
        /// example, "a\r\n\r\n\tb" becomes "a" + NewLine + "b", and "a\tb" also becomes two lines.
        /// </summary>
        private string RealDescription(string description)
        {
            //将连续的回车、换行及tab替换为环境换行
            description = Regex.Replace(description, @"[\r\n\t]+", Environment.NewLine);
            return description;
        }

        /// <summary>
        /// 提交对OnlineDatabase数据集合的“更新”操作
        /// </summary>
        /// <param name="item">OnlineDatabase</param>
        public override void Update(Model.OnlineDatabase item)
        {
            Database client = null; 
            // Store routing matches Insert, so the UPDATE finds the row only if it lives in the
            // store that the item's current IsSelf value selects.
            if (item.IsSelf)
            {
                client = DatabaseFactory.CreateDatabase(base.UserId);
            }
            else
            {
                client = DatabaseFactory.CreateDatabase();
            }
            using (DbCommand cmd = client.GetSqlStringCommand(SQL_UPDATE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID))
            {
                client.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, item.OnlineDatabaseId);
                client.AddInParameter(cmd, "NFOnlineDatabaseId", DbType.String, item.NFOnlineDatabaseId);
                client.AddInParameter(cmd, "Name", DbType.String, item.Name);
                // Unlike Insert, the description is stored as given, without trimming or newline
                // collapsing.
                client.AddInParameter(cmd, "Description", DbType.String, item.Description );
                client.AddInParameter(cmd, "Website", DbType.String, item.Website);
                client.AddInParameter(cmd, "DateCreated", DbType.DateTime, item.DateCreated);
                client.AddInParameter(cmd, "LastUpdate", DbType.DateTime, item.LastUpdate);
                client.AddInParameter(cmd, "IsFavorite", DbType.Boolean, item.IsFavorite);
                client.AddInParameter(cmd, "Rating", DbType.Int32, item.Rating);
                client.AddInParameter(cmd, "IsSelf", DbType.Boolean, item.IsSelf);

                client.AddInParameter(cmd, "SearchUrlTemplate", DbType.String, item.SearchUrlTemplate);
                client.AddInParameter(cmd, "Language", DbType.String, item.Language);
                client.AddInParameter(cmd, "Encoding", DbType.String, item.Encoding);
                client.AddInParameter(cmd, "DepthOfDiscovery", DbType.Int32, item.DepthOfDiscovery);
                client.AddInParameter(cmd, "EnabledInSearch", DbType.Boolean, item.EnabledInSearch);

                // ExtractorSerializer already returns a string, so ToString here yields the same
                // value, including the empty string for an unusable pattern.
                client.AddInParameter(cmd, "Extractor", DbType.String, ExtractorSerializer(item.Extractor).ToString());

                client.AddInParameter(cmd, "ResolversId", DbType.String, item.ResolversId);
                client.AddInParameter(cmd, "SearchTimes", DbType.Int32, item.SearchTimes);             
                client.AddInParameter(cmd, "IsAlert", DbType.Int32, item.IsAlert);
                client.AddInParameter(cmd, "IsSearchLogin", DbType.Int32, item.IsSearchLogin);

                client.AddInParameter(cmd, "IsFullTextLogin", DbType.Int32, item.IsFullTextLogin);
                client.AddInParameter(cmd, "MoreSearch", DbType.Int32, item.MoreSearch);
                client.AddInParameter(cmd, "SimpleSearch", DbType.Int32, item.SimpleSearch);
                // Every mapped column is overwritten, including SearchTimes and the login flags.
                // Callers that want to keep the stored counters must pass an item whose values are
                // current.
                client.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// 提交对OnlineDatabase数据集合的“删除”操作
        /// </summary>
        /// <param name="itemId">Item ID</param>
        public override void Delete(Guid itemId)
        {
            // Delete always uses the per-user store, whatever the row's IsSelf value, so rows held
            // in the shared store are not removed by this method.
            Databases.Database client = DatabaseFactory.CreateDatabase(base.UserId);
            using (DbCommand cmd = client.GetSqlStringCommand(SQL_DELETE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID))
            {
                client.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, itemId);
                client.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// This is the tolerant DataRow mapper used by the first SelectItemSetByQueryTerms
        /// overload. Unparsable ids are logged, NULL dates are skipped, and boolean or rating
        /// values that fail TryParse leave the property at whatever value a new model object starts
        /// with.
        /// </summary>
        private static Model.OnlineDatabase CreateOnlineDatabaseByIDataReader(DataRow reader)
        {
            Model.OnlineDatabase result = new Model.OnlineDatabase();

            try
            {
                // If the id text is not a valid Guid, the exception is written to the event log
                // and the property keeps its initial value, so the row is still returned.
                result.OnlineDatabaseId = new Guid(reader["OnlineDatabaseId"].ToString());
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
            // NFOnlineDatabaseId is set only for non-NULL columns; a non-NULL value that is not
            // Guid text still throws.
            if (reader["NFOnlineDatabaseId"] != DBNull.Value)
            {
                result.NFOnlineDatabaseId = new Guid(reader["NFOnlineDatabaseId"].ToString());
            }
            result.Name = reader["Name"].ToString();
            result.Description = reader["Description"].ToString();
            result.Website = reader["Website"].ToString();

            // A NULL column arrives as DBNull, whose ToString is empty, so both NULL and "" map to
            // Guid.Empty; any other text must be a valid Guid.
            result.ResolversId = reader["ResolversId"] == null || reader["ResolversId"].ToString() == string.Empty ? Guid.Empty : new Guid(reader["ResolversId"].ToString());
            result.SearchUrlTemplate = reader["SearchUrlTemplate"].ToString();
            result.Encoding = reader["Encoding"].ToString();
            result.Language = reader["Language"].ToString();
            // A NULL or empty value gives 0, "3" gives 3, and non-numeric text throws
            // FormatException.
            result.DepthOfDiscovery = string.IsNullOrEmpty(reader["DepthOfDiscovery"].ToString()) ? 0 : int.Parse(reader["DepthOfDiscovery"].ToString());
            // An empty column gives a null pattern; otherwise the XML is deserialized and
            // malformed text throws.
            result.Extractor = ExtractorDeSerializer(reader["Extractor"].ToString());
            if (reader["DateCreated"] != DBNull.Value)
            {
                result.DateCreated = Convert.ToDateTime(reader["DateCreated"]);
            }
            if (reader["LastUpdate"] != DBNull.Value)
            {
                result.LastUpdate = Convert.ToDateTime(reader["LastUpdate"]);
            }
            bool isFavorite = false;
            // bool.TryParse accepts only "True" or "False" in any letter case, so a column whose
            // text is "1" or "0" leaves IsFavorite untouched.
            if (bool.TryParse(reader["IsFavorite"].ToString(), out isFavorite))
            {
                result.IsFavorite = isFavorite;
            }
            // The int.MinValue seed is overwritten by TryParse either way; Rating is assigned only
            // when parsing succeeds.
            int rating = int.MinValue;
            if (int.TryParse(reader["Rating"].ToString(), out rating))
            {
                result.Rating = rating;
            }
            bool isSelf = false;
            if (bool.TryParse(reader["IsSelf"].ToString(), out isSelf))
            {
                result.IsSelf = isSelf;
            }
            bool enable = false;
            if (bool.TryParse(reader["EnabledInSearch"].ToString(), out enable))
            {
                result.EnabledInSearch = enable;
            }

            // Convert.ToInt32 throws on DBNull, so IsAlert, SearchTimes, IsSearchLogin and
            // IsFullTextLogin must be non-NULL in every row read here.
            result.IsAlert = Convert.ToInt32(reader["IsAlert"]);
            result.SearchTimes = Convert.ToInt32(reader["SearchTimes"]);
            result.IsSearchLogin = Convert.ToInt32(reader["IsSearchLogin"]);
            result.IsFullTextLogin = Convert.ToInt32(reader["IsFullTextLogin"]);
            // Enum.Parse accepts either a member name or a numeric string. Because Insert stores
            // MoreSearch as Int32, the column text is a number such as "2", which parses even if
            // no member has that value.
            result.MoreSearch = (EvleVo.KMS.Clients.Model.MoreSearchEnum)Enum.Parse(typeof(EvleVo.KMS.Clients.Model.MoreSearchEnum), reader["MoreSearch"].ToString());
            // A NULL or non-numeric SimpleSearch becomes 0 instead of failing the whole row.
            try
            {
                result.SimpleSearch = Convert.ToInt32(reader["SimpleSearch"]);
            }
            catch (Exception)
            {
                result.SimpleSearch = 0;            
            }

            return result;
        }

        /// <summary>
        /// 根据查询条件，查询非完全匹配的所有OnlineDatabase对象．
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序方式</param>
        /// <returns></returns>
        public override List<Model.OnlineDatabase> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            // Rows from the shared store come first and user-store rows are appended with no
            // deduplication. sortOrder applies within each query, so the combined list is two
            // separately sorted runs.
            List<Model.OnlineDatabase> onlineDatabaseSet = new List<Model.OnlineDatabase>();
            Databases.Database client = DatabaseFactory.CreateDatabase();
            // The string forms of queryTerms and sortOrder are placed verbatim after the FROM
            // clause, so they must already be valid SQL fragments for both stores.
            DataRowCollection rows = client.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ONLINEDATABASE_ITEMS, queryTerms, sortOrder)).Tables[0].Rows;
            foreach (DataRow reader in rows)
            {
                onlineDatabaseSet.Add(CreateOnlineDatabaseByIDataReader(reader));
            }
            // The same formatted query is repeated on the per-user store.
            client = DatabaseFactory.CreateDatabase(base.UserId);
            rows = client.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ONLINEDATABASE_ITEMS, queryTerms, sortOrder)).Tables[0].Rows;
            foreach (DataRow reader in rows)
            {
                onlineDatabaseSet.Add(CreateOnlineDatabaseByIDataReader(reader));
            }
            return onlineDatabaseSet;
        }

        /// <summary>
        /// This is the strict IDataReader mapper used only by SelectItemByItemId. It casts and
        /// parses without guards, so a NULL or malformed value in the id, date, favorite, rating or
        /// self columns throws instead of being defaulted.
        /// </summary>
        private static Model.OnlineDatabase CreateOnlineDatabaseByIDataReader(IDataReader reader)
        {
            Model.OnlineDatabase result = new Model.OnlineDatabase();
            result.OnlineDatabaseId =new Guid(reader["OnlineDatabaseId"].ToString());
            if (reader["NFOnlineDatabaseId"] != DBNull.Value)
            {
                result.NFOnlineDatabaseId = new Guid(reader["NFOnlineDatabaseId"].ToString());
            }
            result.Name = reader["Name"].ToString();
            result.Description = reader["Description"].ToString();
            result.Website = reader["Website"].ToString();

            // Unboxing DBNull to DateTime throws InvalidCastException, so both date columns must
            // be non-NULL for rows read through this path.
            result.DateCreated =(DateTime) reader["DateCreated"];
            result.LastUpdate =(DateTime) reader["LastUpdate"];
            // bool.Parse and int.Parse throw FormatException on empty or unexpected text, unlike
            // the TryParse calls in the DataRow mappers.
            result.IsFavorite = bool.Parse(reader["IsFavorite"].ToString());
            result.Rating = int.Parse(reader["Rating"].ToString());
            result.IsSelf = bool.Parse(reader["IsSelf"].ToString());

            result.ResolversId = reader["ResolversId"] == null || reader["ResolversId"].ToString() == string.Empty ? Guid.Empty : new Guid(reader["ResolversId"].ToString());
            result.SearchUrlTemplate = reader["SearchUrlTemplate"].ToString();
            result.Encoding = reader["Encoding"].ToString();
            result.Language = reader["Language"].ToString();
            result.DepthOfDiscovery = string.IsNullOrEmpty(reader["DepthOfDiscovery"].ToString()) ? 0 : int.Parse(reader["DepthOfDiscovery"].ToString());

            result.IsAlert = Convert.ToInt32(reader["IsAlert"]);
            result.SearchTimes = Convert.ToInt32(reader["SearchTimes"]);
            result.IsSearchLogin = Convert.ToInt32(reader["IsSearchLogin"]);
            result.IsFullTextLogin = Convert.ToInt32(reader["IsFullTextLogin"]);
            result.MoreSearch = (EvleVo.KMS.Clients.Model.MoreSearchEnum)Enum.Parse(typeof(EvleVo.KMS.Clients.Model.MoreSearchEnum), reader["MoreSearch"].ToString());

            // This mapper and the first DataRow mapper read Extractor; the query behind
            // CreateOnlineDatabases does not select that column.
            result.Extractor = ExtractorDeSerializer( reader["Extractor"].ToString());

            // SimpleSearch falls back to 0 here as well, matching the DataRow mappers.
            try
            {
                result.SimpleSearch = Convert.ToInt32(reader["SimpleSearch"]);
            }
            catch (Exception)
            {
                result.SimpleSearch = 0;
            }


            // EnabledInSearch is the only boolean this mapper reads tolerantly; it stays unset
            // when the text is not "True" or "False".
            bool enable = false;
            if (bool.TryParse(reader["EnabledInSearch"].ToString(), out enable))
            {
                result.EnabledInSearch = enable;
            }
            return result;
        }

        /// <summary>
        /// 翻译配置信息为字符串
        /// </summary>
        /// <param name="extractor"></param>
        /// <returns></returns>
        private string ExtractorSerializer(Model.WebsitePattern extractor)
        {
            
            // A pattern is serialized only when it is non-null and has at least one UrlTemplate
            // and one Metadata entry. Otherwise the empty string is stored, so a pattern with zero
            // templates saved and reloaded comes back as null.
            XmlSerializer serializer;
            string result ;
            if (extractor != null &&
                extractor.UrlTemplates!=null &&
                extractor.Metadatas!=null &&
                extractor.UrlTemplates.Length>0 &&
                extractor.Metadatas.Length>0 )
            {
                serializer = new XmlSerializer(typeof(Model.WebsitePattern));
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.Serialize(stream, extractor);
                    // The serialized bytes are decoded as UTF-8 text, and ExtractorDeSerializer
                    // encodes the stored text back to UTF-8 bytes before parsing.
                    result = Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            else
            {
                return string.Empty;
            }
            return result;
        }

        /// <summary>
        /// 翻译配置信息
        /// </summary>
        /// <param name="extractor"></param>
        /// <returns></returns>
        private static Model.WebsitePattern ExtractorDeSerializer(string extractor)
        {
            // An empty string maps to null. Non-empty text must be XML for WebsitePattern, because
            // XmlSerializer.Deserialize throws InvalidOperationException on malformed input.
            XmlSerializer serializer;
            Model.WebsitePattern result;
            if (!string.IsNullOrEmpty(extractor))
            {
                serializer = new XmlSerializer(typeof(Model.WebsitePattern));
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(extractor)))
                {
                    result = (Model.WebsitePattern)serializer.Deserialize(stream);
                }
            }
            else
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// This writes the descriptive and configuration columns only. ResolversId, SearchTimes,
        /// IsAlert, IsSearchLogin, IsFullTextLogin, MoreSearch and SimpleSearch keep their stored
        /// values; UpdateId writes those columns, and IsFavorite is written by both methods.
        /// </summary>
        public override void UpdateByOldId(Model.OnlineDatabase item)
        {
            Database client = null;
            if (item.IsSelf)
            {
                client = DatabaseFactory.CreateDatabase(base.UserId);
            }
            else
            {
                client = DatabaseFactory.CreateDatabase();
            }
            // Store routing follows IsSelf, as in Insert and Update.
            using (DbCommand cmd = client.GetSqlStringCommand(SQL_UPDATE_ONLINEDATABASE_ITEM_BYONLINEDATABASEID1))
            {
                client.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, item.OnlineDatabaseId);
                client.AddInParameter(cmd, "NFOnlineDatabaseId", DbType.String, item.NFOnlineDatabaseId);
                client.AddInParameter(cmd, "Name", DbType.String, item.Name);
                client.AddInParameter(cmd, "Description", DbType.String, item.Description);
                client.AddInParameter(cmd, "Website", DbType.String, item.Website);
                client.AddInParameter(cmd, "DateCreated", DbType.DateTime, item.DateCreated);
                client.AddInParameter(cmd, "LastUpdate", DbType.DateTime, item.LastUpdate);
                client.AddInParameter(cmd, "IsFavorite", DbType.Boolean, item.IsFavorite);
                client.AddInParameter(cmd, "Rating", DbType.Int32, item.Rating);
                client.AddInParameter(cmd, "IsSelf", DbType.Boolean, item.IsSelf);

                client.AddInParameter(cmd, "SearchUrlTemplate", DbType.String, item.SearchUrlTemplate);
                client.AddInParameter(cmd, "Language", DbType.String, item.Language);
                client.AddInParameter(cmd, "Encoding", DbType.String, item.Encoding);
                client.AddInParameter(cmd, "DepthOfDiscovery", DbType.Int32, item.DepthOfDiscovery);
                client.AddInParameter(cmd, "EnabledInSearch", DbType.Boolean, item.EnabledInSearch);

                // The Extractor value goes through the same serializer as Insert, so an incomplete
                // pattern clears the column to an empty string.
                client.AddInParameter(cmd, "Extractor", DbType.String, ExtractorSerializer(item.Extractor));

                client.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// 根据查询条件，查询非完全匹配的所有OnlineDatabase对象．
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序方式</param>
        /// <returns></returns>
        public override List<Model.OnlineDatabase> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {

            // The SQL used here omits the Extractor column, and CreateOnlineDatabases does not set
            // it, so items returned by this overload carry no Extractor pattern. Rows from the
            // shared store come first, then user-store rows.
            List<Model.OnlineDatabase> onlineDatabaseSet = new List<Model.OnlineDatabase>();
            Databases.Database client = DatabaseFactory.CreateDatabase();
            // As in the other overload, queryTerms and sortOrder are inserted as text after FROM,
            // and ordering holds only within each store's results.
            DataRowCollection rows = client.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ONLINEDATABASE_ITEMS_BYSEARCHTIMES, queryTerms, sortOrder)).Tables[0].Rows;
            foreach (DataRow reader in rows)
            {
                onlineDatabaseSet.Add(CreateOnlineDatabases(reader));
            }
            client = DatabaseFactory.CreateDatabase(base.UserId);
            rows = client.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ONLINEDATABASE_ITEMS_BYSEARCHTIMES, queryTerms, sortOrder)).Tables[0].Rows;
            foreach (DataRow reader in rows)
            {
                onlineDatabaseSet.Add(CreateOnlineDatabases(reader));
            }
            return onlineDatabaseSet;
        }

        /// <summary>
        /// This tolerant DataRow mapper is the same as the earlier one except that it does not read
        /// Extractor. Adding that read requires adding the column to its SELECT, because indexing a
        /// DataRow by a missing column name throws ArgumentException.
        /// </summary>
        private static Model.OnlineDatabase CreateOnlineDatabases(DataRow reader)
        {
            Model.OnlineDatabase result = new Model.OnlineDatabase();
            
            try
            {
                // A bad id is logged and the row is still returned with the model's initial id
                // value.
                result.OnlineDatabaseId = new Guid(reader["OnlineDatabaseId"].ToString());
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
            if (reader["NFOnlineDatabaseId"] != DBNull.Value)
            {
                result.NFOnlineDatabaseId = new Guid(reader["NFOnlineDatabaseId"].ToString());
            }
            result.Name = reader["Name"].ToString();
            result.Description = reader["Description"].ToString();
            result.Website = reader["Website"].ToString();


            // NULL and empty both map to Guid.Empty because DBNull.ToString yields an empty
            // string.
            result.ResolversId = reader["ResolversId"] == null || reader["ResolversId"].ToString() == string.Empty ? Guid.Empty : new Guid(reader["ResolversId"].ToString());
            result.SearchUrlTemplate = reader["SearchUrlTemplate"].ToString();
            result.Encoding = reader["Encoding"].ToString();
            result.Language = reader["Language"].ToString();
            result.DepthOfDiscovery = string.IsNullOrEmpty(reader["DepthOfDiscovery"].ToString()) ? 0 : int.Parse(reader["DepthOfDiscovery"].ToString());

            if (reader["DateCreated"] != DBNull.Value)
            {
                result.DateCreated = Convert.ToDateTime(reader["DateCreated"]);
            }
            if (reader["LastUpdate"] != DBNull.Value)
            {
                result.LastUpdate = Convert.ToDateTime(reader["LastUpdate"]);
            }
            bool isFavorite = false;
            // The boolean and rating fields follow the same TryParse rules as the first DataRow
            // mapper and are left unset when parsing fails.
            if (bool.TryParse(reader["IsFavorite"].ToString(), out isFavorite))
            {
                result.IsFavorite = isFavorite;
            }
            int rating = int.MinValue;
            if (int.TryParse(reader["Rating"].ToString(), out rating))
            {
                result.Rating = rating;
            }
            bool isSelf = false;
            if (bool.TryParse(reader["IsSelf"].ToString(), out isSelf))
            {
                result.IsSelf = isSelf;
            }
            bool enable = false;
            if (bool.TryParse(reader["EnabledInSearch"].ToString(), out enable))
            {
                result.EnabledInSearch = enable;
            }

            // These four columns must be non-NULL, since Convert.ToInt32 throws on DBNull.
            result.IsAlert = Convert.ToInt32(reader["IsAlert"]);
            result.SearchTimes = Convert.ToInt32(reader["SearchTimes"]);
            result.IsSearchLogin = Convert.ToInt32(reader["IsSearchLogin"]);
            result.IsFullTextLogin = Convert.ToInt32(reader["IsFullTextLogin"]);
            result.MoreSearch = (EvleVo.KMS.Clients.Model.MoreSearchEnum)Enum.Parse(typeof(EvleVo.KMS.Clients.Model.MoreSearchEnum), reader["MoreSearch"].ToString());
            try
            {
                result.SimpleSearch = Convert.ToInt32(reader["SimpleSearch"]);
            }
            catch (Exception)
            {
                result.SimpleSearch = 0;
            }
            return result;
        }

        /// <summary>
        /// Every written value comes from oldItem, which must be an OnlineDatabase. A null or any
        /// other type makes the as-cast yield null, and reading IsSelf then throws
        /// NullReferenceException.
        /// </summary>
        public override void UpdateId(object item, object oldItem)
        {
            Model.OnlineDatabase oldOnlineDatabase = oldItem as Model.OnlineDatabase;
           


            Database client =null;

            // The store is chosen from oldItem's IsSelf flag, using the same rule as Insert.
            if (oldOnlineDatabase.IsSelf)
            {
                client = DatabaseFactory.CreateDatabase(base.UserId);
            }
            else
            {
                client = DatabaseFactory.CreateDatabase();
            }
            // The statement touches only the per-user settings and counters: ResolversId, IsAlert,
            // IsSearchLogin, IsFullTextLogin, MoreSearch, SearchTimes, IsFavorite and
            // SimpleSearch. Descriptive columns stay as stored.
            using (DbCommand cmd = client.GetSqlStringCommand(SQL_UPDATE_ONLINEDATABASE_ITEM_SEARCHTIMES))
            {
                client.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, oldOnlineDatabase.OnlineDatabaseId);
                client.AddInParameter(cmd, "SearchTimes", DbType.Int32, oldOnlineDatabase.SearchTimes);               
                client.AddInParameter(cmd, "IsFavorite", DbType.Boolean, oldOnlineDatabase.IsFavorite);


                client.AddInParameter(cmd, "ResolversId", DbType.String, oldOnlineDatabase.ResolversId);             
                client.AddInParameter(cmd, "IsAlert", DbType.Int32, oldOnlineDatabase.IsAlert);
                client.AddInParameter(cmd, "IsSearchLogin", DbType.Int32, oldOnlineDatabase.IsSearchLogin);
                client.AddInParameter(cmd, "IsFullTextLogin", DbType.Int32, oldOnlineDatabase.IsFullTextLogin);
                // The MoreSearch enum is bound as Int32, which matches how Insert writes it and
                // how Enum.Parse reads the numeric text back.
                client.AddInParameter(cmd, "MoreSearch", DbType.Int32, oldOnlineDatabase.MoreSearch);

                client.AddInParameter(cmd, "SimpleSearch", DbType.Int32, oldOnlineDatabase.SimpleSearch);


                // If no row with this id exists in the chosen store, the UPDATE affects nothing
                // and no error is raised by this method.
                client.ExecuteNonQuery(cmd);
            }
        }

        #endregion
    }
}
