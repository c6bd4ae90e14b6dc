/*
 * Read-only HTTP endpoints that pass connection records straight through from IQuaberiaDataReader:
 * one lists all connections and one looks up a single connection by id.
 */
using Quaberia.Stargate.Client.Data;
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Api;

public static class ConnectionsEndpoints
{
    public static void MapConnectionsEndpoints(this WebApplication app)
    {
        // Pass-through to IQuaberiaDataReader; an empty result still returns 200.
        app.MapGet("/api/connections", async (IQuaberiaDataReader reader) =>
        {
            var connections = await reader.GetConnectionsAsync();
            return Results.Ok(connections);
        });

        app.MapGet("/api/connections/{connectionId}", async (string connectionId, IQuaberiaDataReader reader) =>
        {
            var connection = await reader.GetConnectionAsync(connectionId);
            // A null lookup becomes a 404 with no body, unlike the log endpoints, which return an
            // error object.
            return connection is not null
                ? Results.Ok(connection)
                : Results.NotFound();
        });
    }
}
