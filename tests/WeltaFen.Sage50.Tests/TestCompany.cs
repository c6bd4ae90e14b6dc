using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Sage.Sage50.Objects;
using Quaberia.Tests.Shared;
using SageDataObject120;
using WeltaFen.Objects;

namespace WeltaFen.Sage50.Tests
{
    /// <summary>
    /// One stand-in company for the test run: a data folder whose store the data objects write and
    /// the ODBC data source SageLine50v29 (the stand-in Sage ODBC driver, named through ODBCINI) reads, set up as a
    /// new Sage 50 company is (setup, control record, nominal accounts, currency, tax codes), and
    /// the saved connection to it.
    /// </summary>
    public static class TestCompany
    {
        private static ConnectionPointer<Quaberia.Sage.Sage50.Objects.Sage50Company> _connection;

        public static string DataPath { get; private set; }

        public static ConnectionPointer<Quaberia.Sage.Sage50.Objects.Sage50Company> Connection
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
            // A UK company: dates are read and written day first, as on the machines Sage 50 (UK) runs on.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("en-GB");
            WorkflowHost.InitDatabases(truth: true);

            DataPath = Path.Combine(WorkflowHost.NewFolder("sage50"), "ACCDATA");
            Directory.CreateDirectory(DataPath);
            string odbcIni = Path.Combine(DataPath, "..", "odbc.ini");
            File.WriteAllText(odbcIni, "[SageLine50v29]\nDriver=" + Path.Combine(WorkflowHost.ProgramFolder, "libsageline50odbc.so") + "\n");
            Environment.SetEnvironmentVariable("ODBCINI", odbcIni);

            var workspace = Open();
            Add(workspace, "SetupData", ("NAME", "Stand-in Ltd"), ("STOCK_UNITDP", 2), ("STOCK_QTYDP", 2), ("SALES_NOMINAL", "4000"), ("PURCHASE_NOMINAL", "5000"),
                ("SALES_TAXCODE", "1"), ("PURCHASE_TAXCODE", "1"), ("CUSTOMER_COUNTRY_CODE", "GB"), ("INVOICE_DISC_UNITPRICE", 0), ("ITEM_AMENDABLE", 0), ("ALLOW_NEGATIVE_STOCK", 0), ("BASE_CURRENCY", 1), ("SALES_CURRENCY", 1), ("PURCHASE_CURRENCY", 1));
            Add(workspace, "ControlData", ("T0_RATE", 0.0), ("T1_RATE", 20.0), ("T2_RATE", 0.0), ("T9_RATE", 0.0), ("LAST_INVOICE", 0), ("LAST_SOP", 0), ("LAST_POP", 0), ("LAST_GDN", 0), ("CONTRA", "9999"));
            foreach (var nominal in new[] { ("1200", "Bank Current Account", 2), ("4000", "Sales Type A", 0), ("5000", "Materials Purchased", 0), ("9999", "Mispostings", 0) })
            {
                Add(workspace, "NominalRecord", ("ACCOUNT_REF", nominal.Item1), ("NAME", nominal.Item2), ("ACCOUNT_TYPE", nominal.Item3));
            }
            Add(workspace, "BankRecord", ("ACCOUNT_REF", "1200"), ("NAME", "Bank Current Account"), ("CURRENCY", 1));
            Add(workspace, "CurrencyData", ("NUMBER", 1), ("CODE", "GBP"), ("NAME", "Pound Sterling"), ("SYMBOL", "£"), ("EXCHANGE_RATE", 1.0));
            Add(workspace, "CountryCodeData", ("CODE", "GB"), ("COUNTRY_CODE", "GB"), ("COUNTRY_NAME", "United Kingdom"), ("EU_MEMBER", 0));
            workspace.Disconnect();
            Sql(
                "INSERT INTO TAX_CODE (TAX_CODE_ID, TAX_CODE, TAX_RATE, OSSIOSS_CODE) VALUES (0, 0, 0, 0), (1, 1, 20, 0), (2, 2, 0, 0), (9, 9, 0, 0)");

            var company = new Quaberia.Sage.Sage50.Objects.Sage50Company { DataPath = DataPath, Username = "manager", Password = string.Empty, MajorVersion = 29 };
            using (var service = new ConnectionService())
            {
                company.Title = "Sage 50 " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(company);
            }
            _connection = new ConnectionPointer<Quaberia.Sage.Sage50.Objects.Sage50Company>(company);
        }

        /// <summary>Runs SQL on the company's data through its ODBC data source.</summary>
        public static void Sql(string sql)
        {
            using (var connection = new System.Data.Odbc.OdbcConnection("DSN=SageLine50v29;DIR=" + DataPath))
            {
                connection.Open();
                foreach (var statement in sql.Split(';'))
                {
                    using (var command = new System.Data.Odbc.OdbcCommand(statement, connection)) command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>A work space on the company, as the connection opens it.</summary>
        public static WorkSpace Open()
        {
            var workspace = (WorkSpace)new SDOEngine().Workspaces.Add("Tests");
            workspace.Connect(DataPath, "manager", string.Empty, "Tests");
            return workspace;
        }

        public static void Add(WorkSpace workspace, string type, params (string Field, object Value)[] values)
        {
            var record = (SDOObject)workspace.CreateObject(type);
            record.AddNew();
            foreach (var value in values)
            {
                record.Fields.Item(value.Field).Value = value.Value;
            }
            if (!record.Update()) throw new InvalidOperationException("Could not add " + type);
        }

        /// <summary>The records of a type in the store, each as its fields.</summary>
        public static List<Dictionary<string, object>> Records(string type)
        {
            Connection.ToString();
            var workspace = Open();
            try
            {
                var record = (SDOObject)workspace.CreateObject(type);
                var rows = new List<Dictionary<string, object>>();
                for (bool more = record.MoveFirst(); more; more = record.MoveNext())
                {
                    rows.Add(record.Fields.Cast<Field>().ToDictionary(f => f.Name, f => f.Value));
                }
                return rows;
            }
            finally
            {
                workspace.Disconnect();
            }
        }

        public static string Text(this Dictionary<string, object> row, string field)
        {
            return row.TryGetValue(field, out var value) ? Convert.ToString(value)?.Trim() : null;
        }

        /// <summary>Writes the records as the XML input file of an import.</summary>
        public static string Input(string name, Company company)
        {
            string file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            using (var stream = File.Create(file))
            {
                new XmlSerializer(typeof(Company)).Serialize(stream, company);
            }
            return file;
        }

        public static Company Output(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                return (Company)new XmlSerializer(typeof(Company)).Deserialize(stream);
            }
        }
    }
}
