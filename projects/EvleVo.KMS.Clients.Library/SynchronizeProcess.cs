/*
 * Client-side proxy that turns each synchronization call into one remote request and maps the
 * reply back to model objects. Each public method builds a V1 request for a fixed operation type,
 * adds a session id plus named parameters, waits for the response and, on any non-success status,
 * throws the exception that ThrowException builds from the reply. Payloads travel as XML: outgoing
 * objects are serialized into binary parameters, and incoming binary parameters are deserialized
 * with serializers shared per type through GetXmlSerializer. When the expected response parameter
 * is absent, each method falls back to its own default (null, an empty array, zero or an empty
 * string).
 */
using System;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Synchronization;
using Ixririo.EvleVo.RemoteCallInterface;
using System.Xml.Serialization;
using System.IO;
using EvleVo.KMS.Clients.HttpClient;
using EvleVo.Proofread.Server.Common.Model;
using Ixririo.EvleVo.Tool;
using ProtocolVersion = Ixririo.EvleVo.Model.Synchronization.ProtocolVersion;

namespace EvleVo.KMS.Clients
{
    public partial class SynchronizeProcess : ISynchronization
    {


        #region 转换XmlSerialization工具函数

        /// <summary>
        /// 根据服务器返回信息生成异常
        /// </summary>
        /// <param name="response">服务器的返回结果</param>
        /// <returns></returns>
        private Exception ThrowException(NFClientResponse response)
        {
            // Builds the exception but does not throw it, so callers write "throw
            // ThrowException(response)" and the throw point stays in the public method.
            switch (response.Status)
            {
                case ServerStatus.InvalidRequest:
                    // Starts from UnknownError so that a missing, empty or unparsable
                    // InvalidUserType value still yields a usable InvalidRequestException.
                    InvalidRequestType invalidRequestType = InvalidRequestType.UnknownError;
                    try
                    {
                        // The lookup and the parse share one empty catch, so a failing lookup or
                        // an unknown enum name leaves the default in place instead of hiding the
                        // server error behind a parsing error.
                        if (response.Parameters["InvalidUserType"] != null && !string.IsNullOrEmpty(response.Parameters["InvalidUserType"].ParameterValueString))
                        {
                            invalidRequestType = Enum<InvalidRequestType>.Parse(response.Parameters["InvalidUserType"].ParameterValueString, true);
                        }
                    }
                    catch { }
                    return new InvalidRequestException(invalidRequestType);
                case ServerStatus.AuthenticateFailure:
                    // Authentication failures default to OverdueException, and the user id
                    // defaults to Guid.Empty when the server sends none.
                    InvalidUserType invalidUserType = InvalidUserType.OverdueException;
                    Guid userId = Guid.Empty;

                    try
                    {
                        if (response.Parameters["InvalidUserType"] != null && !string.IsNullOrEmpty(response.Parameters["InvalidUserType"].ParameterValueString))
                        {
                            invalidUserType = Enum<InvalidUserType>.Parse(response.Parameters["InvalidUserType"].ParameterValueString, true);
                        }
                    }
                    catch { }

                    // Parsed in its own try block so that a malformed UserId does not discard an
                    // InvalidUserType already read; for example, a valid type with the UserId
                    // "abc" keeps the type and leaves UserId as Guid.Empty.
                    try
                    {
                        if (response.Parameters["UserId"] != null && !string.IsNullOrEmpty(response.Parameters["UserId"].ParameterValueString))
                        {
                            userId = new Guid(response.Parameters["UserId"].ParameterValueString);
                        }
                    }
                    catch { }

                    return new InvalidUserException(invalidUserType) { UserId = userId };
                // For internal errors the server's Message text, when present, is carried into the
                // exception; otherwise the message stays an empty string.
                case ServerStatus.InternalError:
                    //升级失败异常
                    string message = string.Empty;
                    try
                    {
                        if (response.Parameters["Message"] != null && !string.IsNullOrEmpty(response.Parameters["Message"].ParameterValueString))
                        {
                            message = response.Parameters["Message"].ParameterValueString;
                        }
                    }
                    catch { }
                    return new ServerErrorException(ServerStatus.InternalError, message);
                // Every other non-success status becomes a ServerErrorException that holds only
                // the status.
                default:
                    return new ServerErrorException(response.Status);
            }
        }

        /// <summary>
        /// Returns one XmlSerializer per type from XmlSerializerCache, creating it on first
        /// request, so repeated calls for the same type reuse the instance.
        /// </summary>
        private XmlSerializer GetXmlSerializer(Type type)
        {
            // The check and the insert are done under a lock on the cache, so two threads asking
            // for the same new type cannot both add it.
            lock (XmlSerializerCache)
            {
                if (!XmlSerializerCache.ContainsKey(type))
                {
                    XmlSerializerCache.Add(type, new XmlSerializer(type));
                }
            }
            return XmlSerializerCache[type];
        }

        #endregion



        #region ISynchronization 成员


        /// <summary>
        /// Returns the group systag string from the server, or an empty string when the response
        /// carries no groupSystag parameter.
        /// </summary>
        public string GetGroupSystag(string sessionId)
        {
            // The value comes back as a plain string parameter, so no XML deserialization is
            // needed here.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupSystag);
            request.Parameters.Add(new NFParameter("sessionId", sessionId,false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
            if (response.Parameters["groupSystag"] != null)
            {
                NFParameter parameter = response.Parameters["groupSystag"];
                return parameter.ParameterValueString;
            }
            return "";
        }

        /// <summary>
        /// Downloads system templates for an application type; state reports whether the transport
        /// worked (0) or a reply was received (1).
        /// </summary>
        public systempTemplateModel[] GetSystemTemplateByApplicationType(string sessionId, int applicationType, int totalCount, out int state)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetSystemTemplateByApplicationType);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("applicationType", applicationType, false));
            request.Parameters.Add(new NFParameter("totalCount",totalCount,false));
            NFClientResponse response = null;
            // Only transport failures from GetResponse are caught: they give state 0 and a null
            // result, while a reply with an error status still throws below.
            try
            {
                response = request.GetResponse();
            }
            catch (Exception)
            {
                state = 0;
                return null;
            }
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
            NFParameter parameter = response.Parameters["SystemTemplate"];
            if (parameter != null)
            {
                // The payload is an XML-serialized array, so the serializer is looked up for the
                // array type rather than the element type.
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(systempTemplateModel[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    var array = xmlSerializer.Deserialize(ms) as systempTemplateModel[];
                    state = 1;
                    return array;
                }
            }
            else
            {
                // A successful reply without the SystemTemplate parameter gives an empty array
                // with state 1, unlike GetGroupTemplate, which returns null in the same case.
                state = 1;
                return new systempTemplateModel[0];
            }
        }

        /// <summary>
        /// Same flow as GetSystemTemplateByApplicationType but keyed by the user's integer id:
        /// transport failure gives state 0 and null, error status throws, success gives state 1.
        /// </summary>
        public TeamTemplateModel[] GetGroupTemplate(string sessionId, int userIntId, int totalCount, out int state)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupTemplate);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("userIntId", userIntId, false));
            request.Parameters.Add(new NFParameter("totalCount", totalCount, false));
            NFClientResponse response = null;
            try
            {
                response = request.GetResponse();
            }
            catch (Exception)
            {
                state = 0;
                return null;
            }
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
            NFParameter parameter = response.Parameters["teamTemplate"];
            if (parameter!= null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(TeamTemplateModel[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    var array = xmlSerializer.Deserialize(ms) as TeamTemplateModel[];
                    state = 1;
                    return array;
                }
            }
            else
            {
                // A missing teamTemplate parameter gives state 1 and null, so callers must tell
                // null here apart from the transport-failure null by checking state.
                state = 1;
                return null;
            }
            
        }

        /// <summary>
        /// Downloads a template's bytes by table, field name and integer field value; when a
        /// notification handler is given, it is passed to GetResponse, and otherwise the plain
        /// overload is used.
        /// </summary>
        public byte[] downTemplate(string sessionID, string tableName, string dataFiled, int dataFiledValue, out string serverState,ResponseReadNotificationHandle notification)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.downTemplate);
            request.Parameters.Add(new NFParameter("sessionId", sessionID, false));
            request.Parameters.Add(new NFParameter("tableName", tableName, false));
            request.Parameters.Add(new NFParameter("dataFiled", dataFiled, false));
            request.Parameters.Add(new NFParameter("dataFiledValue", dataFiledValue, false));
            NFClientResponse response = null;
            if (notification != null)
            {
                response = request.GetResponse(notification);
            }
            else {
                response = request.GetResponse();
            }
            // serverState is set to an empty string before the throw, so it differs from both "1"
            // (data received) and "0" (no data parameter).
            if (response.Status != ServerStatus.Success)
            {
                serverState = "";
                throw ThrowException(response);
            }
            NFParameter parameter = response.Parameters["downTemplate"];
            if (parameter != null)
            {
                // The downTemplate parameter holds XML that wraps a byte array, so the bytes are
                // deserialized rather than taken directly from ParameterValueBinaryData.
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(byte[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    var array = xmlSerializer.Deserialize(ms) as byte[];
                    serverState = "1";
                    return array;
                }
            }
            else
            {
                // A successful reply without the downTemplate parameter returns null with
                // serverState "0".
                serverState = "0";
                return null;
            }
        }

        /// <summary>
        /// Fetches one system template by id; the server sends it as a serialized array, and a
        /// missing parameter returns null.
        /// </summary>
        public systempTemplateModel GetSystemTemplateByID(string sessionID,int id)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetSystemTemplateByID);
            request.Parameters.Add(new NFParameter("sessionId", sessionID, false));
            request.Parameters.Add(new NFParameter("id", id, false));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
            NFParameter parameter = response.Parameters["SystemTemplateByID"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(systempTemplateModel[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    var array = xmlSerializer.Deserialize(ms) as systempTemplateModel[];
                    // Only the first element of the deserialized array is returned; any further
                    // elements are ignored.
                    return array[0];
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Same pattern as GetSystemTemplateByID for team templates: the reply is an array and only
        /// the first element is returned.
        /// </summary>
        public TeamTemplateModel GetGroupTemplateByID(string sessionID,int id)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupTemplateByID);
            request.Parameters.Add(new NFParameter("sessionId", sessionID, false));
            request.Parameters.Add(new NFParameter("id", id, false));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
            NFParameter parameter = response.Parameters["GroupTemplateByID"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(TeamTemplateModel[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    var array = xmlSerializer.Deserialize(ms) as TeamTemplateModel[];
                    return array[0];
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the RSS count for a user, or 0 when the response has no rssCount parameter.
        /// </summary>
        public int GetRssCountByUserID(string sessionId, Guid userID)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetRssCountByUserID);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            // The Guid is sent in its string form, as the other Guid parameters in this class are.
            request.Parameters.Add(new NFParameter("UserID", userID.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
            NFParameter parameter = response.Parameters["rssCount"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(int));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    // Deserialize returns an object, and Convert.ToInt32 unboxes it into the int
                    // result.
                    return Convert.ToInt32(xmlSerializer.Deserialize(ms));
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// Returns RSS entries, or null when the rssinfo parameter is absent; the installation flag
        /// is sent as its decimal string under the name IsInstallation.
        /// </summary>
        public RssInfo[] GetRssInfo(string sessionId, int installation)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetRssInfo);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("IsInstallation", installation.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
            NFParameter parameter = response.Parameters["rssinfo"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(RssInfo[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as RssInfo[];
                }
            }
            else
                return null;
        }
        #endregion
        #region ISynchronization 成员

        /// <summary>
        /// Fetches one bibliography by id, deserialized from the bibliography parameter, or null
        /// when the parameter is absent.
        /// </summary>
        public Bibliography GetBibliography(string sessionId, Guid bibliographyId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetBibliography);

            request.Parameters.Add(new NFParameter("sessionId", sessionId,false));
            request.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString(),false));

            NFClientResponse response = request.GetResponse();


            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);

            NFParameter parameter = response.Parameters["bibliography"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Bibliography));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Bibliography;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Serializes the bibliography to XML in memory and sends it as a binary parameter; nothing
        /// is read back beyond the status check.
        /// </summary>
        public void UpdateBibliography(string sessionId, Bibliography bibliography)
        {
            #region 序列化数据

            XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Bibliography));
            using (MemoryStream ms = new MemoryStream())
            {
                // The stream stays open through the request because ms.ToArray is read inside this
                // using block when the parameter is built.
                xmlSerializer.Serialize(ms, bibliography);
                ms.Position = 0;

                #endregion

                NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateBibliography);
                request.Parameters.Add(new NFParameter("sessionId", sessionId,false));
                // The third argument true marks the parameter as binary, while the session id and
                // other scalar values in this class are sent with false.
                request.Parameters.Add(new NFParameter("bibliography", ms.ToArray(), true));
                NFClientResponse response= request.GetResponse();
                if (response.Status != ServerStatus.Success)
                    throw ThrowException(response);
            }
        }
        /// <summary>
        /// Variant that sends the bibliography and its folders in one UpdateBibliography request,
        /// each as a separate binary XML parameter.
        /// </summary>
        public void UpdateBibliography(string sessionId, Bibliography bibliography, Folder[] folders)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateBibliography);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            // Each payload gets its own stream, and ToArray copies the bytes into the parameter
            // before that stream is disposed.
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Bibliography));
                xmlSerializer.Serialize(ms, bibliography);
                ms.Position = 0;
                request.Parameters.Add(new NFParameter("bibliography", ms.ToArray(), true));
            }
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Folder[]));
                xmlSerializer.Serialize(ms, folders);
                ms.Position = 0;
                request.Parameters.Add(new NFParameter("folders", ms.ToArray(), true));
            }
            {
                // The request goes out only after both binary parameters have been added.
                NFClientResponse response = request.GetResponse();
                if (response.Status != ServerStatus.Success)
                    throw ThrowException(response);
            }
        }

        /// <summary>
        /// Deletes a bibliography by id; success returns nothing, and any other status throws.
        /// </summary>
        public void DeleteBibliography(string sessionId, Guid bibliographyId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteBibliography);
            request.Parameters.Add(new NFParameter("sessionId", sessionId,false));
            request.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString(),false));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);
        }

        /// <summary>
        /// Returns bibliographies changed since lastSyncTime, or an empty array when the reply has
        /// no bibliographies parameter.
        /// </summary>
        public Bibliography[] GetBibliographies(string sessionId, DateTime lastSyncTime)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetBibliographies);
            request.Parameters.Add(new NFParameter("sessionId", sessionId,false));
            // The "o" round-trip format writes an ISO 8601 string with fractional seconds and the
            // DateTime's kind or offset, so the server receives the exact instant.
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"),false));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);

            NFParameter parameter = response.Parameters["bibliographies"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Bibliography[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Bibliography[];
                }
            }
            else
                return new Bibliography[0];
        }


        /// <summary>
        /// Same as the two-argument overload, with impactLines added as a string parameter to the
        /// same GetBibliographies operation.
        /// </summary>
        public Bibliography[] GetBibliographies(string sessionId, DateTime lastSyncTime, int impactLines)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetBibliographies);
            request.Parameters.Add(new NFParameter("sessionId", sessionId,false));
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"),false));
            request.Parameters.Add(new NFParameter("impactLines", impactLines.ToString(),false));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);

            NFParameter parameter = response.Parameters["bibliographies"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Bibliography[]));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Bibliography[];
                }
            }
            else
                return new Bibliography[0];
        }

        /// <summary>
        /// Fetches a note by id, fills in its content through NoteContentProcess and decodes its
        /// attachment data; a missing note parameter returns null.
        /// </summary>
        public Note GetNote(string sessionId, Guid noteId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetNote);
            request.Parameters.Add(new NFParameter("sessionId", sessionId,false));
            request.Parameters.Add(new NFParameter("noteId", noteId.ToString(),false));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
                throw ThrowException(response);

            NFParameter parameter = response.Parameters["note"];
            if (parameter != null)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Note));
                using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    var val = xmlSerializer.Deserialize(ms) as Note;
                    // NoteContentProcess runs only when the deserialized note has non-empty
                    // Content, so notes without content skip that extra step.
                    if(val != null && !string.IsNullOrEmpty(val.Content))
                    {
                        NoteContentProcess(val);//单独抓取大字段值。
                    }
                    // AttachInfo arrives as the ASCII bytes of Base64 text and is replaced by the
                    // decoded raw bytes; for example, 4 Base64 characters (4 bytes) decode to 3
                    // bytes.
                    if (val != null && val.AttachInfo != null && val.AttachInfo.Length > 0) {
                        val.AttachInfo = Convert.FromBase64String(Encoding.ASCII.GetString(val.AttachInfo));
                    }
                   
                    // The returned note is the same instance that the two steps above changed in
                    // place.
                    return val;
                }
            }
            else
                return null;
        }
        #endregion
    }
}
