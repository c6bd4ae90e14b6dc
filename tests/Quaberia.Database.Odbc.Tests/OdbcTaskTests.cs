using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Database.Odbc.Tests
{
    /// <summary>Keeps the input and the context variables of each of its runs.</summary>
    public class Record : Task
    {
        public static readonly List<string> Inputs = new List<string>(), Rows = new List<string>();

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            Inputs.Add(input);
            Rows.Add(string.Join(";", RunTime.ActiveWorkflow.ContextVariables.Select(v => v.Key + "=" + v.Value.Value)));
            LastResult = ResultCode.Success;
            return input;
        }
    }

    /// <summary>
    /// Runs the ODBC tasks against PostgreSQL through unixODBC: the DSN QuaberiaOdbc that
    /// start-odbc-server.sh writes, on 127.0.0.1.
    /// </summary>
    public class OdbcTaskTests
    {
        public const string Dsn = "QuaberiaOdbc", User = "quaberia_odbc", Password = "pwd=odbc-pass;";

        /// <summary>A fresh orders table holding three orders.</summary>
        public OdbcTaskTests()
        {
            WorkflowHost.InitDatabases();
            Sql("DROP TABLE IF EXISTS orders; CREATE TABLE orders (id INTEGER PRIMARY KEY, customer TEXT, status TEXT);" +
                "INSERT INTO orders VALUES (1, 'Ann', 'new'), (2, 'Bob', 'new'), (3, 'Cy', 'held');");
        }

        public static object Sql(string sql)
        {
            using (var db = new OdbcConnection($"Dsn={Dsn};uid={User};{Password}"))
            using (var command = new OdbcCommand(sql, db))
            {
                db.Open();
                return command.ExecuteScalar();
            }
        }

        public static OdbcConnectionString Save(string dsn, string user = User, string extra = Password)
        {
            var connection = new OdbcConnectionString { Dsn = dsn, Username = user, AdditionalParams = extra };
            using (var service = new ConnectionService())
            {
                connection.Title = "ODBC " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        static ConnectionPointer<OdbcConnectionString> Pointer(string dsn = Dsn) => new ConnectionPointer<OdbcConnectionString>(Save(dsn));

        [Fact]
        public void SelectWritesTheRowsAndTheirIdsThenExecuteUpdatesThoseIdsAndScalarReadsThem()
        {
            var folder = WorkflowHost.NewFolder("odbc-select");
            var connection = Pointer();
            var select = new OdbcSelect { ConnectionPointer = connection, Query = "SELECT id, customer FROM orders WHERE status = 'new' ORDER BY id", ExportAsElements = true };
            select.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "orders.xml"));
            select.ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "ids.txt"));
            select.ParameterField = "id";
            var execute = new OdbcExecute { ConnectionPointer = connection, Query = "UPDATE orders SET status = 'sent' WHERE id IN (@@params)" };
            execute.ParameterInput = select.ParameterOutputFile;
            var scalar = new OdbdExecuteScalar { ConnectionPointer = connection, Query = "SELECT string_agg(customer, ',' ORDER BY id) FROM orders WHERE status = 'sent'" };
            Record.Inputs.Clear();

            var run = WorkflowHost.SaveAndRun("odbc-select", null, select, execute, scalar, new Record());

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var rows = XDocument.Load(Path.Combine(folder, "orders.xml")).Root;
            Assert.Equal("Rows", rows.Name.LocalName);
            Assert.Equal(new[] { "1:Ann", "2:Bob" }, rows.Elements("Row").Select(r => r.Element("id").Value + ":" + r.Element("customer").Value));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal("1,2", File.ReadAllText(Path.Combine(folder, "ids.txt")));
            Assert.Equal("Ann,Bob", Record.Inputs.Single());
            Assert.Equal("held", Sql("SELECT string_agg(status, ',') FROM orders WHERE id = 3"));
        }

        [Fact]
        public void RepeaterRunsItsTasksOncePerRowWithTheColumnsAsContextVariables()
        {
            Record.Rows.Clear();
            var repeater = new OdbcRepeater { ConnectionPointer = Pointer(), Query = "SELECT id, customer FROM orders ORDER BY id" };
            repeater.Tasks.Add(new Record());

            var run = WorkflowHost.SaveAndRun("odbc-repeater", null, repeater);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "id=1;customer=Ann", "id=2;customer=Bob", "id=3;customer=Cy" }, Record.Rows);
            Assert.Equal(3, run.Workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void ABadQueryAnUnknownDsnOrAnEmptyConnectionFailsEachTaskAndChangesNothing()
        {
            var bad = new OdbcExecute { ConnectionPointer = Pointer(), Query = "UPDATE orderz SET status = 'x'" };
            var noDsn = new OdbdExecuteScalar { ConnectionPointer = new ConnectionPointer<OdbcConnectionString>(Save("", "", "")), Query = "SELECT 1" };
            var select = new OdbcSelect { ConnectionPointer = Pointer(), Query = "SELECT total FROM orders" };
            select.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("odbc-bad"), "out.xml"));
            var repeater = new OdbcRepeater { ConnectionPointer = Pointer("NoSuchDsn"), Query = "SELECT id FROM orders" };
            repeater.Tasks.Add(new Record());

            var run = WorkflowHost.SaveAndRun("odbc-bad", null, bad, noDsn, select, repeater);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains(run.Log.Errors, e => e.Contains("relation \"orderz\" does not exist"));
            Assert.Contains(run.Log.Errors, e => e.Contains("column \"total\" does not exist"));
            Assert.Contains(run.Log.Errors, e => e.Contains("Data source name not found"));
            Assert.Contains(run.Log.Errors, e => e.Contains("No connection details have been provided."));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM orders WHERE status = 'x'"));
        }
    }
}
