// Stand-in for the framework's form tag helpers: labelled Bootstrap inputs and selects.
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

[HtmlTargetElement("vcp-input", TagStructure = TagStructure.WithoutEndTag)]
public class VcpInputTagHelper(IHtmlGenerator generator) : InputTagHelper(generator)
{
    public string? Label { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        base.Process(context, output);
        output.TagName = "input";
        Wrap(output, "form-control", Label ?? For.Name);
    }

    internal static void Wrap(TagHelperOutput output, string cssClass, string label)
    {
        output.AddClass(cssClass, HtmlEncoder.Default);
        output.PreElement.AppendHtml($"<div class=\"mb-3\"><label class=\"form-label\" for=\"{output.Attributes["id"]?.Value}\">{HtmlEncoder.Default.Encode(label)}</label>");
        output.PostElement.AppendHtml("</div>");
    }
}

[HtmlTargetElement("vcp-select")]
public class VcpSelectTagHelper(IHtmlGenerator generator) : SelectTagHelper(generator)
{
    public string? Label { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        var type = For.Metadata.UnderlyingOrModelType;
        Items ??= type.IsEnum ? Enum.GetValues(type).Cast<object>().Select(value => value.ToString()!).Distinct().Select(name => new SelectListItem(name, name)) : [];
        if (For.Metadata.IsReferenceOrNullableType)
        {
            Items = Items.Prepend(new SelectListItem("", ""));
        }

        base.Process(context, output);
        output.TagName = "select";
        output.TagMode = TagMode.StartTagAndEndTag;
        VcpInputTagHelper.Wrap(output, "form-select", Label ?? For.Name);
    }
}
