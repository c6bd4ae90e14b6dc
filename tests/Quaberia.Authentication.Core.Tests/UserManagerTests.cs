using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Quaberia.Common.Encryption;
using Quaberia.Common.Serialization;
using Xunit;

namespace Quaberia.Authentication.Core.Tests
{
    public class UserManagerTests
    {
        /// <summary>A folder holding users.dta with the admin user (no rights stored: loading gives admin Manage on every area), written in the program's own encrypted format.</summary>
        private static string FolderWithAdmin()
        {
            var folder = Path.Combine(Path.GetTempPath(), "quaberia-users-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var admin = new UserManager(folder).CreateNewUser();
            admin.Username = Consts.AdminUsername;
            admin.Password = "secret";
            admin.AccessRights.Clear();
            using (var file = File.Create(Path.Combine(folder, "users.dta")))
            using (var stream = file.Encrypt())
            {
                SerializeStreamHelper.Serialize(stream, new List<User> { admin });
            }
            return folder;
        }

        [Fact]
        public void AdminCreatesAUserWhoLogsInWithOnlyTheRightsGiven()
        {
            var folder = FolderWithAdmin();
            var users = new UserManager(folder);
            Assert.True(users.Login("admin", "secret").result);
            Assert.Equal(AccessLevel.Manage, users.AreaAccess("Connections"));

            var clerk = users.CreateNewUser();
            clerk.Username = "clerk";
            clerk.Password = "pw";
            clerk.AccessRights.Single(a => a.Area == "Workflows").Access = AccessLevel.View;
            Assert.True(users.Insert(clerk).result);
            Assert.False(users.Insert(clerk).result);

            var file = File.ReadAllBytes(Path.Combine(folder, "users.dta"));
            Assert.DoesNotContain("clerk", Encoding.UTF8.GetString(file));

            users = new UserManager(folder);
            Assert.False(users.Login("clerk", "wrong").result);
            Assert.True(users.Login("clerk", "pw").result);
            Assert.Equal(AccessLevel.View, users.AreaAccess("Workflows"));
            Assert.Equal(AccessLevel.None, users.AreaAccess("Connections"));
            Assert.Equal(new[] { "clerk" }, users.Users.Select(u => u.Username));
            Assert.Null(users.Find("admin"));

            var other = users.CreateNewUser();
            other.Username = "other";
            Assert.False(users.Insert(other).result);
        }

        [Fact]
        public void TheAdminUserCannotBeDeletedOrLoseRightsAndOthersCannotRaiseTheirOwn()
        {
            var folder = FolderWithAdmin();
            var users = new UserManager(folder);
            users.Login("admin", "secret");
            var clerk = users.CreateNewUser();
            clerk.Username = "clerk";
            clerk.Password = "pw";
            users.Insert(clerk);

            var admin = users.Find("admin");
            Assert.False(users.Delete(admin).result);
            admin.AccessRights[0].Access = AccessLevel.View;
            Assert.False(users.Update(admin).result);

            users = new UserManager(folder);
            users.Login("clerk", "pw");
            clerk = users.Find("clerk");
            clerk.Password = "new";
            Assert.True(users.Update(clerk).result);
            clerk.AccessRights.Single(a => a.Area == "User Management").Access = AccessLevel.Manage;
            Assert.False(users.Update(clerk).result);
            Assert.False(users.Delete(clerk).result);

            users = new UserManager(folder);
            Assert.True(users.Login("clerk", "new").result);
            Assert.Equal(AccessLevel.None, users.AreaAccess("User Management"));
        }
    }
}
