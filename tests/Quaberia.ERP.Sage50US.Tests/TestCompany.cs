using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Tests
{
    /// <summary>
    /// One stand-in Sage 50 US company for the test run, set up as a new company is (chart of
    /// accounts, ledger defaults, a sales representative, a sales tax code), whose administrator
    /// has let the connector in when it asked; and the saved connection to it.
    /// </summary>
    public static class TestCompany
    {
        private const string TestApplication = "Quaberia.ERP.Sage50US.Tests";
        private static ConnectionPointer<Sage50USConnection> _connection;

        public const string OdbcPassword = "peach";

        public static string CompanyPath { get; private set; }

        public static ConnectionPointer<Sage50USConnection> Connection
        {
            get
            {
                if (_connection == null)
                {
                    Create();
                }
                return _connection;
            }
        }

        private static void Create()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("en-US");
            WorkflowHost.InitDatabases(truth: true);
            CompanyPath = Path.Combine(WorkflowHost.NewFolder("sage50us"), "STANDINC");
            CompanyStore.Create(CompanyPath, "Stand-in Inc");
            // The company's data access password, and the ODBC driver it is read through, registered
            // as the accounts program's installer registers it.
            CompanyStore.SetOdbcPassword(CompanyPath, OdbcPassword);
            string odbcFolder = Path.GetDirectoryName(CompanyPath);
            File.WriteAllText(Path.Combine(odbcFolder, "odbcinst.ini"), "[Pervasive ODBC Engine Interface]\nDriver=" + Path.Combine(WorkflowHost.ProgramFolder, "libpervasiveodbc.so") + "\n");
            Environment.SetEnvironmentVariable("ODBCSYSINI", odbcFolder);
            CompanyStore.Authorize(CompanyPath, TestApplication, AuthorizationResult.Granted);

            Use(company =>
            {
                var accounts = new Dictionary<string, EntityReference<Account>>();
                foreach (var (id, description, classification) in new[] { ("10100", "Cash on Hand", AccountClassification.Cash), ("11000", "Accounts Receivable", AccountClassification.AccountsReceivable),
                    ("12000", "Inventory", AccountClassification.Inventory), ("20000", "Accounts Payable", AccountClassification.AccountsPayable),
                    ("40000", "Sales", AccountClassification.Income), ("50000", "Cost of Sales", AccountClassification.CostOfSales), ("60000", "Expenses", AccountClassification.Expenses) })
                {
                    var account = company.Factories.AccountFactory.Create();
                    account.ID = id;
                    account.Description = description;
                    account.Classification = classification;
                    account.Save();
                    accounts[id] = (EntityReference<Account>)account.Key;
                }
                company.Defaults.GeneralLedger.CashAccountReference = accounts["10100"];
                company.Defaults.Receivables.ReceivablesAccountReference = accounts["11000"];
                company.Defaults.Payables.PayablesAccountReference = accounts["20000"];
                company.Defaults.Save(company);

                var rep = company.Factories.EmployeeFactory.Create();
                rep.ID = "REP01";
                rep.Name = "Rita Rep";
                rep.IsSalesRepresentative = true;
                rep.Save();

                var tax = company.Factories.SalesTaxCodeFactory.Create();
                tax.ID = "NY";
                tax.Description = "New York";
                tax.Rate = 8.875m;
                tax.Save();

                foreach (var (id, name) in new[] { ("CUST1", "First Customer Inc"), ("CUST2", "Second Customer LLC") })
                {
                    var customer = company.Factories.CustomerFactory.Create();
                    customer.ID = id;
                    customer.Name = name;
                    customer.BillToContact.CompanyName = name;
                    customer.BillToContact.Address.Address1 = "1 Market St";
                    customer.Save();
                }
                foreach (var (id, name) in new[] { ("VEND1", "First Supplies Co"), ("VEND2", "Second Parts Ltd") })
                {
                    var vendor = company.Factories.VendorFactory.Create();
                    vendor.ID = id;
                    vendor.Name = name;
                    vendor.Save();
                }
                foreach (var (id, description, price) in new[] { ("WIDGET", "Blue widget", 12.50m), ("GADGET", "Red gadget", 40m) })
                {
                    var item = company.Factories.InventoryItemFactory.Create<StockItem>();
                    item.ID = id;
                    item.Description = description;
                    item.PriceLevels[0].UnitPrice = price;
                    item.SalesAccountReference = accounts["40000"];
                    item.InventoryAccountReference = accounts["12000"];
                    item.COGSAccountReference = accounts["50000"];
                    item.Save();
                }
            });

            var connection = new Sage50USConnection { ServerName = "localhost", CompanyName = "Stand-in Inc", CompanyPath = CompanyPath };
            // The first connection asks the company's administrator to let the connector in; the
            // administrator allows it in the accounts program.
            Assert(!connection.TestConnection(out var message) && message.Contains("authorise"), message);
            CompanyStore.GrantPending(CompanyPath);
            Assert(connection.TestConnection(out message), message);
            using (var service = new ConnectionService())
            {
                connection.Title = "Sage 50 US " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            _connection = new ConnectionPointer<Sage50USConnection>(connection);
        }

        /// <summary>A further saved connection to the company, with the ODBC password given.</summary>
        public static ConnectionPointer<Sage50USConnection> ConnectionWith(string odbcPassword)
        {
            var connection = new Sage50USConnection { ServerName = "localhost", CompanyName = "Stand-in Inc", CompanyPath = CompanyPath, OdbcPassword = odbcPassword };
            using (var service = new ConnectionService())
            {
                connection.Title = "Sage 50 US ODBC " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<Sage50USConnection>(connection);
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new InvalidOperationException(message);
        }

        /// <summary>Works on the company through the SDK, as another application would.</summary>
        public static void Use(Action<Company> work)
        {
            Use(company => { work(company); return true; });
        }

        public static T Use<T>(Func<Company, T> work)
        {
            using (var session = new PeachtreeSession())
            {
                session.Begin(TestApplication);
                var id = session.CompanyList("localhost").Single(c => c.Path == CompanyPath);
                var company = session.Open(id);
                return work(company);
            }
        }

        /// <summary>The records of a kind in the company, loaded through its factory.</summary>
        public static List<T> All<T>(Func<Company, Sage.Peachtree.API.Collections.Generic.EntityList<T>> list) where T : Entity
        {
            return Use(company =>
            {
                var records = list(company);
                records.Load();
                return records.ToList();
            });
        }

        /// <summary>Saves the task as a workflow and runs it; the run's log is also kept in the run's folder (run.log).</summary>
        public static MemoryLog Run(string name, Quaberia.Core.Task task)
        {
            var (workflow, log) = WorkflowHost.SaveAndRun(name, null, task);
            File.WriteAllText(Path.Combine(WorkflowHost.Init(), name + ".log"), log.All);
            return log;
        }

        /// <summary>Writes the records as the XML input file of an import and gives its folder.</summary>
        public static string Input<T>(string name, params T[] records)
        {
            string folder = WorkflowHost.NewFolder(name);
            using (var stream = File.Create(Path.Combine(folder, "input.xml")))
            {
                new XmlSerializer(typeof(List<T>)).Serialize(stream, records.ToList());
            }
            return folder;
        }

        public static List<T> Output<T>(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                return (List<T>)new XmlSerializer(typeof(List<T>), new XmlRootAttribute("ArrayOf" + typeof(T).Name)).Deserialize(stream);
            }
        }
    }
}
