using System;
using System.Collections.Generic;
using System.Data.SQLite;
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

namespace Quaberia.Database.OleDb.Tests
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
    /// Mono has no OLE DB (its OleDbConnection throws), and no OLE DB provider runs here. The tasks
    /// run their SQL through DatabaseHelper on the connection's DbConnection: here on an SQLite
    /// database that a saved connection holds open, as the workflow keeps a connection open
    /// between tasks.
    /// </summary>
    public class OleDbTaskTests
    {
        readonly string _file;

        public OleDbTaskTests()
        {
            WorkflowHost.InitDatabases();
            _file = Path.Combine(WorkflowHost.NewFolder("oledb"), "shop.db");
            Sql("CREATE TABLE orders (id INTEGER PRIMARY KEY, customer TEXT, status TEXT);" +
                "INSERT INTO orders VALUES (1, 'Ann', 'new'), (2, 'Bob', 'new'), (3, 'Cy', 'held');");
        }

        object Sql(string sql)
        {
            using (var db = new SQLiteConnection("Data Source=" + _file))
            using (var command = new SQLiteCommand(sql, db))
            {
                db.Open();
                return command.ExecuteScalar();
            }
        }

        static ConnectionPointer<OleDbConnectionString> Save(OleDbConnectionString connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "OLEDB " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<OleDbConnectionString>(connection);
        }

        /// <summary>A saved connection whose DbConnection is open on the SQLite file, registered as open.</summary>
        ConnectionPointer<OleDbConnectionString> HeldOpen()
        {
            var connection = new OleDbConnectionString { Provider = "SQLOLEDB", Source = "127.0.0.1" };
            var db = new SQLiteConnection("Data Source=" + _file);
            db.Open();
            typeof(OleDbConnectionString).GetProperty("DbConnection").SetValue(connection, db);
            PersistentConnectionService.Instance.RegisterOpenConnection(connection);
            return Save(connection);
        }

        [Fact]
        public void SelectExecuteAndScalarRunTheirSqlOnTheConnectionTheWorkflowHoldsOpen()
        {
            var folder = WorkflowHost.NewFolder("oledb-select");
            var connection = HeldOpen();
            var select = new OleDbSelect { ConnectionPointer = connection, Query = "SELECT id, customer FROM orders WHERE status = 'new' ORDER BY id" };
            select.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "orders.xml"));
            select.ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "ids.txt"));
            select.ParameterField = "id";
            var execute = new OleDbExecute { ConnectionPointer = connection, Query = "UPDATE orders SET status = 'sent' WHERE id IN (@@params)" };
            execute.ParameterInput = select.ParameterOutputFile;
            var scalar = new OleDbExecuteScalar { ConnectionPointer = connection, Query = "SELECT group_concat(customer) FROM orders WHERE status = 'sent'" };
            Record.Inputs.Clear();

            var run = WorkflowHost.SaveAndRun("oledb-select", null, select, execute, scalar, new Record());

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var rows = XDocument.Load(Path.Combine(folder, "orders.xml")).Root;
            Assert.Equal("Rows", rows.Name.LocalName);
            Assert.Equal(new[] { "1:Ann", "2:Bob" }, rows.Elements("Row").Select(r => r.Attribute("id").Value + ":" + r.Attribute("customer").Value));
            Assert.Equal("1,2", File.ReadAllText(Path.Combine(folder, "ids.txt")));
            Assert.Equal("Ann,Bob", Record.Inputs.Single());
            Assert.Equal("held", Sql("SELECT status FROM orders WHERE id = 3"));
        }

        [Fact]
        public void RepeaterRunsItsTasksOncePerRowWithTheColumnsAsContextVariables()
        {
            Record.Rows.Clear();
            var repeater = new OleDbRepeater { ConnectionPointer = HeldOpen(), Query = "SELECT id, customer FROM orders ORDER BY id" };
            repeater.Tasks.Add(new Record());

            var run = WorkflowHost.SaveAndRun("oledb-repeater", null, repeater);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "id=1;customer=Ann", "id=2;customer=Bob", "id=3;customer=Cy" }, Record.Rows);
            Assert.Equal(3, run.Workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void EveryTaskFailsOnABadQueryOnAProviderMonoLacksAndOnAnEmptyConnection()
        {
            var held = HeldOpen();
            var provider = Save(new OleDbConnectionString { Provider = "Microsoft.ACE.OLEDB.12.0", Source = _file });
            var repeater = new OleDbRepeater { ConnectionPointer = held, Query = "SELEC id FROM orders" };
            repeater.Tasks.Add(new Record());
            var tasks = new Task[]
            {
                new OleDbExecute { ConnectionPointer = held, Query = "UPDATE orderz SET status = 'x'" },
                new OleDbSelect { ConnectionPointer = held, Query = "SELECT total FROM orders", OutputFile = Path.Combine(WorkflowHost.NewFolder("oledb-bad"), "out.xml") },
                repeater,
                new OleDbExecuteScalar { ConnectionPointer = provider, Query = "SELECT 1" },
                new OleDbExecuteScalar { ConnectionPointer = Save(new OleDbConnectionString()), Query = "SELECT 1" },
            };

            var run = WorkflowHost.SaveAndRun("oledb-bad", null, tasks);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains(run.Log.Errors, e => e.Contains("no such table: orderz"));
            Assert.Contains(run.Log.Errors, e => e.Contains("no such column: total"));
            Assert.Contains(run.Log.Errors, e => e.Contains("near \"SELEC\""));
            Assert.Contains("Failed to connect to OLEDB Database: OleDb is not implemented.", run.Log.Errors);
            Assert.Contains("Failed to connect to OLEDB Database: No connection details have been provided.", run.Log.Errors);
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM orders WHERE status = 'x'"));
        }
    }
}
