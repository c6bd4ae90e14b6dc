using System;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V12.Helpers;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// A second stand-in company under the same company root, set up for trading as the accounts
    /// program leaves it (base currency, home warehouse, standard price band and tax code), that
    /// the import tests post to; with the input and output files of an import.
    /// </summary>
    public static class TradingCompany
    {
        private static ConnectionPointer<Sage200Company> _connection;

        public const string Name = "V12 Trading Ltd";

        public static string Folder { get; private set; }
        public static long HomeWarehouse { get; private set; }
        public static long StandardBand { get; private set; }
        public static long StandardRate { get; private set; }

        public static ConnectionPointer<Sage200Company> Connection
        {
            get
            {
                if (_connection == null)
                {
                    TestCompany.Connection.ToString();
                    Folder = Path.Combine(Path.GetDirectoryName(TestCompany.Folder), Name);
                    Directory.CreateDirectory(Folder);
                    var company = new Sage200Company { CompanyName = Name, Title = "Sage 200 v12 " + Guid.NewGuid().ToString("N").Substring(0, 6) };
                    using (var service = new ConnectionService())
                    {
                        service.SaveConnection(company);
                    }
                    _connection = new ConnectionPointer<Sage200Company>(company);
                    Add("SystemSetting", ("UseSegmentedAddress", true));
                    Add("StockSetting", ("UseMultipleLocations", true));
                    var gbp = Add("SYSCurrencyISOCode", ("Code", "GBP"), ("Name", "Pound Sterling"));
                    var baseCurrency = Add("SYSCurrency", ("Symbol", "GBP"), ("Name", "Pound Sterling"), ("SYSCurrencyISOCodeID", gbp), ("ThisIsBaseCurrency", true));
                    HomeWarehouse = Add("Warehouse", ("Name", "HOME"), ("Description", "Home"), ("UseForSalesTrading", true));
                    StandardBand = Add("PriceBand", ("Name", "Standard"), ("ThisIsTheStandardBand", true), ("SYSCurrencyID", baseCurrency));
                    StandardRate = Add("TaxCode", ("Code", 1), ("Name", "Standard"), ("TaxRate", 20m));
                    Add("SLSetting", ("DefaultTaxCodeID", StandardRate), ("GenerateAccountReference", false));
                    Add("PLSetting", ("DefaultTaxCodeID", StandardRate), ("GenerateAccountReference", false));
                }
                return _connection;
            }
        }

        /// <summary>Adds a row to a table of the company's store; gives its key.</summary>
        public static long Add(string table, params (string Column, object Value)[] values)
        {
            Connection.ToString();
            return TestCompany.AddTo(Folder, table, values);
        }

        /// <summary>The rows of a table of the company's store, as it now holds them.</summary>
        public static StoreRow[] Rows(string table)
        {
            Connection.ToString();
            return CompanyStore.Open(Folder).Table(table).ToArray();
        }

        /// <summary>Writes an import's input file; gives it with the success and fail files beside it.</summary>
        public static (string Input, string Success, string Fail) Files(string name, WeltaFen.Objects.Company records)
        {
            var folder = WorkflowHost.NewFolder(name);
            var path = Path.Combine(folder, name + ".xml");
            using (var stream = File.Create(path))
            {
                records.Serialize(stream);
            }
            return (path, Path.Combine(folder, "success.xml"), Path.Combine(folder, "fail.xml"));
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
