using System;
using System.IO;
using System.Linq;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Xunit;
using static Quaberia.Act.Act2010.Tests.TestAct;
using static Quaberia.Tests.Shared.TestFiles;

namespace Quaberia.Act.Act2010.Tests
{
    public class OpportunityTests
    {
        static (global::Act.Framework.ActDatabase Database, global::Act.Framework.ActRecord Ann, global::Act.Framework.ActRecord Proposal) SalesDatabase(string name)
        {
            var database = NewDatabase(name);
            var ann = Seed(database, "contact", ("FULLNAME", "Ann Lee"));
            var process = Seed(database, "process", ("NAME", "Standard Sales"));
            Seed(database, "stage", ("NAME", "Lead"), ("PROCESSID", process.Id));
            var proposal = Seed(database, "stage", ("NAME", "Proposal"), ("PROCESSID", process.Id));
            return (database, ann, proposal);
        }

        [Fact]
        public void ImportOpportunitiesCreatesWithStageContactsProductsAndHistoriesAndFailsAnUnknownProcess()
        {
            var (database, ann, proposal) = SalesDatabase("import-opportunities");
            var bob = Seed(database, "contact", ("FULLNAME", "Bob Stone"));
            var old = Seed(database, "opportunity", ("NAME", "Old deal"), ("STAGEID", proposal.Id));
            old.GetLinks("contacts").Add(bob.Id);
            database.Put(old);
            var folder = Input("import-opportunities", "Opportunities",
                new Opportunity
                {
                    Id = "o-1", Name = "Big deal", Process = "Standard Sales", Stage = "Proposal", Probability = 130, Status = Opportunity.OpportunityStatus.Won,
                    EstimatedCloseDate = new DateTime(2027, 3, 1), Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } },
                    Products = { new OpportunityProduct { Name = "Widget", ItemNumber = "W-1", Quantity = 3m, Price = 10m, AdjustedPrice = 9m } },
                    History = { new History { Regarding = "Call" } }
                },
                new Opportunity { Id = "o-2", Name = "Small deal", Probability = 20 },
                new Opportunity { Id = "o-3", Name = "Lost cause", Process = "No Such Process", Stage = "Lead" },
                new Opportunity { Id = "o-4", UniqueId = old.Id.ToString(), Name = "Old deal", Contacts = { new ContactLink { UniqueId = ann.Id.ToString() } } });
            var task = new ImportOpportunities { ConnectionPointer = Connection(database), InputFile = FileValue(Path.Combine(folder, "input.xml")), SuccessFile = FileValue(Path.Combine(folder, "ok.xml")), FailFile = FileValue(Path.Combine(folder, "fail.xml")) };

            Run("import-opportunities", task);

            var opportunities = Stored(database, "opportunity");
            Assert.Equal(3, opportunities.Count);
            Assert.Equal(new[] { bob.Id, ann.Id }, opportunities.Single(o => o.Id == old.Id).GetLinks("contacts"));
            var big = opportunities.Single(o => (string)o["TBL_OPPORTUNITY.NAME"] == "Big deal");
            Assert.Equal(proposal.Id, big["TBL_OPPORTUNITY.STAGEID"]);
            Assert.Equal(100, big["TBL_OPPORTUNITY.PROBABILITY"]);
            Assert.Equal((int)global::Act.Framework.Opportunities.OpportunityStatus.Won, big["TBL_OPPORTUNITY.STATUS"]);
            Assert.Equal(new DateTime(2027, 3, 1), big["TBL_OPPORTUNITY.ESTIMATEDCLOSEDATE"]);
            Assert.Equal(new[] { ann.Id }, big.GetLinks("contacts"));
            var line = Stored(database, "opportunityproduct").Single();
            Assert.Equal(big.Id, line["TBL_OPPORTUNITY_PRODUCT.OPPORTUNITYID"]);
            Assert.Equal(("Widget", "W-1", 3m, 9m), ((string)line["TBL_OPPORTUNITY_PRODUCT.NAME"], (string)line["TBL_OPPORTUNITY_PRODUCT.ITEMNUMBER"], (decimal)line["TBL_OPPORTUNITY_PRODUCT.QUANTITY"], (decimal)line["TBL_OPPORTUNITY_PRODUCT.DISCOUNTPRICE"]));
            Assert.Equal(27m, big["TBL_OPPORTUNITY.TOTAL"]);
            Assert.Equal(new[] { big.Id }, Stored(database, "history").Single().GetLinks("opportunities"));
            var ok = Output<Opportunity>(Path.Combine(folder, "ok.xml"), "Opportunities");
            Assert.Equal(new[] { "o-1", "o-2", "o-4" }, ok.Select(o => o.Id));
            Assert.Equal(("Standard Sales", "Lead"), (ok[1].Process, ok[1].Stage));
            var failed = Output<Opportunity>(Path.Combine(folder, "fail.xml"), "Opportunities").Single();
            Assert.Equal("o-3", failed.Id);
            Assert.Contains(failed.Messages, m => m.Description.Contains("No Such Process"));
        }

        [Fact]
        public void ExportOpportunitiesWritesEveryOpportunityWithStageProductsAndHistoriesAndRefusesAWrongPassword()
        {
            var (database, ann, proposal) = SalesDatabase("export-opportunities");
            var big = Seed(database, "opportunity", ("NAME", "Big deal"), ("STAGEID", proposal.Id), ("PROBABILITY", 60), ("STATUS", (int)global::Act.Framework.Opportunities.OpportunityStatus.Pending), ("COMPETITOR", "Rival Ltd"));
            big.GetLinks("contacts").Add(ann.Id);
            database.Put(big);
            Seed(database, "opportunityproduct", ("NAME", "Widget"), ("ITEMNUMBER", "W-1"), ("QUANTITY", 3m), ("PRICE", 10m), ("DISCOUNTPRICE", 9m), ("OPPORTUNITYID", big.Id));
            var small = Seed(database, "opportunity", ("NAME", "Small deal"), ("STAGEID", proposal.Id), ("PROBABILITY", 20));
            var call = Seed(database, "history", ("REGARDING", "Call"));
            call.GetLinks("opportunities").Add(big.Id);
            database.Put(call);
            var folder = Quaberia.Tests.Shared.WorkflowHost.NewFolder("export-opportunities");
            var task = new ExportOpportunities { ConnectionPointer = Connection(database), OutputFile = FileValue(Path.Combine(folder, "opportunities.xml")) };
            task.ExportSetting.ExportType = ExportTypeEnum.All;
            task.ExportContacts.LinkExportType = LinkedExportTypeEnum.LinksOnly;
            task.ExportContacts.ExportType = ExportTypeEnum.All;
            task.ExportHistory.LinkExportType = LinkedExportTypeEnum.FullObject;
            task.ExportHistory.ExportType = ExportTypeEnum.All;

            Run("export-opportunities", task);

            var opportunities = Output<Opportunity>(Path.Combine(folder, "opportunities.xml"), "Opportunities");
            Assert.Equal(2, opportunities.Count);
            var exported = opportunities.Single(o => o.UniqueId == big.Id.ToString());
            Assert.Equal(("Big deal", "Standard Sales", "Proposal", 60, "Rival Ltd"), (exported.Name, exported.Process, exported.Stage, exported.Probability.Value, exported.Competitor));
            Assert.Equal(Opportunity.OpportunityStatus.Pending, exported.Status);
            Assert.Equal(ann.Id.ToString(), exported.Contacts.Cast<ContactLink>().Single().UniqueId);
            var product = exported.Products.Cast<OpportunityProduct>().Single();
            Assert.Equal(("Widget", "W-1", 3m, 9m), (product.Name, product.ItemNumber, product.Quantity.Value, product.AdjustedPrice.Value));
            Assert.Equal("Call", exported.History.Cast<History>().Single().Regarding);
            Assert.Equal(20, opportunities.Single(o => o.UniqueId == small.Id.ToString()).Probability);

            var refused = new ExportOpportunities { ConnectionPointer = Connection(database, "wrong"), OutputFile = FileValue(Path.Combine(folder, "refused.xml")) };
            var log = Run("export-opportunities-refused", refused);
            Assert.Contains(log.Errors, e => e.Contains("connect to ACT!"));
            Assert.False(File.Exists(Path.Combine(folder, "refused.xml")));
        }
    }
}
