using System.Runtime.InteropServices;

namespace EvleVo.KMS.Clients.HtmlExtractor
{
    /// <summary>
    /// resultFlag means something only when the call returns 0, which CreateBibliography checks
    /// first.
    /// </summary>
    public class Win32Wrapper
    {
        /// <summary>
        ///  判断指定IE进程是否开启保护模式
        /// </summary>
        /// <param name="resultFlag">是否开启保护模式   true开启   false未开启</param>
        /// <returns>成功返回0</returns>
        [DllImport("Ieframe.dll")]
        public static extern int IEIsProtectedModeProcess(out bool resultFlag);
    }
}
