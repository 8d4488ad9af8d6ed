// Stand-in for the theme's page toolbar: no items are contributed, so it renders nothing.
using Microsoft.AspNetCore.Mvc;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Theme.Shared.Pages.Shared.Components.VcpPageToolbar;

public class VcpPageToolbarViewComponent : ViewComponent
{
    public IViewComponentResult Invoke(string pageName) => Content("");
}
