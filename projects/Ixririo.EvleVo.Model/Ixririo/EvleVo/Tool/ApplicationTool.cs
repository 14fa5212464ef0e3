/*
 * Finds the directory of the running process's main executable once, in the static constructor,
 * and returns that cached path from ApplicationExecPath on every later read.
 */
using System.IO;
using System.Diagnostics;

namespace Ixririo.EvleVo.Tool
{
    /// <summary>
    /// 应用程序帮助类
    /// </summary>
    public class ApplicationTool
    {
        private static string _ApplicationExecPath = string.Empty;

        public static string ApplicationExecPath
        {
            get { return ApplicationTool._ApplicationExecPath; }
        }

        static ApplicationTool()
        {
            ApplicationTool._ApplicationExecPath = new FileInfo(Process.GetCurrentProcess().MainModule.FileName).DirectoryName;
        }
    }
}
