/*
 * Read-only HTTP endpoints over workflow runs, their jobs and job logs from IQuaberiaDataReader,
 * plus two actions on a run's archive file: revealing it in Explorer on the host and downloading
 * it. Each archive action looks up the run again and checks that the file exists before using
 * ArchivePath.
 */
using Quaberia.Stargate.Client.Data;
using Quaberia.Stargate.Common.Models;

namespace Quaberia.Stargate.Client.Api;

public static class RunsEndpoints
{
    public static void MapRunsEndpoints(this WebApplication app)
    {
        app.MapGet("/api/runs", async (
            string? workflowId,
            string? status,
            DateTime? fromDate,
            DateTime? toDate,
            int? take,
            IQuaberiaDataReader reader) =>
        {
            // Query-string filters are passed to the reader as given, with null for any that are
            // absent, and a missing take becomes 50.
            var runs = await reader.GetRunsAsync(workflowId, status, fromDate, toDate, take ?? 50);
            return Results.Ok(runs);
        });

        app.MapGet("/api/runs/{runId}", async (string runId, IQuaberiaDataReader reader) =>
        {
            var run = await reader.GetRunAsync(runId);
            return run is not null
                ? Results.Ok(run)
                : Results.NotFound();
        });

        app.MapGet("/api/runs/{runId}/jobs", async (string runId, IQuaberiaDataReader reader) =>
        {
            var jobs = await reader.GetRunJobsAsync(runId);
            return Results.Ok(jobs);
        });

        app.MapGet("/api/runs/{runId}/jobs/{jobItemId}/logs", async (string runId, int jobItemId, string? level, int? take, IQuaberiaDataReader reader) =>
        {
            // When take is omitted, 500 is passed to the reader.
            var logs = await reader.GetRunJobLogsAsync(runId, jobItemId, level, take ?? 500);
            return Results.Ok(logs);
        });

        app.MapPost("/api/runs/{runId}/archive/explore", async (string runId, IQuaberiaDataReader reader) =>
        {
            var run = await reader.GetRunAsync(runId);
            // One check covers an unknown run, a run with no archive path, and a path whose file
            // no longer exists.
            if (run?.ArchivePath == null || !File.Exists(run.ArchivePath))
                return Results.NotFound(new { error = "Archive not found" });

            // Explorer starts on the machine running this service, not on the caller's. The
            // /select switch opens the containing folder with the file highlighted.
            System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{run.ArchivePath}\"");
            return Results.Ok(new { success = true });
        });

        app.MapGet("/api/runs/{runId}/archive/download", async (string runId, IQuaberiaDataReader reader) =>
        {
            var run = await reader.GetRunAsync(runId);
            if (run?.ArchivePath == null || !File.Exists(run.ArchivePath))
                return Results.NotFound(new { error = "Archive not found" });

            var fileName = Path.GetFileName(run.ArchivePath);
            // The archive is sent as a generic binary attachment under its own file name.
            return Results.File(run.ArchivePath, "application/octet-stream", fileName);
        });
    }
}
