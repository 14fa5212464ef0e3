using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// The Windows calls of the client and its helper programs (user32, shell32, kernel32).
    /// </summary>
    public static class Win32APIs
    {
        public enum WindowState
        {
            SW_SHOWMAXIMIZED = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_MINIMIZE = 6
        }

        public enum Productes
        {
            EvleVoProduct
        }

        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_SMALLICON = 0x1;
        public const uint PROCESS_TERMINATE = 0x1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, WindowState nCmdShow);

        [DllImport("user32.dll")]
        public static extern IntPtr IsIconic(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetWindowsDirectory(StringBuilder lpBuffer, int uSize);

        [DllImport("kernel32.dll")]
        public static extern IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("kernel32.dll")]
        public static extern bool TerminateProcess(IntPtr hProcess, uint uExitCode);

        /// <summary>
        /// The SID of a Windows account, as the key of its registry hive under HKEY_USERS.
        /// </summary>
        public static string GetUserSid(string userName)
        {
            return new NTAccount(userName).Translate(typeof(SecurityIdentifier)).Value;
        }

        public static int GetClientServicePort()
        {
            return ShareDataRW.ClientServicesPort;
        }
    }
}
