/*
 * Registers and removes a Word add-in during setup. Commit calls OfficeRegister with the install
 * folder and the current user's SID, while Rollback and Uninstall call OfficeUninstall.
 * OfficeRegister first clears an earlier RegAsm-based registration and offers to end any running
 * WINWORD processes. It then reads the installed Word version from the HKLM Office keys to pick a
 * path. Versions 9 to 11 get AddIn.dll written into HKCR and HKLM as a COM class by hand, and
 * later versions run the framework's RegAsm.exe on OfficeAddIn.dll and then add the Word Addins
 * entry. Office03Uninstall deletes the four key trees Office03Register creates, Office07Uninstall
 * undoes the RegAsm path, and both swallow their exceptions.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Configuration.Install;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.Office.Interop.Word;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling find and run this class, and ComVisible(false)
    /// keeps it out of the COM registration when RegAsm processes the assembly.
    /// </summary>
    [RunInstaller(true)]
    [ComVisible(false)]
    public class WordInstaller : Installer
    {
        private IContainer components;
        /// <summary>
        /// Removes the hand-written COM and Word add-in keys that Office03Register creates. All
        /// four deletions share one try, so if any of them throws (for instance because a key is
        /// already gone), the deletions after it are skipped and nothing is reported.
        /// </summary>
        public static void Office03Uninstall(string installPath, string userId)
        {
            try
            {
                Registry.ClassesRoot.DeleteSubKeyTree("AddIn.ISupportDotNet.1");
                Registry.ClassesRoot.DeleteSubKeyTree("AddIn.ISupportDotNet");
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Office\Word\Addins\AddIn.ISupportDotNet");
                Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}");
            }
            catch
            {

            }
        }
        /// <summary>
        /// This value and ClassId build both the Addins subkey name and the CLSID InprocServer32
        /// path, so Office07Register and Office07Uninstall must see the same values for removal to
        /// find what registration wrote.
        /// </summary>
        private static string STRING_EVLEVO_WORDADDIN_CLASS_NAME = "EvleVo.KMS.Clients.OfficeAddin.WordAddIn";//此处要与插件类的类名一致
        private static string ClassId = "9D06D9F4-6787-4009-B29B-B1598FCB549D";//此处要与插件类的GuID一致
        /// <summary>
        /// Reverses Office07Register in three separately guarded steps: it deletes the HKLM Addins
        /// entry, deletes the CLSID InprocServer32 key, then runs RegAsm /unregister on
        /// installPath\OfficeAddIn.dll. Each deletion is tried only after OpenSubKey finds the key,
        /// and each has its own catch, so a failure in one step still lets the next one run.
        /// </summary>
        public static void Office07Uninstall(string installPath, string userId)
        {
            try
            {
                string addInKey = @"Software\Microsoft\Office\Word\Addins\" + STRING_EVLEVO_WORDADDIN_CLASS_NAME;
                string classKey = @"CLSID\{" + ClassId + "}\\InprocServer32";
                try
                {
                    if (Registry.LocalMachine.OpenSubKey(addInKey, RegistryKeyPermissionCheck.ReadSubTree) != null)
                    {
                        Registry.LocalMachine.DeleteSubKeyTree(addInKey);
                    }
                }
                catch
                {

                }
                try
                {
                    if (Registry.ClassesRoot.OpenSubKey(classKey, RegistryKeyPermissionCheck.ReadSubTree) != null)
                    {
                        Registry.ClassesRoot.DeleteSubKeyTree(classKey);
                    }
                }
                catch
                {

                }
            }
            catch
            {

            }
            try
            {
                StringBuilder sb = new StringBuilder();
                Win32APIs.GetWindowsDirectory(sb, 255);
                ProcessStartInfo ps = new ProcessStartInfo();
                // The tool path is the Windows directory plus Microsoft.NET\Framework\v and
                // Environment.Version.ToString(3), which is major.minor.build of the running
                // runtime with the revision dropped. This way the RegAsm used matches the
                // framework the installer itself runs on.
                ps.FileName = Path.Combine(sb.ToString(), "Microsoft.NET" + Path.DirectorySeparatorChar + "Framework" + Path.DirectorySeparatorChar + string.Format("v{0}", Environment.Version.ToString(3)) + Path.DirectorySeparatorChar + "RegAsm.exe");
                ps.Arguments = string.Format(" \"{0}\" /unregister", installPath + "\\OfficeAddIn.dll");
                ps.WindowStyle = ProcessWindowStyle.Hidden;
                Process p = Process.Start(ps);
                // WaitForExit blocks until RegAsm finishes, so uninstall does not return while
                // unregistration is still running.
                p.WaitForExit();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Runs both removal paths whatever Word version is present, since the caller does not
        /// record which one registration used; each path catches its own errors.
        /// </summary>
        public static void OfficeUninstall(string installPath, string userId)
        {
            Office03Uninstall(installPath, userId);
            Office07Uninstall(installPath, userId);
        }
        /// <summary>
        /// Clearing the RegAsm-based registration first means a rerun over an existing install
        /// rewrites the Addins and CLSID entries rather than adding to old ones.
        /// </summary>
        public static void OfficeRegister(string installPath, string userId)
        {
            try
            {
                Office07Uninstall(installPath, userId);
            }
            catch
            {

            }
            Object Nothing = Missing.Value;
            // Word is found by the process name WINWORD. Choosing OK ends each of those processes,
            // while Cancel continues the install with Word still running.
            Process[] processes = Process.GetProcessesByName("WINWORD");
            if (processes != null && processes.Length > 0)
            {
                DialogResult dr = MessageBox.Show("安装程序检测到系统当中仍然有运行的" + "Word" + " 进程,除非重新启动系统,否则这将会导致" + "Word" + " 插件不能正常加载,是否需要安装程序帮您结束掉" + "Word" + " 进程?", "EvleVo 安装程序", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    // One try covers the whole loop, so if ending one process throws, the
                    // processes after it are left running.
                    try
                    {
                        foreach (Process proc in processes)
                        {
                            Win32APIs.TerminateProcess(Win32APIs.OpenProcess(1, false, proc.Id), 0);
                        }
                    }
                    catch
                    {

                    }
                }
            }
            // The dispatch uses the integer from GetWordVersion. For example, a registry subkey
            // "11.0" yields 11 and goes to Office03Register with AddIn.dll, and "12.0" yields 12
            // and goes to Office07Register with OfficeAddIn.dll. A result of 0 (no Word found) or
            // anything below 9 only shows the message and registers nothing.
            int version = GetWordVersion(userId);
            if (version < 9)
            {
                MessageBox.Show("EvleVo 1.3 中的参考文献自动形成功能目前只能支持Word2000及以上版本。当前计算机目前版本不满足软件要求，只能使用EvleVo的文件管理功能。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Question);
                return;
            }
            else if (version <= 11)
            {
                Office03Register(installPath + "\\AddIn.dll", userId);
            }
            else
            {
                Office07Register(installPath + "\\OfficeAddIn.dll", userId);
            }
        }

        /// <summary>
        /// Runs RegAsm with /codebase on the given DLL and waits for it. It then sets the CLSID
        /// InprocServer32 default value to mscoree.dll in the system directory and creates a subkey
        /// named after the add-in class under HKLM Word Addins, holding FriendlyName, LoadBehavior
        /// and CommandLineSafe. The RegAsm step is outside the try, so a failure to start it
        /// reaches the caller, while errors from the registry edits after it are swallowed.
        /// </summary>
        private static void Office07Register(string DllFullName, string userId)
        {
            ProcessStartInfo ps = new ProcessStartInfo();
            StringBuilder sb = new StringBuilder();
            Win32APIs.GetWindowsDirectory(sb, 255);
            ps.FileName = Path.Combine(sb.ToString(), "Microsoft.NET" + Path.DirectorySeparatorChar + "Framework" + Path.DirectorySeparatorChar + string.Format("v{0}", Environment.Version.ToString(3)) + Path.DirectorySeparatorChar + "RegAsm.exe");
            ps.Arguments = string.Format("\"{0}\" /codebase", DllFullName);
            ps.WindowStyle = ProcessWindowStyle.Hidden;
            Process p = Process.Start(ps);
            p.WaitForExit();
            try
            {
                // If RegAsm did not create this class key, OpenSubKey returns null and the value
                // is not written.
                using (RegistryKey currentUser = Registry.ClassesRoot.OpenSubKey(@"CLSID\{" + ClassId + "}\\InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (currentUser != null)
                    {
                        currentUser.SetValue("", Path.Combine(Environment.SystemDirectory, "mscoree.dll"));
                    }
                }
                // The Addins entry is written only when Word's Addins key already exists under
                // HKLM, because OpenSubKey does not create it, unlike the CreateSubKey call in
                // Office03Register.
                using (RegistryKey addinUser = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office\Word\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {

                    if (addinUser != null)
                    {
                        using (RegistryKey addin = addinUser.CreateSubKey(STRING_EVLEVO_WORDADDIN_CLASS_NAME, RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            addin.SetValue("FriendlyName", "EvleVo");
                            addin.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                            addin.SetValue("CommandLineSafe", 0, RegistryValueKind.DWord);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes the COM registration by hand instead of using RegAsm. It creates a CLSID entry
        /// whose InprocServer32 default points at DllFullName with Apartment threading, plus
        /// ProgID, TypeLib and version-independent ProgID subkeys. It also adds an HKLM Word Addins
        /// entry and HKCR ProgID keys that map both ProgID names back to the same CLSID. Nothing
        /// here is caught, so any registry failure passes up through OfficeRegister to Commit.
        /// </summary>
        private static void Office03Register(string DllFullName, string userId)
        {
            RegistryKey keyCLSIDs = Registry.ClassesRoot.OpenSubKey(@"CLSID", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyCLSIDs.SetValue("", "ISupportDotNet Class");
            RegistryKey keyContext1 = keyCLSIDs.CreateSubKey(@"{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyContext1.SetValue("", "ISupportDotNet Class", RegistryValueKind.String);
            RegistryKey keyIn = keyContext1.CreateSubKey("InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyIn.SetValue("", DllFullName, RegistryValueKind.String);
            keyIn.SetValue("ThreadingModel", "Apartment", RegistryValueKind.String);


            // ProgID holds the versioned name and VersionIndependentProgID holds the plain one.
            // The HKCR keys written below must use the same two names and CLSID so that lookups by
            // name resolve to this class.
            RegistryKey keyProgID = keyContext1.CreateSubKey("ProgID", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyProgID.SetValue("", "AddIn.ISupportDotNet.1", RegistryValueKind.String);

            RegistryKey keyProgrammable = keyContext1.CreateSubKey("Programmable", RegistryKeyPermissionCheck.ReadWriteSubTree);

            RegistryKey keyTypeLib = keyContext1.CreateSubKey("TypeLib", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyTypeLib.SetValue("", "{526A2D46-9A8A-4E87-B993-15B77B6FC11C}", RegistryValueKind.String);

            RegistryKey keyVersionIndependentProgID = keyContext1.CreateSubKey("VersionIndependentProgID", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyVersionIndependentProgID.SetValue("", "AddIn.ISupportDotNet", RegistryValueKind.String);

            // CreateSubKey opens Word's Addins key, or creates it when it does not exist yet.
            RegistryKey addinUser = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Office\Word\Addins", RegistryKeyPermissionCheck.ReadWriteSubTree);

            RegistryKey addin = addinUser.CreateSubKey("AddIn.ISupportDotNet", RegistryKeyPermissionCheck.ReadWriteSubTree);
            addin.SetValue("FriendlyName", "EvleVo Addin", RegistryValueKind.String);
            addin.SetValue("Description", "Example Software Co.", RegistryValueKind.String);
            addin.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
            addin.SetValue("CommandLineSafe", 0, RegistryValueKind.DWord);

            // HKCR\AddIn.ISupportDotNet resolves the version-independent name to the CLSID, and
            // its CurVer points at the versioned ProgID key created next.
            RegistryKey keyVersionIndependentProgID1 = Registry.ClassesRoot.CreateSubKey("AddIn.ISupportDotNet", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyVersionIndependentProgID1.SetValue("", "ISupportDotNet Class", RegistryValueKind.String);

            RegistryKey keyCLSID = keyVersionIndependentProgID1.CreateSubKey("CLSID", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyCLSID.SetValue("", "{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}", RegistryValueKind.String);


            RegistryKey keyCurVer = keyVersionIndependentProgID1.CreateSubKey("CurVer", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyCurVer.SetValue("", "AddIn.ISupportDotNet.1", RegistryValueKind.String);

            RegistryKey keyVersionIndependentProgID2 = Registry.ClassesRoot.CreateSubKey("AddIn.ISupportDotNet.1", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyVersionIndependentProgID2.SetValue("", "ISupportDotNet Class");

            RegistryKey keyCLSID1 = keyVersionIndependentProgID2.CreateSubKey("CLSID", RegistryKeyPermissionCheck.ReadWriteSubTree);
            keyCLSID1.SetValue("", "{E5875FA9-C903-4CE5-BDB5-3BC0E35932C2}");
        }

        /// <summary>
        /// Returns true when HKLM Word Addins\AddInSupport.SupportDotNet can be opened for reading,
        /// and false when OpenSubKey returns null.
        /// </summary>
        public static bool IsSetupied(string userId)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\AddInSupport.SupportDotNet", RegistryKeyPermissionCheck.ReadSubTree);
            return key != null;
        }
        /// <summary>
        /// Starts a Word instance through automation and reads its Version string; a major part
        /// above 11 returns true, so "11.0" gives false. The finally block quits that instance on
        /// both return paths.
        /// </summary>
        private static bool IsSetupiedServicePackage()
        {
            Object Nothing = Missing.Value;
            ApplicationClass WordApp = new ApplicationClass();
            Version ver = new Version(WordApp.Version);
            try
            {
                if (ver.Major > 11)
                {
                    return true;
                }
            }
            finally
            {
                WordApp.Quit(ref Nothing, ref Nothing, ref Nothing);
            }
            return false;
        }
        //获取宿主应用程序Process 的对象
        private System.Diagnostics.Process GetWordProcess()
        {
            // Returns the first process in GetProcesses order whose name is exactly WINWORD, or
            // null when none is running or the enumeration throws.
            System.Diagnostics.Process p = null;
            try
            {
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process process in processes)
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
        /// Scans HKLM\Software\Microsoft\Office for subkeys whose names parse as invariant-culture
        /// floats. Under each one it looks, ignoring case, for Word\InstallRoot with a Path value
        /// whose folder contains WINWORD.EXE. The first match in enumeration order wins and its
        /// number is truncated, so "11.0" returns 11. Subkeys with non-numeric names are skipped,
        /// and 0 comes back when the Office key is missing or no install is confirmed.
        /// </summary>
        public static int GetWordVersion(string userId)
        {

            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office"))
            {
                if (root != null)
                {
                    foreach (string key0 in root.GetSubKeyNames())
                    {
                        float ver = 0f;
                        if (float.TryParse(key0, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ver))
                        {
                            RegistryKey key1 = root.OpenSubKey(key0);
                            foreach (String key2 in key1.GetSubKeyNames())
                            {
                                if (key2.ToLower() == "word")
                                {
                                    RegistryKey key3 = key1.OpenSubKey(key2);
                                    foreach (string key in key3.GetSubKeyNames())
                                    {
                                        if (key.ToLower() == "installroot")
                                        {
                                            RegistryKey keyp = key3.OpenSubKey(key);
                                            string path = keyp.GetValue("Path", string.Empty) as string;
                                            if (!string.IsNullOrEmpty(path) && File.Exists(path + "\\WINWORD.EXE"))
                                            {
                                                return (int)ver;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office"))
            {
                if (root != null)
                {
                    foreach (string key0 in root.GetSubKeyNames())
                    {
                        float ver = 0f;
                        if (float.TryParse(key0, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ver))
                        {
                            RegistryKey key1 = root.OpenSubKey(key0);
                            foreach (String key2 in key1.GetSubKeyNames())
                            {
                                if (key2.ToLower() == "word")
                                {
                                    RegistryKey key3 = key1.OpenSubKey(key2);
                                    foreach (string key in key3.GetSubKeyNames())
                                    {
                                        if (key.ToLower() == "installroot")
                                        {
                                            RegistryKey keyp = key3.OpenSubKey(key);
                                            string path = keyp.GetValue("Path", string.Empty) as string;
                                            if (!string.IsNullOrEmpty(path) && File.Exists(path + "\\WINWORD.EXE"))
                                            {
                                                return (int)ver;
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
        /// <summary>
        /// Install only runs the base step; all registry work waits until Commit.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        /// <summary>
        /// Registration happens in Commit, after the files are in place. The directory of the
        /// assemblypath parameter is taken as the folder where AddIn.dll and OfficeAddIn.dll are
        /// expected, and the user argument is the SID that Win32APIs.GetUserSid returns for
        /// Environment.UserName.
        /// </summary>
        public override void Commit(IDictionary stateSaver)
        {
            OfficeRegister((new FileInfo(Context.Parameters["assemblypath"])).DirectoryName, Win32APIs.GetUserSid(Environment.UserName));
            base.Commit(stateSaver);
        }

        public override void Rollback(IDictionary savedState)
        {
            // Rollback uses the same removal as Uninstall, trying both registration paths.
            OfficeUninstall((new FileInfo(Context.Parameters["assemblypath"])).DirectoryName, Win32APIs.GetUserSid(Environment.UserName));
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            OfficeUninstall((new FileInfo(Context.Parameters["assemblypath"])).DirectoryName, Win32APIs.GetUserSid(Environment.UserName));
            base.Uninstall(savedState);
        }
        /// <summary>
        /// Disposes the designer container only when called from Dispose(true), then lets the base
        /// installer release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
