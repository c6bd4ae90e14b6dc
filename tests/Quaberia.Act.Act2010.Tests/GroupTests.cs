using System.IO;
using System.Linq;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Xunit;
using static Quaberia.Act.Act2010.Tests.TestAct;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.Act.Act2010.Tests
{
    public class GroupTests
    {
        [Fact]
        public void ImportGroupsCreatesAndUpdatesWithContactsAndFailsAnUnnamedGroup()
        {
            var database = NewDatabase("import-groups");
            var ann = Seed(database, "contact", ("FULLNAME", "Ann Lee"));
            var existing = Seed(database, "group", ("NAME", "Customers"), ("DESCRIPTION", "old"));
            var folder = Input("import-groups", "Groups",
                new Group { Id = "g-1", GroupName = "Suppliers", Description = "Who we buy from", City = "Hull", Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } },
                    Activities = { new Activity { Regarding = "Visit" } }, History = { new History { Regarding = "Call", HistoryStartDateTime = new System.DateTime(2027, 1, 5, 8, 15, 0), HistoryEndTime = new System.DateTime(2027, 1, 5, 8, 45, 0) } },
                    Notes = { new Note { Details = "Terms", Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } } } } },
                new Group { UniqueId = existing.Id.ToString(), Description = "Who buys from us", Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } } },
                new Group { Id = "g-3", Description = "No name" },
                new Group { Id = "g-4", GroupName = "Partners", Notes = { new Note { Details = "A note on no contact" } } });
            var task = new ImportGroups { ConnectionPointer = Connection(database), InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-groups", task);

            var groups = Stored(database, "group");
            Assert.Equal(2, groups.Count);
            var suppliers = groups.Single(g => (string)g["TBL_GROUP.NAME"] == "Suppliers");
            Assert.Equal("Who we buy from", suppliers["TBL_GROUP.DESCRIPTION"]);
            Assert.Equal("Hull", suppliers["TBL_GROUP.BUSINESS_CITY"]);
            Assert.Equal(new[] { ann.Id }, suppliers.GetLinks("contacts"));
            Assert.Equal(new[] { suppliers.Id }, Stored(database, "activity").Single().GetLinks("groups"));
            Assert.Equal(new System.DateTime(2027, 1, 5, 8, 45, 0), Stored(database, "history").Single()["TBL_HISTORY.ENDTIME"]);
            Assert.Equal(new[] { suppliers.Id }, Stored(database, "history").Single().GetLinks("groups"));
            Assert.Equal(new[] { suppliers.Id }, Stored(database, "note").Single().GetLinks("groups"));
            var customers = groups.Single(g => g.Id == existing.Id);
            Assert.Equal("Who buys from us", customers["TBL_GROUP.DESCRIPTION"]);
            Assert.Equal(new[] { ann.Id }, customers.GetLinks("contacts"));
            Assert.Equal(new[] { suppliers.Id.ToString(), existing.Id.ToString() }, Output<Group>(Path.Combine(folder, "ok.xml"), "Groups").Select(g => g.UniqueId));
            var failed = Output<Group>(Path.Combine(folder, "fail.xml"), "Groups");
            Assert.Equal(new[] { "g-3", "g-4" }, failed.Select(g => g.Id));
            Assert.Contains(failed[0].Messages, m => m.Description.Contains("must have a name"));
            Assert.Contains(failed[1].Notes[0].Messages, m => m.Description.Contains("valid contact"));
        }

        [Fact]
        public void ImportGroupsLinksTheIncomingSubgroupsUnderTheirGroup()
        {
            var database = NewDatabase("import-subgroups");
            var overseas = Seed(database, "group", ("NAME", "Overseas"));
            var folder = Input("import-subgroups", "Groups",
                new Group { Id = "g-1", GroupName = "Suppliers", Subgroups = { new Group { Id = "g-2", GroupName = "Local", Subgroups = { new Group { Id = "g-3", GroupName = "Hull" } } }, new GroupLink { UniqueId = overseas.Id.ToString() } } });
            var task = new ImportGroups { ConnectionPointer = Connection(database), InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-subgroups", task);

            var groups = Stored(database, "group").ToDictionary(g => (string)g["TBL_GROUP.NAME"]);
            Assert.Equal(new[] { "Hull", "Local", "Overseas", "Suppliers" }, groups.Keys.OrderBy(n => n));
            Assert.Equal(groups["Suppliers"].Id, groups["Local"]["TBL_GROUP.PARENTGROUPID"]);
            Assert.Equal(groups["Local"].Id, groups["Hull"]["TBL_GROUP.PARENTGROUPID"]);
            Assert.Equal(groups["Suppliers"].Id, groups["Overseas"]["TBL_GROUP.PARENTGROUPID"]);
        }

        [Fact]
        public void ExportGroupsWritesEveryGroupWithItsContactsAndRefusesAWrongPassword()
        {
            var database = NewDatabase("export-groups");
            var ann = Seed(database, "contact", ("FULLNAME", "Ann Lee"));
            var customers = Seed(database, "group", ("NAME", "Customers"), ("DESCRIPTION", "Who buys from us"));
            customers.GetLinks("contacts").Add(ann.Id);
            database.Put(customers);
            var suppliers = Seed(database, "group", ("NAME", "Suppliers"), ("BUSINESS_CITY", "Hull"));
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-groups");
            var task = new ExportGroups { ConnectionPointer = Connection(database), OutputFile = FileValue(Path.Combine(folder, "groups.xml")) };
            task.ExportSetting.ExportType = ExportTypeEnum.All;
            task.ExportContacts.LinkExportType = LinkedExportTypeEnum.LinksOnly;
            task.ExportContacts.ExportType = ExportTypeEnum.All;

            Run("export-groups", task);

            var groups = Output<Group>(Path.Combine(folder, "groups.xml"), "Groups");
            Assert.Equal(2, groups.Count);
            var exported = groups.Single(g => g.UniqueId == customers.Id.ToString());
            Assert.Equal("Customers", exported.GroupName);
            Assert.Equal("Who buys from us", exported.Description);
            Assert.Equal(ann.Id.ToString(), exported.Contacts.Cast<ContactLink>().Single().UniqueId);
            Assert.Equal("Hull", groups.Single(g => g.UniqueId == suppliers.Id.ToString()).City);

            var refused = new ExportGroups { ConnectionPointer = Connection(database, "wrong"), OutputFile = FileValue(Path.Combine(folder, "refused.xml")) };
            var log = Run("export-groups-refused", refused);
            Assert.Contains(log.Errors, e => e.Contains("connect to ACT!"));
            Assert.False(File.Exists(Path.Combine(folder, "refused.xml")));
        }
    }
}
