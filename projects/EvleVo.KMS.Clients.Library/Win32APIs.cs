/*
 * Declares the Windows calls for windows, shell file icons, the Windows folder and ending
 * processes, plus two helpers: an account-to-SID lookup and the client service port. The six
 * window calls are private externs behind public wrappers. Each wrapper catches TypeLoadException,
 * the base of DllNotFoundException and EntryPointNotFoundException, and answers false or
 * IntPtr.Zero. Callers therefore treat "no user32" the same as "no such window". The shell and
 * kernel32 calls are exposed raw, without that guard.
 */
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
        /// <summary>
        /// These values are ShowWindow's nCmdShow codes and are passed straight to the native call.
        /// </summary>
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

        /// <summary>
        /// SHGFI_ICON combined with SHGFI_SMALLICON asks SHGetFileInfo for the small icon in hIcon.
        /// PROCESS_TERMINATE is the access right that OpenProcess must be given before
        /// TerminateProcess may use the handle.
        /// </summary>
        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_SMALLICON = 0x1;
        public const uint PROCESS_TERMINATE = 0x1;

        /// <summary>
        /// The layout must match the shell's structure. CharSet.Auto agrees with SHGetFileInfo's
        /// CharSet, so both strings marshal in the same width: 260 characters for the display name
        /// and 80 for the type name.
        /// </summary>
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

        // The window calls hand on to user32; where it doesn't exist (Mono on Linux) they do
        // nothing and answer as for a window that isn't there.
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool NativeSetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool NativeShowWindow(IntPtr hWnd, WindowState nCmdShow);

        /// <summary>
        /// The native function returns a BOOL, received here as IntPtr. Nonzero means minimized,
        /// which is why callers compare the result with IntPtr.Zero.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern IntPtr NativeIsIconic(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "FindWindow")]
        private static extern IntPtr NativeFindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "BringWindowToTop")]
        private static extern bool NativeBringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Only load failures are caught. Any other exception from the native call reaches the
        /// caller.
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            try { return NativeSetForegroundWindow(hWnd); } catch (TypeLoadException) { return false; }
        }

        public static bool ShowWindow(IntPtr hWnd, WindowState nCmdShow)
        {
            try { return NativeShowWindow(hWnd, nCmdShow); } catch (TypeLoadException) { return false; }
        }

        public static IntPtr IsIconic(IntPtr hWnd)
        {
            // Without user32 the answer is Zero, which reads as "not minimized".
            try { return NativeIsIconic(hWnd); } catch (TypeLoadException) { return IntPtr.Zero; }
        }

        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            // Zero means no window was found, whether the search ran or could not run.
            try { return NativeFindWindow(lpClassName, lpWindowName); } catch (TypeLoadException) { return IntPtr.Zero; }
        }

        public static bool BringWindowToTop(IntPtr hWnd)
        {
            try { return NativeBringWindowToTop(hWnd); } catch (TypeLoadException) { return false; }
        }

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            try { return NativeSendMessage(hWnd, msg, wParam, lParam); } catch (TypeLoadException) { return IntPtr.Zero; }
        }

        /// <summary>
        /// cbFileInfo should be the marshalled size of SHFILEINFO. The icon handle returned in
        /// hIcon belongs to the caller.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// Returns the number of characters written, or the size required when uSize is too small,
        /// and 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetWindowsDirectory(StringBuilder lpBuffer, int uSize);

        /// <summary>
        /// Returns IntPtr.Zero when the process cannot be opened with the requested access.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("kernel32.dll")]
        public static extern bool TerminateProcess(IntPtr hProcess, uint uExitCode);

        /// <summary>
        /// The SID of a Windows account, as the key of its registry hive under HKEY_USERS.
        /// </summary>
        public static string GetUserSid(string userName)
        {
            try
            {
                // Translate throws IdentityNotMappedException for any name it cannot map, so on
                // Windows an unknown account also yields the bare name.
                return new NTAccount(userName).Translate(typeof(SecurityIdentifier)).Value;
            }
            catch (IdentityNotMappedException)
            {
                // No Windows accounts (Mono on Linux): the user's hive is keyed by the name.
                return userName;
            }
        }

        public static int GetClientServicePort()
        {
            // Reads the static ClientServicesPort held by ShareDataRW.
            return ShareDataRW.ClientServicesPort;
        }
    }
}
