using System;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V8.Helpers;

namespace WeltaFen.Sage200V8.Tests
{
    /// <summary>
    /// The stand-in Sage 200 install of the test run: a company root (SAGE200_COMPANIES) with its
    /// users, one company folder whose store the tasks work on, and saved connections to it.
    /// </summary>
    public static class TestCompany
    {
        public const string Name = "Stand-in Ltd";

        private static string _root;

        public static string Folder => Path.Combine(Root, Name);

        public static string Root
        {
            get
            {
                if (_root == null)
                {
                    WorkflowHost.InitDatabases(truth: true);
                    _root = WorkflowHost.NewFolder("sage200");
                    File.WriteAllText(Path.Combine(_root, "users"), "manager=secret\n");
                    Directory.CreateDirectory(Path.Combine(_root, Name));
                    Environment.SetEnvironmentVariable("SAGE200_COMPANIES", _root);
                    // The company's settings, as the accounts program's set-up leaves them.
                    Add("SystemSetting", ("UseSegmentedAddress", true));
                    Add("StockSetting", ("UseMultipleLocations", true));
                    var gbp = AddKey("SYSCurrencyISOCode", ("Code", "GBP"), ("Name", "Pound Sterling"));
                    var baseCurrency = AddKey("SYSCurrency", ("Symbol", "GBP"), ("Name", "Pound Sterling"), ("SYSCurrencyISOCodeID", gbp), ("ThisIsBaseCurrency", true));
                    Add("Warehouse", ("Name", "HOME"), ("Description", "Home"), ("UseForSalesTrading", true));
                    StandardBand = AddKey("PriceBand", ("Name", "Standard"), ("ThisIsTheStandardBand", true), ("SYSCurrencyID", baseCurrency));
                    StandardRate = AddKey("TaxCode", ("Code", 1), ("Name", "Standard"), ("TaxRate", 20m));
                    Add("SLSetting", ("DefaultTaxCodeID", StandardRate), ("GenerateAccountReference", false));
                    Add("PLSetting", ("DefaultTaxCodeID", StandardRate), ("GenerateAccountReference", false));
                }
                return _root;
            }
        }

        /// <summary>The standard price band and tax code that the company is set up with.</summary>
        public static long StandardBand { get; private set; }
        public static long StandardRate { get; private set; }

        /// <summary>A saved connection to the company, logging on with the given password.</summary>
        public static ConnectionPointer<Sage200Company> Connection(string password = "secret")
        {
            Directory.CreateDirectory(Root);
            var company = new Sage200Company { Username = "manager", Password = password, CompanyName = Name };
            using (var service = new ConnectionService())
            {
                company.Title = "Sage 200 v8 " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(company);
            }
            return new ConnectionPointer<Sage200Company>(company);
        }

        /// <summary>The company's store as it is now on disk.</summary>
        public static CompanyStore Store => CompanyStore.Open(Folder);

        /// <summary>Adds a row to a table of the company's store and saves it.</summary>
        public static StoreRow Add(string table, params (string Name, object Value)[] values)
        {
            var store = Store;
            var row = store.Insert(table, new StoreRow(values.ToDictionary(v => v.Name, v => v.Value)));
            store.Save();
            return row;
        }

        /// <summary>Adds a row to a table of the company's store; gives its key.</summary>
        public static long AddKey(string table, params (string Name, object Value)[] values) => Convert.ToInt64(Add(table, values)[table + "ID"]);

        /// <summary>The rows of a table of the company's store, as it now holds them.</summary>
        public static StoreRow[] Rows(string table) => Store.Table(table).ToArray();

        /// <summary>Writes the records of an import's input file.</summary>
        public static string Input(string name, WeltaFen.Objects.Company records)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            using (var stream = File.Create(path))
            {
                records.Serialize(stream);
            }
            return path;
        }

        /// <summary>The records an import wrote to its success or fail file.</summary>
        public static WeltaFen.Objects.Company Output(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return stream.Deserialize<WeltaFen.Objects.Company>();
            }
        }
    }
}
