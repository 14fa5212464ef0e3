/*
 * Creates two Windows Script Host shortcuts to the same target file, which also supplies their
 * icon: one on the desktop that starts in the install folder, and one in the Start Menu that
 * starts in a folder this method creates.
 */
using System;

namespace EvleVo.KMS.Clients.Interop
{
    public class Primary
    {
        public static void CreateLink(string installPath, string dllFullName)
        {
            IWshRuntimeLibrary.WshShell ws = new IWshRuntimeLibrary.WshShellClass();
            IWshRuntimeLibrary.IWshShortcut desktop = (IWshRuntimeLibrary.IWshShortcut)ws.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + @"\EvleVo 文献管理软件.lnk");
            desktop.TargetPath = dllFullName;
            desktop.WorkingDirectory = installPath;
            // A WindowStyle of 1 opens the target in a normal window.
            desktop.WindowStyle = 1;
            desktop.Description = @"EvleVo 文献管理软件.lnk";
            desktop.IconLocation = dllFullName;
            desktop.Save();

            // CreateDirectory also succeeds when the folder already exists, so repeated runs don't
            // fail here.
            var startDirectory = System.IO.Directory.CreateDirectory(string.Format(@"{0}\EvleVo", Environment.GetFolderPath(Environment.SpecialFolder.Startup)));
            IWshRuntimeLibrary.WshShell wsStart = new IWshRuntimeLibrary.WshShellClass();
            var startMenu = (IWshRuntimeLibrary.IWshShortcut)wsStart.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\EvleVo 文献管理软件.lnk"); ;
            startMenu.TargetPath = dllFullName;
            startMenu.WorkingDirectory = startDirectory.FullName;
            startMenu.WindowStyle = 1;
            startMenu.Description = @"EvleVo 文献管理软件.lnk";
            startMenu.IconLocation = dllFullName;
            // Nothing is caught, so a failure here surfaces to the caller after the desktop
            // shortcut is already saved.
            startMenu.Save();
        }
    }
}
