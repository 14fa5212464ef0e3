/*
 * Carries a conference record tagged with Table and Column attributes, plus FieldDisplay labels
 * and Visible flags, and copies or serializes it by reflection. Both the copy constructor and the
 * serialization constructor loop over every public property of the runtime type and swallow each
 * property's exceptions on their own, so one failing property leaves only that property at its
 * default. GetObjectData stores each non-null property under its own name. The serialization
 * constructor reads those names back and, for Nullable<T> properties, accepts either a stored
 * value of T or a string that T.Parse can read.
 */
using System;
using System.ServiceModel;
using Ixririo.EvleVo.Model.Mapping;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Attributes;

namespace Ixririo.EvleVo.Model
{
	/// <summary>
	/// Conference
	/// </summary>
	[Serializable]
	[Table("Conference")]
	public class Conference : ISerializable
	{	
		#region Public Property		
		/// <summary>
		/// 会议标号
		/// </summary>		
		[FieldDisplay("会议标号", Visible = false)]
		[Column("ConferenceId",System.Data.DbType.Guid, true)]
		public Guid ConferenceId{get;set;}
		/// <summary>
		/// 名称
		/// </summary>		
		[FieldDisplay("名称", Visible = true)]
		[Column("Name",System.Data.DbType.String)]
		public string Name{get;set;}
		/// <summary>
		/// 描述
		/// </summary>		
		[FieldDisplay("描述", Visible = true)]
		[Column("Description",System.Data.DbType.String)]
		public string Description{get;set;}
		/// <summary>
		/// 举办时间
		/// </summary>		
		[FieldDisplay("举办时间", Visible = true)]
		[Column("StartDate",System.Data.DbType.Date)]
		public DateTime StartDate{get;set;}
		/// <summary>
		/// 结束日期
		/// </summary>		
		[FieldDisplay("结束日期", Visible = true)]
		[Column("EndDate",System.Data.DbType.Date)]
		public DateTime? EndDate{get;set;}
		/// <summary>
		/// 国家
		/// </summary>		
		[FieldDisplay("国家", Visible = true)]
		[Column("Country",System.Data.DbType.String)]
		public string Country{get;set;}
		/// <summary>
		/// 地点
		/// </summary>		
		[FieldDisplay("地点", Visible = true)]
		[Column("Venue",System.Data.DbType.String)]
		public string Venue{get;set;}
		/// <summary>
		/// 注册费
		/// </summary>		
		[FieldDisplay("注册费", Visible = true)]
		[Column("RegistrationFee",System.Data.DbType.String)]
		public string RegistrationFee{get;set;}
		/// <summary>
		/// 主办单位
		/// </summary>		
		[FieldDisplay("主办单位", Visible = true)]
		[Column("Organizer",System.Data.DbType.String)]
		public string Organizer{get;set;}
		/// <summary>
		/// 协办单位
		/// </summary>		
		[FieldDisplay("协办单位", Visible = true)]
		[Column("CoOrganizer",System.Data.DbType.String)]
		public string CoOrganizer{get;set;}
		/// <summary>
		/// 主办方
		/// </summary>		
		[FieldDisplay("主办方", Visible = true)]
		[Column("Sponsor",System.Data.DbType.String)]
		public string Sponsor{get;set;}
		/// <summary>
		/// 站点
		/// </summary>		
		[FieldDisplay("站点", Visible = true)]
		[Column("Website",System.Data.DbType.String)]
		public string Website{get;set;}
		/// <summary>
		/// 投稿范围
		/// </summary>		
		[FieldDisplay("投稿范围", Visible = true)]
		[Column("ContributeScope",System.Data.DbType.String)]
		public string ContributeScope{get;set;}
		/// <summary>
		/// 投稿地址
		/// </summary>		
		[FieldDisplay("投稿地址", Visible = true)]
		[Column("ContributeAddress",System.Data.DbType.String)]
		public string ContributeAddress{get;set;}
		/// <summary>
		/// 投稿邮箱
		/// </summary>		
		[FieldDisplay("投稿邮箱", Visible = true)]
		[Column("ContributeEmail",System.Data.DbType.String)]
		public string ContributeEmail{get;set;}
		/// <summary>
		/// 联系人
		/// </summary>		
		[FieldDisplay("联系人", Visible = true)]
		[Column("Linkman",System.Data.DbType.String)]
		public string Linkman{get;set;}
		/// <summary>
		/// E-mail
		/// </summary>		
		[FieldDisplay("E-mail", Visible = true)]
		[Column("Email",System.Data.DbType.String)]
		public string Email{get;set;}
		/// <summary>
		/// 电话
		/// </summary>		
		[FieldDisplay("电话", Visible = true)]
		[Column("Telephone",System.Data.DbType.String)]
		public string Telephone{get;set;}
		/// <summary>
		/// 传真
		/// </summary>		
		[FieldDisplay("传真", Visible = true)]
		[Column("Fax",System.Data.DbType.String)]
		public string Fax{get;set;}
		/// <summary>
		/// 笔记
		/// </summary>		
		[FieldDisplay("笔记", Visible = true)]
		[Column("Note",System.Data.DbType.String)]
		public string Note{get;set;}
		/// <summary>
		/// 创建时间
		/// </summary>		
		[FieldDisplay("创建时间", Visible = true)]
		[Column("DateCreated",System.Data.DbType.DateTime)]
		public DateTime DateCreated{get;set;}
		/// <summary>
		/// 更新时间
		/// </summary>		
		[FieldDisplay("更新时间", Visible = true)]
		[Column("LastUpdate",System.Data.DbType.DateTime)]
		public DateTime LastUpdate{get;set;}
		/// <summary>
		/// 用户编号
		/// </summary>		
		[FieldDisplay("用户编号", Visible = false)]
		[Column("UserId",System.Data.DbType.Guid)]
		public Guid UserId{get;set;}
		/// <summary>
		/// 是否已删除
		/// </summary>		
		[FieldDisplay("是否已删除", Visible = false)]
		[Column("Deleted",System.Data.DbType.Boolean)]
		public bool Deleted{get;set;}
		/// <summary>
		/// 截稿日期
		/// </summary>		
		[FieldDisplay("截稿日期", Visible = true)]
		[Column("ScriptEndDate",System.Data.DbType.DateTime)]
		public DateTime? ScriptEndDate{get;set;}
		/// <summary>
		/// 来源
		/// </summary>		
		[FieldDisplay("来源", Visible = false)]
		[Column("Source",System.Data.DbType.String)]
		public Source Source{get;set;}
		/// <summary>
		/// 审核状态
		/// </summary>		
		[FieldDisplay("审核状态", Visible = false)]
		[Column("Accepted",System.Data.DbType.Boolean)]
		public bool Accepted{get;set;}
		/// <summary>
		/// 审核人
		/// </summary>		
		[FieldDisplay("审核人", Visible = false)]
		[Column("Checker",System.Data.DbType.Guid)]
		public Guid Checker{get;set;}
		/// <summary>
		/// 审核日期
		/// </summary>		
		[FieldDisplay("审核日期", Visible = false)]
		[Column("CheckDate",System.Data.DbType.DateTime)]
		public DateTime? CheckDate{get;set;}

		#endregion
		#region "Contructors"
		public Conference()
		{
		}
		/// <summary>
		/// Copies each property of the given conference onto this one by reflection. The copy is
		/// shallow, so string values are shared. A property that throws on read or write is
		/// skipped.
		/// </summary>
		protected Conference(Conference conference)
		{
			// GetType() gives the runtime type, so a subclass copies its own public properties
			// too, as long as the source object also has them.
			foreach (PropertyInfo info in GetType().GetProperties())
			{
			    try {
			        var infoName = info.Name;
			        var infoValue = info.GetValue(conference, null);
			        info.SetValue(this, infoValue, null);
			    }catch(Exception ex) {
			    }
			}
		}

	    protected Conference(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");
			// Each property is restored on its own. If its name was never written, GetValue
			// throws, the catch swallows the exception, and the property keeps its default.
			foreach (PropertyInfo pi in GetType().GetProperties())
			{
			    // A try for each property keeps one bad entry from stopping the rest of the loop.
			    try {
					var piName = pi.Name;
					
					object piDv;
					// For a Nullable<T> property, a stored string is passed to the underlying
					// type's static Parse(string); any other stored value is used as it is.
					if (pi.PropertyType.Name == "Nullable`1" && pi.PropertyType.GetGenericArguments().Length == 1)
					{
					    // For EndDate, ScriptEndDate and CheckDate this is DateTime, so Parse
					    // resolves to DateTime.Parse(string).
					    var underType = pi.PropertyType.GetGenericArguments()[0];
					    var mInfo = underType.GetMethod("Parse", new[] { typeof(string) });
					    var stored = info.GetValue(piName, typeof(object));
					    // GetObjectData boxes a DateTime? that has a value as a plain DateTime, so
					    // a round trip takes the pass-through branch. A stored string goes through
					    // Parse instead.
					    piDv = stored is string ? mInfo.Invoke(null, new[] { stored }) : stored;
					}
					else
					{
					    // For a non-nullable property, GetValue converts the stored value to the
					    // property type. If it cannot, it throws, which again leaves the default.
					    piDv = info.GetValue(piName, pi.PropertyType);
					}

			        pi.SetValue(this, piDv, null);
			    }
			    catch (Exception ex)
			    {
			    }
			}
		}

		/// <summary>
		/// Writes only non-null values. An EndDate left null is omitted, and when reading, its
		/// missing entry makes GetValue throw, so it comes back null. Value-type properties such as
		/// StartDate, Deleted and UserId are always written, even at their defaults.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");
			// These properties must be the same set that the serialization constructor walks,
			// which holds as long as both use GetType().GetProperties().
			foreach (PropertyInfo pi in GetType().GetProperties())
			{
				var qtipName = pi.Name;
				var qtipValue = pi.GetValue(this, null);
				if (qtipValue !=null)
				{
					info.AddValue(qtipName, qtipValue);
				}
			}
		}

		#endregion
	}
}
