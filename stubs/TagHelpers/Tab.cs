// Stand-in for the framework's tab tag helpers: Bootstrap tabs, the first one shown.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Tab;

[HtmlTargetElement("vcp-tabs")]
public class VcpTabsTagHelper : TagHelper
{
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        var tabs = new List<VcpTabTagHelper>();
        context.Items[typeof(VcpTabTagHelper)] = tabs;
        var panes = await output.GetChildContentAsync();
        output.TagName = "div";
        output.Content.AppendHtml("<nav class=\"nav nav-tabs\">");
        foreach (var tab in tabs)
        {
            output.Content.AppendHtml($"<button type=\"button\" class=\"nav-link{(tab == tabs[0] ? " active" : "")}\" data-bs-toggle=\"tab\" data-bs-target=\"#{tab.Name}\">{HtmlEncoder.Default.Encode(tab.Title)}</button>");
        }
        output.Content.AppendHtml("</nav><div class=\"tab-content\">").AppendHtml(panes).AppendHtml("</div>");
    }
}

[HtmlTargetElement("vcp-tab")]
public class VcpTabTagHelper : TagHelper
{
    public string Name { get; set; } = "";
    public string Title { get; set; } = "";

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        var tabs = (List<VcpTabTagHelper>)context.Items[typeof(VcpTabTagHelper)];
        tabs.Add(this);
        output.TagName = "div";
        output.Attributes.SetAttribute("id", Name);
        output.Attributes.SetAttribute("class", tabs.Count == 1 ? "tab-pane active" : "tab-pane");
    }
}
