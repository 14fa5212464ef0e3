/*
 * A help dialog form. The constructor points the embedded browser at a local HTML page under the
 * install path, if that file exists, and records where the CHM help file should be. Load shows the
 * first picture and copies the Setting.IsShowHelp flag into the checkbox, which writes it back on
 * every change. The two links swap the picture between two resource images. browser_NewWindow2
 * reads the browser's active element: anchors starting with "http:" are launched through the
 * registered http command, and "help.chm" anchors go to OpenChmDocument, which resolves the .chm
 * handler the same way and opens the page through an mk:@MSITStore path.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SHDocVw;
using MSHTML;
using System.Diagnostics;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Configuration;
using Microsoft.Win32;

namespace EvleVo.KMS.Clients.UI
{
    public partial class ShowHelpText : Form
    {
        /// <summary>
        /// Full path of Data\help.chm; OpenChmDocument only opens help when this file exists.
        /// </summary>
        string helpFilePath = string.Empty;
        public ShowHelpText()
        {
            InitializeComponent();
            this.Icon = global::EvleVo.KMS.Clients.UI.Resources.EvleVo;
            string pathtemp = Configuration.Configuration.InstallPath + "\\Data\\ShowHelpIndex.html";
            // Collapses doubled backslashes from the concatenation, e.g. InstallPath "C:\App\"
            // gives "C:\App\\Data\ShowHelpIndex.html", which becomes
            // "C:\App\Data\ShowHelpIndex.html".
            pathtemp = pathtemp.Replace(@"\\", @"\");
           
            if (File.Exists(pathtemp))
            {
                // The page is loaded only when the file exists; otherwise the browser keeps no Url
                // and shows nothing.
                webBrowser1.Url = new Uri("file:\\\\\\"+pathtemp);
            }
            helpFilePath = Path.Combine(Configuration.Configuration.InstallPath, "Data\\help.chm");
        }
        private bool isLoad = false;
        private void ShowHelpText_Load(object sender, EventArgs e)
        {
            pictureBox1.Image = global::EvleVo.KMS.Clients.UI.Resources.help;
            // Setting Checked here raises CheckedChanged, which writes the same value back to the
            // setting.
            checkBoxIsShow.Checked = Setting.IsShowHelp;
        }

        private void browser_NewWindow2(ref object ppDisp, ref bool Cancel)
        {
            // The active element of the current document is taken as the link the user triggered;
            // any element other than an anchor ends with a failure message.
            SHDocVw.WebBrowser browser = webBrowser1.ActiveXInstance as SHDocVw.WebBrowser;
            HTMLDocument document = browser.Document as HTMLDocument;
            IHTMLElement element = document.activeElement;

            string href = string.Empty;

            if (element.tagName == "A")
            {
                href = (element as IHTMLAnchorElement).href;
                // Encodes double quotes so the link stays inside a single quoted argument when it
                // is placed into the command line.
                href = href.Replace("\"", "%22");

                // Only links starting with "http:" or "help.chm" are handled; for any other href,
                // Cancel stays false and the browser opens its own window.
                if (href.StartsWith("http:"))
                {
                    try
                    {
                        // Reads the default value of the http open command; the third argument is
                        // returned when that value is absent.
                        string cmd = Registry.GetValue(@"HKEY_CLASSES_ROOT\http\shell\open\command", null, @"""C:\Program Files\Internet Explorer\IEXPLORE.EXE"" ""%1""") as string;
                        if (string.IsNullOrEmpty(cmd))
                        {
                            cmd = string.Format("\"{0}\" \"%1\"", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Internet Explorer\\iexplore.exe"));
                        }
                        if (!string.IsNullOrEmpty(cmd))
                        {
                            string args = string.Empty;
                            ProcessStartInfo psInfo = new ProcessStartInfo();
                            int indexOfArgs;
                            // Splits the command into executable and arguments, e.g.
                            // "\"C:\...\IEXPLORE.EXE\" \"%1\"": the closing quote is found from
                            // index 1, and adding 1 keeps both quotes in FileName and leaves "
                            // \"%1\"" as args.
                            if (cmd.StartsWith("\""))
                            {
                                indexOfArgs = cmd.IndexOf("\"", 1) + 1;
                            }
                            else
                            {
                                // For an unquoted command, the split happens after the first
                                // space, so FileName keeps a trailing space and contains no quote.
                                indexOfArgs = cmd.IndexOf(" ", 1) + 1;
                            }
                            if (indexOfArgs == -1)
                            {
                                psInfo.FileName = cmd;
                            }
                            else
                            {
                                psInfo.FileName = cmd.Substring(0, indexOfArgs);
                                args = cmd.Substring(indexOfArgs);
                            }
                            string browserPath = string.Empty;
                            // Strips the surrounding quotes. An unquoted FileName leaves
                            // browserPath empty, so File.Exists fails and the default iexplore.exe
                            // path is used.
                            if (psInfo.FileName.Contains("\""))
                            {
                                browserPath = psInfo.FileName.Substring(1, psInfo.FileName.Length - 2);
                            }
                            if (File.Exists(browserPath))
                            {
                                psInfo.FileName = browserPath;
                            }
                            else
                            {
                                psInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Internet Explorer\\iexplore.exe");
                            }
                            if (string.IsNullOrEmpty(args))
                            {
                                args = string.Empty;
                            }
                            if (args.Contains("%1"))
                            {
                                args = args.Replace("%1", href);
                            }
                            else
                            {
                                args = string.Format("{0} \"{1}\"", args, href);
                            }
                            // With shell execute off, FileName must be the executable itself,
                            // which is why the quotes were stripped above.
                            psInfo.UseShellExecute = false;
                            psInfo.Arguments = args;
                            Process.Start(psInfo);
                            // The browser's window is cancelled only after the process starts; an
                            // exception shows the message and leaves Cancel false.
                            Cancel = true;
                        }
                    }
                    catch
                    {
                        MessageBox.Show("无法打开");
                    }
                }
                else if (href.StartsWith("help.chm"))
                {
                    // The href still starts with "help.chm"; OpenChmDocument resolves it against
                    // the install Data folder.
                    OpenChmDocument(href); //取消新窗口的打开

                    Cancel = true;

                    return;
                }
            }
            else
            {
                MessageBox.Show("打开失败");
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            pictureBox1.Image = global::EvleVo.KMS.Clients.UI.Resources.help2;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            pictureBox1.Image = global::EvleVo.KMS.Clients.UI.Resources.help;
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void checkBoxIsShow_CheckedChanged(object sender, EventArgs e)
        {
            Setting.IsShowHelp = checkBoxIsShow.Checked;
        }

        /// <summary>
        /// 打开chm文件
        /// </summary>
        /// <param name="href"></param>
        private void OpenChmDocument(string href)
        {
            try
            {
                string cmd = null;
                // The default value of the .chm key names the file type whose open command is read
                // next; "chm.file" is returned when the value is absent.
                string key = Registry.GetValue(@"HKEY_CLASSES_ROOT\.chm", null, "chm.file") as string;
                if (!string.IsNullOrEmpty(key))
                {
                    /// @"HKEY_CLASSES_ROOT\chm.file\shell\open\command"
                    cmd = Registry.GetValue(string.Format(@"HKEY_CLASSES_ROOT\{0}\shell\open\command", key), null, @"""C:\WINDOWS\hh.exe"" %1").ToString();
                }
                // Also covers the case where the .chm key lookup returned nothing, so cmd was
                // never set.
                if (string.IsNullOrEmpty(cmd))
                {
                    cmd = string.Format("\"{0}\" \"%1\"", "C:\\WINDOWS\\hh.exe");
                }
                if (!string.IsNullOrEmpty(cmd))
                {
                    string args = string.Empty;
                    ProcessStartInfo psInfo = new ProcessStartInfo();
                    int indexOfArgs;
                    // Same executable/argument split as for the http command, with the same
                    // example results.
                    if (cmd.StartsWith("\""))
                    {
                        indexOfArgs = cmd.IndexOf("\"", 1) + 1;
                    }
                    else
                    {
                        indexOfArgs = cmd.IndexOf(" ", 1) + 1;
                    }
                    if (indexOfArgs == -1)
                    {
                        psInfo.FileName = cmd;
                    }
                    else
                    {
                        psInfo.FileName = cmd.Substring(0, indexOfArgs);
                        args = cmd.Substring(indexOfArgs);
                    }
                    string indexOfServer = string.Empty;
                    if (psInfo.FileName.Contains("\""))
                    {
                        indexOfServer = psInfo.FileName.Substring(1, psInfo.FileName.Length - 2);
                    }
                    // An unquoted or missing handler path falls back to the fixed hh.exe location.
                    if (File.Exists(indexOfServer))
                    {
                        psInfo.FileName = indexOfServer;
                    }
                    else
                    {
                        psInfo.FileName = "C:\\WINDOWS\\hh.exe";
                    }
                    if (string.IsNullOrEmpty(args))
                    {
                        args = string.Empty;
                    }
                    if (File.Exists(helpFilePath))
                    {
                        // E.g. href "help.chm" with InstallPath "C:\App" becomes
                        // "mk:@MSITStore:C:\App\Data\help.chm", the form hh.exe accepts for a page
                        // inside a CHM.
                        href = "mk:@MSITStore:" + Path.Combine(Configuration.Configuration.InstallPath, string.Format("Data\\{0}", href));
                        if (args.Contains("%1"))
                        {
                            args = args.Replace("%1", href);
                        }
                        else
                        {
                            args = string.Format("{0} \"{1}\"", args, href);
                        }
                        psInfo.UseShellExecute = false;
                        psInfo.Arguments = args;
                        Process.Start(psInfo);
                    }
                    else
                    {
                        MessageBox.Show("帮助文档已丢失", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch
            {
                // Any failure, such as a registry read or process start, ends here with a message
                // instead of an exception.
                MessageBox.Show(@"打开帮助文档出错，请手动在“帮助--在线帮助”中打开。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
