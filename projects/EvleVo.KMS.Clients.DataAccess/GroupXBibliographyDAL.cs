/*
 * Maps rows of the group-to-bibliography link table to GroupXBibliography pairs and back. It
 * offers one way to add a link, one to remove it and one to list links. Each call opens its own
 * Database from DatabaseFactory for the current UserId, so no connection or state is kept between
 * calls. Writes bind both ids as string parameters. Reads load a DataSet, and the private factory
 * turns each row into a model.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// GroupXBibliography data transfer class(table: Relationship-Group^Bibliography)
    /// </summary>
    public class GroupXBibliographyDAL : RelationshipData<GroupXBibliography>
    {
        #region SQL Definition
        private const string SQL_INSERT_GROUPXUSERROLE_ITEM_BYITEM = "INSERT INTO [Relationship-Group^Bibliography] ([GroupId],[BibliographyId]) VALUES (@GroupId, @BibliographyId)";

        private const string SQL_DELETE_GROUPXUSERROLE_ITEM_BYITEM = "DELETE FROM [Relationship-Group^Bibliography] WHERE [GroupId] = @GroupId AND [BibliographyId]=@BibliographyId";

        /// <summary>
        /// In SelectItemSetByQueryTerms, the {0} and {1} slots receive the string forms of the
        /// QueryTerms and SortOrder objects.
        /// </summary>
        private const string SQL_SELECT_GROUPXUSERROLE_ITEMS = "SELECT [GroupId],[BibliographyId] FROM [Relationship-Group^Bibliography] {0} {1}";
        #endregion

        #region IRelationship<GroupXBibliography> Members

        public override void Add(GroupXBibliography relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_INSERT_GROUPXUSERROLE_ITEM_BYITEM))
            {
                // Parameter names come from ModelDefinition, so they must equal the @GroupId and
                // @BibliographyId placeholders in the SQL. Both Guid ids are bound as
                // DbType.String.
                database.AddInParameter(sqlCommand, ModelDefinition.GroupXBibliography.GroupId.Name, DbType.String, relationship.GroupId);
                database.AddInParameter(sqlCommand, ModelDefinition.GroupXBibliography.BibliographyId.Name, DbType.String, relationship.BibliographyId);
                database.ExecuteNonQuery(sqlCommand);
            } 
        }

        /// <summary>
        /// Deletes only the row whose GroupId and BibliographyId both match. If no such row exists,
        /// the statement affects nothing and no error is raised here.
        /// </summary>
        public override void Remove(GroupXBibliography relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_DELETE_GROUPXUSERROLE_ITEM_BYITEM))
            {
                database.AddInParameter(sqlCommand, ModelDefinition.GroupXBibliography.GroupId.Name, DbType.String, relationship.GroupId);
                database.AddInParameter(sqlCommand, ModelDefinition.GroupXBibliography.BibliographyId.Name, DbType.String, relationship.BibliographyId);
                database.ExecuteNonQuery(sqlCommand);
            }
        }

        public override List<GroupXBibliography> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<GroupXBibliography> items = new List<GroupXBibliography>();
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The whole result is loaded into a DataSet before mapping, and only its first table
            // is read.
            DataRowCollection rowCollection = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_GROUPXUSERROLE_ITEMS, queryTerms, sortOrder)).Tables[0].Rows;
            foreach (DataRow row in rowCollection)
            {
                items.Add(CreateGroupXBibliographyByIDataReader(row));
            }
            return items;
        }

        #endregion

        #region Private method
        /// <summary>
        /// A NULL id column leaves that property as the new GroupXBibliography set it. A non-null
        /// value must be text that the Guid constructor accepts, or it throws FormatException.
        /// </summary>
        private static GroupXBibliography CreateGroupXBibliographyByIDataReader(DataRow reader)
        {
            GroupXBibliography relationship = new GroupXBibliography();

            if (reader["GroupId"] != DBNull.Value)
                relationship.GroupId = new Guid(reader["GroupId"].ToString());
            if (reader["BibliographyId"] != DBNull.Value)
                relationship.BibliographyId = new Guid(reader["BibliographyId"].ToString());

            return relationship;
        }

        #endregion
    }
}
