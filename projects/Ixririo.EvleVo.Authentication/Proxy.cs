/*
 * Reaches the authentication service through a .NET remoting proxy, with settings loaded lazily
 * from the application's configuration section. Proxy.User decrypts the request's auth cookie with
 * the configured secret key and parses the result as "guid|int". It then fetches the user from the
 * service and caches that user in HttpContext.Items for the rest of the request. The GetUser
 * overloads query the service by Guid, integer ID or account name; only the account lookup is
 * signed with a timestamp HMAC.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.RemoteCallInterface;

namespace Ixririo.EvleVo.Authentication
{
    public sealed class Proxy
    {
        private static Settings settings;
        public static Settings Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = (Settings)ConfigurationManager.GetSection("ixririo.evlevo.authentication");
                }
                return settings;
            }
        }

        /// <summary>
        /// This initializer runs when the type is initialized and calls the Settings property. That
        /// is why the settings field, which User and GetUserFromCookie read directly, is already
        /// loaded.
        /// </summary>
        static IAuthentication authentication = (IAuthentication)Activator.GetObject(typeof(IAuthentication), Settings.ServiceUri);

        public static User User
        {
            get
            {
                // The cached user lasts only for the current request. A null result is never
                // stored, so anonymous requests repeat the cookie check on each access.
                if (HttpContext.Current.Items.Contains("AuthenticationProxyUseraaa"))
                    return HttpContext.Current.Items["AuthenticationProxyUseraaa"] as User;
                if (HttpContext.Current.Request.Cookies[Proxy.settings.Cookie.Name] != null &&
                    !string.IsNullOrEmpty(HttpContext.Current.Request.Cookies[Proxy.settings.Cookie.Name].Value))
                {
                    try
                    {
                        string CookieValue = DataProtector.DESAPI.DecryptString(HttpContext.Current.Request.Cookies[Proxy.settings.Cookie.Name].Value,
                                Proxy.settings.SecretKey);

                        User user = GetUserByCookieValue(CookieValue);
                        if (user != null)
                        {
                            if (!HttpContext.Current.Items.Contains("AuthenticationProxyUseraaa"))
                                HttpContext.Current.Items.Add("AuthenticationProxyUseraaa", user);
                            else
                                HttpContext.Current.Items["AuthenticationProxyUseraaa"] = user;
                        }

                        return user;
                    }
                    catch
                    {
                        throw;
                    }
                }
                return null;
            }
        }

        public static User GetUserByCookieValue(string CookieValue)
        {            
            try
            {
                // The decrypted value must split into exactly two parts, such as "<guid>|42". That
                // yields the Guid lookup and UserIdInt 42, while any other part count gives null.
                // A bad Guid or integer, or a null user from GetUser, throws here and the catch
                // returns null.
                String[] values = CookieValue.Split('|');
                if (values.Length == 2)
                {
                    User user = Proxy.GetUser(new Guid(values[0]));
                    user.UserIdInt = int.Parse(values[1]);
                    return user;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public static User GetUser(Guid userId)
        {
            try
            {
                // This uses the shared proxy created at type initialization. Any remoting failure
                // is turned into null.
                return Proxy.authentication.GetUserByUserId(userId, null);
            }
            catch
            {
                return null;
            }
        }

        public static User GetUser(int userid)
        {
            // A new proxy is created for each call, and unlike the Guid overload, service
            // exceptions reach the caller.
            IAuthentication authentication = (IAuthentication) Activator.GetObject(typeof(IAuthentication), Settings.ServiceUri);
            return authentication.getUserByUserIdInt(userid);
        }

        public static User GetUser(string account)
        {
            IAuthentication authentication = (IAuthentication)Activator.GetObject(typeof(IAuthentication), Settings.ServiceUri);            
            // The request is signed by sending the application ID, the current time as a UTC
            // timestamp, and an HMAC of that timestamp keyed with the secret key.
            RequestSecurity security = new RequestSecurity();
            security.ApplicationId = Proxy.Settings.ApplicationId;
            security.Timestamp = Signer.GetTimestampFromLocalTime(DateTime.Now);
            security.Signature = Signer.GenerateSignature(Proxy.Settings.SecretKey, security.Timestamp);
            return authentication.GetUserByAccount(account, security);
        }

        public static User GetUserFromCookie(string cookieValue)
        {            
                // Unlike User, this neither caches the result nor catches exceptions from
                // decryption.
                string CookieValue = DataProtector.DESAPI.DecryptString(cookieValue, Proxy.settings.SecretKey);
                return GetUserByCookieValue(CookieValue);
        }
    }
}
