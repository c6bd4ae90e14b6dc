using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Connections;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using Quaberia.Tests.Shared;
using SimplySDK.Support;

namespace Quaberia.ERP.Sage50CAV2024_1.Tests
{
    /// <summary>
    /// One stand-in Sage 50 CA company for the test run (accounts, two customers, two vendors, stock and service items,
    /// projects), and the saved connection to it.
    /// </summary>
    public static class TestCompany
    {
        private static ConnectionPointer<Sage50CAConnection> _connection;

        public static string CompanyFile { get; private set; }

        public static ConnectionPointer<Sage50CAConnection> Connection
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
            WorkflowHost.InitDatabases(truth: true);
            CompanyFile = Path.Combine(WorkflowHost.NewFolder("sage50ca"), "Standin.SAI");
            Company.Create(CompanyFile, "sysadmin", "secret");
            Execute(@"
insert into tAccount values (10600000, 'Chequing Bank Account'), (12000000, 'Inventory'), (40200000, 'Revenue from Sales'), (50200000, 'Cost of Goods Sold');
insert into tCurrncy values (2, 'USD');
insert into tProject values (1, 'North Site'), (2, 'South Site');
insert into tEmp values (1, 'Sam Seller');
insert into tCustomr (lId, sName, sStreet1, sCity, sProvState, sPostalZip, sCountry, sEmail, lCurrncyId, lPrcListId, dtASDate, tmASTime) values
 (1, 'Maple Foods', '1 Maple Road', 'Toronto', 'ON', 'M5V 2T6', 'Canada', 'orders@maple.example', 1, 1, '2026-01-05', '1899-12-30 09:00:00'),
 (2, 'Birch Bakery', '2 Birch Lane', 'Ottawa', 'ON', 'K1A 0B1', 'Canada', 'hello@birch.example', 1, 2, '2026-01-06', '1899-12-30 10:00:00');
insert into tVendor (lId, sName, sStreet1, sCity, sCountry, sEmail, lCurrncyId, dtASDate, tmASTime) values
 (1, 'Pine Supplies', '3 Pine Street', 'Calgary', 'Canada', 'sales@pine.example', 1, '2026-01-05', '1899-12-30 09:00:00'),
 (2, 'Cedar Wholesale', '4 Cedar Court', 'Seattle', 'USA', 'sales@cedar.example', 2, '2026-01-07', '1899-12-30 11:00:00');
insert into tInvent (lId, sPartCode, sName, bService, bInactive, sStockUnit, sSellUnit, sBuyUnit, dSellRel, dBuyRel, lAcNAsset, lAcNRev, lAcNExp, dDutyPer, dtASDate, tmASTime) values
 (1, 'WIDGET', 'Blue widget', 0, 0, 'Each', 'Each', 'Each', 1, 1, 12000000, 40200000, 50200000, 0, '2026-01-05', '1899-12-30 09:00:00'),
 (2, 'GADGET', 'Red gadget', 0, 0, 'Each', 'Each', 'Each', 1, 1, 12000000, 40200000, 50200000, 0, '2026-01-05', '1899-12-30 09:00:00'),
 (3, 'INSTALL', 'Installation', 1, 0, 'Hour', 'Hour', 'Hour', 1, 1, null, 40200000, 50200000, 0, '2026-01-05', '1899-12-30 09:00:00');
insert into tInvByLn values (1, 1, 100, 500, 0, 0, 5, 0, 5, '2026-01-05', '1899-12-30 09:00:00'), (2, 1, 50, 1000, 0, 0, 2, 0, 20, '2026-01-05', '1899-12-30 09:00:00');
insert into tInvPrc values (1, 1, 1, 0, 12.5, '2026-01-05', '1899-12-30 09:00:00'), (1, 2, 1, 0, 11, '2026-01-05', '1899-12-30 09:00:00'), (2, 1, 1, 0, 40, '2026-01-05', '1899-12-30 09:00:00'), (3, 1, 1, 0, 80, '2026-01-05', '1899-12-30 09:00:00');");

            var connection = new Sage50CAConnection { CompanyFile = CompanyFile, Username = "sysadmin", Password = "secret" };
            using (var service = new ConnectionService())
            {
                connection.Title = "Sage 50 CA " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            _connection = new ConnectionPointer<Sage50CAConnection>(connection);
        }

        /// <summary>Writes to the company file, as the accounts program does.</summary>
        public static void Execute(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + CompanyFile))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        /// <summary>Rows of the company file, as another program reading the company would.</summary>
        public static List<DataRow> Query(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + CompanyFile))
            using (var adapter = new SQLiteDataAdapter(sql, connection))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table.Rows.Cast<DataRow>().ToList();
            }
        }

        public static object Scalar(string sql) => Query(sql).Single()[0];

        /// <summary>Saves the task as a workflow and runs it; the run's log is also kept in the run's folder.</summary>
        public static MemoryLog Run(string name, Quaberia.Core.Task task)
        {
            var (workflow, log) = WorkflowHost.SaveAndRun(name, null, task);
            File.WriteAllText(Path.Combine(WorkflowHost.Init(), name + ".log"), log.All);
            return log;
        }

        /// <summary>Writes the records as the XML input file of an import (root named as the task reads it) and gives its folder.</summary>
        public static string Input<T>(string name, string root, params T[] records)
        {
            string folder = WorkflowHost.NewFolder(name);
            using (var stream = File.Create(Path.Combine(folder, "input.xml")))
                new XmlSerializer(typeof(List<T>), new XmlRootAttribute(root)).Serialize(stream, records.ToList());
            return folder;
        }

        public static List<T> Output<T>(string file, string root)
        {
            using (var stream = File.OpenRead(file))
                return (List<T>)new XmlSerializer(typeof(List<T>), new XmlRootAttribute(root)).Deserialize(stream);
        }
    }
}
