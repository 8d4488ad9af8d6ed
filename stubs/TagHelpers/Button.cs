// Stand-in for the framework's button tag helper.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Button;

[HtmlTargetElement("vcp-button")]
public class VcpButtonTagHelper : TagHelper
{
    public string ButtonType { get; set; } = "";
    public string ButtonSubmitType { get; set; } = "";

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "button";
        output.Attributes.SetAttribute("type", ButtonSubmitType == "None" ? "button" : "submit");
        output.Attributes.SetAttribute("class", $"btn btn-{ButtonType.ToLower().Replace('_', '-')} {output.Attributes["class"]?.Value}");
    }
}
