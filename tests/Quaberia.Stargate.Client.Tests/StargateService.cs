// Lays out a working directory as Quaberia.Core makes it (My Workflows; Data with Quaberia.db, Log.db and Settings.db
// in the schema Core's upgrade steps create, the workflows' data folders and Logs) and starts the Stargate service
// over it as the README does: `dotnet Quaberia.Stargate.Client.dll --ServiceConfig:...` in bin/stargate.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Quaberia.Stargate.Client.Tests;

public static class WorkingDirectory
{
    public const string OrdersId = "6f1c2a54-0c1e-4a43-9d7e-0b5a4c1d2e01";
    public const string InvoicesId = "9a0e7b31-5d2f-4c6b-8e1a-3f4b5c6d7e02";
    public const string HubSpotId = "1b2c3d4e-0000-4000-8000-00000000000a";
    public const string OrdersExportTaskId = "0c9a4e1d-1111-4111-8111-000000000001";

    /// <summary>Creates the working directory and returns its Data folder (the service's QuaberiaDataPath).</summary>
    public static string Create()
    {
        var root = Path.Combine(Path.GetTempPath(), "quaberia-stargate-tests", Guid.NewGuid().ToString("N"));
        var data = Path.Combine(root, "Data");
        Directory.CreateDirectory(Path.Combine(root, "My Workflows", "Sales"));
        Directory.CreateDirectory(Path.Combine(data, "Logs"));
        Directory.CreateDirectory(Path.Combine(data, "Orders", "out"));
        Directory.CreateDirectory(Path.Combine(data, "Sales", "Invoices"));

        var hubSpotTask = $@"<Task type=""Quaberia.CRM.HubSpot.Tasks.ExportObjects, Quaberia.CRM.HubSpot, Version=2024.4.1.0, Culture=neutral, PublicKeyToken=null"">
      <ExportObjects><Name>Export orders</Name><Enabled>true</Enabled><BreakOnFailure>true</BreakOnFailure><Id>{OrdersExportTaskId}</Id>
        <ConnectionPointer><Id>{HubSpotId}</Id></ConnectionPointer><ObjectType>deals</ObjectType><ApiKey>k-123</ApiKey></ExportObjects>
    </Task>";
        var logTask = @"<Task type=""Quaberia.Tasks.Log, Quaberia.Tasks, Version=2024.4.1.0, Culture=neutral, PublicKeyToken=null"">
      <Log><Name>Note</Name><Enabled>false</Enabled><Message>done</Message></Log>
    </Task>";
        File.WriteAllText(Path.Combine(root, "My Workflows", "Orders.wkf"), Workflow(OrdersId, "Orders", hubSpotTask + logTask));
        File.WriteAllText(Path.Combine(root, "My Workflows", "Sales", "Invoices.wkf"), Workflow(InvoicesId, "Invoices", logTask));
        File.WriteAllText(Path.Combine(data, "Orders", "orders.csv"), "Id,Total\n1001,25.50\n1002,7.25\n");
        File.WriteAllText(Path.Combine(data, "Orders", "out", "deal-1001.json"), "{\"id\":1001}");
        File.WriteAllText(Path.Combine(data, "Logs", "Quaberia.PC1.ann.20260110093000.txt"), "System.IO.IOException: disk full");
        File.WriteAllText(Path.Combine(data, "Logs", "Quaberia.PC1.bob.20260112180512.txt"), "System.Net.WebException: timed out");
        File.WriteAllText(Path.Combine(data, "Logs", "notes.txt"), "not an error log");

        var hubSpotData = $@"<GenericSerializerOfConnection type=""Quaberia.CRM.HubSpot.Objects.HubSpotConnection, Quaberia.CRM.HubSpot""><HubSpotConnection><Id>{HubSpotId}</Id><Title>HubSpot live</Title><AccessToken>at-secret</AccessToken><HubDomain>shop.example</HubDomain><Proxy><Host>proxy.example</Host><Password>px-secret</Password></Proxy></HubSpotConnection></GenericSerializerOfConnection>";
        Execute(Path.Combine(data, "Quaberia.db"),
            ("CREATE TABLE Setting ([Key] NVARCHAR (255) PRIMARY KEY, [Value] NVARCHAR (255))", null),
            ("CREATE TABLE Truth (Id INTEGER IDENTITY PRIMARY KEY, Profile NVARCHAR(255), Type NVARCHAR(255), InternalId NVARCHAR(255), ExternalId NVARCHAR(4000), Hash DECIMAL, Collection NVARCHAR(255), Purge SMALLINT, Created DATETIME, Modified DATETIME)", null),
            ("CREATE TABLE Connection (Id NVARCHAR(50) PRIMARY KEY, Data NVARCHAR (4000), Title NVARCHAR(255), Type NVARCHAR(255), IsDefault BIT NOT NULL DEFAULT 0, ExpiryNotificationDate DATETIME, ExpiryNotificationSent BIT NOT NULL DEFAULT 0, IsRemote BIT NOT NULL DEFAULT 0)", null),
            ("INSERT INTO Truth (Id, Profile, Type, InternalId, ExternalId, Hash, Collection, Purge, Created, Modified) VALUES ($id, $p, 'Deal', $i, $e, 12345, 'deals', 0, $c, $m)",
                [[1, OrdersId, "1001", "HS-77", "2026-01-10 09:30:00", "2026-01-11 10:00:00"], [2, OrdersId, "1002", "HS-78", "2026-01-12 18:05:00", null], [3, "deleted-workflow", "9", "X-1", "2025-12-01 08:00:00", null]]),
            ("INSERT INTO Connection (Id, Data, Title, Type, IsDefault, IsRemote) VALUES ($id, $d, $t, $ty, $def, $r)",
                [[HubSpotId, hubSpotData, "HubSpot live", "Quaberia.CRM.HubSpot.Objects.HubSpotConnection", 1, 0],
                 ["2c3d4e5f-0000-4000-8000-00000000000b", "<GenericSerializerOfConnection><FileSystemConnection><Id>b</Id><Path>/srv/in</Path></FileSystemConnection></GenericSerializerOfConnection>", "Inbox folder", "Quaberia.Filesystem.FileSystemConnection", 0, 0],
                 ["3d4e5f60-0000-4000-8000-00000000000c", "<GenericSerializerOfConnection/>", "Cloud", "Quaberia.CRM.HubSpot.Objects.HubSpotConnection", 0, 1]]));
        Execute(Path.Combine(data, "Log.db"),
            ("CREATE TABLE Setting ([Key] NVARCHAR (255) PRIMARY KEY, [Value] NVARCHAR (255))", null),
            ("CREATE TABLE Job (Id INTEGER IDENTITY PRIMARY KEY, WorkflowId NVARCHAR(50) NOT NULL, StartDate DATETIME, EndDate DATETIME, Result NVARCHAR(50), RunType TINYINT NOT NULL DEFAULT 0, ArchivePath NVARCHAR (4000))", null),
            ("CREATE TABLE JobItem (Id INTEGER IDENTITY PRIMARY KEY, JobNumber INT NOT NULL, TaskName NVARCHAR (100), StartDate DATETIME, EndDate DATETIME, Result NVARCHAR (100), InCount INT, OutCount INT, ErrorCount INT, TaskId NVARCHAR (36), TaskType NVARCHAR(4000))", null),
            ("CREATE TABLE Log (Id INTEGER IDENTITY PRIMARY KEY, WorkflowId NVARCHAR (50), TaskId NVARCHAR (50), LogType NVARCHAR (100) NOT NULL, Date DATETIME, JobNumber INT, Message NVARCHAR (4000))", null),
            ("INSERT INTO Job (Id, WorkflowId, StartDate, EndDate, Result) VALUES ($id, $w, $s, $e, $r)",
                [[1, OrdersId, "2026-01-10 09:00:00", "2026-01-10 09:01:00", "Success"], [2, InvoicesId, "2026-01-11 09:00:00", "2026-01-11 09:02:00", "Failure"], [3, OrdersId, "2026-01-12 09:00:00", null, "Success"]]),
            ("INSERT INTO JobItem (Id, JobNumber, TaskName, StartDate, EndDate, Result, InCount, OutCount, ErrorCount, TaskId, TaskType) VALUES ($id, $j, $n, $s, $e, $r, $in, $out, $err, $t, $ty)",
                [[10, 1, "Export orders", "2026-01-10 09:00:01", "2026-01-10 09:00:40", "Success", 2, 2, 0, OrdersExportTaskId, "Quaberia.CRM.HubSpot.Tasks.ExportObjects"],
                 [11, 1, "Note", "2026-01-10 09:00:41", "2026-01-10 09:00:42", "Success", 1, 1, 0, "note-task", "Quaberia.Tasks.Log"],
                 [12, 2, "Note", "2026-01-11 09:00:01", "2026-01-11 09:00:02", "Failure", 1, 0, 1, "note-task", "Quaberia.Tasks.Log"]]),
            ("INSERT INTO Log (Id, WorkflowId, TaskId, LogType, Date, JobNumber, Message) VALUES ($id, $w, $t, $l, $d, $j, $m)",
                [[100, OrdersId, OrdersExportTaskId, "INFO", "2026-01-10 09:00:02", 1, "Exported deal 1001"],
                 [101, OrdersId, OrdersExportTaskId, "ERROR", "2026-01-10 09:00:03", 1, "Deal 1002 refused"],
                 [102, OrdersId, "note-task", "INFO", "2026-01-10 09:00:41", 1, "done"]]));
        Execute(Path.Combine(data, "Settings.db"),
            ("CREATE TABLE Version (VersionNumber INT, LastUpdatedAt TEXT)", null),
            ("CREATE TABLE Setting (Name TEXT NOT NULL, ScopeName TEXT NOT NULL, ScopeValue TEXT, Value TEXT, LastUpdatedAt TEXT, PRIMARY KEY (Name, ScopeName, ScopeValue))", null),
            ("INSERT INTO Setting (Name, ScopeName, ScopeValue, Value, LastUpdatedAt) VALUES ($n, $s, $v, $val, datetime('now'))",
                [["DataPath", "Application", "Quaberia", root], ["QuaberiaVersion", "Application", "Quaberia", "2024.4.1.0"], ["DefaultEncoding", "User", "admin", "Unicode (UTF-8)"]]));
        return data;
    }

    private static string Workflow(string id, string name, string tasks) => $@"<?xml version=""1.0"" encoding=""utf-8""?>
<Workflow xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <Tasks>
    {tasks}
  </Tasks>
  <LastResult>Success</LastResult>
  <Id>{id}</Id>
  <Name>{name}</Name>
</Workflow>";

    /// <summary>Runs each statement, once per row of values (bound in order to its $parameters) or once without.</summary>
    private static void Execute(string file, params (string Sql, object?[][]? Rows)[] statements)
    {
        using var connection = new SqliteConnection($"Data Source={file};Pooling=False");
        connection.Open();
        foreach (var (sql, rows) in statements)
        {
            foreach (var row in rows ?? [[]])
            {
                using var command = connection.CreateCommand();
                command.CommandText = sql;
                var names = System.Text.RegularExpressions.Regex.Matches(sql, @"\$\w+").Select(m => m.Value).Distinct().ToList();
                for (var i = 0; i < row.Length; i++)
                    command.Parameters.AddWithValue(names[i], row[i] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
    }
}

/// <summary>The Stargate service started as the README starts it, with settings given on the command line.</summary>
public sealed class StargateService : IDisposable
{
    public const string ApiKey = "local-key-1";
    private readonly Process _process;

    public StargateService(string dataPath, params string[] settings)
    {
        var folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "bin", "stargate", "Quaberia.Stargate.Client.dll")))
            folder = folder.Parent ?? throw new FileNotFoundException("bin/stargate/Quaberia.Stargate.Client.dll: build the solution first");
        var programFolder = Path.Combine(folder.FullName, "bin", "stargate");

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        ClientLogPath = Path.Combine(dataPath, "..", "stargate-logs");

        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { WorkingDirectory = programFolder, UseShellExecute = false };
        foreach (var argument in new[] { "Quaberia.Stargate.Client.dll", $"--ServiceConfig:QuaberiaDataPath={dataPath}", $"--ServiceConfig:LocalApiKey={ApiKey}",
                     $"--ServiceConfig:LocalPort={Port}", $"--ClientLogging:Path={ClientLogPath}", "--Logging:LogLevel:Default=Warning" }.Concat(settings))
            start.ArgumentList.Add(argument);
        _process = Process.Start(start)!;

        Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{Port}"), Timeout = TimeSpan.FromSeconds(10) };
        Client.DefaultRequestHeaders.Add("X-Api-Key", ApiKey);
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (true)
        {
            try
            {
                if (Client.GetAsync("/api/system").Result.IsSuccessStatusCode) break;
            }
            catch (AggregateException)
            {
            }
            if (DateTime.UtcNow > deadline || _process.HasExited) throw new InvalidOperationException("The Stargate service did not start.");
            Thread.Sleep(200);
        }
    }

    public int Port { get; }
    public string ClientLogPath { get; }
    public HttpClient Client { get; }

    public JsonElement Get(string path)
    {
        var response = Client.GetAsync(path).Result;
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
    }

    public void Dispose()
    {
        Client.Dispose();
        if (!_process.HasExited) _process.Kill(true);
        _process.WaitForExit();
        _process.Dispose();
    }
}
