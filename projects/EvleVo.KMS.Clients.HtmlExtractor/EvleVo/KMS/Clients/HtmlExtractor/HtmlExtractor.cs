/*
 * Installer hooks that register the assembly for COM and add an Internet Explorer context-menu
 * entry. Commit and the static Install run RegAsm with /codebase, repoint the CLSID's
 * InprocServer32 to mscoree.dll, sweep old menu entries and write the current one. Rollback and
 * Uninstall use UnInstall to delete the menu keys and run RegAsm /unregister. RegAsm is located
 * under the Windows directory in the Framework folder matching the running runtime version.
 * IsSetupied reports whether the current user's menu entry exists.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace EvleVo.KMS.Clients.HtmlExtractor
{
    [RunInstallerAttribute(true)]
    public partial class HtmlExtractor : Installer
    {
        /// <summary>
        /// The MenuExt subkey name, which is also the text shown in the context menu. Renaming it
        /// leaves old entries that only the name sweep removes.
        /// </summary>
        private static string STRING_INTERNET_EXPLORER_MENU_EXT_NAME = "添加到 EvleVo ...";
        private static string ClassId = "DCA4FF81-B81E-4ADF-B6A8-886DEEFE3250";

        public HtmlExtractor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 安装
        /// </summary>
        /// <param name="dllFullName">Dll全名</param>
        public static void Install(string dllFullName)
        {
            #region 向系统注册此DLL

            var startInfo = new ProcessStartInfo();

            // GetWindowsDirectory writes into this 255-character buffer.
            StringBuilder windowsDirectory = new StringBuilder(255);
            Win32APIs.GetWindowsDirectory(windowsDirectory, 255);      
            // With Environment.Version 4.0.30319.42000, ToString(3) gives "4.0.30319", so the path
            // ends in Microsoft.NET\Framework\v4.0.30319\RegAsm.exe.
            startInfo.FileName =  Path.Combine( windowsDirectory.ToString(),                           
                   ("Microsoft.NET" + Path.DirectorySeparatorChar + "Framework" + Path.DirectorySeparatorChar + string.Format("v{0}", Environment.Version.ToString(3)) +                  
                            Path.DirectorySeparatorChar + "RegAsm.exe"));      
            // /codebase records the DLL's file path so COM can load it from the install folder.
            startInfo.Arguments = string.Format("\"{0}\" /codebase", dllFullName);
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            var process = Process.Start(startInfo);
            // Waits so the CLSID keys exist before the patch below. Start failures are not caught
            // here and propagate to Commit.
            process.WaitForExit();
            #endregion

            #region 修正COM注册并清除旧的IE菜单项
            try
            {
                // A missing CLSID key is skipped. Otherwise the default value becomes the full
                // path of mscoree.dll in the system directory.
                using (var key = Registry.ClassesRoot.OpenSubKey("CLSID\\{" + ClassId + "}\\InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (key != null)
                        key.SetValue("", Environment.SystemDirectory + Path.DirectorySeparatorChar + "mscoree.dll");
                }
                // This must run before the entry below is recreated, because that entry's name
                // also contains "EvleVo" and would be deleted. A failure anywhere in this block
                // is only logged and skips the steps after it.
                using (var menuKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    // GetSubKeyNames returns a snapshot array, so deleting inside the loop does
                    // not disturb the iteration.
                    foreach (var name in menuKey.GetSubKeyNames())
                    {
                        if (name.Contains("EvleVo"))
                        {
                            menuKey.DeleteSubKey(name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging lets installation continue to the menu registration.
                EventLogProcess.Write(ex);
            }
            #endregion

            #region 向IE注册

            // This step is outside any try, so a registry failure here aborts Install. For
            // C:\App\HtmlExtractor.dll the default value becomes
            // C:\App\BrowserExt\IEExtractor.htm.
            using (var key = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt\\" + STRING_INTERNET_EXPLORER_MENU_EXT_NAME,
                RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                key.SetValue("", Path.Combine(Path.GetDirectoryName(dllFullName), @"BrowserExt\IEExtractor.htm"));
                key.SetValue("Contexts", 0xF3, RegistryValueKind.DWord);
            }

            #endregion
        }

        /// <summary>
        /// 卸载
        /// </summary>
        /// <param name="dllFullName">Dll全名</param>
        public static void UnInstall(string dllFullName)
        {
            #region 清除IE注册

            try
            {
                // Passing false means a missing entry is not an error. The sweep below also
                // removes older entries whose names contain "EvleVo".
                Registry.CurrentUser.DeleteSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt\\" + STRING_INTERNET_EXPLORER_MENU_EXT_NAME, false);
                // CreateSubKey opens or creates the parent key, so the sweep never works on a null
                // key.
                using (var menuKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    foreach (var name in menuKey.GetSubKeyNames())
                    {
                        if (name.Contains("EvleVo"))
                        {
                            menuKey.DeleteSubKey(name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }

            #endregion

            #region 清除系统注册

            // This builds the same RegAsm path as Install.
            StringBuilder windowsDirectory = new StringBuilder(255);
            Win32APIs.GetWindowsDirectory(windowsDirectory, 255);
            var startInfo = new ProcessStartInfo()
            {
                FileName = Path.Combine(windowsDirectory.ToString(),
                ("Microsoft.NET" + Path.DirectorySeparatorChar + "Framework" + Path.DirectorySeparatorChar
            + string.Format("v{0}", Environment.Version.ToString(3)) + Path.DirectorySeparatorChar + "RegAsm.exe")),
                Arguments = string.Format(" \"{0}\" /unregister", dllFullName),
                WindowStyle = ProcessWindowStyle.Hidden
            };
            try
            {
                // A failure is only logged, so Rollback and Uninstall still reach their base
                // calls.
                Process.Start(startInfo).WaitForExit();
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }

            #endregion
        }

        /// <summary>
        /// Registration is deferred to Commit, and this override only runs the base installer.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            // The installer context supplies "assemblypath" as the full path of this assembly.
            Install(Context.Parameters["assemblypath"]);
            base.Commit(savedState);
        }

        public override void Rollback(IDictionary savedState)
        {
            // Runs even if Commit never registered anything, which is acceptable because UnInstall
            // tolerates missing keys and logs failures.
            UnInstall(Context.Parameters["assemblypath"]);
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            UnInstall(Context.Parameters["assemblypath"]);
            base.Uninstall(savedState);
        }

        /// <summary>
        /// Returns true only when the menu key exists under HKEY_CURRENT_USER. COM registration is
        /// not checked.
        /// </summary>
        public static bool IsSetupied()
        {
            var regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\MenuExt\\" + STRING_INTERNET_EXPLORER_MENU_EXT_NAME,
               RegistryKeyPermissionCheck.ReadSubTree);

            return regKey != null;
        }
    }
}
