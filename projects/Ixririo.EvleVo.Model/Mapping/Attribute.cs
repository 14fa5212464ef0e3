/*
 * Defines the attributes that tie model properties to storage. An abstract base holds a storage
 * name, and ColumnAttribute adds a DbType and a primary-key flag, which can be set either through
 * the constructors or through named properties.
 */
using System;
using System.Data;

namespace Ixririo.EvleVo.Model.Mapping {
    public abstract class DataAttribute : System.Attribute {
        protected DataAttribute(string storageName) {
            this.StorageName = storageName;//table name or column name
        }
        public string StorageName { get; protected set; }
    }
    [System.AttributeUsageAttribute(AttributeTargets.Property, AllowMultiple=false, Inherited=true)] 
    public sealed class ColumnAttribute : DataAttribute {
        public DbType Type { get; private set; }
        public bool PrimaryKey { get; private set; }

        public ColumnAttribute(string storageName) : base(storageName) { }
        public ColumnAttribute() : base(null) { }
        /// <summary>
        /// Name, DbType and IsPrimaryKey are settable aliases of StorageName, Type and PrimaryKey,
        /// so the parameterless form can be used with named arguments instead of the constructors.
        /// Any value left unset stays null, DbType.AnsiString (value 0) or false.
        /// </summary>
        public string Name { get { return StorageName; } set { StorageName = value; } }
        public DbType DbType { get { return Type; } set { Type = value; } }
        public bool IsPrimaryKey { get { return PrimaryKey; } set { PrimaryKey = value; } }
        public ColumnAttribute(string storageName, DbType type) : base(storageName) {
            this.Type = type;
        }
        public ColumnAttribute(string storageName, DbType type, bool primaryKey)
            : base(storageName) {
                this.Type = type;
                this.PrimaryKey = primaryKey;
        }
    }
}
