// Local replacement of the sign-in server: a plain stand-in that accepts only the accounts given on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Ixririo.EvleVo.Model;
using File = System.IO.File;

namespace EvleVo.LocalServer
{
    public class Account
    {
        public string Name, Password;
        public Guid Id;
        public int IdInt;

        public User ToUser()
        {
            return new User { UserId = Id, UserIdInt = IdInt, Username = Name, FullName = Name, Email = Name.Contains("@") ? Name : string.Empty };
        }
    }

    public static class Accounts
    {
        public static readonly List<Account> All = new List<Account>();
        static readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
        static string sessionsFile;

        public static void Init(List<string> users)
        {
            foreach (string user in users)
            {
                int colon = user.IndexOf(':');
                string name = user.Substring(0, colon);
                // The user id stays the same across restarts: it is made from the name.
                byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("EvleVo.LocalServer user " + name.ToLowerInvariant()));
                All.Add(new Account { Name = name, Password = user.Substring(colon + 1), Id = new Guid(hash), IdInt = All.Count + 1 });
            }
            sessionsFile = Path.Combine(Program.DataDir, "sessions.txt");
            if (File.Exists(sessionsFile))
                foreach (string line in File.ReadAllLines(sessionsFile))
                {
                    string[] parts = line.Split(' ');
                    if (parts.Length == 2) Sessions[parts[0]] = parts[1];
                }

            NFProtocol.On("SignIn", p =>
            {
                var account = Check(p.Str("username"), p.Str("password"));
                string sessionId = Guid.NewGuid().ToString();
                Sessions[sessionId] = account.Name;
                SaveSessions();
                return new Reply().Add("sessionId", sessionId);
            });
            NFProtocol.On("SignOut", p =>
            {
                User(p);
                Sessions.Remove(p.Str("sessionId"));
                SaveSessions();
                return new Reply();
            });
            NFProtocol.On("GetUserInfo,GetUserInformation", p =>
            {
                var a = User(p);
                return new Reply().Add("userId", a.Id.ToString()).Add("username", a.Name).Add("email", a.ToUser().Email)
                    .Add("fullName", a.Name).Add("userIdInt", a.IdInt.ToString());
            });
            NFProtocol.On("GetUserBaseMessage", p =>
            {
                User(p);
                var a = ById(p.Id("userId"));
                return new Reply().Add("user", a == null ? null : NFProtocol.ToXml(a.ToUser()));
            });
            NFProtocol.On("GetUsersBaseMessage", p =>
            {
                User(p);
                var ids = NFProtocol.FromXml<Guid[]>(p.Bin("guidArray"));
                return new Reply().Add("users", NFProtocol.ToXml(All.Where(a => ids.Contains(a.Id)).Select(a => a.ToUser()).ToArray()));
            });
        }

        /// <summary>The account of the name and password, or AuthenticateFailure.</summary>
        public static Account Check(string name, string password)
        {
            var account = All.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
            if (account == null || account.Password != password)
                throw new NFError("AuthenticateFailure", "InvalidUserType", "PasswordInvalid");
            return account;
        }

        /// <summary>The account signed in under the request's sessionId.</summary>
        public static Account User(Params p)
        {
            string name;
            string sessionId = p.Str("sessionId");
            Account account = sessionId != null && Sessions.TryGetValue(sessionId, out name) ? All.FirstOrDefault(a => a.Name == name) : null;
            if (account == null)
                throw new NFError("InvalidRequest", "InvalidUserType", "SessionTimeout");
            return account;
        }

        public static Account ById(Guid id)
        {
            return All.FirstOrDefault(a => a.Id == id);
        }

        public static Account ByInt(int id)
        {
            return All.FirstOrDefault(a => a.IdInt == id);
        }

        static void SaveSessions()
        {
            File.WriteAllLines(sessionsFile, Sessions.Select(s => s.Key + " " + s.Value).ToArray());
        }
    }
}
