// Stand-in for the Stargate relay server (an outside service): accepts the service's tunnel WebSocket at
// /tunnel/connect on 127.0.0.1, checks its install token, keeps the heartbeats it is sent, sends Request frames
// and hands back the Response frames that answer them. Frames are one binary message each: a type byte
// (1 Request, 2 Response, 3 Heartbeat), then a JSON body.
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace StargateRelay;

public record RelayResponse(int StatusCode, string? ContentType, string Body);

public sealed class RelayStandIn : IAsyncDisposable
{
    private const byte Request = 1, Response = 2, Heartbeat = 3;

    private readonly string _installToken;
    private readonly ConcurrentDictionary<string, TaskCompletionSource<RelayResponse>> _pending = new();
    private readonly TaskCompletionSource _connected = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private WebApplication? _app;
    private WebSocket? _tunnel;

    public RelayStandIn(string installToken) => _installToken = installToken;

    /// <summary>The URL the service's RelayUrl setting names.</summary>
    public string Url { get; private set; } = "";

    /// <summary>The body of every heartbeat received, in order.</summary>
    public ConcurrentQueue<JsonElement> Heartbeats { get; } = new();

    public async Task StartAsync()
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Logging.ClearProviders();
        _app = builder.Build();
        _app.UseWebSockets();
        _app.Map("/tunnel/connect", async context =>
        {
            if (!context.WebSockets.IsWebSocketRequest || context.Request.Headers.Authorization != "Bearer " + _installToken)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            using var socket = await context.WebSockets.AcceptWebSocketAsync();
            _tunnel = socket;
            _connected.TrySetResult();
            await ReceiveAsync(socket);
        });
        await _app.StartAsync();
        Url = _app.Urls.First().Replace("http://", "ws://") + "/tunnel/connect";
    }

    /// <summary>Waits until the service's tunnel is connected.</summary>
    public Task WaitForTunnelAsync(TimeSpan timeout) => _connected.Task.WaitAsync(timeout);

    /// <summary>Sends a Request frame through the tunnel and returns the Response frame that answers it.</summary>
    public async Task<RelayResponse> SendAsync(string method, string path, TimeSpan timeout)
    {
        var id = Guid.NewGuid().ToString("N");
        var answer = new TaskCompletionSource<RelayResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
        _pending[id] = answer;
        var json = JsonSerializer.SerializeToUtf8Bytes(new { Id = id, Method = method, Path = path, Body = (string?)null });
        await _tunnel!.SendAsync(new[] { Request }.Concat(json).ToArray(), WebSocketMessageType.Binary, true, CancellationToken.None);
        return await answer.Task.WaitAsync(timeout);
    }

    private async Task ReceiveAsync(WebSocket socket)
    {
        var buffer = new byte[64 * 1024];
        try
        {
            while (true)
            {
                using var message = new MemoryStream();
                WebSocketReceiveResult result;
                do
                {
                    result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close) return;
                    message.Write(buffer, 0, result.Count);
                }
                while (!result.EndOfMessage);

                var frame = message.ToArray();
                var body = JsonDocument.Parse(frame.AsMemory(1)).RootElement.Clone();
                if (frame[0] == Heartbeat)
                {
                    Heartbeats.Enqueue(body);
                }
                else if (frame[0] == Response && _pending.TryRemove(body.GetProperty("Id").GetString()!, out var answer))
                {
                    var content = body.GetProperty("Body").GetBytesFromBase64();
                    answer.TrySetResult(new RelayResponse(body.GetProperty("StatusCode").GetInt32(),
                        body.GetProperty("ContentType").GetString(), Encoding.UTF8.GetString(content)));
                }
            }
        }
        catch (Exception)
        {
            // The service went away, or the relay stopped and cut the tunnel.
        }
    }

    /// <summary>Stops the relay: the tunnel is cut and no new one is accepted.</summary>
    public async ValueTask DisposeAsync()
    {
        _tunnel?.Abort();
        if (_app != null)
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
            _app = null;
        }
    }
}
