/*
 * Drives the Manager's group screens through a logged-on admin Browser: creating, renaming and
 * deleting groups, setting members, refusing an empty name, and checking that a group's rights
 * reach its members. Each test makes its own names with Browser.NewName, so tests share the site's
 * data without clashing. Classes in the Site collection do not run in parallel with each other.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Teldazo.Tests
{
    [Collection("Site")]
    public class GroupTests
    {
        /// <summary>
        /// A field initializer, so every test's new instance logs on again.
        /// </summary>
        readonly Browser admin = Browser.LogOn("admin", "admin");

        /// <summary>
        /// Posts the create form with only a name; the value returned is used as the group's id in
        /// later URLs.
        /// </summary>
        string CreateGroup(string name)
        {
            admin.Post("Group/Create", "name=" + name);
            return admin.Id(name, "Edit");
        }

        /// <summary>
        /// Posts the group's Users page with only the named user checked.
        /// </summary>
        void SetMember(string group, string username)
        {
            admin.Get("Group/Users/" + group);
            // Takes n from the Users[n].User.id field on the same line as the user's name; a name
            // that does not match gives an empty n.
            var row = Regex.Match(admin.Page, "Users\\[(\\d+)\\]\\.User\\.id[^\\n]*> " + username + "</p>").Groups[1].Value;
            // The page's hidden fields are posted along with the one checked box.
            admin.Post("Group/Users/" + group, new[] { "Users[" + row + "].Added=true" }.Concat(admin.Hidden()).ToArray());
        }

        [Fact]
        public void CreateAGroup()
        {
            var name = Browser.NewName();
            Assert.NotEmpty(CreateGroup(name));
            // After creating, the browser ends up back on the group list.
            Assert.Equal("/Manager/Group", admin.Path);
        }

        [Fact]
        public void RenameAGroup()
        {
            var id = CreateGroup(Browser.NewName());
            var name = Browser.NewName();
            admin.Post("Group/Edit/" + id, "id=" + id, "name=" + name);
            // Renaming keeps the id: the new name leads to the same value.
            Assert.Equal(id, admin.Id(name, "Edit"));
        }

        [Fact]
        public void SetTheMembersOfAGroup()
        {
            var id = CreateGroup(Browser.NewName());
            var member = Browser.NewName();
            var other = Browser.NewName();
            admin.CreateUser(member);
            admin.CreateUser(other);
            SetMember(id, member);
            admin.Get("Group/Users/" + id);
            // The member's row is checked and the other user's is not, so only the posted box took
            // effect.
            Assert.Matches("checked=\"checked\"[^\\n]*> " + member + "</p>", admin.Page);
            Assert.DoesNotMatch("checked=\"checked\"[^\\n]*> " + other + "</p>", admin.Page);
        }

        [Fact]
        public void RightsOfAGroupTakeEffectForItsMembers()
        {
            var id = CreateGroup(Browser.NewName());
            var member = Browser.NewName();
            admin.CreateUser(member);
            SetMember(id, member);
            var user = Browser.LogOn(member, "secret1");
            user.Get("User");
            // Without rights, the member is sent to the access error page.
            Assert.Equal("/Manager/AccessError", user.Path);

            // Gives the group the list right on the Users module; afterwards the same member
            // reaches the user list and sees its link in the page.
            admin.GrantList(id, "Users");
            user.Get("User");
            Assert.Equal("/Manager/User", user.Path);
            Assert.Contains("href=\"/Manager/User\"", user.Page);
        }

        [Fact]
        public void DeleteAGroup()
        {
            var name = Browser.NewName();
            var id = CreateGroup(name);
            // The delete page is fetched first so that its hidden fields can be posted back to
            // confirm.
            admin.Get("Group/Delete/" + id);
            admin.Post("Group/Delete/" + id, admin.Hidden().ToArray());
            Assert.Equal("/Manager/Group", admin.Path);
            Assert.DoesNotContain(name, admin.Page);
        }

        [Fact]
        public void AGroupWithNoNameIsRefused()
        {
            // Counts the edit links before and after, to show that the refused group was not
            // stored.
            var groups = Regex.Matches(admin.Get("Group"), "/Group/Edit/").Count;
            admin.Post("Group/Create", "name=");
            Assert.Contains("Name is required.", admin.Page);
            Assert.Equal(groups, Regex.Matches(admin.Get("Group"), "/Group/Edit/").Count);
        }
    }
}
