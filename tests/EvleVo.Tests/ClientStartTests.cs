using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI;
using Ixririo.EvleVo.Model;
using Xunit;
using File = System.IO.File;

namespace EvleVo.Tests
{
    /// <summary>The main client's start: signing in at the server, then the first use making the user's data.</summary>
    [Collection("Database")]
    public class ClientStartTests : IDisposable
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(ClientStartTests).Assembly.Location);
        readonly string root = Path.Combine(Path.GetTempPath(), "ClientStartTests-" + Guid.NewGuid().ToString("N"));
        readonly int port;
        readonly Process server;

        public ClientStartTests()
        {
            Directory.CreateDirectory(root);
            port = TestServer.FreePort();
            File.WriteAllText(Path.Combine(root, "client.config"), File.ReadAllText(Path.Combine(Bin, "EvleVo.exe.config")).Replace("127.0.0.1:8731", "127.0.0.1:" + port));
            server = TestServer.Start(string.Format("--data \"{0}\" --user starter{1}:pw --port {1} --licence-port {1}", root, port), port);
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(root, true);
            string user = ConfigurationTools.GetUserData(new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("EvleVo.LocalServer user starter" + port))));
            Directory.Delete(user, true);
            File.Delete(Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb"));
        }

        [Fact]
        public void SignInRefusesAWrongPasswordAndTheFirstUseMakesAWorkingDatabase()
        {
            AppDomain domain = StartClient(Run);
            string error = (string)domain.GetData("error");
            AppDomain.Unload(domain);
            Assert.True(error == null, error);
        }

        static void Run()
        {
            try
            {
                string account = (string)AppDomain.CurrentDomain.GetData("account");
                Assert.Equal(InvalidUserType.PasswordInvalid, Assert.Throws<InvalidUserException>(() => SignIn.SignInAccount(account, "wrong")).Type);

                User user = SignIn.SignInAccount(account, "pw");
                Assert.Equal(new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("EvleVo.LocalServer user " + account))), user.UserId);
                Assert.Equal(36, UserContext.SessionId.Length);

                // The first use, as Program.Main runs it: the system data is put in place, then the
                // user's database is made and brought to the current version.
                File.Copy(Path.Combine(Bin, "Data", "SystemData.nfdb"), Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb"), true);
                UserContext.Current = user;
                Directory.Delete(ConfigurationTools.GetUserData(user.UserId), true);
                Assert.False(user.Exists());
                user.Create();
                EvleVo.KMS.Clients.Business.InitialData.ExportDatabaseUser();
                EvleVo.KMS.Clients.RenewDatabase.RenewDatabaseProcess.Process();
                Assert.True(user.Exists());
                Assert.Empty(new EvleVo.KMS.Clients.Business.FolderBLL().Display());
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("error", e.ToString());
            }
        }

        [Fact]
        public void TheResolverRenewalThreadEndsWhenTheClientQuits()
        {
            // At exit Mono aborts the background threads and waits for them, as unloading a domain does.
            AppDomain domain = StartClient(StartRenewal);
            Assert.True(domain.GetData("error") == null, (string)domain.GetData("error"));
            Thread unload = new Thread(() => AppDomain.Unload(domain)) { IsBackground = true };
            unload.Start();
            Assert.True(unload.Join(20000), "the renewal thread still holds the client");
        }

        /// <summary>The client's sign-in and first use (Run), then the resolver renewal as the main window's start runs it.</summary>
        static void StartRenewal()
        {
            Run();
            EvleVo.KMS.Clients.Business.ResolversRenewal.Process();
            Thread.Sleep(3000);
        }

        /// <summary>The client in a domain of its own, with its settings pointed at this test's server, running one step.</summary>
        AppDomain StartClient(CrossAppDomainDelegate step)
        {
            AppDomain domain = AppDomain.CreateDomain("client", null, new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = Path.Combine(root, "client.config") });
            domain.SetData("account", "starter" + port);
            domain.DoCallBack(step);
            return domain;
        }
    }
}
