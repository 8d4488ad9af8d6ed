using System.Net;
using System.Text.RegularExpressions;

namespace Ixtetor.Vcp.AuditLogging.Web.Tests;

public class PageHandlerTests
{
    private static async Task<HttpResponseMessage> PostAsync(string url, bool withToken = true)
    {
        var client = TestApp.Create().CreateClient();
        var page = await client.GetStringAsync("/AuditLogs");
        var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        return await client.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["__RequestVerificationToken"] = withToken ? token : "",
            ["UserName"] = "admin",
            ["EntityTypeFullName"] = "Book"
        }));
    }

    [Fact]
    public async Task Clear_posts_to_its_handler_and_returns_the_page_with_empty_filters()
    {
        var response = await PostAsync("/AuditLogs?handler=Clear");
        var html = await response.Content.ReadAsStringAsync();

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(2, Regex.Matches(html, "formaction=\"\\?handler=Clear\"").Count);
        Assert.Contains("id=\"UserName\" name=\"UserName\" value=\"\"", html);
        Assert.Contains("name=\"EntityTypeFullName\" type=\"text\" id=\"EntityChangeEntityTypeFullName\" value=\"\"", html);
    }

    [Fact]
    public async Task Post_to_the_page_needs_its_token_and_returns_the_page()
    {
        Assert.Equal(HttpStatusCode.OK, (await PostAsync("/AuditLogs")).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await PostAsync("/AuditLogs", withToken: false)).StatusCode);
    }
}
