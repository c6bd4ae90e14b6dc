using System.IO;
using System.Linq;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Xunit;
using static Quaberia.Act.Act2010.Tests.TestAct;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.Act.Act2010.Tests
{
    public class ContactTests
    {
        [Fact]
        public void ImportContactsCreatesAndUpdatesAndFailsAnUnknownRecordManager()
        {
            var database = NewDatabase("import-contacts");
            var existing = Seed(database, "contact", ("FULLNAME", "Ann Lee"), ("FIRSTNAME", "Ann"), ("LASTNAME", "Lee"), ("BUSINESS_EMAIL", "old@example.com"));
            var deal = Seed(database, "opportunity", ("NAME", "Big deal"));
            var folder = Input("import-contacts", "Contacts",
                new Contact { Id = "ext-1", Firstname = "Bob", Surname = "Stone", Title = "Buyer", Email = "bob@example.com", City = "Leeds", Department = "Sales",
                    Activities = { new Activity { Regarding = "Visit", StartDate = new System.DateTime(2027, 1, 5), StartTime = new System.DateTime(2027, 1, 5, 14, 0, 0), EndDate = new System.DateTime(2027, 1, 5), EndTime = new System.DateTime(2027, 1, 5, 15, 30, 0) } },
                    History = { new History { Regarding = "Call", ShareWithOpportunities = { new OpportunityLink { UniqueId = deal.Id.ToString() } } } } },
                new Contact { UniqueId = existing.Id.ToString(), Email = "ann@example.com" },
                new Contact { Id = "ext-3", Firstname = "Cy", Surname = "Nobody", RecordManager = new ContactLink { Name = "Nobody" } });
            var task = new ImportContacts { ConnectionPointer = Connection(database), InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            var log = Run("import-contacts", task);

            var contacts = Stored(database, "contact");
            Assert.Equal(2, contacts.Count);
            var bob = contacts.Single(c => (string)c["TBL_CONTACT.FIRSTNAME"] == "Bob");
            Assert.Equal("Stone", bob["TBL_CONTACT.LASTNAME"]);
            Assert.Equal("bob@example.com", bob["TBL_CONTACT.BUSINESS_EMAIL"]);
            Assert.Equal("Leeds", bob["TBL_CONTACT.BUSINESS_CITY"]);
            Assert.Equal("Sales", bob["TBL_CONTACT.DEPARTMENT"]);
            Assert.Equal("Buyer", bob["TBL_CONTACT.JOBTITLE"]);
            var visit = Stored(database, "activity").Single();
            Assert.Equal((new System.DateTime(2027, 1, 5, 14, 0, 0), new System.DateTime(2027, 1, 5, 15, 30, 0)), ((System.DateTime)visit["TBL_ACTIVITY.STARTTIME"], (System.DateTime)visit["TBL_ACTIVITY.ENDTIME"]));
            var call = Stored(database, "history").Single();
            Assert.Equal(new[] { bob.Id }, call.GetLinks("contacts"));
            Assert.Equal(new[] { deal.Id }, call.GetLinks("opportunities"));
            Assert.Equal("ann@example.com", contacts.Single(c => c.Id == existing.Id)["TBL_CONTACT.BUSINESS_EMAIL"]);
            var ok = Output<Contact>(Path.Combine(folder, "ok.xml"), "Contacts");
            Assert.Equal(new[] { bob.Id.ToString(), existing.Id.ToString() }, ok.Select(c => c.UniqueId));
            var failed = Output<Contact>(Path.Combine(folder, "fail.xml"), "Contacts").Single();
            Assert.Equal("ext-3", failed.Id);
            Assert.Contains(failed.Messages, m => m.Description.Contains("matching user"));
        }

        [Fact]
        public void ExportContactsWritesEveryContactWithItsCompaniesAndRefusesAWrongPassword()
        {
            var database = NewDatabase("export-contacts");
            database.AddCustomField("contact", "CUST_CODE", "Customer Code", typeof(string));
            var ann = Seed(database, "contact", ("FULLNAME", "Ann Lee"), ("BUSINESS_EMAIL", "ann@example.com"), ("CUST_CODE", "A1"));
            var bob = Seed(database, "contact", ("FULLNAME", "Bob Stone"), ("BUSINESS_CITY", "Leeds"));
            var company = Seed(database, "company", ("NAME", "Lee Ltd"));
            company.GetLinks("contacts").Add(ann.Id);
            database.Put(company);
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-contacts");
            var task = new ExportContacts { ConnectionPointer = Connection(database), OutputFile = FileValue(Path.Combine(folder, "contacts.xml")) };
            task.ExportSetting.ExportType = ExportTypeEnum.All;
            task.ExportCompanies.LinkExportType = LinkedExportTypeEnum.LinksOnly;
            task.ExportCompanies.ExportType = ExportTypeEnum.All;
            task.ContactCustomFields = new Quaberia.Core.Objects.QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.ListValue, new System.Collections.Generic.List<string> { "Customer Code" });

            Run("export-contacts", task);

            var contacts = Output<Contact>(Path.Combine(folder, "contacts.xml"), "Contacts");
            Assert.Equal(2, contacts.Count);
            var exportedAnn = contacts.Single(c => c.UniqueId == ann.Id.ToString());
            Assert.Equal("ann@example.com", exportedAnn.Email);
            Assert.Equal("A1", exportedAnn.CustomFields.Single(f => f.Name == "Customer Code").Value);
            Assert.Equal(company.Id.ToString(), exportedAnn.Companies.Cast<CompanyLink>().Single().UniqueId);
            Assert.Equal("Leeds", contacts.Single(c => c.UniqueId == bob.Id.ToString()).City);

            var refused = new ExportContacts { ConnectionPointer = Connection(database, "wrong"), OutputFile = FileValue(Path.Combine(folder, "refused.xml")) };
            var log = Run("export-contacts-refused", refused);
            Assert.Contains(log.Errors, e => e.Contains("connect to ACT!") && e.Contains("password"));
            Assert.False(File.Exists(Path.Combine(folder, "refused.xml")));
        }
    }
}
