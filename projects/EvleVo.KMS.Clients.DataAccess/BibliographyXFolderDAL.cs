/*
 * Stores and reads links between a bibliography and a folder in the
 * Relationship-Bibliography^Folder table, one row per pair of ids. Add and Remove each open a
 * database for the current UserId, run a parameterized statement, and only after it returns raise
 * the matching change event, so a statement that throws raises no event. SelectItemSetByQueryTerms
 * builds its SELECT from the given terms and sort order and turns each row into a link object.
 */
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace EvleVo.KMS.Clients.DataAccess {
    public class BibliographyXFolderDAL : Business.RelationshipData<BibliographyXFolder> {

        public override void Add(BibliographyXFolder relationship) {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand("INSERT INTO [Relationship-Bibliography^Folder] (BibliographyId, FolderId) VALUES (@BibliographyId, @FolderId)")) {
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);
                database.AddInParameter(command, "FolderId", DbType.String, relationship.FolderId);
                database.ExecuteNonQuery(command);
            }
            Business.DataChangeEvent<BibliographyXFolder>.OnAdd(relationship);
        }

        public override void Remove(BibliographyXFolder relationship) {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // Both ids must match, so only this pair's row goes; other links of the same
            // bibliography or folder stay.
            using (DbCommand command = database.GetSqlStringCommand("DELETE FROM [Relationship-Bibliography^Folder] WHERE BibliographyId = @BibliographyId AND FolderId = @FolderId")) {
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);
                database.AddInParameter(command, "FolderId", DbType.String, relationship.FolderId);
                database.ExecuteNonQuery(command);
            }
            Business.DataChangeEvent<BibliographyXFolder>.OnDelete(relationship);
        }

        public override List<BibliographyXFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder) {
            List<BibliographyXFolder> itemList = new List<BibliographyXFolder>();
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // queryTerms and sortOrder are inserted by their string forms after the table name, so
            // whatever they render becomes the filter and ordering of the query.
            using (IDataReader reader = database.ExecuteReader(CommandType.Text, string.Format("SELECT BibliographyId, FolderId FROM [Relationship-Bibliography^Folder] {0} {1}", queryTerms, sortOrder))) {
                while (reader.Read()) itemList.Add(CreateBibliographyXFolderByIDataReader(reader));
            }
            return itemList;
        }

        private static BibliographyXFolder CreateBibliographyXFolderByIDataReader(IDataReader reader) {
            BibliographyXFolder bibliographyXIndex = new BibliographyXFolder();
            // Each column is read as text and parsed by the Guid constructor, which throws
            // FormatException on text that is not a GUID, including the empty string a DBNull
            // value gives.
            bibliographyXIndex.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            bibliographyXIndex.FolderId = new Guid(reader["FolderId"].ToString());
            return bibliographyXIndex;
        }
    }
}
