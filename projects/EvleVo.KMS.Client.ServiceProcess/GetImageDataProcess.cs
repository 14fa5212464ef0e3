/*
 * Serves an image file from the install's Data\images folder, taking the file name from the last
 * path segment of the request URL. The resolved path must lie inside that folder and the file must
 * exist before its bytes are written with a matching content length; otherwise the response gets
 * no body. Any exception is traced, and the status becomes 500 if headers have not yet been sent.
 */
using System;
using System.Net;
using System.IO;
using System.Linq;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Client.ServiceProcess
{
    public class GetImageDataProcess : IOperationProcess
    {
        public void Process(HttpListenerRequest Request, HttpListenerResponse Response)
        {
            try
            {
                String requestUrl = Request.Url.ToString();
                Response.ContentType = "image/gif;charset=utf-8";
                if (String.IsNullOrEmpty(requestUrl) == false && requestUrl.Contains("/"))
                {
                    // For a URL ending ".../logo.gif", position points just past the last slash
                    // and fileName becomes "logo.gif"; a URL ending in a slash gives an empty
                    // name.
                    int position = requestUrl.LastIndexOf('/') + 1;
                    if (position > 0)
                    {
                        String fileName = requestUrl.Substring(position);
                        String imagesFolder = Configuration.InstallPath + @"\Data\images\";
                        String fullPath = imagesFolder + fileName;
                        Console.Write(fullPath);
                        if (IsInsideFolder(imagesFolder, fullPath) && File.Exists(fullPath))
                        {
                            Byte[] contentArray = File.ReadAllBytes(fullPath);
                            Response.ContentLength64 = contentArray.Length;
                            Stream outWriter = Response.OutputStream;
                            outWriter.Write(contentArray, 0, contentArray.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("GetImageDataProcess failed for {0}: {1}", Request.Url, ex);
                try
                {
                    Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                }
                catch (InvalidOperationException)
                {
                    // Headers were already sent; the status can no longer be changed.
                }
            }
        }

        /// <summary>
        /// Both paths are resolved to full form and compared case-insensitively, so a name with
        /// ".." segments that resolves outside the folder returns false. The trailing separator
        /// keeps a sibling folder whose name merely begins with the same text from matching.
        /// </summary>
        private static bool IsInsideFolder(String folder, String path)
        {
            String basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
