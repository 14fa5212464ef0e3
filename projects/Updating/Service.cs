/*
 * Finds, downloads, installs and rolls back client update packages, and logs errors along the way.
 * GetDownloadURL asks the update service for a package URL built from Configuration.Version and
 * the OS version. DownloadSP saves that package to Configuration.SPFullname and records the
 * version parsed from its name. SetupSP then unzips and deserializes the saved file into a Packet
 * and routes each entry by FileType to a helper that backs up and overwrites files under
 * Configuration.InstallPath. It then launches the main program as a check, restores backups if the
 * check fails, and calls Clear after success or rollback. Failures go to a text file through
 * ExceptionLog, and to the static EZLogger, which appends timestamped lines filtered by a level
 * bitmask.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using EvleVo.KMS.Clients.Updating.Properties;
using System.Threading;
using System.Net;

namespace EvleVo.KMS.Clients.Updating
{
    /// <summary>
    /// Holds no update state of its own apart from the shared WebClient; progress and versions live
    /// in Configuration and on disk, so SetupSP only works after DownloadSP has written the package
    /// file.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// One WebClient serves both GetDownloadURL and DownloadSP; a WebClient cannot run two
        /// requests at once, so these calls must not overlap.
        /// </summary>
        WebClient Connection = new WebClient();
        /// <summary>
        /// 获取软件更新下载地址
        /// </summary>
        /// <returns>返回包含文件的URL地址</returns>
        public string GetDownloadURL()
        {
            // An empty stored version means there is nothing to update against, so the method
            // returns without any network request.
            string version = Configuration.Version;
            string uriString = string.Empty;
            Version os = Environment.OSVersion.Version;
            // Only major and minor are sent, e.g. OS version 6.1.7601 becomes "6.1".
            string osVersion = os.Major + "." + os.Minor;
            if (string.IsNullOrEmpty(version))
            {
                //没有下载文件 
                version = new DateTime().ToString();
                return string.Empty;
            }
            try
            {
                // UpdateUrl is a format string: {0} is the stored version, {1} is the fixed
                // product tag and {2} is the OS version. The request URL is logged at Warning
                // level because the default logger mask drops Info and Debug.
                logger.Warning(string.Format(Configuration.UpdateUrl, version, "EvleVo", osVersion));
                byte[] data = Connection.DownloadData(string.Format(Configuration.UpdateUrl, version, "EvleVo", osVersion));
                // The response body is taken as the package URL itself, decoded as UTF-8.
                uriString = System.Text.Encoding.UTF8.GetString(data);
            }
            catch (Exception ex)
            {
                // A failed request is logged and not rethrown, so callers see an empty string
                // instead of an exception.
                logger.Error(ex);
            }
            return string.IsNullOrEmpty(uriString) ? string.Empty : uriString;

        }

        /// <summary>
        /// 下载软件更新数据包
        /// </summary>
        /// <param name="uri">更新数据包的URL地址</param>
        /// <param name="completed">下载完成后主线程的Handle</param>
        public void DownloadSP(string uri, UpateCompleteHandler completed)
        {
            // Every exception is swallowed here, so on a failed download or version parse the
            // completed callback is simply never called.
            try
            {
                Connection.DownloadFile(uri, Configuration.SPFullname);
                // Runs only after the file is fully on disk, so the stored version changes only
                // when a package actually arrived.
                Configuration.Version = GetVersion(uri);
                
                completed("更新包下载完成。");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置系统为新版本
        /// </summary>
        private void SetupAssembly(UpdateSDK.PacketFile file, UpdateSDK.Packet packet)
        {
            // Backs up the current file before overwriting it so Revert can copy it back; the name
            // is used unchanged below both InstallPath and BackupPath.
            string path = Path.Combine(Configuration.InstallPath, file.FileName);
            string backup = Path.Combine(Configuration.BackupPath, file.FileName);
            bool hasError = true;
            int trys = 0;
            Exception error; //Access the File.
            // Retries the backup copy when the target is briefly locked: failures at trys 0 to 3
            // sleep one second each, and the fifth failure (trys = 4) throws. That gives at most
            // five attempts and about four seconds of waiting.
            while (hasError)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        File.Copy(path, backup, true);
                    }
                    hasError = false;
                }
                catch (Exception ex)
                {
                    error = ex;
                   ExceptionLog(error);
                    if (trys > 3)
                        throw error;
                    Thread.Sleep(1000);
                    trys++;
                }
            }

            try
            {
                // If the new bytes cannot be written, the fresh backup is deleted and the error
                // goes up to SetupSP, which then runs the rollback.
                File.WriteAllBytes(path, packet.Datas[file.DataName].Value);
            }
            catch (Exception ex)
            {
                error = ex;
                ExceptionLog(error);//记录日志
                if (File.Exists(backup))
                    File.Delete(backup);
                throw error;
            }

            // Special files are matched by the suffix of the full install path and are run or
            // placed after being written.
            if (path.EndsWith("AssemblyExpanted.exe"))
            {
                //系统文件

                Process.Start(path).WaitForExit();
            }
            // Runs the data tool once for each subdirectory of DataLocation, passing that
            // workspace's Database.nfdb, waits for each run, then deletes the tool from the
            // install folder.
            if (path.EndsWith("DataExpanted.exe"))
            {
                //系统文件

                string[] workspaces = Directory.GetDirectories(Configuration.DataLocation);
                foreach (var workspace in workspaces)
                {
                    Process.Start(path, Path.Combine(workspace, "Database.nfdb")).WaitForExit();
                }

                if (File.Exists(path))
                    File.Delete(path);

            }

            // Also writes the same bytes to InstallPath\Data\Database.nfdb, replacing any existing
            // copy, in addition to the write done above.
            if (path.EndsWith("Database.nfdb"))
            {
                //系统文件


                string fullPath = Path.Combine(Configuration.InstallPath, Path.Combine("Data", "Database.nfdb"));
                if (File.Exists(fullPath)) File.Delete(fullPath);
                File.WriteAllBytes(fullPath, packet.Datas[file.DataName].Value);
            }

            if (path.EndsWith("Updating.exe"))
            {
                //系统文件

            }

        }
        /// <summary>
        /// Writes the data file straight into InstallPath with no backup, so Revert cannot restore
        /// it.
        /// </summary>
        private void SetupDatabase(UpdateSDK.PacketFile file, UpdateSDK.Packet packe)
        {
            string path = Path.Combine(Configuration.InstallPath, file.FileName);
            File.WriteAllBytes(path, packe.Datas[file.DataName].Value);
        }

        /// <summary>
        /// 设置系统为新版本
        /// </summary>
        /// <remarks>
        /// 执行以下步骤
        /// 1.反序列化更新档案为Packet
        /// 2.根据Packet文件表生成真实文件
        /// 3.如果安装成功，删除原更新档案
        /// </remarks>
        public void SetupSP(UpateCompleteHandler complete, StatueChangedHandler changed)
        {
            // The GZipStream owns fs; closing ds closes the file handle too. That must happen
            // before Clear deletes SPFullname.
            Stream fs = File.OpenRead(Configuration.SPFullname);
            GZipStream ds = new GZipStream(fs, CompressionMode.Decompress);
            try
            {
                BinaryFormatter format = new BinaryFormatter();
                // The package must deserialize to a single UpdateSDK.Packet; any other object
                // throws FormatException below and takes the rollback path.
                object data = format.Deserialize(ds);

                if (data is UpdateSDK.Packet)
                {
                    UpdateSDK.Packet packet = data as UpdateSDK.Packet;
                    // Progress is reported before each file with the zero-based index and the
                    // total, e.g. (msg, 0, 3) for the first of three files.
                    for (int i = 0; i < packet.Files.Count; i++)
                    {
                        var file = packet.Files[i];
                        string name = file.FileName;


                        // FileType values other than "DLL", "Data" and "Function" fall through the
                        // switch and are skipped without notice.
                        switch (file.FileType)
                        {
                            case "DLL":
                                changed("正在安装程序集", i, packet.Files.Count);
                                SetupAssembly(file, packet);
                                break;
                            case "Data":
                                changed("正在安装数据文件", i, packet.Files.Count);
                                SetupDatabase(file, packet);
                                break;
                            case "Function":
                                changed("正在安装新功能简述", i, packet.Files.Count);
                                SetupFunction(file, packet);
                                break;
                        }
                    }
                }
                else
                {

                    throw new FormatException("软件更新包格式可能不正确");
                }

                // The stream is closed before the check so the package file is no longer open when
                // Clear deletes it.
                ds.Flush();
                ds.Close();
                ds.Dispose();
                //测试安装总包，如果合法，运行
                if (!CheckEvleVo())
                {
                    MessageBox.Show("更新失败,现在将程序还原到之前的版本", "更新失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    Revert();
                    Clear();
                    complete("失败");
                }
                else
                {
                    Clear();
                    complete("更新完成");
                }
            }
            catch (Exception ex)
            {
                // Any failure, from deserializing through SetupAssembly or the check, ends here:
                // it logs, tells the user, restores backups, clears the package and reports "失败".
                ds.Flush();
                ds.Close();
                ds.Dispose();
                ExceptionLog(ex);  //记录日志
                MessageBox.Show("更新失败,现在将程序还原到之前的版本", "更新失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Revert();//还原

                Revert();//还原

                Clear();
                complete("失败");

            }
        }

        /// <summary>
        /// For each top-level file in source, deletes any file of the same name in dest and then
        /// moves the source file there; File.Delete does nothing when the target does not exist.
        /// </summary>
        private void MoveAssembly(string source, string dest)
        {
            DirectoryInfo sources = new DirectoryInfo(source);
            FileInfo[] files = sources.GetFiles();

            foreach (var item in files)
            {
                File.Delete(Path.Combine(dest, item.Name));
                item.MoveTo(Path.Combine(dest, item.Name));
            }
        }

        public string GetVersion(string version)
        {
            string result = string.Empty;
            //版本号在最后--之间
            try
            {
                int startIndex = version.LastIndexOf('-') + 1;
                int length = version.LastIndexOf(".zip") - startIndex;
                // With no ".zip" the length goes negative and Substring throws, which is caught,
                // so the result is an empty string. With no '-' the start is 0 and the result is
                // everything before ".zip".
                result = version.Substring(startIndex, length);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 新功能的简述
        /// </summary>
        private void SetupFunction(UpdateSDK.PacketFile file, UpdateSDK.Packet packe)
        {
            // Writes the entry only when the lookup returns non-null. The output is a relative
            // path, so Function.txt lands in the current working directory and not in InstallPath.
            if (packe.Datas[""] == null)
            {
                //没有新功能简述
            }
            else
            {
                File.WriteAllBytes("Function.txt", packe.Datas[""].Value);
            }
        }

        /// <summary>
        /// Checks the working directory first and then InstallPath; Process.Start on a .txt path
        /// opens it with the shell's associated viewer.
        /// </summary>
        internal void NewFunction()
        {
            if (File.Exists("Function.txt"))
            {
                Process.Start("Function.txt");
            }
            else
            {
                string path = Path.Combine(Configuration.InstallPath, "Function.txt");
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
        }

        public bool ExistsSP()
        {
            return File.Exists(Configuration.SPFullname);
        }

        /// <summary>
        /// 打开主程序
        /// </summary>
        /// <remarks>如果打开成功，返回True</remarks>
        public bool CheckEvleVo()
        {
            // Defaults to true, so when the executable is absent the update counts as successful.
            bool result = true;
            string path = Path.Combine(Configuration.InstallPath, "EvleVo.exe");
            if (File.Exists(path))
            {
                ProcessStartInfo start = new ProcessStartInfo();
                start.CreateNoWindow = false;
                // Starts the main program with the "hidden" argument and waits for it to exit;
                // exit code 0 means it loaded, and anything else triggers rollback in SetupSP.
                start.Arguments = "hidden";
                start.WindowStyle = ProcessWindowStyle.Hidden;
                start.FileName = path;
                Process process = new Process();
                process.StartInfo = start;
                process.Start();

                process.WaitForExit();
                if (process.ExitCode == 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// 还原
        /// </summary>
        public void Revert()
        {
            // Copies only top-level backup files back into InstallPath and overwrites what the
            // update wrote; files that had no earlier version stay in place.
            string[] files = Directory.GetFiles(Configuration.BackupPath);
            foreach (var file in files)
            {
                File.Copy(file, Path.Combine(Configuration.InstallPath, new FileInfo(file).Name), true);
            }
        }

        /// <summary>
        /// 清除包
        /// </summary>
        public void Clear()
        {
            // Deletes the package and the whole backup tree, so it must come after Revert has used
            // the backups. Directory.Delete throws if BackupPath does not exist.
            lock ("Del")
            {
                File.Delete(Configuration.SPFullname);
                Directory.Delete(Configuration.BackupPath, true);
            }
        }

        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="ex"></param>
        public void ExceptionLog(Exception ex)
        {
            try
            {
                // Entries are appended to UpdateException.txt in an EvleVo folder under the user's
                // Personal folder, which is created if missing.
                string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo");
                if (!Directory.Exists(logPath))
                    Directory.CreateDirectory(logPath);
                string filename = Path.Combine(logPath, "UpdateException.txt");
                string content = string.Format("软件更新时报异常\r\nDateTime=={0}\r\nMessage=={1}\r\nSource=={2}\r\nStackTrace=={3}", DateTime.Now, ex.Message, ex.Source, ex.StackTrace);
                File.AppendAllText(filename, content);

            }
            catch (Exception exe)
            {
                // Errors while writing the log are rethrown to the caller. In SetupAssembly that
                // means a logging failure can escape the retry loop.
                throw exe;
            }

        }

        /// <summary>
        /// Created and started once when Service is first used. If the EvleVo folder does not exist
        /// yet, Start fails and every write through this logger returns false.
        /// </summary>
        public static EZLogger logger = EZLogger.CreateInstance();
    }

    #region class Logger

    /// <summary>
    /// EZLogger implements an easy to use interface for implementing
    /// simple logging.  The logger allows you to specify what
    /// levels of messages you want to log and writes them
    /// to the specified file.
    /// </summary>
    public class EZLogger
    {
        //
        // Level enum specifies the different levels of debugging messages
        // which you can specify to this logger.
        //
        //This should only be changed if you add another level of messages.
        public enum Level { Debug = 0x01, Info = 0x02, Success = 0x04, Warning = 0x08, Error = 0x10, Fatal = 0x20, All = 0xffff };
        /// <summary>
        /// Stopped drops every message, Paused accepts messages but writes nothing, and Running
        /// writes them.
        /// </summary>
        public enum State { Stopped, Running, Paused }
        private string _logFilename;
        private bool _bAppend = true;
        private StreamWriter _logFile = null;
        /// <summary>
        /// By default only Error, Warning and Fatal are written: 0x10 | 0x08 | 0x20 = 0x38.
        /// </summary>
        private uint _levels = (uint)(Level.Error | Level.Warning | Level.Fatal);
        private State _state = State.Stopped;
        /// <summary>
        /// Variables to keep track of the number of messages.
        /// </summary>
        private uint _debugMsgs = 0;
        /// <summary>
        /// Each counter goes up before any filtering, so counts also include messages dropped by
        /// the mask or while stopped or paused.
        /// </summary>
        private uint _infoMsgs = 0;
        private uint _successMsgs = 0;
        private uint _warningMsgs = 0;
        private uint _errorMsgs = 0;
        private uint _fatalMsgs = 0;

        /// <summary>
        /// Constructors
        /// </summary>
        public EZLogger(string logFilename, bool bAppend)
        {
            _logFilename = logFilename;
            _bAppend = bAppend;
        }

        public EZLogger(string logFilename, bool bAppend, Level logLevels)
        {
            _logFilename = logFilename;
            _bAppend = bAppend;
            _levels = (uint)logLevels;
        }

        public EZLogger(string logFilename, bool bAppend, uint logLevels)
        {
            _logFilename = logFilename;
            _bAppend = bAppend;
            _levels = logLevels;
        }

        /// <summary>
        /// Used only by code inside the class; it leaves the file name null, so Start on such an
        /// instance returns false.
        /// </summary>
        private EZLogger()
        {
        }

        /// <summary>
        /// Any bitmask is accepted, e.g. (uint)Level.All (0xffff) enables every level.
        /// </summary>
        public uint Levels
        {
            get
            {
                return _levels;
            }
            set
            {
                _levels = value;
            }
        }

        public State LoggerState
        {
            get
            {
                return _state;
            }
        }

        /// <summary>
        /// Start() begins the logging process.  It must be
        /// called before using the Debug(), Info,(), Error(),
        /// or Warning() methods.  Start() sets _logFile to the
        /// appropriate file and returns True if successful or
        /// False if there was an error.  If a logger is already
        /// started, Start() returns false.
        /// </summary>
        public bool Start()
        {
            // Start runs only from Stopped, so calling it twice returns false the second time.
            lock (this)
            {
                //First, make sure the logger is not already started.
                if (LoggerState != State.Stopped)
                    return false;

                //make sure the filename isn't blank
                if (string.IsNullOrEmpty(_logFilename))
                    return false;

                //if not appending, delete any old logs
                if (!_bAppend)
                {
                    try
                    {
                        // Without append the old log is removed first; File.Delete does not fail
                        // on a missing file, but it does fail on a missing folder.
                        File.Delete(_logFilename);
                    }
                    catch (Exception)
                    {
                        return false; //couldn't delete
                    }
                }

                if (!File.Exists(_logFilename))
                {
                    try
                    {
                        _logFile = File.CreateText(_logFilename);
                    }
                    catch (Exception)
                    {
                        _logFile = null;
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        _logFile = File.AppendText(_logFilename);
                    }
                    catch (Exception)
                    {
                        _logFile = null;
                        return false;
                    }
                }

                // AutoFlush sends each line to disk at once, so the log is complete even if the
                // process ends without Stop.
                _logFile.AutoFlush = true;
                _state = State.Running;
                return true;
            }
        }

        /// <summary>
        /// Pause() temporarily suspends logging.  It returns
        /// false if the logger is not running.
        /// </summary>
        public bool Pause()
        {
            lock (this)
            {
                if (LoggerState != State.Running)
                    return false;
                _state = State.Paused;
                return true;
            }
        }

        /// <summary>
        /// Resume() resumes logging if paused.
        /// </summary>
        public bool Resume()
        {
            lock (this)
            {
                if (LoggerState != State.Paused)
                    return false;
                _state = State.Running;
                return true;
            }
        }

        /// <summary>
        /// Stop() stops logging and closes the log file.
        /// </summary>
        public bool Stop()
        {
            lock (this)
            {
                // Only a Running logger can be stopped; a Paused one must be resumed first or Stop
                // returns false.
                if (LoggerState != State.Running)
                    return false;
                try
                {
                    _logFile.Close();
                    _logFile = null; //dispose of the file
                }
                catch (Exception)
                {
                    return false;
                }
                _state = State.Stopped;
                return true;
            }
        }

        /// <summary>
        /// In all of the following methods if the logger is Started,
        /// it will write the message to the log file, otherwise it
        /// is ignored.  True is returned if the message was successfully
        /// written to the log file; false is returned if the message
        /// could not be written to the file.
        /// </summary>
        public bool Debug(string msg)
        {
            _debugMsgs++;
            return WriteLogMsg(Level.Debug, msg);
        }

        public bool Info(string msg)
        {
            _infoMsgs++;
            return WriteLogMsg(Level.Info, msg);
        }

        public bool Success(string msg)
        {
            _successMsgs++;
            return WriteLogMsg(Level.Success, msg);
        }

        public bool Warning(string msg)
        {
            _warningMsgs++;
            return WriteLogMsg(Level.Warning, msg);
        }

        public bool Error(string msg)
        {
            _errorMsgs++;
            return WriteLogMsg(Level.Error, msg);
        }

        public bool Error(Exception exp)
        {
            // Folds the stack trace into one Error message, so it is counted once in _errorMsgs.
            string message = exp.Message + Environment.NewLine + exp.StackTrace;
            return Error(message);
        }

        public bool Fatal(string msg)
        {
            _fatalMsgs++;
            return WriteLogMsg(Level.Fatal, msg);
        }

        /// <summary>
        /// GetMessageCount() returns the number of messages of the
        /// particular levels provided in the msgMask parameter.
        /// </summary>
        public uint GetMessageCount(uint levelMask)
        {
            // Adds the counters whose bits are set in the mask, e.g. 0x30 (Error | Fatal) returns
            // _errorMsgs + _fatalMsgs.
            uint total = 0;

            if ((levelMask & (uint)Level.Debug) != 0)
                total += _debugMsgs;
            if ((levelMask & (uint)Level.Info) != 0)
                total += _infoMsgs;
            if ((levelMask & (uint)Level.Success) != 0)
                total += _successMsgs;
            if ((levelMask & (uint)Level.Warning) != 0)
                total += _warningMsgs;
            if ((levelMask & (uint)Level.Error) != 0)
                total += _errorMsgs;
            if ((levelMask & (uint)Level.Fatal) != 0)
                total += _fatalMsgs;

            return total;
        }

        /// <summary>
        /// WriteLogMsg() does the actual writing including datastamping
        /// each message.  It returns false if there was an error writing
        /// to the log file.
        /// </summary>
        private bool WriteLogMsg(Level level, string msg)
        {
            DateTime now;
            string logMsg;

            lock (this)
            {

                // Stopped returns false, but Paused and masked-out levels return true, so true
                // does not always mean a line was written.
                if (LoggerState == State.Stopped)
                    return false; //can't write if not logging!

                /*
                * 当日志记录被暂停(状态为:State.Paused)时,或者当前日志记录的级别为Level对应的值为0时都执行,return true;
                */
                if (LoggerState == State.Paused
                    || (_levels & (uint)level) != (uint)level)
                    return true;

                now = DateTime.Now;
                // Example line: "<short date> <long time>  W: text", where the level is shortened
                // to the first letter of its enum name (D, I, S, W, E, F).
                logMsg = String.Format("{0} {1}  {2}: {3}", now.ToShortDateString(),
                    now.ToLongTimeString(), level.ToString().Substring(0, 1), msg);

                _logFile.WriteLine(logMsg);
                return true;
            }
        }

        public static EZLogger CreateInstance()
        {
            // Logs go to EvleVo\ClientUpdateLog.txt under the Personal folder and are appended,
            // with the default Error, Warning and Fatal mask.
            string logFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo\\ClientUpdateLog.txt");

            EZLogger log = new EZLogger(logFileName, true);
            log.Start();
            return log;
        }
    }
    #endregion Logger
}
