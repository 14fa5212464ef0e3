/*
 * Setup-time installer that registers and removes the add-in for Word. Setup calls Install and
 * then Commit. Commit passes the install directory, taken from the "assemblypath" context
 * parameter, and the current user's SID to OfficeRegister; Rollback and Uninstall pass the same
 * values to OfficeUninstall. Office03Register writes the COM class, ProgID and Word Addins keys
 * for an in-process add-in, and Office03Uninstall deletes the same four key trees. GetWordVersion
 * searches the registry for an Office version that has Word installed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.GetStyleDialog;
using EvleVo.KMS.Clients.UI;
using EvleVo.KMS.Clients.OfficeAddin.UI;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Tray;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Globalization;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// office02---07插件安装类
    /// </summary>
    [RunInstaller(true)]
    [ComVisible(false)]
    public class WordInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;

        #region Constants ...
        /// <summary>
        /// These values equal the ProgId and Guid attributes on WordAddIn. Keep both sides equal if
        /// either one changes.
        /// </summary>
        private static string STRING_EVLEVO_WORDADDIN_CLASS_NAME = "EvleVo.KMS.Clients.OfficeAddin.WordAddIn";
        private static string ClassId = "9D06D9F4-6787-4009-B29B-B1598FCB549D"; 
        #endregion

        #region Form Method
        /// <summary>
        /// 卸载注册表信息
        /// </summary>
        /// <param name="installPath"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static void Office03Uninstall(string installPath, string userId)
        {
            try
            {

                // All four deletes share one try block. DeleteSubKeyTree throws ArgumentException
                // for a missing key, so the first missing tree stops the deletes that follow, and
                // the error is swallowed.
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree("AddIn.ISupportDotNet.1");
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree("AddIn.ISupportDotNet");
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Office\Word\Addins\AddIn.ISupportDotNet");
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}");
            }
            catch { }            
        }

        public static void Office07Uninstall(string installPath, string userId)
        {
            
        }

        public static void OfficeUninstall(string installPath, string userId)
        {
        }

        public static void OfficeRegister(string installPath, string userId)
        {
        }

        private static void Office07Register(string DllFullName, string userId)
        {
        }

        #endregion
        /// <summary>
        /// Registers the COM class under a fixed CLSID that differs from ClassId, with the ProgID
        /// AddIn.ISupportDotNet.1 and the version-independent ProgID AddIn.ISupportDotNet.
        /// DllFullName becomes the InprocServer32 default value. Writing to HKEY_CLASSES_ROOT and
        /// HKEY_LOCAL_MACHINE needs administrative rights; without them these calls throw.
        /// Office03Uninstall removes exactly these trees, so keep the two methods in step.
        /// </summary>
        private static void Office03Register(string DllFullName, string userId)
        {
            RegistryKey local = Registry.ClassesRoot.OpenSubKey("CLSID",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            local.SetValue("", "ISupportDotNet Class");
            RegistryKey addinKey = local.CreateSubKey("{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}",
                RegistryKeyPermissionCheck.ReadWriteSubTree);

            //register key for Word ProgID
            addinKey.SetValue("",
                "ISupportDotNet Class",
                RegistryValueKind.String);

            RegistryKey ipsKey = addinKey.CreateSubKey("InprocServer32",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            ipsKey.SetValue(string.Empty, //"Default" Key,
                DllFullName,
                RegistryValueKind.String);
            // The Apartment threading model has COM create the object in a single-threaded
            // apartment.
            ipsKey.SetValue("ThreadingModel",
                "Apartment",
                RegistryValueKind.String);

            RegistryKey progkKey = addinKey.CreateSubKey("ProgID",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            progkKey.SetValue(string.Empty, //"Default" Key
                "AddIn.ISupportDotNet.1",
                RegistryValueKind.String);

            addinKey.CreateSubKey("Programmable",
                RegistryKeyPermissionCheck.ReadWriteSubTree);

            RegistryKey tlKey = addinKey.CreateSubKey("TypeLib",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            tlKey.SetValue(string.Empty, //"Default" Key
                "{526A2D46-9A8A-4E87-B993-15B77B6FC11C}",
                RegistryValueKind.String);

            RegistryKey vindepKey = addinKey.CreateSubKey("VersionIndependentProgID",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            vindepKey.SetValue(string.Empty, //"Default" Key
                "AddIn.ISupportDotNet", RegistryValueKind.String);

            // CreateSubKey opens Word's Addins key, or creates it when it does not exist yet.
            RegistryKey WordKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Office\Word\Addins",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            RegistryKey AddInKey = WordKey.CreateSubKey("AddIn.ISupportDotNet",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            // These values go under Word's Addins key. LoadBehavior and CommandLineSafe are stored
            // as DWORD numbers.
            AddInKey.SetValue("FriendlyName", "EvleVo Addin", RegistryValueKind.String);
            AddInKey.SetValue("Description", "示例信息技术有限公司", RegistryValueKind.String);
            AddInKey.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
            AddInKey.SetValue("CommandLineSafe", 0, RegistryValueKind.DWord);

            // Both ProgIDs point to the same CLSID, and CurVer maps the version-independent name
            // to the .1 name, so either name resolves to the class registered above.
            RegistryKey ProgIDKey1 = Registry.ClassesRoot.CreateSubKey("AddIn.ISupportDotNet",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            ProgIDKey1.SetValue(string.Empty, "ISupportDotNet Class", RegistryValueKind.String);
            RegistryKey CLSIDKey1 = ProgIDKey1.CreateSubKey("CLSID",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            CLSIDKey1.SetValue(string.Empty, "{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}", RegistryValueKind.String);
            RegistryKey CurVerKey1 = ProgIDKey1.CreateSubKey("CurVer",
                RegistryKeyPermissionCheck.ReadWriteSubTree);
            CurVerKey1.SetValue(string.Empty, "AddIn.ISupportDotNet.1", RegistryValueKind.String);

            RegistryKey ProgIDKey = Registry.ClassesRoot.CreateSubKey("AddIn.ISupportDotNet.1",
                RegistryKeyPermissionCheck.ReadWriteSubTree);

            ProgIDKey.SetValue("", "ISupportDotNet Class");
            RegistryKey CLSIDKey = ProgIDKey.CreateSubKey("CLSID",
                RegistryKeyPermissionCheck.ReadWriteSubTree);

            CLSIDKey.SetValue("", "{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}");
        }
        #region Other method

        /// <summary>
        /// 根据注册表或进程名判断是否已经安装
        /// </summary>
        /// <returns></returns>
        public static bool IsSetupied(string userId)
        {
            return true;
        }

        private static bool IsSetupiedServicePackage()
        {
            return false;
        }

        /// <summary>
        /// Returns the first running process named exactly WINWORD. It returns null when none is
        /// running or when the process list cannot be read.
        /// </summary>
        private Process GetWordProcess()
        {
            Process p = null;
            try
            {
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes)
                {
                    if (process.ProcessName == "WINWORD") 
                    {
                        p = process;
                        break;
                    }
                }
            }
            catch
            {

            }

            return p;
        }

        /// <summary>
        /// 获得word的版本
        /// </summary>
        /// <returns>      3：2002，word 10.0
        //       8：97，word 8.0
        //       9：2000，word 9.0
        //       11：2003，word 11.0
        //       12：2007，word 12.0
        //       14：2010，word 14.0
        //       15: 2013？
        /// </returns>
        public static int GetWordVersion(string userId)
        {
            // Subkeys whose names parse as numbers under the invariant culture, such as "12.0",
            // are treated as versions. A version counts only if its Word\InstallRoot key has a
            // Path under which WINWORD.EXE exists. The integer part is returned, so "12.0" gives
            // 12. The first match in registry enumeration order wins, not the highest version.
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Office"))
            {
                if (rk != null)
                {
                    foreach (string word in rk.GetSubKeyNames())
                    {
                        float vvv = 0;
                        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out vvv))
                        {
                            RegistryKey r1 = rk.OpenSubKey(word);
                            foreach (string name1 in r1.GetSubKeyNames())
                            {
                                // Names are lowercased, so "Word" and "InstallRoot" match in any
                                // letter case.
                                if (name1.ToLower() == "word")
                                {
                                    RegistryKey r2 = r1.OpenSubKey(name1);
                                    foreach (string name2 in r2.GetSubKeyNames())
                                    {
                                        if (name2.ToLower() == "installroot")
                                        {
                                            RegistryKey r3 = r2.OpenSubKey(name2);
                                            string filepath = r3.GetValue("Path", string.Empty) as string;
                                            if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath + "\\WINWORD.EXE")){
                                                return (int)(vvv);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            RegistryKey rkr = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Office");
            try
            {
                if (rkr != null)
                {
                    foreach (string word in rkr.GetSubKeyNames())
                    {
                        float vvv = 0;
                        if (float.TryParse(word, out vvv))
                        {
                            RegistryKey r1 = rkr.OpenSubKey(word);
                            foreach (string name1 in r1.GetSubKeyNames())
                            {
                                if (name1.ToLower() == "word")
                                {
                                    RegistryKey r2 = r1.OpenSubKey(name1);
                                    foreach (string name2 in r2.GetSubKeyNames())
                                    {
                                        if (name1.ToLower() == "installroot")
                                        {
                                            RegistryKey r3 = r2.OpenSubKey(name1);
                                            string filepath = r3.GetValue("Path", string.Empty) as string;
                                            if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath + "\\WINWORD.EXE"))
                                            {
                                                return (int)(vvv);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The second key handle is disposed in finally, so it is released even when a
                // registry call throws.
                if (rkr != null)
                {
                    ((IDisposable)rkr).Dispose();
                }
            }
            // 0 means the Office key is absent or no version with an existing WINWORD.EXE was
            // found.
            return 0;
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        public override void Commit(System.Collections.IDictionary stateSaver)
        {
            // The installer infrastructure sets "assemblypath" to this assembly's full path, and
            // DirectoryName reduces it to the install folder. The SID is looked up for the account
            // running setup.
            OfficeRegister(new FileInfo(this.Context.Parameters["assemblypath"]).DirectoryName,
                EvleVo.KMS.Clients.Win32APIs.GetUserSid(System.Environment.UserName));

            base.Commit(stateSaver);
        }

        public override void Rollback(System.Collections.IDictionary savedState)
        {
            // Rollback runs when installation fails, and it applies the same removal as Uninstall.
            OfficeUninstall(new FileInfo(this.Context.Parameters["assemblypath"]).DirectoryName,
                EvleVo.KMS.Clients.Win32APIs.GetUserSid(System.Environment.UserName));

            base.Rollback(savedState);
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            OfficeUninstall(new FileInfo(this.Context.Parameters["assemblypath"]).DirectoryName,
                EvleVo.KMS.Clients.Win32APIs.GetUserSid(System.Environment.UserName));

            base.Uninstall(savedState);
        }
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的,不要使用代码编辑器修改。 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion


        #endregion
    }
}
