// Stand-in for the framework's form tag helpers: labelled inputs and selects.
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

[HtmlTargetElement("vcp-input")]
public class VcpInputTagHelper(IHtmlGenerator generator) : InputTagHelper(generator)
{
    public string? Label { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        base.Process(context, output);
        Labelled(output, "form-control", Label ?? For.Name);
    }

    internal static void Labelled(TagHelperOutput output, string cssClass, string label)
    {
        output.TagName = output.TagName[4..];
        output.Attributes.SetAttribute("class", cssClass);
        output.PreElement.AppendHtml("<label class=\"d-block mb-3\">").Append(label);
        output.PostElement.AppendHtml("</label>");
    }
}

[HtmlTargetElement("vcp-select")]
public class VcpSelectTagHelper(IHtmlGenerator generator) : SelectTagHelper(generator)
{
    public string? Label { get; set; }

    // An enum without items offers its values; a nullable property also an empty choice.
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        Items ??= Enum.GetValues(For.Metadata.UnderlyingOrModelType).Cast<Enum>().Distinct().Select(value => new SelectListItem($"{value}", $"{value}"));
        Items = For.Metadata.IsReferenceOrNullableType ? Items.Prepend(new("", "")) : Items;
        base.Process(context, output);
        output.TagMode = TagMode.StartTagAndEndTag;
        VcpInputTagHelper.Labelled(output, "form-select", Label ?? For.Name);
    }
}
