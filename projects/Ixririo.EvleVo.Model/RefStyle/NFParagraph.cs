using System;
using System.ServiceModel;
using Ixririo.EvleVo.Model.Mapping;





namespace Ixririo.EvleVo.Model.RefStyle
{
	/// <summary>
	/// NFParagraph
	/// </summary>
	[Serializable]	
	public class NFParagraph
	{	
		#region Public Property		
		/// <summary>
		/// 段前的间距
		/// </summary>		
		public float ParagraphBefore{get;set;}
		/// <summary>
		/// 段前的间距的单位
		/// </summary>		
		public ParagraphUnit ParagraphBeforeUnit{get;set;}
		/// <summary>
		/// 段后的间距
		/// </summary>		
		public float ParagraphAfter{get;set;}
		/// <summary>
		/// 段后的间距的单位
		/// </summary>		
		public ParagraphUnit ParagraphAfterUnit{get;set;}
		/// <summary>
		/// 段落之间的行距
		/// </summary>		
		public float LineSpacing{get;set;}
		/// <summary>
		/// 行距的单位
		/// </summary>		
		public ParagraphUnit LineSpacingUnit{get;set;}
		/// <summary>
		/// 段落对齐方式
		/// </summary>		
		public Alignment Alignment{get;set;}
		/// <summary>
		/// 编号的对齐方式
		/// </summary>		
		public Alignment NumberAlignment{get;set;}
		/// <summary>
		/// 首行缩进
		/// </summary>		
		public float FirstLineIndent{get;set;}
		/// <summary>
		/// 首行缩进的单位
		/// </summary>		
		public ParagraphUnit FirstLineIndentUnit{get;set;}
		/// <summary>
		/// 左缩进
		/// </summary>		
		public float LeftIndent{get;set;}
		/// <summary>
		/// 左缩进的单位
		/// </summary>		
		public ParagraphUnit LeftIndentUnit{get;set;}
		/// <summary>
		/// 右缩进
		/// </summary>		
		public float RightIndent{get;set;}
		/// <summary>
		/// 右缩进的单位
		/// </summary>		
		public ParagraphUnit RightIndentUnit{get;set;}
		/// <summary>
		/// 悬挂缩进的
		/// </summary>		
		public float HangingIndent{get;set;}
		/// <summary>
		/// 悬挂缩进的单位
		/// </summary>		
		public ParagraphUnit HangingIndentUnit{get;set;}
		/// <summary>
		/// 是否使用了悬挂缩进
		/// </summary>		
		public bool IsHangingIndent{get;set;}
		/// <summary>
		/// 距离悬挂或首行缩进的值
		/// </summary>		
		public float Indent{get;set;}
		/// <summary>
		/// 距离悬挂或首行缩进的值的单位
		/// </summary>		
		public ParagraphUnit IndentUnit{get;set;}

		#endregion
		#region "Contructors"
		/// <summary>
        /// 段落属性类
        /// </summary>
        public NFParagraph() { }
		#endregion
	}
}
