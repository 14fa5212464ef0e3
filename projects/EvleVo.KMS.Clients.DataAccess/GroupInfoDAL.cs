/*
 * Maps GroupInfo objects to and from rows of the GroupInfo table, using a Database that
 * DatabaseFactory creates on each call for the current UserId. Reads go through two matching row
 * mappers, one for a live IDataReader and one for a DataRow from a DataSet, and both turn the
 * comma-separated ManagerIds text into an int array; Insert and Update turn that array back into
 * the same text. Update and Delete read the existing row before they write, so the DataChangeEvent
 * raised afterwards can carry the earlier state, while Insert raises its event with the item it
 * was given. Every statement is parameterised except the list query, whose filter and sort text
 * are formatted straight into the SQL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 描述：提供数据访问
    /// 日期：2010-11-11
    /// </summary>
    public class GroupInfoDAL : PhysicalData<GroupInfo>
    {
        #region private const string SQL

        /// <summary>
        /// Sets all 22 columns, GroupIdInt included, so the integer key comes from the caller's
        /// item and is not produced by this statement. The column list and the values list must
        /// stay in the same order. Type and Language are bracket-quoted so they are read as column
        /// names and not as keywords.
        /// </summary>
        private const string SQL_INSERT_GroupInfo_ITEM = @"insert into GroupInfo(
                                                                                GroupIdInt, 
                                                                                GroupId, 
                                                                                Name, 
                                                                                Description, 
                                                                                Affiche, 
                                                                                [Type], 
                                                                                UserId, 
                                                                                DateCreate, 
                                                                                LastUpdate, 
                                                                                OwnerType, 
                                                                                GroupState, 
                                                                                [Language], 
                                                                                IdentityAuthentication, 
                                                                                GroupSeeGrade, 
                                                                                Proprietor, 
                                                                                ShareBibFolderId, 
                                                                                ShareFolderId, 
                                                                                BibliographySize, 
                                                                                FileSize, 
                                                                                KnowledgeCardSize, 
                                                                                ShareCardFolderId,
                                                                                ManagerIds)
                                                                                values
                                                                                (
                                                                                @GroupIdInt, 
                                                                                @GroupId,
                                                                                @Name, 
                                                                                @Description, 
                                                                                @Affiche, 
                                                                                @Type, 
                                                                                @UserId, 
                                                                                @DateCreate, 
                                                                                @LastUpdate, 
                                                                                @OwnerType, 
                                                                                @GroupState, 
                                                                                @Language, 
                                                                                @IdentityAuthentication, 
                                                                                @GroupSeeGrade, 
                                                                                @Proprietor, 
                                                                                @ShareBibFolderId, 
                                                                                @ShareFolderId, 
                                                                                @BibliographySize, 
                                                                                @FileSize, 
                                                                                @KnowledgeCardSize, 
                                                                                @ShareCardFolderId,
                                                                                @ManagerIds
                                                                                )";

        /// <summary>
        /// Fetches one group by its integer key. The IDataReader mapper reads every column listed
        /// here by name, so removing one from this list makes that mapper throw.
        /// </summary>
        private const string SQL_SELECT_GroupInfo_ITEM_BYFolderId = @"select GroupIdInt, GroupId, Name, Description, Affiche, [Type], UserId, DateCreate, LastUpdate, OwnerType, GroupState, [Language], IdentityAuthentication, GroupSeeGrade, Proprietor, ShareBibFolderId, ShareFolderId, BibliographySize, FileSize, KnowledgeCardSize, ShareCardFolderId ,ManagerIds from GroupInfo where GroupIdInt=@GroupIdInt";

        /// <summary>
        /// Overwrites every column except the key, DateCreate included, so callers must send the
        /// original creation time back in the item or it is replaced.
        /// </summary>
        private const string SQL_UPDATE_GroupInfo_ITEM_BYFILEDID = @"update GroupInfo set 
                                                                                GroupId= @GroupId,
                                                                                Name= @Name, 
                                                                                Description= @Description, 
                                                                                Affiche= @Affiche, 
                                                                                [Type]=@Type, 
                                                                                UserId= @UserId, 
                                                                                DateCreate= @DateCreate, 
                                                                                LastUpdate= @LastUpdate, 
                                                                                OwnerType= @OwnerType, 
                                                                                GroupState= @GroupState, 
                                                                                [Language]= @Language, 
                                                                                IdentityAuthentication= @IdentityAuthentication, 
                                                                                GroupSeeGrade=@GroupSeeGrade,
                                                                                Proprietor=@Proprietor,
                                                                                ShareBibFolderId= @ShareBibFolderId, 
                                                                                ShareFolderId=@ShareFolderId, 
                                                                                BibliographySize= @BibliographySize, 
                                                                                FileSize=@FileSize, 
                                                                                KnowledgeCardSize= @KnowledgeCardSize,
                                                                                ShareCardFolderId=@ShareCardFolderId,
                                                                                ManagerIds=@ManagerIds where GroupIdInt= @GroupIdInt";

        private const string SQL_DELETE_GroupInfo_ITEM_BYFILEDID = "delete from GroupInfo where GroupIdInt=@GroupIdInt";

        /// <summary>
        /// {0} and {1} are filled by string.Format with the text of the query terms and the sort
        /// order, so that text must be a complete clause or empty. For example, "where
        /// GroupState=1" and "order by Name" give "... from GroupInfo where GroupState=1 order by
        /// Name".
        /// </summary>
        private const string SQL_SELECT_GroupInfo_ITEMS = "select GroupIdInt, GroupId, Name, Description, Affiche, [Type], UserId, DateCreate, LastUpdate, OwnerType, GroupState, [Language], IdentityAuthentication, GroupSeeGrade, Proprietor, ShareBibFolderId, ShareFolderId, BibliographySize, FileSize, KnowledgeCardSize, ShareCardFolderId ,ManagerIds from GroupInfo {0} {1} ";

        #endregion

        #region 实现抽象类接口方法 PhysicalData<GroupInfo> 成员

        /// <summary>
        /// Returns the first matching row mapped to a GroupInfo, or null when no row has that key.
        /// The using blocks dispose the reader and the command even on the early return.
        /// </summary>
        public override GroupInfo SelectItemByItemId(int itemId)
        {
            // A new Database is made for this.UserId on every call and is not kept between calls.
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_GroupInfo_ITEM_BYFolderId))
            {
                db.AddInParameter(dbCommand, "@GroupIdInt", DbType.Int32, itemId);

                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // GroupIdInt is the lookup key, so only the first row is read and any further
                    // rows are ignored.
                    if (reader.Read())
                    {
                        return CreateGroupInfoDataReader(reader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 构造GroupInfo实体通过IDataReader
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>GroupInfo</returns>
        private GroupInfo CreateGroupInfoDataReader(IDataReader reader)
        {
            // Most numeric columns go through ToString and then Convert, so a NULL column becomes
            // "" and Convert.ToInt32("") throws FormatException. Text columns come back as ""
            // rather than null.
            GroupInfo gDetail = new GroupInfo();
            gDetail.GroupIdInt = Convert.ToInt32(reader["GroupIdInt"].ToString());
            // GroupId is written as DbType.String and parsed back here, and new Guid throws
            // FormatException when the stored text is not a valid GUID.
            gDetail.GroupId = new Guid(reader["GroupId"].ToString());
            gDetail.Name = reader["Name"].ToString();
            gDetail.Description = reader["Description"].ToString();
            gDetail.Affiche = reader["Affiche"].ToString();
            gDetail.Type = Convert.ToInt32(reader["Type"].ToString());
            gDetail.UserId = Convert.ToInt32(reader["UserId"].ToString());
            // The direct casts need the column to hold a DateTime, and a NULL value throws
            // InvalidCastException.
            gDetail.DateCreate = (DateTime)reader["DateCreate"];
            gDetail.LastUpdate = (DateTime)reader["LastUpdate"];
            gDetail.OwnerType = Convert.ToInt32(reader["OwnerType"].ToString());
            gDetail.GroupState = Convert.ToInt32(reader["GroupState"].ToString());
            gDetail.Language = reader["Language"].ToString();
            gDetail.IdentityAuthentication = Convert.ToInt32(reader["IdentityAuthentication"].ToString());
            gDetail.GroupSeeGrade = Convert.ToInt32(reader["GroupSeeGrade"].ToString());
            gDetail.Proprietor = Convert.ToInt32(reader["Proprietor"].ToString());
            gDetail.ShareBibFolderId = Convert.ToInt32(reader["ShareBibFolderId"].ToString());
            gDetail.ShareFolderId = Convert.ToInt32(reader["ShareFolderId"].ToString());
            // The three size columns are read as Int64, which matches the DbType.Int64 that Insert
            // and Update send.
            gDetail.BibliographySize = Convert.ToInt64(reader["BibliographySize"].ToString());
            gDetail.FileSize = Convert.ToInt64(reader["FileSize"].ToString());
            gDetail.KnowledgeCardSize = Convert.ToInt64(reader["KnowledgeCardSize"].ToString());
            gDetail.ShareCardFolderId = Convert.ToInt32(reader["ShareCardFolderId"].ToString());
            // A NULL column reaches the parser as "" through ToString, so the group gets an empty
            // array and not null.
            gDetail.ManagerIds = getManagerIDsByString(reader["ManagerIds"].ToString());
            return gDetail;

        }

        /// <summary>
        /// 取得子管理员编号数组
        /// </summary>
        /// <param name="manager">数据库中字符串</param>
        /// <returns>getManagerIDsByIntArray</returns>
        private int[] getManagerIDsByString(string manager)
        {
            // Splits on commas and drops empty pieces, so "" and ",," give an empty array and
            // "3,,7," gives {3, 7}. Convert.ToInt32 accepts surrounding spaces such as " 7", but
            // any non-numeric piece throws FormatException and the whole row fails to map.
            List<int> iDs = new List<int>();
            string[] strs = manager.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in strs)
            {
                int id = Convert.ToInt32(str);
                iDs.Add(id);
            }
            return iDs.ToArray();
        }

        /// <summary>
        /// Reverses getManagerIDsByString: each id is written followed by a comma, and the text is
        /// then cut at the last comma. For example, {3, 7, 12} builds "3,7,12," and returns
        /// "3,7,12". An empty array returns "". Callers check for null first, because a null array
        /// would throw here.
        /// </summary>
        private string getManagerIDsByIntArray(int[] idList)
        {
            StringBuilder managerIDs = new StringBuilder("");
            foreach (int str in idList)
            {
                managerIDs.Append(str.ToString());
                managerIDs.Append(",");
            }
            string value = "";
            // With an empty array the builder holds no comma, and LastIndexOf would return -1,
            // which makes Substring(0, -1) throw. This check returns "" instead.
            if (managerIDs.ToString().Contains(","))
            {
                value = managerIDs.ToString().Substring(0, managerIDs.ToString().LastIndexOf(','));
            }
            return value;
        }
        
        /// <summary>
        /// 实现抽象类方法
        /// </summary>
        /// <param name="item">GroupInfo</param>
        public override void Insert(GroupInfo item)
        {
            // Sends every property as a parameter, runs the insert, and then raises the add event
            // with the same item object.
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_INSERT_GroupInfo_ITEM))
            {
                db.AddInParameter(dbCommand, "@GroupIdInt", DbType.Int32, item.GroupIdInt);
                // The Guid is sent with DbType.String, which matches the text parse of GroupId on
                // read.
                db.AddInParameter(dbCommand, "@GroupId", DbType.String, item.GroupId);
                db.AddInParameter(dbCommand, "@Name", DbType.String, item.Name);
                db.AddInParameter(dbCommand, "@Description", DbType.String, item.Description);
                db.AddInParameter(dbCommand, "@Affiche", DbType.String, item.Affiche);
                db.AddInParameter(dbCommand, "@Type", DbType.Int32, item.Type);
                db.AddInParameter(dbCommand, "@UserId", DbType.Int32, item.UserId);
                db.AddInParameter(dbCommand, "@DateCreate", DbType.DateTime, item.DateCreate);
                db.AddInParameter(dbCommand, "@LastUpdate", DbType.DateTime, item.LastUpdate);
                db.AddInParameter(dbCommand, "@OwnerType", DbType.Int32, item.OwnerType);
                db.AddInParameter(dbCommand, "@GroupState", DbType.Int32, item.GroupState);
                db.AddInParameter(dbCommand, "@Language", DbType.String, item.Language);
                db.AddInParameter(dbCommand, "@IdentityAuthentication", DbType.Int32, item.IdentityAuthentication);
                db.AddInParameter(dbCommand, "@GroupSeeGrade", DbType.Int32, item.GroupSeeGrade);
                db.AddInParameter(dbCommand, "@Proprietor", DbType.Int32, item.Proprietor);
                db.AddInParameter(dbCommand, "@ShareBibFolderId", DbType.Int32, item.ShareBibFolderId);
                db.AddInParameter(dbCommand, "@ShareFolderId", DbType.Int32, item.ShareFolderId);
                db.AddInParameter(dbCommand, "@BibliographySize", DbType.Int64, item.BibliographySize);
                db.AddInParameter(dbCommand, "@FileSize", DbType.Int64, item.FileSize);
                db.AddInParameter(dbCommand, "@KnowledgeCardSize", DbType.Int64, item.KnowledgeCardSize);
                db.AddInParameter(dbCommand, "@ShareCardFolderId", DbType.Int32, item.ShareCardFolderId);

                // A null ManagerIds array is stored as "" and not as database NULL. When read
                // back, both null and an empty array become an empty array.
                if (item.ManagerIds!=null)
                {
                    db.AddInParameter(dbCommand, "@ManagerIds", DbType.String, getManagerIDsByIntArray(item.ManagerIds));
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ManagerIds", DbType.String, "");
                }


                // If the insert throws, the exception leaves the method before OnAdd, so
                // subscribers are told only about writes that completed.
                db.ExecuteNonQuery(dbCommand);

                DataChangeEvent<GroupInfo>.OnAdd(item);
            }
        }

        /// <summary>
        /// 实现抽象类方法
        /// </summary>
        /// <param name="item">GroupInfo</param>
        public override void Update(GroupInfo item)
        {
            // The old state must be read before the update runs, because reading it afterwards
            // would return the new values. If no row has this key, oldItem is null and OnUpdate
            // receives null as the previous item.
            GroupInfo oldItem = this.SelectItemByItemId(item.GroupIdInt);
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_GroupInfo_ITEM_BYFILEDID))
            {

                db.AddInParameter(dbCommand, "@GroupId", DbType.String, item.GroupId);
                db.AddInParameter(dbCommand, "@Name", DbType.String, item.Name);
                db.AddInParameter(dbCommand, "@Description", DbType.String, item.Description);
                db.AddInParameter(dbCommand, "@Affiche", DbType.String, item.Affiche);
                db.AddInParameter(dbCommand, "@Type", DbType.Int32, item.Type);
                db.AddInParameter(dbCommand, "@UserId", DbType.Int32, item.UserId);
                db.AddInParameter(dbCommand, "@DateCreate", DbType.DateTime, item.DateCreate);
                db.AddInParameter(dbCommand, "@LastUpdate", DbType.DateTime, item.LastUpdate);
                db.AddInParameter(dbCommand, "@OwnerType", DbType.Int32, item.OwnerType);
                db.AddInParameter(dbCommand, "@GroupState", DbType.Int32, item.GroupState);
                db.AddInParameter(dbCommand, "@Language", DbType.String, item.Language);
                db.AddInParameter(dbCommand, "@IdentityAuthentication", DbType.Int32, item.IdentityAuthentication);
                db.AddInParameter(dbCommand, "@GroupSeeGrade", DbType.Int32, item.GroupSeeGrade);
                db.AddInParameter(dbCommand, "@Proprietor", DbType.Int32, item.Proprietor);
                db.AddInParameter(dbCommand, "@ShareBibFolderId", DbType.Int32, item.ShareBibFolderId);
                db.AddInParameter(dbCommand, "@ShareFolderId", DbType.Int32, item.ShareFolderId);
                db.AddInParameter(dbCommand, "@BibliographySize", DbType.Int64, item.BibliographySize);
                db.AddInParameter(dbCommand, "@FileSize", DbType.Int64, item.FileSize);
                db.AddInParameter(dbCommand, "@KnowledgeCardSize", DbType.Int64, item.KnowledgeCardSize);
                db.AddInParameter(dbCommand, "@ShareCardFolderId", DbType.Int32, item.ShareCardFolderId);

                // GroupIdInt only selects the row in the WHERE clause and is not among the columns
                // that are changed.
                db.AddInParameter(dbCommand, "@GroupIdInt", DbType.Int32, item.GroupIdInt);

                if (item.ManagerIds != null)
                {
                    db.AddInParameter(dbCommand, "@ManagerIds", DbType.String, getManagerIDsByIntArray(item.ManagerIds));
                }
                else
                {
                    db.AddInParameter(dbCommand, "@ManagerIds", DbType.String, "");
                }

                db.ExecuteNonQuery(dbCommand);


                // Subscribers get both the state before the write and the item as written.
                DataChangeEvent<GroupInfo>.OnUpdate(oldItem, item);
            }
        }

        /// <summary>
        /// Reads the row before deleting it so that the delete event can carry the removed group's
        /// data.
        /// </summary>
        public override void Delete(int itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(this.UserId);
            // SelectItemByItemId creates its own Database, so this read runs apart from the delete
            // command below.
            GroupInfo item = SelectItemByItemId(itemId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_DELETE_GroupInfo_ITEM_BYFILEDID))
            {
                db.AddInParameter(dbCommand, "GroupIdInt", DbType.String, itemId);

                db.ExecuteNonQuery(dbCommand);
            }

            // Raised after the command is disposed. The item is null when no group had that key.
            DataChangeEvent<GroupInfo>.OnDelete(item);
        }


        /// <summary>
        /// 实现抽象类方法
        /// </summary>
        /// <param name="queryTerms">QueryTerms</param>
        /// <param name="sortOrder">sortOrder</param>
        /// <returns>List</returns>
        public override List<GroupInfo> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            // Loads the whole result into a DataSet and maps each row with the DataRow overload. A
            // query that matches nothing returns an empty list, not null.
            List<GroupInfo> ts = new List<GroupInfo>();

            Database db = DatabaseFactory.CreateDatabase(this.UserId);

            // string.Format inserts the text of queryTerms and sortOrder, and a null argument
            // becomes "". So null for both gives an unfiltered, unsorted select of every group.
            DataSet ds = db.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_GroupInfo_ITEMS, queryTerms, sortOrder));

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // 使用临时变量，以避免当CreateGroupInfoDataReader返回null值时，ts也会有null元素的情况
                GroupInfo t = CreateGroupInfoDataReader(row);

                if (t != null)
                    ts.Add(t);
            }

            return ts;
        }

        /// <summary>
        /// 构造GroupInfo实体通过DataRow
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <returns>GroupInfo</returns>
        private GroupInfo CreateGroupInfoDataReader(DataRow row)
        {
            // Matches the IDataReader mapper column for column, so a change to either must be made
            // in both. A missing column here throws ArgumentException from the DataRow indexer.
            GroupInfo gDetail = new GroupInfo();
            gDetail.GroupIdInt = Convert.ToInt32(row["GroupIdInt"].ToString());
            gDetail.GroupId = new Guid(row["GroupId"].ToString());
            gDetail.Name = row["Name"].ToString();
            gDetail.Description = row["Description"].ToString();
            gDetail.Affiche = row["Affiche"].ToString();
            gDetail.Type = Convert.ToInt32(row["Type"].ToString());
            gDetail.UserId = Convert.ToInt32(row["UserId"].ToString());
            gDetail.DateCreate = (DateTime)row["DateCreate"];
            gDetail.LastUpdate = (DateTime)row["LastUpdate"];
            gDetail.OwnerType = Convert.ToInt32(row["OwnerType"].ToString());
            gDetail.GroupState = Convert.ToInt32(row["GroupState"].ToString());
            gDetail.Language = row["Language"].ToString();
            gDetail.IdentityAuthentication = Convert.ToInt32(row["IdentityAuthentication"].ToString());
            gDetail.GroupSeeGrade = Convert.ToInt32(row["GroupSeeGrade"].ToString());
            gDetail.Proprietor = Convert.ToInt32(row["Proprietor"].ToString());
            gDetail.ShareBibFolderId = Convert.ToInt32(row["ShareBibFolderId"].ToString());
            gDetail.ShareFolderId = Convert.ToInt32(row["ShareFolderId"].ToString());
            gDetail.BibliographySize = Convert.ToInt64(row["BibliographySize"].ToString());
            gDetail.FileSize = Convert.ToInt64(row["FileSize"].ToString());
            gDetail.KnowledgeCardSize = Convert.ToInt64(row["KnowledgeCardSize"].ToString());
            gDetail.ShareCardFolderId = Convert.ToInt32(row["ShareCardFolderId"].ToString());
            gDetail.ManagerIds = getManagerIDsByString(row["ManagerIds"].ToString());
            return gDetail;

        }

        #endregion
    }
}
