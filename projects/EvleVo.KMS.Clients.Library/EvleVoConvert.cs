/*
 * Converts objects to and from XML text with XmlSerializer, using UTF-8 bytes in memory streams.
 * ConvertObject serializes an object to a string, and ConvertToObject parses a string back into an
 * object of the given Type. Both methods catch any exception thrown inside their try, pass it to
 * EventLogProcess.Write, and return their empty result (an empty string or null) instead of
 * rethrowing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;

using Ixririo.EvleVo.Model;


namespace EvleVo.KMS.Clients
{
    public class EvleVoConvert
    {
        /// <summary>
        /// OBJECT转换为XML
        /// </summary>
        /// <param name="example"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ConvertObject(object example, Type type)
        {

            // The serializer is built before the try, so if it cannot be built for the given type
            // the exception reaches the caller instead of the event log.
            XmlSerializer serializer = new XmlSerializer(type);
            string result = string.Empty;

            try
            {
                // A null object gives an empty string, the same value returned after a logged
                // failure.
                if (example == null)
                {
                    return string.Empty;
                }

                MemoryStream stream = new MemoryStream();
                serializer.Serialize(stream, example);
                result = Encoding.UTF8.GetString(stream.ToArray());
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }

            return result;
        }


        /// <summary>
        /// XML转换为OBJECT
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object ConvertToObject(string stream, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            object result = null;
            try
            {
                // Null or empty input skips parsing and returns null.
                if (!string.IsNullOrEmpty(stream))
                {
                    MemoryStream memStream = new MemoryStream(Encoding.UTF8.GetBytes(stream));
                    result = serializer.Deserialize(memStream);
                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            return result;
        }
    }
}
