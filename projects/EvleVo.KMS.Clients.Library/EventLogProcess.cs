/*
 * Records exceptions as XML files in an Exception folder under the user's Personal folder and
 * uploads them in the background. Write builds an ExceptionInfo from the exception, the
 * environment, the current user and the installed Word and Internet Explorer versions, then
 * serializes it into a new .nfe file. SendAllExpception starts a thread-pool loop that reads each
 * .nfe file back every 30 seconds, passes it to SendExceptionProcess.SendClickException and
 * deletes it once the upload succeeds. The static XmlSerializer is shared by reading and writing,
 * and it is also the lock both of them take.
 */
using System;
using Sync = System.Threading;
using System.IO;
using File = System.IO.File;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using System.Reflection;

namespace EvleVo.KMS.Clients
{
    public class EventLogProcess
    {
        /// <summary>
        /// Create(string) and Write(ExceptionInfo) both lock on this instance, so deserializing and
        /// serializing never run through it at the same time.
        /// </summary>
        private static XmlSerializer Serializer = new XmlSerializer(typeof(ExceptionInfo));

        /// <summary>
        /// 异常文件存储路径
        /// </summary>
        private static string ExpceptionDirectory
        {
            get
            {
                // Every read of the property rebuilds the path and creates the folder if it is
                // missing, so callers can use it even after the folder was removed.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"EvleVo\Exception");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="message"></param>
        public static void Write(string message)
        {
            // A message-only exception was never thrown, so its StackTrace and TargetSite are
            // null, and Create then leaves LoadModel unset.
            Write(new Exception(message));
        }

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="exception"></param>
        public static void Write(Exception exception)
        {
            try
            {
                Write(Create(exception));
            }
            catch (Exception ex)
            {
                // Any failure while collecting or storing the record is printed to the console,
                // and this method does not pass it on to the caller.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 上传全部异常记录
        /// </summary>
        public static void SendAllExpception()
        {
            try
            {
                // One SendExceptionProcess instance is reused by every upload in the loop.
                SendExceptionProcess connection = new SendExceptionProcess();
                // The worker loops for the life of the process. Calling this method again starts a
                // further worker over the same folder.
                Sync.ThreadPool.QueueUserWorkItem(delegate(object state)
                {
                    while (true)
                    {
                        // Every pass rescans the whole folder, so files written by Write during
                        // the loop, and files whose upload failed, are picked up on the next pass.
                        string[] files = Directory.GetFiles(ExpceptionDirectory, "*.nfe");
                        foreach (var file in files)
                        {
                            // Create(string) returns null when the file cannot be deserialized;
                            // such a file is skipped and kept.
                            var exception = Create(file);
                            if (exception == null)
                            {
                                continue;
                            }
                            try
                            {
                                connection.SendClickException(exception);
                                // The file is deleted only after the upload succeeded; a failed
                                // upload keeps the file for the next pass.
                                File.Delete(file);
                            }
                            catch (Exception)
                            {
                                // The failure is not written as a new record: that record would
                                // fail too, and every pass would double the files.
                            }
                        }
                        // After each full pass the worker waits 30000 ms, that is 30 seconds,
                        // before scanning again.
                        Sync.Thread.Sleep(30000);
                    }
                });
            }
            catch { }
        }

        /// <summary>
        /// 创建异常信息
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        private static ExceptionInfo Create(Exception exception)
        {
            ExceptionInfo info = new ExceptionInfo();
            // Each record gets a fresh GUID as its identity.
            info.ExceptionId = Guid.NewGuid();
            info.Message = exception.Message;
            info.StackTrace = exception.StackTrace;

            if (exception.TargetSite != null && exception.TargetSite.Module != null)
            {
                // LoadModel holds the full path of the module containing the method that threw,
                // when that is known.
                info.LoadModel = exception.TargetSite.Module.FullyQualifiedName;
            }
            info.WindowsVersion = Environment.OSVersion.ToString();
            info.FrameworkVersion = Environment.Version.ToString();
            info.UserDomainInfo = Environment.UserName;
            info.UserDomainName = Environment.UserDomainName;
            info.EvleVoVersion = Configuration.Application.Version;
            // UserId stays unset when there is no current user context.
            if (Configuration.UserContext.Current != null)
            {
                info.UserId = Configuration.UserContext.Current.UserId;
            }
            info.IEVersion = IEVersion;
            // WordVersion is 0 when no Word install is found, so the record then holds "0".
            info.WordVersion = WordVersion.ToString();

            // The timestamp is local time, not UTC.
            info.DateCreated = DateTime.Now;
            return info;
        }

        /// <summary>
        /// 从文件读取异常信息
        /// </summary>
        /// <param name="fileFullname"></param>
        /// <returns></returns>
        private static ExceptionInfo Create(string fileFullname)
        {
            lock (Serializer)
            {
                StreamReader reader = new StreamReader(fileFullname);
                ExceptionInfo info = null;
                // A file that is not valid ExceptionInfo XML makes Deserialize throw. The error is
                // swallowed, info stays null, and the reader is still closed below.
                try
                {
                    info = Serializer.Deserialize(reader) as ExceptionInfo;
                }
                catch { }
                reader.Close();
                reader.Dispose();
                return info;
            }
        }

        /// <summary>
        /// 写入一条异常信息
        /// </summary>
        /// <param name="exception"></param>
        private static void Write(ExceptionInfo exception)
        {
            lock (Serializer)
            {
                // A second File.Create failure inside GetExceptionStream throws past this point.
                // The lock statement still releases Serializer.
                Stream writer = GetExceptionStream();
                if (writer != null)
                {
                    try
                    {
                        // If serialization fails partway, the partly written file stays in the
                        // folder, and the upload loop skips it because Create(string) returns null
                        // for it.
                        Serializer.Serialize(writer, exception);
                    }
                    catch
                    {
                        writer.Flush();
                        writer.Close();
                        writer.Dispose();
                    }
                    finally
                    {
                        writer.Flush();
                        writer.Close();
                        writer.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 获取异常信息的输出流
        /// </summary>
        /// <returns></returns>
        private static Stream GetExceptionStream()
        {
            FileStream writer = null;
            // The name joins year, month, day and second with no separators or padding, followed
            // by a new GUID, so every write gets its own file.
            string path = Path.Combine(ExpceptionDirectory, string.Format("{0}{1}{2}{3}{4}{5}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Second, Guid.NewGuid().ToString("N"), ".nfe"));

            try
            {
                // File.Create overwrites an existing file; the GUID in the name keeps earlier
                // records from being replaced.
                writer = File.Create(path);
            }
            catch
            {
                path = Path.Combine(ExpceptionDirectory, string.Format("{0}{1}{2}{3}{4}{5}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Second, Guid.NewGuid().ToString("N"), ".nfe"));
                // The retry builds a new name with a new GUID; a second failure here reaches
                // Write(Exception) and is only printed to the console.
                writer = File.Create(path);
            }
            return writer;
        }

        /// <summary>
        /// Creates an empty .nfe file named from year, month, day and second, with no GUID, and
        /// returns its path. An existing file of that name is truncated by File.Create, and a
        /// failure to create it is ignored while the path is still returned.
        /// </summary>
        private static string CreateExcpetionDirectionary()
        {
            string fullFileName = Path.Combine(ExpceptionDirectory, string.Format("{0}{1}{2}{3}{4}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Second, ".nfe"));

            try
            {
                FileStream writer = File.Create(fullFileName);
                writer.Flush();
                writer.Close();
                writer.Dispose();
            }
            catch
            {
            }

            return fullFileName;
        }

        /// <summary>
        /// Returns the integer part of the first numeric Office version subkey, in the order
        /// GetSubKeyNames gives them, whose Word InstallRoot Path folder holds WINWORD.EXE. For a
        /// subkey "16.0" with such a path the result is 16. The result is 0 when the Office key is
        /// missing or nothing matches. Registry errors are not caught here and reach
        /// Write(Exception).
        /// </summary>
        private static int WordVersion
        {
            get
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office"))
                {
                    if (key != null)
                    {
                        foreach (var officeVersion in key.GetSubKeyNames())
                        {
                            float temp = 0f;
                            // Subkeys whose names do not parse as numbers are skipped, so only
                            // version-named keys are searched.
                            if (float.TryParse(officeVersion, out temp))
                            {
                                Microsoft.Win32.RegistryKey versionKey = key.OpenSubKey(officeVersion);
                                foreach (string appVersion in versionKey.GetSubKeyNames())
                                {
                                    // Names are compared in lowercase, so "Word" and "InstallRoot"
                                    // match in any case.
                                    if (appVersion.ToLower() == "word")
                                    {
                                        Microsoft.Win32.RegistryKey wordKey = versionKey.OpenSubKey(appVersion);
                                        foreach (string installVersion in wordKey.GetSubKeyNames())
                                        {
                                            if (installVersion.ToLower() == "installroot")
                                            {
                                                Microsoft.Win32.RegistryKey installVersionKey = wordKey.OpenSubKey(installVersion);
                                                string installPath = installVersionKey.GetValue("Path", string.Empty) as string;
                                                if (!string.IsNullOrEmpty(installPath))
                                                {
                                                    // An install counts only if WINWORD.EXE exists in
                                                    // its folder, so registry keys alone are not enough.
                                                    if (File.Exists(installPath + @"\WINWORD.EXE"))
                                                    {
                                                        return (int)temp;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return 0;
            }
        }

        private static string IEVersion
        {
            get
            {
                string ieVersion = string.Empty;
                try
                {
                    // A missing key or value, or any registry error, leaves the result as an empty
                    // string. Otherwise the Version value is returned as text.
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);
                    if (key != null)
                    {
                        object result = key.GetValue("Version");
                        if (result != null)
                        {
                            ieVersion = result.ToString();
                        }
                    }
                }
                catch
                {
                }
                return ieVersion;
            }
        }
    }
}
