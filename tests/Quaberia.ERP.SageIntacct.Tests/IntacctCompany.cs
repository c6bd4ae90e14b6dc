using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IntacctApi;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.ERP.SageIntacct.Tests
{
    /// <summary>
    /// The Sage Intacct stand-in as https://api.intacct.com (an /etc/hosts name for 127.0.0.1),
    /// started with the sender the connector sends and one company user, the working directory with
    /// its database and truth store as the program's startup makes them, and the connections a user
    /// would have saved.
    /// </summary>
    public static class IntacctCompany
    {
        static IntacctStandIn _company;

        public static SageIntacctConnection SignedIn, WrongPassword;

        public static IntacctStandIn Start()
        {
            if (_company == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                _company = new IntacctStandIn("YOUR_SENDER_ID", "YOUR_SENDER_PASSWORD", "quaberia-test", "api-user", "s3cret!");
                SignedIn = Save(new SageIntacctConnection { CompanyId = "quaberia-test", Username = "api-user", Password = "s3cret!" });
                WrongPassword = Save(new SageIntacctConnection { CompanyId = "quaberia-test", Username = "api-user", Password = "guess" });
            }
            _company.Reset();
            return _company;
        }

        static SageIntacctConnection Save(SageIntacctConnection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Sage Intacct " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        /// <summary>The records of an XML file a task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        /// <summary>Checks the task's result, showing the run's log when it differs.</summary>
        public static void Ran(this (Quaberia.Core.Workflow Workflow, MemoryLog Log) run, ResultCode expected) =>
            Xunit.Assert.True(run.Workflow.Tasks[0].LastResult == expected, $"{run.Workflow.Tasks[0].LastResult} instead of {expected}:\n{run.Log.All}");

        public static string[] Values(this System.Collections.Generic.IEnumerable<XElement> records, string field) => records.Select(r => (string)r.Element(field)).ToArray();
    }
}
