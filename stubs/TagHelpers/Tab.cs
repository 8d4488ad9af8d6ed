// Stand-in for the framework's tab tag helpers.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Tab;

[HtmlTargetElement("vcp-tabs")]
[HtmlTargetElement("vcp-tab")]
public class VcpTabTagHelper : TagHelper
{
    public string Name { get; set; } = "";
    public string Title { get; set; } = "";

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        if (context.TagName == "vcp-tabs")
        {
            context.Items["nav"] = output.PreElement;
            await output.GetChildContentAsync();
            output.PreElement.SetHtmlContent($"<nav class=\"nav nav-tabs\">{output.PreElement.GetContent()}</nav>");
            output.Attributes.SetAttribute("class", "tab-content");
            return;
        }

        var tabs = (TagHelperContent)context.Items["nav"];
        var active = tabs.IsEmptyOrWhiteSpace ? " active" : "";
        tabs.AppendHtml($"<button class=\"nav-link{active}\" data-bs-toggle=\"tab\" data-bs-target=\"#{Name}\">").Append(Title).AppendHtml("</button>");
        output.Attributes.SetAttribute("id", Name);
        output.Attributes.SetAttribute("class", "tab-pane" + active);
    }
}
