/*
 * Converts objects of type T to XML bytes or Base64 text and back, using one XmlSerializer per
 * closed type T.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public static class Formatter<T>
    {
        /// <summary>
        /// Each T gets its own static field, built once by the static constructor on first use of
        /// Formatter&lt;T&gt;.
        /// </summary>
        static XmlSerializer _formatter;
        static Formatter()
        {
            _formatter = new XmlSerializer(typeof(T));
        }
        public static byte[] Serializer(T obj)
        {
            // A fresh local stream per call, so concurrent callers never share a stream
            // reference.
            var ms = new MemoryStream();
            ms.Seek(0, SeekOrigin.Begin);
            _formatter.Serialize(ms, obj);
            ms.Seek(0, SeekOrigin.Begin);
            // ToArray copies the whole written buffer regardless of Position.
            return ms.ToArray();
        }
        public static T Deserializer(byte[] buffers)
        {
            var ms = new MemoryStream(buffers);
            ms.Seek(0, SeekOrigin.Begin);
            return (T)_formatter.Deserialize(ms);
        }
        public static T Deserializer(string content)
        {
            var ms = new MemoryStream(Convert.FromBase64String(content));
            ms.Seek(0, SeekOrigin.Begin);
            return (T)_formatter.Deserialize(ms);
        }
        public static string GetString(T obj)
        {
            // Convert.FromBase64String ignores whitespace, so it accepts the line breaks inserted
            // every 76 characters and the string Deserializer can read this output back.
            return Convert.ToBase64String(Formatter<T>.Serializer(obj), System.Base64FormattingOptions.InsertLineBreaks);
        }
    }  
}
