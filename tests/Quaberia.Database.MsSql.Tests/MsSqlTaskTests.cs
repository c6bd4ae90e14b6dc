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

namespace Quaberia.Database.MsSql.Tests
{
    /// <summary>Keeps the input of each of its runs.</summary>
    public class Record : Task
    {
        public static readonly List<string> Inputs = new List<string>();

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            Inputs.Add(input);
            LastResult = ResultCode.Success;
            return input;
        }
    }

    /// <summary>
    /// No SQL Server runs here. The tasks that run their SQL through DatabaseHelper on the
    /// connection's DbConnection run on an SQLite database that a saved connection holds open, as
    /// the workflow keeps a connection open between tasks; every task meets the failure of a server
    /// it cannot reach and of an empty connection.
    /// </summary>
    public class MsSqlTaskTests
    {
        readonly string _file;

        public MsSqlTaskTests()
        {
            WorkflowHost.InitDatabases();
            _file = Path.Combine(WorkflowHost.NewFolder("mssql"), "shop.db");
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

        static ConnectionPointer<MsSqlConnectionString> Save(MsSqlConnectionString connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "MS SQL " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<MsSqlConnectionString>(connection);
        }

        /// <summary>A saved connection whose DbConnection is open on the SQLite file, registered as open.</summary>
        ConnectionPointer<MsSqlConnectionString> HeldOpen()
        {
            var connection = new MsSqlConnectionString { Instance = "127.0.0.1", Database = "shop" };
            var db = new SQLiteConnection("Data Source=" + _file);
            db.Open();
            typeof(MsSqlConnectionString).GetProperty("DbConnection").SetValue(connection, db);
            PersistentConnectionService.Instance.RegisterOpenConnection(connection);
            return Save(connection);
        }

        [Fact]
        public void SelectExecuteAndScalarRunTheirSqlOnTheConnectionTheWorkflowHoldsOpen()
        {
            var folder = WorkflowHost.NewFolder("mssql-select");
            var connection = HeldOpen();
            var select = new SqlSelect { ConnectionPointer = connection, Query = "SELECT id, customer FROM orders WHERE status = 'new' ORDER BY id" };
            select.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "orders.xml"));
            select.ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "ids.txt"));
            select.ParameterField = "id";
            var execute = new SqlExecute { ConnectionPointer = connection, Query = "UPDATE orders SET status = 'sent' WHERE id IN (@@params)" };
            execute.ParameterInput = select.ParameterOutputFile;
            var scalar = new SqlExecuteScalar { ConnectionPointer = connection, Query = "SELECT group_concat(customer) FROM orders WHERE status = 'sent'" };
            Record.Inputs.Clear();

            var run = WorkflowHost.SaveAndRun("mssql-select", null, select, execute, scalar, new Record());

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
        public void EveryTaskFailsOnAServerItCannotReachOnABadQueryAndOnAnEmptyConnection()
        {
            var unreachable = Save(new MsSqlConnectionString { Instance = "127.0.0.1,1", Database = "shop", Username = "sa", Password = "pw", AdditionalParams = "Connect Timeout=5;" });
            var empty = Save(new MsSqlConnectionString());
            var repeater = new SqlRepeater { ConnectionPointer = unreachable, Query = "SELECT id FROM orders" };
            repeater.Tasks.Add(new Record());
            var tasks = new Task[]
            {
                new SqlExecute { ConnectionPointer = unreachable, Query = "UPDATE orders SET status = 'x'" },
                new SqlSelect { ConnectionPointer = unreachable, Query = "SELECT id FROM orders", OutputFile = Path.Combine(WorkflowHost.NewFolder("mssql-bad"), "out.xml") },
                new SqlXmlSelect { ConnectionPointer = unreachable, Query = "SELECT id FROM orders FOR XML AUTO" },
                repeater,
                new SqlExecuteScalar { ConnectionPointer = empty, Query = "SELECT 1" },
                new SqlExecuteScalar { ConnectionPointer = HeldOpen(), Query = "SELECT total FROM orders" },
            };

            var run = WorkflowHost.SaveAndRun("mssql-bad", null, tasks);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            // Mono's SqlClient reports a refused TCP connection as an SNI error.
            Assert.Equal(4, run.Log.Errors.Count(e => e.StartsWith("Failed to connect to MS SQL Database: Snix_Connect")));
            Assert.Contains(run.Log.Errors, e => e == "Failed to connect to MS SQL Database: No connection details have been provided.");
            Assert.Contains(run.Log.Errors, e => e.Contains("no such column: total"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM orders WHERE status = 'x'"));
        }
    }
}
