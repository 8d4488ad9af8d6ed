using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;

namespace Ixtetor.Vcp.AuditLogging.Web.Tests;

public static class TestApp
{
    /// <summary>The program signed in with the given permissions, on a database of its own.</summary>
    public static WebApplicationFactory<Program> Create(string permissions = "AuditLogging.AuditLogs,AuditLogging.AuditLogs.Export") =>
        new WebApplicationFactory<Program>().WithWebHostBuilder(host => host.ConfigureAppConfiguration((_, config) =>
            config.AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["CurrentUser:Permissions"] = permissions,
                ["ConnectionStrings:Default"] = $"Data Source={Path.GetTempFileName()}"
            })));
}
