namespace Ixririo.EvleVo.Model
{
    using System;
    using Ixririo.EvleVo.Model.Mapping;
    using System.Drawing;

    /// <summary>
    /// 标签
    /// </summary>
    [Table("Tag")]
    [Serializable]
    public class Tag
    {
        #region ----------属性----------
        /// <summary>
        /// 标签Id
        /// </summary>
        public Guid TagId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 颜色
        /// </summary>
        public Color Color { get; set; }
        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// 最后更新日期
        /// </summary>
        public DateTime LastUpdate { get; set; }
        #endregion  
    }
}
