/*
 * Maps rows of the Attachment table to Attachment entities for the current user's database, and
 * serves the extra queries of IAttachmentDAL. Each method asks DatabaseFactory for a Database
 * keyed by UserId, then runs one parameterized command or one text query. Full entities come from
 * two mappers. The strict IDataReader mapper serves single lookups. The lenient DataRow mapper
 * serves list queries and skips missing sizes and dates, and it logs an unreadable BibliographyId
 * instead of failing. The remaining queries return partly filled entities: recently opened
 * bibliography ids, or only the id, type and bibliography id of attachments not marked deleted.
 * UpdateId moves attachments from one bibliography id to another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Business;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 表Attachment的数据库访问类。
    /// </summary>
    public class AttachmentDAL : PhysicalData<Attachment>, IAttachmentDAL
    {
        #region 操作 表[Attachment] 的 SQL 语句，包括 SELECT，INSERT，UPDATE，DELETE.

        /// <summary>
        /// 按ID查找Attachment表里的一行返回Attachment实体的SQL语句。
        /// </summary>
        const string SQL_SELECT_ATTACHMENT_ITEM_BYATTACHMENTID = @"SELECT AttachmentId, Title, Type, Address, Size, OpenCount, BibliographyId, Deleted, DateCreated, LastUpdate, LastAccessTime FROM Attachment WHERE AttachmentId = @AttachmentId";

        /// <summary>
        /// 给Attachment表添加Attachment实体的SQL语句。
        /// </summary>
        const string SQL_INSERT_ATTACHMENT_ITEM = @"INSERT INTO Attachment(AttachmentId, Title, Type, Address, Size, OpenCount, BibliographyId, Deleted, DateCreated, LastUpdate, LastAccessTime) VALUES (@AttachmentId, @Title, @Type, @Address, @Size, @OpenCount, @BibliographyId, @Deleted, @DateCreated, @LastUpdate, @LastAccessTime)";

        /// <summary>
        /// 按ID更新Attachment表的一行Attachment实体的SQL语句。
        /// </summary>
        const string SQL_UPDATE_ATTACHMENT_ITEM_BYATTACHMENTID = @"UPDATE Attachment SET Title = @Title, Type = @Type, Address = @Address, Size = @Size, OpenCount = @OpenCount, BibliographyId = @BibliographyId, Deleted = @Deleted, DateCreated = @DateCreated, LastUpdate = @LastUpdate, LastAccessTime = @LastAccessTime WHERE AttachmentId = @AttachmentId";

        /// <summary>
        /// 按ID删除Attachment表的一行Attachment实体的SQL语句。
        /// </summary>
        const string SQL_DELETE_ATTACHMENT_ITEM_BYATTACHMENTID = @"DELETE FROM Attachment WHERE AttachmentId = @AttachmentId";
        /// <summary>
        /// 查找Attachment表的所有行以及Attachment实体属性的SQL语句。
        /// </summary>
        const string SQL_SELECT_ATTACHMENT_ITEMS = @"SELECT AttachmentId, Title, Type, Address, Size, OpenCount, BibliographyId, Deleted, DateCreated, LastUpdate, LastAccessTime FROM Attachment {0} {1}";

        /// <summary>
        /// Filters soft-deleted rows by the Deleted text. Under SQL comparison rules, a NULL
        /// Deleted value also fails != and is left out.
        /// </summary>
        const string SQL_SELECT_ATTACHMENT_BYBIBID = @"select AttachmentId, Type from attachment where BibliographyId=@BibliographyId and Deleted!='Deleted'";
        /// <summary>
        /// Uses the same soft-delete filter as above, over every bibliography, and also returns
        /// BibliographyId so callers can group the results.
        /// </summary>
        const string SQL_SELECT_ATTACHMENT_All = @"select AttachmentId, Type,BibliographyId from attachment where Deleted!='Deleted'";
        #endregion

        #region protected method

        /// <summary>
        /// 按某主键的值，获得表Attachment中对应的一行记录。
        /// </summary>
        /// <param name="itemId">表Attachment列AttachmentId的值，将用来检索数据数据库，获得与相应这个字段的值符合的一行。</param> 
        /// <returns>与其中的参数key的值相符合的一行记录生成的实体，如果表中没有该行则返回null。</returns>
        /// <remarks>
        /// </remarks>
        public override Attachment SelectItemByItemId(Guid itemId)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_SELECT_ATTACHMENT_ITEM_BYATTACHMENTID))
            {
                // The Guid is bound with DbType.String, as are every other id parameter in this
                // class.
                userDatabase.AddInParameter(dbCommand, "AttachmentId", DbType.String,itemId);
                using (IDataReader dr = userDatabase.ExecuteReader(dbCommand))
                {
                    if (dr.Read())
                    {
                        //将参数中的每一个属性值都赋值到实体中
                        return CreateAttachmentByIDataReader(dr);
                    }
                }
                return null;
            }

        }


        /// <summary>
        /// 给数据库中表Attachment添加一行。
        /// </summary>
        /// <param name="item">一个实体，把其中的各个属性值都插入到数据库所对应的表Attachment的一行相应的列中。其中把AttachmentID属性的值插入到AttachmentID列中作为数据库将生成记录的唯一标识。</param>
        /// <returns>无返回值。</returns>
        public override void Insert(Attachment item)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_INSERT_ATTACHMENT_ITEM))
            {
                userDatabase.AddInParameter(dbCommand, "AttachmentId", DbType.String, item.AttachmentId);
                userDatabase.AddInParameter(dbCommand, "Title", DbType.String, item.Title);
                // The readers turn Type back into an AttachmentType with Enum.Parse, so the stored
                // value must be one of its names or numbers. The same holds for Deleted below.
                userDatabase.AddInParameter(dbCommand, "Type", DbType.String, item.Type);
                userDatabase.AddInParameter(dbCommand, "Address", DbType.String, item.Address);
                userDatabase.AddInParameter(dbCommand, "Size", DbType.Int32, item.Size);
                userDatabase.AddInParameter(dbCommand, "OpenCount", DbType.Int32, item.OpenCount);
                userDatabase.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                userDatabase.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                userDatabase.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                userDatabase.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                // The readers treat LastAccessTime as optional and leave it unset when the column
                // is DBNull.
                userDatabase.AddInParameter(dbCommand, "LastAccessTime", DbType.DateTime, item.LastAccessTime);

                userDatabase.ExecuteNonQuery(dbCommand);
            }

        }

        /// <summary>
        /// 给按某主键的值，更新在数据库中对应并且对应这个键的一行。
        /// </summary>
        /// <param name="item">各个属性值按是其中的实体。</param>
        /// <returns>无返回值。</returns>
        public override void Update(Attachment item)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(UserId);

            // Every column except the key is overwritten from the entity, so unchanged fields must
            // still hold their current values. A missing AttachmentId affects zero rows, and that
            // count is discarded.
            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_UPDATE_ATTACHMENT_ITEM_BYATTACHMENTID))
            {
                userDatabase.AddInParameter(dbCommand, "AttachmentId", DbType.String, item.AttachmentId);
                userDatabase.AddInParameter(dbCommand, "Title", DbType.String, item.Title);
                userDatabase.AddInParameter(dbCommand, "Type", DbType.String, item.Type);
                userDatabase.AddInParameter(dbCommand, "Address", DbType.String, item.Address);
                userDatabase.AddInParameter(dbCommand, "Size", DbType.Int32, item.Size);
                userDatabase.AddInParameter(dbCommand, "OpenCount", DbType.Int32, item.OpenCount);
                userDatabase.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                userDatabase.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                userDatabase.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                userDatabase.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                userDatabase.AddInParameter(dbCommand, "LastAccessTime", DbType.DateTime, item.LastAccessTime);

                userDatabase.ExecuteNonQuery(dbCommand);
            }

        }

        /// <summary>
        /// 按某主键的值，在数据库中删除对应并且对应这个键的一行。
        /// </summary>
        /// <param name="itemId">传入ID，用来确定要删除表Attachment的哪一行。</param> 
        /// <returns>无返回值。</returns>
        /// <remarks>
        /// </remarks>
        public override void Delete(Guid itemId)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_DELETE_ATTACHMENT_ITEM_BYATTACHMENTID))
            {
                // Removes the row outright. GetAttachmentsByBibliographyId and GetAttachments only
                // hide rows through the Deleted column.
                userDatabase.AddInParameter(dbCommand, "AttachmentId", DbType.String, itemId);

                userDatabase.ExecuteNonQuery(dbCommand);
            }
        }
        /// <summary>
        /// 按某主键的值，获得表Attachment中的所有行记录，另外把每行记录所按的条件为其中的参数指明。
        /// </summary>
        /// <param name="queryTerms">按此参数指定的SQL语句拼加生成WHERE子句，检索相应符合WHERE子句中约束的表Attachment中的行。</param>
        /// <param name="sortOrder">拼加在WHERE子句之后的排序条件。</param>
        /// <returns>附件对应的字段.</returns>
        /// <remarks>
        /// </remarks>
        public override List<Attachment> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Attachment> items = new List<Attachment>(); ;

            Database userDatabase = DatabaseFactory.CreateDatabase(UserId);

            // queryTerms and sortOrder become the {0} and {1} text through ToString. Each row of
            // the first result table is mapped with the lenient DataRow overload.
            foreach (DataRow item in userDatabase.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ATTACHMENT_ITEMS,
                                                                queryTerms,
                                                                sortOrder)).Tables[0].Rows)
            {
                //获得项
                items.Add(CreateAttachmentByIDataReader(item));
            }
            return items;

        }

        /// <summary>
        /// 生成实体。
        /// </summary>
        /// <param name="reader">数据读取对象。</param>
        /// <returns>一个实体。</returns>
        private static Attachment CreateAttachmentByIDataReader(IDataReader reader)
        {
            //创建一个项
            Attachment item = new Attachment();

            //将参数中的每一个属性值都赋值到实体中
            item.AttachmentId = new System.Guid(reader["AttachmentId"].ToString());
            item.Title = reader["Title"].ToString();
            // Enum.Parse throws on text that is not an AttachmentType name or number, and it
            // matches names case-sensitively.
            item.Type = (AttachmentType)Enum.Parse(typeof(AttachmentType), reader["Type"].ToString());
            item.Address = reader["Address"].ToString();
            if (reader["Size"] != DBNull.Value)
                item.Size = int.Parse(reader["Size"].ToString());
            // Unlike Size, OpenCount has no DBNull check, and int.Parse("") throws when the column
            // is empty.
            item.OpenCount = int.Parse(reader["OpenCount"].ToString());
            item.BibliographyId = new System.Guid(reader["BibliographyId"].ToString());
            item.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];

            if (reader["LastAccessTime"] != DBNull.Value)
                item.LastAccessTime = (DateTime)reader["LastAccessTime"];

            return item;
        }

        /// <summary>
        /// A lenient version of the reader mapper, used for list queries. Size, BibliographyId and
        /// the three dates are left unset when they are missing or unreadable. AttachmentId, Type,
        /// OpenCount and Deleted must still parse.
        /// </summary>
        private static Attachment CreateAttachmentByIDataReader(DataRow reader)
        {
            Attachment item = new Attachment();
            item.AttachmentId = new Guid(reader["AttachmentId"].ToString());
            item.Title = reader["Title"].ToString();
            item.Type = (AttachmentType)Enum.Parse(typeof(AttachmentType), reader["Type"].ToString());
            item.Address = reader["Address"].ToString();
            int size = 0;
            // DBNull.ToString() gives "", so TryParse fails and Size stays unset; the text "2048"
            // sets Size to 2048.
            if (int.TryParse(reader["Size"].ToString(), out size))
            {
                item.Size = size;
            }

            item.OpenCount = int.Parse(reader["OpenCount"].ToString());
            // A BibliographyId that is not Guid text is written to the event log. Mapping then
            // goes on with BibliographyId unset, so one bad row does not stop the list.
            try
            {
                item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
            item.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            // Each date is converted only when it is neither DBNull nor empty text.
            if (DBNull.Value != reader["DateCreated"] && !string.IsNullOrEmpty(reader["DateCreated"].ToString()))
            {
                item.DateCreated = Convert.ToDateTime(reader["DateCreated"]);
            }
            if (DBNull.Value != reader["LastUpdate"] && !string.IsNullOrEmpty(reader["LastUpdate"].ToString()))
            {
                item.LastUpdate = Convert.ToDateTime(reader["LastUpdate"]);
            }

            if (DBNull.Value != reader["LastAccessTime"] && !string.IsNullOrEmpty(reader["LastAccessTime"].ToString()))
            {
                item.LastAccessTime = Convert.ToDateTime(reader["LastAccessTime"]);
            }
            return item;
        }
        
        #endregion

        #region IAttachmentDAL 成员


        /// <summary>
        /// Runs a fixed query instead of building SQL from its arguments. It returns up to 20
        /// distinct BibliographyId values from attachments opened after a fixed cutoff, most recent
        /// access first. "LIMIT 0,20" skips no rows and takes at most 20.
        /// </summary>
        public override List<Attachment> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            string sql = "SELECT DISTINCT BibliographyId  FROM [Attachment]"
                        +" WHERE LastAccessTime>'2011-01-01' ORDER BY LastAccessTime DESC LIMIT 0,20";
            Database db = DatabaseFactory.CreateDatabase(UserId);
            List<Attachment> list = new List<Attachment>();
            using (DbCommand dbCommand = db.GetSqlStringCommand(sql))
            {

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        // Only BibliographyId is filled; each entity stands for a recently opened
                        // bibliography, not a whole attachment.
                        Attachment item = new Attachment();
                        item.BibliographyId = new System.Guid(dr["BibliographyId"].ToString());
                        list.Add(item);
                    }
                }

            }
            return list;

        }

        /// <summary>
        /// Moves every attachment whose BibliographyId equals oldItem's text to item's text. Both
        /// arguments are bound through ToString, so a Guid gives its hyphenated form. No matching
        /// rows means nothing changes.
        /// </summary>
        public override void UpdateId(object item, object oldItem)
        {
            string sql = "update Attachment set BibliographyId=@BibId where BibliographyId=@oldId";
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(sql))
            {
                db.AddInParameter(dbCommand, "BibId", DbType.String, item.ToString());
                db.AddInParameter(dbCommand, "oldId", DbType.String, oldItem.ToString());
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Returns attachments of one bibliography that are not marked deleted. Each entity has
        /// only AttachmentId and Type filled, which is enough to locate and classify the file.
        /// </summary>
        public  List<Attachment> GetAttachmentsByBibliographyId(Guid bibliographyId)
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(UserId);

            List<Attachment> attachs = new List<Attachment>();
            using (DbCommand dbCommand = userDatabase.GetSqlStringCommand(SQL_SELECT_ATTACHMENT_BYBIBID))
            {
                userDatabase.AddInParameter(dbCommand, "BibliographyId", DbType.String, bibliographyId);
                using (IDataReader dr = userDatabase.ExecuteReader(dbCommand))
                {
                    while (dr.Read())
                    {
                        Attachment item = new Attachment()
                        {
                            AttachmentId = new System.Guid(dr["AttachmentId"].ToString()),
                            Type = (AttachmentType)Enum.Parse(typeof(AttachmentType), dr["Type"].ToString())
                        };
                        //将参数中的每一个属性值都赋值到实体中
                        attachs.Add(item);
                    }
                }
                // Returns an empty list when the bibliography has no such attachments.
                return attachs;
            }
        }

        /// <summary>
        /// Loads every attachment not marked deleted through a DataSet. Each entity carries
        /// AttachmentId, Type and BibliographyId only.
        /// </summary>
        public List<Attachment> GetAttachments()
        {
            Database userDatabase = DatabaseFactory.CreateDatabase(UserId);
            
            List<Attachment> attachments = new List<Attachment>();
            foreach (DataRow dr in userDatabase.ExecuteDataSet(CommandType.Text, SQL_SELECT_ATTACHMENT_All).Tables[0].Rows)
            {
                Attachment item = new Attachment();
                item.AttachmentId = new System.Guid(dr["AttachmentId"].ToString());
                item.Type = (AttachmentType)Enum.Parse(typeof(AttachmentType), dr["Type"].ToString());
                // Unlike the DataRow mapper, an unreadable BibliographyId throws here and ends the
                // whole call.
                item.BibliographyId = new System.Guid(dr["BibliographyId"].ToString());
                attachments.Add(item);
            }
            return attachments;
        }
        #endregion
    }
}
