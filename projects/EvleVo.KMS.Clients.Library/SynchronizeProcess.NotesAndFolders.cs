/*
 * Implements the ISynchronization operations on the client side for notes, attachments, folders,
 * styles and sign-in and sign-out, each as a single request and response. Each method creates an
 * NFClientRequest for its own OperationType under ProtocolVersion.V1 and adds named parameters: a
 * session id, or credentials for SignIn, plus identifiers as strings and model objects as XML
 * bytes from GetXmlSerializer. It then calls GetResponse. A non-Success status becomes an
 * exception through ThrowException. Otherwise the result is read from a named response parameter
 * and deserialized. Notes are the only objects whose attachment bytes are reshaped: UpdateNote
 * Base64-encodes AttachInfo before sending, and GetNotes decodes it after receiving.
 */
using System;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.RemoteCallInterface;
using EvleVo.KMS.Clients.HttpClient;
using Ixririo.EvleVo.Model.Synchronization;
using System.IO;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;
using EvleVo.Proofread.Server.Common.Model;
using ProtocolVersion = Ixririo.EvleVo.Model.Synchronization.ProtocolVersion;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Server通信核心类
    /// </summary>
    public partial class SynchronizeProcess : ISynchronization
    {
        #region ISynchronization 成员

        /// <summary>
        /// Sends one note to the server as XML. Before serializing, it overwrites note.AttachInfo
        /// on the caller's object with the ASCII bytes of its Base64 text. The note passed in is
        /// therefore changed after the call, and passing the same object again would encode it a
        /// second time.
        /// </summary>
        public void UpdateNote(string sessionId, Ixririo.EvleVo.Model.Note note)
        {
            // Null or zero-length attachment data is left untouched and goes out as it is.
            if (note.AttachInfo != null && note.AttachInfo.Length > 0)
            {
                // Example: AttachInfo {1, 2, 3} becomes the Base64 text "AQID" and then the bytes
                // {65, 81, 73, 68}. GetNotes reverses exactly these two steps.
                note.AttachInfo = Encoding.ASCII.GetBytes(Convert.ToBase64String(note.AttachInfo));
            }

            // Every request in this class is created with ProtocolVersion.V1 and the operation
            // that matches the method name.
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateNote);
            // String-valued parameters are added with false as the third argument, while
            // serialized byte payloads use true.
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            using (MemoryStream ms = new MemoryStream())
            {
                // The serializer is looked up by type. GetNotes reads the response with the
                // matching serializer for an array of Note, so the XML shape on both paths comes
                // from the same model type.
                XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Note));
                xs.Serialize(ms, note);
                ms.Position = 0;
                // ToArray copies the whole buffer, and the copy stays usable after the using block
                // disposes the stream.
                clientRequest.Parameters.Add(new NFParameter("note", ms.ToArray(), true));
            }

            NFClientResponse clientResponse = clientRequest.GetResponse();
            // Any status other than Success throws, so a method that returns normally has received
            // a Success status.
            if (clientResponse.Status != ServerStatus.Success)
            {
                // ThrowException builds an exception from the failed response and returns it; the
                // throw here is what leaves the method.
                throw ThrowException(clientResponse);
            }
        }

        /// <summary>
        /// Deletes a note by id. The Guid is sent in its default hyphenated form of 32 hex digits,
        /// and nothing is read from a successful response.
        /// </summary>
        public void DeleteNote(string sessionId, Guid noteId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteNote);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("noteId", noteId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
        }

        /// <summary>
        /// Fetches the notes of one bibliography. If the "notes" parameter is missing, it returns
        /// an empty array rather than null. Each returned note is post-processed: non-empty content
        /// goes through NoteContentProcess, and attachment bytes are decoded back from the Base64
        /// form that UpdateNote produces.
        /// </summary>
        public Ixririo.EvleVo.Model.Note[] GetNotes(string sessionId, Guid bibliographyId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetNotes);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                // The lookup gives null when the response carries no parameter of that name, which
                // is the case tested next.
                NFParameter parameter = clientResponse.Parameters["notes"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Note[]));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        Ixririo.EvleVo.Model.Note[] notes = xs.Deserialize(ms) as Ixririo.EvleVo.Model.Note[];
                        foreach (Ixririo.EvleVo.Model.Note note in notes)
                        {
                            // Null entries are skipped. Notes with null or empty Content are
                            // returned without NoteContentProcess being called.
                            if (note != null && !string.IsNullOrEmpty(note.Content))
                                NoteContentProcess(note);
                            if (note != null && note.AttachInfo != null && note.AttachInfo.Length > 0)
                            {
                                // Reverses UpdateNote: the bytes {65, 81, 73, 68} read as ASCII
                                // give "AQID", which decodes to {1, 2, 3}. Text that is not valid
                                // Base64 makes FromBase64String throw a FormatException, which
                                // ends the whole call.
                                note.AttachInfo = Convert.FromBase64String(Encoding.ASCII.GetString(note.AttachInfo));
                            }

                        }
                        return notes;
                    }
                }
                else
                {
                    // A zero-length array lets callers loop over the result without a null check
                    // when the server sends no notes.
                    return new Ixririo.EvleVo.Model.Note[0];
                }
            }
        }


        /// <summary>
        /// Fetches one attachment by id. Unlike the list methods, a missing "attachment" parameter
        /// returns null, so callers must check for it. The attachment comes back exactly as
        /// deserialized, with no Base64 step.
        /// </summary>
        public Ixririo.EvleVo.Model.Attachment GetAttachment(string sessionId, Guid attachmentId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetAttachment);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("attachmentId", attachmentId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                // The response parameter name matches the request parameter name used by
                // UpdateAttachment.
                NFParameter parameter = clientResponse.Parameters["attachment"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Attachment));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        return xs.Deserialize(ms) as Ixririo.EvleVo.Model.Attachment;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Serializes the attachment as XML and sends it under "attachment". Unlike UpdateNote, the
        /// object is not modified before sending.
        /// </summary>
        public void UpdateAttachment(string sessionId, Ixririo.EvleVo.Model.Attachment attachment)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateAttachment);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Attachment));
                xs.Serialize(ms, attachment);
                ms.Position = 0;
                clientRequest.Parameters.Add(new NFParameter("attachment", ms.ToArray(), true));
            }

            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
        }

        /// <summary>
        /// Same shape as DeleteNote, keyed by attachment id, with nothing read back on success.
        /// </summary>
        public void DeleteAttachment(string sessionId, Guid attachmentId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteAttachment);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("attachmentId", attachmentId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
        }

        /// <summary>
        /// Returns the attachments of a bibliography, or an empty array when the response carries
        /// no "attachments" parameter.
        /// </summary>
        public Ixririo.EvleVo.Model.Attachment[] GetAttachments(string sessionId, Guid bibliographyId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetAttachments);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                NFParameter parameter = clientResponse.Parameters["attachments"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Attachment[]));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        return xs.Deserialize(ms) as Ixririo.EvleVo.Model.Attachment[];
                    }
                }
                else
                {
                    return new Ixririo.EvleVo.Model.Attachment[0];
                }
            }
        }

        /// <summary>
        /// Fetches a single folder and returns null, not an empty folder, when the "folder"
        /// parameter is absent.
        /// </summary>
        public Ixririo.EvleVo.Model.Folder GetFolder(string sessionId, Guid folderId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetFolder);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("folderId", folderId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                NFParameter parameter = clientResponse.Parameters["folder"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Folder));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        return xs.Deserialize(ms) as Ixririo.EvleVo.Model.Folder;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sends the whole folder as XML under the name "folder"; no result is read.
        /// </summary>
        public void UpdateFolder(string sessionId, Ixririo.EvleVo.Model.Folder folder)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateFolder);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Folder));
                xs.Serialize(ms, folder);
                ms.Position = 0;
                clientRequest.Parameters.Add(new NFParameter("folder", ms.ToArray(), true));
            }

            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
        }

        /// <summary>
        /// Deletes a folder by its id string, following the same pattern as the other delete
        /// methods.
        /// </summary>
        public void DeleteFolder(string sessionId, Guid folderId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.DeleteFolder);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("folderId", folderId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
        }

        /// <summary>
        /// Fetches folders incrementally from a point in time. lastSyncTime is sent in the "o"
        /// round-trip format, which keeps fractional seconds and the DateTimeKind marker: a Utc
        /// value ends in Z and a Local value carries its offset.
        /// </summary>
        public Ixririo.EvleVo.Model.Folder[] GetFolders(string sessionId, DateTime lastSyncTime)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetFolders);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                // All three GetFolders overloads read their result from the same "folders"
                // parameter.
                NFParameter parameter = clientResponse.Parameters["folders"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Folder[]));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        return xs.Deserialize(ms) as Ixririo.EvleVo.Model.Folder[];
                    }
                }
                else
                {
                    return new Ixririo.EvleVo.Model.Folder[0];
                }
            }
        }

        /// <summary>
        /// Sends the same request as the two-argument overload plus an "impactLines" value. All
        /// three GetFolders overloads share OperationType.GetFolders and differ only in the
        /// parameters they send.
        /// </summary>
        public Ixririo.EvleVo.Model.Folder[] GetFolders(string sessionId, DateTime lastSyncTime, int impactLines)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetFolders);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("lastSyncTime", lastSyncTime.ToString("o"), false));
            // The count is sent as text like every other scalar here; for example, 50 goes out as
            // "50".
            clientRequest.Parameters.Add(new NFParameter("impactLines", impactLines.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                NFParameter parameter = clientResponse.Parameters["folders"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Folder[]));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        return xs.Deserialize(ms) as Ixririo.EvleVo.Model.Folder[];
                    }
                }
                else
                {
                    return new Ixririo.EvleVo.Model.Folder[0];
                }
            }
        }

        /// <summary>
        /// Filters folders by bibliography instead of by time. The result is read the same way as
        /// in the time-based overloads, with an empty array when nothing is returned.
        /// </summary>
        public Ixririo.EvleVo.Model.Folder[] GetFolders(string sessionId, Guid bibliographyId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetFolders);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("bibliographyId", bibliographyId.ToString(), false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                NFParameter parameter = clientResponse.Parameters["folders"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Folder[]));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        return xs.Deserialize(ms) as Ixririo.EvleVo.Model.Folder[];
                    }
                }
                else
                {
                    return new Ixririo.EvleVo.Model.Folder[0];
                }
            }
        }

        #region 样式处理

        /// <summary>
        /// Returns the "styleName" text from the response, or string.Empty when it is absent. An
        /// empty name and a missing one therefore look the same to the caller.
        /// </summary>
        public string GetStyleName(string sessionId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetStyleName);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                NFParameter parameter = clientResponse.Parameters["styleName"];
                if (parameter != null)
                {
                    return parameter.ParameterValueString;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Sends one Style as XML under "style" and reads no result.
        /// </summary>
        public void UpdateStyle(string sessionId, Ixririo.EvleVo.Model.Style style)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.UpdateStyle);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Style));
            using (MemoryStream memoryStream = new MemoryStream())
            {
                xs.Serialize(memoryStream, style);
                memoryStream.Position = 0;
                clientRequest.Parameters.Add(new NFParameter("style", memoryStream.ToArray(), true));
            }
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
        }

        /// <summary>
        /// Passes styleName through as a plain string parameter. A response without "styles" comes
        /// back as a zero-length array.
        /// </summary>
        public Ixririo.EvleVo.Model.Style[] GetStyles(string sessionId,string styleName)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetStyles);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            clientRequest.Parameters.Add(new NFParameter("styleName", styleName, false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                NFParameter parameter = clientResponse.Parameters["styles"];
                if (parameter != null)
                {
                    XmlSerializer xs = GetXmlSerializer(typeof(Ixririo.EvleVo.Model.Style[]));
                    using (MemoryStream ms = new MemoryStream(parameter.ParameterValueBinaryData))
                    {
                        ms.Position = 0;
                        return xs.Deserialize(ms) as Ixririo.EvleVo.Model.Style[];
                    }
                }
                else
                {
                    return new Ixririo.EvleVo.Model.Style[0];
                }
            }
        }

        /// <summary>
        /// Works like GetStyleName but reads "styleNumber". The value is returned as text and is
        /// not parsed.
        /// </summary>
        public string GetStyleNumber(string sessionId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.GetStyleNumber);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                NFParameter parameter = clientResponse.Parameters["styleNumber"];
                if (parameter != null)
                {
                    return parameter.ParameterValueString;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// Signs in with a username and password instead of a session id and returns the string the
        /// server gives back. It is the only method here that passes an extra argument, 5000, to
        /// CreateReqeust and that sends a fixed "Version" parameter. Every other method in this
        /// class takes a sessionId string.
        /// </summary>
        public string SignIn(string username, string password)
        {
            string retValue = string.Empty;
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.SignIn,5000);
            clientRequest.Parameters.Add(new NFParameter("username", username, false));
            clientRequest.Parameters.Add(new NFParameter("password", password, false));
            clientRequest.Parameters.Add(new NFParameter("Version", "2.1", false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
            else
            {
                // Two response names are accepted. "SessionsIdAndCookieValue" is preferred, and
                // "sessionId" is read only when the first is missing. If neither is present, the
                // method returns string.Empty instead of throwing.
                NFParameter parameter = clientResponse.Parameters["SessionsIdAndCookieValue"];
                if (parameter == null)
                {
                    parameter = clientResponse.Parameters["sessionId"];
                }
                retValue = parameter == null ? string.Empty : parameter.ParameterValueString;
            }
            return retValue;
        }

        /// <summary>
        /// Ends the given session. A non-Success status throws, as it does for every other call.
        /// </summary>
        public void SignOut(string sessionId)
        {
            NFClientRequest clientRequest = NFClientRequest.CreateReqeust(ProtocolVersion.V1, OperationType.SignOut);
            clientRequest.Parameters.Add(new NFParameter("sessionId", sessionId, false));
            NFClientResponse clientResponse = clientRequest.GetResponse();
            if (clientResponse.Status != ServerStatus.Success)
            {
                throw ThrowException(clientResponse);
            }
        }
        #endregion
    }
}
