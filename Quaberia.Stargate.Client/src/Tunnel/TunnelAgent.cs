using System.Net.WebSockets;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Options;
using Quaberia.Stargate.Client.Configuration;
using Quaberia.Stargate.Client.Licensing;
using Quaberia.Stargate.Common.Models;
using Quaberia.Stargate.Common.Protocol;

namespace Quaberia.Stargate.Client.Tunnel;

/// <summary>
/// A request the relay forwards through the tunnel: the method and path (with query) of a local API call.
/// </summary>
public record TunnelRequest(string Id, string Method, string Path, string? Body);

/// <summary>
/// The local API's answer to a TunnelRequest of the same Id.
/// </summary>
public record TunnelResponse(string Id, int StatusCode, string? ContentType, byte[] Body);

/// <summary>
/// Keeps a WebSocket to the relay (RelayUrl, authenticated with the InstallToken) and reconnects with the configured
/// exponential backoff. Each frame is one binary message: its FrameType byte, then a JSON body. Heartbeats carry the
/// InstallInfo; each Request frame is answered through the local API and sent back as a Response frame.
/// </summary>
public class TunnelAgent : BackgroundService
{
    /// <summary>
    /// The header that carries the local API key.
    /// </summary>
    public const string ApiKeyHeader = "X-Api-Key";

    private readonly ServiceConfig _config;
    private readonly QuaberiaVersionResolver _quaberiaVersion;
    private readonly ILogger<TunnelAgent> _logger;
    private readonly HttpClient _localApi;
    private readonly SemaphoreSlim _sendLock = new(1, 1);
    private ClientWebSocket? _socket;

    public TunnelAgent(IOptions<ServiceConfig> config, QuaberiaVersionResolver quaberiaVersion, ILogger<TunnelAgent> logger)
    {
        _config = config.Value;
        _quaberiaVersion = quaberiaVersion;
        _logger = logger;
        _localApi = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{_config.LocalPort}") };
        _localApi.DefaultRequestHeaders.Add(ApiKeyHeader, _config.LocalApiKey);
    }

    public bool IsConnected => _socket?.State == WebSocketState.Open;

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        var attempt = 0;
        while (!stoppingToken.IsCancellationRequested)
        {
            using (var socket = new ClientWebSocket())
            {
                socket.Options.SetRequestHeader("Authorization", "Bearer " + _config.InstallToken);
                try
                {
                    await socket.ConnectAsync(new Uri(_config.RelayUrl), stoppingToken);
                    _socket = socket;
                    attempt = 0;
                    _logger.LogInformation("Tunnel connected to {RelayUrl}", _config.RelayUrl);
                    using var heartbeatStop = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);
                    var heartbeats = SendHeartbeatsAsync(socket, heartbeatStop.Token);
                    try
                    {
                        await ReceiveAsync(socket, stoppingToken);
                    }
                    finally
                    {
                        heartbeatStop.Cancel();
                        await heartbeats;
                    }
                }
                catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
                {
                    break;
                }
                catch (Exception ex)
                {
                    _logger.LogWarning("Tunnel to {RelayUrl} lost or refused: {Message}", _config.RelayUrl, ex.Message);
                }
                finally
                {
                    _socket = null;
                }
            }

            // Base 5 and max 300 wait 5, 10, 20, ... seconds, capped at 300.
            var delay = Math.Min(_config.ReconnectBaseDelaySeconds * Math.Pow(2, attempt++), _config.ReconnectMaxDelaySeconds);
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(delay), stoppingToken);
            }
            catch (OperationCanceledException)
            {
                break;
            }
        }
    }

    private async Task SendHeartbeatsAsync(ClientWebSocket socket, CancellationToken cancellationToken)
    {
        var clientVersion = Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                var info = new InstallInfo(Environment.MachineName, _quaberiaVersion.Version, Environment.OSVersion.ToString(), _config.LicenseId, clientVersion);
                await SendAsync(socket, FrameType.Heartbeat, info, cancellationToken);
                await Task.Delay(TimeSpan.FromSeconds(_config.HeartbeatIntervalSeconds), cancellationToken);
            }
        }
        catch (Exception)
        {
            // Stopped, or the connection is lost: the receive loop notices and reconnects.
        }
    }

    private async Task ReceiveAsync(ClientWebSocket socket, CancellationToken cancellationToken)
    {
        var buffer = new byte[16 * 1024];
        while (true)
        {
            using var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await socket.ReceiveAsync(buffer, cancellationToken);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, cancellationToken);
                    return;
                }
                message.Write(buffer, 0, result.Count);
            }
            while (!result.EndOfMessage);

            var frame = message.ToArray();
            if (frame.Length > 0 && (FrameType)frame[0] == FrameType.Request)
            {
                var request = JsonSerializer.Deserialize<TunnelRequest>(frame.AsSpan(1))!;
                _ = AnswerAsync(socket, request, cancellationToken);
            }
        }
    }

    private async Task AnswerAsync(ClientWebSocket socket, TunnelRequest request, CancellationToken cancellationToken)
    {
        TunnelResponse response;
        try
        {
            using var message = new HttpRequestMessage(new HttpMethod(request.Method), request.Path);
            if (request.Body != null)
                message.Content = new StringContent(request.Body, System.Text.Encoding.UTF8, "application/json");
            using var answer = await _localApi.SendAsync(message, cancellationToken);
            response = new TunnelResponse(request.Id, (int)answer.StatusCode, answer.Content.Headers.ContentType?.ToString(),
                await answer.Content.ReadAsByteArrayAsync(cancellationToken));
        }
        catch (Exception ex)
        {
            _logger.LogWarning("Tunnel request {Method} {Path} failed: {Message}", request.Method, request.Path, ex.Message);
            response = new TunnelResponse(request.Id, StatusCodes.Status502BadGateway, "text/plain", System.Text.Encoding.UTF8.GetBytes(ex.Message));
        }

        try
        {
            await SendAsync(socket, FrameType.Response, response, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogWarning("Tunnel response {Id} not sent: {Message}", request.Id, ex.Message);
        }
    }

    private async Task SendAsync<T>(ClientWebSocket socket, FrameType type, T body, CancellationToken cancellationToken)
    {
        var json = JsonSerializer.SerializeToUtf8Bytes(body);
        var frame = new byte[json.Length + 1];
        frame[0] = (byte)type;
        json.CopyTo(frame, 1);
        await _sendLock.WaitAsync(cancellationToken);
        try
        {
            await socket.SendAsync(frame, WebSocketMessageType.Binary, true, cancellationToken);
        }
        finally
        {
            _sendLock.Release();
        }
    }
}
