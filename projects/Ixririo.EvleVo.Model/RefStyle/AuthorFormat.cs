using System;

namespace Ixririo.EvleVo.Model.RefStyle
{
	/// <summary>
	/// 著者显示格式
	/// </summary>
	[Serializable]
	public class AuthorFormat
	{
		#region Public Property
		/// <summary>
		/// 著者之间的分隔符
		/// </summary>
		public string Separater{get;set;}
		/// <summary>
		/// 最后一个著者之前的分隔符
		/// </summary>
		public string LastSeparater{get;set;}
		/// <summary>
		/// 著者显示方式
		/// </summary>
		public AuthorShowWay AuthorShowWayE{get;set;}
		/// <summary>
		/// 超过该数量时省略
		/// </summary>
		public int OutNumber{get;set;}
		/// <summary>
		/// 省略时只显示的数量
		/// </summary>
		public int OnlyShowNumber{get;set;}
		/// <summary>
		/// 省略时使用的词
		/// </summary>
		public string OmitWord{get;set;}

		#endregion
		#region "Contructors"
		/// <summary>
		/// The count properties stay 0 and the strings stay null until the caller sets them.
		/// </summary>
		public AuthorFormat()
		{
		}
		#endregion

		/// <summary>
		/// 著者显示方式
		/// </summary>
		public enum AuthorShowWay
		{
			/// <summary>
			/// 只显示部分
			/// </summary>
			OnlyPart = 0,
			/// <summary>
			/// 全部列出
			/// </summary>
			ListAll = 1
		}
	}
}
