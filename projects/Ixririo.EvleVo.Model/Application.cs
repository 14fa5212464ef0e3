/*
 * Carries an application record, tagged with Table and Column attributes, and copies or serializes
 * it by reflection. The copy constructor and the serialization constructor both walk every public
 * property of the runtime type, so a property added later takes part without further code.
 * GetObjectData writes each non-null property value under the property's name, and the
 * serialization constructor reads values back by those same names. A property whose read or
 * assignment throws keeps its default.
 */
using System;
using System.ServiceModel;
using Ixririo.EvleVo.Model.Mapping;
using System.Runtime.Serialization;
using System.Reflection;

namespace Ixririo.EvleVo.Model
{
	/// <summary>
	/// Application
	/// </summary>
	[Serializable]
	[Table("Application")]
	public class Application:ISerializable
	{	
		#region Public Property		
		/// <summary>
		/// 唯一编号
		/// </summary>		
		[Column("ApplicationId",System.Data.DbType.Guid, true)]
		public Guid ApplicationId{get;set;}
		/// <summary>
		/// 名称
		/// </summary>		
		[Column("Name",System.Data.DbType.String)]
		public string Name{get;set;}
		/// <summary>
		/// 描述
		/// </summary>		
		[Column("Description",System.Data.DbType.String)]
		public string Description{get;set;}
		/// <summary>
		/// Logo
		/// </summary>		
		[Column("Logo",System.Data.DbType.String)]
		public string Logo{get;set;}
		/// <summary>
		/// 横幅
		/// </summary>		
		[Column("Banner",System.Data.DbType.String)]
		public string Banner{get;set;}
		/// <summary>
		/// 样式
		/// </summary>		
		[Column("Styles",System.Data.DbType.String)]
		public string Styles{get;set;}
		/// <summary>
		/// 返回链接
		/// </summary>		
		[Column("ReturnUrl",System.Data.DbType.String)]
		public string ReturnUrl{get;set;}
		/// <summary>
		/// 回调
		/// </summary>		
		[Column("Callback",System.Data.DbType.String)]
		public string Callback{get;set;}
		/// <summary>
		/// 安全级别
		/// </summary>		
		[Column("Security",System.Data.DbType.String)]
		public SecurityLevel Security{get;set;}
		/// <summary>
		/// 秘钥
		/// </summary>		
		[Column("SecretKey",System.Data.DbType.String)]
		public string SecretKey{get;set;}
		/// <summary>
		/// 创建时间
		/// </summary>		
		[Column("DateCreated",System.Data.DbType.String)]
		public DateTime DateCreated{get;set;}
		/// <summary>
		/// 管理员
		/// </summary>		
		[Column("Manager",System.Data.DbType.Guid)]
		public Guid Manager{get;set;}

		#endregion
		#region "Contructors"
		public Application()
		{
		}
		/// <summary>
		/// Assigns each property value of the given instance to this one, so reference values such
		/// as the strings end up shared, not cloned. A property that throws on read or write is
		/// skipped, for example one that the runtime type has but the source object lacks.
		/// </summary>
		protected Application(Application application)
		{
			foreach (PropertyInfo info in GetType().GetProperties())
			{
			    try {
			        var infoName = info.Name;
			        var infoValue = info.GetValue(application, null);
			        info.SetValue(this, infoValue, null);
			    }catch(Exception ex) {
			    }
			}
		}

	    protected Application(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");
			// GetObjectData never writes a null string, so reading it back makes GetValue throw.
			// The catch swallows this, and the property stays null, as it was before
			// serialization.
			foreach (PropertyInfo pi in GetType().GetProperties())
			{
			    try {
					var piName = pi.Name;
					
					object piDv;
					// For a Nullable<T> property, the stored value is passed to T.Parse(string).
					// If the stored value is not a string, Invoke throws, and the property is left
					// at its default.
					if (pi.PropertyType.Name == "Nullable`1" && pi.PropertyType.GetGenericArguments().Length == 1)
					{
					    var underType = pi.PropertyType.GetGenericArguments()[0];
					    var mInfo = underType.GetMethod("Parse", new[] { typeof(string) });
					    piDv = mInfo.Invoke(null, new[] { info.GetValue(piName, typeof(object)) });
					}
					else
					{
					    piDv = info.GetValue(piName, pi.PropertyType);
					}

			        pi.SetValue(this, piDv, null);
			    }
			    catch (Exception ex)
			    {
			    }
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");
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
