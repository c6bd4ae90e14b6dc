using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;
using Sage.ObjectStore;
using WeltaFen.Sage200V12.Helpers;

namespace WeltaFen.Sage200V12.Tests
{
    /// <summary>
    /// One stand-in Sage 200 company for the test run: a folder under the company root
    /// (SAGE200_COMPANIES) whose store the business objects read, and the saved v12 connection to
    /// it; plus a connection to a company that does not exist.
    /// </summary>
    public static class TestCompany
    {
        private static ConnectionPointer<Sage200Company> _connection;
        private static ConnectionPointer<Sage200Company> _missing;

        public const string Name = "V12 Stand-in Ltd";

        public static string Folder { get; private set; }

        public static ConnectionPointer<Sage200Company> Connection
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

        /// <summary>A saved connection to a company that is not under the company root.</summary>
        public static ConnectionPointer<Sage200Company> MissingCompany
        {
            get
            {
                if (_missing == null)
                {
                    _missing = Save(new Sage200Company { CompanyName = "No Such Company" });
                }
                return _missing;
            }
        }

        private static void Create()
        {
            WorkflowHost.InitDatabases(truth: true);
            var root = WorkflowHost.NewFolder("sage200-companies");
            Environment.SetEnvironmentVariable("SAGE200_COMPANIES", root);
            Folder = Path.Combine(root, Name);
            Directory.CreateDirectory(Folder);
            _connection = Save(new Sage200Company { CompanyName = Name });
        }

        private static ConnectionPointer<Sage200Company> Save(Sage200Company company)
        {
            using (var service = new ConnectionService())
            {
                company.Title = "Sage 200 v12 " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(company);
            }
            return new ConnectionPointer<Sage200Company>(company);
        }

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

        /// <summary>The key of the trader transaction type of a name of the company (else the one in a folder), which holds them from the start.</summary>
        public static long TranType(string name, string folder = null) => Convert.ToInt64(CompanyStore.Open(folder ?? Folder).Table("SYSTraderTranType").First(r => (string)r["Name"] == name)["SYSTraderTranTypeID"]);

        /// <summary>The records an export wrote under its element, as XML elements.</summary>
        public static List<XElement> Exported(string file, string element)
        {
            return XDocument.Load(file).Root.Element(element).Elements().ToList();
        }
    }
}
