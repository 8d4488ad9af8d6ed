// Stand-in for the framework's grid tag helpers: Bootstrap rows and columns ("_6" is 6 columns).
namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Grid;

[HtmlTargetElement("vcp-row")]
[HtmlTargetElement("vcp-column")]
public class VcpGridTagHelper : TagHelper
{
    public string? Size { get; set; }
    public string? SizeSm { get; set; }
    public string? SizeMd { get; set; }
    public string? SizeLg { get; set; }
    public string? SizeXxl { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        foreach (var (breakpoint, size) in new[] { ("", Size), ("-sm", SizeSm), ("-md", SizeMd), ("-lg", SizeLg), ("-xxl", SizeXxl) })
        {
            output.AddClass(size != null ? $"col{breakpoint}-{size[1..]}" : context.TagName == "vcp-row" ? "row" : "", HtmlEncoder.Default);
        }
    }
}
