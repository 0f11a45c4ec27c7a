/*
 * Checks the log viewer through the admin: the log-on entry, paging once enough entries exist,
 * settings that change the page title and page size, and the refusal of a too-short application
 * name.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Teldazo.Tests
{
    [Collection("Site")]
    public class LogSettingsTests
    {
        readonly Browser admin = Browser.LogOn("admin", "admin");

        static int Rows(string page)
        {
            // Counts table rows by each "<tr><td>" opening.
            return Regex.Matches(page, "<tr><td>").Count;
        }

        [Fact]
        public void TheLogListsEntriesPageByPage()
        {
            Assert.Contains("<td>admin</td><td>Log on</td><td>Logon</td><td>Index</td><td>Username:admin logged in</td>", admin.Get("LogViewer"));
            // The test relies on these 21 visits adding entries, so that a second page exists at
            // 20 items per page.
            for (int i = 0; i < 21; i++)
                admin.Get("Group");
            var first = admin.Get("LogViewer");
            var size = Rows(first);
            var second = admin.Get("LogViewer/List/2");
            // The second page starts one past the first page's row count, for example 21 when the
            // first page shows 20.
            Assert.Contains("Items " + (size + 1) + " to ", second);
            Assert.Contains("<a href=\"/Manager/LogViewer/List/2\">2</a>", first);
            Assert.NotEqual(0, Rows(second));
        }

        [Fact]
        public void SavedSettingsChangeTheTitleAndTheLogPageSize()
        {
            admin.Post("SystemSettings", "id=1", "application_name=Renamed Manager", "theme=Default", "log_items_per_page=3");
            Assert.Contains("<title>Renamed Manager</title>", admin.Get("Dashboard"));
            Assert.Equal(3, Rows(admin.Get("LogViewer/List")));
            // Restores the name and a page size of 20, which the other tests expect.
            admin.Post("SystemSettings", "id=1", "application_name=Teldazo Manager", "theme=Default", "log_items_per_page=20");
        }

        [Fact]
        public void AnApplicationNameTooShortIsRefused()
        {
            admin.Post("SystemSettings", "id=1", "application_name=ab", "theme=Default", "log_items_per_page=20");
            Assert.Contains("The application name must be 3 to 50 characters long.", admin.Page);
            // The refused save has left the title unchanged.
            Assert.Contains("<title>Teldazo Manager</title>", admin.Get("Dashboard"));
        }
    }
}
