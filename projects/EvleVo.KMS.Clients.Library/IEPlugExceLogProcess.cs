/*
 * Records client-side error entries as XML files in a per-user folder and uploads them in the
 * background. Write builds a FilterExceptionLog from the current user context, the OS version and
 * the registry IE version, then serializes it into a new .iepulg file named by timestamp.
 * SendAllIEPulgExpception starts a polling loop that reads those files back and hands each one to
 * SendExceptionProcess. It deletes a file only after its send returns without throwing. The one
 * static XmlSerializer is also the lock that keeps file writes and reads from overlapping.
 */
using System;
using System.IO;
using File = System.IO.File;

using Ixririo.EvleVo.Model;

using EvleVo.KMS.Clients.Configuration;
using System.Threading;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients
{
    public class IEPlugExceLogProcess
    {
        /// <summary>
        /// Every read and write uses this instance and locks on it, so serialization and
        /// deserialization in this process never run at the same time.
        /// </summary>
        static XmlSerializer Serializer = new XmlSerializer(typeof(FilterExceptionLog));
        /// <summary>
        /// Resolved on every access, and the folder under the user's Personal folder is created if
        /// it is missing, so callers can read or write without checking first.
        /// </summary>
        static string ExpceptionDirectory
        {
            get
            {
                string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"EvleVo\IEPulgException");
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                return directory;
            }
        }
        /// <summary>
        /// Each call queues its own endless loop on the thread pool and returns at once. The outer
        /// try covers only the queuing.
        /// </summary>
        public static void SendAllIEPulgExpception()
        {
            try
            {
                SendExceptionProcess sendHelper = new SendExceptionProcess();
                ThreadPool.QueueUserWorkItem(delegate(object obj)
                {
                    while (true)
                    {
                        // The files are listed again on every pass, so files written while a pass
                        // runs are picked up on the next one.
                        string[] fileNames = Directory.GetFiles(ExpceptionDirectory, @"*.iepulg");
                        foreach (string name in fileNames)
                        {
                            FilterExceptionLog exceptionLog = CreateByFileName(name);
                            // A file that does not deserialize stays on disk and is read and
                            // skipped again on every pass.
                            if (exceptionLog == null)
                            {
                                continue;
                            }
                            try
                            {
                                sendHelper.SendIEPulgExceptions(exceptionLog);
                                // If the send throws, the delete is skipped. If the delete itself
                                // throws, the file is sent again on the next pass.
                                File.Delete(name);
                            }
                            catch (Exception)
                            {
                                // A failed upload keeps the file for the next pass.
                            }
                        }
                        // Waits 30000 ms, which is 30 seconds, between passes.
                        Thread.Sleep(30000);
                    }
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null when the content is not a valid FilterExceptionLog. Because it holds the
        /// serializer lock, it cannot read a file that Write in this process is still filling.
        /// </summary>
        private static FilterExceptionLog CreateByFileName(string fileFullname)
        {
            lock (Serializer)
            {
                StreamReader reader = new StreamReader(fileFullname);
                FilterExceptionLog filterLog = null;
                try
                {
                    filterLog = Serializer.Deserialize(reader) as FilterExceptionLog;
                }
                catch { }
                // The reader is closed after the catch, so the file handle is released even when
                // deserialization fails.
                reader.Close();
                reader.Dispose();
                return filterLog;
            }
        }

        #region 记录IEPlug统一异常
        /// <summary>
        /// Puts url and browserInfo straight into the record. Unlike Write(Exception), it lets
        /// exceptions from building or writing reach the caller.
        /// </summary>
        public static void Write(string url, string browserInfo)
        {
            Write(Create(url, browserInfo));
        }

        /// <summary>
        /// Creates the file and serializes into it while holding the lock. If GetExceptionStream
        /// throws, nothing is written and the exception propagates.
        /// </summary>
        private static void Write(FilterExceptionLog exception)
        {
            lock (Serializer)
            {
                Stream exceptionStream = GetExceptionStream();
                if (exceptionStream != null)
                {
                    try
                    {
                        Serializer.Serialize(exceptionStream, exception);
                    }
                    catch
                    {
                        exceptionStream.Flush();
                        exceptionStream.Close();
                        exceptionStream.Dispose();
                    }
                    finally
                    {
                        // The finally block runs on every path, so the file is flushed and closed
                        // before the lock is released and the send loop can read it.
                        exceptionStream.Flush();
                        exceptionStream.Close();
                        exceptionStream.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Failures while building or writing the record are caught, and only their message is
        /// printed to the console.
        /// </summary>
        public static void Write(Exception exception)
        {
            try
            {
                Write(Create(exception));
            }
            catch(Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        private static FilterExceptionLog Create(Exception ex)
        {
            FilterExceptionLog exceptionLog = new FilterExceptionLog();
            // The user name is written as the full name followed by the login name in parentheses.
            exceptionLog.UserName          = UserContext.Current.FullName + "(" + UserContext.Current.Username + ")";

            exceptionLog.WindowsVersion    = Environment.OSVersion.ToString();
            exceptionLog.BrowserVersion    = IEVersion;
            exceptionLog.UserID            = UserContext.Current.UserId.ToString();
            exceptionLog.CreateDate        = DateTime.Now;
            // Each record gets ID 0 and a fresh Guid.
            exceptionLog.ID                = 0;
            exceptionLog.UrlMainProfixID   = Guid.NewGuid();
            exceptionLog.BrowserType = "";
            exceptionLog.url = "http://www.error.com/IePulgProcess.aspx";
            exceptionLog.EvleVoVersion = Configuration.Application.Version;
            return exceptionLog;
        }

        private static FilterExceptionLog Create(string url, string browserInfo)
        {
            FilterExceptionLog exceptionLog = new FilterExceptionLog();
            // The order is the reverse of the other Create: the login name comes first and the
            // full name goes in parentheses.
            exceptionLog.UserName = UserContext.Current.Username + "(" + UserContext.Current.FullName + ")";
            exceptionLog.WindowsVersion = Environment.OSVersion.ToString();
            exceptionLog.BrowserVersion = IEVersion;
            exceptionLog.UserID = UserContext.Current.UserId.ToString();
            exceptionLog.CreateDate = DateTime.Now;
            exceptionLog.ID = 0;
            exceptionLog.UrlMainProfixID = Guid.NewGuid();

            exceptionLog.BrowserType = browserInfo;
            exceptionLog.url = url;
            exceptionLog.EvleVoVersion = Configuration.Application.Version;
            return exceptionLog;
        }

        private static Stream GetExceptionStream()
        {
            FileStream stream = null;
            DateTime now = DateTime.Now;
            // The name is the local time to the millisecond, in invariant-culture digits. That
            // gives 17 digits: 4 for the year, 2 each for month, day, hour, minute and second, and
            // 3 for milliseconds, plus ".iepulg". Names therefore sort in creation order.
            string fileName = Path.Combine(ExpceptionDirectory, now.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture) + ".iepulg");
            try
            {
                stream = System.IO.File.Create(fileName);
            }
            catch
            {
                // If File.Create throws, the name is rebuilt from a new clock reading and tried
                // once more. A second failure propagates to the caller.
                now = DateTime.Now;
                fileName = Path.Combine(ExpceptionDirectory, now.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture) + ".iepulg");
                stream = System.IO.File.Create(fileName);

            }
            return stream;
        }
        #endregion

        #region IE version
        /// <summary>
        /// Reads the Version value under HKLM\SOFTWARE\Microsoft\Internet Explorer. Returns an
        /// empty string when the key or the value is missing, or when the read throws.
        /// </summary>
        static string IEVersion
        {
            get
            {
                string version = string.Empty;
                try
                {
                    Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);
                    if (regKey != null)
                    {
                        object strVersion = regKey.GetValue("Version");
                        if (strVersion != null)
                        {
                            version = strVersion.ToString();
                        }
                    }
                }
                catch
                {

                }
                return version;
            }
        }
        #endregion
    }
}
