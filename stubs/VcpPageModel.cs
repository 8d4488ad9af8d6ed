// Stand-in for the framework's page base class: L is the request's localizer, ready in a derived constructor.
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.RazorPages;

public abstract class VcpPageModel : PageModel
{
    protected IStringLocalizer L { get; } = new HttpContextAccessor().HttpContext!.RequestServices
        .GetRequiredService<IStringLocalizerFactory>().Create(typeof(VcpPageModel));
}
