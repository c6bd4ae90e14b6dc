using System.IO;
using System.Linq;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Xunit;
using static Quaberia.Act.Act2010.Tests.TestAct;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.Act.Act2010.Tests
{
    public class CompanyTests
    {
        [Fact]
        public void ImportCompaniesCreatesAndUpdatesWithContactsAndFailsAnUnnamedCompany()
        {
            var database = NewDatabase("import-companies");
            var ann = Seed(database, "contact", ("FULLNAME", "Ann Lee"));
            var existing = Seed(database, "company", ("NAME", "Lee"), ("BUSINESS_CITY", "Leeds"));
            var folder = Input("import-companies", "Companies",
                new Company { UniqueId = existing.Id.ToString(), Id = "c-1", CompanyName = "Lee Ltd", City = "York", Revenue = 1200.5m, Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } } },
                new Company { Id = "c-2", CompanyName = "Stone plc", Phone = "0113 000", Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } }, Activities = { new Activity { Regarding = "Visit" } },
                    History = { new History { Regarding = "Call" } }, Notes = { new Note { Details = "Terms", Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } } } } },
                new Company { Id = "c-3", City = "Nowhere" });
            var task = new ImportCompanies { ConnectionPointer = Connection(database), InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-companies", task);

            var companies = Stored(database, "company");
            Assert.Equal(2, companies.Count);
            var lee = companies.Single(c => (string)c["TBL_COMPANY.NAME"] == "Lee Ltd");
            Assert.Equal("York", lee["TBL_COMPANY.BUSINESS_CITY"]);
            Assert.Equal(1200.5m, lee["TBL_COMPANY.REVENUE"]);
            Assert.Equal(new[] { ann.Id }, lee.GetLinks("contacts"));
            var stone = companies.Single(c => (string)c["TBL_COMPANY.NAME"] == "Stone plc");
            Assert.Equal("0113 000", stone["TBL_COMPANY.BUSINESS_PHONE"]);
            Assert.Equal(new[] { ann.Id }, stone.GetLinks("contacts"));
            Assert.Equal(new[] { stone.Id }, Stored(database, "activity").Single().GetLinks("companies"));
            Assert.Equal(new[] { stone.Id }, Stored(database, "history").Single().GetLinks("companies"));
            Assert.Equal(new[] { stone.Id }, Stored(database, "note").Single().GetLinks("companies"));
            var ok = Output<Company>(Path.Combine(folder, "ok.xml"), "Companies");
            Assert.Equal(new[] { "c-1", "c-2" }, ok.Select(c => c.Id));
            Assert.Equal(existing.Id, lee.Id);
            Assert.Equal(existing.Id.ToString(), ok[0].UniqueId);
            var failed = Output<Company>(Path.Combine(folder, "fail.xml"), "Companies").Single();
            Assert.Equal("c-3", failed.Id);
            Assert.Contains(failed.Messages, m => m.Description.Contains("must have a name"));
        }

        [Fact]
        public void ImportCompaniesGivesAnActivityItsPriority()
        {
            var database = NewDatabase("import-companies-priority");
            var folder = Input("import-companies-priority", "Companies", new Company { Id = "c-1", CompanyName = "Lee Ltd", Activities = { new Activity { Regarding = "Visit", Priority = "High" } } });
            var task = new ImportCompanies { ConnectionPointer = Connection(database), InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-companies-priority", task);

            Assert.Equal("High", Stored(database, "activity").Single()["TBL_ACTIVITY.PRIORITY"]);
        }

        [Fact]
        public void ExportCompaniesMovesTheActivitiesDateOnPastTheExportedActivity()
        {
            var database = NewDatabase("export-companies-activities");
            var lee = Seed(database, "company", ("NAME", "Lee Ltd"));
            var visit = Seed(database, "activity", ("REGARDING", "Visit"), ("EDITDATE", new System.DateTime(2026, 3, 1, 10, 0, 0)));
            visit.GetLinks("companies").Add(lee.Id);
            database.Put(visit);
            var task = new ExportCompanies { ConnectionPointer = Connection(database), OutputFile = FileValue(Path.Combine(Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-companies-activities"), "companies.xml")) };
            task.ExportSetting.ExportType = ExportTypeEnum.All;
            task.ExportActivities.LinkExportType = LinkedExportTypeEnum.FullObject;
            task.ExportActivities.ExportType = ExportTypeEnum.All;

            var (workflow, _) = Quaberia.Tests.Shared.WorkflowHost.SaveAndRun("export-companies-activities", null, task);

            Assert.Equal(new System.DateTime(2026, 3, 1, 10, 0, 1), ((ExportCompanies)workflow.Tasks[0]).ExportActivities.DateTimeModified);
        }

        [Fact]
        public void ExportCompaniesWritesEveryCompanyWithItsContactsAndRefusesAWrongPassword()
        {
            var database = NewDatabase("export-companies");
            var ann = Seed(database, "contact", ("FULLNAME", "Ann Lee"));
            var lee = Seed(database, "company", ("NAME", "Lee Ltd"), ("BUSINESS_CITY", "York"), ("NUMEMPLOYEES", 12));
            lee.GetLinks("contacts").Add(ann.Id);
            database.Put(lee);
            var stone = Seed(database, "company", ("NAME", "Stone plc"), ("INDUSTRY", "Masonry"));
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-companies");
            var task = new ExportCompanies { ConnectionPointer = Connection(database), OutputFile = FileValue(Path.Combine(folder, "companies.xml")) };
            task.ExportSetting.ExportType = ExportTypeEnum.All;
            task.ExportContacts.LinkExportType = LinkedExportTypeEnum.LinksOnly;
            task.ExportContacts.ExportType = ExportTypeEnum.All;

            Run("export-companies", task);

            var companies = Output<Company>(Path.Combine(folder, "companies.xml"), "Companies");
            Assert.Equal(2, companies.Count);
            var exportedLee = companies.Single(c => c.UniqueId == lee.Id.ToString());
            Assert.Equal("Lee Ltd", exportedLee.CompanyName);
            Assert.Equal("York", exportedLee.City);
            Assert.Equal(12, exportedLee.NumberOfEmployees);
            Assert.Equal(ann.Id.ToString(), exportedLee.Contacts.Cast<ContactLink>().Single().UniqueId);
            Assert.Equal("Masonry", companies.Single(c => c.UniqueId == stone.Id.ToString()).Industry);

            var refused = new ExportCompanies { ConnectionPointer = Connection(database, "wrong"), OutputFile = FileValue(Path.Combine(folder, "refused.xml")) };
            var log = Run("export-companies-refused", refused);
            Assert.Contains(log.Errors, e => e.Contains("connect to ACT!"));
            Assert.False(File.Exists(Path.Combine(folder, "refused.xml")));
        }
    }
}
