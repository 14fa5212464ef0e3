/*
 * Handles one command-line argument naming an existing file. Depending on the flag returned by the
 * named FileMutex, it either writes the path to a per-user text file and starts a
 * MainProgramManager, or passes the path over .NET Remoting to a service on the loopback address
 * and brings that service's main window forward. Failures after the argument check are swallowed
 * by empty catch blocks, so the run ends with no message.
 */
using System;
using System.IO;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    static class BibliographyProgram
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Any other argument count, an empty path or a path that does not exist makes Main
            // return without doing anything.
            if (args.Length == 1)
            {
                string planFilePath = args[0];
                if (!string.IsNullOrEmpty(planFilePath) && File.Exists(planFilePath))
                {
                    try
                    {
                        bool multipleProgramLaunch;
                        // The mutex is closed straight away, and only its out flag is used to
                        // choose between the two branches below.
                        FileMutex aMutex = new FileMutex(true, "EvleVo", out multipleProgramLaunch);
                        aMutex.Close();
                        if (multipleProgramLaunch)
                        {
                            try
                            {
                                // The path is written before Start is called; if the write fails,
                                // startup still goes ahead.
                                lock (tempFilePath) { File.WriteAllText(tempFilePath, planFilePath); }
                            }
                            catch { }
                            MainProgramManager aManager = new MainProgramManager();
                            aManager.Start(5);
                        }
                        else
                        {
                            // 5130 remains the port if reading the shared setting throws.
                            int portNumber = 5130;
                            try
                            {
                                portNumber = ShareDataRW.ClientServicesPort;
                            }
                            catch { }
                            // The URL is the ServiceUrl format filled with the loopback address
                            // and port. The cast uses as, so a proxy of the wrong type becomes
                            // null, and the call that follows throws into the outer catch.
                            IEvleVoService anObject = Activator.GetObject(typeof(IEvleVoService),
                                                  string.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), portNumber)) as IEvleVoService;
                            // Handed over before the window is raised: the raising goes through user32,
                            // which is missing where the client runs under Mono.
                            anObject.ImportBibFile(planFilePath);
                            IntPtr parentHandle = anObject.GetMainWindowHandle();
                            // A nonzero IsIconic result means the window is minimized, so it is
                            // restored without activation before SetForegroundWindow raises it.
                            if (Win32APIs.IsIconic(parentHandle) != IntPtr.Zero)
                            {
                                Win32APIs.ShowWindow(parentHandle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                            }
                            Win32APIs.SetForegroundWindow(parentHandle);
                        }
                    }
                    catch { }
                }
            }
        }

        static String tempFilePath = String.Format(@"{0}\{1}\Todolist.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal), Configuration.Productes.EvleVo.ToString());
    }
}
