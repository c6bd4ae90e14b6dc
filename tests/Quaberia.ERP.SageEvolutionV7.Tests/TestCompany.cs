using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Pastel.Evolution;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;

namespace Quaberia.ERP.SageEvolutionV7.Tests
{
    /// <summary>
    /// One stand-in Sage Evolution company for the test run (two customers, two stock items, the
    /// customer transaction codes), and the saved connection to it.
    /// </summary>
    public static class TestCompany
    {
        private static ConnectionPointer<SageEvolutionConnection> _connection;

        public static string CompanyFolder { get; private set; }

        public static ConnectionPointer<SageEvolutionConnection> Connection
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
            CompanyFolder = Path.Combine(WorkflowHost.NewFolder("sageevolution"), "STANDIN");
            DatabaseContext.CreateCompany(CompanyFolder);
            foreach (var (code, name) in new[] { ("CUST1", "First Customer"), ("CUST2", "Second Customer") })
                new Pastel.Evolution.Customer { Code = code, Description = name }.Save();
            InventoryItem.Add("WIDGET", "Blue widget", 12.5);
            InventoryItem.Add("GADGET", "Red gadget", 40);
            LookupEntity.Add("TransactionCodeAR", "IN");
            LookupEntity.Add("TransactionCodeAR", "PM");

            var connection = new SageEvolutionConnection { CompanyDatabase = CompanyFolder };
            using (var service = new ConnectionService())
            {
                connection.Title = "Sage Evolution " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            _connection = new ConnectionPointer<SageEvolutionConnection>(connection);
        }

        /// <summary>Rows of the company store, as another program reading the company would.</summary>
        public static DataTable Query(string sql)
        {
            using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(CompanyFolder, "company.db")))
            using (var adapter = new System.Data.SQLite.SQLiteDataAdapter(sql, connection))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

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
