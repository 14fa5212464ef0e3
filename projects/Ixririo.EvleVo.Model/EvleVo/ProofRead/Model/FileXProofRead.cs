using System;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.ProofRead.Model
{
	/// <summary>
	/// 定义一个RelationShip--File^ProofRead对象。
	/// </summary>
	public class FileXProofRead
	{
		/// <summary>
		/// 主键
		/// </summary>
		private System.Guid id;

		/// <summary>
		/// 与File关联的外键，唯一
		/// </summary>
		private System.Guid fileId;

		/// <summary>
		/// 与ProofRead关联的外键
		/// </summary>
		private System.Guid proofReadID;

		/// <summary>
		/// 本机地址
		/// </summary>
		private string localPath;

		/// <summary>
		/// 创建时间
		/// </summary>
		private DateTime dateCreated;

		/// <summary>
		/// 扩充表。int
		/// </summary>
		private int extInt;

		/// <summary>
		/// 扩充表。string
		/// </summary>
		private string extString;

		#region Identity

		/// <summary>
		/// 主键
		/// </summary>
		public System.Guid Id
		{
			// Every property here is a plain field wrapper with no checks. The uniqueness of
			// FileId noted above is not enforced by this class.
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		#endregion

		#region file

		/// <summary>
		/// 与File关联的外键，唯一
		/// </summary>
		public System.Guid FileId
		{
			get
			{
				return fileId;
			}
			set
			{
				fileId = value;
			}
		}

		#endregion

		#region proofRead

		/// <summary>
		/// 与ProofRead关联的外键
		/// </summary>
		public System.Guid ProofReadID
		{
			get
			{
				return proofReadID;
			}
			set
			{
				proofReadID = value;
			}
		}

		#endregion

		#region localPath

		/// <summary>
		/// 本机地址
		/// </summary>
		public string LocalPath
		{
			get
			{
				return localPath;
			}
			set
			{
				localPath = value;
			}
		}

		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime DateCreated
		{
			// DateCreated is DateTime.MinValue until set, so an unset value is not null and has to
			// be recognised by that value.
			get
			{
				return dateCreated;
			}
			set
			{
				dateCreated = value;
			}
		}

		#endregion

		#region 扩充字段

		/// <summary>
		/// 扩充表。int
		/// </summary>
		public int ExtInt
		{
			// Spare extension values that carry no meaning inside this class. They default to 0
			// and null.
			get
			{
				return extInt;
			}
			set
			{
				extInt = value;
			}
		}

		/// <summary>
		/// 扩充表。string
		/// </summary>
		public string ExtString
		{
			get
			{
				return extString;
			}
			set
			{
				extString = value;
			}
		}

		#endregion
	}
}
