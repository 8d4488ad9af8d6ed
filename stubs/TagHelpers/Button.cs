// Stand-in for the framework's button tag helper: a Bootstrap button ("Outline_Primary" is btn-outline-primary).
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Button;

[HtmlTargetElement("vcp-button")]
public class VcpButtonTagHelper : TagHelper
{
    public string ButtonType { get; set; } = "Primary";
    public string ButtonSubmitType { get; set; } = "FormSubmit";

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "button";
        output.Attributes.SetAttribute("type", ButtonSubmitType == "FormSubmit" ? "submit" : "button");
        output.AddClass("btn", HtmlEncoder.Default);
        output.AddClass("btn-" + ButtonType.ToLowerInvariant().Replace('_', '-'), HtmlEncoder.Default);
    }
}
