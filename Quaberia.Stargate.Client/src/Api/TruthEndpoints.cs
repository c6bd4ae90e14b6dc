/*
 * Maps GET /api/truth, passing optional workflow, type and search filters from the query string
 * straight to the data reader.
 */
using Quaberia.Stargate.Client.Data;

namespace Quaberia.Stargate.Client.Api;

public static class TruthEndpoints
{
    public static void MapTruthEndpoints(this WebApplication app)
    {
        app.MapGet("/api/truth", async (
            string? workflowId,
            string? type,
            string? search,
            int? take,
            IQuaberiaDataReader reader) =>
        {
            // An omitted take becomes 100. An explicit value, including zero or a negative number,
            // is passed to the reader unchanged.
            var truths = await reader.GetTruthsAsync(workflowId, type, search, take ?? 100);
            return Results.Ok(truths);
        });
    }
}
