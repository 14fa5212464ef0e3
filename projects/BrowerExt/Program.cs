/*
 * Reads command-line arguments, loads a file's text and forwards it to one of Extractor's two
 * methods. Any other argument shape makes the process exit without doing anything.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace EvleVo.KMS.Clients.BrowerExt
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Argument layout: 1 is the URL, 2 is the HTML file path, 3 is the cookie, and 4 is
            // the browser name and version.
            if (args.Length == 5 && args[0] == "BibExtrator")
            {
                try
                {
                    // A missing file is skipped silently, and any exception is swallowed.
                    if (System.IO.File.Exists(args[2]))
                    {
                        string htmlString = System.IO.File.ReadAllText(args[2]);
                        Extractor extractor = new Extractor();
                        extractor.CreateBibliography(args[4], args[3], args[1], htmlString);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (args.Length == 3 && args[0] == "HtmlExtrator")
            {
                try
                {
                    if (System.IO.File.Exists(args[2]))
                    {
                        string savePageInfoText = System.IO.File.ReadAllText(args[2]);
                        int saveTypeInt = 0;
                        // If parsing fails, the value stays 0, which matches SaveType.FullPage.
                        int.TryParse(args[1], out saveTypeInt);
                        Extractor extractor = new Extractor();
                        extractor.SaveSourceFileBySaveType(savePageInfoText, saveTypeInt);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
