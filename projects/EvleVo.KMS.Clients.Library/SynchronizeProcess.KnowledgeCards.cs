/*
 * Client calls that send style lists, user data change logs, knowledge cards, card folders and
 * user file copies to a remote server through NFClientRequest. Each public method builds a request
 * for its operation type, adds a sessionId parameter and its own values, sends the request and
 * checks the response status. Most methods then throw the exception built by ThrowException, but
 * the style-list-by-date call returns an empty array and CopyUserFile returns false. Arrays travel
 * as XML-serialized bytes. Cards and folders travel as one string whose fields are joined by a
 * single separator character, so each build method and its parse method must keep the same field
 * order. Card files live in a KnowledgeCard subfolder of the user's data folder, named by card id
 * and file type, and IsInsideFolder checks that path before any card file is read or written.
 */
using System.IO;
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Synchronization;
using Ixririo.EvleVo.RemoteCallInterface;
using EvleVo.KMS.Clients.HttpClient;
using EvleVo.KMS.Clients.Model;
using Style = Ixririo.EvleVo.Model.Style;
using File = System.IO.File;
using OperationType = Ixririo.EvleVo.Model.Synchronization.OperationType;

namespace EvleVo.KMS.Clients
{
    public partial class SynchronizeProcess : ISynchronization
    {
        #region ISynchronization 成员

        /// <summary>
        /// Failure here is soft: a non-success status and a missing styleList parameter both give
        /// an empty array, never an exception. The date is sent in the round-trip "o" format, which
        /// keeps fractional seconds and the kind or offset of the value.
        /// </summary>
        public Style[] GetStyleListByLastUpdateDate(string sessionId, DateTime lastUpdateDate)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetStyleListByLastUpdateDate);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            req.Parameters.Add(new NFParameter("lastUpdateDate", lastUpdateDate.ToString("o"), false));

            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                return new Style[0];
            }

            var styleListNFP = rsp.Parameters["styleList"];
            if (styleListNFP != null)
            {
                // The styleList parameter holds XML bytes that the Style[] serializer turns back
                // into the array.
                var serializer = GetXmlSerializer(typeof(Style[]));
                using (var ms = new MemoryStream(styleListNFP.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    Style[] ret = serializer.Deserialize(ms) as Style[];
                    return ret;
                }
            }
            else
            {
                return new Style[0];
            }
        }

        /// <summary>
        /// Both public overloads go through InnerGetStyleByNFStyleId. This one passes null, so the
        /// request is sent with the plain GetResponse.
        /// </summary>
        public Style[] GetStyleByNFStyleId(string sessionId, Guid[] nFStyleIds)
        {
            return InnerGetStyleByNFStyleId(sessionId, nFStyleIds, null);
        }

        /// <summary>
        /// The notification handle is passed through unchanged and used only by the
        /// GetResponse(notification) call.
        /// </summary>
        public Style[] GetStyleByNFStyleId(string sessionId, Guid[] nFStyleIds, ResponseReadNotificationHandle notification)
        {
            return InnerGetStyleByNFStyleId(sessionId, nFStyleIds, notification);
        }

        /// <summary>
        /// The id array is XML-serialized into bytes and sent as the nFStyleIds parameter, and the
        /// reply is read back the same way. A non-success status throws here, unlike in
        /// GetStyleListByLastUpdateDate. A reply with no styleList parameter still gives an empty
        /// array.
        /// </summary>
        private Style[] InnerGetStyleByNFStyleId(string sessionId, Guid[] nFStyleIds, ResponseReadNotificationHandle notification)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetStyleByNFStyleId);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            using (var ms = new MemoryStream())
            {
                var serializer = GetXmlSerializer(typeof(Guid[]));
                serializer.Serialize(ms, nFStyleIds);
                ms.Position = 0;
                // ToArray copies the whole buffer no matter where Position points.
                req.Parameters.Add(new NFParameter("nFStyleIds", ms.ToArray(), true));
            }

            NFClientResponse rsp = null;
            // The notification form of GetResponse is used only when a handle was given. Otherwise
            // the request is sent the same way as the other calls.
            if (notification != null)
            {
                rsp = req.GetResponse(notification);
            }
            else
            {
                rsp = req.GetResponse();
            }

            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }

            var styleListNFP = rsp.Parameters["styleList"];
            if (styleListNFP != null)
            {
                var serializer = GetXmlSerializer(typeof(Style[]));
                using (var ms = new MemoryStream(styleListNFP.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    Style[] ret = serializer.Deserialize(ms) as Style[];
                    return ret;
                }
            }
            else
            {
                return new Style[0];
            }
        }

        /// <summary>
        /// The version and impactLines values are added as ints, not as strings. The log array
        /// comes back as XML bytes under the UserDataChangeLogs parameter, and an empty array is
        /// returned when that parameter is absent.
        /// </summary>
        public UserDataChangeLog[] GetUserDataChangeLogs(string sessionId, int version, int impactLines, out int surplusNum)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetUserDataChangeLogs);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            req.Parameters.Add(new NFParameter("version", version, false));
            req.Parameters.Add(new NFParameter("impactLines", impactLines, false));

            // The out value is set before the request, so it holds 0 on every path, including a
            // throw. It stays 0 when the reply has no surplusNum parameter. If that parameter is
            // present but not an integer, int.Parse throws a FormatException.
            surplusNum = 0;
            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }
            if (rsp.Parameters["surplusNum"] != null)
            {
                surplusNum = int.Parse(rsp.Parameters["surplusNum"].ParameterValueString);
            }

            var logsNFP = rsp.Parameters["UserDataChangeLogs"];
            if (logsNFP != null)
            {
                var serializer = GetXmlSerializer(typeof(UserDataChangeLog[]));
                using (var ms = new MemoryStream(logsNFP.ParameterValueBinaryData))
                {
                    ms.Position = 0;
                    UserDataChangeLog[] ret = serializer.Deserialize(ms) as UserDataChangeLog[];
                    return ret;
                }
            }
            else
            {
                return new UserDataChangeLog[0];
            }
        }

        /// <summary>
        /// The card id and the flag are sent as text from ToString, so isLogicDelete arrives as
        /// "True" or "False". Nothing is returned, and only a failed status is reported, as an
        /// exception.
        /// </summary>
        public void DeleteKnowledgeCard(string sessionId,Guid cardId, bool isLogicDelete)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1,OperationType.DeleteKnowledgeCard);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            req.Parameters.Add(new NFParameter("cardId", cardId.ToString(), false));
            req.Parameters.Add(new NFParameter("isLogicDelete", isLogicDelete.ToString(), false));

            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }
        }
        
        /// <summary>
        /// Built the same way as DeleteKnowledgeCard, but with a folderId parameter.
        /// </summary>
        public void DeleteKnowledgeCardFolder(string sessionId,Guid folderId, bool isLogicDelete)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1,OperationType.DeleteKnowledgeCardFolder);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            req.Parameters.Add(new NFParameter("folderId", folderId.ToString(), false));
            req.Parameters.Add(new NFParameter("isLogicDelete", isLogicDelete.ToString(), false));

            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }
        }
        
        /// <summary>
        /// Sends the card fields and the card's local file together. If the file is missing, only
        /// the card fields are sent. If it resolves outside the card folder, or is larger than the
        /// limit, the method returns before any request is sent.
        /// </summary>
        public void UpdateKnowledgeCard(string sessionId, EvleVo.KMS.Clients.Model.KnowledgeCard model)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateKnowledgeCard);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));

            // requestStr is empty when the model is null or any of its text fields is null,
            // because GetKnowledgeCardString turns any exception into string.Empty.
            string str = GetKnowledgeCardString(model);
            req.Parameters.Add(new NFParameter("requestStr", str.ToString(), false));

            // The file name is the card id, a dot and FileType, so a FileType of "pdf" gives
            // "<card id>.pdf". GetKnowledgeCard saves downloads under this same name.
            string fileType = model.CardId.ToString() + "." + model.FileType;
            string cardFolder = Configuration.ConfigurationTools.GetUserData(Configuration.UserContext.Current.UserId) + "\\KnowledgeCard";
            string path = Path.Combine(cardFolder, fileType);
            // GetFullPath resolves ".." segments, so a FileType such as "x\..\..\a" resolves to a
            // path above KnowledgeCard. For that path this check returns before any request is
            // sent.
            if (!IsInsideFolder(cardFolder, path))
            {
                return;
            }
            
            if (File.Exists(path))
            {
                // The whole file is read into memory before its length is compared with 10485760
                // bytes.
                byte[] bytes = File.ReadAllBytes(path);
                if (bytes.Length > 10485760)
                {
                    return;
                }

                req.Parameters.Add(new NFParameter("konwledgeCardFile", bytes, true));
            }

            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }
        }
        
        /// <summary>
        /// Only the folder string is sent; no file goes with it. A non-success status throws.
        /// </summary>
        public void UpdateKnowledgeCardFolder(string sessionId, EvleVo.KMS.Clients.Model.KnowledgeCardFolder model)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1,OperationType.UpdateKnowledgeCardFolder);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));

            string str = GetKnowledgeCardFolderString(model);
            req.Parameters.Add(new NFParameter("requestStr", str.ToString(), false));
         
            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }
        }

        /// <summary>
        /// str starts empty, so a missing responseStr parameter leads to parsing an empty string,
        /// which GetKnowledgeCardModel turns into null. When the reply also carries
        /// konwledgeCardFile, the bytes are saved as "&lt;cardId&gt;.&lt;FileType&gt;" in the card
        /// folder, replacing any existing file. The card model is returned in either case.
        /// </summary>
        public EvleVo.KMS.Clients.Model.KnowledgeCard GetKnowledgeCard(string sessionId, Guid cardId)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetKnowledgeCard);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            req.Parameters.Add(new NFParameter("cardId", cardId.ToString(), false));

            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }

            var kCard = rsp.Parameters["responseStr"];
            string str = string.Empty;
            if (kCard != null)
            {
                str = kCard.ParameterValueString;
            }

            if (str != null)
            {
                var result = GetKnowledgeCardModel(str);

                var cardFile = rsp.Parameters["konwledgeCardFile"];
                if (cardFile != null)
                {
                    byte[] bytes = cardFile.ParameterValueBinaryData;

                    string suffix = "." + result.FileType;
                    string cardFolder = Configuration.ConfigurationTools.GetUserData(Configuration.UserContext.Current.UserId) + "\\KnowledgeCard";
                    string saveFilePath = Path.Combine(cardFolder, cardId.ToString() + suffix);
                    // When the name resolves outside the card folder, the parsed card is still
                    // returned, but its file is not written.
                    if (!IsInsideFolder(cardFolder, saveFilePath))
                    {
                        return result;
                    }
                    var newFile = new FileInfo(saveFilePath);
                    var dir = newFile.Directory;
                    // The folder is created first, because FileStream does not create missing
                    // directories.
                    if (!dir.Exists)
                    {
                        dir.Create();
                    }
                    
                    if (File.Exists(saveFilePath))
                   {
                        var fi = new FileInfo(saveFilePath);
                     
                        // This test is an exact match. Only a file whose attributes are exactly
                        // Archive and ReadOnly is reset to Normal. FileInfo.Delete throws on a
                        // read-only file, so a read-only file carrying any other flag would make
                        // the delete fail.
                        if (fi.Attributes == (FileAttributes.Archive | FileAttributes.ReadOnly))
                        {
                            fi.Attributes = FileAttributes.Normal;
                        }
                        fi.Delete();

                    }
                    int length = bytes.Length;
                    // FileMode.Create makes a new file at the path, and all of the downloaded
                    // bytes are written in one call.
                    using (FileStream fs = new FileStream(saveFilePath, FileMode.Create, FileAccess.Write))
                    {
                        fs.Write(bytes, 0, length);
                    }
                }

                return result;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetKnowledgeCard, this reads responseStr directly and has no file to save. A
        /// malformed or empty string gives null from GetKnowledgeCardFolderModel.
        /// </summary>
        public EvleVo.KMS.Clients.Model.KnowledgeCardFolder GetKnowledgeCardFolder(string sessionId, Guid folderId)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetKnowledgeCardFolder);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            req.Parameters.Add(new NFParameter("folderId", folderId.ToString(), false));
     
            var rsp = req.GetResponse();
            if (rsp.Status != ServerStatus.Success)
            {
                throw ThrowException(rsp);
            }

            string str = rsp.Parameters["responseStr"].ParameterValueString;

            if (str != null)
            {
                return GetKnowledgeCardFolderModel(str);
            }
            return null;
        }

        /// <summary>
        /// Both paths go through GetFullPath, so relative parts and ".." segments are resolved
        /// before they are compared. The root gets exactly one trailing separator, so a sibling
        /// such as "Data\KnowledgeCardOld\x" does not count as inside "Data\KnowledgeCard". Case is
        /// ignored. The folder path itself, with no name after it, returns false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Exactly 15 fields are needed, in the order GetKnowledgeCardString writes them: id, name,
        /// type, created date, file type, folder id, deleted, shared, last access, last update,
        /// remarks, reserved int, reserved string, source address, tags. A text field containing
        /// the separator raises the count, so the whole string is rejected. Any parse error inside
        /// the try also gives null.
        /// </summary>
        private EvleVo.KMS.Clients.Model.KnowledgeCard GetKnowledgeCardModel(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var list = str.Split('\uE666');
                if (list.Length == 15)
                {
                    try
                    {
                        var model = new EvleVo.KMS.Clients.Model.KnowledgeCard();
                        model.CardId = new Guid(list[0]);
                        model.CardName = list[1];
                        model.CardType = Convert.ToInt32(list[2]);
                        model.CreatedDate = Convert.ToDateTime(list[3]);
                        model.FileType = list[4];
                        // Index 11 is read out of textual order. It is the slot where
                        // GetKnowledgeCardString puts ReservedFieldInt, so a change to either
                        // method must be made in both.
                        model.ReservedFieldInt = Int32.Parse(list[11]);
                        model.FolderId = new Guid(list[5]);
                        model.IsDeleted = Convert.ToInt32(list[6]);
                        model.IsShared = Convert.ToInt32(list[7]);
                        model.LastAccessDate = Convert.ToDateTime(list[8]);
                        model.LastUpdateDate = Convert.ToDateTime(list[9]);
                        model.Remarks = list[10];
                        model.ReservedFieldString = list[12];
                        model.SourceAddress = list[13];
                        model.Tags = list[14];
                        return model;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This writes 15 values joined by 14 separators, with no separator at the end. Dates use
        /// DateTime.ToString() under the current culture and are parsed back with
        /// Convert.ToDateTime, so both ends depend on the culture agreeing. A null model gives an
        /// empty builder, and a null text field throws inside the try, so both give string.Empty.
        /// </summary>
        private string GetKnowledgeCardString(EvleVo.KMS.Clients.Model.KnowledgeCard model)
        {
            var sb = new StringBuilder();

            if (model != null)
            {
                try
                {
                    sb.Append(model.CardId.ToString() + '\uE666');
                    sb.Append(model.CardName.ToString() + '\uE666');
                    sb.Append(model.CardType.ToString() + '\uE666');
                    sb.Append(model.CreatedDate.ToString() + '\uE666');
                    sb.Append(model.FileType.ToString() + '\uE666');
                    sb.Append(model.FolderId.ToString() + '\uE666');
                    sb.Append(model.IsDeleted.ToString() + '\uE666');
                    sb.Append(model.IsShared.ToString() + '\uE666');
                    sb.Append(model.LastAccessDate.ToString() + '\uE666');
                    sb.Append(model.LastUpdateDate.ToString() + '\uE666');
                    sb.Append(model.Remarks.ToString() + '\uE666');
                    sb.Append(model.ReservedFieldInt.ToString() + '\uE666');
                    sb.Append(model.ReservedFieldString.ToString() + '\uE666');
                    sb.Append(model.SourceAddress.ToString() + '\uE666');
                    sb.Append(model.Tags.ToString());
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Exactly 9 fields are needed: created date, folder id, name, deleted, shared, last
        /// update, parent id, reserved int, reserved string. A wrong count, empty input or a parse
        /// error gives null.
        /// </summary>
        private EvleVo.KMS.Clients.Model.KnowledgeCardFolder GetKnowledgeCardFolderModel(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                var list = str.Split('\uE666');
                if (list.Length == 9)
                {
                    try
                    {
                        var model = new EvleVo.KMS.Clients.Model.KnowledgeCardFolder();
                        model.CreatedDate = Convert.ToDateTime(list[0]);
                        model.FolderId = new Guid(list[1]);
                        model.FolderName = list[2];
                        model.IsDeleted = Convert.ToInt32(list[3]);
                        model.IsShared = Convert.ToInt32(list[4]);
                        model.LastUpdateDate = Convert.ToDateTime(list[5]);
                        model.ParentId = new Guid(list[6]);
                        model.ReservedFieldInt = Convert.ToInt32(list[7]);
                        model.ReservedFieldString = list[8];
                        return model;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This is the counterpart of GetKnowledgeCardFolderModel and writes 9 fields with 8
        /// separators. Unlike the card writer, it is public and static. It follows the same rule: a
        /// null model, or an exception from a null text field, gives an empty or string.Empty
        /// result.
        /// </summary>
        public static string GetKnowledgeCardFolderString(EvleVo.KMS.Clients.Model.KnowledgeCardFolder model)
        {
            var sb = new StringBuilder();

            if (model != null)
            {
                try
                {
                    sb.Append(model.CreatedDate.ToString() + '\uE666');
                    sb.Append(model.FolderId.ToString() + '\uE666');
                    sb.Append(model.FolderName.ToString() + '\uE666');
                    sb.Append(model.IsDeleted.ToString() + '\uE666');
                    sb.Append(model.IsShared.ToString() + '\uE666');
                    sb.Append(model.LastUpdateDate.ToString() + '\uE666');
                    sb.Append(model.ParentId.ToString() + '\uE666');
                    sb.Append(model.ReservedFieldInt.ToString() + '\uE666');
                    sb.Append(model.ReservedFieldString.ToString());
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The Guids are added as values, not as ToString text, under the SoucesUserID and
        /// SoucesFileID names. The method returns true only when the status is success and the
        /// reply's Status parameter is exactly "0". Any other Status text, or a failed status,
        /// returns false.
        /// </summary>
        public bool CopyUserFile(string sessionId, Guid fileId, Guid creatorId)
        {
            NFClientRequest req = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.CopyUserFile);
            req.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            req.Parameters.Add(new NFParameter("SoucesUserID", creatorId, false));
            req.Parameters.Add(new NFParameter("SoucesFileID", fileId, false));

            var req2 = req.GetResponse();
            if (req2.Status != ServerStatus.Success)
            {
                return false;
            }
            if (req2.Parameters["Status"].ParameterValueString == "0")
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
