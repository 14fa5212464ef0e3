/*
 * Implements the membership and group-role calls of ISynchronization as request/response exchanges
 * built on NFClientRequest. Every method follows one path: it creates a V1 request for its
 * OperationType and adds a "sessionId" parameter plus its own arguments, either as strings or as
 * XML-serialized bytes. It then calls GetResponse and turns any non-Success status into the
 * exception returned by ThrowException. On success it looks up a named response parameter and
 * either XML-deserializes its binary data into model objects or reads its string value. The calls
 * share no state in this file beyond the GetXmlSerializer and ThrowException helpers, so they can
 * be made in any order.
 */
namespace EvleVo.KMS.Clients
{
    using Ixririo.EvleVo.Model.Synchronization;
    using global::EvleVo.KMS.Clients.HttpClient;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Xml.Serialization;

    /// <summary>
    /// ISynchronization 接口实现。
    /// </summary>
    public partial class SynchronizeProcess : Ixririo.EvleVo.RemoteCallInterface.ISynchronization
    {
        /// <summary>
        /// Fetches one user by id, with the userId sent as its default Guid string (32 hex digits
        /// with hyphens). Returns null when the response has no "user" parameter, and also when the
        /// deserialized object is not a User, because of the as cast.
        /// </summary>
        public Ixririo.EvleVo.Model.User GetUserBaseMessage(string sessionId, Guid userId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetUserBaseMessage);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("userId", userId.ToString()));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            // The status is checked before any parameter lookup, so a failed call never reaches
            // deserialization; ThrowException only builds the exception, and the throw here raises
            // it.
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            // The null test below treats an absent "user" parameter as "no such user" rather than
            // as an error.
            NFParameter parameter = clientResponse.Parameters["user"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.User));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    // Reading starts from the first byte of the payload; malformed XML makes
                    // XmlSerializer.Deserialize throw InvalidOperationException, which propagates
                    // to the caller.
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.User;
                }
            }
            return null;
            
        }

        /// <summary>
        /// Batch form of GetUserBaseMessage: the id list travels as one XML document of a Guid
        /// array rather than as separate string parameters. A missing "users" parameter yields an
        /// empty array rather than null, but a payload of another type still yields null through
        /// the as cast.
        /// </summary>
        public Ixririo.EvleVo.Model.User[] GetUsersBaseMessage(string sessionId, Guid[] guidArray)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetUsersBaseMessage);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));

            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Guid[]));
                // The serialized bytes are added below with a third argument of true, the same
                // form used for every XML payload this file sends.
                xmlSerializer.Serialize(ms, guidArray);
                // ToArray copies the whole stream contents whatever Position is, so the request
                // carries the complete XML document.
                ms.Position = 0;
                clientRequest.Parameters.Add(new NFParameter("guidArray", ms.ToArray(), true));
            }

            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            // The response key is plural "users", unlike the "user" key read by the single-user
            // call.
            NFParameter parameter = clientResponse.Parameters["users"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.User[]));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.User[];
                }
            }
            return new Ixririo.EvleVo.Model.User[0];
        }

        /// <summary>
        /// Looks up a group's user-role relation by group id alone and reads the lower-case
        /// "groupXUserRole" key. The three-argument overload uses the same OperationType but reads
        /// "GroupXUserRole". Returns null when the key is missing.
        /// </summary>
        public Ixririo.EvleVo.Model.GroupXUserRole GetGroupXUserRole(string sessionId, Guid groupId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupXUserRole);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            NFParameter parameter = clientResponse.Parameters["groupXUserRole"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupXUserRole));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupXUserRole;
                }
            }
            return null;
        }

        /// <summary>
        /// 更新成员角色关系。
        /// </summary>
        /// <param name="sessionId">session Id.</param>
        /// <param name="groupXUserRole">GroupXUserRole.</param>
        /// <returns>操作返回码。</returns>
        public int UpdateGroupXUserRole(
            string sessionId, Ixririo.EvleVo.Model.GroupXUserRole groupXUserRole)
        {
            // The whole relation object is sent as XML under "groupXUserRole"; the reply carries
            // only a result code.
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateGroupXUserRole);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));

            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupXUserRole));
                xmlSerializer.Serialize(ms, groupXUserRole);
                ms.Position = 0;
                clientRequest.Parameters.Add(new NFParameter("groupXUserRole", ms.ToArray(), true));
            }

            NFClientResponse clientResponse = clientRequest.GetResponse();
            // The branches are arranged the other way round from the getters, but the outcome is
            // the same: any non-Success status falls through to the throw at the end.
            if (clientResponse.Status == ServerStatus.Success)
            {
                NFParameter result = clientResponse.Parameters["CodeState"];
                if (result != null)
                {
                    int resultId = 10;
                    // int.TryParse writes 0 to resultId when parsing fails, so the 10 assigned
                    // above never survives a failed parse; the fallback comes from the return
                    // after this block. For example, CodeState "3" returns 3, while CodeState "ok"
                    // or a missing CodeState returns 10.
                    if (int.TryParse(result.ParameterValueString, out resultId))
                    {
                        return resultId;
                    }
                }
                // 10 is what a successful status without a numeric CodeState produces.
                return 10;
            }
            throw ThrowException(clientResponse);
        }

        /// <summary>
        /// 删除成员角色关系。
        /// </summary>
        /// <param name="sessionId">session Id.</param>
        /// <param name="groupId">群组Id.</param>
        /// <param name="userId">成员Id.</param>
        /// <returns>操作返回码。</returns>
        public int DeleteGroupXUserRole(
            string sessionId, Guid groupId, Guid userId)
        {
            // The relation is identified by group and user ids, both sent as Guid strings; the
            // result code follows the same rules as UpdateGroupXUserRole, including the default of
            // 10.
            NFClientRequest clientRequest =
                NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteGroupXUserRole);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            clientRequest.Parameters.Add(new NFParameter("userId", userId.ToString()));

            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status == ServerStatus.Success)
            {
                NFParameter result = clientResponse.Parameters["CodeState"];
                if (result != null)
                {
                    int resultId = 10;
                    if (int.TryParse(result.ParameterValueString, out resultId))
                    {
                        return resultId;
                    }
                }
                return 10;
            }
            throw ThrowException(clientResponse);
        }

        /// <summary>
        /// Fetches one group's role relations changed since lastSyncTime. Four overloads share
        /// OperationType.GetGroupXUserRoles and the "groupXUserRoles" response key. They differ
        /// only in whether groupId and impactLines are sent, so only the presence of those
        /// parameters distinguishes the requests.
        /// </summary>
        public Ixririo.EvleVo.Model.GroupXUserRole[] GetGroupXUserRoles(
                                                            string sessionId, Guid groupId,
                                                            DateTime lastSyncTime)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupXUserRoles);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            // The "o" round-trip format writes the date and the time to seven fractional digits,
            // followed by a Z for Utc values, an offset for Local values and nothing for
            // Unspecified. Sub-second precision and the zone marker therefore reach the request
            // intact.
            clientRequest.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o")));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            NFParameter parameter = clientResponse.Parameters["groupXUserRoles"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupXUserRole[]));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupXUserRole[];
                }
            }
            // An absent "groupXUserRoles" parameter is reported as an empty array rather than
            // null.
            return new Ixririo.EvleVo.Model.GroupXUserRole[0];
        }

        /// <summary>
        /// Sends the same request as the three-argument overload plus "impactLines" as its decimal
        /// string; nothing here limits its range, so zero or negative values are sent unchanged.
        /// </summary>
        public Ixririo.EvleVo.Model.GroupXUserRole[] GetGroupXUserRoles(
            string sessionId, Guid groupId,
            DateTime lastSyncTime, int impactLines)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupXUserRoles);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            clientRequest.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o")));
            clientRequest.Parameters.Add(new NFParameter("impactLines", impactLines.ToString()));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            NFParameter parameter = clientResponse.Parameters["groupXUserRoles"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupXUserRole[]));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupXUserRole[];
                }
            }
            return new Ixririo.EvleVo.Model.GroupXUserRole[0];
        }

        /// <summary>
        /// Omits groupId, so the request names no group; otherwise it matches the group-scoped
        /// overload.
        /// </summary>
        public Ixririo.EvleVo.Model.GroupXUserRole[] GetGroupXUserRoles(string sessionId, DateTime lastSyncTime)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupXUserRoles);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o")));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            NFParameter parameter = clientResponse.Parameters["groupXUserRoles"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupXUserRole[]));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupXUserRole[];
                }
            }
            return new Ixririo.EvleVo.Model.GroupXUserRole[0];
        }

        /// <summary>
        /// Group-less variant that also sends impactLines; a missing result is handled as in the
        /// other overloads.
        /// </summary>
        public Ixririo.EvleVo.Model.GroupXUserRole[] GetGroupXUserRoles(string sessionId, DateTime lastSyncTime, int impactLines)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupXUserRoles);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o")));
            clientRequest.Parameters.Add(new NFParameter("impactLines", impactLines.ToString()));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            NFParameter parameter = clientResponse.Parameters["groupXUserRoles"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupXUserRole[]));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupXUserRole[];
                }
            }
            return new Ixririo.EvleVo.Model.GroupXUserRole[0];
        }

        /// <summary>
        /// 根据版本同步群组成员和文章的日志。
        /// </summary>
        /// <param name="sessionId">session Id.</param>
        /// <param name="version">version。</param>
        /// <param name="impactLines">影响的行数。</param>
        /// <returns>群组变更日志。</returns>
        public Ixririo.EvleVo.Model.GroupChangeLog[] GetGroupChangeLogs(string sessionId, long version,
                                                                          int impactLines)
        {
            // version and impactLines are handed to NFParameter as long and int values rather than
            // strings, unlike most calls here, so their wire form depends on the NFParameter
            // constructors for those types.
            NFClientRequest clientRequest =
                NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupChangeLog);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("version", version));
            clientRequest.Parameters.Add(new NFParameter("impactLines", impactLines));

            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            // The capitalized "GroupChangeLogs" key is the same one GetGroupChangeLogsByGroupId
            // reads.
            NFParameter parameter = clientResponse.Parameters["GroupChangeLogs"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupChangeLog[]));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupChangeLog[];
                }
            }
            return new Ixririo.EvleVo.Model.GroupChangeLog[0];
        }

        /// <summary>
        /// 获取单个成员角色关系。
        /// </summary>
        /// <param name="sessionId">session Id.</param>
        /// <param name="groupId">群组Id.</param>
        /// <param name="userId">成员Id.</param>
        /// <returns>成员角色关系</returns>
        public Ixririo.EvleVo.Model.GroupXUserRole GetGroupXUserRole(string sessionId, Guid groupId, Guid userId)
        {
            // This lookup also uses OperationType.GetGroupXUserRole but adds userId; the Guids are
            // passed as Guid values rather than strings, so their formatting is left to
            // NFParameter.
            NFClientRequest clientRequest =
                NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupXUserRole);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("groupId", groupId));
            clientRequest.Parameters.Add(new NFParameter("userId", userId));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            NFParameter parameter = clientResponse.Parameters["GroupXUserRole"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupXUserRole));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupXUserRole;
                }
            }

            // When "GroupXUserRole" is missing, this overload returns a new default-constructed
            // GroupXUserRole instead of null, so callers cannot detect absence with a null test.
            return new Ixririo.EvleVo.Model.GroupXUserRole();
        }

        /// <summary>
        /// 获取群组变更日志
        /// </summary>
        /// <param name="sessionId">session Id.</param>
        /// <param name="groupId">群组ID</param>
        /// <param name="versionLow">起始版本</param>
        /// <param name="versionHigh">结束版本</param>
        /// <returns>群组变更日志。</returns>
        public Ixririo.EvleVo.Model.GroupChangeLog[] GetGroupChangeLogsByGroupId(string sessionId, Guid groupId, long versionLow, long versionHigh)
        {
            // versionLow and versionHigh are sent as decimal strings; the code does not check that
            // versionLow is at most versionHigh.
            NFClientRequest clientRequest =
                NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetGroupChangeLogsByGroupId);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
            clientRequest.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            clientRequest.Parameters.Add(new NFParameter("versionLow", versionLow.ToString()));
            clientRequest.Parameters.Add(new NFParameter("versionHigh", versionHigh.ToString()));

            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }

            NFParameter parameter = clientResponse.Parameters["GroupChangeLogs"];
            if (null != parameter)
            {
                XmlSerializer xmlSerializer = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.GroupChangeLog[]));
                using (MemoryStream ms =
                    new MemoryStream(parameter.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    return xmlSerializer.Deserialize(ms) as Ixririo.EvleVo.Model.GroupChangeLog[];
                }
            }
            // As with the version-based call, no "GroupChangeLogs" parameter gives an empty array.
            return new Ixririo.EvleVo.Model.GroupChangeLog[0];
        }

       /// <summary>
       /// Fetches a user's profile by serial number and returns it as a loosely typed dictionary.
       /// Only parameters present in the response produce entries, so callers must check keys
       /// before reading. UserId, Username, Email, FullName, Password and userIdInt hold strings.
       /// Roles holds a string array, RoleDataModel a RoleDataModel array, TipMessage a
       /// DataValueModel array and PersonalCombo a PersonalCombo, all typed as object. The key
       /// "userIdInt" keeps its lower-case form.
       /// </summary>
       public Dictionary<string, object> GetUserInformation(string sessionId, string serialNumber)
       {
           NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetUserInformation);
           clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));
           clientRequest.Parameters.Add(new NFParameter("serialNumber", serialNumber));

           NFClientResponse clientResponse = clientRequest.GetResponse();
           if (clientResponse.Status != ServerStatus.Success)
           {
               throw ThrowException(clientResponse);
           }

           // All ten parameters are read up front; each may be absent and is tested separately
           // below.
           var userIdParameter = clientResponse.Parameters["userId"];
           var userNameParameter = clientResponse.Parameters["username"];
           var emailParameter = clientResponse.Parameters["email"];
           var fullNameParameter = clientResponse.Parameters["fullName"];
           var passwordParameter = clientResponse.Parameters["password"];
           var rolesParameter = clientResponse.Parameters["roles"];
           var userIdIntParameter = clientResponse.Parameters["userIdInt"];
           var roleDataModelParameter = clientResponse.Parameters["roleDataModel"];
           var tipMessageParameter = clientResponse.Parameters["tipMessage"];
           var personalComboParameter = clientResponse.Parameters["personalCombo"];

           // Each key is added at most once to a fresh dictionary, so Add cannot throw for a
           // duplicate key.
           Dictionary<string, object> dictionaryUserInfo = new Dictionary<string, object>();
           if (userIdParameter != null)
           {
               dictionaryUserInfo.Add("UserId", userIdParameter.ParameterValueString);
           }

           if (userNameParameter != null)
           {
               dictionaryUserInfo.Add("Username", userNameParameter.ParameterValueString);
           }

           if (emailParameter != null)
           {
               dictionaryUserInfo.Add("Email", emailParameter.ParameterValueString);
           }

           if (fullNameParameter != null)
           {
               dictionaryUserInfo.Add("FullName", fullNameParameter.ParameterValueString);
           }

           if (passwordParameter != null)
           {
               dictionaryUserInfo.Add("Password", passwordParameter.ParameterValueString);
           }

           if (userIdIntParameter != null)
           {
               dictionaryUserInfo.Add("userIdInt", userIdIntParameter.ParameterValueString);
           }

           if (rolesParameter != null)
           {
               // Here a serializer is constructed directly instead of through GetXmlSerializer;
               // the XmlSerializer(Type) constructor reuses its generated serialization code for
               // the same type.
               XmlSerializer xmlSerializer = new XmlSerializer(typeof(string[]));
               using (MemoryStream ms =
                   new MemoryStream(rolesParameter.ParameterValueBinaryData))
               {
                   ms.Position = 0;
                   // The deserialized object is stored uncast, so readers must cast it to string[]
                   // themselves; a malformed payload makes Deserialize throw and no dictionary is
                   // returned.
                   dictionaryUserInfo.Add("Roles", xmlSerializer.Deserialize(ms));
               }
           }

           if (roleDataModelParameter != null)
           {
               XmlSerializer xmlSerializer = new XmlSerializer(typeof(Ixririo.EvleVo.Model.RoleDataModel[]));
               using (MemoryStream ms =
                   new MemoryStream(roleDataModelParameter.ParameterValueBinaryData))
               {
                   ms.Position = 0;
                   // Stored as object; readers cast it to RoleDataModel[].
                   dictionaryUserInfo.Add("RoleDataModel", xmlSerializer.Deserialize(ms));
               }
           }

           if (tipMessageParameter != null)
           {
               XmlSerializer xmlSerializer = new XmlSerializer(typeof(Ixririo.EvleVo.Model.DataValueModel[]));
               using (MemoryStream ms =
                   new MemoryStream(tipMessageParameter.ParameterValueBinaryData))
               {
                   ms.Position = 0;
                   // Stored as object; readers cast it to DataValueModel[].
                   dictionaryUserInfo.Add("TipMessage", xmlSerializer.Deserialize(ms));
               }
           }

           if (personalComboParameter != null)
           {
               XmlSerializer xmlSerializer = new XmlSerializer(typeof(Ixririo.EvleVo.Model.PersonalCombo));
               using (MemoryStream ms =
                   new MemoryStream(personalComboParameter.ParameterValueBinaryData))
               {
                   ms.Position = 0;
                   // Stored as object; readers cast it to PersonalCombo.
                   dictionaryUserInfo.Add("PersonalCombo", xmlSerializer.Deserialize(ms));
               }
           }
           return dictionaryUserInfo;
       }

       //获取临时组织名称
       public string GetNotJoinOrganizationName(string sessionId)
       {
           // Returns the "organizationName" string, or string.Empty when the response lacks it, so
           // an empty result may mean either a blank name or a missing parameter.
           NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetNotJoinOrganizationName);
           clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));

           NFClientResponse clientResponse = clientRequest.GetResponse();
           if (clientResponse.Status != ServerStatus.Success)
           {
               throw ThrowException(clientResponse);
           }
           var organizationNameParameter = clientResponse.Parameters["organizationName"];
           return organizationNameParameter != null ? organizationNameParameter.ParameterValueString : string.Empty;

       }

       /// <summary>
       /// 加入临时组织
       /// </summary>
       public void JoinOrganization(string sessionId)
       {
           // Sends only the session id and reads nothing back; success is signalled solely by not
           // throwing.
           NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.JoinOrganization);
           clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));

           NFClientResponse clientResponse = clientRequest.GetResponse();
           if (clientResponse.Status != ServerStatus.Success)
           {
               throw ThrowException(clientResponse);
           }
       }

       public bool IsTempOrganizationMember(string sessionId)
       {
           NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.IsTempOrganizationMember);
           clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId));

           NFClientResponse clientResponse = clientRequest.GetResponse();
           if (clientResponse.Status != ServerStatus.Success)
           {
               throw ThrowException(clientResponse);
           }

           // The false default covers a missing parameter.
           bool isTempOrganizationMember = false;
           var isTempOrganizationMemberParameter = clientResponse.Parameters["isTempOrganizationMember"];
           if (isTempOrganizationMemberParameter != null)
           {
               // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
               // whitespace allowed; any other text leaves the result false, so "1" or "yes" give
               // false.
               bool.TryParse(isTempOrganizationMemberParameter.ParameterValueString, out isTempOrganizationMember);
           }
           return isTempOrganizationMember;
       }
    }
}
