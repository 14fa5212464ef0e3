// The start of Updating.exe, as the client and Configuration call it.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace EvleVo.KMS.Clients.Updating
{
    static class Program
    {
        /// <summary>
        /// setup: installs the downloaded packet; /q: quietly downloads the packet of a newer version (the client offers
        /// to install it on its next start); true/false or a version: records AutoUpdate or Version (Configuration's
        /// setters); no argument: the update wizard.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string arg = args.Length > 0 ? args[0] : string.Empty;
            bool autoUpdate;
            if (arg == "setup" || arg.StartsWith("newinstaller"))
                Application.Run(new Setup { UpdateSetup = string.Join(" ", args) });
            else if (arg == "/q")
            {
                Service service = new Service();
                string url = service.GetDownloadURL().Split(new string[] { "\uE666\uE666" }, StringSplitOptions.None)[0];
                if (url.Contains("\\EvleVo\\Package"))
                    service.DownloadSP(string.Format(Configuration.DownloadUrl, url, "EvleVo"), message => { });
            }
            else if (bool.TryParse(arg, out autoUpdate))
                SetValue("AutoUpdate", autoUpdate.ToString());
            else if (arg.Length > 0)
                SetValue("Version", arg);
            else
                Application.Run(new SystemUpdate());
        }

        static void SetValue(string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\EvleVo\KMS"))
                key.SetValue(name, value);
        }
    }
}
