/*
 * Tests the repositories against a new SQLite file for each test. The constructor makes a unique
 * temporary folder, sets DataDirectory to it and runs Schema.sql into teldazo.db there, all before
 * any repository is built. The tests rely on rows that script creates: user admin with password
 * admin, and a module for controller User. They check password validation, that group membership
 * decides a user's module rights, and that logs come newest first.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Teldazo.Dal;
using Teldazo.Dal.Interface;
using Teldazo.Dal.Repository;
using Xunit;

namespace Teldazo.Tests
{
    /// <summary>
    /// The rules of the repositories, against a fresh SQLite file made from Schema.sql.
    /// </summary>
    public class DalTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this setup runs and makes a fresh folder
        /// and file before each one.
        /// </summary>
        public DalTests()
        {
            var dir = Path.Combine(Path.GetTempPath(), "teldazo-dal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir + "/");
            using (var conn = new SQLiteConnection("Data Source=" + dir + "/teldazo.db"))
            {
                conn.Open();
                // The whole script, with all its statements, runs as one command.
                new SQLiteCommand(File.ReadAllText("Schema.sql"), conn).ExecuteNonQuery();
            }
        }

        [Fact]
        public void ValidateChecksThePasswordOfAnExistingUser()
        {
            var users = new TeldazoEFUserRepository();
            // Covers three outcomes: the right password, a wrong one, and an unknown user, which
            // gives false rather than throwing.
            Assert.True(users.Validate("admin", "admin"));
            Assert.False(users.Validate("admin", "wrong"));
            Assert.False(users.Validate("nobody", "admin"));
        }

        [Fact]
        public void GroupRightsDecideWhatAUserCanDo()
        {
            var modules = new TeldazoEFModuleRepository();
            var groups = new TeldazoEFGroupRepository();
            var users = new TeldazoEFUserRepository();
            var group = new Group { name = "Editors" };
            groups.Add(ref group);
            // Add has filled in the id the database assigned.
            Assert.NotEqual(0, group.id);
            var user = new User { username = "ed", password = "x", salt = "y" };
            users.Add(ref user);
            groups.AddUserToGroup(group, user);
            // The second add of the same pair is ignored, so the group keeps a single member.
            groups.AddUserToGroup(group, user);
            Assert.Single(groups.UsersInGroup(group));
            Module module = modules.Get("User");

            // With no rights row yet, the user can do nothing on the module.
            Assert.False(modules.UserCanList(user, module));
            modules.SetModuleGroupPermissions(group, module, true, true, false, false);
            // The second call overwrites the first row instead of adding another, so read is now
            // false and write true.
            modules.SetModuleGroupPermissions(group, module, true, false, true, false);
            Assert.True(modules.UserCanList(user, module));
            Assert.False(modules.UserCanRead(user, module));
            Assert.True(modules.UserCanWrite(user, module));
            Assert.False(modules.UserCanDelete(user, module));
            // A null user or a null module gives false instead of throwing.
            Assert.False(modules.UserCanList(null, module));
            Assert.False(modules.UserCanList(user, null));

            // Admin was never in this new group, so removing admin changes nothing and does not
            // fail.
            groups.RemoveUserFromGroup(group, users.Get("admin"));
            groups.RemoveUserFromGroup(group, user);
            Assert.Empty(groups.UsersInGroup(group));
            // Once out of the group, the user loses the rights the group still holds.
            Assert.False(modules.UserCanList(user, module));
        }

        [Fact]
        public void LogsComeNewestFirst()
        {
            var log = new TeldazoEFLogRepository();
            // The entries are written in this order, and the assertion expects the later one
            // first.
            log.Log(null, LogOperation.LoggedIn, "Logon", "Index", "first");
            log.Log(null, LogOperation.LoggedOut, "Logon", "Logout", "second");
            Assert.Equal(new[] { "second", "first" }, log.Logs.Select(l => l.description).ToArray());
        }
    }
}
