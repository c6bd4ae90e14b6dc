using System;
using System.IO;
using System.Linq;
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
                }
                return _root;
            }
        }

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
    }
}
