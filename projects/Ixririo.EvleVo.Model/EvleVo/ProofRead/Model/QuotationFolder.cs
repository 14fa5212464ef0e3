/*
 * Describes one quotation folder: its id, name, parent id, sort order, deleted state, type,
 * timestamps and a document-folder marker. All of these are plain get/set properties.
 */
using System;
using Ixririo.EvleVo.Model;

namespace EvleVo.ProofRead.Model
{
	/// <summary>
	/// QuotationFolder
	/// </summary>
	public class QuotationFolder
	{
		#region Private Members

		private System.Guid _QuotationFolderID;
		private string _Name;
		/// <summary>
		/// ParentId is a bare Guid, and nothing here checks that it refers to an existing folder.
		/// </summary>
		private System.Guid _ParentId;
		/// <summary>
		/// Order is a plain int with no range check, and the class does not sort anything itself.
		/// </summary>
		private int _Order;
		private Ixririo.EvleVo.Model.ItemDeleted _Deleted;
		private System.DateTime _DateCreated;
		private System.DateTime _LastUpdate;
		private QuotationFolderType _Type;
		/// <summary>
		/// IsDocumentFolder is stored as an int, not a bool, so any integer value is accepted.
		/// </summary>
		private int _IsDocumentFolder;

		#endregion

		#region Public Properties

		public System.Guid QuotationFolderID
		{
			get { return this._QuotationFolderID; }
			set { this._QuotationFolderID = value; }
		}
		public string Name
		{
			get { return this._Name; }
			set { this._Name = value; }
		}
		public System.Guid ParentId
		{
			get { return this._ParentId; }
			set { this._ParentId = value; }
		}
		public int Order
		{
			get { return this._Order; }
			set { this._Order = value; }
		}
		public Ixririo.EvleVo.Model.ItemDeleted Deleted
		{
			get { return this._Deleted; }
			set { this._Deleted = value; }
		}
		public System.DateTime DateCreated
		{
			get { return this._DateCreated; }
			set { this._DateCreated = value; }
		}
		public System.DateTime LastUpdate
		{
			get { return this._LastUpdate; }
			set { this._LastUpdate = value; }
		}
		public QuotationFolderType Type
		{
			get { return this._Type; }
			set { this._Type = value; }
		}
		public int IsDocumentFolder
		{
			get { return this._IsDocumentFolder; }
			set { this._IsDocumentFolder = value; }
		}

		#endregion
	}
}
