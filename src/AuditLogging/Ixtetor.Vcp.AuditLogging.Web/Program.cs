/*
 * Configures Razor pages, a SQLite audit database created at start-up, bearer tokens, and one
 * authorization policy per permission. A middleware then records every request as an AuditLog once
 * the rest of the pipeline has finished. It runs after ConfiguredUser.SignIn and before
 * UseAuthorization, so refused requests are logged too, as are the audit API calls themselves.
 */
using System.Text.Json.Serialization;
using Ixtetor.Vcp.AspNetCore.Mvc.UI.Layout;
using Ixtetor.Vcp.AuditLogging;
using Ixtetor.Vcp.AuditLogging.Permissions;
using Ixtetor.Vcp.Security;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;
services.AddRazorPages().AddViewLocalization();
services.AddHttpContextAccessor();
services.AddScoped<PageLayout>();
services.AddDbContext<AuditLoggingDbContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("Default")));
// Enums travel as names, both in JSON replies and in the values they accept.
services.ConfigureHttpJsonOptions(options => options.SerializerOptions.Converters.Add(new JsonStringEnumConverter()));
services.AddAuthentication().AddBearerToken(); // only answers 401 and 403
// Each permission becomes a policy of the same name that requires a role with that exact name.
services.AddAuthorization(options => Array.ForEach([AuditLoggingPermissions.AuditLogs.Default, AuditLoggingPermissions.AuditLogs.Export],
    permission => options.AddPolicy(permission, policy => policy.RequireRole(permission))));

var app = builder.Build();
// EnsureCreated builds the schema only when the database is missing; no migrations run.
app.Services.CreateScope().ServiceProvider.GetRequiredService<AuditLoggingDbContext>().Database.EnsureCreated();

app.UseStaticFiles();
app.Use(ConfiguredUser.SignIn);
app.Use(async (context, next) =>
{
    var start = DateTime.Now;
    string? exception = null;
    try
    {
        await next();
    }
    catch (Exception e)
    {
        // The error is kept as text and rethrown, so the finally block still records it.
        exception = e.ToString();
        throw;
    }
    finally
    {
        var request = context.Request;
        var db = context.RequestServices.GetRequiredService<AuditLoggingDbContext>();
        // Duration is whole milliseconds, truncated. On an exception the status is recorded as
        // 500, because the response status has not been set yet.
        db.Add(new AuditLog(0, app.Environment.ApplicationName, context.User.Identity?.Name, start, (int)(DateTime.Now - start).TotalMilliseconds,
            context.Connection.RemoteIpAddress?.ToString(), request.Headers["X-Correlation-Id"].FirstOrDefault() ?? context.TraceIdentifier,
            request.Method, request.Path + request.QueryString, exception == null ? context.Response.StatusCode : 500, exception));
        await db.SaveChangesAsync();
    }
});
app.UseAuthorization();
app.MapRazorPages();
app.MapAuditLoggingApi();
app.Run();
