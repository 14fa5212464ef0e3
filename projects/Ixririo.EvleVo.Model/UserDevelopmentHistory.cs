/*
 * Holds a Year, Month, StatisticsKind and Number record tagged with Table and Column attributes,
 * and copies or serializes it by reflection. GetObjectData writes every non-null public property
 * by name, and the serialization constructor reads the values back by the same names, swallowing
 * failures one property at a time.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
	/// <summary>
	/// UserDevelopmentHistory
	/// </summary>	
	[Serializable]	
	[Table("UserDevelopmentHistory")]
	public class UserDevelopmentHistory:ISerializable
	{	
	    #region Public Property		
        /// <summary>
		/// 年
		/// </summary>				
		[Column("Year",System.Data.DbType.Int32,true)]
		public int Year{get;set;}
		
        /// <summary>
		/// 月
		/// </summary>				
		[Column("Month",System.Data.DbType.Int32,true)]
		public int Month{get;set;}
		
        /// <summary>
		/// 统计种类
		/// </summary>				
		[Column("StatisticsKind",System.Data.DbType.String)]
		public string StatisticsKind { get; set; }

        /// <summary>
		/// 数量
		/// </summary>				
		[Column("Number",System.Data.DbType.Int32)]
		public int Number{get;set;}
		
		#endregion
		#region "Contructors"
		/// <summary>
		/// 初始化
		/// </summary>
		public UserDevelopmentHistory()
		{
		}
		
		/// <summary>
		/// Makes a shallow copy by reflection: it reads each public property of the runtime type
		/// from the argument and sets it here. A property that throws is skipped.
		/// </summary>
		protected UserDevelopmentHistory(UserDevelopmentHistory userDevelopmentHistory)
		{
			foreach (PropertyInfo info in this.GetType().GetProperties())
			{
			    try {
			        var infoName = info.Name;
			        var infoValue = info.GetValue(userDevelopmentHistory, null);
			        info.SetValue(this, infoValue, null);
			    }catch(Exception ex) {
			    }
			}
		}

		/// <summary>
		/// Year, Month and Number are int, so they are always written. A StatisticsKind left null
		/// is not written, and it comes back null because its missing entry throws and the
		/// exception is caught.
		/// </summary>
		protected UserDevelopmentHistory(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");
			foreach (PropertyInfo pi in this.GetType().GetProperties())
			{
			    try {
					string piName = pi.Name;
					object piDv;
					if (pi.PropertyType.Name == "Nullable`1" && pi.PropertyType.GetGenericArguments().Length == 1)
					{
					    Type underType = pi.PropertyType.GetGenericArguments()[0];
					    MethodInfo mInfo = underType.GetMethod("Parse", new Type[] { typeof(string) });
					    piDv = mInfo.Invoke(null, new object[] { info.GetValue(piName, typeof(object)) });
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

		/// <summary>
		/// This method is virtual, so a derived class may override it. The loop already covers the
		/// derived type's public properties through GetType(), so an override that also adds them
		/// would write those names twice, which SerializationInfo rejects.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");
			foreach (PropertyInfo pi in this.GetType().GetProperties())
			{	
				string qtipName = pi.Name;
				object qtipValue = pi.GetValue(this, null);
				if (qtipValue !=null) {
					info.AddValue(qtipName, qtipValue);
				}
			}
		}

		#endregion
			}
}
