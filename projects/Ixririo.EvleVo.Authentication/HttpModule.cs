/*
 * Sets up request authentication from a shared sign-in cookie. On each request it clears the user
 * and handles a .token query value: it writes that value into the auth cookie, or expires the
 * cookie when the value is "Clear". It then either redirects to the remote callback page or
 * reloads the URL without the token. Finally it loads the user through Proxy.User and attaches a
 * GenericPrincipal. At the end of a request, a 401 response becomes a redirect to the remote
 * sign-in page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Security.Principal;
using Ixririo.EvleVo.Model;


namespace Ixririo.EvleVo.Authentication
{
    public class HttpModule : IHttpModule
    {
        public void Dispose()
        {
        }

        public void Init(HttpApplication app)
        {
            app.AuthenticateRequest+=new EventHandler(HttpModule_AuthenticateRequest);
            app.EndRequest+=new EventHandler(HttpModule_EndRequest);
        }

        protected void HttpModule_AuthenticateRequest(object sender, EventArgs e)
        {
            HttpApplication application = (HttpApplication) sender;
            // The user is cleared first, so if any step below throws, the catch leaves the request
            // anonymous.
            application.Context.User = null;
            try
            {
                if (!String.IsNullOrEmpty(application.Request.QueryString[".token"]))
                {
                    HttpCookie cookie = new HttpCookie(Proxy.Settings.Cookie.Name);
                    // When the token is "Clear", the cookie keeps an empty value and expires at
                    // once, so the browser drops it.
                    if(application.Request.QueryString[".token"]!="Clear")
                        cookie.Value = application.Request.QueryString[".token"];
                    else
                        cookie.Expires = DateTime.MinValue;

                    if(!String.IsNullOrEmpty(Proxy.Settings.Cookie.Domain))
                        cookie.Domain = Proxy.Settings.Cookie.Domain;

                    if (!String.IsNullOrEmpty(Proxy.Settings.Cookie.Path))
                        cookie.Path = Proxy.Settings.Cookie.Path;
                    else
                        cookie.Path = application.Request.ApplicationPath;

                    application.Response.Cookies.Add(cookie);
                    // The cookie is also added to the request collection so that Proxy.User,
                    // called later in this handler, reads the new value. For "Clear", that value
                    // is empty and no user is loaded.
                    application.Request.Cookies.Add(cookie);

                    if (!string.IsNullOrEmpty(application.Request.QueryString[".callback"]) && application.Request.QueryString[".callback"].ToLower() == "true")
                    {
                        application.Response.Redirect(Proxy.Settings.BaseUri.TrimEnd('/') + "/callback.aspx?ApplicationId=" + Proxy.Settings.ApplicationId.ToString() + 
                                    "&Results=Successful", true);
                    }
                    else
                    {
                        // For example, "?.token=X&page=2" becomes a redirect to the same path with
                        // "?page=2". If .token was the only parameter, nothing is left, so there
                        // is no redirect and the request carries on.
                        System.Collections.Specialized.NameValueCollection qs = HttpUtility.ParseQueryString(application.Request.Url.Query);
                        qs.Remove(".token");
                        if (qs.Count > 0)
                        {
                            application.Response.Redirect(application.Request.Url.AbsolutePath + "?" + qs.ToString(), false);
                            application.Response.End();
                        }
                    }
                }

                User user = Proxy.User;
                if (user != null)
                {
                    IIdentity identity = new GenericIdentity(user.Username);
                    application.Context.User = new GenericPrincipal(identity, user.Roles);
                }                
            }
            catch
            {
            }
        }

        protected void HttpModule_EndRequest(object sender, EventArgs e)
        {
            HttpApplication application = (HttpApplication)sender;
            if (application.Response.StatusCode == 401)
            {   
                string url = Proxy.Settings.BaseUri.TrimEnd('/') + "/signin.aspx";
                url += "?ApplicationId=" + Proxy.Settings.ApplicationId.ToString();                
                // The return address is the absolute form of the raw URL, URL-encoded so it fits
                // in one query value.
                url += "&ReturnUrl=" + application.Server.UrlEncode(new Uri(application.Request.Url, application.Request.RawUrl).ToString());

                // An already-authenticated user who still got 401 is flagged with Retry=true, so
                // the sign-in page can tell this apart from an anonymous visitor.
                if (application.User != null && application.User.Identity.IsAuthenticated)
                {
                    url += "&Retry=true";
                }
                
                application.Response.Redirect(url);
            }
        }
    }
}
