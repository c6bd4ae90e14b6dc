using System;
using System.Data.SQLite;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    /// <summary>A connection kept open across tasks; it opens only to the host named "good".</summary>
    [ConnectionTypeName("Test Server")]
    public class TestServerConnection : PersistentConnection
    {
        private bool _open;

        public string Host { get; set; }

        public string Password { get; set; }

        public override bool IsOpen => _open;

        protected override bool Open(out string message)
        {
            _open = Host == "good";
            message = _open ? string.Empty : "host '" + Host + "' refused the login";
            return _open;
        }

        public override void Close() => _open = false;
    }

    /// <summary>Only one of these is kept open at a time.</summary>
    [ConnectionTypeName("Single")]
    public class TestSingleConnection : SinglePersistentConnection
    {
        private bool _open;
        public override bool IsOpen => _open;
        protected override bool Open(out string message) { message = null; return _open = true; }
        public override void Close() => _open = false;
    }

    /// <summary>A task that opens its connection, as the connectors' base tasks do, and outputs the host.</summary>
    public class TestServerTask : Task
    {
        public ConnectionPointer<TestServerConnection> ConnectionPointer { get; set; } = new ConnectionPointer<TestServerConnection>();

        [System.Xml.Serialization.XmlIgnore]
        public string Output { get; private set; }

        [System.Xml.Serialization.XmlIgnore]
        public TestServerConnection Connection { get; private set; }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var connection = Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
            LastResult = connection != null && connection.Connect(PersistentConnectionService.Instance, Parent.Log) ? ResultCode.Success : ResultCode.Fail;
            Output = input + "@" + connection.Host + (PersistentConnectionService.Instance.GetOpenConnection(connection.Id) == connection ? " (open)" : "");
            return new QuaberiaObject(Output);
        }
    }

    public class ConnectionTests
    {
        /// <summary>Saves a connection as the connection manager does.</summary>
        public static T SaveConnection<T>(T connection, bool isDefault = false) where T : Connection
        {
            WorkflowHost.InitDatabases();
            using (var service = new ConnectionService())
            {
                connection.Title = service.GetDefaultName(connection.GetType());
                connection.IsDefault = isDefault;
                service.SaveConnection(connection);
            }
            return connection;
        }

        [Fact]
        public void ASavedDefaultConnectionIsPickedByANewTaskLoadedAndOpenedInTheRun()
        {
            var saved = SaveConnection(new TestServerConnection { Host = "good", Password = "p4ss" }, isDefault: true);

            var run = WorkflowHost.SaveAndRun("connection", "orders", new TestServerTask());

            var task = (TestServerTask)run.Workflow.Tasks[0];
            Assert.Empty(run.Log.Errors);
            Assert.Equal("orders@good (open)", task.Output);
            Assert.Equal("p4ss", task.Connection.Password);
            Assert.False(task.Connection.IsOpen);
            Assert.Contains("Closing the '" + saved.Title + "' connection", run.Log.Infos);

            using (var db = DatabaseConnectionHelper.GetQuaberiaDatabaseSQLiteConnection())
            using (var command = new SQLiteCommand("SELECT Title, Type, IsDefault, Data FROM Connection WHERE Id = @id", db))
            {
                db.Open();
                command.Parameters.AddWithValue("@id", saved.Id.ToString());
                using (var row = command.ExecuteReader())
                {
                    Assert.True(row.Read());
                    Assert.StartsWith("Test Server connection", row.GetString(0));
                    Assert.Equal(typeof(TestServerConnection).FullName, row.GetString(1));
                    Assert.True(row.GetBoolean(2));
                    Assert.Contains("<Host>good</Host>", row.GetString(3));
                }
            }
        }

        [Fact]
        public void ANewDefaultReplacesTheOldOneAndNamesAreNumbered()
        {
            var first = SaveConnection(new TestSingleConnection(), isDefault: true);
            var second = SaveConnection(new TestSingleConnection(), isDefault: true);

            Assert.Equal("Single connection", first.Title);
            Assert.Equal("Single connection (2)", second.Title);
            using (var service = new ConnectionService())
            {
                Assert.Equal(second.Id, service.GetDefaultConnectionId<TestSingleConnection>());
                Assert.False(service.GetConnection(first.Id).IsDefault);
                Assert.Equal(second.Id, new ConnectionPointer<TestSingleConnection>(service).Id);
                Assert.True(service.RenameConnection(first.Id, "Renamed"));
                Assert.False(service.RenameConnection(second.Id, "Renamed"));
            }

            var log = new MemoryLog();
            Assert.True(first.Connect(PersistentConnectionService.Instance, log));
            Assert.True(second.Connect(PersistentConnectionService.Instance, log));
            Assert.False(first.IsOpen);
            PersistentConnectionService.Instance.CloseOpenConnections(log, typeof(TestSingleConnection));
            Assert.False(second.IsOpen);
        }

        [Fact]
        public void ARefusedConnectionFailsTheTaskWithTheReason()
        {
            SaveConnection(new TestServerConnection { Host = "bad" }, isDefault: true);

            var run = WorkflowHost.SaveAndRun("refused", "orders", new TestServerTask());

            Assert.Equal(ResultCode.Fail, run.Workflow.Tasks[0].LastResult);
            Assert.Contains("Failed to connect to Test Server: host 'bad' refused the login", run.Log.Errors);
        }
    }
}
