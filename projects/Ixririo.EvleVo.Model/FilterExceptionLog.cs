/*
 * Records one exception row found by a filter, with the request url, user and client browser and
 * Windows details; every column is given the extra true argument and the class has no Table
 * attribute.
 */
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
using System;
namespace Ixririo.EvleVo.Model
{
	/// <summary>
    /// 过滤器接口查出异常写入表-40.1加
	/// </summary>
    [Serializable]
	public class FilterExceptionLog
	{
		[Column("ID", DbType.Int32, true)]
		public int ID { get; set; }

        [Column("url", DbType.String, true)]
		public string url { get; set; }

		[Column("UrlMainProfixID", DbType.Guid, true)]
		public Guid UrlMainProfixID { get; set; }


		[Column("CreateDate", DbType.DateTime, true)]
		public DateTime CreateDate { get; set; }


		/// <summary>
		/// UserID is stored as a string column, not as a Guid as user identifiers are in the other
		/// mapped classes.
		/// </summary>
		[Column("UserID", DbType.String, true)]
		public string UserID { get; set; }


		[Column("UserName", DbType.String, true)]
		public string UserName { get; set; }
		

		[Column("EvleVoVersion", DbType.String, true)]
		public string EvleVoVersion { get; set; }

		[Column("BrowserType", DbType.String, true)]
		public string BrowserType { get; set; }

		[Column("BrowserVersion", DbType.String, true)]
		public string BrowserVersion { get; set; }


		[Column("WindowsVersion", DbType.String, true)]
		public string WindowsVersion { get; set; }
	}
}
