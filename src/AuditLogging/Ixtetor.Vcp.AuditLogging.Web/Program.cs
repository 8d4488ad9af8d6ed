using Ixtetor.Vcp.AspNetCore.Mvc.UI.Layout;
using Ixtetor.Vcp.AuditLogging.Permissions;
using Ixtetor.Vcp.Security;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.FileProviders;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorPages().AddViewLocalization();
builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<PageLayout>();
builder.Services.AddAuthentication("CurrentUser").AddScheme<AuthenticationSchemeOptions, ConfiguredUserHandler>("CurrentUser", null);
builder.Services.AddAuthorization(options =>
{
    foreach (var permission in new[] { AuditLoggingPermissions.AuditLogs.Default, AuditLoggingPermissions.AuditLogs.Export })
    {
        options.AddPolicy(permission, policy => policy.RequireRole(permission));
    }
});

var app = builder.Build();
app.UseStaticFiles();
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules/bootstrap/dist")),
    RequestPath = "/lib/bootstrap"
});
app.UseAuthentication();
app.UseRouting();
app.UseAuthorization();
app.MapRazorPages();
app.Run();
