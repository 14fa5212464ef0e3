// Stand-in of the sign-in server's IAuthentication over Remoting (TCP, binary: Mono's SOAP formatter can't read a User back) on 127.0.0.1: the users are the names given with --user, with the ids EvleVo.LocalServer gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Cryptography;
using System.Text;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.RemoteCallInterface;

namespace EvleVo.AuthenticationServer
{
    public class AuthenticationService : MarshalByRefObject, IAuthentication
    {
        public static readonly List<User> Users = new List<User>();

        public static int Main(string[] args)
        {
            int port = 8734;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--user")
                {
                    // NAME or NAME:PASSWORD, as EvleVo.LocalServer takes them; the id is the one it makes from the name.
                    string name = args[i + 1].Split(':')[0];
                    Users.Add(new User
                    {
                        UserId = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("EvleVo.LocalServer user " + name.ToLowerInvariant()))),
                        UserIdInt = Users.Count + 1,
                        Username = name,
                        FullName = name
                    });
                }
            }
            if (Users.Count == 0)
            {
                Console.Error.WriteLine("usage: mono EvleVo.AuthenticationServer.exe --user NAME[:PASSWORD] [--user ...] [--port 8734]");
                return 2;
            }
            IDictionary properties = new Hashtable();
            properties["port"] = port;
            properties["bindTo"] = "127.0.0.1";
            ChannelServices.RegisterChannel(new TcpServerChannel(properties, null), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(AuthenticationService), "Authentication.rem", WellKnownObjectMode.Singleton);
            Console.WriteLine("IAuthentication at tcp://127.0.0.1:{0}/Authentication.rem", port);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public User GetUserByUserId(Guid userId, RequestSecurity security)
        {
            return Users.FirstOrDefault(u => u.UserId == userId);
        }

        public User getUserByUserIdInt(int userIdInt)
        {
            return Users.FirstOrDefault(u => u.UserIdInt == userIdInt);
        }

        public User GetUserByAccount(string account, RequestSecurity security)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Username, account, StringComparison.OrdinalIgnoreCase));
        }
    }
}
