using System.Net;
using System.Text.RegularExpressions;

namespace Ixtetor.Vcp.AuditLogging.Web.Tests;

public class AuditLogsPageTests
{
    [Fact]
    public async Task Page_shows_both_tabs_with_their_choices_and_export_buttons()
    {
        var html = await TestApp.Create().CreateClient().GetStringAsync("/AuditLogs");

        Assert.Contains("<h1>AuditLogs</h1>", html);
        Assert.Contains("data-bs-target=\"#EntityChanges\"", html);
        Assert.Single(Regex.Matches(html, "<option value=\"(Redirect|Found)\">"));
        foreach (var choice in new[] { "NotFound", "DELETE", "true", "Updated" })
        {
            Assert.Contains($"<option value=\"{choice}\">", html);
        }
        Assert.Equal(2, Regex.Matches(html, "id=\"ExportToExcelButton\"").Count);
    }

    [Fact]
    public async Task Export_buttons_need_the_export_permission()
    {
        var html = await TestApp.Create("AuditLogging.AuditLogs").CreateClient().GetStringAsync("/AuditLogs");

        Assert.Contains("id=\"AuditLogsTable\"", html);
        Assert.DoesNotContain("ExportToExcelButton", html);
    }

    [Fact]
    public async Task Page_is_forbidden_without_the_audit_log_permission()
    {
        var response = await TestApp.Create("AuditLogging.AuditLogs.Export").CreateClient().GetAsync("/AuditLogs");

        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }
}
