/*
 * Reports client exceptions to the synchronization server. Each method XML-serializes its
 * exception object, sends it as the binary parameter "exceptionInfo" under its own operation type,
 * and returns the server's "result" text on success or an empty string otherwise. XmlSerializer
 * instances are cached per type in a static dictionary shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.HttpClient;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Synchronization;
using Ixririo.EvleVo.RemoteCallInterface;

namespace EvleVo.KMS.Clients
{
    public class SendExceptionProcess : IClickException
    {
        private static Dictionary<Type, XmlSerializer> XmlSerializerCache = new Dictionary<Type, XmlSerializer>();

        #region IClickException 成员

        public string SendClickException(ExceptionInfo exceptionInfo)
        {
            NFClientRequest request = NFHTTPClientRequest.CreateReqeust(ProtocolVersion.V1,
                OperationType.SendClickException);
            
            // The serialized XML is sent as raw bytes with the binary flag, so it is
            // Base64-encoded as-is rather than converted through ToString.
            using (MemoryStream mStream = new MemoryStream())
            {
                XmlSerializer xml = GetXmlSerializer(typeof(ExceptionInfo));
                xml.Serialize(mStream, exceptionInfo);
                mStream.Position = 0;
                request.Parameters.Add(new NFParameter("exceptionInfo", mStream.ToArray(), true));
            }
            NFClientResponse response = request.GetResponse();
            // Any status other than Success, including UnknownError from a missing RECODE header,
            // gives an empty string instead of an exception.
            if (response.Status == ServerStatus.Success)
            {
                return response.Parameters["result"].ParameterValueString;
            }
            else
            {
                return string.Empty;
            }
        }

        private XmlSerializer GetXmlSerializer(Type type)
        {
            // Builds the serializer the first time a type is used and reuses it afterwards, so no
            // new XmlSerializer is created per call.
            if (!XmlSerializerCache.ContainsKey(type))
            {
                XmlSerializerCache.Add(type, new XmlSerializer(type));
            }
            return XmlSerializerCache[type];
        }

        public string SendIEPulgExceptions(FilterExceptionLog exceptionInfo)
        {
            NFClientRequest request = NFHTTPClientRequest.CreateReqeust(ProtocolVersion.V1,
                OperationType.IEPulgCatchExcpeion);

            using (MemoryStream mStream = new MemoryStream())
            {
                XmlSerializer xml = GetXmlSerializer(typeof(FilterExceptionLog));
                xml.Serialize(mStream, exceptionInfo);
                mStream.Position = 0;
                request.Parameters.Add(new NFParameter("exceptionInfo", mStream.ToArray(), true));
            }
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                return response.Parameters["result"].ParameterValueString;
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
