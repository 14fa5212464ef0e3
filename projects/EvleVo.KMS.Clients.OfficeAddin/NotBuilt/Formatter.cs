using System.IO;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Serializer class to allow individual components to be serialized
    /// </summary>
    /// <typeparam name="T">Type of component to be serialized</typeparam>
    public static class Formatter<T>
    {
        /// <summary>
        /// One serializer is built per closed generic type and shared by every call for that T.
        /// </summary>
        private static XmlSerializer _formatter;

        static Formatter()
        {
            // Runs once per T; a type XmlSerializer cannot handle fails here as a
            // TypeInitializationException.
            _formatter = new XmlSerializer(typeof(T));
        }

        /// <summary>
        /// Serializes an object into byte array
        /// </summary>
        /// <param name="obj">Object to be serialized</param>
        /// <returns>Serialized object in byte array</returns>
        public static byte[] Serializer(T obj)
        {
            var ms = new MemoryStream();
            ms.Seek(0, SeekOrigin.Begin);
            _formatter.Serialize(ms, obj);
            ms.Seek(0, SeekOrigin.Begin);
            // ToArray copies the whole buffer regardless of position, so the seek does not affect
            // the result.
            return ms.ToArray();
        }

        /// <summary>
        /// Deserialize a byte array into an object
        /// </summary>
        /// <param name="buffers">Byte array to be deserialized</param>
        /// <returns>Deserialized object</returns>
        public static T Deserializer(byte[] buffers)
        {
            var ms = new MemoryStream(buffers);
            ms.Seek(0, SeekOrigin.Begin);
            return (T)_formatter.Deserialize(ms);
        }

        /// <summary>
        /// Deserialize string into an object
        /// </summary>
        /// <param name="content">Base64 encoded string to be deserialized</param>
        /// <returns>Deserialized object</returns>
        public static T Deserializer(string content)
        {
            // Throws FormatException on invalid base64; the line breaks GetString inserts are
            // accepted.
            var ms = new MemoryStream(System.Convert.FromBase64String(content));
            ms.Seek(0, SeekOrigin.Begin);
            return (T)_formatter.Deserialize(ms);
        }


        /// <summary>
        /// Serializes an object into a base64 encoded string
        /// </summary>
        /// <param name="obj">Object to be serialized</param>
        /// <returns>Base64 encoded string of byte array</returns>
        public static string GetString(T obj)
        {
            // Line breaks every 76 characters keep the text splittable; Deserializer(string)
            // reverses this.
            return System.Convert.ToBase64String(Serializer(obj),System.Base64FormattingOptions.InsertLineBreaks);
        }
    }
}
