/*
 * Boots the program through WebApplicationFactory, each time with its own temporary SQLite file
 * and permissions set through configuration, and seeds records first. The tests cover the page's
 * tabs and choices, permission refusals, every filter of both API lists, and auditing followed by
 * Excel export.
 */
using System.Text.RegularExpressions;
using Ixtetor.Vcp.Auditing;
using Microsoft.AspNetCore.Mvc.Testing;
using MiniExcelLibs;
using Xunit;

namespace Ixtetor.Vcp.AuditLogging.Web.Tests;

public class AuditLogsPageTests
{
    /// <summary>
    /// All seeded times are offsets from this midnight three days ago, so the day-boundary filters
    /// always give the same results.
    /// </summary>
    private static readonly DateTime Day = DateTime.Today.AddDays(-3);

    // The program with these permissions, on a new database holding what is stored.
    private static HttpClient Client(string permissions = "AuditLogging.AuditLogs,AuditLogging.AuditLogs.Export", params object[] stored)
    {
        // A fresh temporary file per client keeps the databases of different tests apart.
        var app = new WebApplicationFactory<Program>().WithWebHostBuilder(host =>
            host.UseSetting("CurrentUser:Permissions", permissions).UseSetting("ConnectionStrings:Default", $"Data Source={Path.GetTempFileName()}"));
        var db = app.Services.CreateScope().ServiceProvider.GetRequiredService<AuditLoggingDbContext>();
        // Seeding happens before CreateClient, so the data is in place for the first request.
        db.AddRange(stored);
        db.SaveChanges();
        return app.CreateClient();
    }

    [Fact]
    public async Task Page_shows_both_tabs_their_choices_and_export_buttons_and_returns_from_both_posts_with_empty_filters()
    {
        var client = Client();
        var html = await client.GetStringAsync("/AuditLogs");
        // The antiforgery token is taken from the hidden field so the posts below are accepted.
        var token = Regex.Match(html, "Token\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;

        Assert.Contains("<h1>AuditLogs</h1>", html);
        Assert.Single(Regex.Matches(html, "value=\"(Redirect|Found)\""));
        // These values come from the status code, HTTP method, exception flag and change type
        // choices.
        Assert.All(["NotFound", "DELETE", "true", "Updated"], choice => Assert.Contains($"<option value=\"{choice}\">", html));
        Assert.Equal(2, Regex.Matches(html, "ExportToExcelButton").Count);
        Assert.Equal(2, Regex.Matches(html, "formmethod=\"post\" formaction=\"\\?handler=Clear\"").Count);
        foreach (var handler in new[] { "?handler=Clear", "" })
        {
            // Both the Clear handler and the plain post are sent with UserName=admin, and each
            // must return the form with UserName empty.
            var response = await client.PostAsync("/AuditLogs" + handler, new FormUrlEncodedContent([new("__RequestVerificationToken", token), new("UserName", "admin")]));
            Assert.Contains("name=\"UserName\" value=\"\"", await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync());
        }
    }

    [Theory]
    [InlineData("AuditLogging.AuditLogs", "/AuditLogs", 200)]
    [InlineData("AuditLogging.AuditLogs.Export", "/AuditLogs", 403)]
    [InlineData("AuditLogging.AuditLogs", "/api/audit-logging/entity-changes/excel", 403)]
    public async Task Without_a_permission_its_part_is_refused_and_no_export_button_shows(string permissions, string url, int status)
    {
        // The first case passes. The second lacks the default permission, so the page is refused.
        // The third lacks Export, so the Excel endpoint is refused.
        var response = await Client(permissions).GetAsync(url);

        Assert.Equal(status, (int)response.StatusCode);
        Assert.DoesNotContain("ExportToExcelButton", await response.Content.ReadAsStringAsync());
    }

    private static AuditLog Log(double hour, int duration, string method, string url, int status, string? exception, List<EntityChange> changes) =>
        new(0, null, null, Day.AddHours(hour), duration, null, null, method, url, status, exception) { EntityChanges = changes };

    [Theory]
    [InlineData("audit-logs?UserName=", "/authors /books/7 /books")]
    [InlineData("audit-logs?UrlFilter=books&HasException=false", "/books")]
    [InlineData("audit-logs?EndTime={0:s}&HttpStatusCode=OK", "/books")]
    [InlineData("audit-logs?StartTime={1:s}&HttpMethod=GET", "/authors")]
    [InlineData("audit-logs?MinExecutionDuration=20&MaxExecutionDuration=100", "/authors")]
    [InlineData("audit-logs?HasException=true", "/books/7")]
    [InlineData("entity-changes?EntityTypeFullName=Book", "7 New")]
    [InlineData("entity-changes?EntityId=7&EntityChangeChangeType=Created", "")]
    [InlineData("entity-changes?EntityChangeStartTime={1:s}", "70")]
    [InlineData("entity-changes?EntityChangeEndTime={0:s}", "7 New")]
    public async Task Search_finds_what_matches_every_filled_filter_newest_first(string query, string found)
    {
        // The seeded logs are: /books at hour 9 (GET, 200, 10 ms, change "7" Updated), /books/7 at
        // 23.5 (DELETE, 404, 900 ms, with an exception), and /authors at exactly the next midnight
        // (GET, 200, 50 ms, change "70" Created).
        var client = Client(stored: [
            Log(9, 10, "GET", "/books", 200, null, [new(0, Day.AddHours(9), EntityChangeType.Updated, "7", "Shop.Book") { PropertyChanges = [new(0, "Title", "Old", "New")] }]),
            Log(23.5, 900, "DELETE", "/books/7", 404, "Not found", []),
            Log(24, 50, "GET", "/authors", 200, null, [new(0, Day.AddDays(1), EntityChangeType.Created, "70", "Shop.Author")])]);

        // {0:s} is Day and {1:s} is Day plus 12 hours, in sortable format. With EndTime={0:s},
        // DayAfter gives the next midnight, so /authors at exactly that time is excluded, /books/7
        // fails on its 404, and only /books is left.
        var json = await client.GetStringAsync("/api/audit-logging/" + string.Format(query, Day, Day.AddHours(12)));

        // Collects the url, entityId and newValue strings in reply order, so newest first gives
        // "/authors /books/7 /books".
        Assert.Equal(found, string.Join(" ", Regex.Matches(json, "\"(url|entityId|newValue)\":\"([^\"]*)").Select(match => match.Groups[2])));
    }

    [Fact]
    public async Task Requests_are_audited_and_exported_a_row_a_log()
    {
        var client = Client();
        // This path has no page, so the audited request gets 404.
        await client.GetAsync("/missing?page=2");

        // Query(true) reads the first row as headers, giving each row as a dictionary keyed by
        // column name.
        var rows = new MemoryStream(await client.GetByteArrayAsync("/api/audit-logging/audit-logs/excel?UrlFilter=missing")).Query(true);

        var row = (IDictionary<string, object>)Assert.Single(rows);
        // Numeric cells come back as double, hence 404d.
        Assert.Equal(("/missing?page=2", "GET", 404d, "admin"), (row["Url"], row["HttpMethod"], row["HttpStatusCode"], row["UserName"]));
    }
}
