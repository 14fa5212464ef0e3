/*
 * Client-side calls for resolver lists, note content storage, unread message counts, alerts, alert
 * groups, RSS sources, RSS source items and RSS source types. Each server call creates a V1
 * NFClientRequest for one OperationType, adds named parameters such as sessionId and ids, calls
 * GetResponse and reads named parameters back from the reply. Entities travel as XmlSerializer
 * output from GetXmlSerializer, and only the resolver exchange also gzips them. Single-entity
 * getters throw the exception built by ThrowException on a non-success status. Delete and
 * insert-or-update calls return true only when CodeState is "0".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Synchronization;
using Ixririo.EvleVo.Tool; 
using Ixririo.EvleVo.RemoteCallInterface; 
using EvleVo.Proofread.Server.Common.Model;
using EvleVo.KMS.Clients.Configuration; 
using EvleVo.KMS.Clients.HttpClient;
using File = System.IO.File;
using ProtocolVersion = Ixririo.EvleVo.Model.Synchronization.ProtocolVersion;
using OperationType = Ixririo.EvleVo.Model.Synchronization.OperationType;

namespace EvleVo.KMS.Clients
{
    /// <summary> 所有同步相关业务 </summary>
    public partial class SynchronizeProcess : ISynchronization 
    {
        /// <summary>
        /// 获取解析器
        /// </summary>
        /// <returns></returns>
        public Dictionary<Resolvers, List<ResolverConfigures>> GetResolves(List<Resolvers> resolvers)
        {
            // Every failure inside the try is caught and returned as null, whether it comes from
            // the request, int.Parse, gzip or XML reading. So null means either an error or a
            // State other than 1, while an empty dictionary means State 1 with no resolvers.
            try
            {
                var request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetResolvers);
                
                // 增量更新
                if (resolvers != null && resolvers.Count > 0)
                {
                    // 构造基本信息
                    List<Guid> resolverIds = new List<Guid>();

                    // Each resolver the caller already holds is sent as a parameter named by its
                    // ResolverID, with its UpdateTime as the text value. The ids are also gathered
                    // for the packed list below. A null or empty list skips this whole block, so
                    // only NewVersion is sent.
                    foreach (var item in resolvers)
                    {
                        resolverIds.Add(item.ResolverID);
                        request.Parameters.Add(new NFParameter(item.ResolverID.ToString(), item.UpdateTime.ToString(), false));
                    }
                    
                    // resolverIds压包
                    var serializer = this.GetXmlSerializer(typeof(Guid[]));
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ms.Position = 0;
                        serializer.Serialize(ms, resolverIds.ToArray());
                        // The Guid array is XML-serialized into memory, gzip-compressed and added
                        // as the binary parameter resolverIds. The reply payloads are read back
                        // the same way in reverse, gunzip first and then XML.
                        request.Parameters.Add(new NFParameter("resolverIds", DataCompress.GzipCompress(ms.ToArray()), true));
                    }
                }

                // 告知服务端客户端版本
                request.Parameters.Add(new NFParameter("NewVersion", "3.2", false));
                
                var response = request.GetResponse();
                // A missing State parameter skips the whole block and reaches the final return
                // null.
                var state = response.Parameters["State"];

                if (state != null)
                {
                    // int.Parse throws on non-numeric text, which the catch turns into null. Only
                    // the value 1 leads to data, and any other value returns null.
                    var st = int.Parse(state.ParameterValueString);

                    if (st == 1)
                    {
                        // Either payload may be absent. Absent resolvers give an empty dictionary,
                        // and absent configs give each resolver an empty config list.
                        var b = response.Parameters["resolvers"];
                        var c = response.Parameters["resolverConfigs"];
                        List<Resolver> rList = new List<Resolver>();
                        List<ResolverConfigure> rcList = new List<ResolverConfigure>();

                        if (b != null)
                        {
                            Resolver[] r = null;
                            var serializer = this.GetXmlSerializer(typeof(Resolver[]));

                            // The payload is gzip-decompressed first and then XML-deserialized as
                            // a Resolver array. A null result adds nothing to rList.
                            using (MemoryStream ms = new MemoryStream(DataCompress.GzipDecompress(b.ParameterValueBinaryData)))
                            {
                                ms.Position = 0;
                                r = serializer.Deserialize(ms) as Resolver[];
                            }

                            if (r != null)
                            {
                                rList.AddRange(r);
                            }
                        }

                        if (c != null)
                        {
                            ResolverConfigure[] rc = null;
                            var serializer2 = this.GetXmlSerializer(typeof(ResolverConfigure[]));
                            
                            // Same gunzip-then-deserialize path as the resolvers. A null array
                            // leaves rcList empty.
                            using (MemoryStream ms = new MemoryStream(DataCompress.GzipDecompress(c.ParameterValueBinaryData)))
                            {
                                ms.Position = 0;
                                rc = serializer2.Deserialize(ms) as ResolverConfigure[];
                            }

                            if (rc != null)
                            {
                                rcList.AddRange(rc);
                            }
                        }

                        // 整理数据并返回
                        var results = new Dictionary<Resolvers, List<ResolverConfigures>>();

                        // Result keys are newly built Resolvers objects, so duplicates by
                        // ResolverID are found by scanning the keys already added rather than by
                        // dictionary lookup. The first resolver with a given id wins and later
                        // ones are skipped. For example, ids A, B, A give two entries, with A
                        // taken from the first item.
                        foreach (var item in rList)
                        {
                            bool res = true;

                            foreach (var rstemp in results)
                            {
                                if (rstemp.Key.ResolverID == item.ResolverID)
                                {
                                    res = false;
                                    break;
                                }
                            }

                            if (res)
                            {
                                // The model Resolver is copied field by field into the client
                                // Resolvers type. MoreSearch is cast from its numeric value to
                                // MoreSearchEnum, so a number with no matching enum member becomes
                                // an unnamed enum value rather than an error.
                                Resolvers resolver = new Resolvers
                                    {
                                        AssemblyData = item.AssemblyData,
                                        AssemblyName = item.AssemblyName,
                                        ClassType = item.ClassType,
                                        DatabaseAddress = item.DatabaseAddress,
                                        DatabaseName = item.DatabaseName,
                                        DatabaseRemark = item.DatabaseRemark,
                                        HoldIntData = item.HoldIntData,
                                        HoldStringData = item.HoldStringData,
                                        Icon = item.Icon,
                                        IsAutoBibLogin = item.IsAutoBibLogin,
                                        IsAvailable = item.IsAvailable,
                                        IsLogin = item.IsLogin,
                                        IsSupportBibRenew = item.IsSupportBibRenew,
                                        IsSupportFullFileDownload = item.IsSupportFullFileDownload,
                                        IsSupportIEPlugins = item.IsSupportIEPlugins,
                                        IsSupportIPApprove = item.IsSupportIPApprove,
                                        IsSupportUserApprove = item.IsSupportUserApprove,
                                        ResolverID = item.ResolverID,
                                        ResolverName = item.ResolverName,
                                        UpdateTime = item.UpdateTime,
                                        MoreSearch = (MoreSearchEnum)item.MoreSearch,
                                        SimpleSearch = item.SimpleSearch
                                    };

                                List<ResolverConfigures> rcs = new List<ResolverConfigures>();

                                // Configs are matched to this resolver by ResolverID across the
                                // whole config list. A config whose ResolverID has no resolver in
                                // the reply ends up in no entry.
                                foreach (var rcItem in rcList)
                                {
                                    if (rcItem.ResolverID == item.ResolverID)
                                    {
                                        rcs.Add(new ResolverConfigures()
                                        {
                                            Key = rcItem.Key,
                                            ResolverID = rcItem.ResolverID,
                                            Value = rcItem.Value
                                        });
                                    }
                                }

                                results.Add(resolver, rcs);
                            }
                        }

                        return results;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            // Reached when the reply has no State parameter.
            return null;
        }

        /// <summary>
        /// 笔记内容大文件处理
        /// </summary>
        /// <param name="tempNote">客户端笔记信息 用以保存</param>
        public void NoteContentProcess(Note tempNote)
        {
            // A null note is ignored, and a note of 4096 characters or fewer is left unchanged.
            if (tempNote == null)
            {
                return;
            }

            // Only content longer than 4096 characters is split: a head of the first 4096
            // characters, and a Base64 tail that is decoded and written after the head into a
            // per-note .nf file.
            if (tempNote.Content.Length > 4096)
            {
                int lastIndex = 0;
                bool bComplete = true;

                // 首先截取数据库内容
                string contentTemp = tempNote.Content.Substring(0, 4096);

                // 找到"\n"的位置，确保\n结尾
                byte[] bTemp = Encoding.UTF8.GetBytes(contentTemp);

                // Bytes 4000 to 4095 of the UTF-8 head are scanned for the first byte that is
                // neither CR (0x0d) nor LF (0x0a). If that byte lies at 4081 or later, lastIndex
                // becomes the count of bytes from it to 4096. If it lies at 4080 or earlier,
                // bComplete turns false and the note is left untouched. If all 96 bytes are CR or
                // LF, lastIndex stays 0 and processing continues. For example, a letter at 4090
                // gives lastIndex 6, and a letter at 4050 gives bComplete false.
                for (int i = 4000; i < 4096; ++i)
                {
                    if (bTemp[i] != 0x0d && bTemp[i] != 0x0a)
                    {
                        if (i > 4080)
                        {
                            lastIndex = 4096 - i;
                            bComplete = true;
                            break;
                        }
                        else
                        {
                            bComplete = false;
                            break;
                        }
                    }
                }

                if (bComplete)
                {
                    // 填充
                    int j = 0;
                    // With lastIndex 6, bytes 4090 to 4095 are overwritten with LF (10), so the
                    // written head ends in newlines. With lastIndex 0, no byte is changed.
                    if (lastIndex != 0)
                    {
                        for (j = 4096 - lastIndex; j < 4096; ++j)
                        {
                            bTemp[j] = 10;
                        }
                    }

                    // The tail starts at character 4096 - lastIndex, so the last lastIndex
                    // characters of the head are also read as the start of the Base64 text. With
                    // lastIndex 6, decoding begins at character 4090. Convert.FromBase64String
                    // throws FormatException on invalid Base64, and nothing here catches it.
                    contentTemp = tempNote.Content.Substring(4096 - lastIndex);
                    byte[] bFileContent = Convert.FromBase64String(contentTemp);

                    // 写入文件
                    string filePath = Path.Combine(ConfigurationTools.GetUserNoteData(UserContext.Current.UserId), tempNote.NoteId + ".nf");

                    // The file sits in the current user's note data folder, named by NoteId with
                    // the .nf extension. An existing file is deleted first because
                    // FileMode.OpenOrCreate does not truncate, so a shorter new file would
                    // otherwise keep old trailing bytes.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }

                    using (FileStream objFs = new FileStream(filePath, FileMode.OpenOrCreate))
                    {
                        objFs.Position = 0;
                        // The whole padded head buffer is written, including any bytes past 4096
                        // when the head holds multi-byte characters, followed by the decoded tail.
                        objFs.Write(bTemp, 0, bTemp.Length);
                        objFs.Write(bFileContent, 0, bFileContent.Length);
                        objFs.Flush();
                    }

                    // Content is emptied only after the file has been written, so an exception
                    // above leaves the note's content as it was.
                    tempNote.Content = string.Empty;
                }
            }
        }

        /// <summary>
        /// 获取给定用户的 未读消息数量
        /// </summary>
        /// <param name="sessionId">sessionId</param>
        /// <param name="userId">需要获取未读消息数量的用户</param>
        /// <returns>服务端返回的未读消息数量</returns>
        public int GetUnreadMessageCount(string sessionId, Guid userId)
        {
            // The count stays 0 when the status is not Success. int.TryParse also sets it to 0
            // when the MessageCount text is not a number, so 0 stands both for no unread messages
            // and for a failed call.
            int result = 0;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetUnreadMessageCount);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("userId", userId.ToString(), false));
            NFClientResponse response = request.GetResponse();

            if (response.Status == ServerStatus.Success)
            {
                int.TryParse(response.Parameters["MessageCount"].ParameterValueString, out result);    
            }

            return result;
        }

        public Alert GetAlertById(string sessionId,Guid alertId)
        {

            // Null is returned when the reply has no Alert parameter. A non-success status raises
            // the exception from ThrowException instead of returning.
            Alert ResultAlert = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetAlertById);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("alertId", alertId.ToString(), false));
            NFClientResponse response = request.GetResponse();

            if (response.Status != ServerStatus.Success)
            {
                throw this.ThrowException(response);
            }

            var alert = response.Parameters["Alert"];

            if (alert != null)
            {
                // Unlike the resolver payloads, the Alert arrives as plain XML with no gzip step.
                XmlSerializer serializer = this.GetXmlSerializer(typeof(Alert));
                using (MemoryStream ms = new MemoryStream(alert.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    ResultAlert = serializer.Deserialize(ms) as Alert;
                }
            }

            return ResultAlert;
        }

        public AlertGroup GetAlertGroupById(string sessionId, Guid alertGroupId)
        {

            AlertGroup ResultAlertGroup = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetAlertGroupById);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("alertGroupId", alertGroupId.ToString(), false));
            NFClientResponse response = request.GetResponse();

            if (response.Status != ServerStatus.Success)
            {
                throw this.ThrowException(response);
            }

            // Same flow as GetAlertById: throw on a non-success status, return null when
            // AlertGroup is absent, and otherwise deserialize the plain XML.
            var alert = response.Parameters["AlertGroup"];

            if (alert != null)
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(AlertGroup));
                using (MemoryStream ms = new MemoryStream(alert.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    ResultAlertGroup = serializer.Deserialize(ms) as AlertGroup;
                }
            }

            return ResultAlertGroup;
        }

        public bool DeleteAlert(string sessionId, Guid alertId)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteAlert);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("alertId", alertId, false));
            NFClientResponse response = request.GetResponse();

            // True needs both a Success status and a CodeState exactly equal to the string "0".
            // Any other code, including other numbers, gives false.
            if (response.Status == ServerStatus.Success && response.Parameters["CodeState"].ParameterValueString == "0")
            {
                bResult = true;
            }

            return bResult;
        }

        public bool DeleteAlertGroup(string sessionId, Guid alertGroupId)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteAlertGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("alertGroupId", alertGroupId, false));
            NFClientResponse response = request.GetResponse();

            // As in DeleteAlert, true needs Success together with CodeState "0".
            if (response.Status == ServerStatus.Success && response.Parameters["CodeState"].ParameterValueString == "0")
            {
                bResult = true;
            }

            return bResult;
        }

        public bool InsertOrUpdateAlert(string sessionId,Alert alertItem)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.InsertOrUpdateAlert);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));

            // 实体压包及校验
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(Alert));
                // The entity is XML-serialized with no compression and sent as the binary
                // parameter Alert.
                serializer.Serialize(ms, alertItem);
                ms.Position = 0;
                request.Parameters.Add(new NFParameter("Alert", ms.ToArray(), true));
            }

            NFClientResponse response = request.GetResponse();

            // Here a missing CodeState gives false, because state is checked for null before its
            // text is compared with "0".
            if (response.Status == ServerStatus.Success)
            {
                var state = response.Parameters["CodeState"];
                if (state != null && state.ParameterValueString == "0")
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        public bool InsertOrUpdateAlertGroup(string sessionId, AlertGroup alertGroupItem)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.InsertOrUpdateAlertGroup);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));

            // 实体压包及校验
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(AlertGroup));
                // The group is sent as uncompressed XML under the binary parameter AlertGroup.
                serializer.Serialize(ms, alertGroupItem);
                ms.Position = 0;
                request.Parameters.Add(new NFParameter("AlertGroup", ms.ToArray(), true));
            }

            NFClientResponse response = request.GetResponse();

            if (response.Status == ServerStatus.Success)
            {
                // False unless the status is Success and CodeState is present and equal to "0".
                var state = response.Parameters["CodeState"];
                if (state != null && state.ParameterValueString == "0")
                {
                    bResult = true;
                }
            }

            return bResult;
        }



        public RSSSource GetRSSSourse(string sessionId, Guid arertId)
        {

            RSSSource ResultAlert = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetRssSourceById);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            // The id goes under rsssourceId. The result is null when RSSSource is absent, and an
            // exception is thrown on a non-success status.
            request.Parameters.Add(new NFParameter("rsssourceId", arertId.ToString(), false));
            NFClientResponse response = request.GetResponse();

            if (response.Status != ServerStatus.Success)
            {
                throw this.ThrowException(response);
            }

            var alert = response.Parameters["RSSSource"];

            if (alert != null)
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(RSSSource));
                using (MemoryStream ms = new MemoryStream(alert.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    ResultAlert = serializer.Deserialize(ms) as RSSSource;
                }
            }

            return ResultAlert;
        }

        public bool DeleteRSSSource(string sessionId, Guid alertId)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteRssSource);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            request.Parameters.Add(new NFParameter("rsssourceId", alertId, false));
            NFClientResponse response = request.GetResponse();

            // CodeState is null-checked before the comparison, so a reply without it gives false.
            if (response.Status == ServerStatus.Success)
            {
                var state = response.Parameters["CodeState"];
                if (state != null && state.ParameterValueString == "0")
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        public bool InsertOrUpdateRSSSource(string sessionId, RSSSource alertItem)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.InsertOrUpdateRssSource);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));

            // 实体压包及校验
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(RSSSource));
                // The source is sent as uncompressed XML under the binary parameter RSSSource.
                serializer.Serialize(ms, alertItem);
                ms.Position = 0;
                request.Parameters.Add(new NFParameter("RSSSource", ms.ToArray(), true));
            }

            NFClientResponse response = request.GetResponse();

            if (response.Status == ServerStatus.Success)
            {
                var state = response.Parameters["CodeState"];
                if (state != null && state.ParameterValueString == "0")
                {
                    bResult = true;
                }
            }

            return bResult;
        }




        public RSSSourceItem GetRSSSourceItem(string sessionId, Guid arertId)
        {

            RSSSourceItem ResultAlert = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetAlertById);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            // The id is sent under seqId, and the item is read as plain XML from the RSSSourceItem
            // parameter. A missing parameter gives null.
            request.Parameters.Add(new NFParameter("seqId", arertId.ToString(), false));
            NFClientResponse response = request.GetResponse();

            if (response.Status != ServerStatus.Success)
            {
                throw this.ThrowException(response);
            }

            var alert = response.Parameters["RSSSourceItem"];

            if (alert != null)
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(RSSSourceItem));
                using (MemoryStream ms = new MemoryStream(alert.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    ResultAlert = serializer.Deserialize(ms) as RSSSourceItem;
                }
            }

            return ResultAlert;
        }

        public bool DeleteRSSSourceItem(string sessionId, Guid alertId)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteAlert);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            // seqId carries the item id, and the result is true only on Success with CodeState
            // "0".
            request.Parameters.Add(new NFParameter("seqId", alertId, false));
            NFClientResponse response = request.GetResponse();

            if (response.Status == ServerStatus.Success && response.Parameters["CodeState"].ParameterValueString == "0")
            {
                bResult = true;
            }

            return bResult;
        }

        public bool InsertOrUpdateRSSSourceItem(string sessionId, RSSSourceItem alertItem)
        {
            bool bResult = false;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.InsertOrUpdateAlert);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));

            // 实体压包及校验
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(RSSSourceItem));
                serializer.Serialize(ms, alertItem);
                ms.Position = 0;
                // The item is sent as uncompressed XML under the binary parameter RSSSourceItem.
                request.Parameters.Add(new NFParameter("RSSSourceItem", ms.ToArray(), true));
            }

            NFClientResponse response = request.GetResponse();

            if (response.Status == ServerStatus.Success && response.Parameters["CodeState"].ParameterValueString == "0")
            {
                bResult = true;
            }


            return bResult;
        }



        public RSSSourceType GetRSSSourceType(string sessionId, Guid arertId)
        {

            RSSSourceType ResultAlert = null;

            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetRssSourceTypeById);
            request.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            // The id goes under rsssourceTypeId. The type is read as plain XML from RSSSourceType,
            // giving null when that parameter is absent and throwing on a non-success status.
            request.Parameters.Add(new NFParameter("rsssourceTypeId", arertId.ToString(), false));
            NFClientResponse response = request.GetResponse();

            if (response.Status != ServerStatus.Success)
            {
                throw this.ThrowException(response);
            }

            var alert = response.Parameters["RSSSourceType"];

            if (alert != null)
            {
                XmlSerializer serializer = this.GetXmlSerializer(typeof(RSSSourceType));
                using (MemoryStream ms = new MemoryStream(alert.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    ResultAlert = serializer.Deserialize(ms) as RSSSourceType;
                }
            }

            return ResultAlert;
        }
    }
}
