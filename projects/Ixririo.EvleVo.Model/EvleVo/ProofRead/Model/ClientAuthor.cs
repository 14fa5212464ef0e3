/*
 * Extends Author with a data-source number and a name suffix, and adds two constructors that fill
 * an instance by reflection over the public properties of its runtime type. The copy constructor
 * reads each property from an existing Author and writes it to the new object. The serialization
 * constructor reads each property by name from a SerializationInfo. Both swallow any failure on a
 * single property, so that property keeps its default value.
 */
using System;
using System.Reflection;
using System.Xml;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// Author是作者数据类，作者分为西文，中文。
    /// 其中包括：中文真实姓名，西文全名，英文缩写，Email地址等等。
    /// </summary>
	[System.Serializable]
    [System.Xml.Serialization.XmlRoot(Namespace = "http://services.proofing.example/Type/Author")]
    public class ClientAuthor : Author
    {
        private int _DataSouce;
        private string _Suffix;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAuthor"/> class.
        /// </summary>
        public ClientAuthor() : base() { }

        /// <summary>
        /// Reinitializes a new instance of the <see cref="ClientAuthor"/> class
        /// from a base object.
        /// </summary>
        protected ClientAuthor(Author author)
        {
            // Author's parameterless constructor has already run implicitly, and this loop then
            // overwrites properties. When author is not itself a ClientAuthor, reading a property
            // declared here, such as Suffix, throws and is skipped. Read-only properties whose
            // SetValue throws are skipped the same way.
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                try
                {
                    string name = property.Name;
                    object value = property.GetValue(author, null);
                    property.SetValue(this, value, null);
                }
                catch (Exception)
                {
                }
            }
        }

        #region ISerializable 成员

        /// <summary>
        /// 反序列化方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ClientAuthor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // A missing entry in info makes GetValue throw, and the catch below then leaves that
            // property at its default instead of failing the whole object.
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo prop in properties)
            {
                try
                {
                    string name = prop.Name;

                    // For a Nullable<T> property, the stored value is passed to T.Parse(string);
                    // for example, a stored "42" for an int? property becomes 42. A stored value
                    // that is not a string, or a T with no such Parse method, throws, and the
                    // property is skipped.
                    if (prop.PropertyType.Name == "Nullable`1" && prop.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type type = prop.PropertyType.GetGenericArguments()[0];
                        System.Reflection.MethodInfo parseMethod = type.GetMethod("Parse", new Type[] { typeof(string) });
                        object value = parseMethod.Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                        prop.SetValue(this, value, null);
                        continue;
                    }

                    object value2 = info.GetValue(name, prop.PropertyType);
                    prop.SetValue(this, value2, null);
                }
                catch
                {
                }
            }
        }

        #endregion

        public int DataSouce
        {
            get { return _DataSouce; }
            set { _DataSouce = value; }
        }


        public string Suffix
        {
            get { return _Suffix; }
            set { _Suffix = value; }
        }

    }
}
