using System;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V10.Tests
{
    /// <summary>
    /// One stand-in Sage 200 company for the test run: a folder under the company root
    /// (SAGE200_COMPANIES) whose store the business objects read and write, and the saved v10
    /// connection to it.
    /// </summary>
    public static class TestCompany
    {
        private static ConnectionPointer<Sage200Company> _connection;

        public const string Name = "V10 Stand-in Ltd";

        public static string Folder { get; private set; }

        /// <summary>The base currency (SYSCurrency, pounds sterling) and the standard tax code that the company is set up with.</summary>
        private static long _baseCurrency, _standardRate, _standardBand, _homeWarehouse;
        public static long HomeWarehouse { get { Connection.ToString(); return _homeWarehouse; } }
        public static long BaseCurrency { get { Connection.ToString(); return _baseCurrency; } }
        public static long StandardBand { get { Connection.ToString(); return _standardBand; } }
        public static long StandardRate { get { Connection.ToString(); return _standardRate; } }

        public static ConnectionPointer<Sage200Company> Connection
        {
            get
            {
                if (_connection == null)
                {
                    WorkflowHost.InitDatabases(truth: true);
                    var root = WorkflowHost.NewFolder("sage200-companies");
                    Environment.SetEnvironmentVariable("SAGE200_COMPANIES", root);
                    Folder = Path.Combine(root, Name);
                    Directory.CreateDirectory(Folder);
                    var company = new Sage200Company { CompanyName = Name, Title = "Sage 200 v10 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                    using (var service = new ConnectionService())
                    {
                        service.SaveConnection(company);
                    }
                    _connection = new ConnectionPointer<Sage200Company>(company);
                    // The company's settings, as the accounts program's set-up leaves them.
                    Add("SystemSetting", ("UseSegmentedAddress", true));
                    Add("StockSetting", ("UseMultipleLocations", true));
                    var gbp = Add("SYSCurrencyISOCode", ("Code", "GBP"), ("Name", "Pound Sterling"));
                    _baseCurrency = Add("SYSCurrency", ("Symbol", "GBP"), ("Name", "Pound Sterling"), ("SYSCurrencyISOCodeID", gbp), ("ThisIsBaseCurrency", true), ("OneUnitBaseEquals", 1m));
                    _homeWarehouse = Add("Warehouse", ("Name", "HOME"), ("Description", "Old description"), ("UseForSalesTrading", true));
                    _standardBand = Add("PriceBand", ("Name", "Standard"), ("ThisIsTheStandardBand", true), ("SYSCurrencyID", _baseCurrency));
                    _standardRate = Add("TaxCode", ("Code", 1), ("Name", "Standard"), ("TaxRate", 20m));
                    Add("SLSetting", ("DefaultTaxCodeID", _standardRate), ("GenerateAccountReference", false));
                    Add("PLSetting", ("DefaultTaxCodeID", _standardRate), ("GenerateAccountReference", false));
                }
                return _connection;
            }
        }

        private static CompanyStore Store => CompanyStore.Open(Folder);

        /// <summary>Adds a row to a table of the company's store, as the accounts program keeps it; gives its key.</summary>
        public static long Add(string table, params (string Column, object Value)[] values)
        {
            Connection.ToString();
            return AddTo(Folder, table, values);
        }

        /// <summary>Adds a row to a table of the store of the company in a folder; gives its key.</summary>
        public static long AddTo(string folder, string table, params (string Column, object Value)[] values)
        {
            var store = CompanyStore.Open(folder);
            var row = new StoreRow();
            foreach (var v in values)
            {
                row[v.Column] = v.Value;
            }
            store.Insert(table, row);
            store.Save();
            return Convert.ToInt64(row[table + "ID"]);
        }

        /// <summary>The rows of a table of the company's store, as it now holds them.</summary>
        public static StoreRow[] Rows(string table) => Store.Table(table).ToArray();

        /// <summary>The key of the company's trader transaction type of a name (a company holds them from the start).</summary>
        public static long TranType(string name) => Convert.ToInt64(Rows("SYSTraderTranType").First(r => (string)r["Name"] == name)["SYSTraderTranTypeID"]);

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
