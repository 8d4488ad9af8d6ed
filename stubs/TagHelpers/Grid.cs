// Stand-in for the framework's grid tag helpers: size-md="_6" is col-md-6.
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Grid;

[HtmlTargetElement("vcp-row")]
[HtmlTargetElement("vcp-column")]
public class VcpGridTagHelper : TagHelper
{
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        output.AddClass(context.TagName == "vcp-row" ? "row" : "", HtmlEncoder.Default);
        foreach (var size in context.AllAttributes.Where(attribute => attribute.Name.StartsWith("size")))
        {
            output.AddClass($"col{size.Name[4..]}-{size.Value.ToString()![1..]}", HtmlEncoder.Default);
            output.Attributes.RemoveAll(size.Name);
        }
    }
}
