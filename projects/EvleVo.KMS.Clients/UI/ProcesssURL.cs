/*
 * Opens a URL in the browser that the registry's http open command names, falling back to Internet
 * Explorer under Program Files. It splits that command into an executable path and an argument
 * template, then puts the URL into the template and starts the process directly.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace EvleVo.KMS.Clients.UI
{
    public static class ProcesssURL
    {
        /// <summary>
        /// 在浏览器中 用启动参数打开url
        /// </summary>
        public static void ProcessURLStart(string rul)
        {
            // The third argument is returned when the key exists but has no default value; a
            // missing key gives null, which the next check handles.
            string strIePath = Registry.GetValue(@"HKEY_CLASSES_ROOT\http\shell\open\command", null, @"""C:\Program Files\Internet Explorer\IEXPLORE.EXE"" ""%1""") as string;

            if (string.IsNullOrEmpty(strIePath))
            {
                strIePath = string.Format("\"{0}\" \"%1\"", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\iexplore.exe"));
            }

            if (!string.IsNullOrEmpty(strIePath))
            {
                string strArguent = string.Empty;
                ProcessStartInfo ieProcessInfo = new ProcessStartInfo();
                int nPos = 0;
                if (strIePath.StartsWith("\""))
                {
                    // For a quoted command such as "C:\...\IEXPLORE.EXE" "%1", nPos lands just
                    // past the closing quote, so the file name keeps its quotes and the arguments
                    // become " "%1"".
                    nPos = strIePath.IndexOf("\"", 1) + 1;
                }
                else
                {
                    nPos = strIePath.IndexOf(" ", 1) + 1;
                }

                if (nPos == -1)
                {
                    ieProcessInfo.FileName = strIePath;
                }
                else
                {
                    ieProcessInfo.FileName = strIePath.Substring(0, nPos);
                    strArguent = strIePath.Substring(nPos);
                }

                string strOriginalname = string.Empty;

                if (ieProcessInfo.FileName.Contains("\""))
                {
                    // Strips the surrounding quotes so the path can be checked on disk.
                    strOriginalname = ieProcessInfo.FileName.Substring(1, ieProcessInfo.FileName.Length - 2);
                }

                if (System.IO.File.Exists(strOriginalname))
                {
                    ieProcessInfo.FileName = strOriginalname;
                }
                else
                {
                    ieProcessInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Internet Explorer\iexplore.exe");
                }

                // Quotes inside the URL are encoded so the URL cannot end the quoted argument
                // early.
                string safeUrl = rul == null ? null : rul.Replace("\"", "%22");

                if (string.IsNullOrEmpty(strArguent))
                {
                    strArguent = string.Empty;
                }
                // The registry template's %1 placeholder takes the URL; without one, the URL is
                // appended in quotes.
                if (strArguent.Contains("%1"))
                {
                    strArguent = strArguent.Replace("%1", safeUrl);
                }
                else
                {
                    strArguent = string.Format("{0} \"{1}\"", strArguent, safeUrl);
                }
                // With shell execute off, FileName must be a real executable path.
                ieProcessInfo.UseShellExecute = false;
                ieProcessInfo.Arguments = strArguent;
                Process.Start(ieProcessInfo);
            }
        }
    }
}
