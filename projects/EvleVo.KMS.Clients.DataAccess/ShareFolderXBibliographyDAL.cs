/*
 * Stores, deletes and lists the rows of the ShareFolder-to-Bibliography relationship table, each
 * row linking a share folder, a bibliography and a group by Guid. Every call opens its own
 * database through DatabaseFactory for the current UserId, so no connection state is kept between
 * calls. Add and Remove raise a DataChangeEvent after the SQL runs. If the SQL throws, no event is
 * raised. Reads go through a DataSet and are turned into objects one row at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class ShareFolderXBibliographyDAL : RelationshipData<ShareFolderXBibliography>
    {

        private const string SQL_INSERT_GROUPXUSERROLE_ITEM_BYITEM = "INSERT INTO [Relationship-ShareFolder^Bibliography] ([ShareFolderId], [BibliographyId], [GroupId]) VALUES (@ShareFolderId, @BibliographyId, @GroupId)";

        private const string SQL_DELETE_GROUPXUSERROLE_ITEM_BYITEM = "DELETE FROM [Relationship-ShareFolder^Bibliography] WHERE [ShareFolderId]= @ShareFolderId AND [BibliographyId]=@BibliographyId";

        /// <summary>
        /// The two placeholders are filled by string.Format with the text of the query terms and
        /// the sort order. The caller's QueryTerms and SortOrder therefore supply the WHERE and
        /// ORDER BY text.
        /// </summary>
        private const string SQL_SELECT_GROUPXUSERROLE_ITEMS = "SELECT [ShareFolderId], [BibliographyId], [GroupId] FROM [Relationship-ShareFolder^Bibliography] {0} {1}";

        /// <summary>
        /// Inserts one link row with all three ids bound as string parameters. Listeners are
        /// notified only after ExecuteNonQuery returns.
        /// </summary>
        public override void Add(ShareFolderXBibliography relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_INSERT_GROUPXUSERROLE_ITEM_BYITEM))
            {
                database.AddInParameter(command, "ShareFolderId", DbType.String, relationship.ShareFolderId);
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);
                database.AddInParameter(command, "GroupId", DbType.String, relationship.GroupId);
                database.ExecuteNonQuery(command);
            }
            DataChangeEvent<ShareFolderXBibliography>.OnAdd(relationship);
        }

        /// <summary>
        /// Deletes by ShareFolderId and BibliographyId only. GroupId is not matched, so every row
        /// for that folder and bibliography pair goes, whatever its group. If no row matches,
        /// nothing is deleted, but OnDelete is still raised.
        /// </summary>
        public override void Remove(ShareFolderXBibliography relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_GROUPXUSERROLE_ITEM_BYITEM))
            {
                database.AddInParameter(command, "ShareFolderId", DbType.String, relationship.ShareFolderId);
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);

                database.ExecuteNonQuery(command);
            }
            DataChangeEvent<ShareFolderXBibliography>.OnDelete(relationship);
        }

        /// <summary>
        /// Only the first table of the returned DataSet is read. A query that matches no rows gives
        /// an empty list, not null.
        /// </summary>
        public override List<ShareFolderXBibliography> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<ShareFolderXBibliography> list = new List<ShareFolderXBibliography>();
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            DataSet dataSet = database.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_GROUPXUSERROLE_ITEMS, queryTerms, sortOrder));


            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                list.Add(CreateShareFolderXBibliographyByIDataReader(dataRow));
            }

            return list;
        }

        /// <summary>
        /// Builds one link from a DataRow by parsing each id column's text as a Guid. A DBNull
        /// column leaves that property at its default. Text that is not a Guid makes the Guid
        /// constructor throw.
        /// </summary>
        private static ShareFolderXBibliography CreateShareFolderXBibliographyByIDataReader(System.Data.DataRow reader)
        {
            ShareFolderXBibliography item = new ShareFolderXBibliography();
            if (reader["ShareFolderId"] != DBNull.Value)
                item.ShareFolderId = new Guid(reader["ShareFolderId"].ToString());
            if (reader["BibliographyId"] != DBNull.Value)
                item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            if (reader["GroupId"] != DBNull.Value)
                item.GroupId = new Guid(reader["GroupId"].ToString());

            return item;
        }
    }
}
