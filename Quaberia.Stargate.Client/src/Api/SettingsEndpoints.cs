/*
 * Maps GET /api/settings, which returns whatever IQuaberiaDataReader.GetSettingsAsync yields as a
 * 200 OK JSON body, with no filtering.
 */
using Quaberia.Stargate.Client.Data;

namespace Quaberia.Stargate.Client.Api;

public static class SettingsEndpoints
{
    public static void MapSettingsEndpoints(this WebApplication app)
    {
        app.MapGet("/api/settings", async (IQuaberiaDataReader reader) =>
        {
            var settings = await reader.GetSettingsAsync();
            return Results.Ok(settings);
        });
    }
}
