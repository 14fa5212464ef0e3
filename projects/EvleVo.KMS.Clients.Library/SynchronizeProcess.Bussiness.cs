/*
 * Client-side calls for user details, registration codes, group sharing invitations, system
 * messages and shared bibliographies, each made as one remote request. Every method builds a
 * request with CreateReqeust for protocol V1 and one operation type, adds a sessionId parameter,
 * then adds either strings (Guids, longs, bools and enums turned into text by ToString) or
 * XML-serialized byte arrays, and calls GetResponse once. A non-success status becomes an
 * exception through ThrowException. On success, results are read back from named response
 * parameters: they are XML-deserialized into typed objects, or parsed from a CodeState string into
 * an int. No method here reads or writes fields, so each call stands alone apart from the session
 * id it is given.
 */
namespace EvleVo.KMS.Clients
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Security.Cryptography;

    using Ixririo.EvleVo.Model;
    using Ixririo.EvleVo.Model.Synchronization;
    using EvleVo.KMS.Clients.Configuration;
    using EvleVo.KMS.Clients.HttpClient;

    public partial class SynchronizeProcess: Ixririo.EvleVo.RemoteCallInterface.ISynchronization
    {
        /// <summary>
        /// Returns a loosely typed bag of user details, so callers must cast each value: the text
        /// fields come back as strings, and the three binary fields come back as deserialized
        /// arrays boxed as object.
        /// </summary>
        public Dictionary<string, object> GetUserInfo(string sessionId, string serialNumber)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetUserInfo);

            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("serialNumber", serialNumber));

            // The call blocks until the server answers, and the status must be checked before any
            // parameter is trusted.
            NFClientResponse response = request.GetResponse();

            if (response.Status != ServerStatus.Success)
            {
                // ThrowException only builds the exception from the failed response. The throw
                // here is what ends the method, so no parameter of a failed response is ever read.
                throw ThrowException(response);
            }

            // Every expected parameter is fetched up front. Each one is then null-checked, so a
            // key the server left out simply leaves that entry absent from the dictionary instead
            // of failing.
            NFParameter NFUserId = response.Parameters["userId"];
            NFParameter NFUserName = response.Parameters["username"];
            NFParameter NFEmail = response.Parameters["email"];
            NFParameter NFFullName = response.Parameters["fullName"];
            NFParameter NFPassword = response.Parameters["password"];
            NFParameter NFRoles = response.Parameters["roles"];
            NFParameter NFRoleDataModel = response.Parameters["roleDataModel"];
            NFParameter NFTipMessage = response.Parameters["tipMessage"];

            Dictionary<string, object> dict = new Dictionary<string, object>();

            // The server keys are lower camel case and the dictionary keys are Pascal case, for
            // example "userId" becomes "UserId" and "username" becomes "Username". Callers must
            // look up the Pascal case names. Each key is added at most once, so Add cannot hit a
            // duplicate.
            if (NFUserId != null)
            {
                dict.Add("UserId", NFUserId.ParameterValueString);
            }

            if (NFUserName != null)
            {
                dict.Add("Username", NFUserName.ParameterValueString);
            }

            if (NFEmail != null)
            {
                dict.Add("Email", NFEmail.ParameterValueString);
            }

            if (NFFullName != null)
            {
                dict.Add("FullName", NFFullName.ParameterValueString);
            }

            if (NFPassword != null)
            {
                dict.Add("Password", NFPassword.ParameterValueString);
            }

            // Roles arrive as binary data holding an XML string array. The resulting object is a
            // string[] that callers must cast back.
            if (NFRoles != null)
            {
                XmlSerializer serialize = new XmlSerializer(typeof(string[]));
                using (MemoryStream stream = new MemoryStream(NFRoles.ParameterValueBinaryData))
                {
                    stream.Position = 0;

                    dict.Add("Roles", serialize.Deserialize(stream));
                }
            }
            // This serializer is built directly with new XmlSerializer rather than through
            // GetXmlSerializer, as are the other two in this method. The stored value is a
            // RoleDataModel[].
            if (NFRoleDataModel != null)
            {
                XmlSerializer serialize = new XmlSerializer(typeof(RoleDataModel[]));
                using (MemoryStream stream = new MemoryStream(NFRoleDataModel.ParameterValueBinaryData))
                {
                    stream.Position = 0;

                    dict.Add("RoleDataModel", serialize.Deserialize(stream));
                }
            }
            // Tip messages are stored as a DataValueModel[], deserialized from the binary value in
            // the same way as the roles.
            if (NFTipMessage != null)
            {
                XmlSerializer serialize = new XmlSerializer(typeof(DataValueModel[]));
                using (MemoryStream stream = new MemoryStream(NFTipMessage.ParameterValueBinaryData))
                {
                    stream.Position = 0;

                    dict.Add("TipMessage", serialize.Deserialize(stream));
                }
            }

            return dict;
        }

        /// <summary>
        /// Fetches the registration code for a session and serial number as a plain string taken
        /// from the response.
        /// </summary>
        public string GetRegistrationCode(string sessionId, string serialNumber)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetRegistrationCode);

            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("serialNumber", serialNumber));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            // Unlike the other readers in this method group, the "registrationCode" parameter is
            // read without a null check, so the server is expected to always send it on success.
            return response.Parameters["registrationCode"].ParameterValueString;
        }
        #region 分享云空间,组数据操作
        //可邀请的用户列表
        public User[] GetInviteUsers(string sessionId, string keyWord, bool isEmail)
        {
            // Searches for users who can be invited, matched by keyWord. The isEmail flag tells
            // the server how to read the keyword.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetInviteUser);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("keyWord", keyWord));
            // bool.ToString yields "True" or "False", and that text is exactly what the server
            // receives.
            request.Parameters.Add(new NFParameter("isEmail", isEmail.ToString()));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            // The "Users" parameter carries an XML-serialized User[] as binary data.
            NFParameter parameter = response.Parameters["Users"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(User[]));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    // The cast with "as" yields null, not an exception, if the XML deserializes to
                    // some other type.
                    return serialize.Deserialize(stream) as User[];
                }
            }
            // A missing "Users" parameter is treated as no matches, so callers get an empty array
            // rather than null.
            return new User[] { };
        }
        //组内已共享用户
        public User[] GetUsersBaseGroup(string sessionId, Guid groupID)
        {
            // Lists the users already sharing the group with the given id. It decodes the response
            // the same way as GetInviteUsers.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetUsersBaseGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // Guid.ToString uses the 36-character hyphenated form, for example
            // "0f8fad5b-d9cb-469f-a165-70867728950e".
            request.Parameters.Add(new NFParameter("groupID", groupID.ToString()));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter parameter = response.Parameters["Users"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(User[]));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    return serialize.Deserialize(stream) as User[];
                }
            }
            return new User[] { };
        }
        //获取组邀请信息
        public InviteInfos[] GetInviteInfos(string sessionId, Guid groupID)
        {
            // Returns the invitations recorded for one group, or an empty array when the response
            // carries no "InviteInfos" parameter.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetInviteInfoBaseGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("groupID", groupID.ToString()));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter parameter = response.Parameters["InviteInfos"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(InviteInfos[]));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    return serialize.Deserialize(stream) as InviteInfos[];
                }
            }
            return new InviteInfos[] { };
        }

        //默认查询默认共享空间中待确认的组
        public InviteInfos[] GetInviteInfos(string sessionId, DateTime lastCheck)
        {
            // This overload looks up invitations by time instead of by group, passing the last
            // check time so the server can limit the results.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetInviteInfosBaseDate);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // The round-trip "o" format, as the other dates of the protocol are sent, does not
            // depend on the client machine's regional settings.
            request.Parameters.Add(new NFParameter("lastCheck", lastCheck.ToString("o")));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            // The response key matches the group-based overload, so both overloads decode
            // identically.
            NFParameter parameter = response.Parameters["InviteInfos"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(InviteInfos[]));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    return serialize.Deserialize(stream) as InviteInfos[];
                }
            }
            return new InviteInfos[] { };
        }

        //提交组邀请
        public InviteInfos[] Invite(string sessionId, InviteInfos[] inviteInfos)
        {
            // Submits a batch of invitations and returns the server's list of invitations under
            // the same "InviteInfos" key used by the lookups.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.Invite);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            using (MemoryStream stream = new MemoryStream())
            {
                // The whole array is XML-serialized into memory and sent as the binary
                // "inviteInfo" parameter. Note the singular request key against the plural
                // response key.
                XmlSerializer serialize = GetXmlSerializer(typeof(InviteInfos[]));
                serialize.Serialize(stream, inviteInfos);
                stream.Position = 0;
                request.Parameters.Add(new NFParameter("inviteInfo", stream.ToArray(), true));
            }
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            // A missing result parameter after a successful submit gives an empty array, not null.
            NFParameter parameter = response.Parameters["InviteInfos"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(InviteInfos[]));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    return serialize.Deserialize(stream) as InviteInfos[];
                }
            }
            return new InviteInfos[] { };
        }

        //响应组共享(接受/拒绝)
        public int InviteOperate(string sessionId, Guid inviteID, AcceptState operate)
        {
            // Answers an invitation with an accept or reject state and returns the server's
            // integer code.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.InviteOperate);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("inviteID", inviteID.ToString()));
            // Enum.ToString sends the member name, not its number, so renaming an AcceptState
            // member changes what the server receives.
            request.Parameters.Add(new NFParameter("operate", operate.ToString()));
            NFClientResponse response = request.GetResponse();
            // The success test is inverted compared with the list methods: the result is read
            // first, and the throw comes after the branch.
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameter = response.Parameters["CodeState"];
                if (parameter != null)
                {
                    // For example, CodeState "3" returns 3. For text like "ok", TryParse fails and
                    // sets code to 0, but control falls through to return 10, so the initial 10
                    // never decides the result.
                    int code = 10;
                    if (int.TryParse(parameter.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                // 10 is the result when CodeState is missing or not an integer. Callers cannot
                // tell this apart from a server that really sent "10".
                return 10;
            }
            throw ThrowException(response);
        }
        //删除邀请
        public int DeleteInviteInfo(string sessionId, Guid inviteID)
        {
            // Deletes an invitation by id and returns CodeState the same way as InviteOperate,
            // including the fallback to 10.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteInviteInfo);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("inviteID", inviteID.ToString()));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameter = response.Parameters["CodeState"];
                if (parameter != null)
                {
                    int code = 10;
                    if (int.TryParse(parameter.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            throw ThrowException(response);
        }
        #endregion

        #region 系统消息操作
        //删除系统消息
        public int SystemMessageOperate(string sessionId, Guid inviteID)
        {
            // Although this sits with the system message calls, it sends the id under the key
            // "inviteID" with the SystemMessageOperate operation, and it returns the CodeState
            // integer or 10.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.SystemMessageOperate);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("inviteID", inviteID.ToString()));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameter = response.Parameters["CodeState"];
                if (parameter != null)
                {
                    int code = 10;
                    if (int.TryParse(parameter.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            throw ThrowException(response);
        }
        public int DeleteSystemMessage(string sessionId, long version)
        {
            // Deletes the system message identified by its version number and returns the parsed
            // CodeState, or 10.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteSystemMessage);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // The key is "Version" with a capital V, unlike the camel case keys used elsewhere, so
            // it must stay spelled this way.
            request.Parameters.Add(new NFParameter("Version", version.ToString()));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameter = response.Parameters["CodeState"];
                if (parameter != null)
                {
                    int code = 10;
                    if (int.TryParse(parameter.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            throw ThrowException(response);
        }

        public int UpdateSystemMessageState(string sessionId, long version)
        {
            // Changes the state of the system message with this version. Request and response
            // handling match DeleteSystemMessage except for the operation type.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateSystemMessageState);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("Version", version.ToString()));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameter = response.Parameters["CodeState"];
                if (parameter != null)
                {
                    int code = 10;
                    if (int.TryParse(parameter.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            throw ThrowException(response);
        }
        //获取系统消息
        public SystemMessage[] GetSystemMessage(string sessionId)
        {
            // Fetches every system message for the session. Only the session id is sent.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetSystemMessage);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            // Messages come back as an XML SystemMessage[] under "SystemMessageList". When that
            // key is absent, an empty array is returned.
            NFParameter parameter = response.Parameters["SystemMessageList"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(SystemMessage[]));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    return serialize.Deserialize(stream) as SystemMessage[];
                }
            }
            return new SystemMessage[] { };
        }
        //根据ID获取邀请信息
        public InviteInfos GetInviteInfosBaseID(string sessionId, Guid inviteID)
        {
            // Fetches a single invitation by its id.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetInviteInfosBaseID);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // The request key "InviteInfoID" differs in casing from the "inviteID" used by the
            // delete and operate calls.
            request.Parameters.Add(new NFParameter("InviteInfoID", inviteID.ToString()));
            NFClientResponse response = null;
            response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            // The response key is the singular "InviteInfo" and holds one serialized InviteInfos
            // object, not an array.
            NFParameter parameter = response.Parameters["InviteInfo"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(InviteInfos));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    return serialize.Deserialize(stream) as InviteInfos;
                }
            }
            // When nothing is returned, callers get a freshly constructed InviteInfos rather than
            // null, so a null check cannot detect a missing invitation.
            return new InviteInfos();
        }
        #endregion

        #region 分享书目

        //获取分享书目
        public Bibliography GetShareBibliography(string sessionId, Guid bibliographyId, Guid groupId)
        {
            // Fetches one shared bibliography, identified by both its own id and the group id.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetShareBibliography);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString()));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            NFParameter parameter = response.Parameters["bibliography"];
            if (parameter != null)
            {
                XmlSerializer serialize = GetXmlSerializer(typeof(Bibliography));
                using (MemoryStream stream = new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    stream.Position = 0;
                    return serialize.Deserialize(stream) as Bibliography;
                }
            }

            // Unlike the array-returning methods, a missing "bibliography" parameter yields null,
            // so callers must check for it.
            return null;
        }

        //更新保存分享书目
        public int UpdateShareBibliography(string sessionId, Bibliography bibliography, Guid groupId, ShareFolder[] shareFolders)
        {
            // Saves a shared bibliography together with the folders it is shared into. Both
            // objects travel as separate XML byte arrays in one request.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateShareBibliography);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));

            using (MemoryStream stream = new MemoryStream())
            {
                // The bibliography is serialized and its bytes are copied out with ToArray, which
                // returns the whole buffer before the stream is disposed.
                XmlSerializer serialize = GetXmlSerializer(typeof(Bibliography));
                serialize.Serialize(stream, bibliography);
                stream.Position = 0;
                request.Parameters.Add(new NFParameter("bibliography", stream.ToArray(), true));
            }

            //序列化分享的文件夹数组
            using (MemoryStream stream = new MemoryStream())
            {
                // The folder array gets its own stream and serializer, so the two payloads are
                // sent as independent parameters.
                XmlSerializer serialize = GetXmlSerializer(typeof(ShareFolder[]));
                serialize.Serialize(stream, shareFolders);
                stream.Position = 0;
                request.Parameters.Add(new NFParameter("shareFolders", stream.ToArray(), true));
            }

            // The result is the parsed CodeState, or 10 when it is missing or not numeric, as in
            // the other update calls.
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameter = response.Parameters["CodeState"];
                if (parameter != null)
                {
                    int code = 10;
                    if (int.TryParse(parameter.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            throw ThrowException(response);

        }

        //删除分享书目
        public int DeleteShareBibliography(string sessionId, Guid bibliographyId, Guid groupId)
        {
            // Removes a bibliography from a group's shared space, sending both ids as hyphenated
            // Guid strings.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteShareBibliography);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString()));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameter = response.Parameters["CodeState"];
                if (parameter != null)
                {
                    int code = 10;
                    if (int.TryParse(parameter.ParameterValueString, out code))
                    {
                        return code;
                    }
                }
                return 10;
            }
            // Any non-success status throws, so a returned int always comes from a successful
            // response.
            throw ThrowException(response);
        }

        #endregion
    }
}
