// Stand-in for the theme's page toolbar, to which nothing contributes.
using Microsoft.AspNetCore.Mvc;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Theme.Shared.Pages.Shared.Components.VcpPageToolbar;

public class VcpPageToolbarViewComponent : ViewComponent
{
    public IViewComponentResult Invoke(string pageName) => Content("");
}
