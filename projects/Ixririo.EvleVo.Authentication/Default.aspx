<%@ Page Language="C#" %>
<%-- The site's page: the signed-in user's name, or 401 (which the module turns into a redirect to the sign-in page). --%>
<% if (!User.Identity.IsAuthenticated) Response.StatusCode = 401; else Response.Write(Server.HtmlEncode(User.Identity.Name)); %>
