/*
 * Names the storage table for a class through DataAttribute; allowed once per class and inherited
 * by subclasses.
 */
namespace Ixririo.EvleVo.Model.Mapping
{
    using System;

    /// <summary>
    /// 数据表存储
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class TableAttribute : DataAttribute
    {
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="storageName"></param>
        public TableAttribute(string storageName)
            : base(storageName)
        {

        }

        public TableAttribute() : base(null) { }

        /// <summary>
        /// Name reads and writes the base StorageName, so [Table(Name = "X")] gives the same name
        /// as [Table("X")].
        /// </summary>
        public string Name { get { return StorageName; } set { StorageName = value; } }
    }   
}
