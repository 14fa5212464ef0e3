using System;
using System.ServiceModel;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
	/// <summary>
	/// BibStatistics
	/// </summary>
	[Serializable]
	[Table("BibStatistics")]
	public class BibStatistics
	{	
		#region Public Property		
		/// <summary>
		/// 用户标号
		/// </summary>		
		[Column("UserId",System.Data.DbType.Guid, true)]
		public Guid UserId{get;set;}
		/// <summary>
		/// 题录数量
		/// </summary>		
		[Column("BibCount",System.Data.DbType.Int32)]
		public int BibCount{get;set;}
		/// <summary>
		/// 作者数量
		/// </summary>		
		[Column("AuthorCount",System.Data.DbType.Int32)]
		public int AuthorCount{get;set;}
		/// <summary>
		/// 全文数量
		/// </summary>		
		[Column("FulltextCount",System.Data.DbType.Int32)]
		public int FulltextCount{get;set;}
		/// <summary>
		/// 卡片数量
		/// </summary>		
		[Column("CardCount",System.Data.DbType.Int32)]
		public int CardCount{get;set;}
		/// <summary>
		/// 期刊订阅数量
		/// </summary>		
		[Column("RssCount",System.Data.DbType.Int32)]
		public int RssCount{get;set;}
		/// <summary>
		/// 全文大小
		/// </summary>		
		[Column("FulltextSize",System.Data.DbType.Int64)]
		public long FulltextSize{get;set;}
		/// <summary>
		/// 登录次数
		/// </summary>		
		[Column("LoginCount",System.Data.DbType.Int32)]
		public int LoginCount{get;set;}
		/// <summary>
		/// 总次数
		/// </summary>		
		[Column("TotalCount",System.Data.DbType.Int32)]
		public int TotalCount{get;set;}
		/// <summary>
		/// 更新时间
		/// </summary>		
		[Column("UpdateDate",System.Data.DbType.DateTime)]
		public DateTime? UpdateDate{get;set;}

		#endregion
		#region "Contructors"
		/// <summary>
		/// UpdateDate is nullable, so a row that was never updated maps to null. All the counts
		/// start at 0.
		/// </summary>
		public BibStatistics()
		{
		}
		#endregion
	}
}
