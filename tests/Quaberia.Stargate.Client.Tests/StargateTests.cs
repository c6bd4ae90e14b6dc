using System.Net;
using System.Text.Json;
using StargateRelay;
using Xunit;
using static Quaberia.Stargate.Client.Tests.WorkingDirectory;

namespace Quaberia.Stargate.Client.Tests;

public class StargateTests
{
    private static string[] Names(JsonElement list, string property) => list.EnumerateArray().Select(e => e.GetProperty(property).GetString()!).ToArray();

    [Fact]
    public void LocalApiAnswersFromTheWorkingDirectory()
    {
        var data = WorkingDirectory.Create();
        using var service = new StargateService(data, "--ServiceConfig:RelayUrl=ws://127.0.0.1:9/tunnel/connect");

        // Without the key, or with another, every group is refused.
        using (var anonymous = new HttpClient { BaseAddress = service.Client.BaseAddress })
        {
            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.GetAsync("/api/workflows").Result.StatusCode);
            anonymous.DefaultRequestHeaders.Add("X-Api-Key", "wrong");
            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.GetAsync("/api/system").Result.StatusCode);
        }

        // Workflows from My Workflows, with the task tree: connection title, masked secret.
        var workflows = service.Get("/api/workflows");
        Assert.Equal(new[] { "Invoices", "Orders" }, Names(workflows, "name").Order());
        var orders = service.Get($"/api/workflows/{OrdersId}");
        Assert.Equal(2, orders.GetProperty("taskCount").GetInt32());
        var export = orders.GetProperty("tasks")[0];
        Assert.Equal(("Export orders", "ExportObjects", true), (export.GetProperty("name").GetString(), export.GetProperty("taskType").GetString(), export.GetProperty("breakOnFailure").GetBoolean()));
        var properties = export.GetProperty("properties").EnumerateArray().ToDictionary(p => p.GetProperty("name").GetString()!, p => p.GetProperty("value").GetString());
        Assert.Equal(("HubSpot live", "deals", "********"), (properties["ConnectionPointer"], properties["ObjectType"], properties["ApiKey"]));
        Assert.False(orders.GetProperty("tasks")[1].GetProperty("enabled").GetBoolean());
        Assert.Equal(HttpStatusCode.NotFound, service.Client.GetAsync("/api/workflows/no-such-id").Result.StatusCode);

        // Workflow data: the workflow's folder under Data, its files, preview and download; no way out of it.
        Assert.Equal(new[] { "out", "orders.csv" }, Names(service.Get($"/api/workflows/{OrdersId}/data"), "name"));
        Assert.Equal(new[] { "deal-1001.json" }, Names(service.Get($"/api/workflows/{OrdersId}/data?path=out"), "name"));
        Assert.Equal("Id,Total\n1001,25.50\n1002,7.25\n", service.Get($"/api/workflows/{OrdersId}/data/preview?path=orders.csv").GetProperty("content").GetString());
        Assert.Equal("{\"id\":1001}", service.Client.GetStringAsync($"/api/workflows/{OrdersId}/data/download?path=out/deal-1001.json").Result);
        Assert.Equal(HttpStatusCode.BadRequest, service.Client.GetAsync($"/api/workflows/{OrdersId}/data?path=../Logs").Result.StatusCode);
        Assert.Empty(service.Get($"/api/workflows/{InvoicesId}/data").EnumerateArray());

        // Runs, newest first, with workflow names; their task results and each task's own log lines.
        var runs = service.Get("/api/runs");
        Assert.Equal(new[] { "3", "2", "1" }, Names(runs, "runId"));
        Assert.Equal(new[] { "Orders", "Invoices", "Orders" }, Names(runs, "workflowName"));
        Assert.Equal(new[] { "1", "3" }, Names(service.Get($"/api/runs?workflowId={OrdersId}&toDate=2026-01-12"), "runId").Order());
        Assert.Equal(new[] { "2" }, Names(service.Get("/api/runs?status=Failure"), "runId"));
        Assert.Equal("Failure", service.Get("/api/runs/2").GetProperty("status").GetString());
        var jobs = service.Get("/api/runs/1/jobs");
        Assert.Equal(new[] { "Export orders", "Note" }, Names(jobs, "taskName"));
        Assert.Equal(2, jobs[0].GetProperty("outCount").GetInt32());
        Assert.Equal(new[] { "Exported deal 1001", "Deal 1002 refused" }, Names(service.Get("/api/runs/1/jobs/10/logs"), "message"));
        Assert.Equal(new[] { "Deal 1002 refused" }, Names(service.Get("/api/runs/1/jobs/10/logs?level=ERROR"), "message"));
        Assert.Empty(service.Get("/api/runs/2/jobs/10/logs").EnumerateArray());

        // The service's own logs, and the program's error logs (newest first) in Data/Logs.
        Directory.CreateDirectory(service.ClientLogPath);
        File.WriteAllText(Path.Combine(service.ClientLogPath, "stargate-20260110.log"), "tunnel connected");
        File.WriteAllText(Path.Combine(service.ClientLogPath, "stargate-20260111.log"), "tunnel lost");
        Assert.Equal(new[] { "stargate-20260110.log", "stargate-20260111.log" }, Names(service.Get("/api/client-logs"), "name").Order());
        Assert.Equal("tunnel lost", service.Client.GetStringAsync("/api/client-logs/stargate-20260111.log").Result);
        var errorLogs = service.Get("/api/error-logs");
        Assert.Equal(new[] { "bob", "ann" }, Names(errorLogs, "user"));
        Assert.Equal("PC1", errorLogs[0].GetProperty("machine").GetString());
        Assert.Equal("System.IO.IOException: disk full", service.Client.GetStringAsync("/api/error-logs/Quaberia.PC1.ann.20260110093000.txt").Result);
        Assert.Equal(HttpStatusCode.NotFound, service.Client.GetAsync("/api/error-logs/Quaberia.PC1.eve.20260110093000.txt").Result.StatusCode);

        // Connections (local ones only), with their stored properties, secrets masked; a container's nested values are not shown.
        var connections = service.Get("/api/connections");
        Assert.Equal(new[] { "HubSpot live", "Inbox folder" }, Names(connections, "title"));
        Assert.Equal(new[] { "Hub Spot", "File System" }, Names(connections, "typeName"));
        var hubSpot = service.Get($"/api/connections/{HubSpotId}");
        var hubSpotProperties = hubSpot.GetProperty("properties").EnumerateArray().ToDictionary(p => p.GetProperty("name").GetString()!, p => p.GetProperty("value").GetString());
        Assert.Equal(new Dictionary<string, string?> { ["AccessToken"] = "********", ["HubDomain"] = "shop.example", ["Proxy"] = null }, hubSpotProperties);
        Assert.Equal(HttpStatusCode.NotFound, service.Client.GetAsync("/api/connections/3d4e5f60-0000-4000-8000-00000000000c").Result.StatusCode);

        // Settings, and truth records with their workflow's name.
        Assert.Equal(new[] { "DataPath", "QuaberiaVersion", "DefaultEncoding" }, Names(service.Get("/api/settings"), "name"));
        var truth = service.Get("/api/truth");
        Assert.Equal(new[] { "HS-78", "HS-77", "X-1" }, Names(truth, "externalId"));
        Assert.Equal(new[] { "Orders", "Orders", "deleted-workflow" }, Names(truth, "workflowName"));
        Assert.Equal(new[] { "HS-77" }, Names(service.Get("/api/truth?search=hs-77"), "externalId"));

        // System: the program's version from bin/Quaberia.exe; no relay answers.
        var system = service.Get("/api/system");
        Assert.Equal("2024.4.1.0", system.GetProperty("quaberiaVersion").GetString());
        Assert.False(system.GetProperty("tunnelConnected").GetBoolean());
    }

    [Fact]
    public async Task RelayRequestsAreAnsweredThroughTheTunnel()
    {
        var data = WorkingDirectory.Create();
        await using var relay = new RelayStandIn("install-token-1");
        await relay.StartAsync();
        using var service = new StargateService(data, $"--ServiceConfig:RelayUrl={relay.Url}", "--ServiceConfig:InstallToken=install-token-1",
            "--ServiceConfig:LicenseId=LIC-42", "--ServiceConfig:HeartbeatIntervalSeconds=1", "--ServiceConfig:ReconnectBaseDelaySeconds=1");
        await relay.WaitForTunnelAsync(TimeSpan.FromSeconds(15));

        var workflows = await relay.SendAsync("GET", "/api/workflows", TimeSpan.FromSeconds(10));
        Assert.Equal(200, workflows.StatusCode);
        Assert.Equal(await service.Client.GetStringAsync("/api/workflows"), workflows.Body);
        // The heartbeat, sent first on connecting, carries the install's details.
        var heartbeat = relay.Heartbeats.First();
        Assert.Equal(("LIC-42", "2024.4.1.0"), (heartbeat.GetProperty("LicenseId").GetString(), heartbeat.GetProperty("QuaberiaVersion").GetString()));
        var truth = await relay.SendAsync("GET", "/api/truth?search=hs-78", TimeSpan.FromSeconds(10));
        Assert.Equal(new[] { "HS-78" }, Names(JsonDocument.Parse(truth.Body).RootElement, "externalId"));
        Assert.Equal(404, (await relay.SendAsync("GET", "/api/runs/999", TimeSpan.FromSeconds(10))).StatusCode);
        Assert.True(service.Get("/api/system").GetProperty("tunnelConnected").GetBoolean());

        await relay.DisposeAsync();
        var deadline = DateTime.UtcNow.AddSeconds(10);
        while (service.Get("/api/system").GetProperty("tunnelConnected").GetBoolean() && DateTime.UtcNow < deadline)
            await Task.Delay(100);
        Assert.False(service.Get("/api/system").GetProperty("tunnelConnected").GetBoolean());
    }
}
