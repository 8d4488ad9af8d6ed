// Stand-in for the framework's card tag helpers.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Card;

[HtmlTargetElement("vcp-card")]
[HtmlTargetElement("vcp-card-body")]
public class VcpCardTagHelper : TagHelper
{
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        output.Attributes.SetAttribute("class", context.TagName[4..]);
    }
}
