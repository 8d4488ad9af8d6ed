// Stand-in for the framework's page base class; L works in a derived constructor.
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Localization;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.RazorPages;

public abstract class VcpPageModel : PageModel
{
    protected IStringLocalizer L { get; } = new HttpContextAccessor().HttpContext!.RequestServices.GetRequiredService<IStringLocalizer<VcpPageModel>>();
}
