/*
 * Runs a remote bibliography auto-update job in two calls. SubmitTask serializes the update tasks
 * to XML, gzips them and sends them with the credentials, returning the job number the server
 * assigns. GetResult later sends that job number and, once the server reports the job finished,
 * unzips and deserializes the returned bibliographies. Both calls build their request for the same
 * service URI and turn any non-success status into an exception. XmlSerializer instances are
 * cached per type in a static dictionary that every instance shares.
 */
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.HttpClient;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Synchronization;
using Ixririo.EvleVo.RemoteCallInterface;
using Ixririo.EvleVo.Tool;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Application = EvleVo.KMS.Clients.Configuration.Application;

namespace EvleVo.KMS.Clients.AutoUpdateBibliography
{
    /// <summary>
    /// Auto Update Bibliography
    /// </summary>
    public class AutoUpdateBib : IAutoUpdateBibliography
    {
        /// <summary>
        /// Shared by all instances and reached only under the lock in GetXmlSerializer.
        /// </summary>
        static Dictionary<Type, XmlSerializer> XmlSerializerCache = new Dictionary<Type, XmlSerializer>();

        /// <summary>
        /// Builds the exception without throwing it, so callers write "throw ThrowException(...)".
        /// For UnknownError the message joins the server's Message and StackTrace parameters; for
        /// any other status it is just the status name.
        /// </summary>
        private Exception ThrowException(NFClientResponse response)
        {

            Exception ex;
            if (response.Status == ServerStatus.UnknownError)
            {
                ex = new Exception(response.Parameters["Message"].ParameterValueString + " StackTrace:" + response.Parameters["StackTrace"].ParameterValueString);
            }
            else
            {
                ex = new Exception(response.Status.ToString());
            }

            return ex;
        }

        private XmlSerializer GetXmlSerializer(Type type)
        {
            // The lock makes check-then-add atomic, so two threads asking for the same new type
            // cannot both call Add, which would throw on the duplicate key.
            lock (XmlSerializerCache)
            {
                if (!XmlSerializerCache.ContainsKey(type))
                {
                    XmlSerializerCache.Add(type, new XmlSerializer(type));
                }

                return XmlSerializerCache[type];
            }
        }

        /// <summary>
        /// submit update tasks
        /// </summary>
        /// <param name="searchTasks"></param>
        /// <returns>每次提交任务后服务端都会返回本次任务的任务号, 客户端可以使用这个任务号在后面的调用中获取相应 的处理结果.</returns>
        public int SubmitTask(string userName, string pass, List<Ixririo.EvleVo.Model.UpdateTask> searchTasks)
        {
            XmlSerializer ser = this.GetXmlSerializer(typeof(List<Ixririo.EvleVo.Model.UpdateTask>));
            using (MemoryStream stream = new MemoryStream())
            {
                ser.Serialize(stream, searchTasks);
                stream.Position = 0;

                NFClientRequest request = NFClientRequest.CreateReqeust(Application.ServiceUris.AutoUpdateBibliography, ProtocolVersion.V1, OperationType.AutoUpdateSubmitTask);
                request.Parameters.Add(new NFParameter("username", userName, false));
                request.Parameters.Add(new NFParameter("password", pass, false));
                // The task list is sent gzip-compressed; GetResult reverses the same scheme for
                // the returned bibliographies.
                request.Parameters.Add(new NFParameter("searchTask", DataCompress.GzipCompress(stream.ToArray()), true));

                NFClientResponse response = request.GetResponse();
                if (response.Status != ServerStatus.Success)
                {
                    // On failure no job number is produced, so the caller has nothing to poll
                    // with.
                    throw this.ThrowException(response);
                }
                else
                {
                    // int.Parse throws if the server's JobNumber is not an integer.
                    return int.Parse(response.Parameters["JobNumber"].ParameterValueString);
                }
            }
        }

        /// <summary>
        /// get search result
        /// </summary>
        /// <param name="jobNumber"></param>
        /// <param name="bibliographies"></param>
        /// <returns>任务是否已经全部处理完成</returns>
        public bool GetResult(string userName, string pass, int jobNumber, out List<Ixririo.EvleVo.Model.Bibliography> bibliographies)
        {
            NFClientRequest request = NFClientRequest.CreateReqeust(Application.ServiceUris.AutoUpdateBibliography, ProtocolVersion.V1, OperationType.AutoUpdateGetResult);
            request.Parameters.Add(new NFParameter("username", userName, false));
            request.Parameters.Add(new NFParameter("password", pass, false));
            request.Parameters.Add(new NFParameter("jobNumber", jobNumber.ToString(), false));

            NFClientResponse response = request.GetResponse();
            // Stays false if State cannot be parsed, so an unparseable reply looks the same as an
            // unfinished job.
            System.Boolean state = false;
            bibliographies = null;

            if (response.Status == ServerStatus.Success)
            {
                if (Boolean.TryParse(response.Parameters["State"].ParameterValueString, out state))
                {
                    if (state)
                    {
                        // The payload is read only when the job is finished.
                        using (MemoryStream stream = new MemoryStream(DataCompress.GzipDecompress(response.Parameters["bibliographies"].ParameterValueBinaryData)))
                        {
                            stream.Position = 0;
                            XmlSerializer ser = this.GetXmlSerializer(typeof(List<Ixririo.EvleVo.Model.Bibliography>));
                            // "as" yields null rather than throwing if the XML holds a different
                            // type.
                            bibliographies = ser.Deserialize(stream) as List<Ixririo.EvleVo.Model.Bibliography>;
                        }
                    }
                }
            }
            else
            {
                throw this.ThrowException(response);
            }

            // True means the job is complete and bibliographies is filled; false means it is still
            // pending, with bibliographies left null.
            return state;
        }
    }
}
