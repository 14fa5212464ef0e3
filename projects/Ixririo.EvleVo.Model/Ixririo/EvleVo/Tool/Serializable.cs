/*
 * Converts objects to and from XML text with XmlSerializer, creating one serializer per type and
 * keeping it in a static Hashtable keyed by the type's name. Serializing looks up the object's
 * runtime type, deserializing looks up typeof(T), and both share the same cache. Any failure,
 * including a null object, is caught and turned into an empty string or default(T) instead of an
 * exception.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Collections;

namespace Ixririo.EvleVo.Tool
{
    
    
    public class Serializable
    {
        /// <summary>
        /// XML序列化缓存
        /// </summary>
        private static Hashtable XmlSerializableCache = new Hashtable();

        /// <summary>
        /// 对象XML序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string XmlSerializable<T>(T obj)
        {
            string str;
            try
            {
                // The ArgumentNullException thrown here is caught below, so a null obj yields an
                // empty string.
                if (obj == null)
                {
                    throw new ArgumentNullException("obj参数不能为空");
                }
                Type type = obj.GetType();
                string name = type.ToString();
                XmlSerializer serializer = null;
                // The lookup and Add run under one lock, so two threads meeting an uncached type
                // cannot both Add the same key, which would throw.
                lock (XmlSerializableCache)
                {
                    if (XmlSerializableCache.Contains(name))
                        serializer = XmlSerializableCache[name] as XmlSerializer;
                    else
                    {
                        serializer = new XmlSerializer(type);
                        XmlSerializableCache.Add(name, serializer);
                    }
                }

                using (var ms = new MemoryStream())
                {
                    serializer.Serialize(ms, obj);
                    ms.Position = 0;
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            catch
            {
                str = string.Empty;
            }
            return str;
        }

        /// <summary>
        /// 对象反XML序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static T XmlDeserialize<T>(string xml)
        {
            try
            {
                T t = default(T);
                Type type = typeof(T);
                string name = type.ToString();
                XmlSerializer serializer = null;
                lock (XmlSerializableCache)
                {
                    if (XmlSerializableCache.Contains(name))
                        serializer = XmlSerializableCache[name] as XmlSerializer;
                    else
                    {
                        serializer = new XmlSerializer(type);
                        XmlSerializableCache.Add(name, serializer);
                    }
                }

                // The XML text is turned into UTF-8 bytes for the serializer; malformed XML or a
                // mismatched root element throws inside Deserialize and ends in the catch
                // returning default(T).
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    ms.Position = 0;
                    t = (T)serializer.Deserialize(ms);
                    return t;
                }
            }
            catch
            {
                return default(T);
            }
        }
    }
}
