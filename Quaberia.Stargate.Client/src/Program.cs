using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Quaberia.Stargate.Client.Api;
using Quaberia.Stargate.Client.Configuration;
using Quaberia.Stargate.Client.Data;
using Quaberia.Stargate.Client.Data.LogDb;
using Quaberia.Stargate.Client.Data.QuaberiaDb;
using Quaberia.Stargate.Client.Data.SettingsDb;
using Quaberia.Stargate.Client.Licensing;
using Quaberia.Stargate.Client.Tunnel;

// The service's start: binds ServiceConfig from the "ServiceConfig" section (appsettings.json beside the program,
// environment, command line), registers the data readers over the program's Data folder (QuaberiaDataPath), the
// version resolver and the tunnel, maps every endpoint group and listens on 127.0.0.1:LocalPort. A request without
// the LocalApiKey in its X-Api-Key header is refused.
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
var section = builder.Configuration.GetSection("ServiceConfig");
var config = section.Get<ServiceConfig>() ?? new ServiceConfig();
builder.Services.Configure<ServiceConfig>(section);
builder.Services.AddSingleton(sp => sp.GetRequiredService<IOptions<ServiceConfig>>().Value);

// The program's databases, opened read-only.
string Database(string file) => $"Data Source={Path.Combine(config.QuaberiaDataPath, file)};Mode=ReadOnly";
builder.Services.AddDbContext<LogDbContext>(o => o.UseSqlite(Database("Log.db")));
builder.Services.AddDbContext<QuaberiaDbContext>(o => o.UseSqlite(Database("Quaberia.db")));
builder.Services.AddDbContext<SettingsDbContext>(o => o.UseSqlite(Database("Settings.db")));
builder.Services.AddSingleton<QuaberiaDataLocator>();
// A data path without the log database (the program has not run there) is read from its files only.
if (File.Exists(Path.Combine(config.QuaberiaDataPath, "Log.db")))
    builder.Services.AddScoped<IQuaberiaDataReader, QuaberiaDbDataReader>();
else
    builder.Services.AddScoped<IQuaberiaDataReader, QuaberiaFileDataReader>();
builder.Services.AddSingleton<QuaberiaVersionResolver>();
builder.Services.AddSingleton<TunnelAgent>();
builder.Services.AddHostedService(sp => sp.GetRequiredService<TunnelAgent>());
builder.WebHost.UseUrls($"http://127.0.0.1:{config.LocalPort}");

var app = builder.Build();
app.Services.GetRequiredService<QuaberiaDataLocator>().Validate();

app.Use(async (context, next) =>
{
    if (string.IsNullOrEmpty(config.LocalApiKey) || context.Request.Headers[TunnelAgent.ApiKeyHeader] != config.LocalApiKey)
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        return;
    }
    await next();
});

app.MapWorkflowsEndpoints();
app.MapWorkflowDataEndpoints();
app.MapRunsEndpoints();
app.MapClientLogsEndpoints();
app.MapErrorLogsEndpoints();
app.MapConnectionsEndpoints();
app.MapSettingsEndpoints();
app.MapTruthEndpoints();
app.MapSystemEndpoints();

app.Run();
