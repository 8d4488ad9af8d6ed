// Stand-in for the framework's page layout.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Layout;

public class PageLayout
{
    public ContentLayout Content { get; } = new();
}

public class ContentLayout
{
    public string? Title { get; set; }
    public string? MenuItemName { get; set; }
}
