using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Forms;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Database.SQLite.Tests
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

    public class SQLiteTaskTests
    {
        readonly string _file;

        /// <summary>A fresh database file holding three orders, and a saved connection to it.</summary>
        public SQLiteTaskTests()
        {
            WorkflowHost.InitDatabases();
            _file = Path.Combine(WorkflowHost.NewFolder("sqlite"), "shop.db");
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

        static ConnectionPointer<SQLiteConnectionString> Save(string source)
        {
            var connection = new SQLiteConnectionString { Source = new QuaberiaObject(QuaberiaObjectType.FileValue, source), Pooling = false };
            using (var service = new ConnectionService())
            {
                connection.Title = "SQLite " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<SQLiteConnectionString>(connection);
        }

        [Fact]
        public void SelectWritesTheRowsAndTheirIdsThenExecuteUpdatesThoseIdsAndScalarCountsThem()
        {
            var folder = WorkflowHost.NewFolder("select");
            var connection = Save(_file);
            var select = new SQLiteSelect { ConnectionPointer = connection, Query = "SELECT id, customer FROM orders WHERE status = 'new' ORDER BY id" };
            select.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "orders.xml"));
            select.ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "ids.txt"));
            select.ParameterField = "id";
            var execute = new SQLiteExecute { ConnectionPointer = connection, Query = "UPDATE orders SET status = 'sent' WHERE id IN (@@params)" };
            execute.ParameterInput = select.ParameterOutputFile;
            var scalar = new SQLitelExecuteScalar { ConnectionPointer = connection, Query = "SELECT group_concat(customer) FROM orders WHERE status = 'sent'" };

            Record.Inputs.Clear();
            var run = WorkflowHost.SaveAndRun("sqlite-select", null, select, execute, scalar, new Record());

            Assert.True(run.Log.Errors.Count == 0, run.Log.All);
            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Success, t.LastResult));
            var rows = XDocument.Load(Path.Combine(folder, "orders.xml")).Root;
            Assert.Equal("Rows", rows.Name.LocalName);
            Assert.Equal(new[] { "1:Ann", "2:Bob" }, rows.Elements("Row").Select(r => r.Attribute("id").Value + ":" + r.Attribute("customer").Value));
            Assert.Equal(2, run.Workflow.Tasks[0].OutCount);
            Assert.Equal("1,2", File.ReadAllText(Path.Combine(folder, "ids.txt")));
            Assert.Equal("Ann,Bob", Record.Inputs.Single());
            Assert.Equal(2L, Sql("SELECT COUNT(*) FROM orders WHERE status = 'sent'"));
            Assert.Equal("held", Sql("SELECT status FROM orders WHERE id = 3"));
        }

        [Fact]
        public void RepeaterRunsItsTasksOncePerRowWithTheColumnsAsContextVariables()
        {
            Record.Rows.Clear();
            var repeater = new SQLiteRepeater { ConnectionPointer = Save(_file), Query = "SELECT id, customer FROM orders ORDER BY id" };
            repeater.Tasks.Add(new Record());

            var run = WorkflowHost.SaveAndRun("sqlite-repeater", null, repeater);

            Assert.Equal(ResultCode.Success, run.Workflow.Tasks[0].LastResult);
            Assert.Equal(new[] { "id=1;customer=Ann", "id=2;customer=Bob", "id=3;customer=Cy" }, Record.Rows);
            Assert.Equal(3, run.Workflow.Tasks[0].OutCount);
        }

        [Fact]
        public void ABadQueryOrAConnectionWithoutAFileFailsEachTaskAndChangesNothing()
        {
            var bad = new SQLiteExecute { ConnectionPointer = Save(_file), Query = "UPDATE orderz SET status = 'x'" };
            var noFile = new SQLitelExecuteScalar { ConnectionPointer = Save(""), Query = "SELECT 1" };
            var select = new SQLiteSelect { ConnectionPointer = Save(_file), Query = "SELECT total FROM orders" };
            select.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder("bad"), "out.xml"));
            var repeater = new SQLiteRepeater { ConnectionPointer = Save(_file), Query = "SELEC id FROM orders" };
            repeater.Tasks.Add(new Record());

            var run = WorkflowHost.SaveAndRun("sqlite-bad", null, bad, noFile, select, repeater);

            Assert.All(run.Workflow.Tasks, t => Assert.Equal(ResultCode.Fail, t.LastResult));
            Assert.Contains(run.Log.Errors, e => e.Contains("no such table: orderz"));
            Assert.Contains(run.Log.Errors, e => e.Contains("No connection details have been provided."));
            Assert.Contains(run.Log.Errors, e => e.Contains("no such column: total"));
            Assert.Contains(run.Log.Errors, e => e.Contains("near \"SELEC\""));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM orders WHERE status = 'x'"));
        }

        [Fact]
        public void RunQueryInTheQueryEditorShowsTheRowsOfTheQueryOnTheConnection()
        {
            SQLiteConnectionString connection;
            using (var service = new ConnectionService()) connection = Save(_file).GetConnection(service);
            var query = new QuaberiaObject(QuaberiaObjectType.StaticValue, "SELECT customer FROM orders WHERE status = 'new'");
            var rows = new List<string>();
            // The program loads the user manager at its start, and the form reads it; the other tests run without one.
            RunTime.LoadUserManager();
            try
            {
                // Opened as the query's editors open it: the connection as the connection store gives it.
                using (var form = new QuaberiaObjectForm<QueryEditor>(query, null, new object[] { connection }))
                {
                    GridEditor.Answer(() => form.ShowDialog(), dialog =>
                    {
                        if (dialog == form)
                        {
                            ((Button)form.Controls.Find("btnEdit", true).Single()).PerformClick();
                        }
                        else if (dialog is QueryEditor editor)
                        {
                            // A user clicks what lies at the middle of the button, on the screen.
                            var run = editor.Controls.OfType<Button>().Single(b => b.Text == "&Run Query");
                            Assert.True(Screen.PrimaryScreen.Bounds.Contains(editor.Bounds), editor.Bounds.ToString());
                            Assert.Same(run, editor.GetChildAtPoint(new Point(run.Left + run.Width / 2, run.Top + run.Height / 2)));
                            run.PerformClick();
                            editor.DialogResult = DialogResult.Cancel;
                            form.DialogResult = DialogResult.Cancel;
                        }
                        else
                        {
                            rows.AddRange(dialog.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                            dialog.Close();
                        }
                    });
                }
            }
            finally
            {
                typeof(RunTime).GetProperty("UserManager").GetSetMethod(true).Invoke(null, new object[] { null });
            }

            Assert.Equal(new[] { "Ann", "Bob" }, rows);
        }
    }
}
