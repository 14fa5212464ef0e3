/*
 * Implements the sharing part of ISynchronization as remote calls for shared bibliographies, share
 * folders and groups. Each method builds an NFClientRequest for one OperationType and adds named
 * parameters. Ids are sent with Guid.ToString, times in the round-trip "o" format and counts as
 * decimal text. The method then calls GetResponse and, on any status other than Success, throws
 * whatever ThrowException builds from the response. Read methods turn a binary response parameter
 * back into objects with the XmlSerializer from GetXmlSerializer, and return an empty array or
 * null when that parameter is absent. Write and delete methods return the integer in "CodeState",
 * or 10 when it is missing or not an integer.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Ixririo.EvleVo.Tool;
using Ixririo.EvleVo.Model.Synchronization;
using EvleVo.KMS.Clients.HttpClient;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.RemoteCallInterface;


namespace EvleVo.KMS.Clients
{
    public partial class SynchronizeProcess : ISynchronization
    {       
        /// <summary>
        /// Sends the bibliography id and reads the result code from "CodeState". String values such
        /// as these ids go in with false as the third NFParameter argument, while serialized
        /// objects elsewhere in this class use true.
        /// </summary>
        public int DeleteShareBibliography(string sessionId, Guid bibliographyId)
        {
            // Every call in this class uses protocol V1. Changing the version for one operation
            // would make it differ from the rest.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteShareBibliography);
            // Parameter names are matched by the server, so "sessionId" and "bibliographyId" must
            // keep this exact spelling.
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                // The lookup is followed by a null check, so a response that carries no
                // "CodeState" takes the fallback path instead of failing.
                NFParameter stateCode = response.Parameters["CodeState"];
                if (stateCode != null)
                {
                    // TryParse overwrites this 10 in every case and sets it to 0 on failure, which
                    // is why the fallback below returns the literal 10. Traces: "3" returns 3, " 7
                    // " returns 7 because the default integer style allows surrounding spaces, and
                    // "abc" falls through to 10.
                    int code = 10;
                    if (int.TryParse(stateCode.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                // Reached when "CodeState" is absent or not an integer, so a successful call with
                // no usable code still yields 10.
                return 10;
            }
            else
            {
                // ThrowException returns the exception to raise, and the throw here ends the
                // method, so a failed call never yields a code.
                throw ThrowException(response);
            }
        }

        /// <summary>
        /// Reads the shared bibliographies of a group, passing lastSyncTime with the server
        /// deciding what it returns. The result is an XML-serialized Bibliography[] carried as
        /// binary data under "bibliographies".
        /// </summary>
        public Bibliography[] GetShareBibliographies(string sessionId, Guid groupId, DateTime lastSyncTime)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetShareBibliographies);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            // The "o" format keeps fractional seconds and writes the DateTime Kind as "Z", an
            // offset or nothing, so the server receives the exact instant and Kind of the caller's
            // value.
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                // The status is checked before any parameter is read, so a failed response never
                // reaches deserialization.
                throw ThrowException(response);
            }

            NFParameter param = response.Parameters["bibliographies"];
            if (param != null)
            {
                // The stream wraps the received byte array, and the using block disposes it even
                // if Deserialize throws on malformed XML.
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    // The serializer is built for the array type, so the payload must have been
                    // written as Bibliography[] and not as single items.
                    XmlSerializer serializer = GetXmlSerializer(typeof(Bibliography[]));
                    ms.Position = 0;
                    // The "as" cast gives null instead of throwing when the XML deserializes to
                    // some other type. Malformed XML still throws from Deserialize.
                    return serializer.Deserialize(ms) as Bibliography[];
                }
            }
            else
            {
                // A missing parameter gives an empty array, not null, so callers can loop over the
                // result without a null check.
                return new Bibliography[0];
            }
        }

        /// <summary>
        /// Same request and parsing as the overload above, plus "impactLines" as decimal text (for
        /// example 50 is sent as "50"). Any change to the parsing should be made in both overloads.
        /// </summary>
        public Bibliography[] GetShareBibliographies(string sessionId, Guid groupId, DateTime lastSyncTime, int impactLines)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetShareBibliographies);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            request.Parameters.Add(new NFParameter("impactLines", impactLines.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            NFParameter param = response.Parameters["bibliographies"];
            if (param != null)
            {
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    XmlSerializer serializer = GetXmlSerializer(typeof(Bibliography[]));
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as Bibliography[];
                }
            }
            else
            {
                return new Bibliography[0];
            }
        }
        /// <summary>
        /// Fetches one share folder by its id within a group. Unlike the list methods, this returns
        /// null when the response has no "shareFolder" parameter.
        /// </summary>
        public ShareFolder GetShareFolder(string sessionId, Guid shareFolderId, Guid groupId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetShareFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("shareFolderId", shareFolderId.ToString(), false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            NFParameter param = response.Parameters["shareFolder"];
            if (param != null)
            {
                // Here the serializer is obtained before the stream is opened. That order has no
                // effect, since neither depends on the other.
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFolder));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as ShareFolder;
                }
            }
            else
            {
                // Callers must handle null here, because a single folder has no empty-value
                // equivalent of the arrays returned elsewhere.
                return null;
            }
        }

        /// <summary>
        /// Serializes the whole ShareFolder to XML and sends it together with the group id. The
        /// result code is read the same way as in the delete methods.
        /// </summary>
        public int UpdateShareFolder(string sessionId, ShareFolder folder, Guid groupId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateShareFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFolder));
                // The serializer writes into the memory stream, which is then copied out. A
                // ShareFolder that XmlSerializer cannot write makes this line throw before any
                // request is sent.
                serializer.Serialize(ms, folder);
                ms.Position = 0;
                // ToArray copies the whole buffer regardless of Position, so the reset above does
                // not change what is sent. The byte array goes in with true as the third argument.
                request.Parameters.Add(new NFParameter("shareFolder", ms.ToArray(), true));
            }
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            {
                // The surrounding braces only form a scope block. Sending happens after all three
                // parameters have been added.
                NFClientResponse response = request.GetResponse();
                if (response.Status == ServerStatus.Success)
                {
                    NFParameter stateCode = response.Parameters["CodeState"];
                    if (stateCode != null)
                    {
                        int code = 10;
                        if (int.TryParse(stateCode.ParameterValueString, out code))
                        {
                            return code;
                        }
                    }
                    // A successful update without a parseable "CodeState" reports 10, the same as
                    // every other code-returning method here.
                    return 10;
                }
                else
                {
                    throw ThrowException(response);
                }
            }
        }

        /// <summary>
        /// The folder id is sent under the name "shareFolderId", the same key GetShareFolder uses,
        /// so the parameter name differs from this method's argument name.
        /// </summary>
        public int DeleteShareFolder(string sessionId, Guid folderId, Guid groupId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteShareFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("shareFolderId", folderId.ToString(), false));
            // The group id is added last. Like every parameter here it is a plain string with
            // false as the third argument.
            request.Parameters.Add(new NFParameter("groupId",groupId.ToString(),false));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter stateCode = response.Parameters["CodeState"];
                if (stateCode != null)
                {
                    int code = 10;
                    if (int.TryParse(stateCode.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            else
            {
                throw ThrowException(response);
            }
        }

        /// <summary>
        /// Sends one bibliography id and the serialized ShareFolder[] it concerns, then returns the
        /// server's code. The folders travel as one XML array payload under "shareFolders".
        /// </summary>
        public int RemoveShareBibliographyFromShareFolders(string sessionId, Guid bibliographyId, ShareFolder[] shareFolders, Guid groupId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.RemoveShareBibliographyFromShareFolders);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            request.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString(), false));
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFolder[]));
                // The array is serialized as a unit, so the server receives every folder in one
                // parameter and not one parameter per folder.
                serializer.Serialize(ms, shareFolders);
                ms.Position = 0;
                // The binary flag is true here, as in the other places where serialized XML is
                // sent.
                request.Parameters.Add(new NFParameter("shareFolders", ms.ToArray(), true));
            }
            {
                // The bare block only scopes this code. The response handling below is the same
                // CodeState pattern used by the delete methods.
                NFClientResponse response = request.GetResponse();
                if (response.Status == ServerStatus.Success)
                {
                    NFParameter stateCode = response.Parameters["CodeState"];
                    if (stateCode != null)
                    {
                        int code = 10;
                        if (int.TryParse(stateCode.ParameterValueString, out code))
                        {
                            return code;
                        }
                    }
                    return 10;
                }
                else
                {
                    throw ThrowException(response);
                }
            }
        }

        /// <summary>
        /// Three GetShareFolders overloads share OperationType.GetShareFolders and differ only in
        /// the parameters they add. This one sends lastSyncTime, the next also sends impactLines,
        /// and the third sends a bibliographyId and no time.
        /// </summary>
        public ShareFolder[] GetShareFolders(string sessionId, Guid groupId, DateTime lastSyncTime)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetShareFolders);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            // The response key "shareFolders" is the same one that
            // RemoveShareBibliographyFromShareFolders uses when sending folders.
            NFParameter param = response.Parameters["shareFolders"];
            if (param != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFolder[]));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as ShareFolder[];
                }
            }
            else
            {
                // An absent parameter becomes an empty array, matching the bibliography list
                // methods.
                return new ShareFolder[0];
            }
        }

        /// <summary>
        /// Adds "impactLines" as decimal text to the same request as the overload above. The
        /// parsing is identical and should stay in step with it.
        /// </summary>
        public ShareFolder[] GetShareFolders(string sessionId, Guid groupId, DateTime lastSyncTime, int impactLines)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetShareFolders);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            request.Parameters.Add(new NFParameter("impactLines", impactLines.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter param = response.Parameters["shareFolders"];
            if (param != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFolder[]));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as ShareFolder[];
                }
            }
            else
            {
                return new ShareFolder[0];
            }
        }

        /// <summary>
        /// Sends "bibliographyId" instead of a sync time, so the same operation is asked for
        /// folders tied to that bibliography. The server tells the variants apart by which
        /// parameters are present.
        /// </summary>
        public ShareFolder[] GetShareFolders(string sessionId, Guid groupId, Guid bibliographyId)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetShareFolders);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            request.Parameters.Add(new NFParameter("bibliographyId",bibliographyId.ToString(),false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter param = response.Parameters["shareFolders"];
            if (param != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFolder[]));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as ShareFolder[];
                }
            }
            else
            {
                return new ShareFolder[0];
            }
        }

        /// <summary>
        /// 获取群组
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public Group GetGroup(string sessionId, Guid groupId)
        {
            // Requests a single group. The result comes back under "group", and null is returned
            // when that parameter is missing.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            // A missing "group" yields null, unlike GetGroups, which yields an empty array.
            NFParameter param = response.Parameters["group"];
            if (param != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(Group));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as Group;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 更新群组
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public int UpdateGroup(string sessionId, Group group)
        {
            // The Group is serialized to XML and sent as binary data under "group". No separate id
            // parameter is added, so the id must travel inside the serialized object.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(Group));
                serializer.Serialize(ms, group);
                ms.Position = 0;
                // ToArray takes the full serialized content before the stream is disposed at the
                // end of the using block.
                request.Parameters.Add(new NFParameter("group", ms.ToArray(), true));
            }
            {
                NFClientResponse response = request.GetResponse();
                if (response.Status == ServerStatus.Success)
                {
                    NFParameter stateCode = response.Parameters["CodeState"];
                    if (stateCode != null)
                    {
                        int code = 10;
                        if (int.TryParse(stateCode.ParameterValueString, out code))
                        {
                            return code;
                        }
                    }
                    return 10;
                }
                else
                {
                    throw ThrowException(response);
                }
            }
        }

        /// <summary>
        /// 删除群组（群组关闭）
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public int DeleteGroup(string sessionId, Guid groupId)
        {
            // Sends only the session and group id. The outcome is the parsed "CodeState", or 10
            // when it is absent or not an integer.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter stateCode = response.Parameters["CodeState"];
                if (stateCode != null)
                {
                    int code = 10;
                    if (int.TryParse(stateCode.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            else
            {
                throw ThrowException(response);
            }
        }

        /// <summary>
        /// 获取更新的群组
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="lastSyncTime"></param>
        /// <returns></returns>
        public Group[] GetGroups(string sessionId, DateTime lastSyncTime)
        {
            // Sends lastSyncTime in "o" format under "lastSyncTime". The server's Group[] comes
            // back under "groups", and an empty array is returned when that key is absent.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroups);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter param = response.Parameters["groups"];
            if (param != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(Group[]));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as Group[];
                }
            }
            else
            {
                return new Group[0];
            }
        }

        /// <summary>
        /// 获取更新的群组
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="lastSyncTime"></param>
        /// <param name="impactLines"></param>
        /// <returns></returns>
        public Group[] GetGroups(string sessionId, DateTime lastSyncTime, int impactLines)
        {
            // Identical to the overload above apart from the extra "impactLines" parameter. Both
            // parse "groups" the same way.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroups);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            request.Parameters.Add(new NFParameter("impactLines", impactLines.ToString(), false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter param = response.Parameters["groups"];
            if (param != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(Group[]));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as Group[];
                }
            }
            else
            {
                return new Group[0];
            }
        }

        /// <summary>
        /// 获取用户的所有群组
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public Group[] GetGroups(string sessionId)
        {
            // Sends only the session id. With no "lastSyncTime" or "impactLines" present, this is
            // the request form used for all of a user's groups.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroups);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter param = response.Parameters["groups"];
            if (param != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(Group[]));
                using (MemoryStream ms = new MemoryStream(param.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return serializer.Deserialize(ms) as Group[];
                }
            }
            else
            {
                // An empty array here is the same result as the other GetGroups overloads give
                // when "groups" is missing.
                return new Group[0];
            }
        }     
    }
}
