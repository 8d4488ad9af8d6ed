// Stand-in for the framework's bundling tag helpers: no bundling.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bundling;

[HtmlTargetElement("vcp-script-bundle")]
[HtmlTargetElement("vcp-style-bundle")]
[HtmlTargetElement("vcp-script")]
[HtmlTargetElement("vcp-style")]
public class VcpBundleTagHelper : TagHelper
{
    public string? Src { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = null;
        output.PostElement.SetHtmlContent(Src == null ? "" : context.TagName == "vcp-script"
            ? $"<script src=\"{Src}\"></script>" : $"<link rel=\"stylesheet\" href=\"{Src}\" />");
    }
}
