using System;
using System.Collections.Generic;
using System.Text;
using Ixririo.EvleVo.RemoteCallInterface;
using System.Xml.Serialization;
using System.IO;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Synchronization;
using System.Security.Principal;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.HttpClient;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Tool;
using File = System.IO.File;
using OperationType = Ixririo.EvleVo.Model.Synchronization.OperationType;

namespace EvleVo.KMS.Clients
{
    public partial class SynchronizeProcess : ISynchronization
    {
        /// <summary>
        /// Holds one serializer per type, shared across all instances of this class.
        /// </summary>
        private static Dictionary<Type, XmlSerializer> XmlSerializerCache = new Dictionary<Type, XmlSerializer>();

        #region Rss操作

        public bool DeleteRSSSourceType(string sessionId, Guid alertId)
        {
            bool res = false;
            // Success needs both the status Success and a CodeState parameter equal to "0"; any
            // other outcome returns false.
            NFClientRequest request = NFClientRequest.CreateReqeust(ProtocolVersion.V1,
                OperationType.DeleteRssSourceType);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            // The Guid is stored as an object and turned into text by ToString when the body is
            // encoded.
            request.Parameters.Add(new NFParameter("rsssourceTypeId", alertId));
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameters = response.Parameters["CodeState"];
                if (parameters != null && parameters.ParameterValueString == "0")
                {
                    res = true;
                }
            }
            return res;
        }

        public bool InsertOrUpdateRSSSourceType(string sessionId, RSSSourceType alertItem)
        {
            bool res = false;
            NFHTTPClientRequest request = (NFHTTPClientRequest)NFClientRequest.CreateReqeust(ProtocolVersion.V1,
                OperationType.InsertOrUpdateRssSourceType);
            request.Parameters.Add(new NFParameter("sessionId", sessionId));
            using (MemoryStream ms = new MemoryStream())
            {
                // The RSS source type is sent as serialized XML bytes with the binary flag set.
                XmlSerializer xml = GetXmlSerializer(typeof(RSSSourceType));
                xml.Serialize(ms, alertItem);
                ms.Position = 0;
                request.Parameters.Add(new NFParameter("RSSSourceType", ms.ToArray(), true));
            }
            NFClientResponse response = request.GetResponse();
            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameters = response.Parameters["CodeState"];
                if (parameters != null && parameters.ParameterValueString == "0")
                {
                    res = true;
                }
            }
            return res;
        }
        #endregion

        #region 从数据库更新
        public List<OnlineDatabaseUrlProfix> GetResolveUrlProfixses(Dictionary<Guid, DateTime> ResolverXDataTime, string sessionID)
        {
            List<OnlineDatabaseUrlProfix> obj = new List<OnlineDatabaseUrlProfix>();
            // Any failure, such as a non-numeric State or a bad payload, is swallowed, and the
            // method returns the list built so far, which is normally empty.
            try
            {
                NFHTTPClientRequest request = (NFHTTPClientRequest)NFClientRequest.CreateReqeust(ProtocolVersion.V1,
                     OperationType.GetResolvers);
                request.Parameters.Add(new NFParameter("NewVersion", "3.0"));
                request.Parameters.Add(new NFParameter("sessionId", sessionID));
                NFClientResponse response = request.GetResponse();
                // Unlike the other methods, this one ignores Status and relies on the State
                // parameter; only State 1 together with a resolvers parameter yields items.
                NFParameter parameters = response.Parameters["State"];
                if (parameters != null)
                {
                    int state = int.Parse(parameters.ParameterValueString);
                    if (state == 1)
                    {
                        NFParameter results = response.Parameters["resolvers"];
                        if (results != null)
                        {
                            XmlSerializer Xml = GetXmlSerializer(typeof(OnlineDatabaseUrlProfix[]));
                            OnlineDatabaseUrlProfix[] onlineDatabaseUrlProfixs = null;
                            // The resolvers value is gzip-compressed XML of an
                            // OnlineDatabaseUrlProfix array, so it is decompressed before being
                            // deserialized.
                            using (MemoryStream ms = new MemoryStream(DataCompress.GzipDecompress(results.ParameterValueBinaryData)))
                            {
                                ms.Position = 0;
                                onlineDatabaseUrlProfixs
                                    = Xml.Deserialize(ms) as OnlineDatabaseUrlProfix[];
                            }
                            foreach (var item in onlineDatabaseUrlProfixs)
                            {
                                obj.Add(item);
                            }
                        }
                        return obj;
                    }
                }
            }
            catch (Exception )
            {
            }
            return obj;
        }
        #endregion


        #region 模板操作
        public bool UpdateTempalte(string sessionID, Template template)
        {
            bool result = false;
            NFHTTPClientRequest request = (NFHTTPClientRequest)NFClientRequest.CreateReqeust(ProtocolVersion.V1,
                            OperationType.UpdateTempalte);
            request.Parameters.Add(new NFParameter("sessionId", sessionID));
            // GetTemplateString returns an empty string for a null template, so a null template
            // returns false here before template.Path is read.
            string templateModelInfo = GetTemplateString(template);
            if (string.IsNullOrEmpty(templateModelInfo))
            {
                return false;
            }
            request.Parameters.Add(new NFParameter("Template", templateModelInfo));


            // The file must exist and be at most 10 MiB (1024 * 1024 * 10 = 10,485,760 bytes); the
            // whole file is read before the size check.
            if (!File.Exists(template.Path))
            {
                return false;
            }

            byte[] file = File.ReadAllBytes(template.Path);
            if (file.Length > (1024 * 1024 * 10))
            {
                return false;
            }
            // The file content is sent as binary data, alongside the metadata string in the
            // Template parameter.
            request.Parameters.Add(new NFParameter("TemplateContent", file, true));

            NFClientResponse response = request.GetResponse();

            if (response.Status == ServerStatus.Success)
            {
                NFParameter parameters = response.Parameters["CodeState"];
                if (parameters != null && parameters.ParameterValueString == "0")
                {
                    result = true;
                }
            }
            return result;
        }

        public bool DelTemplate(string sessionID, Guid TemplateID)
        {
            bool result = false;
            NFHTTPClientRequest request = (NFHTTPClientRequest)NFClientRequest.CreateReqeust(ProtocolVersion.V1,
                           OperationType.DelTemplate);
            request.Parameters.Add(new NFParameter("sessionId", sessionID));
            request.Parameters.Add(new NFParameter("TemplateID", TemplateID));
            NFClientResponse response = request.GetResponse();
            // Uses the same success rule as the other calls: status Success and CodeState "0".
            if (response.Status == ServerStatus.Success && response.Parameters["CodeState"].ParameterValueString == "0")
            {
                result = true;
            }
            return result;
        }


        public Template GetTemplateByID(string sessionID, Guid templateID)
        {
            Template template = null;
            NFHTTPClientRequest request = (NFHTTPClientRequest)NFClientRequest.CreateReqeust(ProtocolVersion.V1,
                                        OperationType.GetTemplateByID);
            request.Parameters.Add(new NFParameter("sessionId", sessionID));
            request.Parameters.Add(new NFParameter("templateID", templateID.ToString()));
            NFClientResponse response = request.GetResponse();
            // A failed status throws whatever ThrowException builds from the response, rather than
            // returning null.
            if (response.Status != ServerStatus.Success)
            {
                throw ThrowException(response);
            }
            NFParameter parmeterTemplate = response.Parameters["responseStr"];
            NFParameter parmeterByte = response.Parameters["UserTemplateContent"];
            if (parmeterTemplate != null)
            {
                // Metadata is parsed from responseStr, and SourceID is then set to 2 on the parsed
                // template.
                template = GetTemplateModel(parmeterTemplate.ParameterValueString);
                if (template != null)
                {
                    template.SourceID = 2;
                }
            }

            if (parmeterByte != null)
            {
                byte[] templateFile = parmeterByte.ParameterValueBinaryData;
                // The file is saved as TemplateName_Username.Suffix in the template folder; for
                // example, name Report, user u1 and suffix docx give Report_u1.docx.
                string suffix = "." + template.Suffix;
                string templateFolder = Configuration.ConfigurationTools.GetTemplatePath();
                string path = Path.Combine(templateFolder,
                    template.TemplateName + "_" + Configuration.UserContext.Current.Username + suffix);
                // A TemplateName containing segments such as "..\" could resolve outside the
                // folder. Such a path returns null, and nothing is written.
                if (!IsPathInsideFolder(templateFolder, path))
                {
                    return null;
                }
                DirectoryInfo directoryInfo = new FileInfo(path).Directory;
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                // An existing file is deleted before writing. The exact ReadOnly plus Archive
                // combination is first reset to Normal, because Delete fails on read-only files.
                if (File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.Attributes == (FileAttributes.ReadOnly | FileAttributes.Archive))
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }
                    fileInfo.Delete();
                }
                int length = templateFile.Length;
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(templateFile, 0, length);
                }
                // Path points callers to the freshly written local copy.
                template.Path = path;
            }
            else
            {
                // Without file content, the method returns null even when the metadata was parsed.
                return null;
            }
            return template;
        }





        private static bool IsPathInsideFolder(string folder, string path)
        {
            // An empty folder falls back to the current directory. Both paths are made absolute,
            // so "..\" segments are resolved before the comparison.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string separator = Path.DirectorySeparatorChar.ToString();
            // The trailing separator stops a sibling such as C:\T2 from matching the base C:\T by
            // prefix.
            if (!baseFull.EndsWith(separator))
            {
                baseFull += separator;
            }
            string full = Path.GetFullPath(path);
            // The comparison is ordinal and ignores case; for example, base C:\T\ with path
            // C:\T\a.docx gives true, and C:\x.docx gives false.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private string GetTemplateString(Template model)
        {
            StringBuilder templateModelinfo = new StringBuilder();
            if (model != null)
            {
                try
                {
                    // The field order here must match the indices GetTemplateModel reads: id,
                    // name, creation time, software type, server id, suffix, application type.
                    templateModelinfo.Append(model.TemplateID.ToString() + '\uE666');
                    templateModelinfo.Append(model.TemplateName + '\uE666');
                    // TimeCreate is written in the current culture's format, and GetTemplateModel
                    // reads it back with Convert.ToDateTime, so both sides need the same culture
                    // for the round trip.
                    templateModelinfo.Append(model.TimeCreate.ToString() + '\uE666');
                    templateModelinfo.Append(model.SoftWareType.ToString() + '\uE666');
                    templateModelinfo.Append(model.ServerTemplateID.ToString() + '\uE666');
                    templateModelinfo.Append(model.Suffix + '\uE666');
                    templateModelinfo.Append(model.ApplicationType.ToString());
                }
                catch (Exception)
                {
                    // Any failure while building the string gives an empty string, which
                    // UpdateTempalte treats as a reason to return false.
                    return string.Empty;
                }
            }
            return templateModelinfo.ToString();
        }
        private Template GetTemplateModel(string str)
        {
            string[] strings;
            // Exactly seven parts are required. A field that itself contains the separator changes
            // the count, and the method then returns null.
            if ((!string.IsNullOrEmpty(str)) && (strings = str.Split('\uE666')).Length == 7)
            {
                try
                {
                    Template model = new Template();
                    model.TemplateID = new Guid(strings[0]);
                    model.TemplateName = strings[1];
                    model.TimeCreate = Convert.ToDateTime(strings[2]);
                    model.SoftWareType =Convert.ToInt32( strings[3]);
                    model.ServerTemplateID = Convert.ToInt32(strings[4]);
                    model.Suffix = strings[5];
                    model.ApplicationType = Convert.ToInt32( strings[6]);
                    return model;
                }
                catch (Exception)
                {
                    // A bad Guid, date or integer field also yields null instead of a partly
                    // filled template.
                    return null;
                }
            }
            return null;
        }
        #endregion
        
    }
}
