/*
 * Drives the user, settings and module screens as admin and checks the results through fresh
 * logons and page text. Each test creates its own user or module with a NewName, so tests do not
 * clash on the shared database. Most checks log on again or reload a list after a post.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Teldazo.Tests
{
    [Collection("Site")]
    public class UserModuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own admin session.
        /// </summary>
        readonly Browser admin = Browser.LogOn("admin", "admin");

        [Fact]
        public void ACreatedUserLogsOn()
        {
            var name = Browser.NewName();
            admin.CreateUser(name);
            Assert.True(Browser.LogOn(name, "secret1").LoggedOn);
        }

        [Fact]
        public void EditingAUserKeepsOrChangesThePassword()
        {
            var name = Browser.NewName();
            var id = admin.CreateUser(name);
            // An empty password on edit keeps "secret1", as the next logon shows.
            admin.Post("User/Edit/" + id, "id=" + id, "username=" + name, "password=", "name=Ann");
            Assert.True(Browser.LogOn(name, "secret1").LoggedOn);
            admin.Post("User/Edit/" + id, "id=" + id, "username=" + name, "password=secret2");
            // Once "secret2" is posted, the old password must fail and the new one must work.
            Assert.False(Browser.LogOn(name, "secret1").LoggedOn);
            Assert.True(Browser.LogOn(name, "secret2").LoggedOn);
        }

        [Fact]
        public void DeleteAUser()
        {
            var name = Browser.NewName();
            var id = admin.CreateUser(name);
            admin.Post("User/Delete/" + id, "id=" + id);
            // After the delete post, Page holds the user list, which must no longer show the name.
            Assert.DoesNotContain(name, admin.Page);
            Assert.False(Browser.LogOn(name, "secret1").LoggedOn);
        }

        [Fact]
        public void ChangeOnesOwnSettings()
        {
            var name = Browser.NewName();
            admin.CreateUser(name);
            var user = Browser.LogOn(name, "secret1");
            user.Post("User/Settings", "FirstName=Zoe", "LastName=Quinn", "Password=secret3");
            // The header shows the first and last name followed by " |".
            Assert.Contains("<p>Zoe Quinn |", user.Page);
            Assert.True(Browser.LogOn(name, "secret3").LoggedOn);
        }

        [Fact]
        public void TheMenuFollowsAModulesOrderAndShowOnMenu()
        {
            var title = Browser.NewName();
            // Order 0 should put this module before Dashboard on the menu.
            admin.Post("Module/Create", "title=" + title, "controller=Dashboard", "order=0", "show_on_menu=true");
            var id = admin.Id(title, "Edit");
            // Group 1 gets the list right on the new module before the menu is read, and the test
            // relies on that to show the link to admin.
            admin.GrantList("1", title);
            admin.Get("Dashboard");
            Assert.True(admin.Page.IndexOf(">" + title + "</a>") < admin.Page.IndexOf(">Dashboard</a>"));
            // Turning show_on_menu off removes the link whatever the order is.
            admin.Post("Module/Edit/" + id, "id=" + id, "title=" + title, "controller=Dashboard", "order=9", "show_on_menu=false");
            admin.Get("Dashboard");
            Assert.DoesNotContain(">" + title + "</a>", admin.Page);
        }

        [Fact]
        public void DeleteAModule()
        {
            var title = Browser.NewName();
            admin.Post("Module/Create", "title=" + title, "controller=Dashboard", "order=9", "show_on_menu=true");
            var id = admin.Id(title, "Edit");
            // The GET loads the confirmation form, and its hidden fields are posted back unchanged
            // to confirm the delete.
            admin.Get("Module/Delete/" + id);
            admin.Post("Module/Delete/" + id, admin.Hidden().ToArray());
            Assert.Equal("/Manager/Module", admin.Path);
            Assert.DoesNotContain(title, admin.Page);
        }

        [Fact]
        public void AUserWithNoUsernameIsRefused()
        {
            // The number of Edit links counts the users listed before the post. An equal count
            // afterwards shows that no user was added.
            var users = Regex.Matches(admin.Get("User"), "/User/Edit/").Count;
            admin.Post("User/Create", "username=", "password=secret1");
            Assert.Contains("Username is required.", admin.Page);
            Assert.Equal(users, Regex.Matches(admin.Get("User"), "/User/Edit/").Count);
        }
    }
}
