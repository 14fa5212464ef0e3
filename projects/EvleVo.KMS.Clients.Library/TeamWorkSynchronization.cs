/*
 * Wraps a remote group-sharing and synchronization service for the client. Each public method
 * builds an NFClientRequest against the shared synUrl with ProtocolVersion.V1 and one
 * OperationType, adds the current sessionId plus its own parameters, and sends it with
 * GetResponse. A non-success status is turned into a typed exception by ThrowException and thrown.
 * On success the method reads named response parameters. Objects such as folders, group info and
 * change logs travel as XML produced or read by XmlSerializer instances that are cached per type
 * in a static dictionary. An instance must be constructed before calling any method, because the
 * constructors are what load synUrl.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

using Ixririo.EvleVo.Model.Synchronization;
using Ixririo.EvleVo.Model;

using EvleVo.KMS.Clients.HttpClient;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients;
using OperationType = Ixririo.EvleVo.Model.Synchronization.OperationType;
using Application = EvleVo.KMS.Clients.Configuration.Application;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 共享接口
    /// </summary>
    public class TeamWorkSynchronization
    {
        #region 静态类成员
        /// <summary>
        /// Shared by every instance, and each constructor overwrites it. If reading the configured
        /// URI throws, the exception is swallowed and the previous value stays, which is
        /// String.Empty if no read has ever succeeded.
        /// </summary>
        private static string synUrl = String.Empty;
        #endregion
       /// <summary>
       /// Sent as the "sessionId" parameter on every request. With the parameterless constructor it
       /// stays null until SessionId is set.
       /// </summary>
       private string sessionId = null;
        public TeamWorkSynchronization()
        {
            try
            {
                // Any failure reading the configured URI is ignored, so a misconfiguration only
                // shows up later when a request is sent to whatever synUrl already holds.
                synUrl = Application.ServiceUris.TeamWorkSyn;
            }
            catch { }
        }

        public TeamWorkSynchronization(string sessionId)
        {
            // A null argument is stored as String.Empty, so requests from this constructor never
            // carry a null session id. The SessionId setter below does not apply this
            // normalisation.
            if (sessionId == null)
            {
                sessionId = String.Empty;
            }
            this.sessionId = sessionId;
            try
            {
                synUrl = Application.ServiceUris.TeamWorkSyn;
            }
            catch { }
        }

        /// <summary>
        /// Can be changed between calls, and each request reads the current value when it is built.
        /// </summary>
        public String SessionId
        {
            get { return this.sessionId; }
            set { this.sessionId = value; }
        }

        /// <summary>
        /// Builds the exception but does not throw it, so callers write "throw
        /// ThrowException(response)". Each piece of detail is read from response parameters inside
        /// its own try/catch, so a missing or malformed parameter falls back to a default instead
        /// of hiding the server error.
        /// </summary>
        private Exception ThrowException(NFClientResponse response)
        {
            Exception ex = null;
            switch (response.Status)
            {
                case ServerStatus.InvalidRequest:
                    // Defaults to UnknownError. A value that fails the case-insensitive enum parse
                    // is swallowed, so for example "invalidsession" and "InvalidSession" map to
                    // the same member if it exists.
                    InvalidRequestType invalidRequestType = InvalidRequestType.UnknownError;
                    try
                    {
                        if (response.Parameters["InvalidRequestType"] != null && !String.IsNullOrEmpty(response.Parameters["InvalidRequestType"].ParameterValueString))
                        {
                            invalidRequestType = Enum<InvalidRequestType>.Parse(response.Parameters["InvalidRequestType"].ParameterValueString, true);
                        }
                    }
                    catch { }
                    ex = new InvalidRequestException(invalidRequestType);
                    break;
                case ServerStatus.AuthenticateFailure:
                    InvalidUserType invalidUserType = InvalidUserType.UnknownError;
                    // Stays Guid.Empty when the UserId parameter is absent or is not a valid Guid
                    // string.
                    Guid userId = Guid.Empty;
                    try
                    {
                        if (response.Parameters["InvalidUserType"] != null && !String.IsNullOrEmpty(response.Parameters["InvalidUserType"].ParameterValueString))
                        {
                            invalidUserType = Enum<InvalidUserType>.Parse(response.Parameters["InvalidUserType"].ParameterValueString, true);
                        }
                    }
                    catch { }
                    try
                    {
                        if (response.Parameters["UserId"] != null && !String.IsNullOrEmpty(response.Parameters["UserId"].ParameterValueString))
                        {
                            userId = new Guid(response.Parameters["UserId"].ParameterValueString);
                        }
                    }
                    catch { }

                    InvalidUserException ue = new InvalidUserException(invalidUserType);
                    ue.UserId = userId;
                    ex = ue;
                    break;
                case ServerStatus.InternalError:
                    // An absent or empty Message parameter leaves the exception message as
                    // String.Empty.
                    String Message = String.Empty;
                    try
                    {
                        if (response.Parameters["Message"] != null && !String.IsNullOrEmpty(response.Parameters["Message"].ParameterValueString))
                        {
                            Message = response.Parameters["Message"].ParameterValueString;
                        }
                    }
                    catch { }
                    ex = new ServerErrorException(ServerStatus.InternalError, Message);
                    break;
                // Any other non-success status becomes a ServerErrorException that carries only
                // the status code.
                default:
                    ex = new ServerErrorException(response.Status);
                    break;
            }
            return ex;
        }

        /// <summary>
        /// 多线程安全的Serializer获取接口
        /// </summary>
        private static Dictionary<Type, XmlSerializer> XmlSerializerCache = new Dictionary<Type, XmlSerializer>();
        /// <summary>
        /// Creates at most one XmlSerializer per type and keeps it in the static cache for later
        /// calls on any instance. The contains-and-add check runs under a lock on the dictionary,
        /// so two threads cannot add the same key twice.
        /// </summary>
        private XmlSerializer GetXmlSerializer(Type type)
        {
            lock (XmlSerializerCache)
            {
                if (!XmlSerializerCache.ContainsKey(type))
                {
                    XmlSerializerCache.Add(type, new XmlSerializer(type));
                }
            }
            return XmlSerializerCache[type];

        }

 /// <summary>
        /// 获取卡片共享文件夹
        /// </summary>
        public ShareCardFolder GetShareCardFolder(int folderId,int groupId)
        {
            ShareCardFolder folder = null;

            // Every request targets the static synUrl, so all instances talk to the last URI a
            // constructor loaded.
            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetShareCardFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("folderId", folderId));
            request.Parameters.Add(new NFParameter("groupId", groupId));

            // GetResponse performs the network exchange. The status must be checked before any
            // result parameters are read.
            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            // If the response has no "folder" parameter, the method returns null rather than
            // throwing, so callers must handle null.
            NFParameter folderParam = response.Parameters["folder"];
            if (folderParam != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareCardFolder));
                using (MemoryStream mStream = new MemoryStream(folderParam.ParameterValueBinaryData))
                {
                    mStream.Position = 0;
                    // The bytes must hold a ShareCardFolder XML document. The "as" cast yields
                    // null if the deserialized object is of another type.
                    folder = serializer.Deserialize(mStream) as ShareCardFolder;
                }
            }
            return folder;

        }

/// <summary>
        /// 获取书目共享文件夹
        /// </summary>
        public ShareBibFolder GetShareBibFolder(int folderId,int groupId)
        {
            // Follows the same flow as GetShareCardFolder, but the "folder" payload is read as a
            // ShareBibFolder.
            ShareBibFolder folder = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetShareBibFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("folderId", folderId));
            request.Parameters.Add(new NFParameter("groupId", groupId));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            // An absent "folder" parameter makes the method return null.
            NFParameter folderParam = response.Parameters["folder"];
            if (folderParam != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareBibFolder));
                using (MemoryStream mStream = new MemoryStream(folderParam.ParameterValueBinaryData))
                {
                    mStream.Position = 0;
                    folder = serializer.Deserialize(mStream) as ShareBibFolder;
                }
            }
            return folder;

        }

        /// <summary>
        /// 获取文件共享文件夹
        /// </summary>
        public List<ShareFileFolder> GetShareFileFolder(int folderId,int groupId)
        {
            // Unlike the single-folder getters, this one starts with an empty list, so an absent
            // "folder" parameter returns an empty list instead of null.
            List<ShareFileFolder> folders = new List<ShareFileFolder>();

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetShareFileFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("folderId", folderId));
            request.Parameters.Add(new NFParameter("groupId", groupId));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            NFParameter folderParam = response.Parameters["folder"];
            if (folderParam != null)
            {
                // Here the payload must be an XML array of ShareFileFolder, so a separate
                // serializer keyed on the array type is cached.
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFileFolder[]));
                using (MemoryStream mStream = new MemoryStream(folderParam.ParameterValueBinaryData))
                {
                    mStream.Position = 0;
                    folders.AddRange(serializer.Deserialize(mStream) as ShareFileFolder[]);
                }
            }
            return folders;
        }

        /// <summary>
        /// 获取组信息
        /// </summary>
        public GroupInfo GetGroupInfo(int groupId)
        {
            // Returns null when the response lacks the "groupItem" parameter.
            GroupInfo groupInfo = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetGroupInfo);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("groupId", groupId));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            // Group info is returned under "groupItem", the same name UpdateGroupInfo uses to send
            // it.
            NFParameter folderParam = response.Parameters["groupItem"];
            if (folderParam != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(GroupInfo));
                using (MemoryStream mStream = new MemoryStream(folderParam.ParameterValueBinaryData))
                {
                    mStream.Position = 0;
                    groupInfo = serializer.Deserialize(mStream) as GroupInfo;
                }
            }
            return groupInfo;

        }


        /// <summary>
        /// 更新卡片共享文件夹
        /// </summary>
        public int UpdateShareCardFolder(ShareCardFolder folder)
        {
            // Stays -1 when the response is successful but has no CodeState parameter. If
            // CodeState is present but not an integer, int.TryParse overwrites this with 0. For
            // example, "abc" gives 0, "3" gives 3, and an absent value gives -1.
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.UpdateShareCardFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // The folder is serialized into memory, and the whole buffer is attached as a binary
            // parameter named "shareFolder".
            using (MemoryStream mStream = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareCardFolder));
                serializer.Serialize(mStream, folder);
                // ToArray copies the entire stream contents whatever the Position is. The stream
                // is disposed after its bytes are copied into the parameter.
                mStream.Position = 0;

                request.Parameters.Add(new NFParameter("shareFolder", mStream.ToArray(), true));
            }

            // The returned code is the server's CodeState as an int. Apart from the -1 and 0
            // defaults described above, this class does not interpret its value.
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return result;
        }

        /// <summary>
        /// 更新书目共享文件夹
        /// </summary>
        public int UpdateShareBibFolder(ShareBibFolder folder)
        {
            // The same flow and defaults as UpdateShareCardFolder apply, with a ShareBibFolder
            // payload sent as "shareFolder".
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.UpdateShareBibFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            using (MemoryStream mStream = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareBibFolder));
                serializer.Serialize(mStream, folder);
                mStream.Position = 0;

                request.Parameters.Add(new NFParameter("shareFolder", mStream.ToArray(), true));
            }

            // On a non-success status an exception is thrown. Otherwise CodeState is returned, or
            // -1 if it is absent, or 0 if it cannot be parsed.
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return result;
        }

        /// <summary>
        /// 更新笔记共享文件夹
        /// </summary>
        public int UpdateShareFileFolder(ShareFileFolder folder)
        {
            // The same flow and defaults as UpdateShareCardFolder apply, with a ShareFileFolder
            // payload sent as "shareFolder".
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.UpdateShareFileFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            using (MemoryStream mStream = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(ShareFileFolder));
                serializer.Serialize(mStream, folder);
                mStream.Position = 0;

                request.Parameters.Add(new NFParameter("shareFolder", mStream.ToArray(), true));
            }

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return result;
        }

           /// <summary>
        /// 更新组信息
        /// </summary>
        public int UpdateGroupInfo(GroupInfo groupInfo)
        {
            // The same flow applies, but the GroupInfo is sent under "groupItem", the name
            // GetGroupInfo reads back.
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.UpdateGroupInfo);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            using (MemoryStream mStream = new MemoryStream())
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(GroupInfo));
                serializer.Serialize(mStream, groupInfo);
                mStream.Position = 0;

                request.Parameters.Add(new NFParameter("groupItem", mStream.ToArray(), true));
            }

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return result;
        }

        /// <summary>
        /// 删除笔记共享文件夹
        /// </summary>
        public bool DeleteShareFileFolder(int folderId, int groupId)
        {
            // Starts at -1, so a successful response without CodeState yields false.
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.DeleteShareFileFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // The ids are sent as strings here, while the Get methods pass the same ids as ints.
            request.Parameters.Add(new NFParameter("folderId", folderId.ToString()));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            // Only a CodeState that ends up as 0 returns true. "0" gives true, "2" gives false,
            // and an absent value stays -1 and gives false. An unparsable value is set to 0 by
            // int.TryParse and so gives true.
            if (result != 0)
                return false;
            return true;
        }

        /// <summary>
        /// 删除书目共享文件夹
        /// </summary>
        public bool DeleteShareBibFolder(int folderId, int groupId)
        {
            // The same flow and result mapping as DeleteShareFileFolder apply, using the
            // DeleteShareBibFolder operation.
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.DeleteShareBibFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("folderId", folderId.ToString()));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            if (result != 0)
                return false;
            return true;
        }

        /// <summary>
        /// 删除卡片共享文件夹
        /// </summary>
        public bool DeleteShareCardFolder(int folderId, int groupId)
        {
            // The same flow and result mapping as DeleteShareFileFolder apply, using the
            // DeleteShareCardFolder operation.
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.DeleteShareCardFolder);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("folderId", folderId.ToString()));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            if (result != 0)
                return false;
            return true;
        }

        /// <summary>
        /// 删除组信息
        /// </summary>
        public bool DeleteGroupInfo(int groupId)
        {
            // Returns true only when CodeState resolves to 0, with the same -1 and 0 defaults as
            // the other delete methods.
            int result = -1;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.DeleteGroupInfo);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            // Besides the session, the current user's UserId from UserContext is attached as the
            // raw value, not converted with ToString as GetChangeLogByVersion does.
            request.Parameters.Add(new NFParameter("userId", UserContext.Current.UserId));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    int.TryParse(resultParam.ParameterValueString, out result);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            if (result != 0)
                return false;
            return true;
        }

        /// <summary>
        /// 根据群组取得对应的ChangeLog
        /// </summary>
        /// <param name="groupId">群组ID</param>
        /// <param name="lowVersion">版本下限（默认为0）</param>
        /// <param name="highVersion">版本上限（默认为最大值）</param>
        /// <returns>GroupChangeLog数据集合</returns>
        public List<GroupChangeLogModel> GetChangeLogByGroup(int groupId, long lowVersion, long highVersion)
        {
            // Stays null when the response lacks "GroupChangeLogs", so this method can return
            // null, unlike GetChangeLogByVersion, which returns an empty list.
            List<GroupChangeLogModel> lstAddData = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetChangeLogByGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("groupId", groupId));
            // Both bounds are sent as given. The method has no defaults, so callers must pass the
            // range values themselves.
            request.Parameters.Add(new NFParameter("lowVersion", lowVersion));
            request.Parameters.Add(new NFParameter("highVersion", highVersion));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            NFParameter changeLogParam = response.Parameters["GroupChangeLogs"];
            if (changeLogParam != null)
            {
                lstAddData = new List<GroupChangeLogModel>();
                // The payload is an XML array of GroupChangeLogModel and shares one cached
                // serializer with GetChangeLogByVersion.
                XmlSerializer serializer = GetXmlSerializer(typeof(GroupChangeLogModel[]));
                using (MemoryStream mStrem = new MemoryStream(changeLogParam.ParameterValueBinaryData))
                {
                    mStrem.Position = 0;
                    lstAddData.AddRange(serializer.Deserialize(mStrem) as GroupChangeLogModel[]);
                }
            }
            return lstAddData;
        }

        /// <summary>
        /// Parses change-log XML by hand instead of through XmlSerializer. Each GroupChangeLog
        /// element becomes one GroupChangeLogModel, and numeric fields that fail to parse become 0.
        /// For example, &lt;Version&gt;x1&lt;/Version&gt; gives Version 0.
        /// </summary>
        private List<GroupChangeLogModel> GetGroupChangeLogModelFromXml(byte[] xmlArr)
        {
            List<GroupChangeLogModel> lstAddData = new List<GroupChangeLogModel>();
            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver set to null, the document is parsed without resolving external
            // references.
            xmlDoc.XmlResolver = null;
            // The bytes are decoded as UTF-8 before loading, so a payload in any other encoding
            // would be misread.
            xmlDoc.LoadXml(Encoding.UTF8.GetString(xmlArr));
            GroupChangeLogModel groupChangeLog = null;
            // GetElementsByTagName searches all descendants, so GroupChangeLog elements are found
            // at any depth in the document.
            foreach (XmlNode node in xmlDoc.GetElementsByTagName("GroupChangeLog"))
            {
                groupChangeLog = new GroupChangeLogModel();
                // GroupID, ObjectID, ObjectType, ChangeType, Version and CreateDateTime are
                // required. If one is missing, the indexer returns null and reading InnerText
                // throws a NullReferenceException.
                string requestString_GroupID = ((XmlElement)node).GetElementsByTagName("GroupID")[0].InnerText;
                string requestString_ObjectID = ((XmlElement)node).GetElementsByTagName("ObjectID")[0].InnerText;
                string requestString_ObjectType = ((XmlElement)node).GetElementsByTagName("ObjectType")[0].InnerText;
                string requestString_ChangeType = ((XmlElement)node).GetElementsByTagName("ChangeType")[0].InnerText;
                string requestString_Version = ((XmlElement)node).GetElementsByTagName("Version")[0].InnerText;
                // KeepData is the only optional child, and it becomes String.Empty when absent.
                string requestString_KeepData = ((XmlElement)node).GetElementsByTagName("KeepData").Count < 1 ? string.Empty : ((XmlElement)node).GetElementsByTagName("KeepData")[0].InnerText;
                string requestString_CreateDateTime = ((XmlElement)node).GetElementsByTagName("CreateDateTime")[0].InnerText;

                int intNum_GroupID = 0;
                int intNum_ObjectID = 0;
                int intNum_ObjectType = 0;
                int intNum_ChangeType = 0;
                long longNum_Version = 0;
                // TryParse sets the out value to 0 on failure, so bad text silently becomes 0
                // rather than raising an error.
                int.TryParse(requestString_GroupID, out intNum_GroupID);
                int.TryParse(requestString_ObjectID, out intNum_ObjectID);
                int.TryParse(requestString_ObjectType, out intNum_ObjectType);
                int.TryParse(requestString_ChangeType, out intNum_ChangeType);
                long.TryParse(requestString_Version, out longNum_Version);

                groupChangeLog.GroupID = intNum_GroupID;
                groupChangeLog.ObjectID = intNum_ObjectID;
                groupChangeLog.ObjectType = intNum_ObjectType;
                groupChangeLog.ChangeType = intNum_ChangeType;
                groupChangeLog.Version = longNum_Version;
                groupChangeLog.KeepData = requestString_KeepData;
                // An empty date leaves CreateDateTime at its default. A non-empty date is parsed
                // with DateTime.Parse under the current culture and throws if it cannot be read.
                if (!String.IsNullOrEmpty(requestString_CreateDateTime))
                {
                    groupChangeLog.CreateDateTime = DateTime.Parse(requestString_CreateDateTime);
                }

                lstAddData.Add(groupChangeLog);
            }
            return lstAddData;
        }

        /// <summary>
        /// 获取某个版本后的所有变化
        /// </summary>
        public List<GroupChangeLogModel> GetChangeLogByVersion(long version)
        {
            // Starts as an empty list, so an absent "GroupChangeLogs" parameter gives an empty
            // result rather than null.
            List<GroupChangeLogModel> rlt = new List<GroupChangeLogModel>();
            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetChangeLogByVersion);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("version", version));
            // The user is identified by the Guid UserId converted to a string.
            request.Parameters.Add(new NFParameter("userId", UserContext.Current.UserId.ToString()));

            NFClientResponse response = request.GetResponse();
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }

            NFParameter changeLogParam = response.Parameters["GroupChangeLogs"];
            if (changeLogParam != null)
            {
                XmlSerializer serializer = GetXmlSerializer(typeof(GroupChangeLogModel[]));
                using (MemoryStream mStrem = new MemoryStream(changeLogParam.ParameterValueBinaryData))
                {
                    mStrem.Position = 0;
                    rlt.AddRange(serializer.Deserialize(mStrem) as GroupChangeLogModel[]);
                }
            }
            return rlt;
        }

        /// <summary>
        /// 退出群组
        /// </summary>
        public bool ExitGroup(int groupId)
        {
            // Stays false unless the response carries an "ExitGroup" value that bool.TryParse
            // accepts.
            bool rlt = false;

            // The request uses the IsExitGroup operation, and the result is read from the
            // "ExitGroup" parameter.
            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.IsExitGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));
            // This call identifies the user by the integer UserIdInt, not the Guid UserId used by
            // DeleteGroupInfo and GetChangeLogByVersion.
            request.Parameters.Add(new NFParameter("userId", UserContext.Current.UserIdInt.ToString()));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["ExitGroup"];
                if (resultParam != null)
                {
                    // bool.TryParse accepts "true" or "false" in any letter case, so a value such
                    // as "1" leaves the result false.
                    bool.TryParse(resultParam.ParameterValueString, out rlt);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return rlt;
        }

        /// <summary>
        /// 取得群组管理员Id
        /// </summary>
        public String GetGroupManagersId(int groupId)
        {
            // Returns the raw "ManagersText" string unparsed, or String.Empty when the parameter
            // is absent.
            String rlt = String.Empty;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetGroupManagers);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("groupId", groupId.ToString()));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["ManagersText"];
                if (resultParam != null)
                {
                    rlt = resultParam.ParameterValueString;
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return rlt;
        }

        /// <summary>
        /// 获取用户的群组个数
        /// </summary>
        public int GetGroupCountBaseUserId(int userId)
        {
            // Returns 0 when the "GroupCount" parameter is absent.
            int rlt = 0;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.GetGroupCountBaseUserId);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            request.Parameters.Add(new NFParameter("userId", userId));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["GroupCount"];
                if (resultParam != null)
                {
                    // The value is read through ParameterValue with Convert.ToInt32, not through
                    // the TryParse used elsewhere. A value that cannot be converted throws instead
                    // of defaulting.
                    rlt = Convert.ToInt32(resultParam.ParameterValue);
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return rlt;
        }

        /// <summary>
        /// 管理员添加群组成员
        /// </summary>
        public bool AddGroupMember(Guid userId, int groupIdInt, string memberType)
        {
            // Returns true only when CodeState converts to exactly 0. An absent CodeState leaves
            // the result false.
            bool rlt = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(synUrl, ProtocolVersion.V1, OperationType.AddGroupMember);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // The parameter names here start with a capital letter ("UserId", "GroupIdInt",
            // "MemberType"), unlike the lower-case names used by the other operations.
            request.Parameters.Add(new NFParameter("UserId", userId.ToString()));
            request.Parameters.Add(new NFParameter("GroupIdInt", groupIdInt.ToString()));
            request.Parameters.Add(new NFParameter("MemberType", memberType));

            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter resultParam = response.Parameters["CodeState"];
                if (resultParam != null)
                {
                    // Convert.ToInt32 throws if CodeState cannot be converted, so a malformed code
                    // surfaces as an exception rather than as false.
                    int result = System.Convert.ToInt32(resultParam.ParameterValue);
                    if (result == 0)
                    {
                        rlt = true;
                    }
                }
            }
            else
            {
                throw ThrowException(response);
            }
            return rlt;
        }
    }
}
