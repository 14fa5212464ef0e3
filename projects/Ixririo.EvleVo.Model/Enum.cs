/*
 * Wraps a value of type T with a display text looked up in the Enumeration resources. The lookup
 * key is T's full name, a dot and the value's name. GetItems reflects over T's fields to build one
 * wrapper per member. Parse turns a name back into a T through System.Enum.Parse, and ToString
 * returns the display text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Ixririo.EvleVo.Resources;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 枚举类型包装器
    /// </summary>
    /// <typeparam name="T">指定的枚举类型</typeparam>
    public class Enum<T>
    {
        public string DisplayString { get; private set; }
        public T Value { get; private set; }
        public Enum(T value)
        {
            // For a hypothetical enum Sample.Color with member Red, the key is "Sample.Color.Red".
            // Whatever GetString returns, null included, is stored unchanged.
            DisplayString = Enumeration.ResourceManager.GetString(typeof(T).FullName + "." + value.ToString());
            Value = value;
        }
        private Enum(string displayString, T value)
        {
            DisplayString = displayString;
            Value = value;
        }
        /// <summary>
        /// 得到列表项
        /// </summary>
        public static Enum<T>[] GetItems()
        {
            var list = new List<Enum<T>>();
            var type = typeof(T);
            foreach (var f in type.GetFields())
            {
                // Named enum members are public static fields of the enum type. The public value__
                // instance field has the underlying integer type, so the FieldType test leaves it
                // out.
                if (f.IsPublic && f.FieldType == type)
                {
                    var value = (T)f.GetValue(type);
                    var displayString = Enumeration.ResourceManager.GetString(type.FullName + "." + value.ToString());
                    // Turns a null lookup result into String.Empty, so items built here never have
                    // a null DisplayString.
                    if (String.IsNullOrEmpty(displayString))
                        displayString = String.Empty;
                    list.Add(new Enum<T>(displayString, value));
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// 把字符串转换为枚举类型值
        /// </summary>
        /// <param name="value">用于转换的字符串</param>
        /// <returns>枚举类型值</returns>
        public static T Parse(string value)
        {
            return Parse(value, false);
        }
        /// <summary>
        /// 把字符串转换为枚举类型值
        /// </summary>
        /// <param name="value">用于转换的字符串</param>
        /// <param name="ignoreCase">转换时是否忽略大小写</param>
        public static T Parse(string value, bool ignoreCase)
        {
            // Requires T to be an enum type; System.Enum.Parse throws for text it cannot map to T.
            return (T)Enum.Parse(typeof(T), value, ignoreCase);
        }

        /// <summary>
        /// 得到一个友好的文本
        /// </summary>
        public override string ToString()
        {
            return DisplayString;
        }
    }
}
