// Stand-in for the framework's table tag helper.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Table;

[HtmlTargetElement("vcp-table")]
public class VcpTableTagHelper : TagHelper
{
    public bool VcpHover { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "table";
        output.Attributes.SetAttribute("class", VcpHover ? "table table-hover" : "table");
    }
}
