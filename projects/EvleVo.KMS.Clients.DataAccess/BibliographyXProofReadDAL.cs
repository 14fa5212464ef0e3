/*
 * Stores, removes and lists links between a bibliography item and a proof-read item in the
 * [Relationship-Bibliography^ProofRead] table. Each link is identified by the pair of ids and
 * carries an EditorGroups text. Every method opens its own database for the current UserId and
 * runs a single statement, so no connection or state is kept between calls. The listing method
 * writes its filter and ordering straight into the SQL text and turns each row into an object
 * through the private factory at the end.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using System.Data.Common;
using System.Data;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
	public class BibliographyXProofReadDAL : RelationshipData<BibliographyXProofRead>
	{
		public override void Add(BibliographyXProofRead relationship)
		{
            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
			// The column is named BiliographyId but is filled from the parameter named
			// BibliographyId, so the SQL text and the AddInParameter names below must be kept
			// matched by hand.
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand("INSERT INTO [Relationship-Bibliography^ProofRead] (BiliographyId, ProofReadId, EditorGroups) VALUES (@BibliographyId, @ProofReadId, @EditorGroups)"))
			{
				oDatabase.AddInParameter(oDbCommand, "BibliographyId", DbType.String, relationship.BiliographyId);
				oDatabase.AddInParameter(oDbCommand, "ProofReadId", DbType.String, relationship.ProofReadId);
				oDatabase.AddInParameter(oDbCommand, "EditorGroups", DbType.String, relationship.EditorGroups);
                oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		public override void Remove(BibliographyXProofRead relationship)
		{
            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
			// A row is removed only when both ids match; EditorGroups plays no part in the match.
			using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand("DELETE FROM [Relationship-Bibliography^ProofRead] WHERE BiliographyId = @BiliographyId AND ProofReadId = @ProofReadId"))
			{
				oDatabase.AddInParameter(oDbCommand, "BiliographyId", DbType.String, relationship.BiliographyId);
				oDatabase.AddInParameter(oDbCommand, "ProofReadId", DbType.String, relationship.ProofReadId);
                oDatabase.ExecuteNonQuery(oDbCommand);
			}
		}

		public override List<BibliographyXProofRead> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
		{
			List<BibliographyXProofRead> relation = new List<BibliographyXProofRead>();

            Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
            // queryTerms and sortOrder are added after the table name through their string forms,
            // so each must format to a valid SQL clause or to nothing.
            using (IDataReader reader = oDatabase.ExecuteReader(CommandType.Text, string.Format("SELECT BiliographyId, ProofReadId, EditorGroups FROM [Relationship-Bibliography^ProofRead] {0} {1}", queryTerms, sortOrder)))
			{
				while(reader.Read())
				{
					relation.Add(CreateBibliographyXProofReadByIDataReader(reader));
				}
			}
			return relation;
		}

		private static BibliographyXProofRead CreateBibliographyXProofReadByIDataReader(IDataReader reader)
		{
			BibliographyXProofRead bibliographyXProofRead = new BibliographyXProofRead();
			// new Guid throws FormatException when the stored text is not a GUID, which aborts the
			// whole listing.
			bibliographyXProofRead.BiliographyId = new Guid(reader["BiliographyId"].ToString());
			bibliographyXProofRead.ProofReadId = new Guid(reader["ProofReadId"].ToString());
			// A NULL EditorGroups becomes an empty string, never null.
			bibliographyXProofRead.EditorGroups = reader["EditorGroups"] == DBNull.Value ? string.Empty : reader["EditorGroups"].ToString();
			return bibliographyXProofRead;
		}
	}
}
