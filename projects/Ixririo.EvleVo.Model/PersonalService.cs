/*
 * Serializable holder of a personal service's id, name, unit, description and default count, plus
 * the String and Int properties, with no mapping attributes.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 个人服务类
    /// </summary>
    [Serializable]
    public  class PersonalService
    {
        public int UserServerId { get; set; }
        public string Description { get; set; }
		public int DefaultCount { get; set; }
		public string ServerUnit { get; set; }
		public string ServerName { get; set; }
		public string String { get; set; }
		public int Int { get; set; }
	}
	
}
