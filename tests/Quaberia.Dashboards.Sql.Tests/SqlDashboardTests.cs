using System;
using System.Data.Odbc;
using System.Data.SQLite;
using System.IO;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core;
using Quaberia.Dashboards.Sql.DashboardElements;
using Quaberia.Database.MsSql;
using Quaberia.Database.Odbc;
using Quaberia.Database.OleDb;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Dashboards.Sql.Tests
{
    /// <summary>
    /// The ODBC dashboard runs on PostgreSQL through the DSN QuaberiaOdbc that
    /// tests/Quaberia.Database.Odbc.Tests/start-odbc-server.sh sets up. No SQL Server or OLE DB
    /// runs here: those dashboards run their element queries on an SQLite database that their
    /// saved connection holds open, as the workflow keeps a connection open between tasks.
    /// </summary>
    public class SqlDashboardTests
    {
        const string Odbc = "Dsn=QuaberiaOdbc;uid=quaberia_odbc;pwd=odbc-pass;";

        public SqlDashboardTests()
        {
            WorkflowHost.InitDatabases();
            using (var db = new OdbcConnection(Odbc))
            using (var command = new OdbcCommand("DROP TABLE IF EXISTS dash_orders; CREATE TABLE dash_orders (id INTEGER, total NUMERIC, status TEXT);" +
                "INSERT INTO dash_orders VALUES (1, 1500, 'new'), (2, 10250.5, 'new'), (3, 20, 'held');", db))
            {
                db.Open();
                command.ExecuteNonQuery();
            }
        }

        static T Save<T>(T connection) where T : Connection
        {
            using (var service = new ConnectionService())
            {
                connection.Title = typeof(T).Name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        /// <summary>A saved connection whose DbConnection is open on a new SQLite database of two orders, registered as open.</summary>
        static T HeldOpen<T>(T connection) where T : PersistentConnection
        {
            var db = new SQLiteConnection("Data Source=" + Path.Combine(WorkflowHost.NewFolder("dash"), "shop.db"));
            db.Open();
            new SQLiteCommand("CREATE TABLE orders (id INTEGER, total REAL); INSERT INTO orders VALUES (1, 40), (2, 2.5);", db).ExecuteNonQuery();
            typeof(T).GetProperty("DbConnection").SetValue(connection, db);
            PersistentConnectionService.Instance.RegisterOpenConnection(connection);
            return Save(connection);
        }

        static CustomQueryDashboardElement Element(string title, string query, double? target = null)
        {
            var element = new CustomQueryDashboardElement { Title = title, Target = target };
            element.Query.Value = query;
            return element;
        }

        static string Html(BaseDashboardTask task) => File.ReadAllText(task.OutputFile);

        [Fact]
        public void EachDashboardWritesThePageWithTheValueOfEveryQuery()
        {
            var folder = WorkflowHost.NewFolder("dashboards");
            var odbc = new OdbcDashboard { ConnectionPointer = new ConnectionPointer<OdbcConnectionString>(Save(new OdbcConnectionString { Dsn = "QuaberiaOdbc", Username = "quaberia_odbc", AdditionalParams = "pwd=odbc-pass;" })) };
            odbc.DashboardSettings.Elements.Add(Element("Orders", "SELECT COUNT(*) FROM dash_orders", 4));
            odbc.DashboardSettings.Elements.Add(Element("New sales", "SELECT SUM(total) FROM dash_orders WHERE status = 'new'"));
            var msSql = new MsSqlDashboard { ConnectionPointer = new ConnectionPointer<MsSqlConnectionString>(HeldOpen(new MsSqlConnectionString { Instance = "127.0.0.1" })) };
            msSql.DashboardSettings.Elements.Add(Element("Sales", "SELECT SUM(total) FROM orders"));
            msSql.DashboardSettings.Elements.Add(Element("Largest", "SELECT MAX(total) FROM orders"));
            var oleDb = new OleDbDashboard { ConnectionPointer = new ConnectionPointer<OleDbConnectionString>(HeldOpen(new OleDbConnectionString { Provider = "SQLOLEDB" })) };
            oleDb.DashboardSettings.Elements.Add(Element("Orders", "SELECT COUNT(*) FROM orders"));
            oleDb.DashboardSettings.Elements.Add(Element("Smallest", "SELECT MIN(total) FROM orders"));
            odbc.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "odbc.html"));
            msSql.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "mssql.html"));
            oleDb.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "oledb.html"));

            var run = WorkflowHost.SaveAndRun("sql-dashboards", null, odbc, msSql, oleDb);

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var page = Html((BaseDashboardTask)run.Workflow.Tasks[0]);
            Assert.Contains("<title>ODBC Dashboard</title>", page);
            Assert.Matches("Orders</div>\\s*<div class=\"value\">3</div>\\s*<div class=\"target\">Target 4 \\(75%\\)", page);
            Assert.Matches("New sales</div>\\s*<div class=\"value\">11.8k</div>", page);
            Assert.Matches("Sales</div>\\s*<div class=\"value\">42.5</div>[\\s\\S]*Largest</div>\\s*<div class=\"value\">40</div>", Html((BaseDashboardTask)run.Workflow.Tasks[1]));
            Assert.Matches("Orders</div>\\s*<div class=\"value\">2</div>[\\s\\S]*Smallest</div>\\s*<div class=\"value\">2.5</div>", Html((BaseDashboardTask)run.Workflow.Tasks[2]));
        }

        [Fact]
        public void ABadQueryOrNoConnectionFailsTheDashboardAndWritesNoPage()
        {
            var folder = WorkflowHost.NewFolder("dashboards-bad");
            var bad = new OdbcDashboard { ConnectionPointer = new ConnectionPointer<OdbcConnectionString>(Save(new OdbcConnectionString { Dsn = "QuaberiaOdbc", Username = "quaberia_odbc", AdditionalParams = "pwd=odbc-pass;" })) };
            bad.DashboardSettings.Elements.Add(Element("Orders", "SELECT COUNT(*) FROM dash_orders"));
            bad.DashboardSettings.Elements.Add(Element("Margin", "SELECT SUM(margin) FROM dash_orders"));
            bad.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "bad.html"));
            var none = new MsSqlDashboard();
            none.DashboardSettings.Elements.Add(Element("Orders", "SELECT COUNT(*) FROM orders"));
            none.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "none.html"));

            var run = WorkflowHost.SaveAndRun("sql-dashboards-bad", null, bad, none);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains(run.Log.Errors, e => e.Contains("column \"margin\" does not exist"));
            Assert.Contains("Failed to get the value of the 'Margin' element.", run.Log.Errors);
            Assert.Contains("No connection to a database has been selected in the task settings.", run.Log.Errors);
            Assert.Equal(1, run.Workflow.Tasks[0].OutCount);
            Assert.False(File.Exists(Path.Combine(folder, "bad.html")) && new FileInfo(Path.Combine(folder, "bad.html")).Length > 0);
        }
    }
}
