/*
 * Tests the client's start wizard and its update packets. The wizard test copies a known database
 * into the current user's data folder. It then loads ShowHelpText twice, each time as a fresh
 * start, and checks that the saved tick comes back. The packet test builds temporary install and
 * update folders and starts the local server under mono on a free port. It points the registry's
 * ApplicationPath at the install folder, then downloads, sets up and partly reverts a packet. Its
 * finally block kills the server, restores the registry value and deletes the folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI;
using EvleVo.KMS.Clients.Updating;
using User = Ixririo.EvleVo.Model.User;
using Microsoft.Win32;
using Xunit;

namespace EvleVo.Tests
{
    [Collection("Database")]
    public class UpdatingTests
    {
        /// <summary>The start wizard (ShowHelpText) comes up at each start until its tick is set; it shows the tick saved.</summary>
        [Fact]
        public void StartWizardKeepsItsNotAgainTickForTheNextStart()
        {
            // A current user is needed for the per-user data folder; an existing one is kept.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "wizard" };
            string database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            // Overwrites the user's database, so the wizard starts from the known state asserted
            // next.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(UpdatingTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
            try
            {
                Assert.False(Setting.IsShowHelp);
                // Two passes stand for two starts: the first expects the box clear and ticks it,
                // the second expects it ticked and clears it.
                foreach (bool tick in new[] { true, false })
                    using (ShowHelpText wizard = new ShowHelpText())
                    {
                        // The form is never shown, so its Load handler is called directly to read
                        // the saved setting into the box.
                        typeof(ShowHelpText).GetMethod("ShowHelpText_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, new object[] { null, EventArgs.Empty });
                        CheckBox notAgain = (CheckBox)typeof(ShowHelpText).GetField("checkBoxIsShow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
                        Assert.Equal(!tick, notAgain.Checked); // as saved by the start before
                        notAgain.Checked = tick;
                        // Changing the tick saves at once, with no close or confirm step.
                        Assert.Equal(tick, Setting.IsShowHelp);
                    }
            }
            finally
            {
                // Removes the whole user data folder, not just the database.
                Directory.Delete(Path.GetDirectoryName(database), true);
            }
        }

        [Fact]
        public void PacketBuiltFromFilesIsDownloadedSetUpAndReverted()
        {
            string root = Path.Combine(Path.GetTempPath(), "UpdatingTests-" + Guid.NewGuid().ToString("N"));
            string install = Path.Combine(root, "install"), updates = Path.Combine(root, "updates");
            Directory.CreateDirectory(install);
            Directory.CreateDirectory(Path.Combine(updates, "2.0"));
            File.WriteAllText(Path.Combine(install, "App.dll"), "old");
            File.WriteAllText(Path.Combine(updates, "2.0", "App.dll"), "new");
            File.WriteAllText(Path.Combine(updates, "2.0", "Data.xml"), "<data/>");

            int port = TestServer.FreePort();
            string server = Path.Combine(Path.GetDirectoryName(typeof(Service).Assembly.Location), "EvleVo.LocalServer.exe");
            // One port serves both the updates and the licence endpoints.
            Process process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --data \"{1}\" --user u:p --updates \"{2}\" --port {3} --licence-port {3}",
                server, Path.Combine(root, "data"), updates, port)) { UseShellExecute = false });

            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\EvleVo\KMS");
            object path = key.GetValue("ApplicationPath");
            // The old value is kept so the finally block can put it back.
            key.SetValue("ApplicationPath", install);
            try
            {
                // Waits at most about ten seconds (100 × 100 ms); if the server never answers, the
                // download below fails instead.
                for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
                Service service = new Service();
                service.DownloadSP("http://127.0.0.1:" + port + "/GetUpdate.ashx?Uri=\\EvleVo\\Package\\EvleVo-2.0.zip&Product=EvleVo", m => { });
                Assert.True(service.ExistsSP());

                // Before the last file the first is set up and backed up: take what it holds, then revert it.
                string setUp = null, result = null;
                service.SetupSP(m => result = m, (m, current, all) =>
                {
                    // With App.dll and Data.xml, all is 2, so this fires once, when current is 1.
                    if (current == all - 1) { setUp = File.ReadAllText(Path.Combine(install, "App.dll")); service.Revert(); }
                });
                Assert.Equal("更新完成", result);
                Assert.Equal("new", setUp);
                // Revert restored only what had been set up so far, and Data.xml, set up
                // afterwards, remains.
                Assert.Equal("old", File.ReadAllText(Path.Combine(install, "App.dll")));
                Assert.Equal("<data/>", File.ReadAllText(Path.Combine(install, "Data.xml")));
                Assert.False(service.ExistsSP());
            }
            finally
            {
                process.Kill();
                // Removes the value if it was absent before, so the machine is not left pointing
                // at the deleted folder.
                if (path == null) key.DeleteValue("ApplicationPath", false); else key.SetValue("ApplicationPath", path);
                key.Close();
                Directory.Delete(root, true);
            }
        }

        static bool Listening(int port)
        {
            // Any refused connection counts as not yet listening.
            try { new TcpClient("127.0.0.1", port).Close(); return true; }
            catch (SocketException) { return false; }
        }
    }
}
