/*
 * Maps GET /api/workflows, which lists all workflows, and GET /api/workflows/{id}, which returns a
 * single workflow or 404 when the reader returns null.
 */
using Quaberia.Stargate.Client.Data;

namespace Quaberia.Stargate.Client.Api;

public static class WorkflowsEndpoints
{
    public static void MapWorkflowsEndpoints(this WebApplication app)
    {
        app.MapGet("/api/workflows", async (IQuaberiaDataReader reader) =>
        {
            var workflows = await reader.GetWorkflowsAsync();
            return Results.Ok(workflows);
        });

        app.MapGet("/api/workflows/{id}", async (string id, IQuaberiaDataReader reader) =>
        {
            var workflow = await reader.GetWorkflowAsync(id);
            return workflow is null ? Results.NotFound() : Results.Ok(workflow);
        });
    }
}
