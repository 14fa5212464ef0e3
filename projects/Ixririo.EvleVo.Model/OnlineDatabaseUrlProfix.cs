using System;
using System.ServiceModel;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
	/// <summary>
	/// OnlineDatabaseUrlProfix
	/// </summary>
	[Serializable]	
	public class OnlineDatabaseUrlProfix
	{	
	    #region Private Fields	    
        /// <summary>
		/// m_online_database_id
		/// </summary>		
		private Guid onlineDatabaseId;
		
        /// <summary>
		/// m_url_main_profix
		/// </summary>		
		private string urlMainProfix;
		
        /// <summary>
		/// m_by_export
		/// </summary>		
		private bool byExport;
		
        /// <summary>
		/// m_resolver_ID
		/// </summary>		
		private Guid resolverID;
		
        /// <summary>
		/// m_last_update
		/// </summary>		
		private DateTime lastUpdate;
		
		#endregion
		
		#region Public Property		
		/// <summary>
		/// m_online_database_id
		/// </summary>		
		public Guid OnlineDatabaseId
		{
			// Plain field-backed properties with no validation. UrlMainProfix may be null. The
			// Guid values default to Guid.Empty and LastUpdate defaults to DateTime.MinValue.
			set
			{
				onlineDatabaseId = value;
			}
			get
			{
				return onlineDatabaseId;
			}
		}
		
		/// <summary>
		/// m_url_main_profix
		/// </summary>		
		public string UrlMainProfix
		{
			set
			{
				urlMainProfix = value;
			}
			get
			{
				return urlMainProfix;
			}
		}
		
		/// <summary>
		/// m_by_export
		/// </summary>		
		public bool ByExport
		{
			set
			{
				byExport = value;
			}
			get
			{
				return byExport;
			}
		}
		
		/// <summary>
		/// m_resolver_ID
		/// </summary>		
		public Guid ResolverID
		{
			set
			{
				resolverID = value;
			}
			get
			{
				return resolverID;
			}
		}
		
		/// <summary>
		/// m_last_update
		/// </summary>		
		public DateTime LastUpdate
		{
			set
			{
				lastUpdate = value;
			}
			get
			{
				return lastUpdate;
			}
		}
		
		#endregion
	}
}
