/*
 * Checks logging on and off through the Site fixture's browser helpers: the admin landing page and
 * menu, a wrong password, the remember-me cookie, logout, and a user who lacks the right to list
 * the landing module. Each test reads the final path after redirects and the last page text from a
 * Browser.
 */
using System;
using System.Linq;
using System.Net;
using Teldazo.Util;
using Xunit;

namespace Teldazo.Tests
{
    /// <summary>
    /// Puts these tests on the one shared Site process and database, so no separate server is
    /// started for this class.
    /// </summary>
    [Collection("Site")]
    public class LogonTests
    {
        [Fact]
        public void AdminLogsOnToTheDashboardWithTheMenu()
        {
            // The browser follows the post's redirects, so Path is where the logon finally lands.
            var admin = Browser.LogOn("admin", "admin");
            Assert.Equal("/Manager", admin.Path);
            Assert.Contains("<h2>Dashboard</h2>", admin.Page);
            foreach (var module in new[] { "Group", "Acl", "Module", "User", "LogViewer", "SystemSettings" })
                Assert.Contains("href=\"/Manager/" + module + "\"", admin.Page);
        }

        [Fact]
        public void AWrongPasswordShowsTheInvalidLoginMessage()
        {
            var browser = Browser.LogOn("admin", "wrong");
            Assert.Contains("The username or password is wrong.", browser.Page);
            // LoggedOn is false because the page has no logout link.
            Assert.False(browser.LoggedOn);
        }

        [Fact]
        public void RememberMeLogsOnAgainFromTheCookieAlone()
        {
            var admin = new Browser();
            admin.Post("Logon", "Username=admin", "Password=admin", "RememberMe=true");
            // Single throws unless exactly one cookie with that name was set for the site root.
            var cookie = admin.Cookies.GetCookies(new System.Uri(Site.Root)).Cast<Cookie>().Single(c => c.Name == "TELDAZO_Cookies");
            // It holds no stored password hash, here the one Schema.sql gives admin.
            var data = Crypto.Base64Decode(Uri.UnescapeDataString(cookie.Value).Split(new[] { '=' }, 2)[1]);
            // The cookie must not carry the stored hash that Schema.sql sets for admin.
            Assert.DoesNotContain("tTzGX7MPrF8tX7rvFyIH3vgD9f6i14vHjgIu1UzOZIs=", data);
            // A second browser that holds only the copied cookie shows that the cookie by itself
            // logs on again.
            var other = new Browser();
            other.Cookies.Add(cookie);
            other.Get("Logon");
            Assert.Equal("/Manager", other.Path);
            Assert.True(other.LoggedOn);
        }

        [Fact]
        public void LogOffEndsTheSession()
        {
            var admin = Browser.LogOn("admin", "admin");
            admin.Get("Logon/Logout");
            admin.Get("Dashboard");
            // After logout, asking for the dashboard redirects back to the logon page.
            Assert.Equal("/Manager/Logon", admin.Path);
        }

        [Fact]
        public void AUserWithoutTheListRightIsSentToAccessError()
        {
            var name = Browser.NewName();
            Browser.LogOn("admin", "admin").CreateUser(name);
            // A user that admin has just created, with no rights granted, is redirected to
            // AccessError at logon.
            var user = Browser.LogOn(name, "secret1");
            Assert.Equal("/Manager/AccessError", user.Path);
            Assert.Contains("You have no right to list this module.", user.Page);
        }
    }
}
