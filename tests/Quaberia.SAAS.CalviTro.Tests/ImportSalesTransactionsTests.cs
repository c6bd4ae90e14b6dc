using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CalviTroApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;
using Quaberia.SAAS.CalviTro.Tasks;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.SAAS.CalviTro.Tests
{
    /// <summary>
    /// The CalviTro stand-in as https://webservices.calvitro.com (an /etc/hosts name for 127.0.0.1),
    /// with the user the connections log on as, and the working directory with its database and
    /// truth store as the program's startup makes them.
    /// </summary>
    public class ImportSalesTransactionsTests
    {
        static CalviTroStandIn _ledger;

        static CalviTroStandIn Start()
        {
            if (_ledger == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _ledger = new CalviTroStandIn("clerk", "ledger-pass");
            }
            _ledger.Reset();
            _ledger.AddCustomer("C001", "Ann's Cafe");
            _ledger.AddCustomer("C002", "Bob's Bakery");
            return _ledger;
        }

        static CalviTroConnection Save(string password)
        {
            var connection = new CalviTroConnection { UserName = "clerk", Password = password, Database = "DEMO", Server = "ledger-db", SiteReference = "01", Title = "CalviTro " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            using (var service = new ConnectionService()) service.SaveConnection(connection);
            return connection;
        }

        static QuaberiaObject NewFile(string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder("ImportSalesTransactions"), name);
            if (content != null) File.WriteAllText(path, content);
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        static string Transaction(string id, string customer, string reference, string net) =>
            $"<SalesTransaction><Id>{id}</Id><CustomerCode>{customer}</CustomerCode><Reference>{reference}</Reference><TransactionDate>2024-03-01T00:00:00</TransactionDate><Description>Order {reference}</Description><HomeNet>{net}</HomeNet><HomeTax>2.5</HomeTax></SalesTransaction>";

        [Fact]
        public void ImportPostsEachTransactionUnderANewTicketAndFailsUnknownCustomersRepeatsAndWrongCredentials()
        {
            var ledger = Start();
            var import = new ImportSalesTransactions
            {
                ConnectionPointer = new ConnectionPointer<CalviTroConnection>(Save("ledger-pass")),
                PreventReprocessing = true,
                InputFile = NewFile("transactions.xml", "<SalesTransactions>" + Transaction("T1", "C001", "INV-1001", "12.5") + Transaction("T2", "C002", "INV-1002", "40")
                    + Transaction("T3", "C999", "INV-1003", "7") + Transaction("T1", "C001", "INV-1001", "12.5") + "</SalesTransactions>"),
                SuccessFile = NewFile("success.xml"),
                FailFile = NewFile("fail.xml")
            };

            var run = WorkflowHost.SaveAndRun("calvitro-import-sales-transactions", null, import);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            var posted = ledger.Store["transactions"];
            Assert.Equal(new[] { "INV-1001", "INV-1002" }, posted.Select(t => (string)t["Reference"]));
            Assert.Equal(new[] { "C001", "C002" }, posted.Select(t => (string)t["CustomerCode"]));
            Assert.Equal("12.5", (string)posted[0]["HomeNet"]);
            Assert.Equal("Order INV-1002", (string)posted[1]["Description"]);
            Assert.Equal(3, ledger.Store["tickets"].Count);
            Assert.Equal(new[] { "T1", "T2" }, Records(import.SuccessFile).Select(r => (string)r.Element("Id")));
            var failed = Records(import.FailFile);
            Assert.Equal(new[] { "T3", "T1" }, failed.Select(r => (string)r.Element("Id")));
            Assert.Equal("202 : The customer 'C999' does not exist.", (string)failed[0].Element("Errors").Element("Error"));
            Assert.Contains("has already been processed", (string)failed[1].Element("Errors").Element("Error"));

            import.ConnectionPointer = new ConnectionPointer<CalviTroConnection>(Save("wrong-pass"));
            import.PreventReprocessing = false;
            run = WorkflowHost.SaveAndRun("calvitro-import-sales-transactions-refused", null, import);

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains(run.Log.Errors, e => e.Contains("Logon failed for user 'clerk'"));
            Assert.Equal(2, ledger.Store["transactions"].Count);
        }
    }
}
