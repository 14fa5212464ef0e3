/*
 * Reads a full HTTP reply into memory and decodes it into what NFClientResponse exposes: the raw
 * bytes, the parameters decoded by ConvertBytesToParameters from the line format
 * NFHTTPClientRequest writes, and a status taken from the RECODE header. The optional
 * ResponseReadNotificationHandle is called after every chunk and once more at the end. Any
 * exception it throws is swallowed, so it cannot abort the read. Init does all the work inside the
 * constructor and closes the web response when done.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using Ixririo.EvleVo.Model.Synchronization;

namespace EvleVo.KMS.Clients.HttpClient
{
    /// <summary>
    /// Receives the response object, the bytes read so far and the expected total.
    /// </summary>
    public delegate void ResponseReadNotificationHandle(NFClientResponse souces, int completeSize, int Length);

    public class NFHTTPClientResponse : NFClientResponse
    {
        private ResponseReadNotificationHandle _ReadNotification;

        public NFHTTPClientResponse(HttpWebResponse response)
        {
            this.Init(response);
        }

        private void Init(HttpWebResponse response)
        {
            Stream respStream = response.GetResponseStream();
            using (MemoryStream mStream = new MemoryStream())
            {
                int readBytes = 0;
                byte[] buffer = new byte[4096];
                // Reads in 4096-byte chunks until Read returns 0. The callback gets the cumulative
                // length and ContentLength, which HttpWebResponse reports as -1 when the server
                // sends no length.
                while ((readBytes = respStream.Read(buffer, 0, 4096)) != 0)
                {
                    mStream.Write(buffer, 0, readBytes);
                    if (_ReadNotification != null)
                    {
                        try
                        {
                            this._ReadNotification(this, (int)mStream.Length, (int)response.ContentLength);
                        }
                        catch
                        {
                        }
                    }
                }
                mStream.Position = 0;
                this.Data = mStream.ToArray();

                if (_ReadNotification != null)
                {
                    try
                    {
                        // The final call passes Data.Length for both values, so a listener sees
                        // read equal to total even when ContentLength was -1.
                        this._ReadNotification(this, this.Data.Length, this.Data.Length);
                    }
                    catch
                    {
                    }
                }
            }
            // Parameters are decoded before the status is parsed, so they are available even when
            // the status ends up as UnknownError.
            this.Parameters = ConvertBytesToParameters(this.Data);
            try
            {
                // A missing or unrecognized RECODE header maps to ServerStatus.UnknownError rather
                // than throwing.
                this.Status = (ServerStatus)Enum.Parse(typeof(ServerStatus), response.Headers["RECODE"]);
            }
            catch
            {
                this.Status = ServerStatus.UnknownError;
            }
            response.Close();
        }

        public NFHTTPClientResponse(HttpWebResponse response, ResponseReadNotificationHandle notification)
        {
            // The callback must be stored before Init runs, because Init reads it during the read
            // loop.
            this._ReadNotification = notification;
            this.Init(response);
        }

        /// <summary>
        /// 将字节流转换为 NFParameters
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static NFParameters ConvertBytesToParameters(byte[] data)
        {
            NFParameters parameters = new NFParameters();
            using (MemoryStream mStream = new MemoryStream(data))
            {
                mStream.Position = 0;
                using (StreamReader reader = new StreamReader(mStream))
                {
                    // Lines that do not split into exactly three parts, and lines whose Base64
                    // fails to decode, are skipped silently; an empty body gives an empty set.
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        string[] paramters = line.Split(':');
                        if (paramters.Length == 3)
                        {
                            try
                            {
                                // The check ignores case, so both "True" (written by
                                // bool.ToString) and "TRUE" mark a binary value.
                                bool isBinary = paramters[0].ToUpper() == "TRUE";
                                string paramName = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(paramters[1]));
                                object paramValue = null;
                                if (isBinary)
                                {
                                    paramValue = Convert.FromBase64String(paramters[2]);
                                }
                                else
                                {
                                    paramValue = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(paramters[2]));
                                }
                                parameters.Add(new NFParameter(paramName, paramValue, isBinary));
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            return parameters;
        }

    }
}
