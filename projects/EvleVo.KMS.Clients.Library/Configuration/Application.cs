/*
 * Holds constants and read-only lookups with no state of its own. Each value is worked out on
 * every access, so the entry assembly and the current appSettings decide what callers get.
 */
using System.Configuration;
using System.Reflection;

namespace EvleVo.KMS.Clients.Configuration
{
    /// <summary>
    /// The client application: its version, the data-access assembly Business loads by name, and
    /// the service addresses from the program's .config file.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// As a const, its value is copied into each assembly that references it when that assembly
        /// is compiled.
        /// </summary>
        public const string DataProvider = "EvleVo.KMS.Clients.DataAccess";

        public static string Version
        {
            get
            {
                // GetEntryAssembly returns null when the process was started from unmanaged code,
                // such as a hosting add-in. The version then comes from this library's own
                // assembly.
                Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(Application).Assembly;
                return assembly.GetName().Version.ToString();
            }
        }

        public static class ServiceUris
        {
            /// <summary>
            /// Each address is read fresh from appSettings. A key missing from the .config yields
            /// null rather than an exception.
            /// </summary>
            public static string Synchronization { get { return ConfigurationManager.AppSettings["Synchronization"]; } }
            public static string FileTransfer { get { return ConfigurationManager.AppSettings["FileTransfer"]; } }
            public static string GroupUri { get { return ConfigurationManager.AppSettings["GroupUri"]; } }
            public static string ShareBibliographySyn { get { return ConfigurationManager.AppSettings["ShareBibliographySyn"]; } }
            public static string ShareFileSyn { get { return ConfigurationManager.AppSettings["ShareFileSyn"]; } }
            public static string ShareknowledgeCardSyn { get { return ConfigurationManager.AppSettings["ShareknowledgeCardSyn"]; } }
            public static string NoteTemplateSys { get { return ConfigurationManager.AppSettings["NoteTemplateSys"]; } }
            public static string TeamWorkSyn { get { return ConfigurationManager.AppSettings["TeamWorkSyn"]; } }
            public static string AutoUpdateBibliography { get { return ConfigurationManager.AppSettings["AutoUpdateBibliography"]; } }
            public static string JournalNameUpdate { get { return ConfigurationManager.AppSettings["JournalNameUpdate"]; } }
            public static string OnlineDatabaseUpdate { get { return ConfigurationManager.AppSettings["OnlineDatabaseUpdate"]; } }
        }
    }
}
